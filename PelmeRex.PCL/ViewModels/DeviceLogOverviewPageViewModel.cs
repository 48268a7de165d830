/*
 * Lists a device's log entries page by page. OnNavigatingTo reads the device id from the "id"
 * parameter and fetches page 1 into a fresh ItemSource under a progress dialog. LoadMore then
 * appends each following page to that same collection. PageIndex records the page last fetched, so
 * LoadMore depends on OnNavigatingTo having set both the id and ItemSource first.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using PelmeRex.Models.Models;
using PelmeRex.PCL.BaseClasses;
using PelmeRex.PCL.DependencyServices;
using Prism.Navigation;
using Xamarin.Forms;

namespace PelmeRex.PCL.ViewModels
{
    public class DeviceLogOverviewPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Device id kept from navigation so that LoadMore can request further pages.
        /// </summary>
        private string _id;
        private IDialog _dialog;
        public DeviceLogOverviewPageViewModel(INavigationService navigationService, IDialog dialog) : base(navigationService)
        {
            _dialog = dialog;
            Title = "Log overzicht";
        }

        private ObservableCollection<DeviceLogModel> _itemSource;

        public ObservableCollection<DeviceLogModel> ItemSource
        {
            get { return _itemSource; }
            set
            {
                if (Equals(_itemSource, value)) return;
                _itemSource = value;
                OnPropertyChanged(nameof(ItemSource));
            }
        }
        private bool _isLoading;
        public bool IsLoading
        {
            get { return _isLoading; }
            set
            {
                if (_isLoading == value) return;
                _isLoading = value;
                OnPropertyChanged(nameof(IsLoading));
            }
        }
        /// <summary>
        /// Starts at 1, the page loaded on navigation, and afterwards names the last page requested
        /// without failure.
        /// </summary>
        private int _pageIndex = 1;
        public int PageIndex
        {
            get { return _pageIndex; }
            set
            {
                if (_pageIndex == value) return;
                _pageIndex = value;
                OnPropertyChanged(nameof(PageIndex));
            }
        }

        /// <summary>
        /// The progress dialog stays up until page 1 has arrived or failed.
        /// </summary>
        public override async void OnNavigatingTo(NavigationParameters parameters)
        {
            base.OnNavigatingTo(parameters);
            _id = parameters["id"].ToString();
            _dialog.ShowProgressDialog("Bezig met ophalen logs...", null);
            // A failed fetch (null) starts an empty list.
            var logs = new ObservableCollection<DeviceLogModel>(await AppServices.GetDeviceLogs(_id, PageIndex) ?? new List<DeviceLogModel>());
            ItemSource = logs;
            _dialog.HideProgressDialog();
        }

        /// <summary>
        /// Example: with page 1 shown, a LoadMore asks for page 2. If that fails, PageIndex returns
        /// to 1 and the list is unchanged; if it succeeds, its entries are added after the existing
        /// ones.
        /// </summary>
        public ICommand LoadMore
        {
            get
            {
                return new Command(async () =>
                {
                    _dialog.ShowProgressDialog("Bezig met ophalen logs...", null);
                    // Incremented before the call and rolled back when the fetch fails (null), so
                    // that page is asked for again next time; an empty page still moves on.
                    PageIndex++;
                    var logs = await AppServices.GetDeviceLogs(_id, PageIndex);
                    if (logs == null)
                    {
                        PageIndex--;
                    }
                    // A failed fetch adds nothing but still hides the dialog.
                    foreach (var deviceLogModel in logs ?? new List<DeviceLogModel>())
                    {
                        ItemSource.Add(deviceLogModel);
                    }
                    _dialog.HideProgressDialog();
                });
            }
        }
    }
}
