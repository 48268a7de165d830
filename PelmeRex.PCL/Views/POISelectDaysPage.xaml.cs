using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PelmeRex.PCL.BaseClasses;

namespace PelmeRex.PCL.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class POISelectDaysPage : ContentPageBase
    {
        public POISelectDaysPage()
        {
            // Loads the XAML day list; Prism's autowiring also attaches the view model here.
            InitializeComponent();

            this.Title = "Dag(en)";
        }
    }
}
