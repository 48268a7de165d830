/*
 * Edits or creates a geofence for the positions passed in "positions". When navigation carries an
 * "id", the stored geofence is loaded into the form and saved back under that id. Otherwise the
 * form starts now with no end date and is saved with the "deviceId" parameter instead. The phone
 * and e-mail count getters check the semicolon-separated lists and, once OnAppearing has set
 * _init, switch the matching notification toggles as a side effect of being read. SaveCommand
 * sends the whole form through UpdateGeofence and goes back only on success.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Input;
using PelmeRex.Models.Models;
using PelmeRex.PCL.BaseClasses;
using PelmeRex.PCL.DependencyServices;
using Prism.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;

namespace PelmeRex.PCL.ViewModels
{
    public class GeofenceDetailsPageViewModel : ViewModelBase
    {
        private readonly IDialog _dialog;
        /// <summary>
        /// Shape of the geofence, taken from navigation and read only when saving; SaveCommand
        /// needs it set.
        /// </summary>
        private IList<Position> _positions;
        /// <summary>
        /// OnNavigatingTo sets at most one of _id and _deviceId: _id for an existing geofence,
        /// _deviceId for a new one. The other one reaches UpdateGeofence as null.
        /// </summary>
        private string _id;
        private string _deviceId;
        /// <summary>
        /// Becomes true in OnAppearing. Until then the count getters report counts without changing
        /// the notification toggles.
        /// </summary>
        private bool _init;


        public GeofenceDetailsPageViewModel(INavigationService navigationService, IDialog dialog) : base(navigationService)
        {
            Title = "Geo-fence";
            // Both is the default for a new geofence; an existing one overwrites it with its
            // stored type.
            SelectedType = GeofenceType.Both;
            _dialog = dialog;
        }

        public override void OnAppearing()
        {
            base.OnAppearing();
            _init = true;
        }

        public override async void OnNavigatingTo(NavigationParameters parameters)
        {
            base.OnNavigatingTo(parameters);
            _dialog.ShowProgressDialog("Bezig met laden...", null);
            _positions = (IList<Position>)parameters["positions"];
            if (parameters.ContainsKey("id"))
            {
                var geofenceDetails = await AppServices.GetGeofence(parameters["id"].ToString());
                // If the lookup fails, the form keeps its defaults and _id stays unset.
                if (geofenceDetails != null)
                {
                    _id = geofenceDetails.Id;
                    StartDate = geofenceDetails.StartDate;
                    EndDate = geofenceDetails.EndDate;
                    Description = geofenceDetails.Description;
                    PhoneNumbers = geofenceDetails.PhoneNumbers;
                    Email = geofenceDetails.EmailAddresses;
                    // The stored flags are assigned after PhoneNumbers and Email, so they
                    // overwrite any toggle a count getter made while those were being set.
                    IsPhoneEnabled = geofenceDetails.SMSNotificationEnabled;
                    IsEmailEnabled = geofenceDetails.MailNotificationEnabled;
                    Title = geofenceDetails.Description;
                    // The stored type id is cast directly to GeofenceType, so it must use the same
                    // numbers as the enum.
                    SelectedType = (GeofenceType)geofenceDetails.GeofenceTypeId;
                }
            }
            else
            {
                StartDate = System.DateTime.Now;
                _deviceId = parameters["deviceId"].ToString();
            }
            _dialog.HideProgressDialog();
        }

        private System.DateTime _startDate;
        public System.DateTime StartDate
        {
            get { return _startDate; }
            set
            {
                if (_startDate == value) return;
                _startDate = value;
                OnPropertyChanged(nameof(StartDate));
            }
        }
        private System.DateTime? _endDate;
        public System.DateTime? EndDate
        {
            get { return _endDate; }
            set
            {
                if (_endDate == value) return;
                _endDate = value;
                OnPropertyChanged(nameof(EndDate));
            }
        }
        private GeofenceType _selectedType;
        public GeofenceType SelectedType
        {
            get { return _selectedType; }
            set
            {
                if (_selectedType == value) return;
                _selectedType = value;
                OnPropertyChanged(nameof(SelectedType));
            }
        }
        private string _description;
        public string Description
        {
            get { return _description; }
            set
            {
                if (string.Equals(_description, value)) return;
                _description = value;
                OnPropertyChanged(nameof(Description));
            }
        }
        private string _phoneNumbers;
        public string PhoneNumbers
        {
            get { return _phoneNumbers; }
            set
            {
                if (string.Equals(_phoneNumbers, value)) return;
                _phoneNumbers = value;
                
                // PhoneNumbersCount is raised so that a bound count is recomputed. After _init,
                // that recompute also re-evaluates IsPhoneEnabled.
                OnPropertyChanged(nameof(PhoneNumbersCount));
                OnPropertyChanged(nameof(PhoneNumbers));
            }
        }
        private bool _isPhoneEnabled;
        public bool IsPhoneEnabled
        {
            get { return _isPhoneEnabled; }
            set
            {
                if (_isPhoneEnabled == value) return;
                _isPhoneEnabled = value;
                OnPropertyChanged(nameof(IsPhoneEnabled));
            }
        }
        private string _email;
        public string Email
        {
            get { return _email; }
            set
            {
                if (string.Equals(_email, value)) return;
                _email = value;
                OnPropertyChanged(nameof(EmailAddressesCount));
                OnPropertyChanged(nameof(Email));
            }
        }
        private bool _isEmailEnabled;
        public bool IsEmailEnabled
        {
            get { return _isEmailEnabled; }
            set
            {
                if (_isEmailEnabled == value) return;
                _isEmailEnabled = value;
                OnPropertyChanged(nameof(IsEmailEnabled));
            }
        }
        /// <summary>
        /// Counts entries in the semicolon-separated PhoneNumbers that fit one of three mobile
        /// formats. Entries are not trimmed, so a space before a number stops it counting. Example:
        /// "0612345678;+31612345678;12345" gives 2: ten characters starting 06, twelve starting
        /// +316, and a last entry that fits none. The prefixes exclude each other, so one entry
        /// adds at most 1.
        /// </summary>
        public int PhoneNumbersCount
        {
            get
            {
                if(!string.IsNullOrEmpty(PhoneNumbers)) {
                    var count = 0;
                    foreach (var number in PhoneNumbers.Split(';'))
                    {
                        if (number.StartsWith("+316") && number.Length == 12)
                        {
                            count += 1;
                        }

                        if (number.StartsWith("06") && number.Length == 10)
                        {
                            count += 1;
                        }
                        
                        if (number.StartsWith("0031") && number.Length == 13)
                        {
                            count += 1;
                        }
                    }

                    // Reading the count after OnAppearing turns SMS notification on exactly when
                    // at least one number is valid.
                    if (_init)
                    {
                        IsPhoneEnabled = count > 0;
                    }
                    return count;
                }
                // No text is no valid number either.
                if (_init)
                {
                    IsPhoneEnabled = false;
                }
                return 0;
            }
        }
        /// <summary>
        /// Counts semicolon-separated entries in Email that match the address pattern, ignoring
        /// case. Entries are not trimmed, so an address after "; " with a leading space does not
        /// count.
        /// </summary>
        public int EmailAddressesCount
        {
            get
            {
                if (!string.IsNullOrEmpty(Email))
                {
                    var regex = new Regex(
                        "^(?(\")(\".+?(?<!\\\\)\"@)|(([0-9a-z]((\\.(?!\\.))|[-!#\\$%&'\\*\\+/=\\?\\^`\\{\\}\\|~\\w])*)(?<=[0-9a-z])@))(?(\\[)(\\[(\\d{1,3}\\.){3}\\d{1,3}\\])|(([0-9a-z][-\\w]*[0-9a-z]*\\.)+[a-z0-9][\\-a-z0-9]{0,22}[a-z0-9]))$", RegexOptions.IgnoreCase);
                    var count = 0;
                    foreach (var address in Email.Split(';'))
                    {
                        if (regex.IsMatch(address))
                        {
                            count += 1;
                        }
                    }
                    // Same rule as the phone toggle: after OnAppearing, e-mail notification
                    // follows whether any address is valid.
                    if (_init)
                    {
                        IsEmailEnabled = count > 0;
                    }
                    return count;
                }
                if (_init)
                {
                    IsEmailEnabled = false;
                }
                return 0;
            }
        }

        public ICommand CloseCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // On Android the current tab's navigation stack is edited directly: the
                    // topmost page is removed, then a page is popped with animation. This casts
                    // MainPage to TabbedPage, so it works only when the app's main page is one.
                    if (Device.RuntimePlatform == Device.Android)
                    {
                        var nav = ((TabbedPage)Application.Current.MainPage).CurrentPage.Navigation;
                        var page = nav.NavigationStack[nav.NavigationStack.Count - 1];
                        nav.RemovePage(page);
                        await nav.PopAsync(true);
                    }
                    else
                    {
                        // Other platforms go back through Prism's navigation service.
                        await NavigationService.GoBackAsync(null, true, true);
                    }
                });
            }
        }

        public ICommand SaveCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // Posts the full form, with the positions turned into latitude and longitude
                    // tuples. Id is null for a new geofence and DeviceId is null for an existing
                    // one.
                    var result = await AppServices.UpdateGeofence(new GeofenceModel
                    {
                        Id = _id,
                        Description = Description,
                        EmailAddresses = Email,
                        EndDate = EndDate,
                        GeofenceTypeId = (int)SelectedType,
                        MailNotificationEnabled = IsEmailEnabled,
                        PhoneNumbers = PhoneNumbers,
                        SMSNotificationEnabled = IsPhoneEnabled,
                        StartDate = StartDate,
                        Positions = _positions.Select(p => new System.Tuple<double, double>(p.Latitude, p.Longitude)).ToList(),
                        DeviceId = _deviceId
                    });
                    // On failure the page stays open with the form unchanged and no message.
                    if (result)
                    {
                        await NavigationService.GoBackAsync(null, true, true);
                    }
                });
            }
        }

        public ICommand ClearEndDateCommand
        {
            get
            {
                return new Command(() =>
                {
                    // Leaves the optional end date empty, so it is saved as null.
                    EndDate = null;
                });
            }
        }
    }
}
