using PelmeRex.PCL.BaseClasses;
using Xamarin.Forms.Xaml;

namespace PelmeRex.PCL.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeviceLogOverviewPage : ContentPageBase
    {
        public DeviceLogOverviewPage()
        {
            // Builds the XAML layout; Prism autowires the view model, so none is set here.
            InitializeComponent();
        }
   }
}
