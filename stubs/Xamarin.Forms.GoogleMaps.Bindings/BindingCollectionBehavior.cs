// Stand-in for Xamarin.Forms.GoogleMaps.Bindings: the shared part of the four Binding*Behavior classes.
using System.Collections.Generic;

namespace Xamarin.Forms.GoogleMaps.Bindings
{
    /// <summary>
    /// Mirrors the bound Value collection into one of the map's collections and follows its changes.
    /// </summary>
    public abstract class BindingCollectionBehavior<T> : Behavior<Map>
    {
        public static readonly BindableProperty ValueProperty = BindableProperty.Create(nameof(Value), typeof(IEnumerable<T>), typeof(BindingCollectionBehavior<T>), null,
            propertyChanged: (bindable, oldValue, newValue) => ((BindingCollectionBehavior<T>)bindable)._mirror?.SetSource((IEnumerable<T>)newValue));

        private readonly MapLink _link;
        private CollectionMirror<T> _mirror;

        protected BindingCollectionBehavior()
        {
            _link = new MapLink(this);
        }

        public IEnumerable<T> Value
        {
            get { return (IEnumerable<T>)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// The map collection that mirrors Value.
        /// </summary>
        protected abstract IList<T> Target(Map map);

        protected override void OnAttachedTo(Map bindable)
        {
            base.OnAttachedTo(bindable);
            _link.Attach(bindable);
            _mirror = new CollectionMirror<T>(Target(bindable));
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
