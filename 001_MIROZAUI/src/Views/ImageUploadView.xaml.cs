using System.Windows.Controls;

namespace MIROZA.UI.Views
{
    /// <summary>
    /// Interaction logic for ImageUploadView.xaml
    /// </summary>
    public partial class ImageUploadView : UserControl
    {
        public ImageUploadView()
        {
            // Builds the controls declared in ImageUploadView.xaml.
            InitializeComponent();
        }
    }
}
