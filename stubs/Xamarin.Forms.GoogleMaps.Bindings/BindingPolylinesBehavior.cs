// Stand-in for Xamarin.Forms.GoogleMaps.Bindings BindingPolylinesBehavior: only the members PelmeRex calls.
using System.Collections.Generic;

namespace Xamarin.Forms.GoogleMaps.Bindings
{
    /// <summary>
    /// Mirrors the bound Value collection into Map.Polylines and follows its changes.
    /// </summary>
    public class BindingPolylinesBehavior : Behavior<Map>
    {
        public static readonly BindableProperty ValueProperty = BindableProperty.Create(nameof(Value), typeof(IEnumerable<Polyline>), typeof(BindingPolylinesBehavior), null,
            propertyChanged: (bindable, oldValue, newValue) => ((BindingPolylinesBehavior)bindable)._mirror?.SetSource((IEnumerable<Polyline>)newValue));

        private readonly MapLink _link;
        private CollectionMirror<Polyline> _mirror;

        public BindingPolylinesBehavior()
        {
            _link = new MapLink(this);
        }

        public IEnumerable<Polyline> Value
        {
            get { return (IEnumerable<Polyline>)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        protected override void OnAttachedTo(Map bindable)
        {
            base.OnAttachedTo(bindable);
            _link.Attach(bindable);
            _mirror = new CollectionMirror<Polyline>(bindable.Polylines);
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
