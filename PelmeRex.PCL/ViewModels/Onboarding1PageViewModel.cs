using System;
using System.Windows.Input;
using PelmeRex.PCL.BaseClasses;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Prism.Navigation;
using Xamarin.Forms;

namespace PelmeRex.PCL.ViewModels
{
    /// <summary>
    /// Asks for the location permission, then goes on as PincodePageViewModel does once it is
    /// granted: a first-time setup of a police account to the service number, else the main tabs.
    /// </summary>
    public class Onboarding1PageViewModel : ViewModelBase
    {
        private bool _isInit;

        public Onboarding1PageViewModel(INavigationService navigationService) : base(navigationService)
        {
        }

        public override void OnNavigatedTo(NavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            _isInit = parameters["isInit"] as bool? == true;
        }

        public ICommand AgreeCommand => new Command(async () =>
        {
            await CrossPermissions.Current.RequestPermissionsAsync(Permission.Location);
            if (_isInit && App.Account.Username.EndsWith("politie.nl"))
            {
                await NavigationService.NavigateAsync("Onboarding2Page");
            }
            else
            {
                await NavigationService.NavigateAsync(new Uri("/MainTabPage?selectedTab=NavigationPage|DevicesListPage", UriKind.Absolute));
            }
        });
    }
}
