// Stand-in for Xamarin.Forms.GoogleMaps.Bindings BindingPinsBehavior: only the members PelmeRex calls.
using System.Collections.Generic;

namespace Xamarin.Forms.GoogleMaps.Bindings
{
    /// <summary>
    /// Mirrors the bound Value collection into Map.Pins and follows its changes.
    /// </summary>
    public class BindingPinsBehavior : BindingCollectionBehavior<Pin>
    {
        protected override IList<Pin> Target(Map map) => map.Pins;
    }
}
