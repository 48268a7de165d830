// Stand-in for Android.Graphics.Color (Mono.Android).
namespace Android.Graphics
{
    public struct Color
    {
        public static Color Transparent => default(Color);
    }
}
