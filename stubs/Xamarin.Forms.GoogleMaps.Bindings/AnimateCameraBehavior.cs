// Stand-in for Xamarin.Forms.GoogleMaps.Bindings AnimateCameraBehavior: only the members PelmeRex calls.
namespace Xamarin.Forms.GoogleMaps.Bindings
{
    /// <summary>
    /// Connects the bound AnimateCameraRequest to the map, so the view model's camera requests
    /// move this map.
    /// </summary>
    public class AnimateCameraBehavior : Behavior<Map>
    {
        public static readonly BindableProperty RequestProperty = BindableProperty.Create(nameof(Request), typeof(AnimateCameraRequest), typeof(AnimateCameraBehavior), null, propertyChanged: OnRequestChanged);

        private readonly MapLink _link;

        public AnimateCameraBehavior()
        {
            _link = new MapLink(this);
        }

        public AnimateCameraRequest Request
        {
            get { return (AnimateCameraRequest)GetValue(RequestProperty); }
            set { SetValue(RequestProperty, value); }
        }

        protected override void OnAttachedTo(Map bindable)
        {
            base.OnAttachedTo(bindable);
            _link.Attach(bindable);
            Request?.Connect(bindable);
        }

        protected override void OnDetachingFrom(Map bindable)
        {
            Request?.Disconnect(bindable);
            _link.Detach();
            base.OnDetachingFrom(bindable);
        }

        private static void OnRequestChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var map = ((AnimateCameraBehavior)bindable)._link.Map;
            if (map == null)
            {
                return;
            }
            (oldValue as AnimateCameraRequest)?.Disconnect(map);
            (newValue as AnimateCameraRequest)?.Connect(map);
        }
    }
}
