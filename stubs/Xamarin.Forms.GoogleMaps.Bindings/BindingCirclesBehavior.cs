// Stand-in for Xamarin.Forms.GoogleMaps.Bindings BindingCirclesBehavior: only the members PelmeRex calls.
using System.Collections.Generic;

namespace Xamarin.Forms.GoogleMaps.Bindings
{
    /// <summary>
    /// Mirrors the bound Value collection into Map.Circles and follows its changes.
    /// </summary>
    public class BindingCirclesBehavior : Behavior<Map>
    {
        public static readonly BindableProperty ValueProperty = BindableProperty.Create(nameof(Value), typeof(IEnumerable<Circle>), typeof(BindingCirclesBehavior), null,
            propertyChanged: (bindable, oldValue, newValue) => ((BindingCirclesBehavior)bindable)._mirror?.SetSource((IEnumerable<Circle>)newValue));

        private readonly MapLink _link;
        private CollectionMirror<Circle> _mirror;

        public BindingCirclesBehavior()
        {
            _link = new MapLink(this);
        }

        public IEnumerable<Circle> Value
        {
            get { return (IEnumerable<Circle>)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        protected override void OnAttachedTo(Map bindable)
        {
            base.OnAttachedTo(bindable);
            _link.Attach(bindable);
            _mirror = new CollectionMirror<Circle>(bindable.Circles);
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
