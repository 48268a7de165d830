/*
 * Returns the element count of a bound IList for display. Converting back is not supported.
 */
using System;
using System.Collections;
using System.Globalization;
using Xamarin.Forms;

namespace PelmeRex.PCL.Converters
{
    public class ListCountConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, Object parameter, CultureInfo culture)
        {
            // A non-null value that is not an IList throws on the cast. A null value casts to
            // null, and the null-conditional then yields 0.
            return ((IList)value)?.Count ?? default(int);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
