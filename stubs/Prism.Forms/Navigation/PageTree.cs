// Stand-in for Prism's page utilities (Prism.Forms): internal, finds pages and view models in the page tree.
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Prism.Navigation
{
    internal static class PageTree
    {
        /// <summary>
        /// The shown child of a NavigationPage or TabbedPage, else null.
        /// </summary>
        internal static Page Inner(Page page)
        {
            return page is NavigationPage navigationPage ? navigationPage.CurrentPage
                : page is TabbedPage tabbedPage ? tabbedPage.CurrentPage
                : null;
        }

        /// <summary>
        /// The view models of the page and of its shown children, each once.
        /// </summary>
        internal static List<INavigationAware> Aware(Page page)
        {
            var result = new List<INavigationAware>();
            for (var current = page; current != null; current = Inner(current))
            {
                if (current.BindingContext is INavigationAware aware && !result.Contains(aware))
                {
                    result.Add(aware);
                }
            }
            return result;
        }

        /// <summary>
        /// The NavigationPage the page sits in, or null.
        /// </summary>
        internal static NavigationPage HostOf(Page page)
        {
            for (var element = page?.Parent; element != null; element = element.Parent)
            {
                if (element is NavigationPage navigationPage)
                {
                    return navigationPage;
                }
            }
            return null;
        }

        /// <summary>
        /// The NavigationPage that further pages go onto once this page is shown: itself, or the
        /// shown tab's, else null.
        /// </summary>
        internal static NavigationPage InnerHost(Page page)
        {
            for (var current = page; current != null; current = current is TabbedPage tabs ? tabs.CurrentPage : null)
            {
                if (current is NavigationPage navigationPage)
                {
                    return navigationPage;
                }
            }
            return null;
        }

        /// <summary>
        /// The outermost page above this one: MainPage or a modal page when the page is shown.
        /// </summary>
        internal static Page TopLevel(Page page)
        {
            while (page?.Parent is Page parent)
            {
                page = parent;
            }
            return page;
        }

        /// <summary>
        /// The page the user sees: the shown leaf of the top modal page, or of MainPage.
        /// </summary>
        internal static Page TopLeaf(Application app)
        {
            var page = app?.MainPage?.Navigation.ModalStack.LastOrDefault() ?? app?.MainPage;
            while (Inner(page) != null)
            {
                page = Inner(page);
            }
            return page;
        }
    }
}
