// Stand-in for Xamarin.Forms.GoogleMaps Polyline: only the members PelmeRex calls.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Xamarin.Forms.GoogleMaps
{
    public class Polyline
    {
        public IList<Position> Positions { get; } = new ObservableCollection<Position>();

        public Color StrokeColor { get; set; } = Color.Black;

        public float StrokeWidth { get; set; } = 1f;
    }
}
