/*
 * Converts between GeofenceType values and their Dutch labels in both directions, so it can back a
 * two-way binding.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using PelmeRex.PCL.ViewModels;

namespace PelmeRex.PCL.Converters
{
    public class GeofenceTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, Object parameter, CultureInfo culture)
        {
            GeofenceType type = (GeofenceType)value;

            switch (type)
            {
                case GeofenceType.Both:
                    return "Beide";

                case GeofenceType.In:
                    return "Binnenkomen";

                case GeofenceType.Out:
                    return "Verlaten";

                // Any value outside the three named cases is shown as "Beide", the same label as
                // Both.
                default:
                    return "Beide";

            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Matching is exact and case-sensitive. An unknown label falls back to Both, and a
            // null value throws on ToString.
            switch (value.ToString())
            {
                case "Beide":
                    return GeofenceType.Both;

                case "Binnenkomen":
                    return GeofenceType.In;

                case "Verlaten":
                    return GeofenceType.Out;

                default:
                    return GeofenceType.Both;
            }
        }
    }
}
