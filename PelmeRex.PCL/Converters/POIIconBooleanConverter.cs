using System;
using System.Globalization;
using Xamarin.Forms;
using PelmeRex.Models.Models;

namespace PelmeRex.PCL.Converters
{
    /// <summary>
    /// Convert POIIcon
    /// </summary>
    internal class POIIconBooleanConverter : IValueConverter
    {
        /// <summary>
        /// Convert value
        /// </summary>
        public object Convert(object value, Type targetType, Object parameter, CultureInfo culture)
        {
            // Used to highlight the selected icon: true when the bound icon equals the icon given
            // as ConverterParameter.
            // The parameter must be a POIIcon value; a string parameter from XAML would throw on
            // this cast.
            return (POIIcon)value == (POIIcon)parameter;
        }

        /// <summary>
        /// Convert back
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
