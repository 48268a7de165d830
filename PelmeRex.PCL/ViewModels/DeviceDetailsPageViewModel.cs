/*
 * Shows a device's detail rows and the actions reachable from them. OnNavigatingTo stores the
 * device passed as "device" and opens a progress dialog. OnAppearing then runs the first LoadData
 * and closes that dialog. LoadData takes the server rows, makes the phone number row send an SMS,
 * and splices in an article 9 switch plus rows that open the log, geofence and route pages, all
 * keyed by the stored device's Id. OptionsCommand offers device actions through an action sheet
 * and hands reset and location requests to DeviceCommand, which asks for confirmation before
 * sending them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using PelmeRex.Models.Models;
using PelmeRex.Models.Response;
using PelmeRex.PCL.BaseClasses;
using PelmeRex.PCL.DependencyServices;
using PelmeRex.PCL.Models;
using Plugin.Messaging;
using Prism.Navigation;
using Xamarin.Forms;

namespace PelmeRex.PCL.ViewModels
{
    public class DeviceDetailsPageViewModel : ViewModelBase
    {
        /// <summary>
        /// LoadData replaces this as a whole collection, so bindings see one ItemSource change per
        /// load rather than one per row.
        /// </summary>
        private ObservableCollection<DeviceDetailModel> _itemSource;

        public ObservableCollection<DeviceDetailModel> ItemSource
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
        /// <summary>
        /// True only while a refresh started through RefreshData is running; the first load leaves
        /// it false and relies on the progress dialog instead.
        /// </summary>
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
        /// Taken from the navigation parameters. Every server call and navigation here reads its
        /// Id, so it must be set before OnAppearing loads data.
        /// </summary>
        private DeviceViewModel _device;
        private readonly IDialog _dialog;

        public DeviceDetailsPageViewModel(INavigationService navigationService, IDialog dialog) : base(navigationService)
        {
            Title = "Details";
            _dialog = dialog;
        }

        /// <summary>
        /// The progress dialog opened in OnNavigatingTo is hidden once the first load finishes,
        /// including when LoadData returns early after a failed call.
        /// </summary>
        public override async void OnAppearing()
        {
            base.OnAppearing();
            await LoadData(true);
            _dialog.HideProgressDialog();
        }

        public override void OnNavigatingTo(NavigationParameters parameters)
        {
            base.OnNavigatingTo(parameters);
            _dialog.ShowProgressDialog("Bezig met laden...", null);
            if (parameters.ContainsKey("device"))
            {
                _device = (DeviceViewModel) parameters["device"];
            }
        }

        /// <summary>
        /// init is true for the first load from OnAppearing and false for a refresh, so only a
        /// refresh raises IsLoading. On any failed call the method returns without touching
        /// ItemSource, so the previous rows stay shown.
        /// </summary>
        private async Task LoadData(bool init)
        {
            IsLoading = !init;
            var items = await AppServices.GetDeviceDetails(_device.Id);
            // A failed call (null) keeps the rows already shown.
            if (items == null)
            {
                IsLoading = false;
                return;
            }
            // The phone row is found by its key, compared case-insensitively; if no row matches,
            // no SMS action is attached.
            var phoneNumberCell = items.FirstOrDefault(x => x.Key.Equals("telefoonnummer", StringComparison.CurrentCultureIgnoreCase));
            if (phoneNumberCell != null)
            {
                phoneNumberCell.OnTapAction = new Command(() =>
                {
                    // Checked at tap time, so on a device that cannot send SMS the tap does
                    // nothing.
                    if (CrossMessaging.Current.SmsMessenger.CanSendSms)
                    {
                        CrossMessaging.Current.SmsMessenger.SendSms(phoneNumberCell.Value, null);
                    }
                });
            }

            // Both calls must succeed before any rows are shown. A null from either leaves
            // ItemSource as it was, and the phone action just attached goes with the discarded
            // list.
            var article9Data = await AppServices.GetArticle9Data(_device.Id);
            var geofenceData = await AppServices.GetGeofences(_device.Id);
            if (article9Data == null || geofenceData == null)
            {
                IsLoading = false;
                return;
            }
            // The switch row appears only when the feature is enabled for the device, and
            // IsActivated sets its starting state.
            if (article9Data.IsEnabled)
            {
                var row = new DeviceDetailModel
                {
                    Article9Enabled = article9Data.IsActivated,
                    Key = "Artikel 9 modus",
                    Article9Changed = async (article9Value) =>
                    {
                        // The result is returned to whoever invokes Article9Changed; on failure an
                        // alert also shows the server's error message.
                        var result = await AppServices.UpdateArticle9(_device.Id,article9Value);
                        if (!result.Success)
                        {
                            await Application.Current.MainPage.DisplayAlert("Mislukt", result.ErrorMessage, "Ok");
                        }
                        return result;
                    }
                };
                // Index 2 places the switch right after the first two server rows.
                items.Insert(2, row);
            }
            // Insert needs the server list to hold at least two rows; a shorter list makes Insert
            // throw.
            items.Insert(article9Data.IsEnabled ? 3 : 2, new DeviceDetailModel
            {
                Key = "Log overzicht",
                Color = "#888888",
                OnTapAction = new Command(async () =>
                {
                    await NavigationService.NavigateAsync($"DeviceLogOverviewPage?id={_device.Id}");
                })
            });
            // Each added row moves one place further down when the article 9 row is present.
            // Example: server rows A, B, C with article 9 enabled become A, B, Article 9, Log,
            // Geofences, Route, C; without it they become A, B, Log, Geofences, Route, C. The
            // geofence row's key carries the count, such as "Geofences (3)" for three geofences.
            items.Insert(article9Data.IsEnabled ? 4 : 3, new DeviceDetailModel
            {
                Key = $"Geofences ({geofenceData.Geofences.Count})",
                Color = "#888888",
                OnTapAction = new Command(async () =>
                {
                    await NavigationService.NavigateAsync($"GeofencesListPage?id={_device.Id}");
                })
            });
            items.Insert(article9Data.IsEnabled ? 5 : 4, new DeviceDetailModel
            {
                Key = "Route overzicht",
                Color = "#888888",
                OnTapAction = new Command(async () =>
                {
                    await NavigationService.NavigateAsync($"DeviceDayOverviewPage?id={_device.Id}");
                })
            });
            // The spliced list is copied into a new collection, which replaces the displayed rows
            // in one assignment.
            ItemSource = new ObservableCollection<DeviceDetailModel>(items);
            IsLoading = false;
        }

        /// <summary>
        /// A new Command is built on every get. Refreshing passes init false, so IsLoading stays
        /// raised until the load ends.
        /// </summary>
        public ICommand RefreshData
        {
            get
            {
                return new Command(async () =>
                {
                    await LoadData(false);
                });
            }
        }

        /// <summary>
        /// Runs the tapped row's own action; rows whose OnTapAction is null do nothing.
        /// </summary>
        public ICommand ItemTapped
        {
            get
            {
                return new Command<DeviceDetailModel>(model =>
                {
                    model.OnTapAction?.Execute(null);
                });
            }
        }

        public ICommand OptionsCommand
        {
            get
            {
                return new Command(async () =>
                {
                    var options = new List<string>
                    {
                        "Apparaat herstarten",
                        "Locatie opvragen"
                    };
                    // The locate option is offered only when the device has beacon info, which is
                    // then passed on to LocateDevicePage.
                    if (_device.BeaconInfo != null)
                    {
                        options.Add("Uitpeilen");
                    }
                    var command = await Application.Current.MainPage.DisplayActionSheet(null, "Annuleren", null, options.ToArray());
                    // The chosen text is matched against the same strings that were offered.
                    // Cancelling returns text that matches no case, so nothing happens.
                    switch (command)
                    {
                        case "Apparaat herstarten":
                            DeviceCommand.Execute("reset");
                            break;
                        case "Locatie opvragen":
                            DeviceCommand.Execute("location");
                            break;
                        case "Uitpeilen":
                            var navigationParams = new NavigationParameters
                            {
                                {"beaconInfo", _device.BeaconInfo}
                            };
                            await NavigationService.NavigateAsync("LocateDevicePage", navigationParams, true, true);
                            break;
                    }
                });
            }
        }

        public ICommand DeviceCommand
        {
            get
            {
                return new Command<string>(async command =>
                {
                    // Stays false for any command other than reset or location, so such commands
                    // are never sent.
                    var confirmed = false;
                    switch (command)
                    {
                        case "reset":
                            confirmed = await Application.Current.MainPage.DisplayAlert("Bevestiging", "Weet u zeker dat u het baken wilt resetten. Let op! Hier zijn wel extra kosten aan verbonden.", "Ja", "Nee");
                            break;
                        case "location":
                            confirmed = await Application.Current.MainPage.DisplayAlert("Bevestiging", "Weet u zeker dat u de locatie van het baken wilt bevragen. Let op! Hier zijn wel extra kosten aan verbonden.", "Ja", "Nee");
                            break;
                    }

                    if (confirmed)
                    {
                        // confirmed is reused for the send result. The success alert therefore
                        // appears only when the user agreed and SendCommand returned true, and a
                        // failed send shows nothing.
                        confirmed = await AppServices.SendCommand(_device.Id, command);
                    }
                    if (confirmed)
                    {
                        // Any sent command other than reset, which here can only be location, gets
                        // the location message.
                        await Application.Current.MainPage.DisplayAlert("Verzonden", command == "reset" ? "Reset is verzonden" : "Locatie wordt opgevraagd", "Ok");
                    }
                });
            }
        }
    }
}
