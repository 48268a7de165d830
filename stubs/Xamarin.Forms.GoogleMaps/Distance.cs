// Stand-in for Xamarin.Forms.GoogleMaps Distance: only the members PelmeRex calls.
namespace Xamarin.Forms.GoogleMaps
{
    public struct Distance
    {
        /// <summary>
        /// Private in this stub, while the library's Distance constructor is public.
        /// </summary>
        private Distance(double meters)
        {
            Meters = meters;
        }

        public double Meters { get; }

        public double Kilometers => Meters / 1000d;

        public static Distance FromMeters(double meters)
        {
            return new Distance(meters);
        }

        public static Distance FromKilometers(double kilometers)
        {
            return new Distance(kilometers * 1000d);
        }
    }
}
