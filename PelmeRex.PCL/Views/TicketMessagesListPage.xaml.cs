/*
 * Code-behind for a XAML page built on ContentPageBase, with its XAML compiled at build time.
 */
using PelmeRex.PCL.BaseClasses;
using Xamarin.Forms.Xaml;

namespace PelmeRex.PCL.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TicketMessagesListPage : ContentPageBase
	{
		public TicketMessagesListPage()
		{
			// Creates the controls declared in the page's XAML markup.
			InitializeComponent();
		}
	}
}
