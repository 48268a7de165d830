using PelmeRex.PCL.BaseClasses;
using Xamarin.Forms;

namespace PelmeRex.PCL.Views
{
    public partial class DeviceDetailsPage : ContentPageBase
    {
        /// <summary>
        /// Prism's AutowireViewModel in the XAML sets the BindingContext, not this constructor.
        /// </summary>
        public DeviceDetailsPage()
        {
            InitializeComponent();
        }
    }
}
