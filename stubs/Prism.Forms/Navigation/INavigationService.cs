// Stand-in for Prism's INavigationService (Prism.Forms): only the members PelmeRex calls.
using System;
using System.Threading.Tasks;

namespace Prism.Navigation
{
    /// <summary>
    /// Navigates relative to the page it belongs to. The results report success; failures are
    /// written to the error output instead of being thrown, so callers need not catch.
    /// </summary>
    public interface INavigationService
    {
        /// <summary>
        /// "A/B?x=1" builds A, then B, from their registered names. A name registered as a
        /// NavigationPage takes the next segment as its root. A leading "/" or a scheme resets
        /// Application.MainPage; otherwise pages are pushed onto the caller's NavigationPage, or
        /// modally when useModalNavigation is true or there is none.
        /// </summary>
        Task<bool> NavigateAsync(string name, NavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true);

        /// <summary>
        /// As NavigateAsync(string), on the Uri's OriginalString.
        /// </summary>
        Task<bool> NavigateAsync(Uri uri, NavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true);

        /// <summary>
        /// Pops the caller's NavigationPage, or the modal page it sits in (always the modal one
        /// when useModalNavigation is true and there is one). False when there is nothing to pop.
        /// </summary>
        Task<bool> GoBackAsync(NavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true);
    }
}
