/*
 * A Xamarin.Forms list cell whose layout comes entirely from its XAML, compiled at build time.
 */
using PelmeRex.PCL.Converters;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelmeRex.PCL.ViewCells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeviceLogViewCell : ViewCell
    {
        public DeviceLogViewCell()
        {
            // Builds the XAML-defined view for this cell; without this call the cell has no
            // content.
            InitializeComponent();
        }
    }
}
