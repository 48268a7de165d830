/*
 * Drives a page for creating or editing a point of interest, with bound properties that raise
 * change notification only when their value actually changes. OnNavigatingTo fills the fields from
 * a map position with weekday defaults or from a passed model. OnNavigatedTo then applies any days
 * or icon sent back by the picker pages. SelectDaysCommand and SelectTypeCommand open those
 * pickers with the current values. SaveCommand copies every property into the held model, sends it
 * to AppServices.UpdatePOI and closes through CloseCommand only when that returns true.
 */
using PelmeRex.Models.Models;
using PelmeRex.PCL.BaseClasses;
using Prism.Navigation;
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;

namespace PelmeRex.PCL.ViewModels
{
    /// <summary>
    /// Create or edit screen for a point of interest. A "position" parameter starts a new one and a
    /// "poi" parameter edits an existing one.
    /// </summary>
    public class POIDetailsPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Set once in OnNavigatingTo, either from the "position" parameter or from the model's
        /// coordinates, and read by SaveCommand to fill Latitude and Longitude.
        /// </summary>
        Position _position;
        /// <summary>
        /// The model that SaveCommand fills and sends: a fresh POIModel when creating, or the
        /// object passed as "poi" when editing.
        /// </summary>
        POIModel _model;

        private string[] _selectedDays;
        private string _description;
        private string _email;
        private TimeSpan? _startTime;
        private TimeSpan? _endTime;
        private POIIcon _icon;

        public string[] SelectedDays
        {
            get => _selectedDays;
            set
            {
                // For arrays Equals compares references, so assigning a new array with the same
                // flags still raises notification, while changing items inside the current array
                // raises none.
                if (Equals(_selectedDays, value))
                {
                    return;
                }

                _selectedDays = value;
                OnPropertyChanged();
            }
        }

        public string Description
        {
            get => _description;
            set
            {
                if (string.Equals(_description, value))
                {
                    return;
                }

                _description = value;
                OnPropertyChanged();
            }
        }

        public string Email
        {
            get => _email;
            set
            {
                if (string.Equals(_email, value))
                {
                    return;
                }

                _email = value;
                OnPropertyChanged();
            }
        }

        public TimeSpan? StartTime
        {
            get => _startTime;
            set
            {
                // Equals on nullable TimeSpan compares values, so null to null and equal times
                // both return early.
                if (Equals(_startTime, value))
                {
                    return;
                }

                _startTime = value;
                OnPropertyChanged();
            }
        }

        public TimeSpan? EndTime
        {
            get => _endTime;
            set
            {
                if (Equals(_endTime, value))
                {
                    return;
                }

                _endTime = value;
                OnPropertyChanged();
            }
        }

        public POIIcon Icon
        {
            get => _icon;
            set
            {
                if (_icon == value)
                {
                    return;
                }

                _icon = value;
                OnPropertyChanged();
            }
        }


        public POIDetailsPageViewModel(INavigationService navigationService) : base(navigationService)
        {
        }

        public override void OnNavigatingTo(NavigationParameters parameters)
        {
            base.OnNavigatingTo(parameters);

            // "position" is checked first, so if both keys are present the "poi" value is ignored.
            // If neither is present, no field is set and a later save would use a null _model.
            if (parameters.ContainsKey("position"))
            {
                _position = (Position)parameters["position"];
                // New points default to weekdays only: seven flags, one per day, with "1" meaning
                // active and the last two days off.
                SelectedDays = new[] { "1", "1", "1", "1", "1", "0", "0" };
                Icon = POIIcon.Default;
                _model = new POIModel();
            }
            else if (parameters.ContainsKey("poi"))
            {
                _model = (POIModel)parameters["poi"];
                // Title is only set when editing, so a new point starts with whatever Title the
                // base class holds.
                Title = _model.Title;
                Description = _model.Description;
                Email = _model.EmailAddress;
                // A null time in the model is skipped rather than assigned, so the property keeps
                // its current value, which is null on first arrival.
                if (_model.StartTime.HasValue)
                    StartTime = _model.StartTime.Value;
                if (_model.EndTime.HasValue)
                    EndTime = _model.EndTime.Value;
                SelectedDays = _model.SelectedDays;
                Icon = _model.Icon;
                _position = new Position(_model.Latitude, _model.Longitude);
            }
        }

        /// <summary>
        /// Picks up results returned by the day and icon selection pages when the user comes back
        /// to this page.
        /// </summary>
        public override void OnNavigatedTo(NavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            // Runs after OnNavigatingTo, so a value returned here replaces the one loaded from the
            // model.
            if (parameters.ContainsKey("selectedDays"))
            {
                SelectedDays = (string[])parameters["selectedDays"];
            }

            if (parameters.ContainsKey("selectedIcon"))
            {
                Icon = (POIIcon)parameters["selectedIcon"];
            }
        }

        public ICommand CloseCommand
        {
            get
            {
                // Each read of the property builds a new Command, so callers get a fresh instance
                // every time.
                return new Command(async () =>
                {
                    // On Android the current page is removed from the active tab's navigation
                    // stack before popping back; opened modally (long press on the map) it goes back.
                    if (Device.RuntimePlatform == Device.Android && Application.Current.MainPage.Navigation.ModalStack.Count == 0)
                    {
                        // Relies on the main page being a TabbedPage whenever no modal page is
                        // open on Android.
                        var navigation = ((TabbedPage)Application.Current.MainPage).CurrentPage.Navigation;
                        // The last entry of the navigation stack is taken to be this page.
                        var currentPage = navigation.NavigationStack[navigation.NavigationStack.Count - 1];
                        navigation.RemovePage(currentPage);
                        await navigation.PopAsync();
                    }
                    else
                        await NavigationService.GoBackAsync();
                });
            }
        }

        public ICommand SaveCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // Every edited field is copied into the model, so a new point and an edited
                    // one are saved in the same way.
                    _model.SelectedDays = SelectedDays;
                    _model.Title = Title;
                    _model.Description = Description;
                    _model.Latitude = _position.Latitude;
                    _model.Longitude = _position.Longitude;
                    _model.EmailAddress = Email;
                    // Null times are stored as null, so times cleared with the clear commands are
                    // also cleared in the model.
                    _model.StartTime = StartTime;
                    _model.EndTime = EndTime;
                    _model.Icon = Icon;

                    // The page closes only after the server accepts the save, so a failed save
                    // keeps the user's input on screen.
                    if (await AppServices.UpdatePOI(_model))
                    {
                        // Execute starts the asynchronous close without awaiting it, so the save
                        // command finishes before navigation completes.
                        CloseCommand.Execute(null);
                    }
                });
            }
        }

        public ICommand ClearStartTimeCommand
        {
            get
            {
                return new Command(() =>
                {
                    // Setting null goes through the setter, so the bound view is notified and the
                    // time shows as unset.
                    StartTime = null;
                });
            }
        }

        public ICommand ClearEndTimeCommand
        {
            get
            {
                return new Command(() =>
                {
                    EndTime = null;
                });
            }
        }

        public ICommand SelectDaysCommand
        {
            get
            {
                return new Command(async() =>
                {
                    var param = new NavigationParameters();
                    // Sends the current array itself; the days page is expected to return its
                    // result under "selectedDays", which OnNavigatedTo reads.
                    param.Add("selectedDays", SelectedDays);
                    await NavigationService.NavigateAsync("POISelectDaysPage",param);
                });
            }
        }

        public ICommand SelectTypeCommand
        {
            get
            {
                return new Command(async () =>
                {
                    var param = new NavigationParameters();
                    // Passes the icon currently selected on this page.
                    param.Add("icon", Icon);
                    // The type page is expected to return its choice under "selectedIcon", which
                    // OnNavigatedTo applies to Icon.
                    await NavigationService.NavigateAsync("POITypePage", param);
                });
            }
        }
    }
}
