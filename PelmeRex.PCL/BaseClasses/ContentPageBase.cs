/*
 * Page base class that binds its title and busy indicator to the view model and passes appearing
 * and disappearing events on to it.
 */
using Xamarin.Forms;

namespace PelmeRex.PCL.BaseClasses
{
    public class ContentPageBase : ContentPage
    {
        public ContentPageBase()
        {
            // These bindings give only a property path, so they resolve against whatever
            // BindingContext is assigned later.
            this.SetBinding(TitleProperty, new Binding(nameof(ViewModelBase.Title), BindingMode.Default));
            this.SetBinding(IsBusyProperty, new Binding(nameof(ViewModelBase.IsBusy), BindingMode.Default));
            NavigationPage.SetBackButtonTitle(this, "");
        }

        protected override void OnAppearing()
        {
            (BindingContext as IPageNavigationAware)?.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            (BindingContext as IPageNavigationAware)?.OnDisappearing();
        }
    }
}
