/*
 * Abstract view model base that holds the navigation service and raises change notifications for
 * the title and busy flag that ContentPageBase binds to. It supplies empty virtual Prism
 * navigation hooks and page lifecycle hooks, so subclasses override only the ones they need.
 */
using System;
using Prism.Mvvm;
using Prism.Navigation;

namespace PelmeRex.PCL.BaseClasses
{
    public abstract class ViewModelBase : BindableBase, INavigationAware, IPageNavigationAware
    {
        private string _title;
        private bool _isBusy;

        /// <summary>
        /// Subclasses use this field to navigate.
        /// </summary>
        protected readonly INavigationService NavigationService;

        public string Title
        {
            get { return _title; }
            set
            {
                // The comparison is ordinal, so titles that differ only in case count as changed
                // and raise a notification, while an equal value raises none.
                if (string.Equals(_title, value, StringComparison.Ordinal))
                {
                    return;
                }
                _title = value;
                OnPropertyChanged(nameof(Title));
            }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                if (_isBusy == value)
                {
                    return;
                }
                _isBusy = value;
                OnPropertyChanged(nameof(IsBusy));
            }
        }

        protected ViewModelBase(INavigationService navigationService)
        {
            // The service is stored as given, without a null check.
            NavigationService = navigationService;
        }

        public virtual void OnNavigatedFrom(NavigationParameters parameters)
        {
        }

        public virtual void OnNavigatedTo(NavigationParameters parameters)
        {
        }

        public virtual void OnNavigatingTo(NavigationParameters parameters)
        {
        }

        public virtual void OnAppearing()
        {
        }

        public virtual void OnDisappearing()
        {
        }
    }
}
