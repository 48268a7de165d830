// Stand-in for Xamarin.Forms.GoogleMaps UiSettings: only the members PelmeRex calls.
namespace Xamarin.Forms.GoogleMaps
{
    /// <summary>
    /// The map's own buttons and gestures; all on until switched off.
    /// </summary>
    public sealed class UiSettings
    {
        internal UiSettings()
        {
        }

        public bool MyLocationButtonEnabled { get; set; } = true;

        public bool ZoomControlsEnabled { get; set; } = true;

        public bool RotateGesturesEnabled { get; set; } = true;

        public bool CompassEnabled { get; set; } = true;

        public bool TiltGesturesEnabled { get; set; } = true;
    }
}
