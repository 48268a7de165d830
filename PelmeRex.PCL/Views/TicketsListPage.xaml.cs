/*
 * Code-behind whose XAML is compiled at build time and loaded on construction.
 */
using Xamarin.Forms.Xaml;

namespace PelmeRex.PCL.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TicketsListPage
    {
		public TicketsListPage ()
		{
			InitializeComponent ();
		}
	}
}
