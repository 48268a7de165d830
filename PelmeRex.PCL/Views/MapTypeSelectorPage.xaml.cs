using PelmeRex.PCL.BaseClasses;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelmeRex.PCL.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MapTypeSelectorPage : ContentPageBase
    {
        /// <summary>
        /// Prism autowiring in the XAML sets the binding context, not this constructor.
        /// </summary>
        public MapTypeSelectorPage()
        {
            InitializeComponent();
        }
    }
}
