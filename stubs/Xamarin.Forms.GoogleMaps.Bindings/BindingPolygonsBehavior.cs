// Stand-in for Xamarin.Forms.GoogleMaps.Bindings BindingPolygonsBehavior: only the members PelmeRex calls.
using System.Collections.Generic;

namespace Xamarin.Forms.GoogleMaps.Bindings
{
    /// <summary>
    /// Mirrors the bound Value collection into Map.Polygons and follows its changes.
    /// </summary>
    public class BindingPolygonsBehavior : Behavior<Map>
    {
        public static readonly BindableProperty ValueProperty = BindableProperty.Create(nameof(Value), typeof(IEnumerable<Polygon>), typeof(BindingPolygonsBehavior), null,
            propertyChanged: (bindable, oldValue, newValue) => ((BindingPolygonsBehavior)bindable)._mirror?.SetSource((IEnumerable<Polygon>)newValue));

        private readonly MapLink _link;
        private CollectionMirror<Polygon> _mirror;

        public BindingPolygonsBehavior()
        {
            _link = new MapLink(this);
        }

        public IEnumerable<Polygon> Value
        {
            get { return (IEnumerable<Polygon>)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        protected override void OnAttachedTo(Map bindable)
        {
            base.OnAttachedTo(bindable);
            _link.Attach(bindable);
            _mirror = new CollectionMirror<Polygon>(bindable.Polygons);
            _mirror.SetSource(Value);
        }

        protected override void OnDetachingFrom(Map bindable)
        {
            _mirror.Release();
            _mirror = null;
            _link.Detach();
            base.OnDetachingFrom(bindable);
        }
    }
}
