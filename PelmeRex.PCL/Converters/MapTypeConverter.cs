using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;

namespace PelmeRex.PCL.Converters
{
    /// <summary>
    /// Convert map type
    /// </summary>
    public class MapTypeConverter : IValueConverter
    {
        /// <summary>
        /// Convert value
        /// </summary>
        public object Convert(object value, Type targetType, Object parameter, CultureInfo culture)
        {
            // The value must be a MapType; Street and any other value fall through to "Standaard".
            MapType type = (MapType)value;

            // Labels are Dutch to match the rest of the interface; convert back is not supported,
            // so this converter only works for one-way binding.
            switch (type)
            {
                case MapType.Hybrid:
                    return "Hybride";

                case MapType.Satellite:
                    return "Satelliet";

                case MapType.Terrain:
                    return "Terrein";

                default:
                    return "Standaard";
            }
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
