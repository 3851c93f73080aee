using System.Windows.Controls;

namespace MIROZA.UI.Views
{
    /// <summary>
    /// Interaction logic for ShellView.xaml
    /// </summary>
    public partial class ShellView : UserControl
    {
        /// <summary>
        /// Loads the XAML; ActiveItem hosts the shell's current screen.
        /// </summary>
        public ShellView()
        {
            InitializeComponent();
        }
    }
}
