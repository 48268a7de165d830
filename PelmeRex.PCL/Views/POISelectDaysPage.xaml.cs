/*
 * Code-behind for a XAML-compiled page whose constructor loads its layout, then sets a fixed
 * title.
 */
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
            InitializeComponent();

            // Runs after InitializeComponent, so this replaces any Title set in the XAML.
            this.Title = "Dag(en)";
        }
    }
}
