/*
 * One-way binding converter that displays any value as its ToString text; a null value stays null.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace MIROZA.UI.Converters
{
    public class EnumToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value?.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // DoNothing makes WPF leave the source unchanged when the target is edited.
            return Binding.DoNothing;
        }
    }
}
