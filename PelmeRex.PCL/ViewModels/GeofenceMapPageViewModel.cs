/*
 * Builds the corner pins once per visit that carries a device id, draws the polygon through them
 * and centres the map on them. Pins is the only source of the shape: DrawPolygon rebuilds the
 * polygon from it after each drag, and NextCommand passes its positions on in the same order.
 * Geofences holds at most one polygon at a time.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using PelmeRex.Models.Models;
using PelmeRex.PCL.BaseClasses;
using PelmeRex.PCL.Helpers;
using Prism.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;

namespace PelmeRex.PCL.ViewModels
{
    /// <summary>
    /// Draws a geofence: a draggable pin on each corner and the polygon through them, redrawn when a
    /// pin is let go. "id" is the device id; "geofence" the fence to edit, else a new square fence
    /// is put around the device. Next hands the corners on to GeofenceDetailsPage.
    /// </summary>
    public class GeofenceMapPageViewModel : ViewModelBaseMap
    {
        /// <summary>
        /// Half the side of a new fence, in degrees.
        /// </summary>
        private const double NewFenceSize = 0.002;
        /// <summary>
        /// Null for a new fence; NextCommand uses this to choose which key it sends.
        /// </summary>
        private GeofenceModel _geofence;
        private string _deviceId;
        private string _addressSearch;

        public GeofenceMapPageViewModel(INavigationService navigationService) : base(navigationService)
        {
            Title = "Geo-fence";
        }

        public ObservableCollection<Pin> Pins { get; } = new ObservableCollection<Pin>();

        public ObservableCollection<Polygon> Geofences { get; } = new ObservableCollection<Polygon>();

        public string AddressSearch
        {
            get => _addressSearch;
            set
            {
                if (string.Equals(_addressSearch, value))
                {
                    return;
                }
                _addressSearch = value;
                OnPropertyChanged(nameof(AddressSearch));
            }
        }

        public override async void OnNavigatingTo(NavigationParameters parameters)
        {
            base.OnNavigatingTo(parameters);
            // Coming back from GeofenceDetailsPage brings no "id": the corners stay as they are.
            if (!parameters.ContainsKey("id"))
            {
                return;
            }
            _deviceId = parameters["id"].ToString();
            _geofence = parameters["geofence"] as GeofenceModel;
            // Item1 is read as latitude and Item2 as longitude, the order that Position takes.
            IEnumerable<Position> corners = _geofence?.Positions.Select(p => new Position(p.Item1, p.Item2));
            if (_geofence == null)
            {
                var position = await AppServices.GetDevicePosition(_deviceId);
                if (position == null)
                {
                    // With no device position no pins are placed, and Next would then pass an
                    // empty list.
                    return;
                }
                // Corners go clockwise from the north-west. A device at 52.0, 5.0 gives 52.002,
                // 4.998, then 52.002, 5.002, then 51.998, 5.002, then 51.998, 4.998: a square
                // 0.004 degrees on a side.
                corners = new[] { new Position(position.Latitude + NewFenceSize, position.Longitude - NewFenceSize), new Position(position.Latitude + NewFenceSize, position.Longitude + NewFenceSize),
                                  new Position(position.Latitude - NewFenceSize, position.Longitude + NewFenceSize), new Position(position.Latitude - NewFenceSize, position.Longitude - NewFenceSize) };
            }
            foreach (var corner in corners)
            {
                Pins.Add(new Pin { Position = corner, Label = string.Empty, IsDraggable = true });
            }
            DrawPolygon();
            // Init receives the centre of all the corners, so it must run after every pin has been
            // added.
            Init(PositionHelper.GetCenter(Pins.Select(pin => pin.Position).ToList()));
            await CenterMap(CenterPosition, true);
        }

        public ICommand PinDragEndCommand => new Command(DrawPolygon);

        public ICommand SearchLocationCommand => new Command(async () =>
        {
            // Only the first geocoding result is used; when there is none, the map does not move.
            foreach (var position in (await new Geocoder().GetPositionsForAddressAsync(AddressSearch)).Take(1))
            {
                await CenterMap(position, true);
            }
        });

        public ICommand CloseCommand => new Command(async () => await NavigationService.GoBackAsync());

        public ICommand NextCommand => new Command(async () =>
        {
            var parameters = new NavigationParameters { { "positions", Pins.Select(pin => pin.Position).ToList() } };
            if (_geofence != null)
            {
                // The key tells which case this is: id for an existing fence, deviceId for a new
                // one.
                parameters.Add("id", _geofence.Id);
            }
            else
            {
                parameters.Add("deviceId", _deviceId);
            }
            await NavigationService.NavigateAsync("GeofenceDetailsPage", parameters);
        });

        private void DrawPolygon()
        {
            // Both colours must exist as Color resources of the application, or the lookup or the
            // cast fails.
            var polygon = new Polygon
            {
                StrokeColor = (Color)Application.Current.Resources["GeofenceStroke"],
                FillColor = (Color)Application.Current.Resources["GeofenceFill"],
                StrokeWidth = 1
            };
            foreach (var pin in Pins)
            {
                polygon.Positions.Add(pin.Position);
            }
            // Clearing first replaces the old shape rather than adding one more polygon per drag.
            Geofences.Clear();
            Geofences.Add(polygon);
        }
    }
}
