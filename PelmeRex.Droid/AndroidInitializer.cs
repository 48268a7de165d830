using PelmeRex.PCL.DependencyServices;
using PelmeRex.PCL.Services;
using Prism;
using Prism.Ioc;

namespace PelmeRex.Droid
{
    /// <summary>
    /// Registers the Android services that the view models take by constructor injection.
    /// </summary>
    public class AndroidInitializer : IPlatformInitializer
    {
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.Register<IDialog, Services.Dialog>();
            containerRegistry.Register<IDevice, Services.DeviceImpl>();
            // Transient, so every PincodePage starts with empty PIN buffers.
            containerRegistry.Register<ISecureString, Services.SecureStringImpl>();
            // One key store in memory (Save writes the whole file) and one beacon service binding.
            containerRegistry.RegisterSingleton<ISecureStorage, Services.SecureStorage>();
            containerRegistry.RegisterSingleton<IBeaconManager, Services.iBeaconManager>();
        }
    }
}
