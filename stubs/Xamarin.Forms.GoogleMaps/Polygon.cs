// Stand-in for Xamarin.Forms.GoogleMaps Polygon: only the members PelmeRex calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Xamarin.Forms.GoogleMaps
{
    public class Polygon
    {
        public IList<Position> Positions { get; } = new ObservableCollection<Position>();

        public Color StrokeColor { get; set; } = Color.Black;

        public float StrokeWidth { get; set; } = 1f;

        public Color FillColor { get; set; } = Color.Transparent;

        public bool IsClickable { get; set; }

        public object Tag { get; set; }

        /// <summary>
        /// Raised, with the polygon as sender, when the user taps it while it is clickable.
        /// </summary>
        public event EventHandler Clicked;

        internal bool SendTap()
        {
            if (IsClickable)
            {
                Clicked?.Invoke(this, EventArgs.Empty);
            }
            return IsClickable;
        }
    }
}
