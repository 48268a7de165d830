/*
 * Builds a grid whose ShakeTiles delegate, set in the constructor, raises OnError with null event
 * args; callers may replace the delegate.
 */
using System;
using Xamarin.Forms;

namespace PelmeRex.PCL.Controls
{
    public class PinGrid : Grid
    {
        public Action ShakeTiles;

        public event EventHandler OnError;

        public PinGrid()
        {
            ShakeTiles = () =>
            {
                OnError?.Invoke(this, null);
            };
        }
    }
}
