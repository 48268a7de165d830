using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using PelmeRex.Models.Models;
using PelmeRex.PCL.BaseClasses;
using PelmeRex.PCL.DependencyServices;
using Prism.Navigation;
using Xamarin.Forms;

namespace PelmeRex.PCL.ViewModels
{
    /// <summary>
    /// The geofences of one tracker; the list is reloaded each time the page appears, so a fence
    /// saved on the map and details pages shows up on return.
    /// </summary>
    public class GeofencesListPageViewModel : ViewModelBase
    {
        private readonly IDialog _dialog;
        private string _deviceId;
        private ObservableCollection<GeofenceModel> _items = new ObservableCollection<GeofenceModel>();

        public GeofencesListPageViewModel(INavigationService navigationService, IDialog dialog) : base(navigationService)
        {
            Title = "Geofences";
            _dialog = dialog;
        }

        public ObservableCollection<GeofenceModel> Items
        {
            get => _items;
            set
            {
                if (Equals(_items, value))
                {
                    return;
                }
                _items = value;
                OnPropertyChanged(nameof(Items));
            }
        }

        public ICommand AddGeofenceCommand => new Command(async () =>
        {
            await OpenGeofenceMap(new NavigationParameters { { "id", _deviceId } });
        });

        public ICommand RowClickCommand => new Command<GeofenceModel>(async geofence =>
        {
            await OpenGeofenceMap(new NavigationParameters { { "geofence", geofence }, { "id", _deviceId } });
        });

        /// <summary>
        /// The parameter is the row item, handed over by GeofenceViewCell's context menu.
        /// </summary>
        public ICommand DeleteCommand => new Command<GeofenceModel>(async geofence =>
        {
            await AppServices.DeleteGeofence(geofence.Id);
            Items.Remove(geofence);
        });

        public override void OnNavigatingTo(NavigationParameters parameters)
        {
            base.OnNavigatingTo(parameters);
            // "id" is the device id; it is absent when coming back from the map page.
            if (parameters.ContainsKey("id"))
            {
                _deviceId = parameters["id"].ToString();
            }
        }

        public override async void OnAppearing()
        {
            base.OnAppearing();
            _dialog.ShowProgressDialog("Bezig met laden...", null);
            var response = await AppServices.GetGeofences(_deviceId);
            // A failed call keeps the rows already shown.
            if (response?.Geofences != null)
            {
                Items = new ObservableCollection<GeofenceModel>(response.Geofences);
            }
            _dialog.HideProgressDialog();
        }

        /// <summary>
        /// Opens the map the same way DeviceMapPage does: pushed on Android, modal in its own
        /// navigation page elsewhere.
        /// </summary>
        private async Task OpenGeofenceMap(NavigationParameters parameters)
        {
            if (Device.RuntimePlatform == Device.Android)
            {
                await NavigationService.NavigateAsync("GeofenceMapPage", parameters);
                return;
            }
            await NavigationService.NavigateAsync("NavigationPage/GeofenceMapPage", parameters, true);
        }
    }
}
