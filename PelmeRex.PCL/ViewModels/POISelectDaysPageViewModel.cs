/*
 * Weekday picker that hands the days back and forth with the page that opened it. When the page is
 * navigated to, the seven flags are overwritten from the incoming "selectedDays" array, if one is
 * given. While the page is open, each day button passes its number to ItemSelectedCommand, which
 * flips the matching flag through its property setter. When the page is left, the flags are packed
 * into a new array in the same order and added to the outgoing parameters, so the opening page can
 * read the result.
 */
using System.Windows.Input;
using PelmeRex.PCL.BaseClasses;
using Prism.Navigation;
using Xamarin.Forms;

namespace PelmeRex.PCL.ViewModels
{
    /// <summary>
    /// Weekday picker: days travel as a 7-item string array, Monday first, where "1" means active
    /// and "0" means inactive.
    /// </summary>
    public class POISelectDaysPageViewModel : ViewModelBase
    {
        public POISelectDaysPageViewModel(INavigationService navigationService) : base(navigationService)
        {
        }

        /// <summary>
        /// By default Monday to Friday are active and Saturday and Sunday are off; these apply when
        /// no "selectedDays" parameter arrives.
        /// </summary>
        private bool _monday = true;
        /// <summary>
        /// This flag is the second day: index 1 in the array and "2" in ItemSelectedCommand.
        /// </summary>
        private bool _thuesday = true;
        private bool _wednesday = true;
        private bool _thursday = true;
        private bool _friday = true;
        private bool _saterday;
        private bool _sunday;


        public override void OnNavigatingTo(NavigationParameters parameters)
        {
            base.OnNavigatingTo(parameters);
            // Without the key nothing is reset, so the flags keep whatever values this instance
            // already holds.
            if (parameters.ContainsKey("selectedDays"))
            {
                // The incoming array must have at least 7 items, or the indexing below throws.
                var selectedDays = (string[]) parameters["selectedDays"];
                // Only the exact string "1" makes a day active, and any other value counts as
                // inactive. For example, {"1","0","1","1","1","0","0"} activates Monday and
                // Wednesday to Friday and leaves the other three days off.
                this.IsMondaySelected = selectedDays[0] == "1";
                this.IsThuesdaySelected = selectedDays[1] == "1";
                this.IsWednesdaySelected = selectedDays[2] == "1";
                this.IsThursdaySelected = selectedDays[3] == "1";
                this.IsFridaySelected = selectedDays[4] == "1";
                this.IsSaterdaySelected = selectedDays[5] == "1";
                this.IsSundaySelected = selectedDays[6] == "1";
            }
        }

        public override void OnNavigatedFrom(NavigationParameters parameters)
        {
            // The array always has exactly seven items, in the same order OnNavigatingTo reads
            // them, so sending it back into this page gives the same selection.
            var selectedDays = new[]{
                this.IsMondaySelected ? "1" : "0",
                this.IsThuesdaySelected ? "1" : "0",
                this.IsWednesdaySelected ? "1" : "0",
                this.IsThursdaySelected ? "1" : "0",
                this.IsFridaySelected ? "1" : "0",
                this.IsSaterdaySelected ? "1" : "0",
                this.IsSundaySelected ? "1" : "0"
            };
            // Adding the array to the outgoing parameters is how the previous page receives the
            // chosen days when navigation returns to it.
            parameters.Add("selectedDays", selectedDays);
            base.OnNavigatedFrom(parameters);
        }

        public bool IsMondaySelected {
        get => _monday;
            set {
                // Assigning the value the flag already holds returns early, so no change
                // notification is raised.
                if (_monday == value) {
                    return;
                }
                _monday = value;
                // Raising the command name rebinds the day buttons, so they pick up the changed
                // selection.
                OnPropertyChanged(nameof(ItemSelectedCommand));
                OnPropertyChanged(nameof(IsMondaySelected));
            }
        }

        public bool IsThuesdaySelected {
        get => _thuesday;
            set {
                if (_thuesday == value) {
                    return;
                }
                _thuesday = value;
                OnPropertyChanged(nameof(ItemSelectedCommand));
                OnPropertyChanged(nameof(IsThuesdaySelected));
            }
        }

        public bool IsWednesdaySelected {
        get => _wednesday;
            set {
                if (_wednesday == value) {
                    return;
                }
                _wednesday = value;
                OnPropertyChanged(nameof(ItemSelectedCommand));
                OnPropertyChanged(nameof(IsWednesdaySelected));
            }
        }

        public bool IsThursdaySelected {
        get => _thursday;
            set {
                if (_thursday == value) {
                    return;
                }
                _thursday = value;
                OnPropertyChanged(nameof(ItemSelectedCommand));
                OnPropertyChanged(nameof(IsThursdaySelected));
            }
        }

        public bool IsFridaySelected {
        get => _friday;
            set {
                if (_friday == value) {
                    return;
                }
                _friday = value;
                OnPropertyChanged(nameof(ItemSelectedCommand));
                OnPropertyChanged(nameof(IsFridaySelected));
            }
        }

        public bool IsSaterdaySelected {
        get => _saterday;
            set {
                if (_saterday == value) {
                    return;
                }
                _saterday = value;
                OnPropertyChanged(nameof(ItemSelectedCommand));
                OnPropertyChanged(nameof(IsSaterdaySelected));
            }
        }

        public bool IsSundaySelected {
        get => _sunday;
            set {
                if (_sunday == value) {
                    return;
                }
                _sunday = value;
                OnPropertyChanged(nameof(ItemSelectedCommand));
                OnPropertyChanged(nameof(IsSundaySelected));
            }
        }

        /// <summary>
        /// The parameter is the day number as a string, "1" for Monday through "7" for Sunday; any
        /// other value is ignored.
        /// </summary>
        public ICommand ItemSelectedCommand => new Command<string>(day =>
        {
            // Each case flips one flag. For example, "6" while Saturday is off sets it on, and the
            // setter then raises change notifications for the command and the day. Strings such as
            // "0", "8" or null match no case and change nothing.
            switch (day)
            {
                case "1": IsMondaySelected = !IsMondaySelected; break;
                case "2": IsThuesdaySelected = !IsThuesdaySelected; break;
                case "3": IsWednesdaySelected = !IsWednesdaySelected; break;
                case "4": IsThursdaySelected = !IsThursdaySelected; break;
                case "5": IsFridaySelected = !IsFridaySelected; break;
                case "6": IsSaterdaySelected = !IsSaterdaySelected; break;
                case "7": IsSundaySelected = !IsSundaySelected; break;
            }
        });
    }
}
