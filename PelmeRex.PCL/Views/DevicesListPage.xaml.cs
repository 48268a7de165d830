/*
 * Builds the page from its compiled XAML and, on Android only, sets its search bar height to 50.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelmeRex.PCL.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DevicesListPage : BaseClasses.ContentPageBase
    {
        public DevicesListPage()
        {
            // Creates SearchBar, so this call must come before the height change below.
            InitializeComponent();

            if (Device.RuntimePlatform == Device.Android)
                SearchBar.HeightRequest = 50;
        }
    }
}
