/*
 * Code-behind page whose constructor only loads its XAML-declared layout.
 */
using PelmeRex.PCL.BaseClasses;

namespace PelmeRex.PCL.Views
{
	public partial class DeviceDayOverviewPage : ContentPageBase
	{
		public DeviceDayOverviewPage()
		{
			// Builds the XAML-declared controls; named elements stay null until this runs.
			InitializeComponent();
		}
	}
}
