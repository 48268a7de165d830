using PelmeRex.PCL.BaseClasses;
using Xamarin.Forms.Xaml;

namespace PelmeRex.PCL.Views
{
    /// <summary>
    /// The page for displaying, creating or editing POI's.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class POIDetailsPage : ContentPageBase
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public POIDetailsPage()
        {
            InitializeComponent();
        }
    }
}
