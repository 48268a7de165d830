using System;
using System.Globalization;
using Xamarin.Forms;

namespace PelmeRex.PCL.Converters
{
    public class NegateBooleanConverter : IValueConverter
    {
        /// <summary>
        /// Returns the opposite of a bool; a null or non-bool value counts as false and gives true.
        /// </summary>
        public object Convert(object value, Type targetType, Object parameter, CultureInfo culture)
        {
            return !(value is bool boolValue && boolValue);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool boolValue && boolValue);
        }
    }
}
