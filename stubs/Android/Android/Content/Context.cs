// Stand-in for Android.Content.Context (Mono.Android): the app's private files, package, resources, assets and system services.
using System.IO;
using Android.OS;
using Android.Content.PM;
using Android.Content.Res;
using Android.Views;

namespace Android.Content
{
    /// <summary>
    /// Private files live in the phone's data folder (Plugins.Device.Phone.DataDir); resources and
    /// assets come from the app's output folder (AndroidOS.AppDir).
    /// </summary>
    public abstract class Context : Java.Lang.Object
    {
        public string PackageName => AndroidOS.Manifest.PackageName;

        public PackageManager PackageManager => new PackageManager();

        public Resources Resources => new Resources();

        public AssetManager Assets => new AssetManager();

        /// <summary>A missing file throws Java.IO.FileNotFoundException, as on Android.</summary>
        public Stream OpenFileInput(string name)
        {
            var path = Path.Combine(Plugins.Device.Phone.DataDir, name);
            if (!File.Exists(path))
                throw new Java.IO.FileNotFoundException(path + " (No such file or directory)");
            return new FileStream(path, FileMode.Open, FileAccess.Read);
        }

        public Stream OpenFileOutput(string name, FileCreationMode mode)
        {
            return new FileStream(Path.Combine(Plugins.Device.Phone.DataDir, name), FileMode.Create, FileAccess.Write);
        }

        /// <summary>Only "window" exists.</summary>
        public Java.Lang.Object GetSystemService(string name)
        {
            return name == "window" ? new WindowManager() : null;
        }
    }

    public enum FileCreationMode
    {
        Private = 0
    }
}
