// Stand-in for Prism's INavigationAware (Prism.Forms): only the members PelmeRex calls.
namespace Prism.Navigation
{
    /// <summary>
    /// Navigation callbacks on a page's view model. Forward: OnNavigatingTo (new page, before it is
    /// shown), then OnNavigatedFrom (old page), then OnNavigatedTo (new page), all with one
    /// parameters object. Back: the same order with the page revealed as the new one.
    /// </summary>
    public interface INavigationAware
    {
        void OnNavigatedFrom(NavigationParameters parameters);

        void OnNavigatedTo(NavigationParameters parameters);

        void OnNavigatingTo(NavigationParameters parameters);
    }
}
