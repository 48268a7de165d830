using System;
using System.Windows.Input;
using PelmeRex.PCL.BaseClasses;
using Prism.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;

namespace PelmeRex.PCL.ViewModels
{
    /// <summary>
    /// Map type picker: marks the type handed in as "maptype" and saves the chosen one in
    /// AppSettings, which the settings page and the maps read when they appear again.
    /// </summary>
    public class MapTypeSelectorPageViewModel : ViewModelBase
    {
        private MapType _mapType;

        public MapTypeSelectorPageViewModel(INavigationService navigationService) : base(navigationService)
        {
            Title = "Kaartweergave";
        }

        public bool IsStreetSelected => _mapType == MapType.Street;

        public bool IsSatelliteSelected => _mapType == MapType.Satellite;

        public bool IsHybrideSelected => _mapType == MapType.Hybrid;

        public bool IsTerrainSelected => _mapType == MapType.Terrain;

        public override void OnNavigatingTo(NavigationParameters parameters)
        {
            base.OnNavigatingTo(parameters);
            if (parameters.ContainsKey("maptype"))
            {
                SelectMapType((MapType)parameters["maptype"]);
            }
        }

        /// <summary>
        /// The parameter is the MapType member's name; the page stays open with the new mark.
        /// </summary>
        public ICommand ItemSelectedCommand => new Command<string>(name =>
        {
            SelectMapType((MapType)Enum.Parse(typeof(MapType), name));
            AppSettings.Instance.MapType = _mapType;
        });

        private void SelectMapType(MapType mapType)
        {
            if (_mapType == mapType)
            {
                return;
            }
            _mapType = mapType;
            OnPropertyChanged(nameof(IsStreetSelected));
            OnPropertyChanged(nameof(IsSatelliteSelected));
            OnPropertyChanged(nameof(IsHybrideSelected));
            OnPropertyChanged(nameof(IsTerrainSelected));
        }
    }
}
