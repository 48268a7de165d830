// Stand-in for Xamarin.Forms.GoogleMaps.Bindings BindingPolylinesBehavior: only the members PelmeRex calls.
using System.Collections.Generic;

namespace Xamarin.Forms.GoogleMaps.Bindings
{
    /// <summary>
    /// Mirrors the bound Value collection into Map.Polylines and follows its changes.
    /// </summary>
    public class BindingPolylinesBehavior : BindingCollectionBehavior<Polyline>
    {
        protected override IList<Polyline> Target(Map map) => map.Polylines;
    }
}
