// Stand-in for Xamarin.Forms.GoogleMaps MapSpan: only the members PelmeRex calls.
using System.Globalization;

namespace Xamarin.Forms.GoogleMaps
{
    /// <summary>
    /// The region on screen: centre, height and width in degrees. Equal values are equal spans.
    /// </summary>
    public class MapSpan
    {
        public MapSpan(Position center, double latitudeDegrees, double longitudeDegrees)
        {
            Center = center;
            LatitudeDegrees = latitudeDegrees;
            LongitudeDegrees = longitudeDegrees;
        }

        public Position Center { get; }

        public double LatitudeDegrees { get; }

        public double LongitudeDegrees { get; }

        public override bool Equals(object obj)
        {
            return obj is MapSpan other && Center.Equals(other.Center)
                && LatitudeDegrees.Equals(other.LatitudeDegrees) && LongitudeDegrees.Equals(other.LongitudeDegrees);
        }

        public override int GetHashCode()
        {
            return Center.GetHashCode() ^ LatitudeDegrees.GetHashCode() ^ (LongitudeDegrees.GetHashCode() * 17);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} ({1:0.#####} x {2:0.#####} deg)", Center, LatitudeDegrees, LongitudeDegrees);
        }
    }
}
