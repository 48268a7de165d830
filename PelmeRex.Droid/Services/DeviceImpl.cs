/*
 * Reports device and app details to shared code through IDevice: the app version from the package
 * manager, the device model, the screen size in density-independent units with its orientation,
 * and drawable resources as PNG streams. Each property queries the platform again on every read,
 * and the version properties and GetImage need MainActivity.Instance to be set.
 */
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using PelmeRex.PCL.Services;
using System.IO;

namespace PelmeRex.Droid.Services
{
    public class DeviceImpl : IDevice
    {
        public string AppVersionNumber
        {
            get { return MainActivity.Instance.PackageManager.GetPackageInfo(MainActivity.Instance.PackageName, 0).VersionName; }
        }

        public string DisplayVersion
        {
            get
            {
                Android.Content.PM.PackageInfo info = MainActivity.Instance.PackageManager.GetPackageInfo(MainActivity.Instance.PackageName, 0);
                // Joins the version name and code, so name 2.1 with code 14 gives "2.1 (14)".
                return $"{info.VersionName} ({info.VersionCode})";
            }
        }

        public string DeviceName
        {
            get { return Build.Model; }
        }

        public PCL.Services.ScreenSize ScreenSize
        {
            get {
                // Rotation 90 or 270 counts as landscape, whatever the device's natural
                // orientation.
                var rotation = Android.App.Application.Context.GetSystemService("window").JavaCast<IWindowManager>().DefaultDisplay.Rotation;
                bool isLandscape = rotation == SurfaceOrientation.Rotation90 || rotation == SurfaceOrientation.Rotation270;
                var displayMetrics = Android.App.Application.Context.Resources.DisplayMetrics;
                // Pixels divided by density give density-independent units, truncated toward zero:
                // 1080 px at density 2.625 gives 411.
                return new PCL.Services.ScreenSize()
                {
                    Orientation = isLandscape ? DeviceOrientation.Landscape : DeviceOrientation.Portrait,
                    Height = (int)(displayMetrics.HeightPixels / displayMetrics.Density),
                    Width = (int)(displayMetrics.WidthPixels / displayMetrics.Density)
                };
            }
        }

        public Stream GetImage(string name)
        {
            // Name must match a drawable field exactly, or GetField returns null and this throws.
            int id = (int)typeof(Resource.Drawable).GetField(name).GetValue(null);
            // The reflected field value is the resource id, which is decoded into a full bitmap
            // here.
            Bitmap bitMap = BitmapFactory.DecodeResource(MainActivity.Instance.Resources, id);
            var resultStream = new MemoryStream();
            // PNG is lossless, so the quality argument of 0 is ignored.
            bitMap.Compress(Bitmap.CompressFormat.Png, 0, resultStream);
            // Rewound, so readers get the image from its first byte.
            resultStream.Position = 0;
            // The caller gets a new MemoryStream for each call.
            return resultStream;
        }
    }
}
