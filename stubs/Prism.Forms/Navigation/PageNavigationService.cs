// Stand-in for Prism's page navigation service (Prism.Forms): internal, builds and shows the pages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Prism.Ioc;
using Xamarin.Forms;

namespace Prism.Navigation
{
    /// <summary>
    /// The navigation service of one page (the page of its element). Without an element it is the
    /// app's own, and every NavigateAsync on it resets Application.MainPage.
    /// </summary>
    internal sealed class PageNavigationService : INavigationService
    {
        private Element _element;

        internal PageNavigationService(Element element)
        {
            _element = element;
        }

        private Page OwnPage
        {
            get
            {
                for (var element = _element; element != null; element = element.Parent)
                {
                    if (element is Page page)
                    {
                        return page;
                    }
                }
                return null;
            }
        }

        public Task<bool> NavigateAsync(string name, NavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true)
        {
            return NavigateCoreAsync(name, parameters, useModalNavigation, animated);
        }

        public Task<bool> NavigateAsync(Uri uri, NavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true)
        {
            return NavigateCoreAsync(uri.OriginalString, parameters, useModalNavigation, animated);
        }

        /// <summary>
        /// Order: build every page (constructor, InitializeComponent, view model), OnNavigatingTo
        /// on each new page, show them, OnNavigatedFrom on the calling page, OnNavigatedTo on each
        /// new page. The last page's parameters object is shared with OnNavigatedFrom.
        /// </summary>
        private async Task<bool> NavigateCoreAsync(string uri, NavigationParameters parameters, bool? useModal, bool animated)
        {
            try
            {
                var app = Application.Current;
                var from = OwnPage;
                var previous = from ?? PageTree.TopLeaf(app);
                var reset = _element == null || NavigationUri.IsAbsolute(uri);
                var segments = NavigationUri.Parse(uri);
                if (segments.Count == 0)
                {
                    throw new ArgumentException("The URI names no page.");
                }

                // Host: the NavigationPage a page is pushed onto; null: shown modally, or as
                // MainPage for the first page of a reset.
                var shown = new List<(Page Page, NavigationPage Host)>();
                var targets = new List<(Page Page, NavigationParameters Parameters)>();
                var host = reset ? null : PageTree.HostOf(from);
                for (var i = 0; i < segments.Count; i++)
                {
                    var type = PageType(segments[i].Name);
                    Page page;
                    NavigationPage onto = null;
                    if (typeof(NavigationPage).IsAssignableFrom(type))
                    {
                        if (++i == segments.Count)
                        {
                            throw new ArgumentException($"'{segments[i - 1].Name}' needs a root page after it.");
                        }
                        var root = CreatePage(PageType(segments[i].Name), null);
                        targets.Add((root, NavigationParameters.Create(NavigationMode.New, parameters, segments[i].Query)));
                        page = CreatePage(type, root);
                    }
                    else
                    {
                        var pageParameters = NavigationParameters.Create(NavigationMode.New, parameters, segments[i].Query);
                        page = CreatePage(type, null);
                        SelectTab(page as TabbedPage, pageParameters["selectedTab"] as string);
                        targets.Add((page, pageParameters));
                        onto = shown.Count == 0 && (reset || useModal == true) ? null : host;
                    }
                    shown.Add((page, onto));
                    host = onto ?? PageTree.InnerHost(page);
                }

                foreach (var target in targets)
                {
                    PageTree.Aware(target.Page).ForEach(aware => aware.OnNavigatingTo(target.Parameters));
                }

                for (var i = 0; i < shown.Count; i++)
                {
                    var (page, onto) = shown[i];
                    NavigationHooks.Watch(page);
                    if (onto != null)
                    {
                        await onto.PushAsync(page, animated);
                    }
                    else if ((i == 0 && reset) || app.MainPage == null)
                    {
                        await ResetAsync(app, page);
                    }
                    else
                    {
                        await app.MainPage.Navigation.PushModalAsync(page, animated);
                    }
                }

                var last = targets[targets.Count - 1].Parameters;
                if (previous != null && targets.All(target => target.Page != previous))
                {
                    PageTree.Aware(previous).ForEach(aware => aware.OnNavigatedFrom(last));
                }
                foreach (var target in targets)
                {
                    PageTree.Aware(target.Page).ForEach(aware => aware.OnNavigatedTo(target.Parameters));
                }
                return true;
            }
            catch (Exception ex)
            {
                // Unlike Prism, which reports a failed navigation by throwing or in its navigation
                // result, this stub writes it to standard error and returns false.
                Console.Error.WriteLine($"Navigation to '{uri}' failed: {ex}");
                return false;
            }
        }

        public async Task<bool> GoBackAsync(NavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true)
        {
            try
            {
                var app = Application.Current;
                var page = OwnPage ?? PageTree.TopLeaf(app);
                if (app?.MainPage == null || page == null)
                {
                    return false;
                }
                var navigation = app.MainPage.Navigation;
                var modalStack = navigation.ModalStack;
                var host = PageTree.HostOf(page);
                var canPop = host != null && host.Navigation.NavigationStack.Count > 1;
                var inModal = modalStack.Count > 0 && modalStack[modalStack.Count - 1] == PageTree.TopLevel(page);
                var modal = inModal && (useModalNavigation == true || !canPop);
                if (!modal && !canPop)
                {
                    return false;
                }

                var popped = modal ? modalStack[modalStack.Count - 1] : host.CurrentPage;
                var revealed = !modal ? host.Navigation.NavigationStack[host.Navigation.NavigationStack.Count - 2]
                    : modalStack.Count > 1 ? modalStack[modalStack.Count - 2]
                    : app.MainPage;
                var backParameters = NavigationParameters.Create(NavigationMode.Back, parameters);
                PageTree.Aware(revealed).ForEach(aware => aware.OnNavigatingTo(backParameters));
                await NavigationHooks.ServicePopAsync(popped, () => modal ? navigation.PopModalAsync(animated) : host.PopAsync(animated));
                PageTree.Aware(popped).ForEach(aware => aware.OnNavigatedFrom(backParameters));
                PageTree.Aware(revealed).ForEach(aware => aware.OnNavigatedTo(backParameters));
                return true;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine($"Navigating back failed: {ex}");
                return false;
            }
        }

        private static Type PageType(string name)
        {
            var container = ContainerBridge.Current ?? throw new InvalidOperationException("No PrismApplication has set up the container.");
            return container.GetPageType(name) ?? throw new ArgumentException($"No page is registered for navigation as '{name}'.");
        }

        /// <summary>
        /// Builds the page through the container; an INavigationService in its constructor is bound
        /// to the page once it exists.
        /// </summary>
        private static Page CreatePage(Type type, Page root)
        {
            var service = new PageNavigationService(null);
            var page = (Page)ContainerBridge.Current.Resolve(type, service, root);
            service._element = page;
            return page;
        }

        /// <summary>
        /// "selectedTab=Name" picks the tab of that page (or the NavigationPage with that root);
        /// "selectedTab=NavigationPage|Name" the NavigationPage tab whose root is Name.
        /// </summary>
        private static void SelectTab(TabbedPage tabs, string selectedTab)
        {
            if (tabs == null || string.IsNullOrEmpty(selectedTab))
            {
                return;
            }
            var names = selectedTab.Split('|');
            foreach (var child in tabs.Children)
            {
                var root = (child as NavigationPage)?.RootPage;
                var match = names.Length > 1
                    ? IsPage(child, names[0]) && root != null && IsPage(root, names[1])
                    : IsPage(child, names[0]) || (root != null && IsPage(root, names[0]));
                if (match)
                {
                    tabs.CurrentPage = child;
                    return;
                }
            }
        }

        private static bool IsPage(Page page, string name)
        {
            return page.GetType() == ContainerBridge.Current.GetPageType(name) || page.GetType().Name == name;
        }

        /// <summary>
        /// Pops the modal pages (as the service, so no back callbacks) and replaces MainPage.
        /// </summary>
        private static async Task ResetAsync(Application app, Page page)
        {
            var navigation = app.MainPage?.Navigation;
            while (navigation != null && navigation.ModalStack.Count > 0)
            {
                await NavigationHooks.ServicePopAsync(navigation.ModalStack[navigation.ModalStack.Count - 1], () => navigation.PopModalAsync(false));
            }
            app.MainPage = page;
        }
    }
}
