/*
 * A user control exposing bindable Text and Placeholder strings stored as WPF dependency
 * properties; the CLR wrappers just call GetValue and SetValue, so bindings go to the registered
 * properties.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace MIROZA.UI.Controls
{
    /// <summary>
    /// Interaction logic for TextBox2.xaml
    /// </summary>
    public partial class TextBox2 : UserControl, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// No default metadata is given, so Text and Placeholder start as null.
        /// </summary>
        public static readonly DependencyProperty PlaceholderProperty =
          DependencyProperty.Register("Placeholder", typeof(string), typeof(TextBox2));
        public static readonly DependencyProperty TextProperty =
          DependencyProperty.Register("Text", typeof(string), typeof(TextBox2));

        [Bindable(true)]
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        [Bindable(true)]
        public string Placeholder
        {
            get { return (string)GetValue(PlaceholderProperty); }
            set { SetValue(PlaceholderProperty, value); }
        }
    }
}
