/*
 * Edits app settings. OnAppearing copies stored values from AppSettings and LocationService into
 * bindable properties and fetches the phone number and mail-notification flag from the server.
 * OnDisappearing writes values back to AppSettings and sends the account details, but only once
 * they have loaded. ShareOwnLocation and BackgroundMonitoringPOI start or stop their location
 * service type as soon as they change. The remaining commands open the map type picker and the
 * tickets list, and sign out.
 */
using System.Windows.Input;
using PelmeRex.Models.Response;
using PelmeRex.PCL.Constants;
using PelmeRex.PCL.DependencyServices;
using PelmeRex.PCL.ExtensionMethods;
using PelmeRex.PCL.Helpers;
using Prism.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using System;
using System.Diagnostics.CodeAnalysis;

namespace PelmeRex.PCL.ViewModels
{
    public class SettingsPageViewModel : BaseClasses.ViewModelBase
    {
        private bool _showOwnLocation;
        private MapType _selectedMapType;
        private string _personalNumber;
        private string _phoneNumber;
        private bool _emailNotification;
        /// <summary>
        /// Set only when GetAccountDetails returns a response; it gates the account update in
        /// OnDisappearing.
        /// </summary>
        private bool _accountDetailsLoaded;
        private bool _showCustomDeviceNames;
        private int _poiDistance;
        private bool _shareOwnLocation;
        private bool _backgroundMonitoringPOI;
        private readonly IDialog _dialog;

        public SettingsPageViewModel(INavigationService navigationService, IDialog dialog) : base(navigationService)
        {
            Title = "Instellingen";
            _dialog = dialog;
        }

        public bool ShowOwnLocation
        {
            get => _showOwnLocation;
            set
            {
                if (_showOwnLocation == value)
                {
                    return;
                }
                _showOwnLocation = value;
                OnPropertyChanged(nameof(ShowOwnLocation));
            }
        }

        public MapType SelectedMapType
        {
            get => _selectedMapType;
            set
            {
                if (_selectedMapType == value)
                {
                    return;
                }
                _selectedMapType = value;
                OnPropertyChanged(nameof(SelectedMapType));
            }
        }

        public string PersonalNumber
        {
            get => _personalNumber;
            set
            {
                // Ordinal comparison, so a change in letter case counts as a new value, and two
                // nulls count as equal.
                if (string.Equals(_personalNumber, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                _personalNumber = value;
                OnPropertyChanged(nameof(PersonalNumber));
            }
        }

        public string PhoneNumber
        {
            get => _phoneNumber;
            set
            {
                if (string.Equals(_phoneNumber, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                _phoneNumber = value;
                OnPropertyChanged(nameof(PhoneNumber));
            }
        }

        public bool EmailNotification
        {
            get => _emailNotification;
            set
            {
                if (_emailNotification == value)
                {
                    return;
                }
                _emailNotification = value;
                OnPropertyChanged(nameof(EmailNotification));
            }
        }

        public bool ShowCustomDeviceNames
        {
            get => _showCustomDeviceNames;
            set
            {
                if (_showCustomDeviceNames == value)
                {
                    return;
                }
                _showCustomDeviceNames = value;
                OnPropertyChanged(nameof(ShowCustomDeviceNames));
            }
        }

        /// <summary>
        /// Stored as entered; the map page divides it by 1000 before comparing it with GetDistance
        /// results.
        /// </summary>
        public int POIDistance
        {
            get => _poiDistance;
            set
            {
                if (_poiDistance == value)
                {
                    return;
                }
                _poiDistance = value;
                OnPropertyChanged(nameof(POIDistance));
            }
        }

        /// <summary>
        /// True when the signed-in account's username ends with a fixed suffix; worked out again on
        /// each read from App.Account.
        /// </summary>
        public bool IsPolice => App.Account.Username.EndsWith("politie.nl");

        public bool ShareOwnLocation
        {
            get => _shareOwnLocation;
            set
            {
                if (_shareOwnLocation == value)
                {
                    return;
                }
                // The callback given to SetProperty starts the personal tracker when switched on
                // and stops it when switched off. The equality check above keeps a repeated value
                // from starting or stopping it again.
                this.SetProperty(ref _shareOwnLocation, value, async () =>
                {
                    if (value)
                    {
                        await LocationService.Start(LocationServiceType.PersonalTracker);
                    } else {
                        await LocationService.Stop(LocationServiceType.PersonalTracker);
                    }
                });
            }
        }

        public bool BackgroundMonitoringPOI
        {
            get => _backgroundMonitoringPOI;
            set
            {
                if (_backgroundMonitoringPOI == value)
                {
                    return;
                }
                // Same pattern as ShareOwnLocation, applied to the background POI monitoring
                // service.
                this.SetProperty(ref _backgroundMonitoringPOI, value, async () =>
                {
                    if (value)
                    {
                        await LocationService.Start(LocationServiceType.POIBackGround);
                    }
                    else
                    {
                        await LocationService.Stop(LocationServiceType.POIBackGround);
                    }
                });
            }
        }


        public override async void OnAppearing()
        {
            base.OnAppearing();
            _dialog.ShowProgressDialog("Bezig met laden...", null);
            // These assignments go through the setters, so a loaded value that differs from the
            // current field raises a change notification. For the two tracking toggles it also
            // starts or stops their service. On the first visit those fields are false, so a
            // stored true starts that service here.
            this.ShowOwnLocation = AppSettings.Instance.ShowOwnLocation;
            this.SelectedMapType = AppSettings.Instance.MapType;
            this.PersonalNumber = AppSettings.Instance.PersonalNumber;
            this.POIDistance = AppSettings.Instance.POIDistance;
            this.BackgroundMonitoringPOI = AppSettings.Instance.BackgroundMonitoringPOI;
            this.ShowCustomDeviceNames = AppSettings.Instance.ShowCustomDeviceNames;
            this.ShareOwnLocation = LocationService.ShareOwnLocation;

            // When the response is null, the phone and notification values stay as they were and
            // the loaded flag stays false; the dialog is closed either way.
            AccountDetailsResponse response = await AppServices.GetAccountDetails();
            if (response != null)
            {
                this.PhoneNumber = response.PhoneNumber;
                this.EmailNotification = response.EmailNotificationsEnabled;
                _accountDetailsLoaded = true;
            }
            _dialog.HideProgressDialog();
        }

        public override async void OnDisappearing()
        {
            base.OnDisappearing();
            AppSettings.Instance.ShowOwnLocation = this.ShowOwnLocation;
            // The map page's mail body reads the personal number from here.
            AppSettings.Instance.PersonalNumber = this.PersonalNumber;
            AppSettings.Instance.POIDistance = this.POIDistance;
            AppSettings.Instance.BackgroundMonitoringPOI = this.BackgroundMonitoringPOI;
            AppSettings.Instance.ShowCustomDeviceNames = this.ShowCustomDeviceNames;
          
            // Account details are sent on every exit once they have been loaded, so a failed or
            // unfinished first load never overwrites the stored ones.
            if (_accountDetailsLoaded)
            {
                await AppServices.UpdateAccountDetails(this.PhoneNumber, this.EmailNotification);
            }
        }

        public ICommand SelectMapTypeCommand => new Command(async () =>
        {
            // The current map type is passed as "maptype" so the selector page can start from it.
            var parameters = new NavigationParameters { { "maptype", SelectedMapType } };
            await NavigationService.NavigateAsync("MapTypeSelectorPage", parameters);
        });

        public ICommand TicketsCommand => new Command(async () => await NavigationService.NavigateAsync("TicketsListPage"));

        public ICommand SignoutCommand => new Command(async () =>
        {
            // The server logout uses the refresh token, read before App.Signout runs.
            await AppServices.Logout(App.Token.RefreshToken);
            App.Signout();
            // An absolute URI makes Prism replace the whole navigation stack with the login page,
            // so Back cannot return to signed-in pages.
            await NavigationService.NavigateAsync(new Uri("https://www.tracking.example/LoginPage"));
        });
    }
}
