using PelmeRex.PCL.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelmeRex.PCL.ViewCells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeviceViewCell : ViewCell
    {
        public DeviceViewCell()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the device's own label, or its device name when it has no label; runs again when a
        /// recycled cell gets another row.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            var device = BindingContext as DeviceViewModel;
            NameLabel.Text = string.IsNullOrEmpty(device?.Label) ? device?.DeviceName : device.Label;
        }
    }
}
