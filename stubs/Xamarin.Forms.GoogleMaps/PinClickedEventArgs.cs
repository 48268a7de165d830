// Stand-in for Xamarin.Forms.GoogleMaps PinClickedEventArgs: only the members PelmeRex calls.
using System;

namespace Xamarin.Forms.GoogleMaps
{
    public sealed class PinClickedEventArgs : EventArgs
    {
        public PinClickedEventArgs(Pin pin)
        {
            Pin = pin;
        }

        public Pin Pin { get; }

        /// <summary>
        /// True keeps the map from centring on the pin.
        /// </summary>
        public bool Handled { get; set; }
    }
}
