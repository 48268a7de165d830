using Xamarin.Forms.Xaml;

namespace PelmeRex.PCL.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TicketsListPage
    {
		/// <summary>
		/// Base class and view model both come from the XAML root element.
		/// </summary>
		public TicketsListPage ()
		{
			InitializeComponent ();
		}
	}
}
