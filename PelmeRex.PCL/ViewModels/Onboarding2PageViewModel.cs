/*
 * Collects a personal number during onboarding and sends it to the server through NextCommand. An
 * empty entry only shows a required-field alert. A non-empty one goes to
 * AppServices.UpdatePersonalNumber, and only when that returns true is it saved in AppSettings and
 * the app moved on.
 */
using System;
using System.Windows.Input;
using PelmeRex.PCL.BaseClasses;
using Prism.Navigation;
using Xamarin.Forms;

namespace PelmeRex.PCL.ViewModels
{
    public class Onboarding2PageViewModel : ViewModelBase
    {
        private string _personalNumber;

        public Onboarding2PageViewModel(INavigationService navigationService) : base(navigationService)
        {
        }

        public string PersonalNumber
        {
            get => _personalNumber;
            set
            {
                if (string.Equals(_personalNumber, value))
                {
                    return;
                }

                _personalNumber = value;
                OnPropertyChanged();
            }
        }

        public ICommand NextCommand
        {
            get
            {
                return new Command(async () =>
                {
                    if (!string.IsNullOrEmpty(PersonalNumber))
                    {
                        // A false result leaves the user on this page with no message, so the
                        // number can be corrected and submitted again.
                        if (await AppServices.UpdatePersonalNumber(PersonalNumber))
                        {
                            AppSettings.Instance.PersonalNumber = PersonalNumber;
                            // The absolute URI resets the navigation stack to the main tab page
                            // with the devices list selected.
                            await NavigationService.NavigateAsync(new System.Uri(
                                "/MainTabPage?selectedTab=NavigationPage|DevicesListPage",
                                UriKind.Absolute));
                        }
                    }
                    else
                    {
                        await Application.Current.MainPage.DisplayAlert("Verplicht",
                            "U dient hier uw dienstnummer op te geven",
                            "Ok");
                    }
                });
            }
        }
    }
}
