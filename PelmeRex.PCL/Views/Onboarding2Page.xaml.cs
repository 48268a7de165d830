using PelmeRex.PCL.BaseClasses;
using Xamarin.Forms;

namespace PelmeRex.PCL.Views
{
    public partial class Onboarding2Page : ContentPageBase
    {        
		public Onboarding2Page ()
		{
			// Loading the XAML also autowires the view model these bindings use.
			InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
        }
    }
}
