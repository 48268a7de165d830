// Stand-in for Prism's system back handling (Prism.Forms): internal, raises callbacks for pops the service did not make.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Prism.Navigation
{
    /// <summary>
    /// A pop nobody asked the navigation service for (the phone's back button, or code that pops
    /// a NavigationPage directly) gives OnNavigatedFrom on the popped view model and then
    /// OnNavigatedTo on the revealed one, with one fresh parameters object in Back mode.
    /// </summary>
    internal static class NavigationHooks
    {
        private static readonly HashSet<Page> _servicePops = new HashSet<Page>();

        /// <summary>
        /// Watches every NavigationPage that enters the app's tree, and modal pops.
        /// </summary>
        internal static void Attach(Application app)
        {
            app.DescendantAdded += (sender, e) => Watch(e.Element as Page);
            app.ModalPopping += OnModalPopping;
        }

        internal static void Watch(Page page)
        {
            if (page is NavigationPage navigationPage)
            {
                navigationPage.Popped -= OnPopped;
                navigationPage.Popped += OnPopped;
            }
            else if (page is TabbedPage tabbedPage)
            {
                foreach (var child in tabbedPage.Children)
                {
                    Watch(child);
                }
            }
        }

        /// <summary>
        /// Runs a pop made by the navigation service, which raises its own callbacks.
        /// </summary>
        internal static async Task ServicePopAsync(Page popped, Func<Task> pop)
        {
            _servicePops.Add(popped);
            try
            {
                await pop();
            }
            finally
            {
                _servicePops.Remove(popped);
            }
        }

        private static void OnPopped(object sender, NavigationEventArgs e)
        {
            if (!_servicePops.Contains(e.Page))
            {
                RaiseBack(e.Page, ((NavigationPage)sender).CurrentPage);
            }
        }

        /// <summary>
        /// Raised before the modal page leaves, so the revealed view model hears of it first.
        /// </summary>
        private static void OnModalPopping(object sender, ModalPoppingEventArgs e)
        {
            if (_servicePops.Contains(e.Modal))
            {
                return;
            }
            var app = (Application)sender;
            var stack = app.MainPage.Navigation.ModalStack;
            RaiseBack(e.Modal, stack.Count > 1 ? stack[stack.Count - 2] : app.MainPage);
        }

        private static void RaiseBack(Page popped, Page revealed)
        {
            var parameters = NavigationParameters.Create(NavigationMode.Back);
            foreach (var aware in PageTree.Aware(popped))
            {
                aware.OnNavigatedFrom(parameters);
            }
            foreach (var aware in PageTree.Aware(revealed))
            {
                aware.OnNavigatedTo(parameters);
            }
        }
    }
}
