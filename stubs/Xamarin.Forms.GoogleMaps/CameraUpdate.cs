// Stand-in for Xamarin.Forms.GoogleMaps CameraUpdate: only the members PelmeRex calls.
namespace Xamarin.Forms.GoogleMaps
{
    /// <summary>
    /// A camera move: a new target and, when given, a new zoom level.
    /// </summary>
    public sealed class CameraUpdate
    {
        internal CameraUpdate(Position position, double? zoom)
        {
            Position = position;
            Zoom = zoom;
        }

        internal Position Position { get; }

        internal double? Zoom { get; }
    }
}
