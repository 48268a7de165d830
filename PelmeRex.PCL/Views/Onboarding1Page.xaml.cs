/*
 * Builds the XAML-defined first onboarding page and hides the navigation bar while it is shown.
 */
using PelmeRex.PCL.BaseClasses;
using Xamarin.Forms;

namespace PelmeRex.PCL.Views
{
    public partial class Onboarding1Page : ContentPageBase
    {
        public Onboarding1Page()
        {
            // Loads the controls declared in the XAML markup.
            InitializeComponent();

            //Hide Navigation Bar
            NavigationPage.SetHasNavigationBar(this, false);
        }
    }
}
