/*
 * Navigation page that colours its bar from the application's NavbarColor resource and uses white
 * bar text.
 */
using Xamarin.Forms;

namespace PelmeRex.PCL.BaseClasses
{
    public class NavigationPageBase : NavigationPage
    {
        public NavigationPageBase(Page root) : base(root)
        {
            // The cast assumes the resource exists and holds a Color.
            BarBackgroundColor = (Color) Application.Current.Resources["NavbarColor"];
            BarTextColor = Color.White;
        }
    }
}
