/*
 * Drives a six-digit pin screen that either sets up a new pin or signs in with an existing one.
 * Digits arrive through NumberClicked, which lights the Pin1–Pin6 dots and appends each digit to
 * the injected ISecureString in the slot chosen by _ssIndex. For an already initialized account, a
 * full pin goes to Authenticate, which hashes it and has the server check it. Otherwise Validate
 * runs a choose-then-confirm cycle, using slot 0 for the first entry and slot 1 for the repeat,
 * and then registers the device. Fingerprint sign-in also goes through Authenticate, and
 * successful paths continue in OpenNextPage, which picks the next screen.
 */
using Xamarin.Forms;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using PelmeRex.Models;
using PelmeRex.Models.Request;
using PelmeRex.PCL.BaseClasses;
using PelmeRex.PCL.DependencyServices;
using PelmeRex.PCL.Helpers;
using PelmeRex.PCL.Services;
using Microsoft.AppCenter;
using Plugin.Fingerprint;
using Plugin.Fingerprint.Abstractions;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Prism.Navigation;

namespace PelmeRex.PCL.ViewModels
{
    public class PincodePageViewModel : ViewModelBase
    {
        /// <summary>
        /// Keeps the entered digits in numbered slots. Slot 0 holds the first or only entry, and
        /// slot 1 holds the confirmation while a new pin is being chosen.
        /// </summary>
        private readonly ISecureString _ss;
        /// <summary>
        /// Starts at 0. Validate moves it to 1 after an acceptable first pin and back to 0 after
        /// any failure.
        /// </summary>
        private int _ssIndex;
        /// <summary>
        /// Visible state of the six entry dots: true means that position shows as filled, either by
        /// a digit or by the fingerprint path.
        /// </summary>
        private bool _pin1;
        private bool _pin2;
        private bool _pin3;
        private bool _pin4;
        private bool _pin5;
        private bool _pin6;
        private Action _shakeAction;
        private bool _touchIdEnabled;
        private const int NumberOfPins = 6;
        /// <summary>
        /// 1-based position the next digit will fill, from 1 to NumberOfPins. It is not advanced
        /// past 6, so it stays at 6 after the last digit.
        /// </summary>
        private int _currentIndex = 1;
        /// <summary>
        /// Becomes true only once a newly chosen pin has been confirmed and the device registered.
        /// OpenNextPage uses it to choose onboarding screens.
        /// </summary>
        private bool _isInit;
        private readonly IDevice _device;
        private string _headerText;
        private readonly IDialog _dialog;
        public PincodePageViewModel(INavigationService navigationService, ISecureString secureString, IDevice device, IDialog dialog) : base(navigationService)
        {
            _ss = secureString;
            _device = device;
            _dialog = dialog;
            // An account that AccountHelper reports as initialized already has a pin, so the
            // header asks for it. Otherwise the screen starts in the choose-a-pin flow.
            HeaderText = AccountHelper.IsInitialized(App.Account) ? "Pincode invoeren" : "Kies een pincode";
        }

#region OVERRIDE

        /// <summary>
        /// When fingerprint sign-in is enabled, the prompt opens by itself each time the page
        /// appears, without the user pressing the fingerprint key.
        /// </summary>
        public override async void OnAppearing()
        {
            base.OnAppearing();
            if (TouchIdEnabled)
            {
                await Authenticate(true);
            }
        }

        public override async void OnNavigatingTo(NavigationParameters parameters)
        {
            base.OnNavigatingTo(parameters);
            // If AccountHelper reports the token as invalid, the page navigates back instead of
            // staying for pin entry.
            var tokenValid = await AccountHelper.CheckToken();
            if (!tokenValid)
            {
                await NavigationService.GoBackAsync();
            }
        }

        public override async void OnNavigatedTo(NavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            // Fingerprint sign-in is offered only for an initialized account on a device where the
            // fingerprint plugin reports availability. A new account must choose a pin first.
            var touchIdEnabled = AccountHelper.IsInitialized(App.Account);
            if (touchIdEnabled)
            {
                touchIdEnabled = await CrossFingerprint.Current.IsAvailableAsync(false);
            }
            TouchIdEnabled = touchIdEnabled;
        }

#endregion


#region HAS

        /// <summary>
        /// Each PinN setter raises a change notification only when the value really changes, so
        /// repeated resets do not re-notify the view.
        /// </summary>
        public bool Pin1
        {
            get => _pin1;
            set
            {
                if (_pin1 == value)
                {
                    return;
                }

                _pin1 = value;
                OnPropertyChanged();
            }
        }

        public bool Pin2
        {
            get => _pin2;
            set
            {
                if (_pin2 == value)
                {
                    return;
                }

                _pin2 = value;
                OnPropertyChanged();
            }
        }

        public bool Pin3
        {
            get => _pin3;
            set
            {
                if (_pin3 == value)
                {
                    return;
                }

                _pin3 = value;
                OnPropertyChanged();
            }
        }

        public bool Pin4
        {
            get => _pin4;
            set
            {
                if (_pin4 == value)
                {
                    return;
                }

                _pin4 = value;
                OnPropertyChanged();
            }
        }

        public bool Pin5
        {
            get => _pin5;
            set
            {
                if (_pin5 == value)
                {
                    return;
                }

                _pin5 = value;
                OnPropertyChanged();
            }
        }

        public bool Pin6
        {
            get => _pin6;
            set
            {
                if (_pin6 == value)
                {
                    return;
                }

                _pin6 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Invoked by Reset on errors. While no action is set, an error just clears the dots
        /// without any shake.
        /// </summary>
        public Action ShakeAction
        {
            get => _shakeAction;
            set
            {
                if (Equals(_shakeAction, value))
                {
                    return;
                }

                _shakeAction = value;
                OnPropertyChanged();
            }
        }

        public bool TouchIdEnabled
        {
            get => _touchIdEnabled;
            set
            {
                if (_touchIdEnabled == value)
                {
                    return;
                }

                _touchIdEnabled = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Prompt or error text shown above the dots. Validate and Authenticate overwrite it to say
        /// why an entry was rejected or what to do next.
        /// </summary>
        public string HeaderText
        {
            get => _headerText;
            set
            {
                if (string.Equals(_headerText, value))
                {
                    return;
                }

                _headerText = value;
                OnPropertyChanged();
            }
        }

#endregion


#region COMMANDS

        public ICommand InfoCommand
        {
            get
            {
                // Each read of these command properties builds a new Command instance.
                return new Command(async () =>
                {
                    await NavigationService.NavigateAsync("PincodeHelpPage");
                });
            }
        }

        public ICommand CloseCommand
        {
            get
            {
                return new Command(async () =>
                {
                    await NavigationService.NavigateAsync(new Uri("https://www.tracking.example/LoginPage", UriKind.Absolute));
                });
            }
        }

        /// <summary>
        /// Takes key codes from the keypad: 0 to 9 are digits, 10 opens the fingerprint prompt, and
        /// 11 removes the last digit. Any other code does nothing.
        /// </summary>
        public ICommand NumberClicked
        {
            get
            {
                return new Command<int>( async number =>
                {
                    if (number >= 0 && number <= 9 && _currentIndex <= NumberOfPins)
                    {

                        // Lights the dot for the position being filled before the digit is stored.
                        switch (_currentIndex)
                        {
                            case 1:
                                Pin1 = true;
                                break;
                            case 2:
                                Pin2 = true;
                                break;
                            case 3:
                                Pin3 = true;
                                break;
                            case 4:
                                Pin4 = true;
                                break;
                            case 5:
                                Pin5 = true;
                                break;
                            case 6:
                                Pin6 = true;
                                break;
                        }

                        _ss.AppendChar(number, _ssIndex);

                        // On the sixth digit the pin is complete. An initialized account has it
                        // checked by the server, while a new account runs the choose-and-confirm
                        // validation.
                        if (_currentIndex == NumberOfPins)
                        {
                            if (AccountHelper.IsInitialized(App.Account))
                            {
                                await Authenticate(false);
                            }
                            else
                            {
                                // The short pause lets the sixth dot show before Validate resets
                                // or relabels the screen.
                                await Task.Delay(200);
                                await Validate();
                            }
                        }
                        else
                        {
                            // Only advances below six. After the last digit, _currentIndex stays
                            // at 6.
                            _currentIndex++;
                        }
                    }
                    else if (number == 10)
                    {
                        await Authenticate(true);
                    }
                    else if (number == 11 && _currentIndex > 1)
                    {
                        // Removes the most recent digit. For example, with three digits entered,
                        // _currentIndex is 4, so RemoveChar(2) drops the third digit (0-based),
                        // the index becomes 3 and Pin3 is cleared. The guard above means nothing
                        // happens when no digit has been entered.
                        _ss.RemoveChar(_currentIndex - 2, _ssIndex);
                        _currentIndex--;
                        switch (_currentIndex)
                        {
                            case 1:
                                Pin1 = false;
                                break;
                            case 2:
                                Pin2 = false;
                                break;
                            case 3:
                                Pin3 = false;
                                break;
                            case 4:
                                Pin4 = false;
                                break;
                            case 5:
                                Pin5 = false;
                                break;
                        }
                    }
                });
            }
        }
#endregion

        /// <summary>
        /// Clears all six dots and returns to the first position. With isError it also wipes the
        /// current slot and triggers the shake. A non-error reset leaves the stored digits for the
        /// caller to handle.
        /// </summary>
        private void Reset(bool isError)
        {
            Pin1 = false;
            Pin2 = false;
            Pin3 = false;
            Pin4 = false;
            Pin5 = false;
            Pin6 = false;
            _currentIndex = 1;

            if (isError)
            {
                _ss.Clear(_ssIndex);
                ShakeAction?.Invoke();
            }
        }

        /// <summary>
        /// Runs when a new account completes six digits. With _ssIndex 0 it applies the pattern
        /// rules and, if they pass, switches to slot 1 for the repeat. With _ssIndex 1 it compares
        /// the repeat with slot 0 and, on a match, registers the device.
        /// </summary>
        private async Task Validate()
        {
            var pin = _ss.GetValue(_ssIndex);
            if (_ssIndex == 1)
            {
                if (pin == _ss.GetValue(0))
                {
                    _isInit = true;
                    // Only a hash of the pin is sent, together with the app version, the device
                    // name and the platform number.
                    var response = await AppServices.RegisterDevice(new RegisterDeviceRequest
                    {
                        AppVersion = _device.AppVersionNumber,
                        DeviceName = _device.DeviceName,
                        PlatformID = Device.RuntimePlatform == Device.Android ? (int)WearablePlatform.Android : (int)WearablePlatform.IOS,
                        PinHash = HashingHelper.HashValue(pin),
                    });
                    // A null response counts as a failed registration. Both slots are cleared and
                    // the user starts choosing a pin from scratch.
                    if (response == null)
                    {
                        HeaderText = "Kies nieuwe pincode";
                        Reset(true);
                        _ssIndex = 0;
                        _ss.Clear(0);
                        _ss.Clear(1);
                        return;
                    }
                    var account = App.Account;
                    // The device id returned by the server is stored on the account and saved
                    // before moving on.
                    account.Properties.Add("device_id", response.DeviceId);
                    await App.UpdateAccount(account);
                    await OpenNextPage();
                }
                else
                {
                    // A repeat that differs from the first entry discards both slots and restarts
                    // at slot 0.
                    HeaderText = "Pincode is niet gelijk.\r\nProbeer opnieuw";
                    Reset(true);
                    _ssIndex = 0;
                    _ss.Clear(0);
                    _ss.Clear(1);
                    return;
                }
            }
            // Pattern rules for a first entry run in the order IsIncreasing, IsDecreasing, IsSame.
            // Only the first check that flags the pin sets the header, and any hit rejects it.
            var isValid = true;
            if (StringHelper.IsIncreasing(pin))
            {
                HeaderText = "Pincode niet oplopend zijn";
                isValid = false;
            }
            else if (StringHelper.IsDecreasing(pin))
            {
                HeaderText = "Pincode niet aflopend zijn";
                isValid = false;
            }
            else if (StringHelper.IsSame(pin))
            {
                HeaderText = "Pincode niet 6 keer dezelfde cijfers";
                isValid = false;
            }
            // A rejected pin clears its slot and returns the flow to slot 0.
            if (!isValid)
            {
                Reset(true);
                _ss.Clear(_ssIndex);
                _ssIndex = 0;
                return;
            }
            // Accepted first entry: slot 1 is emptied for the repeat, and Reset(false) clears only
            // the dots, so slot 0 keeps the first pin.
            HeaderText = "Herhaal uw pincode";
            _ssIndex = 1;
            _ss.Clear(_ssIndex);
            Reset(false);
        }

        /// <summary>
        /// Finishes sign-in. It registers the AppCenter install id as the push token, stores the
        /// role from the server on the account and saves it. It then picks the next page from the
        /// location permission and the _isInit flag.
        /// </summary>
        private async Task OpenNextPage()
        {
            var guid = await AppCenter.GetInstallIdAsync();
            await AppServices.RegisterPushToken(guid?.ToString());
            var role = await AppServices.GetRole();
            // Add is used for a new key and the indexer for an existing one, so repeated sign-ins
            // keep a single Role entry that holds the latest value.
            if (!App.Account.Properties.ContainsKey("Role"))
            {
                App.Account.Properties.Add("Role", role.ToString());
            }
            else
            {
                App.Account.Properties["Role"] = role.ToString();
            }
            await App.UpdateAccount(App.Account);
          

            var statusLocation = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Location);
            // Without granted location permission the user goes to the first onboarding page,
            // which is passed _isInit.
            if (statusLocation != PermissionStatus.Granted)
            {
                await NavigationService.NavigateAsync("Onboarding1Page", new NavigationParameters { { "isInit", _isInit } });
                return;
            }
            // A freshly registered account whose username ends with a specific domain suffix goes
            // to the page that asks for a personal number. All others go straight to the main
            // tabs.
            if (_isInit && App.Account.Username.EndsWith("politie.nl"))
            {
                await NavigationService.NavigateAsync("Onboarding2Page");
            }
            else
            {
                // The absolute URI resets the stack to the main tab page with the devices list
                // selected. Afterwards the personal tracker is switched off on the server, and
                // background POI location monitoring starts if the setting is on.
                await NavigationService.NavigateAsync(new Uri("/MainTabPage?selectedTab=NavigationPage|DevicesListPage", UriKind.Absolute));

                await AppServices.SetPersonalTrackerStatus(new SetPersonalTrackerStatusRequest
                {
                    IsEnabled = false
                });
                if (AppSettings.Instance.BackgroundMonitoringPOI)
                {
                    await LocationService.Start(LocationServiceType.POIBackGround);
                }
            }
        }

        /// <summary>
        /// Signs in by fingerprint when touchId is true, otherwise by the six-digit pin in the
        /// current slot. On success it continues to OpenNextPage, or to the login page when
        /// App.Account is null.
        /// </summary>
        private async Task Authenticate(bool touchId)
        {
            bool isAuthenticated = false;
            if (touchId)
            {
                var config = new AuthenticationRequestConfiguration("Log in met uw vingerafdruk")
                {
                    CancelTitle = "Annuleren",
                    FallbackTitle = "Probeer nogmaals",
                    AllowAlternativeAuthentication = false,
                    UseDialog = true,
                };
                var result = await CrossFingerprint.Current.AuthenticateAsync(config);
                // A cancelled prompt changes nothing. Any other result first fills all six dots
                // and pauses briefly. It then either resets with a shake on fingerprint failure or
                // asks the server to sign in with touch ID.
                if (result.Status != FingerprintAuthenticationResultStatus.Canceled)
                {
                    Pin1 = true;
                    Pin2 = true;
                    Pin3 = true;
                    Pin4 = true;
                    Pin5 = true;
                    Pin6 = true;
                    await Task.Delay(100);
                    isAuthenticated = result.Authenticated;
                    if (!isAuthenticated)
                    {
                        Reset(true);
                    }
                    else
                    {
                        _dialog.ShowProgressDialog("Bezig met inloggen...");
                        isAuthenticated = await AppServices.SignInWithTouchId();
                        if (!isAuthenticated)
                        {
                            Reset(true);
                        }
                    }
                }
            }
            else
            {
                await Task.Delay(200);
                var pin = _ss.GetValue(_ssIndex);
                // As in registration, only the hash of the pin is sent for checking.
                var request = new ValidatePinRequest { PinHash = HashingHelper.HashValue(pin)};
                _dialog.ShowProgressDialog("Bezig met inloggen...");
                var result = await AppServices.ValidatePin(request);
                _dialog.HideProgressDialog();
                // A null result, unlike one whose Success is false, leaves the pin screen for a
                // fresh login page.
                if (result == null)
                {
                    await NavigationService.NavigateAsync(new Uri("/LoginPage", UriKind.Absolute));
                    _dialog.HideProgressDialog();
                    return;
                }
                isAuthenticated = result.Success;
                // A wrong pin shows an error, clears the slot and shakes, so the user can try
                // again.
                if (!isAuthenticated)
                {
                    HeaderText = "Pincode onjuist";
                    Reset(true);
                }
            }
            if (isAuthenticated)
            {
                if (App.Account != null)
                {
                    await OpenNextPage();
                }
                else
                {
                    await NavigationService.NavigateAsync(new Uri("/LoginPage", UriKind.Absolute));
                }
            }
            // A failed sign-in is reset where it failed; a cancelled fingerprint leaves the screen as it was.
            _dialog.HideProgressDialog();
        }
    }
}
