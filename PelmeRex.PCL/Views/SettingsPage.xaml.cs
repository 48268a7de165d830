using PelmeRex.PCL.BaseClasses;

namespace PelmeRex.PCL.Views
{
    public partial class SettingsPage : ContentPageBase
    {
        public SettingsPage()
        {
            // Loads the XAML, whose AutowireViewModel setting attaches the view model.
            InitializeComponent();
        }
    }
}
