using PelmeRex.PCL.BaseClasses;
using Xamarin.Forms.Xaml;

namespace PelmeRex.PCL.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TicketMessagesListPage : ContentPageBase
	{
		public TicketMessagesListPage()
		{
			// Builds the XAML view; Prism's AutowireViewModel supplies the binding context.
			InitializeComponent();
		}
	}
}
