/*
 * Builds the main screen as a bottom-bar page with three tabs, for devices, points of interest and
 * settings, each wrapping its view in a NavigationPageBase.
 */
using PelmeRex.PCL.BaseClasses;
using PelmeRex.PCL.BottomBar;
using Xamarin.Forms;

namespace PelmeRex.PCL
{
    public partial class MainTabPage: BottomBarPage
    {
        public MainTabPage()
        {
            InitializeComponent();

            // Tabs appear in the order they are added to Children.
            Children.Add(new NavigationPageBase(new Views.DevicesListPage())
            {
                Title = "Apparaten",
                Icon = "tabbar_trackers.png"
            });

            Children.Add(new NavigationPageBase(new Views.POIMapPage())
            {
                Title = "POI",
                Icon = "tabbar_poi.png"
            });
            Children.Add(new NavigationPageBase(new Views.SettingsPage())
            {
                Title = "Instellingen",
                Icon = "tabbar_settings.png"
            });
        }
    }
}
