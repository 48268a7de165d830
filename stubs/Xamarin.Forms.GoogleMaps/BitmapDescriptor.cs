// Stand-in for Xamarin.Forms.GoogleMaps BitmapDescriptor: only the members PelmeRex calls.
namespace Xamarin.Forms.GoogleMaps
{
    /// <summary>
    /// A marker image: an image name in the app bundle or a copy of the picture's bytes.
    /// </summary>
    public sealed class BitmapDescriptor
    {
        private readonly string _bundleName;
        private readonly byte[] _bytes;

        internal BitmapDescriptor(string bundleName, byte[] bytes)
        {
            _bundleName = bundleName;
            _bytes = bytes;
        }

        public override string ToString()
        {
            return _bundleName ?? "image (" + _bytes.Length + " bytes)";
        }
    }
}
