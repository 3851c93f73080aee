using System.Windows.Controls;

namespace MIROZA.UI.Views
{
    /// <summary>
    /// Interaction logic for SettingsView.xaml
    /// </summary>
    public partial class SettingsView : UserControl
    {
        /// <summary>
        /// Loads the XAML; Caliburn.Micro matches x:Name values to view-model members.
        /// </summary>
        public SettingsView()
        {
            InitializeComponent();
        }
    }
}
