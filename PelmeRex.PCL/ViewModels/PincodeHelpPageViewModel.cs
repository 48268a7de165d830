/*
 * Backs a pin help page whose only command, CloseCommand, returns to the previous page.
 */
using PelmeRex.PCL.BaseClasses;
using Prism.Navigation;
using System.Windows.Input;
using Xamarin.Forms;

namespace PelmeRex.PCL.ViewModels
{
    public class PincodeHelpPageViewModel : ViewModelBase
    {
        public PincodeHelpPageViewModel(INavigationService navigationService) : base(navigationService)
        {
        }

        public ICommand CloseCommand
        {
            get
            {
                // Each read of CloseCommand builds a new Command instance.
                return new Command(async () =>
                {
                    await NavigationService.GoBackAsync();
                });
            }
        }
    }
}
