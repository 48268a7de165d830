// Stand-in for Android.Content.Res.Resources and AssetManager (Mono.Android).
using Android.OS;
using Android.Util;

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        public DisplayMetrics DisplayMetrics => new DisplayMetrics();
    }

    /// <summary>Assets are the files under Assets/ in the app's output folder.</summary>
    public class AssetManager : Java.Lang.Object
    {
        internal string PathOf(string fileName) => System.IO.Path.Combine(AndroidOS.AppDir, "Assets", fileName);
    }
}
