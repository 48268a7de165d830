using PelmeRex.PCL.BaseClasses;

namespace PelmeRex.PCL.Views
{
	public partial class DeviceDayOverviewPage : ContentPageBase
	{
		public DeviceDayOverviewPage()
		{
			// Loads the XAML; Prism autowiring attaches the view model.
			InitializeComponent();
		}
	}
}
