/*
 * Starts ranging on arrival and stops it on leaving. In between, each beacon notification copies
 * the beacon's RSSI and Accuracy into RSSI and Distance, which the page binds to.
 */
using System.Windows.Input;
using PelmeRex.PCL.BaseClasses;
using PelmeRex.PCL.Models;
using PelmeRex.PCL.Services;
using Prism.Navigation;
using Xamarin.Forms;

namespace PelmeRex.PCL.ViewModels
{
    /// <summary>
    /// Ranges the beacon of the device passed as "beaconInfo" while the page is open and shows its
    /// signal; leaving the page (Sluiten or the back button) stops the ranging.
    /// </summary>
    public class LocateDevicePageViewModel : ViewModelBase
    {
        /// <summary>
        /// Set once by the constructor; OnNavigatedTo and OnNavigatedFrom add and remove the
        /// handler on it for each visit.
        /// </summary>
        private readonly IBeaconManager _beaconManager;

        private int _rssi;
        public int RSSI
        {
            get { return _rssi; }
            set
            {
                if (_rssi == value) return;
                _rssi = value;
                OnPropertyChanged(nameof(RSSI));
            }
        }

        private double _distance;
        public double Distance
        {
            get { return _distance; }
            set
            {
                // Any change to the double, however small, raises a notification.
                if (_distance == value) return;
                _distance = value;
                OnPropertyChanged(nameof(Distance));
            }
        }

        public LocateDevicePageViewModel(INavigationService navigationService, IBeaconManager beaconManager) : base(navigationService)
        {
            _beaconManager = beaconManager;
        }

        public ICommand CloseCommand => new Command(async () => await NavigationService.GoBackAsync(null, true, true));

        public override async void OnNavigatedTo(NavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            if (!_beaconManager.BluethootEnabled)
            {
                await Application.Current.MainPage.DisplayAlert("Bluetooth staat uit", "Zet Bluetooth aan om het apparaat uit te peilen.", "Ok");
                // With Bluetooth off nothing is subscribed or started, and RSSI and Distance keep
                // their last values, which are 0 on a first visit.
                return;
            }
            var beaconInfo = (BeaconInfo) parameters["beaconInfo"];
            // The handler is attached before Start so that no early result goes unseen.
            _beaconManager.OnBeaconChanged += OnBeaconChanged;
            _beaconManager.Start(beaconInfo.Id, beaconInfo.Major, beaconInfo.Minor);
        }

        public override void OnNavigatedFrom(NavigationParameters parameters)
        {
            base.OnNavigatedFrom(parameters);
            // Removing the handler drops the manager's reference to this view model.
            _beaconManager.OnBeaconChanged -= OnBeaconChanged;
            _beaconManager.Stop();
        }

        private void OnBeaconChanged(object sender, BeaconNotification e)
        {
            RSSI = e.Beacon.RSSI;
            Distance = e.Beacon.Accuracy;
        }
    }
}
