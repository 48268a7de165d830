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
            InitializeComponent();
        }
	}
}
