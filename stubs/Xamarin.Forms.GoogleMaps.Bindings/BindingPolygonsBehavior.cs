// Stand-in for Xamarin.Forms.GoogleMaps.Bindings BindingPolygonsBehavior: only the members PelmeRex calls.
using System.Collections.Generic;

namespace Xamarin.Forms.GoogleMaps.Bindings
{
    /// <summary>
    /// Mirrors the bound Value collection into Map.Polygons and follows its changes.
    /// </summary>
    public class BindingPolygonsBehavior : BindingCollectionBehavior<Polygon>
    {
        protected override IList<Polygon> Target(Map map) => map.Polygons;
    }
}
