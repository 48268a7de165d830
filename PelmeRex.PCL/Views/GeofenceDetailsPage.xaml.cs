using PelmeRex.PCL.BaseClasses;
using Xamarin.Forms.Xaml;

namespace PelmeRex.PCL.Views {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GeofenceDetailsPage : ContentPageBase {
        /// <summary>
        /// The binding context is set by Prism's AutowireViewModel in the XAML, not here.
        /// </summary>
        public GeofenceDetailsPage() {
            InitializeComponent();
        }
    }
}
