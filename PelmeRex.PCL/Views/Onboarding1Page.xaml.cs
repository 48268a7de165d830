using PelmeRex.PCL.BaseClasses;
using Xamarin.Forms;

namespace PelmeRex.PCL.Views
{
    public partial class Onboarding1Page : ContentPageBase
    {
        public Onboarding1Page()
        {
            // Loads the XAML, where Prism autowires the view model that supplies AgreeCommand.
            InitializeComponent();

            //Hide Navigation Bar
            NavigationPage.SetHasNavigationBar(this, false);
        }
    }
}
