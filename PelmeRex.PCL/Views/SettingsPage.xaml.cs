/*
 * Code-behind for a XAML page whose constructor only loads the page's markup-defined layout.
 */
using PelmeRex.PCL.BaseClasses;

namespace PelmeRex.PCL.Views
{
    public partial class SettingsPage : ContentPageBase
    {
        public SettingsPage()
        {
            InitializeComponent();
        }
    }
}
