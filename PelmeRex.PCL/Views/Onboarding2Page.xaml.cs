/*
 * Builds a page from its XAML layout and hides the navigation bar.
 */
using PelmeRex.PCL.BaseClasses;
using Xamarin.Forms;

namespace PelmeRex.PCL.Views
{
    public partial class Onboarding2Page : ContentPageBase
    {        
		public Onboarding2Page ()
		{
			InitializeComponent();
            // Applies only when a NavigationPage hosts this page.
            NavigationPage.SetHasNavigationBar(this, false);
        }
    }
}
