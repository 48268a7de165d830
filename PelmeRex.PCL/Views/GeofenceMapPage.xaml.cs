using Xamarin.Forms;

namespace PelmeRex.PCL.Views
{
    /// <summary>
    /// Page that contains a Map with geofences shown
    /// </summary>
    public partial class GeofenceMapPage : PelmeRex.PCL.BaseClasses.ContentPageBase
    {
        public GeofenceMapPage()
        {
            // Loads the XAML; map pins, outlines and camera bind to the view model.
            InitializeComponent();
        }
	}
}
