// Stand-in for Android.Graphics.Bitmap and BitmapFactory (Mono.Android): drawables are the PNG files under Resources/drawable/.
using System.IO;
using System.Text;
using Android.OS;
using Android.Content.Res;

namespace Android.Graphics
{
    public sealed class Bitmap : Java.Lang.Object
    {
        private readonly byte[] _png;
        private readonly string _name;

        internal Bitmap(byte[] png, string name)
        {
            _png = png;
            _name = name;
        }

        /// <summary>
        /// Writes the PNG with a tEXt chunk "Resource" naming the drawable after its header, so the
        /// screen can tell marker images apart (as on a phone, the bytes are an encoding of their own).
        /// </summary>
        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            const int header = 8 + 25;
            var chunk = Encoding.ASCII.GetBytes("tEXtResource\0" + _name);
            var crc = Crc(chunk);
            stream.Write(_png, 0, header);
            stream.Write(BigEndian(chunk.Length - 4), 0, 4);
            stream.Write(chunk, 0, chunk.Length);
            stream.Write(BigEndian((int)crc), 0, 4);
            stream.Write(_png, header, _png.Length - header);
            return true;
        }

        private static byte[] BigEndian(int value) => new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };

        private static uint Crc(byte[] bytes)
        {
            var crc = 0xFFFFFFFFu;
            foreach (var b in bytes)
            {
                crc ^= b;
                for (var k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
            }
            return ~crc;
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
            return file != null && File.Exists(file) ? new Bitmap(File.ReadAllBytes(file), name) : null;
        }
    }
}
