/*
 * Lets the user pick a point-of-interest icon. The incoming "icon" parameter sets the first
 * choice, or POIIcon.Default when that parameter is absent. ItemSelectedCommand changes the
 * choice, and on leaving, the choice is added to the outgoing parameters as "selectedIcon" for the
 * page being returned to.
 */
using System.Windows.Input;
using PelmeRex.Models.Models;
using PelmeRex.PCL.BaseClasses;
using Prism.Navigation;
using Xamarin.Forms;

namespace PelmeRex.PCL.ViewModels
{
    public class POITypePageViewModel : ViewModelBase
    {
        public POITypePageViewModel(INavigationService navigationService) : base(navigationService)
        {
            Title = "Icoon";
        }

        private POIIcon _selectedIcon;

        public override void OnNavigatingTo(NavigationParameters parameters)
        {
            base.OnNavigatingTo(parameters);
            if (parameters.ContainsKey("icon"))
            {
                SelectedIcon = (POIIcon) parameters["icon"];
            }
            else
            {
                SelectedIcon = POIIcon.Default;
            }
        }

        public override void OnNavigatedFrom(NavigationParameters parameters)
        {
            base.OnNavigatedFrom(parameters);
            // Added on every exit, whether or not the user picked an icon, so the calling page
            // always gets a value.
            parameters.Add("selectedIcon", SelectedIcon);
        }

        public POIIcon SelectedIcon
        {
            get => _selectedIcon;
            set
            {
                if (_selectedIcon == value)
                {
                    return;
                }
                _selectedIcon = value;
                OnPropertyChanged(nameof(SelectedIcon));
            }
        }

        public ICommand ItemSelectedCommand => new Command<POIIcon>(icon =>
        {
            SelectedIcon = icon;
        });
    }
}
