/*
 * Keeps the full device list in _allDevices and shows a filtered copy in Devices. Load fetches the
 * devices, applies the name setting, publishes id and name pairs to App.Devices and then calls
 * Search, which rebuilds Devices from _allDevices and SearchText. Selecting a device opens
 * DeviceMapPage and passes it as "device".
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using PelmeRex.PCL.BaseClasses;
using PelmeRex.PCL.Models;
using Prism.Navigation;
using Xamarin.Forms;

namespace PelmeRex.PCL.ViewModels
{
    /// <summary>
    /// The first tab: the account's devices, loaded each time the tab shows so a changed
    /// ShowCustomDeviceNames applies. Without it a device shows its device name, not its own label.
    /// </summary>
    public class DevicesListPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Starts empty, so a Search before the first load shows an empty list.
        /// </summary>
        private List<DeviceViewModel> _allDevices = new List<DeviceViewModel>();
        private ObservableCollection<DeviceViewModel> _devices;
        private string _searchText;
        private bool _isLoading;

        public DevicesListPageViewModel(INavigationService navigationService) : base(navigationService)
        {
            Title = "Apparaten";
        }

        public ObservableCollection<DeviceViewModel> Devices
        {
            get => _devices;
            set
            {
                if (Equals(_devices, value))
                {
                    return;
                }
                _devices = value;
                OnPropertyChanged(nameof(Devices));
            }
        }

        public string SearchText
        {
            get => _searchText;
            set
            {
                if (string.Equals(_searchText, value))
                {
                    return;
                }
                _searchText = value;
                OnPropertyChanged(nameof(SearchText));
            }
        }

        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                if (_isLoading == value)
                {
                    return;
                }
                _isLoading = value;
                OnPropertyChanged(nameof(IsLoading));
            }
        }

        public override async void OnAppearing()
        {
            base.OnAppearing();
            await Load();
        }

        /// <summary>
        /// A new Command is created each time one of these properties is read.
        /// </summary>
        public ICommand SearchCommand => new Command(Search);

        public ICommand RefreshData => new Command(async () => await Load());

        public ICommand DeviceSelectedCommand => new Command<DeviceViewModel>(async device =>
        {
            await NavigationService.NavigateAsync("DeviceMapPage", new NavigationParameters { { "device", device } });
        });

        private async Task Load()
        {
            IsLoading = true;
            // A null result counts as no devices, so the steps below never meet a null list.
            _allDevices = await AppServices.GetDevices() ?? new List<DeviceViewModel>();
            if (!AppSettings.Instance.ShowCustomDeviceNames)
            {
                // This changes Label on the loaded objects themselves, so every later read sees
                // the device name, including the object handed to DeviceMapPage.
                _allDevices.ForEach(device => device.Label = device.DeviceName);
            }
            // Read by the ticket pages as (device id, name).
            App.Devices = _allDevices.Select(device => new KeyValuePair<string, string>(device.Id, device.Label ?? device.DeviceName)).ToList();
            // Reapplies the current search text, so a typed filter stays in force across a
            // refresh.
            Search();
            IsLoading = false;
        }

        private void Search()
        {
            // An empty or null SearchText shows all devices; otherwise "lab" matches a label "Lab
            // 2" in any case, and a device with neither a label nor a name matches nothing.
            Devices = new ObservableCollection<DeviceViewModel>(string.IsNullOrEmpty(SearchText) ? _allDevices
                : _allDevices.Where(device => (device.Label ?? device.DeviceName ?? string.Empty).IndexOf(SearchText, StringComparison.OrdinalIgnoreCase) >= 0));
        }
    }
}
