// Stand-in for Xamarin.Forms.GoogleMaps.Bindings BindingPinsBehavior: only the members PelmeRex calls.
using System.Collections.Generic;

namespace Xamarin.Forms.GoogleMaps.Bindings
{
    /// <summary>
    /// Mirrors the bound Value collection into Map.Pins and follows its changes.
    /// </summary>
    public class BindingPinsBehavior : Behavior<Map>
    {
        public static readonly BindableProperty ValueProperty = BindableProperty.Create(nameof(Value), typeof(IEnumerable<Pin>), typeof(BindingPinsBehavior), null,
            propertyChanged: (bindable, oldValue, newValue) => ((BindingPinsBehavior)bindable)._mirror?.SetSource((IEnumerable<Pin>)newValue));

        private readonly MapLink _link;
        private CollectionMirror<Pin> _mirror;

        public BindingPinsBehavior()
        {
            _link = new MapLink(this);
        }

        public IEnumerable<Pin> Value
        {
            get { return (IEnumerable<Pin>)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        protected override void OnAttachedTo(Map bindable)
        {
            base.OnAttachedTo(bindable);
            _link.Attach(bindable);
            _mirror = new CollectionMirror<Pin>(bindable.Pins);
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
