using System.Windows.Controls;

namespace MIROZA.UI.Views
{
    /// <summary>
    /// Interaction logic for ConfigView.xaml
    /// </summary>
    public partial class ConfigView : UserControl
    {
        /// <summary>
        /// Loads the XAML; Caliburn.Micro matches x:Name values to view-model members.
        /// </summary>
        public ConfigView()
        {
            InitializeComponent();
        }
    }
}
