/*
 * Maps a boolean to one of two image file names for binding. The cast throws if the bound value is
 * null or not a bool, and converting back is not supported.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace PelmeRex.PCL.Converters
{
    public class BoolImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, Object parameter, CultureInfo culture)
        {
            return (bool) value ? "list_check.png" : "list_false.png";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
