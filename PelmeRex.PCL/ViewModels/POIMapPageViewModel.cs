/*
 * Shows points of interest as map pins, follows the user's own position with one extra pin, and
 * opens a point's details when the user comes within the configured distance of it. LoadData fills
 * Pins from AppServices.GetPOIs and tags each pin with its POIModel. The own-position pin is
 * tagged with the string "own" and is told apart by comparing Tag.ToString() with it. OnAppearing
 * loads the pins, then subscribes CurrentOnPositionChanged and starts location updates;
 * OnDisappearing stops the updates and unsubscribes. SelectedPOI drives the details panel, while
 * LastAutoShownPOI and a ten-second timer keep a point from reopening until the user has left its
 * range.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using PelmeRex.Models.Models;
using PelmeRex.PCL.Constants;
using PelmeRex.PCL.DependencyServices;
using PelmeRex.PCL.ExtensionMethods;
using PelmeRex.PCL.Helpers;
using PelmeRex.PCL.Services;
using Plugin.Geolocator.Abstractions;
using Plugin.Messaging;
using Prism.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Command = Xamarin.Forms.Command;

namespace PelmeRex.PCL.ViewModels
{
    public class POIMapPageViewModel : BaseClasses.ViewModelBaseMap
    {
        private readonly IDialog _dialog;
        private readonly IDevice _device;
        /// <summary>
        /// The point whose details panel is open; null hides the panel.
        /// </summary>
        private POIModel _selectedPoi;
        /// <summary>
        /// The point most recently opened by proximity rather than by a tap;
        /// CurrentOnPositionChanged compares against it so the same point is not reopened on every
        /// position update.
        /// </summary>
        private POIModel _lastAutoShownPoi;

        /// <summary>
        /// Has no storage of its own; the SelectedPOI setter raises its change notification.
        /// </summary>
        public bool IsDetailsVisible => SelectedPOI != null;

        public POIModel SelectedPOI
        {
            get => _selectedPoi;
            set
            {
                if (Equals(_selectedPoi, value))
                {
                    return;
                }
                _selectedPoi = value;
                // IsDetailsVisible is computed from SelectedPOI, so it needs its own notification
                // here. SendMailCommand is also re-announced so bindings fetch a command that
                // works on the new selection.
                OnPropertyChanged(nameof(IsDetailsVisible));
                OnPropertyChanged(nameof(SendMailCommand));
                OnPropertyChanged(nameof(SelectedPOI));
            }
        }

        public POIModel LastAutoShownPOI
        {
            get => _lastAutoShownPoi;
            set
            {
                if (Equals(_lastAutoShownPoi, value))
                {
                    return;
                }
                _lastAutoShownPoi = value;
                OnPropertyChanged(nameof(LastAutoShownPOI));
            }
        }


        public POIMapPageViewModel(INavigationService navigationService, IDialog dialog, IDevice device) : base(navigationService)
        {
            this.Title = "Points of Interests";
            // Reads the height of the app's current main page when the view model is built, so
            // Application.Current.MainPage must already be set at that point.
            DefaultHeight = Application.Current.MainPage.Height;
            _dialog = dialog;
            _device = device;
        }

        public ICommand HidePOIDetails => new Command(() =>
        {
            // Setting the selection to null hides the panel through IsDetailsVisible.
            SelectedPOI = null;
        });

        public ICommand SendMailCommand => new Command(() =>
        {
            // Does nothing when the device cannot send mail. The body starts with the stored
            // personal number line, left blank when none is set, then the current local time and
            // an empty intervention line. The mail goes to the selected point's address, with the
            // point's title in the subject.
            if (CrossMessaging.Current.EmailMessenger.CanSendEmail)
            {
                var bodyText = !string.IsNullOrEmpty(AppSettings.Instance.PersonalNumber) ? $"Dienstnummer: {AppSettings.Instance.PersonalNumber}\r\n" : "Dienstnummer: \r\n";
                bodyText += $"Tijd: {DateTime.Now}\r\nSoort interventie:";

                CrossMessaging.Current.EmailMessenger.SendEmail(SelectedPOI.EmailAddress, $"POI - {SelectedPOI.Title}", bodyText);
            }
        });

        public ICommand EditCommand => new Command(async () =>
        {
            // The selected point is handed to the details page under the key "poi". Outside
            // Android the page opens modally inside a new NavigationPage.
            var parameters = new NavigationParameters {{"poi", SelectedPOI}};
          
            if (Device.RuntimePlatform == Device.Android)
            { //This is a hack to fix that for some reason Android doesnt do any navigation when handling this message.
                await NavigationService.NavigateAsync("POIDetailsPage", parameters);
                return;
            }
            await NavigationService.NavigateAsync("NavigationPage/POIDetailsPage", parameters, useModalNavigation: true);
        });

        public ICommand RemoveCommand => new Command(async () =>
        {
           // Only a successful delete clears the selection and reloads all pins; on false the
           // panel and the pins stay as they were.
           var isRemoved = await AppServices.DeletePOI(SelectedPOI.Id);
            if (isRemoved)
            {
                SelectedPOI = null;
                await LoadData();
            }
        });
       
        /// <summary>
        /// Holds the point pins plus at most one own-position pin, which CurrentOnPositionChanged
        /// adds only when none is found.
        /// </summary>
        private ObservableCollection<Pin> _pins = new ObservableCollection<Pin>();
        public ObservableCollection<Pin> Pins { 
            get => _pins;
            set
            {
                if (Equals(_pins, value))
                {
                    return;
                }
                _pins = value;
                OnPropertyChanged(nameof(Pins));
            }
        }

        public Command<MapLongClickedEventArgs> MapLongClickedCommand => new Command<MapLongClickedEventArgs>(async args =>
        {
            // A long press opens the details page with the pressed map coordinate under "position"
            // and no "poi" parameter.
            var parameters = new NavigationParameters
            {
                {"position", args.Point}
            };
            await NavigationService.NavigateAsync("NavigationPage/POIDetailsPage", parameters, useModalNavigation: true);
        });

        public Command<PinClickedEventArgs> PinClickedCommand => new Command<PinClickedEventArgs>(args =>
        {
            // Taps on the own-position pin stay unhandled, so the map's default pin behaviour
            // applies. Taps on a point pin select it and set Handled to stop that default.
            if (args.Pin.Tag.ToString() != "own") {
                SelectedPOI = (POIModel)args.Pin.Tag;
                args.Handled = true;
            }
        });

     
        private async void CurrentOnPositionChanged(object sender, PositionEventArgs args)
        {
            // LoadData clears every pin, this one included, so after each load the own pin is
            // rebuilt on the next position update and Init runs again with that position.
            var ownPin = Pins.FirstOrDefault(x => x.Tag.ToString() == "own");
            if (ownPin == null) {
                ownPin =
                    new Pin() {
                        Position = new Position(args.Position.Latitude, args.Position.Longitude),
                        Icon = ImageHelper.GetImage(_device, "map_tracker"),
                        Anchor = new Point(0.5, 0.5),
                        Label = "",
                        Tag = "own"
                    };
                Pins.Add(ownPin);
                Init(ownPin.Position);
            }
            else {
                ownPin.Position = new Position(args.Position.Latitude, args.Position.Longitude);
            }

            // Collects every point pin within range. The setting is divided by 1000 before it is
            // compared with GetDistance, so a POIDistance of 250 gives a limit of 0.25 in
            // GetDistance's units. A distance exactly on the limit still counts.
            var closestPoints = new List<Tuple<POIModel, double>>();
            foreach (var pin in Pins.Where(x => x.Tag.ToString() != "own"))
            {
                var distance = LocationService.GetDistance(pin.Position.Latitude, pin.Position.Longitude, args.Position.Latitude, args.Position.Longitude);
                if (distance <= AppSettings.Instance.POIDistance / 1000d) {
                    closestPoints.Add(new Tuple<POIModel, double>((POIModel)pin.Tag,distance));
                }
            }

            // Nearest point in range, or null when none is in range.
            var closestPoint = closestPoints.OrderBy(x => x.Item2).FirstOrDefault();

            // A point opens only when no panel is open and it differs from the last auto-shown
            // point. Example with a limit of 0.25: at 0.2 from point A, A opens and the timer
            // starts. Staying at 0.2 does not reopen A after the timer closes it. At 0.25 or more
            // LastAutoShownPOI is cleared, so returning within 0.25 opens A again.
            if(SelectedPOI == null && closestPoint != null){
                if (LastAutoShownPOI == null || LastAutoShownPOI.Id != closestPoint.Item1.Id) {
                    SelectedPOI = closestPoint.Item1;
                    LastAutoShownPOI = closestPoint.Item1;
                    StartTimer();
                }
            }

            // Forgets the last auto-shown point once the user is at or beyond the limit from it,
            // so it can open again later.
            if (LastAutoShownPOI != null && LocationService.GetDistance(LastAutoShownPOI.Latitude, LastAutoShownPOI.Longitude, args.Position.Latitude,
                    args.Position.Longitude) >= AppSettings.Instance.POIDistance / 1000d) {
                        LastAutoShownPOI = null;
            }
            // Recenters the map on the user's own position after every update.
            await CenterMap(ownPin.Position, false);
        }


        private void StartTimer()
        {
            // Kept here, as leaving the point's range clears LastAutoShownPOI within the 10 seconds.
            var autoShownPOI = LastAutoShownPOI;
            // The wait runs on a background task so the position handler is not held up; each
            // auto-show starts its own timer.
            System.Threading.Tasks.Task.Run(async () =>
            {
               await System.Threading.Tasks.Task.Delay(TimeSpan.FromSeconds(10));
                // The selection is read and changed on the main thread, as the bound panel is.
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (SelectedPOI != null && SelectedPOI.Id == autoShownPOI.Id)
                    {
                        //User didnt interact with poi (clicking on X would have reseted the selectedpoi) so closing poi is allowed.
                        SelectedPOI = null;
                    }
                });
            });
        }
        
        public override void OnNavigatedTo(NavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            // The progress dialog opened here is closed at the end of OnAppearing, after the pins
            // are loaded and location updates have started.
            _dialog.ShowProgressDialog("Bezig met laden...", null);
        }

        public override async void OnAppearing()
        {
            base.OnAppearing();
            // A panel left open from an earlier visit is closed before the pins are rebuilt.
            this.SelectedPOI = null;
            await LoadData();
            // Paired with the removal in OnDisappearing, so repeated visits do not add a second
            // subscription.
            LocationService.PositionChanged += CurrentOnPositionChanged;
            await LocationService.Start(LocationServiceType.POI);
            _dialog.HideProgressDialog();
        }

        public override async void OnDisappearing()
        {
            base.OnDisappearing();
            // Undoes OnAppearing by stopping POI location updates and detaching the handler.
            await LocationService.Stop(LocationServiceType.POI);
            LocationService.PositionChanged -= CurrentOnPositionChanged;
        }

        internal async Task LoadData() {
            // Clearing also removes the own-position pin; CurrentOnPositionChanged recreates it.
            Pins.Clear();
            
            // A failed call (null) leaves the map without points until the next load.
            var pois = await AppServices.GetPOIs();
            foreach (var point in pois ?? new List<POIModel>())
            {
                var pin = new Pin()
                {
                    Position = new Position(point.Latitude, point.Longitude),
                    Label = point.Title,
                    Anchor = new Point(0.5, 0.5),
                    Tag = point
                };
                
                // Each icon value maps to a named image through ImageHelper. TriangleOrange uses
                // the yellow triangle image, and any value without a case, Default included, gets
                // the generic pin image.
                switch (point.Icon)
                {
                    case POIIcon.Camera:
                        pin.Icon = ImageHelper.GetImage(_device, "poi_camera");
                        break;
                    case POIIcon.Person:
                        pin.Icon = ImageHelper.GetImage(_device, "poi_person");
                        break;
                    case POIIcon.Triangle:
                        pin.Icon = ImageHelper.GetImage(_device, "poi_triangle_black");
                        break;
                    case POIIcon.TriangleGreen:
                        pin.Icon = ImageHelper.GetImage(_device, "poi_triangle_green");
                        break;
                    case POIIcon.TriangleOrange:
                        pin.Icon = ImageHelper.GetImage(_device, "poi_triangle_yellow");
                        break;
                    case POIIcon.TriangleRed:
                        pin.Icon = ImageHelper.GetImage(_device, "poi_triangle_red");
                        break;
                    default:
                        pin.Icon = ImageHelper.GetImage(_device, "poi_pin");
                        break;
                }
                
                Pins.Add(pin);
            }
        }

    }
}
