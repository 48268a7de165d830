// Stand-in for Xamarin.Forms.GoogleMaps Circle: only the members PelmeRex calls.
namespace Xamarin.Forms.GoogleMaps
{
    public class Circle
    {
        public Position Center { get; set; }

        public Distance Radius { get; set; }

        public Color StrokeColor { get; set; } = Color.Black;

        public float StrokeWidth { get; set; } = 1f;

        public Color FillColor { get; set; } = Color.Transparent;
    }
}
