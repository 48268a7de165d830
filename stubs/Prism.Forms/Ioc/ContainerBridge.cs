// Stand-in for Prism's container plumbing (Prism.Forms): internal, the container a PrismApplication installs.
using System;
using Prism.Navigation;
using Xamarin.Forms;

namespace Prism.Ioc
{
    /// <summary>
    /// What navigation and the view model locator need from the container. PrismApplication
    /// (Prism.Unity.Forms) sets Current before anything is registered.
    /// </summary>
    internal abstract class ContainerBridge
    {
        internal static ContainerBridge Current { get; set; }

        /// <summary>
        /// The page type registered for navigation under this name, or null.
        /// </summary>
        internal abstract Type GetPageType(string name);

        /// <summary>
        /// Builds the type with constructor injection. A non-null navigationService is injected
        /// for INavigationService parameters, a non-null root for Page parameters.
        /// </summary>
        internal abstract object Resolve(Type type, INavigationService navigationService, Page root);
    }
}
