/*
 * Code-behind for a XAML page derived from ContentPageBase; its constructor only loads the
 * compiled layout.
 */
using Xamarin.Auth;
using PelmeRex.PCL.BaseClasses;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Xamarin.Forms.Xaml;
using Color = Xamarin.Forms.Color;


namespace PelmeRex.PCL.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class DeviceMapPage : ContentPageBase
	{
		public DeviceMapPage ()
		{
			// Builds the XAML-defined elements, so any later constructor code must follow this
			// call.
			InitializeComponent ();
		}
	}
}
