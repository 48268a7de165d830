using System.Collections.Generic;
using Xamarin.Forms.GoogleMaps;

namespace PelmeRex.PCL.Helpers
{
    public class PositionHelper
    {
        #region Methods

        /// <summary>
        /// A plain average of latitudes and longitudes. It ignores the 180° meridian, and an empty
        /// collection gives NaN.
        /// </summary>
        internal static Position GetCenter(IReadOnlyCollection<Position> points)
        {
            double lat = 0;
            double lng = 0;

            foreach (Position pos in points)
            {
                lat += pos.Latitude;
                lng += pos.Longitude;
            }

            double lats = lat / points.Count;
            double lngs = lng / points.Count;

            return new Position(lats, lngs);
        }

        #endregion
    }
}
