// Stand-in for Plugin.Geolocator: only the members PelmeRex calls.
using System;
using System.Threading.Tasks;

namespace Plugin.Geolocator.Abstractions
{
    public interface IGeolocator
    {
        /// <summary>Raised for every location the phone's GPS reports while listening.</summary>
        event EventHandler<PositionEventArgs> PositionChanged;

        bool IsListening { get; }

        /// <summary>The phone's last location, null while it has none.</summary>
        Task<GeoPosition> GetPositionAsync(TimeSpan? timeout = null);

        /// <summary>Starts listening; false when already listening.</summary>
        Task<bool> StartListeningAsync(TimeSpan minimumTime, double minimumDistance);

        /// <summary>Stops listening; false when not listening.</summary>
        Task<bool> StopListeningAsync();
    }
}
