// Stand-in for Xamarin.Forms.GoogleMaps MapLongClickedEventArgs: only the members PelmeRex calls.
using System;

namespace Xamarin.Forms.GoogleMaps
{
    public sealed class MapLongClickedEventArgs : EventArgs
    {
        public MapLongClickedEventArgs(Position point)
        {
            Point = point;
        }

        public Position Point { get; }
    }
}
