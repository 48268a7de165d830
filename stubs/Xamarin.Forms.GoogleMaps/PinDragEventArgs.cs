// Stand-in for Xamarin.Forms.GoogleMaps PinDragEventArgs: only the members PelmeRex calls.
using System;

namespace Xamarin.Forms.GoogleMaps
{
    /// <summary>
    /// Pin.Position is already the drop position.
    /// </summary>
    public sealed class PinDragEventArgs : EventArgs
    {
        public PinDragEventArgs(Pin pin)
        {
            Pin = pin;
        }

        public Pin Pin { get; }
    }
}
