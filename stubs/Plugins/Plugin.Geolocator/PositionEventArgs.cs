// Stand-in for Plugin.Geolocator: only the members PelmeRex calls.
using System;

namespace Plugin.Geolocator.Abstractions
{
    public class PositionEventArgs : EventArgs
    {
        public PositionEventArgs(GeoPosition position)
        {
            Position = position;
        }

        public GeoPosition Position { get; }
    }
}
