// Stand-in for Prism's IPlatformInitializer (Prism.Forms): only the members PelmeRex calls.
using Prism.Ioc;

namespace Prism
{
    /// <summary>
    /// Lets the platform head register its services before the app registers its own types.
    /// </summary>
    public interface IPlatformInitializer
    {
        void RegisterTypes(IContainerRegistry containerRegistry);
    }
}
