// Stand-in for Android.Graphics.Typeface (Mono.Android): a font file from the app's assets.
using Android.Content.Res;

namespace Android.Graphics
{
    public sealed class Typeface : Java.Lang.Object
    {
        private Typeface(string path)
        {
            AssetPath = path;
        }

        internal string AssetPath { get; }

        /// <summary>A missing asset throws Java.Lang.RuntimeException("Font asset not found ..."), as on Android.</summary>
        public static Typeface CreateFromAsset(AssetManager mgr, string path)
        {
            if (!System.IO.File.Exists(mgr.PathOf(path)))
                throw new Java.Lang.RuntimeException("Font asset not found " + path);
            return new Typeface(path);
        }
    }
}
