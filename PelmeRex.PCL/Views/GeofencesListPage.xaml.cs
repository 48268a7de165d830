/*
 * Code-behind for a list page whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using PelmeRex.PCL.BaseClasses;
using Xamarin.Forms.Xaml;

namespace PelmeRex.PCL.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GeofencesListPage : ContentPageBase
	{
		public GeofencesListPage ()
		{
			// Builds the controls declared in the XAML before the page can use them.
			InitializeComponent();
		}
	}
}
