// Stand-in for Xamarin.Forms.GoogleMaps CameraUpdateFactory: only the members PelmeRex calls.
namespace Xamarin.Forms.GoogleMaps
{
    public static class CameraUpdateFactory
    {
        /// <summary>
        /// Keeps the current zoom level.
        /// </summary>
        public static CameraUpdate NewPosition(Position position)
        {
            return new CameraUpdate(position, null);
        }

        public static CameraUpdate NewPositionZoom(Position position, double zoom)
        {
            return new CameraUpdate(position, zoom);
        }
    }
}
