/*
 * Code-behind of the ticket list cell, which does nothing but load its compiled XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelmeRex.PCL.ViewCells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TicketViewCell : ViewCell
    {
        public TicketViewCell()
        {
            InitializeComponent();
        }
    }
}
