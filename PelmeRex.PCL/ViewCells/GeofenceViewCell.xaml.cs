/*
 * Geofence list cell whose context menu item deletes its entry through the parent view's delete
 * command, passing the menu item's CommandParameter.
 */
using System;
using PelmeRex.PCL.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelmeRex.PCL.ViewCells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GeofenceViewCell : ViewCell
    {
        public GeofenceViewCell()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The cast fails unless the cell's parent has a GeofencesListPageViewModel as its binding
        /// context.
        /// </summary>
        void MenuItem_OnClicked(object sender, EventArgs e)
        {
            ((GeofencesListPageViewModel)Parent.BindingContext).DeleteCommand.Execute(((MenuItem)sender).CommandParameter);
        }
    }
}
