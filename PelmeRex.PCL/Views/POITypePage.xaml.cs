/*
 * Page code-behind that only loads its compiled XAML layout, inheriting everything else from
 * ContentPageBase.
 */
using PelmeRex.PCL.BaseClasses;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelmeRex.PCL.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class POITypePage : ContentPageBase
    {
        public POITypePage()
        {
            // Builds the controls declared in the paired XAML; named elements stay null until this
            // runs.
            InitializeComponent();
        }
    }
}
