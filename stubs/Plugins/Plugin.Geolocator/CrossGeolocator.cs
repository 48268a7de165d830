// Stand-in for Plugin.Geolocator: only the members PelmeRex calls.
using System;
using System.Threading.Tasks;
using Plugin.Geolocator.Abstractions;
using Plugins.Device;

namespace Plugin.Geolocator
{
    public static class CrossGeolocator
    {
        public static IGeolocator Current { get; } = new PhoneGeolocator();
    }

    /// <summary>Every location set on the phone is reported while listening; time and distance filters are not applied.</summary>
    internal class PhoneGeolocator : IGeolocator
    {
        private bool _isListening;

        public PhoneGeolocator()
        {
            Phone.LocationChanged += OnLocationChanged;
        }

        public event EventHandler<PositionEventArgs> PositionChanged;

        public bool IsListening => _isListening;

        /// <summary>
        /// The timeout is ignored here: Phone.Location is returned at once, or null when it has
        /// none, while the plugin waits for a fix.
        /// </summary>
        public Task<GeoPosition> GetPositionAsync(TimeSpan? timeout = null)
        {
            var location = Phone.Location;
            return Task.FromResult(location == null ? null : new GeoPosition(location.Value.Latitude, location.Value.Longitude));
        }

        public Task<bool> StartListeningAsync(TimeSpan minimumTime, double minimumDistance)
        {
            var started = !_isListening;
            _isListening = true;
            return Task.FromResult(started);
        }

        public Task<bool> StopListeningAsync()
        {
            var stopped = _isListening;
            _isListening = false;
            return Task.FromResult(stopped);
        }

        private void OnLocationChanged(double latitude, double longitude)
        {
            if (_isListening)
            {
                PositionChanged?.Invoke(this, new PositionEventArgs(new GeoPosition(latitude, longitude)));
            }
        }
    }
}
