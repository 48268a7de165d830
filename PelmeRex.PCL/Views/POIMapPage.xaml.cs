/*
 * Code-behind for a XAML page, compiled ahead of time, that derives from ContentPageBase.
 */
using PelmeRex.PCL.BaseClasses;
using Xamarin.Forms.GoogleMaps;
using Xamarin.Forms.Xaml;

namespace PelmeRex.PCL.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class POIMapPage : ContentPageBase
    {
        public POIMapPage()
        {
            // Builds the controls declared in the paired XAML, so they exist only after this call.
            InitializeComponent();
        }
    }
}
