// Stand-in for Xamarin.Forms.GoogleMaps Pin: only the members PelmeRex calls.
namespace Xamarin.Forms.GoogleMaps
{
    /// <summary>
    /// A marker. Changes are reported through PropertyChanged, so a pin already on the map moves.
    /// Anchor is the image point on Position, in fractions of its size (0.5, 1 = bottom centre).
    /// </summary>
    public class Pin : BindableObject
    {
        /// <summary>
        /// These BindableProperty fields are private in this stub, while the library exposes them
        /// as public static fields, so bindings cannot name them from outside.
        /// </summary>
        private static readonly BindableProperty LabelProperty = Create(nameof(Label), typeof(string), null);
        private static readonly BindableProperty PositionProperty = Create(nameof(Position), typeof(Position), default(Position));
        private static readonly BindableProperty IconProperty = Create(nameof(Icon), typeof(BitmapDescriptor), null);
        private static readonly BindableProperty RotationProperty = Create(nameof(Rotation), typeof(float), 0f);
        private static readonly BindableProperty AnchorProperty = Create(nameof(Anchor), typeof(Point), new Point(0.5, 1));
        private static readonly BindableProperty IsDraggableProperty = Create(nameof(IsDraggable), typeof(bool), false);

        public string Label
        {
            get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }

        public Position Position
        {
            get { return (Position)GetValue(PositionProperty); }
            set { SetValue(PositionProperty, value); }
        }

        public BitmapDescriptor Icon
        {
            get { return (BitmapDescriptor)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        public float Rotation
        {
            get { return (float)GetValue(RotationProperty); }
            set { SetValue(RotationProperty, value); }
        }

        public Point Anchor
        {
            get { return (Point)GetValue(AnchorProperty); }
            set { SetValue(AnchorProperty, value); }
        }

        public bool IsDraggable
        {
            get { return (bool)GetValue(IsDraggableProperty); }
            set { SetValue(IsDraggableProperty, value); }
        }

        public object Tag { get; set; }

        private static BindableProperty Create(string name, System.Type type, object defaultValue)
        {
            return BindableProperty.Create(name, type, typeof(Pin), defaultValue);
        }
    }
}
