// Stand-in for Android.Graphics.Bitmap and BitmapFactory (Mono.Android): drawables are the PNG files under Resources/drawable/.
using System.IO;
using Android.OS;
using Android.Content.Res;

namespace Android.Graphics
{
    public sealed class Bitmap : Java.Lang.Object
    {
        private readonly byte[] _png;

        internal Bitmap(byte[] png)
        {
            _png = png;
        }

        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            stream.Write(_png, 0, _png.Length);
            return true;
        }

        public sealed class CompressFormat : Java.Lang.Object
        {
            public static readonly CompressFormat Png = new CompressFormat();

            private CompressFormat()
            {
            }
        }
    }

    public static class BitmapFactory
    {
        /// <summary>Null when the id names no drawable with a PNG file, as Android gives null for an undecodable resource.</summary>
        public static Bitmap DecodeResource(Resources res, int id)
        {
            var name = AndroidOS.ResourceName("Drawable", id);
            var file = name == null ? null : Path.Combine(AndroidOS.AppDir, "Resources", "drawable", name + ".png");
            return file != null && File.Exists(file) ? new Bitmap(File.ReadAllBytes(file)) : null;
        }
    }
}
