// Stand-in for Prism's IContainerRegistry (Prism.Core): only the members PelmeRex calls.
using Xamarin.Forms;

namespace Prism.Ioc
{
    public interface IContainerRegistry
    {
        /// <summary>
        /// Registers a page for navigation under its class name.
        /// </summary>
        IContainerRegistry RegisterForNavigation<TView>() where TView : Page;

        /// <summary>
        /// Registers a page for navigation under the given URI segment name.
        /// </summary>
        IContainerRegistry RegisterForNavigation<TView>(string name) where TView : Page;

        /// <summary>
        /// A new TTo is built for every resolve of TFrom.
        /// </summary>
        IContainerRegistry Register<TFrom, TTo>() where TTo : TFrom;

        /// <summary>
        /// One TTo is built on the first resolve of TFrom and shared afterwards.
        /// </summary>
        IContainerRegistry RegisterSingleton<TFrom, TTo>() where TTo : TFrom;
    }
}
