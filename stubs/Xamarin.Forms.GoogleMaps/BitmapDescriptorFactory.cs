// Stand-in for Xamarin.Forms.GoogleMaps BitmapDescriptorFactory: only the members PelmeRex calls.
using System;
using System.IO;

namespace Xamarin.Forms.GoogleMaps
{
    public static class BitmapDescriptorFactory
    {
        public static BitmapDescriptor FromBundle(string bundleName)
        {
            return new BitmapDescriptor(bundleName ?? throw new ArgumentNullException(nameof(bundleName)), null);
        }

        /// <summary>
        /// Copies the stream from its start (callers pass it positioned at its end); the caller
        /// keeps owning the stream.
        /// </summary>
        public static BitmapDescriptor FromStream(Stream stream)
        {
            if (stream == null)
            {
                throw new ArgumentNullException(nameof(stream));
            }
            if (stream.CanSeek)
            {
                stream.Position = 0;
            }
            using (var copy = new MemoryStream())
            {
                stream.CopyTo(copy);
                return new BitmapDescriptor(null, copy.ToArray());
            }
        }
    }
}
