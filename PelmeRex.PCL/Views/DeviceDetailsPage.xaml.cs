/*
 * Code-behind for a XAML page based on ContentPageBase.
 */
using PelmeRex.PCL.BaseClasses;
using Xamarin.Forms;

namespace PelmeRex.PCL.Views
{
    public partial class DeviceDetailsPage : ContentPageBase
    {
        public DeviceDetailsPage()
        {
            // Builds the page's controls from its paired XAML markup.
            InitializeComponent();
        }
    }
}
