using System.Windows.Controls;

namespace MIROZA.UI.Views
{
    /// <summary>
    /// Interaction logic for MainView.xaml
    /// </summary>
    public partial class MainView : UserControl
    {
        /// <summary>
        /// Loads the XAML; ActiveItem hosts whichever child screen is active.
        /// </summary>
        public MainView()
        {
            InitializeComponent();
        }
    }
}
