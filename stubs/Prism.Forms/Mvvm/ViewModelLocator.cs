// Stand-in for Prism's ViewModelLocator (Prism.Forms): only the members PelmeRex calls.
using Prism.Ioc;
using Prism.Navigation;
using Xamarin.Forms;

namespace Prism.Mvvm
{
    public static class ViewModelLocator
    {
        /// <summary>
        /// Set to true on a page (in XAML, so while InitializeComponent runs): Views.XPage gets a
        /// ViewModels.XPageViewModel from the same assembly as its BindingContext, built through
        /// the container with an INavigationService bound to that page. Without such a type
        /// nothing happens.
        /// </summary>
        public static readonly BindableProperty AutowireViewModelProperty =
            BindableProperty.CreateAttached("AutowireViewModel", typeof(bool), typeof(ViewModelLocator), false,
                propertyChanged: OnAutowireViewModelChanged);

        public static bool GetAutowireViewModel(BindableObject bindable)
        {
            return (bool)bindable.GetValue(AutowireViewModelProperty);
        }

        public static void SetAutowireViewModel(BindableObject bindable, bool value)
        {
            bindable.SetValue(AutowireViewModelProperty, value);
        }

        private static void OnAutowireViewModelChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (!(bool)newValue || !(bindable is Element element))
            {
                return;
            }
            var viewType = element.GetType();
            var viewModelName = viewType.FullName.Replace(".Views.", ".ViewModels.") + "ViewModel";
            var viewModelType = viewType.Assembly.GetType(viewModelName);
            var container = ContainerBridge.Current;
            if (viewModelType == null || container == null)
            {
                return;
            }
            element.BindingContext = container.Resolve(viewModelType, new PageNavigationService(element), null);
        }
    }
}
