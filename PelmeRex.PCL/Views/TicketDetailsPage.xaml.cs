/*
 * Code-behind for a page whose constructor only loads its XAML-defined layout.
 */
using Xamarin.Forms;

namespace PelmeRex.PCL.Views
{
    public partial class TicketDetailsPage : BaseClasses.ContentPageBase
    {
        public TicketDetailsPage()
        {
            // Named XAML elements remain null until this call completes.
            InitializeComponent();
        }
    }
}
