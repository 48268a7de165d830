// Stand-in for Prism's Unity container extension (Prism.Unity.Forms): internal, IContainerRegistry over a Unity container.
using System;
using System.Collections.Generic;
using Prism.Ioc;
using Prism.Navigation;
using Unity;
using Unity.Lifetime;
using Unity.Resolution;
using Xamarin.Forms;

namespace Prism.Unity
{
    internal sealed class UnityContainerRegistry : ContainerBridge, IContainerRegistry
    {
        private readonly IUnityContainer _container;
        private readonly Dictionary<string, Type> _pages = new Dictionary<string, Type>();

        internal UnityContainerRegistry(IUnityContainer container)
        {
            _container = container;
        }

        public IContainerRegistry RegisterForNavigation<TView>() where TView : Page
        {
            return RegisterForNavigation<TView>(typeof(TView).Name);
        }

        public IContainerRegistry RegisterForNavigation<TView>(string name) where TView : Page
        {
            // Only the name-to-type map is kept here; Prism also registers the page in the
            // container, which this stub leaves to Unity building unregistered concrete types when
            // resolved.
            _pages[name] = typeof(TView);
            return this;
        }

        public IContainerRegistry Register<TFrom, TTo>() where TTo : TFrom
        {
            _container.RegisterType<TFrom, TTo>();
            return this;
        }

        public IContainerRegistry RegisterSingleton<TFrom, TTo>() where TTo : TFrom
        {
            _container.RegisterType<TFrom, TTo>(new ContainerControlledLifetimeManager());
            return this;
        }

        internal override Type GetPageType(string name)
        {
            return _pages.TryGetValue(name, out var type) ? type : null;
        }

        /// <summary>
        /// Unregistered concrete types (pages, view models) are built by Unity as they are; the
        /// overrides reach every INavigationService and Page parameter of this one resolve.
        /// </summary>
        internal override object Resolve(Type type, INavigationService navigationService, Page root)
        {
            var overrides = new List<ResolverOverride>();
            if (navigationService != null)
            {
                overrides.Add(new DependencyOverride(typeof(INavigationService), navigationService));
            }
            if (root != null)
            {
                overrides.Add(new DependencyOverride(typeof(Page), root));
            }
            return _container.Resolve(type, overrides.ToArray());
        }
    }
}
