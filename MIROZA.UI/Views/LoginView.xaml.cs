using System.Windows.Controls;

namespace MIROZA.UI.Views
{
    /// <summary>
    /// Interaction logic for LoginView.xaml
    /// </summary>
    public partial class LoginView : UserControl
    {
        /// <summary>
        /// Loads the XAML; Caliburn.Micro matches x:Name values to view-model members.
        /// </summary>
        public LoginView()
        {
            InitializeComponent();
        }
    }
}
