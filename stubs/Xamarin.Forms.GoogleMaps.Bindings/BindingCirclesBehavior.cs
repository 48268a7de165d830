// Stand-in for Xamarin.Forms.GoogleMaps.Bindings BindingCirclesBehavior: only the members PelmeRex calls.
using System.Collections.Generic;

namespace Xamarin.Forms.GoogleMaps.Bindings
{
    /// <summary>
    /// Mirrors the bound Value collection into Map.Circles and follows its changes.
    /// </summary>
    public class BindingCirclesBehavior : BindingCollectionBehavior<Circle>
    {
        protected override IList<Circle> Target(Map map) => map.Circles;
    }
}
