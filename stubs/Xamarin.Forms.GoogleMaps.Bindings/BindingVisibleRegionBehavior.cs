// Stand-in for Xamarin.Forms.GoogleMaps.Bindings BindingVisibleRegionBehavior: only the members PelmeRex calls.
using System.ComponentModel;

namespace Xamarin.Forms.GoogleMaps.Bindings
{
    /// <summary>
    /// Hands the map's visible region to the view model after every camera move: Value binds
    /// OneWayToSource by default, so a plain {Binding VisibleRegion} flows map -> view model.
    /// </summary>
    public class BindingVisibleRegionBehavior : Behavior<Map>
    {
        public static readonly BindableProperty ValueProperty = BindableProperty.Create(nameof(Value), typeof(MapSpan), typeof(BindingVisibleRegionBehavior), null, BindingMode.OneWayToSource);

        private readonly MapLink _link;

        public BindingVisibleRegionBehavior()
        {
            _link = new MapLink(this);
        }

        public MapSpan Value
        {
            get { return (MapSpan)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        protected override void OnAttachedTo(Map bindable)
        {
            base.OnAttachedTo(bindable);
            // Set before the binding gets its context, so the first push carries the region.
            Value = bindable.VisibleRegion;
            bindable.PropertyChanged += OnMapPropertyChanged;
            _link.Attach(bindable);
        }

        protected override void OnDetachingFrom(Map bindable)
        {
            bindable.PropertyChanged -= OnMapPropertyChanged;
            _link.Detach();
            base.OnDetachingFrom(bindable);
        }

        private void OnMapPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Map.VisibleRegion))
            {
                Value = ((Map)sender).VisibleRegion;
            }
        }
    }
}
