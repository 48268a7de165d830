/*
 * Sets up a Google Maps view. Its map type is bound to a MapType property of the binding context,
 * the built-in buttons and the rotate and tilt gestures are off, and the camera starts at a fixed
 * position at zoom 15.
 */
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;

namespace PelmeRex.PCL.Controls
{
    public class CustomMap : Map
    {
        #region Constructors

        public CustomMap()
        {
            // The "MapType" path is resolved against the BindingContext the map inherits.
            SetBinding(MapTypeProperty, new Binding("MapType"));

            UiSettings.MyLocationButtonEnabled = false;
            UiSettings.ZoomControlsEnabled     = false;
            UiSettings.RotateGesturesEnabled   = false;
            UiSettings.CompassEnabled          = false;
            UiSettings.TiltGesturesEnabled     = false;

            InitialCameraUpdate = CameraUpdateFactory.NewPositionZoom(new Position(52.503897, 5.4414233), 15);
        }
    }
    #endregion
}
