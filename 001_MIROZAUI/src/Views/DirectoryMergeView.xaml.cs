using System.Windows.Controls;

namespace MIROZA.UI.Views
{
    /// <summary>
    /// Interaction logic for DirectoryMergeView.xaml
    /// </summary>
    public partial class DirectoryMergeView : UserControl
    {
        public DirectoryMergeView()
        {
            // Builds the controls declared in DirectoryMergeView.xaml.
            InitializeComponent();
        }
    }
}
