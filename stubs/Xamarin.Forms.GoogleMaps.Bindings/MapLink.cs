// Stand-in helper for Xamarin.Forms.GoogleMaps.Bindings: gives a behaviour its map's BindingContext.
using System;

namespace Xamarin.Forms.GoogleMaps.Bindings
{
    /// <summary>
    /// Xamarin.Forms does not pass the BindingContext on to behaviours, so each behaviour takes
    /// the one of its map and follows later changes.
    /// </summary>
    internal sealed class MapLink
    {
        private readonly BindableObject _behavior;

        public MapLink(BindableObject behavior)
        {
            _behavior = behavior;
        }

        public Map Map { get; private set; }

        public void Attach(Map map)
        {
            Map = map;
            map.BindingContextChanged += OnBindingContextChanged;
            _behavior.BindingContext = map.BindingContext;
        }

        public void Detach()
        {
            Map.BindingContextChanged -= OnBindingContextChanged;
            Map = null;
            _behavior.BindingContext = null;
        }

        private void OnBindingContextChanged(object sender, EventArgs e)
        {
            _behavior.BindingContext = ((Map)sender).BindingContext;
        }
    }
}
