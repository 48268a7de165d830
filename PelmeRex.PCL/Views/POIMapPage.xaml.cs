using PelmeRex.PCL.BaseClasses;
using Xamarin.Forms.GoogleMaps;
using Xamarin.Forms.Xaml;

namespace PelmeRex.PCL.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class POIMapPage : ContentPageBase
    {
        /// <summary>
        /// The view model is attached by Prism's AutowireViewModel setting in XAML.
        /// </summary>
        public POIMapPage()
        {
            InitializeComponent();
        }
    }
}
