/*
 * Shows one tracked device on a map and keeps it current by polling the server. OnNavigatingTo
 * stores the device passed in and shows a progress dialog. OnAppearing starts a loop that
 * refreshes position, geofences, article 9 data and LoRa locations about every ten seconds, and
 * OnDisappearing stops that loop. Each refresh updates the bound Pins, Geofences and QuickFences
 * collections in place, finding existing pins by their Tag. Every server call uses the stored
 * device's Id, so the "device" parameter must arrive before the page appears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using PelmeRex.Models.Models;
using PelmeRex.Models.Response;
using PelmeRex.PCL.BaseClasses;
using PelmeRex.PCL.DependencyServices;
using PelmeRex.PCL.Models;
using PelmeRex.PCL.Services;
using Prism.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using PelmeRex.PCL.Helpers;
using System.Collections.ObjectModel;

namespace PelmeRex.PCL.ViewModels
{
    /// <summary>
    /// Commands change the quick fence, subscription, article 9 state and geofences on the server,
    /// then update the bound state from the result.
    /// </summary>
    public class DeviceMapPageViewModel : ViewModelBaseMap
    {
        #region Fields

        /// <summary>
        /// Set only in OnNavigatingTo; every command and load reads its Id without a null check.
        /// </summary>
        private DeviceViewModel _deviceViewModel;
        private readonly IDialog _dialog;
        private readonly IDevice _device;
        /// <summary>
        /// True while the page is shown; both the refresh loop and the one-second countdown end
        /// once it is false.
        /// </summary>
        private bool _isActive;
        /// <summary>
        /// Guards against starting a second countdown while one is still ticking.
        /// </summary>
        private bool _article9TimerRunning;

        /// <summary>
        /// Runs from 0 to 1 once per refresh cycle and is advanced by StartTimers.
        /// </summary>
        private double progress;
        private TimeSpan timeLeft;
        private bool isArticle9ModusActivated;
        private string subscribeButtonText = "Aanmelden";
        private bool subscribeButtonVisible;
        private bool isQuickfenceActivated;

        private int actualSpeed;
        private GeofenceModel selectedGeofence;
        /// <summary>
        /// The map collections are filled and emptied in place, so the setters below only matter if
        /// a whole new collection is assigned.
        /// </summary>
        private ObservableCollection<Xamarin.Forms.GoogleMaps.Pin> pins = new ObservableCollection<Xamarin.Forms.GoogleMaps.Pin>();
        private ObservableCollection<Xamarin.Forms.GoogleMaps.Polygon> geofences = new ObservableCollection<Xamarin.Forms.GoogleMaps.Polygon>();
        private ObservableCollection<Circle> quickFences = new ObservableCollection<Circle>();

        #endregion Fields

        #region Constructor

        public DeviceMapPageViewModel(
            INavigationService navigationService,
            IDialog dialog,
            IDevice device) : base(navigationService)
        {
            _dialog = dialog;
            _device = device;

            // The main page's height is read once, when the view model is built.
            DefaultHeight = Application.Current.MainPage.Height;
        }

        #endregion Constructor

        #region Properties

        public ObservableCollection<Xamarin.Forms.GoogleMaps.Pin> Pins
        {
            get => pins;
            set
            {
                if (Equals(pins, value)) return;
                pins = value;
                OnPropertyChanged(nameof(Pins));
            }
        }

        public ObservableCollection<Xamarin.Forms.GoogleMaps.Polygon> Geofences
        {
            get => geofences;
            set
            {
                if (Equals(geofences, value)) return;
                geofences = value;
                OnPropertyChanged(nameof(Geofences));
            }
        }

        public ObservableCollection<Circle> QuickFences
        {
            get => quickFences;
            set
            {
                if (Equals(quickFences, value)) return;
                quickFences = value;
                OnPropertyChanged(nameof(QuickFences));
            }
        }

        public double Progress
        {
            get => progress;
            set
            {
                if (progress == value) return;
                progress = value;
                OnPropertyChanged(nameof(Progress));
            }
        }

        public TimeSpan TimeLeft
        {
            get => timeLeft;
            set
            {
                if (Equals(timeLeft, value)) return;
                timeLeft = value;
                OnPropertyChanged(nameof(TimeLeft));
            }
        }

        public bool IsArticle9ModusActivated
        {
            get => isArticle9ModusActivated;
            set
            {
                if (isArticle9ModusActivated == value) return;
                isArticle9ModusActivated = value;
                OnPropertyChanged(nameof(IsArticle9ModusActivated));
            }
        }

        public string SubscribeButtonText
        {
            get => subscribeButtonText;
            set
            {
                if (string.Equals(subscribeButtonText, value, StringComparison.Ordinal)) return;
                subscribeButtonText = value;
                OnPropertyChanged(nameof(SubscribeButtonText));
            }
        }

        public bool SubscribeButtonVisible
        {
            get => subscribeButtonVisible;
            set
            {
                if (subscribeButtonVisible == value) return;
                subscribeButtonVisible = value;
                OnPropertyChanged(nameof(SubscribeButtonVisible));
            }
        }

        public bool IsQuickfenceActivated
        {
            get => isQuickfenceActivated;
            set
            {
                if (isQuickfenceActivated == value) return;
                isQuickfenceActivated = value;
                OnPropertyChanged(nameof(IsQuickfenceActivated));
            }
        }

        public int ActualSpeed
        {
            get => actualSpeed;
            set
            {
                if (actualSpeed == value) return;
                actualSpeed = value;
                OnPropertyChanged(nameof(ActualSpeed));
            }
        }

        public bool IsGeofenceDetailsVisible
        {
            // Computed from SelectedGeofence, so it has no field and is raised from that setter.
            get => SelectedGeofence != null;
        }

        public GeofenceModel SelectedGeofence
        {
            get => selectedGeofence;
            set
            {
                if (Equals(selectedGeofence, value))
                {
                    return;
                }
                selectedGeofence = value;
                // Raised here because IsGeofenceDetailsVisible has no setter of its own to notify.
                OnPropertyChanged(nameof(IsGeofenceDetailsVisible));
                OnPropertyChanged(nameof(SelectedGeofence));
            }
        }

        /// <summary>
        /// Each read of a command property builds a new Command instance.
        /// </summary>
        public ICommand GoToDetailsCommand => new Command(async () =>
        {
            var param = new NavigationParameters()
            {
                { "device", _deviceViewModel }
            };
            await NavigationService.NavigateAsync("DeviceDetailsPage", param);
        });

        public ICommand ResetCommand => new Command(async () =>
        {
            // The reload brings the activation flag, button state and remaining time back in line
            // with the server after the reset.
            await AppServices.ResetArticle9(_deviceViewModel.Id);
            await LoadArticle9Data();
        });

        public ICommand DeleteQuickfence => new Command(async () =>
        {
            // The same server call that creates a quick fence in PinClickedCommand; the circle and
            // state are cleared only when it reports success.
            var success = await AppServices.EditQuickFence(_deviceViewModel.Id);
            if (success)
            {
                QuickFences.Clear();
                SubscribeButtonText = "Aanmelden";
                IsQuickfenceActivated = false;
            }
        });

        public ICommand SubscribeCommand => new Command(async () =>
        {
            var response = await AppServices.Subscribe(_deviceViewModel.Id);
            if (response.Success)
            {
                // A failed response leaves the button text as it was.
                SubscribeButtonText = response.IsSubscribed ? "Afmelden" : "Aanmelden";
            }
        });

        public ICommand GeofenceEdit => new Command(async () =>
        {
            var parameters = new NavigationParameters()
            {
                { "geofence", SelectedGeofence },
                { "id", _deviceViewModel.Id }
            };
            // Android pushes the editor onto the current stack; other platforms open it modally
            // inside a new NavigationPage.
            if (Device.RuntimePlatform == Device.Android)
            {
                await NavigationService.NavigateAsync("GeofenceMapPage", parameters);
            }
            else
            {
                await NavigationService.NavigateAsync("NavigationPage/GeofenceMapPage", parameters, true);
            }
        });

        public ICommand GeofenceDelete => new Command(async () =>
        {
            // The loop walks a copy made by ToList, so removing items from Geofences during the
            // loop is allowed. Polygons are matched by the Id of the model stored in their Tag.
            foreach (var geofence in Geofences.ToList())
            {
                if (((GeofenceModel)geofence.Tag).Id == SelectedGeofence.Id)
                {
                    Geofences.Remove(geofence);
                }
            }

            // The polygon is removed from the map before the server call returns. The next refresh
            // rebuilds the list from the server.
            await AppServices.DeleteGeofence(SelectedGeofence.Id);
            SelectedGeofence = null;
        });

        public ICommand HideGeofenceDetailsCommand => new Command(() =>
        {
            SelectedGeofence = null;
        });

        public Command<PinClickedEventArgs> PinClickedCommand =>
            new Command<PinClickedEventArgs>(async (args) =>
            {
                // Only a tap on the device pin, with no circle already drawn, creates a quick
                // fence. The circle is centred on the pin's current position and uses the
                // quick-fence colours.
                if (args.Pin.Tag.ToString() == "device" && QuickFences.Count == 0)
                {
                    // The same call also removes the fence in DeleteQuickfence.
                    var success = await AppServices.EditQuickFence(_deviceViewModel.Id);
                    if (success)
                    {
                        QuickFences.Add(DrawCircleFence(false, args.Pin.Position));
                        SubscribeButtonText = "Afmelden";
                        IsQuickfenceActivated = true;
                    }
                }
            });

        #endregion Properties

        #region Methods

        /// <summary>
        /// The countdown flag is reset so that a new article 9 load can start a countdown.
        /// StartTimers only completes after the page disappears.
        /// </summary>
        public override async void OnAppearing()
        {
            base.OnAppearing();
            OwnLocationVisible = AppSettings.Instance.ShowOwnLocation;
            _article9TimerRunning = false;
            // While Initialized is false, the refresh also centres the map as an initial load,
            // calls Init with the centre found and hides the dialog.
            await StartTimers(async () =>
            {
                await LoadDevicePosition(!Initialized);
                await LoadGeofenceData();
                await LoadArticle9Data();
                await LoadLoraData();

                if (!Initialized)
                {
                    Init(CenterPosition);
                    _dialog.HideProgressDialog();
                }
            });
        }

        private async Task LoadLoraData()
        {
            // A null response leaves the LoRa pins as they were.
            var response = await AppServices.GetLoraData(_deviceViewModel.Id);
            if (response == null) return;

            if (response.ExactLocation != null)
            {
                // There is at most one pin per tag. The pin is created on the first response and
                // afterwards only moved and relabelled.
                var existingPin = Pins.FirstOrDefault(x => x.Tag?.ToString() == "ExactLocation");
                if (existingPin == null)
                {
                    existingPin = new Xamarin.Forms.GoogleMaps.Pin
                    {
                        Position = new Position(
                            response.ExactLocation.Latitude,
                            response.ExactLocation.Longitude),
                        Icon = ImageHelper.GetImage(_device, "ic_lora"),
                        Anchor = new Point(0.5, 0.5),
                        Label = response.ExactLocation.UpdateDate?.ToString("dd-MM-yyyy HH:mm:ss"),
                        Tag = "ExactLocation"
                    };
                    Pins.Add(existingPin);
                }
                else
                {
                    existingPin.Position = new Position(
                        response.ExactLocation.Latitude,
                        response.ExactLocation.Longitude);
                    // The label is null when the server sends no update date.
                    existingPin.Label = response.ExactLocation.UpdateDate?.ToString("dd-MM-yyyy HH:mm:ss");
                }
            }

            if (response.GSMLocation != null)
            {
                var existingPin = Pins.FirstOrDefault(x => x.Tag?.ToString() == "GSMLocation");
                if (existingPin == null)
                {
                    existingPin = new Xamarin.Forms.GoogleMaps.Pin
                    {
                        Position = new Position(
                            response.GSMLocation.Latitude,
                            response.GSMLocation.Longitude),
                        Icon = ImageHelper.GetImage(_device, "ic_gsm_tower"),
                        Anchor = new Point(0.5, 0.5),
                        Label = response.GSMLocation.UpdateDate?.ToString("dd-MM-yyyy HH:mm:ss"),
                        Tag = "GSMLocation"
                    };
                    Pins.Add(existingPin);
                }
                else
                {
                    existingPin.Position = new Position(
                        response.GSMLocation.Latitude,
                        response.GSMLocation.Longitude);
                    existingPin.Label = response.GSMLocation.UpdateDate?.ToString("dd-MM-yyyy HH:mm:ss");
                }
            }
        }

        public override void OnDisappearing()
        {
            base.OnDisappearing();
            // Clearing the selection hides the geofence details, so none are shown when the page
            // reappears.
            _isActive = false;
            SelectedGeofence = null;
        }

        /// <summary>
        /// Runs the refresh at once, then again whenever Progress reaches 1. Each step adds 0.01
        /// and waits 10 / 0.1 = 100 ms, so a cycle takes about 100 steps, or roughly ten seconds.
        /// Progress is not reset at start, so the first repeat can come sooner.
        /// </summary>
        private async Task StartTimers(Action action)
        {
            _isActive = true;
            const int _deviceInterval = 10;
            // The action is started and not awaited, so the loop keeps advancing Progress while
            // the loads are still running.
            action();

            while (_isActive)
            {
                if (Progress >= 1)
                {
                    Progress = 0;
                    action();
                }

                Progress += 0.01;
                // The wait is 100 ms, not 10 ms, because the constant is divided by 0.1.
                await Task.Delay(TimeSpan.FromMilliseconds(_deviceInterval / 0.1));
            }
        }

        public override void OnNavigatingTo(NavigationParameters parameters)
        {
            base.OnNavigatingTo(parameters);

            // Without a "device" parameter, the view model from an earlier navigation stays in
            // use.
            if (parameters.ContainsKey("device"))
            {
                _deviceViewModel = (DeviceViewModel)parameters["device"];
                Title = _deviceViewModel.Label;
            }
            // This dialog is hidden only by the first completed refresh in OnAppearing, while
            // Initialized is still false.
            if (!Initialized)
            {
                _dialog.ShowProgressDialog("Bezig met laden...", null);
            }
        }

        private async Task LoadGeofenceData()
        {
            var response = await AppServices.GetGeofences(_deviceViewModel.Id);

            // The list is emptied before the null check, so a failed request removes all polygons
            // until the next successful refresh. Every refresh builds new polygons and attaches a
            // new Clicked handler to each.
            Geofences.Clear();
            if (response == null) return;
            foreach (var geofence in response.Geofences)
            {
                LoadGeofence(geofence);
            }
        }

        private async Task LoadArticle9Data()
        {
            var response = await AppServices.GetArticle9Data(_deviceViewModel.Id);
            // A null or unsuccessful response leaves every article 9 property unchanged.
            if (response == null || !response.Success) return;

            IsArticle9ModusActivated = response.IsActivated;
            // The subscribe button shows only when the server sends no available time. When that
            // value is absent, TimeLeft keeps its earlier value.
            SubscribeButtonVisible = !response.AvailableTime.HasValue;
            SubscribeButtonText = response.IsSubscribed ? "Afmelden" : "Aanmelden";
            if (response.AvailableTime.HasValue)
            {
                TimeLeft = TimeSpan.FromSeconds(response.AvailableTime.Value);
            }

            // Later loads still overwrite TimeLeft with the server value, which the running
            // countdown then keeps decrementing.
            if (_article9TimerRunning) return;
            if (TimeLeft.TotalSeconds <= 0)
                return;
            // Set before the first tick, so a second load within that second starts no timer.
            _article9TimerRunning = true;

            Xamarin.Forms.Device.StartTimer(TimeSpan.FromSeconds(1), () =>
            {
                // Example: an available time of 3 seconds ticks to 2, 1 and 0. The callback then
                // returns false and the timer stops.
                TimeLeft = TimeLeft.Subtract(TimeSpan.FromSeconds(1));
                _article9TimerRunning = TimeLeft.TotalSeconds > 0;
                // Returning false ends the timer, either when time runs out or when the page has
                // left.
                return _article9TimerRunning && _isActive;
            });
        }

        private async Task LoadDevicePosition(bool init)
        {
            // IsBusy is cleared on both the null-response path and the normal path.
            IsBusy = true;
            var response = await AppServices.GetDevicePosition(_deviceViewModel.Id);
            if (response == null)
            {
                IsBusy = false;
                return;
            }

            var devicePosition = new Position(
                response.Latitude,
                response.Longitude);

            // The device pin is created on the first response only. Later polls move and rotate
            // the same pin.
            var devicePin = Pins.FirstOrDefault(p => p.Tag?.ToString() == "device");
            if (devicePin == null)
            {
                devicePin = new Xamarin.Forms.GoogleMaps.Pin()
                {
                    Label = "",
                    Icon = ImageHelper.GetImage(_device, "map_tracker_direction"),
                    Rotation = (float)response.Direction,
                    Anchor = new Point(0.5, 0.5),
                    Position = devicePosition,
                    Tag = "device"
                };

                Pins.Add(devicePin);
                // The centre is set only when the pin is first created.
                CenterPosition = devicePosition;
            }
            else
            {
                devicePin.Position = devicePosition;
                devicePin.Rotation = (float)response.Direction;
            }

            var quickfence = QuickFences.FirstOrDefault();
            // The server's arm coordinates decide whether the fence circle is shown, and where. A
            // fence added by tapping the device is replaced or removed here on the next poll.
            if (response.ArmLatitude.HasValue && response.ArmLongiude.HasValue)
            {
                var armPosition = new Position(response.ArmLatitude.Value, response.ArmLongiude.Value);
                SubscribeButtonText = response.IsSubscribed ? "Afmelden" : "Aanmelden";
                // A quick fence counts as activated only when it is not the article 9 fence.
                IsQuickfenceActivated = !response.IsArticle9;
                if (quickfence == null)
                {
                    QuickFences.Add(DrawCircleFence(response.IsArticle9, armPosition));
                }
                else
                {
                    // Assigning by index swaps the circle at slot 0, so the map redraws it with
                    // new colours and centre.
                    QuickFences[0] = DrawCircleFence(response.IsArticle9, armPosition);
                }
            }
            else if (quickfence != null)
            {
                // With no arm coordinates from the server, any drawn circle is removed, including
                // one just added by a tap.
                QuickFences.Remove(quickfence);
            }

            // Speed is rounded up, so 12.1 becomes 13 and 0.2 becomes 1.
            ActualSpeed = (int)Math.Ceiling(response.Speed);
            // init is true only until the page is initialized, which lets CenterMap tell the first
            // centring from later updates.
            await CenterMap(devicePosition, init);

            IsBusy = false;
        }

        /// <summary>
        /// The circle is centred on the given position: where the fence is armed. The radius is
        /// always 75 metres.
        /// </summary>
        private Circle DrawCircleFence(bool isArticle9, Position center)
        {
            return new Circle
            {
                Center = center,
                Radius = Distance.FromMeters(75),
                FillColor = (Color)Application.Current.Resources[isArticle9 ? "Article9Fill" : "QuickfenceFill"],
                StrokeColor = (Color)Application.Current.Resources[isArticle9 ? "Article9Stroke" : "QuickfenceStroke"],
                StrokeWidth = 1
            };
        }

        private void LoadGeofence(GeofenceModel model)
        {
            var polygon = new Xamarin.Forms.GoogleMaps.Polygon
            {
                StrokeColor = (Color)Application.Current.Resources["GeofenceStroke"],
                FillColor = (Color)Application.Current.Resources["GeofenceFill"],
                StrokeWidth = 1,
                Tag = model,
                IsClickable = true
            };
            // The handler toggles the selection, which the details panel is bound to.
            polygon.Clicked += Polygon_Clicked;

            foreach (var position in model.Positions)
                polygon.Positions.Add(new Position(position.Item1, position.Item2));

            // The first position is appended again to close the ring, so Positions must hold at
            // least one point.
            polygon.Positions.Add(new Position(model.Positions[0].Item1, model.Positions[0].Item2));

            Geofences.Add(polygon);
        }

        private void Polygon_Clicked(object sender, EventArgs e)
        {
            var model = (GeofenceModel)((Xamarin.Forms.GoogleMaps.Polygon)sender).Tag;
            // Tapping the geofence that is already selected clears the selection. Tapping a
            // different one selects it.
            if (SelectedGeofence?.Id == model.Id)
            {
                SelectedGeofence = null;
                return;
            }

            SelectedGeofence = model;
        }

        #endregion Methods
    }
}
