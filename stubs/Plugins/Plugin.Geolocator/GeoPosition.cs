// Stand-in for Plugin.Geolocator: only the members PelmeRex calls.
namespace Plugin.Geolocator.Abstractions
{
    /// <summary>
    /// A GPS fix. Deliberately not named Position: PelmeRex imports this namespace together with
    /// Xamarin.Forms.GoogleMaps and writes its Position unqualified.
    /// </summary>
    public class GeoPosition
    {
        public GeoPosition(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }

        public double Longitude { get; }
    }
}
