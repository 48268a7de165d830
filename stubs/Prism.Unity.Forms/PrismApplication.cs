// Stand-in for Prism's PrismApplication (Prism.Unity.Forms): only the members PelmeRex calls.
using Prism.Ioc;
using Prism.Navigation;
using Unity;
using Xamarin.Forms;

namespace Prism.Unity
{
    /// <summary>
    /// The constructor does the whole start: Unity container, the platform initializer's
    /// RegisterTypes, the app's RegisterTypes, then OnInitialized. OnInitialized therefore runs
    /// before the derived constructor's body, so it must load the app's XAML (resources) itself
    /// before it navigates. Xamarin.Forms must be initialised before the app is constructed.
    /// </summary>
    public abstract class PrismApplication : Application
    {
        protected PrismApplication(IPlatformInitializer initializer)
        {
            var registry = new UnityContainerRegistry(new UnityContainer());
            ContainerBridge.Current = registry;
            NavigationHooks.Attach(this);
            NavigationService = new PageNavigationService(null);
            initializer?.RegisterTypes(registry);
            RegisterTypes(registry);
            OnInitialized();
        }

        /// <summary>
        /// The app's own navigation service: every NavigateAsync on it replaces MainPage.
        /// </summary>
        protected INavigationService NavigationService { get; }

        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);

        protected abstract void OnInitialized();
    }
}
