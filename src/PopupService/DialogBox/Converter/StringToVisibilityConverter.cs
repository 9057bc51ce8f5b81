/*
 * Binding converter that shows an element only when the bound value has text: null or an empty
 * ToString result gives Collapsed, and anything else gives Visible.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Rendazo.ApplicationModel.PopupService.DialogBox.Converter
{
    public class StringToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return Visibility.Collapsed;
            }
            
            // Example: the number 0 becomes "0" and so gives Visible, and a single space is not
            // empty, so it also gives Visible.
            return string.IsNullOrEmpty(value.ToString()) ? Visibility.Collapsed : Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
