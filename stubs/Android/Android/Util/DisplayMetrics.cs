// Stand-in for Android.Util.DisplayMetrics and AndroidException (Mono.Android).
using Android.OS;

namespace Android.Util
{
    /// <summary>The stand-in phone's screen (see AndroidOS).</summary>
    public class DisplayMetrics : Java.Lang.Object
    {
        public int WidthPixels => AndroidOS.ScreenWidthPixels;

        public int HeightPixels => AndroidOS.ScreenHeightPixels;

        public float Density => AndroidOS.ScreenDensity;
    }

    public class AndroidException : Java.Lang.Exception
    {
        public AndroidException(string message) : base(message) { }
    }
}
