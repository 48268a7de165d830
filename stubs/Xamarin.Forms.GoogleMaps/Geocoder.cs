// Stand-in for Xamarin.Forms.GoogleMaps Geocoder: only the members PelmeRex calls. Google's geocoding
// service can't be had here, so it finds only places written as coordinates, e.g. "52.0907, 5.1214".
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;

namespace Xamarin.Forms.GoogleMaps
{
    public sealed class Geocoder
    {
        /// <summary>One position for "LAT, LNG" within range, none for any other text.</summary>
        public Task<IEnumerable<Position>> GetPositionsForAddressAsync(string address)
        {
            var found = new List<Position>();
            var parts = (address ?? string.Empty).Split(',');
            if (parts.Length == 2
                && double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var latitude)
                && double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var longitude)
                && System.Math.Abs(latitude) <= 90 && System.Math.Abs(longitude) <= 180)
            {
                found.Add(new Position(latitude, longitude));
            }
            return Task.FromResult<IEnumerable<Position>>(found);
        }
    }
}
