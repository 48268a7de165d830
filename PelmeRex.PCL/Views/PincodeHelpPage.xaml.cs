/*
 * Shows the PIN code help screen and, on tablets, pads its main panel so content fits a column
 * sized by App.MaxWidth and App.MaxHeight.
 */
using PelmeRex.PCL.BaseClasses;
using PelmeRex.PCL.ViewModels;
using Xamarin.Forms.Xaml;

namespace PelmeRex.PCL.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PincodeHelpPage : ContentPageBase
    {
        #region Constructor

        public PincodeHelpPage() : base() 
        {
            InitializeComponent();

        }
        #endregion

        #region Methods

        /// <summary>
        /// Reruns on each size allocation, such as rotation, and reads the main page's size rather
        /// than the width and height passed in.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            if (Xamarin.Forms.Device.Idiom == Xamarin.Forms.TargetIdiom.Tablet)
            {
                // Side padding centres a MaxWidth-wide column plus 15 on each side.
                var sidePadding = Xamarin.Forms.Application.Current.MainPage.Width / 2 - App.MaxWidth / 2 + 15;
                // Top is fixed at 30; bottom takes the main page height above App.MaxHeight, e.g.
                // 1366 minus 1000 gives 366.
                MainPanel.Padding = new Xamarin.Forms.Thickness(sidePadding, 30, sidePadding, Xamarin.Forms.Application.Current.MainPage.Height - App.MaxHeight);
            }
        }
        #endregion

    }
}
