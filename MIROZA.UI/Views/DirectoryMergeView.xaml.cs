using System.Windows.Controls;

namespace MIROZA.UI.Views
{
    /// <summary>
    /// Interaction logic for DirectoryMergeView.xaml
    /// </summary>
    public partial class DirectoryMergeView : UserControl
    {
        /// <summary>
        /// Loads the XAML; Caliburn.Micro matches the Merge button by name.
        /// </summary>
        public DirectoryMergeView()
        {
            InitializeComponent();
        }
    }
}
