/*
 * A user control whose Password and Placeholder values live in WPF dependency properties, so XAML
 * bindings and styles can target them; the CLR properties only forward to GetValue and SetValue.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace MIROZA.UI.Controls
{
    /// <summary>
    /// Interaction logic for PasswordBox2.xaml
    /// </summary>
    public partial class PasswordBox2 : UserControl, INotifyPropertyChanged
    {

        public event PropertyChangedEventHandler PropertyChanged;
        public int PasswordLength { get; set; }


        /// <summary>
        /// Registered without metadata, so both values are null until they are set or bound.
        /// </summary>
        public static readonly DependencyProperty PlaceholderProperty =
          DependencyProperty.Register("Placeholder", typeof(string), typeof(PasswordBox2));
        public static readonly DependencyProperty PasswordProperty =
          DependencyProperty.Register("Password", typeof(string), typeof(PasswordBox2));

        [Bindable(true)]
        public string Password
        {
            set { SetValue(PasswordProperty, value); }
            get { return (string)GetValue(PasswordProperty); }
        }

        [Bindable(true)]
        public string Placeholder
        {
            set { SetValue(PlaceholderProperty, value); }
            get { return (string)GetValue(PlaceholderProperty); }
        }
    }
}
