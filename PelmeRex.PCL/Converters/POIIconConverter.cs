/*
 * Maps each POIIcon value to an image resource name for binding. Values without a case fall back
 * to the same pin name as Default, and converting back is not supported.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using PelmeRex.Models.Models;

namespace PelmeRex.PCL.Converters
{
    /// <summary>
    /// Convert poi
    /// </summary>
    public class POIIconConverter : IValueConverter
    {
        /// <summary>
        /// Convert value
        /// </summary>
        public object Convert(object value, Type targetType, Object parameter, CultureInfo culture)
        {
            // The unboxing cast throws when the bound value is null or not a POIIcon.
            POIIcon type = (POIIcon)value;

            switch (type)
            {
                case POIIcon.Camera:
                    return "poi_camera";

                case POIIcon.Default:
                    return "poi_pin";

                case POIIcon.Person:
                    return "poi_person";

                case POIIcon.Triangle:
                    return "poi_triangle_black";

                case POIIcon.TriangleGreen:
                    return "poi_triangle_green";
                
                // TriangleOrange maps to the yellow triangle image name, not to an orange one.
                case POIIcon.TriangleOrange:
                    return "poi_triangle_yellow";

                case POIIcon.TriangleRed:
                    return "poi_triangle_red";

                default:
                    return "poi_pin";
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
