/*
 * Builds a map marker image by name. On Android it comes from the stream the device service
 * returns; on other platforms it comes from the app bundle under the same name.
 */
using PelmeRex.PCL.Services;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;

namespace PelmeRex.PCL.Helpers
{
    internal static class ImageHelper
    {
        #region Methods

        internal static BitmapDescriptor GetImage(IDevice device, string name)
        {
            return Device.RuntimePlatform == Device.Android ? BitmapDescriptorFactory.FromStream(device.GetImage(name)) : BitmapDescriptorFactory.FromBundle(name);
        }

        #endregion
    }
}
