using Xamarin.Forms;

namespace PelmeRex.PCL.Views
{
    public partial class TicketDetailsPage : BaseClasses.ContentPageBase
    {
        public TicketDetailsPage()
        {
            // Loads the XAML; bindings resolve against the view model Prism autowires.
            InitializeComponent();
        }
    }
}
