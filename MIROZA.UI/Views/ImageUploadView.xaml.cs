/*
 * Lets the image list's GridView columns resize themselves to their content whenever the list
 * changes size.
 */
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
            InitializeComponent();
        }

        private void ListView_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            var view = (sender as ListView).View as GridView;
            foreach (var column in view.Columns)
            {
                column.Width = column.ActualWidth;
                // Setting a fixed width and then NaN makes WPF auto-size each column again;
                // setting NaN alone would change nothing.
                column.Width = double.NaN;
            }
        }
    }
}
