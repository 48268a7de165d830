// Stand-in for Xamarin.Forms.GoogleMaps Map: only the members PelmeRex calls, plus the Send*
// methods through which the device screen acts as the user.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Xamarin.Forms.GoogleMaps
{
    /// <summary>
    /// Keeps the shapes on the map (ObservableCollections) and the camera; VisibleRegion raises
    /// PropertyChanged on every camera move and is computed for a 360 x 640 viewport.
    /// </summary>
    public class Map : View
    {
        public static readonly BindableProperty MapTypeProperty = BindableProperty.Create(nameof(MapType), typeof(MapType), typeof(Map), MapType.Street);
        public static readonly BindableProperty MyLocationEnabledProperty = BindableProperty.Create(nameof(MyLocationEnabled), typeof(bool), typeof(Map), false);
        private static readonly BindablePropertyKey VisibleRegionPropertyKey = BindableProperty.CreateReadOnly(nameof(VisibleRegion), typeof(MapSpan), typeof(Map), null);

        private const double ViewportWidth = 360;
        private const double ViewportHeight = 640;

        private CameraUpdate _initialCameraUpdate;
        private bool _cameraMoved;
        private double _zoom = 2;

        public Map()
        {
            ApplyCamera(CameraUpdateFactory.NewPosition(new Position(0, 0)));
        }

        public event EventHandler<PinClickedEventArgs> PinClicked;

        public event EventHandler<MapLongClickedEventArgs> MapLongClicked;

        public event EventHandler<PinDragEventArgs> PinDragEnd;

        public MapType MapType
        {
            get { return (MapType)GetValue(MapTypeProperty); }
            set { SetValue(MapTypeProperty, value); }
        }

        /// <summary>
        /// Shows the phone's own location.
        /// </summary>
        public bool MyLocationEnabled
        {
            get { return (bool)GetValue(MyLocationEnabledProperty); }
            set { SetValue(MyLocationEnabledProperty, value); }
        }

        public UiSettings UiSettings { get; } = new UiSettings();

        /// <summary>
        /// Applied at once unless the camera has already been moved.
        /// </summary>
        public CameraUpdate InitialCameraUpdate
        {
            get { return _initialCameraUpdate; }
            set
            {
                _initialCameraUpdate = value;
                if (value != null && !_cameraMoved)
                {
                    ApplyCamera(value);
                }
            }
        }

        public IList<Pin> Pins { get; } = new ObservableCollection<Pin>();

        public IList<Polygon> Polygons { get; } = new ObservableCollection<Polygon>();

        public IList<Polyline> Polylines { get; } = new ObservableCollection<Polyline>();

        public IList<Circle> Circles { get; } = new ObservableCollection<Circle>();

        public MapSpan VisibleRegion => (MapSpan)GetValue(VisibleRegionPropertyKey.BindableProperty);

        /// <summary>
        /// Google zoom level, 2 (world) to 21.
        /// </summary>
        public double Zoom => _zoom;

        public void MoveCamera(CameraUpdate cameraUpdate)
        {
            _cameraMoved = true;
            ApplyCamera(cameraUpdate ?? throw new ArgumentNullException(nameof(cameraUpdate)));
        }

        /// <summary>
        /// Nothing is animated: the camera moves and the task is complete.
        /// </summary>
        public Task AnimateCamera(CameraUpdate cameraUpdate)
        {
            MoveCamera(cameraUpdate);
            return Task.CompletedTask;
        }

        #region User actions

        /// <summary>
        /// Taps a pin: raises PinClicked, then centres on the pin unless a handler set Handled.
        /// False when the pin is not on the map.
        /// </summary>
        public bool SendPinClicked(Pin pin)
        {
            if (!Pins.Contains(pin))
            {
                return false;
            }
            var args = new PinClickedEventArgs(pin);
            PinClicked?.Invoke(this, args);
            if (!args.Handled)
            {
                MoveCamera(CameraUpdateFactory.NewPosition(pin.Position));
            }
            return true;
        }

        /// <summary>
        /// Taps a polygon: raises its Clicked when it is on the map and clickable.
        /// </summary>
        public bool SendPolygonClicked(Polygon polygon)
        {
            return Polygons.Contains(polygon) && polygon.SendTap();
        }

        public void SendMapLongClicked(Position position)
        {
            MapLongClicked?.Invoke(this, new MapLongClickedEventArgs(position));
        }

        /// <summary>
        /// Drags a draggable pin to the position and lets go: the pin moves, then PinDragEnd.
        /// False when the pin is not on the map or not draggable.
        /// </summary>
        public bool SendPinDragEnd(Pin pin, Position position)
        {
            if (!Pins.Contains(pin) || !pin.IsDraggable)
            {
                return false;
            }
            pin.Position = position;
            PinDragEnd?.Invoke(this, new PinDragEventArgs(pin));
            return true;
        }

        #endregion

        /// <summary>
        /// Web mercator: 256 pixels show 360 degrees of longitude at zoom 0; a latitude degree
        /// looks longer by 1 / cos(latitude).
        /// </summary>
        private void ApplyCamera(CameraUpdate cameraUpdate)
        {
            _zoom = Math.Min(Math.Max(cameraUpdate.Zoom ?? _zoom, 2), 21);
            var center = cameraUpdate.Position;
            double longitudeDegrees = 360d / Math.Pow(2, _zoom) * ViewportWidth / 256d;
            double latitudeDegrees = longitudeDegrees * ViewportHeight / ViewportWidth * Math.Cos(center.Latitude * Math.PI / 180d);
            SetValue(VisibleRegionPropertyKey, new MapSpan(center, latitudeDegrees, longitudeDegrees));
        }
    }
}
