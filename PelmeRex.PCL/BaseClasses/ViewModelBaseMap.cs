/*
 * Base view model for map pages that keeps the camera on a tracked position until the user pans
 * away. CenterMap records the position and, while auto-centre is on, animates the camera through
 * CameraUpdateRequest. Region changes reported back through VisibleRegion turn auto-centre off
 * once the view drifts from that position. A private busy flag keeps the camera's own animation
 * from counting as a pan, and the toggle command re-centres on demand.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Prism.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Xamarin.Forms.GoogleMaps.Bindings;

namespace PelmeRex.PCL.BaseClasses
{
    public class ViewModelBaseMap : ViewModelBase
    {
        /// <summary>
        /// Holds the last position given to Init or CenterMap. VisibleRegion measures drift against
        /// it.
        /// </summary>
        protected Position CenterPosition;
        private bool _initialized;
        public AnimateCameraRequest CameraUpdateRequest { get; } = new AnimateCameraRequest();
        private bool _autoCenterEnabled = true;
        private MapSpan _visibleRegion;
        /// <summary>
        /// This field is separate from the inherited IsBusy property. It is true only while
        /// CenterMap animates, so the page's busy indicator is unaffected.
        /// </summary>
        private bool _isBusy;
        private bool _ownLocationVisible;
        private MapType _mapType;
        private double _defaultMapHeight;

        public ViewModelBaseMap(INavigationService navigationService) : base(navigationService)
        {
        }

        protected void Init(Position pos)
        {
            // Only the first call sets the centre; later calls are ignored. Before it runs,
            // VisibleRegion never disables auto-centre.
            if (Initialized)
            {
                return;
            }
            CenterPosition = pos;
            Initialized = true;
        }

        public override void OnAppearing()
        {
            base.OnAppearing();
            // These settings are reloaded on each appearance, so changes made in settings take
            // effect on returning to the map.
            MapType = AppSettings.Instance.MapType;
            OwnLocationVisible = AppSettings.Instance.ShowOwnLocation;
        }

        protected bool Initialized
        {
            get { return _initialized; }
            private set
            {
                if (_initialized == value)
                {
                    return;
                }
                _initialized = value;
                OnPropertyChanged(nameof(Initialized));
            }
        }

        public bool AutoCenterEnabled
        {
            get { return _autoCenterEnabled; }
            set
            {
                if (_autoCenterEnabled == value)
                {
                    return;
                }
                _autoCenterEnabled = value;
                OnPropertyChanged(nameof(AutoCenterEnabled));
            }
        }

        public bool OwnLocationVisible
        {
            get { return _ownLocationVisible; }
            set
            {
                if (_ownLocationVisible == value)
                {
                    return;
                }
                _ownLocationVisible = value;
                OnPropertyChanged(nameof(OwnLocationVisible));
            }
        }

        public MapType MapType
        {
            get { return _mapType; }
            set
            {
                if (_mapType == value)
                {
                    return;
                }
                _mapType = value;
                OnPropertyChanged(nameof(MapType));
            }
        }

        public double DefaultHeight
        {
            get { return _defaultMapHeight; }
            set
            {
                if (_defaultMapHeight == value)
                {
                    return;
                }
                _defaultMapHeight = value;
                OnPropertyChanged(nameof(DefaultHeight));
            }
        }

        public MapSpan VisibleRegion
        {
            get { return _visibleRegion; }
            set
            {
                if (Equals(_visibleRegion, value))
                {
                    return;
                }
                // Off-center by more than 0.003 degrees on either axis counts as a user pan. Camera
                // moves made by CenterMap are excluded through _isBusy.
                if (SetProperty(ref _visibleRegion, value))
                {
                    // Example: a centre latitude of 50.000 against a region latitude of 50.004
                    // differs by 0.004, which turns auto-centre off; 50.002 would leave it on.
                    if (!_isBusy && Initialized && (Math.Abs(CenterPosition.Latitude - _visibleRegion.Center.Latitude) > 0.003 || Math.Abs(CenterPosition.Longitude - _visibleRegion.Center.Longitude) > 0.003))
                    {
                        AutoCenterEnabled = false;
                    }
                }
            }
        }

        public ICommand AutoCenterClickCommand
        {
            get
            {
                // A new Command is built on each read. Turning auto-centre on snaps the camera
                // back to CenterPosition, while turning it off makes the following CenterMap call
                // do nothing.
                return new Command(async () =>
                {
                    AutoCenterEnabled = !AutoCenterEnabled;
                    await CenterMap(CenterPosition);
                });
            }
        }

        protected async Task CenterMap(Position position, bool init = false)
        {
            // The position is recorded even when auto-centre is off, so a later toggle centres on
            // the latest position.
            CenterPosition = position;
            if (AutoCenterEnabled)
            {
                _isBusy = true;
                // With init set, the camera also zooms to level 15; otherwise it only pans and
                // keeps the user's zoom.
                await CameraUpdateRequest.AnimateCamera(
                    init
                        ? CameraUpdateFactory.NewPositionZoom(position, 15)
                        : CameraUpdateFactory.NewPosition(position));
                // Region updates that arrive during this 200 ms pause still see _isBusy and are
                // not treated as pans.
                await Task.Delay(200);
                // This re-enables auto-centre even if a region update switched it off during the
                // animation.
                AutoCenterEnabled = true;
                _isBusy = false;
            }
        }
    }
}
