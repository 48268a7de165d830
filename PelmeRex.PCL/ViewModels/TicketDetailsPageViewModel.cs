/*
 * Backs a ticket's details page. It shows an existing ticket loaded by id, or a blank new one, and
 * saves it by insert or update. Device, subject and state are picked on the shared ItemSelectPage.
 * Each select command hands that page a "name" equal to a key that OnNavigatingTo looks for on the
 * way back, and OnNavigatingTo copies that value into TicketModel. Subjects and states are fixed
 * three-entry lists with values 1 to 3, and subject 3 turns on device selection. TicketModel is
 * set only in OnNavigatingTo, so every command expects a navigation to have happened first.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using PelmeRex.Models.Models;
using PelmeRex.PCL.BaseClasses;
using PelmeRex.PCL.DependencyServices;
using PelmeRex.PCL.Enums;
using PelmeRex.PCL.Helpers;
using PelmeRex.PCL.Models;
using Prism.Navigation;
using Xamarin.Forms;

namespace PelmeRex.PCL.ViewModels
{
    public class TicketDetailsPageViewModel:ViewModelBase
    {
        /// <summary>
        /// Built once in the constructor from App.Devices: each pair's Key becomes Id and its Value
        /// becomes Name, and lookups by Id turn a picked id back into a display name.
        /// </summary>
        private readonly DeviceModel[] _devices;
        /// <summary>
        /// Values are boxed ints and are compared through an (int) cast. SelectSubject rewrites the
        /// IsSelected flags before each pick, because the same list objects are passed to the
        /// picker.
        /// </summary>
        private readonly List<SelectableItem> _subjects;

        private readonly IDialog _dialog;
        /// <summary>
        /// Same shape and reuse as _subjects; SelectState rewrites these IsSelected flags before
        /// passing the list on.
        /// </summary>
        private readonly List<SelectableItem> _states;

        #region Properties
        private TicketListModel _ticketModel;
        private bool _showDeviceSelection;

        /// <summary>
        /// The setter raises a change only when the whole object is replaced. Later picks change
        /// its properties in place and bypass this setter.
        /// </summary>
        public TicketListModel TicketModel
        {
            get => _ticketModel;
            set
            {
                if (Equals(_ticketModel, value))
                {
                    return; }
                _ticketModel = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Kept equal to "subject id is 3" both after loading and after a subject pick.
        /// </summary>
        public bool ShowDeviceSelection
        {
            get => _showDeviceSelection;
            set
            {
                if (_showDeviceSelection == value)
                {
                    return;
                }

                _showDeviceSelection = value;
                OnPropertyChanged();
            }
        }
        #endregion

        public TicketDetailsPageViewModel(INavigationService navigationService, IDialog dialog) : base(navigationService)
        {
            _dialog = dialog;
            _subjects = new List<SelectableItem>
            {
                new SelectableItem
                {
                    Text = "Algemeen",
                    Value = 1,
                    IsSelected = true
                },
                new SelectableItem
                {
                    Text = "Account",
                    Value = 2
                },
                new SelectableItem
                {
                    Text = "Apparaat",
                    Value = 3
                },
            };
            _states = new List<SelectableItem>
            {
                new SelectableItem
                {
                    Text = "Open",
                    Value = 1,
                    IsSelected = true
                },
                new SelectableItem
                {
                    Text = "Wachtend",
                    Value = 2
                },
                new SelectableItem
                {
                    Text = "Gesloten",
                    Value = 3
                },
            };

            _devices = App.Devices.Select(x => new DeviceModel
            {
                Id = x.Key,
                Name = x.Value
            }).ToArray();
        }

        /// <summary>
        /// This is async void, so callers cannot await it or observe its exceptions. It runs on
        /// first arrival and again on each return from a picker page.
        /// </summary>
        public override async void OnNavigatingTo(NavigationParameters parameters)
        {
            base.OnNavigatingTo(parameters);
            // The nullable cast lets a null "id" fall through to the new-ticket branch instead of
            // failing the unboxing.
            var id = (int?)parameters["id"];
            var navigationMode = (NavigationMode)parameters["__NavigationMode"];
            if (id.HasValue)
            {
                _dialog.ShowProgressDialog("Bezig met laden...");
                var ticket = await AppServices.GetTicket(id.Value);
                // A failed load (null) has no ticket to show: back to the list.
                if (ticket == null)
                {
                    _dialog.HideProgressDialog();
                    await NavigationService.GoBackAsync();
                    return;
                }

                // Both First lookups throw when ticket.Type or ticket.State matches none of the
                // values 1 to 3.
                TicketModel = new TicketListModel
                {
                    Id = ticket.Id,
                    DeviceName = ticket.DeviceName,
                    Description = ticket.Description,
                    DeviceId = ticket.DeviceId,
                    SubjectDescription = _subjects.First(x=> (int)x.Value == ticket.Type).Text,
                    SubjectId = ticket.Type,
                    StateId = ticket.State,
                    StateDescription = _states.First(x => (int)x.Value == ticket.State).Text,
                    Messages = ticket.Messages
                };

                // Only subject 3 shows the device picker.
                ShowDeviceSelection = TicketModel.SubjectId == 3;
                _dialog.HideProgressDialog();
            }
            else if (navigationMode == NavigationMode.New)
            {
                // Only the display texts are set, from the first entries, which match their
                // IsSelected defaults. On a return with no id, this branch is skipped and the
                // existing TicketModel is kept, so picks land on the same object.
                TicketModel = new TicketListModel
                {
                    SubjectDescription = _subjects.First().Text,
                    StateDescription = _states.First().Text,
                };
            }

            if (parameters.ContainsKey("selectedDevice"))
            {
                // The device id is carried as a string. The following First throws if no device
                // has that id.
                TicketModel.DeviceId = parameters["selectedDevice"].ToString();
                TicketModel.DeviceName = _devices.First(x => x.Id == TicketModel.DeviceId).Name;

            }

            if (parameters.ContainsKey("selectedSubject"))
            {
                // The returned value is parsed through ToString. For example, a picked value of 3
                // becomes "3", then 3, so the description is "Apparaat" and device selection turns
                // on.
                TicketModel.SubjectId = int.Parse(parameters["selectedSubject"].ToString());
                TicketModel.SubjectDescription = _subjects.First(x => (int)x.Value == TicketModel.SubjectId).Text;
                ShowDeviceSelection = TicketModel.SubjectId == 3;
            }

            if (parameters.ContainsKey("selectedState"))
            {
                TicketModel.StateId = int.Parse(parameters["selectedState"].ToString());
                TicketModel.StateDescription = _states.First(x => (int)x.Value == TicketModel.StateId).Text;
            }
        }

        #region Commands
        /// <summary>
        /// Each get builds a new Command. Closed tickets ignore the tap.
        /// </summary>
        public ICommand SelectedDevice
        {
            get
            {
                return new Command(async() =>
                {
                    if (TicketModel.IsClosed)
                    {
                        return;
                    }
                    var parameters = new NavigationParameters
                    {
                        {
                            "items", _devices.OrderBy(x =>  x.Name).Select(d =>
                            new SelectableItem
                            {
                                IsSelected = d.Name == TicketModel.DeviceName,
                                Text = d.Name,
                                Value = d.Id
                        })
                        },
                        { "name", "selectedDevice" }
                    };

                    await NavigationService.NavigateAsync("ItemSelectPage", parameters);
                });
            }
        }

        public ICommand SelectSubject
        {
            get {
                return  new Command(async() =>
                {
                    if (TicketModel.IsClosed)
                    {
                        return;
                    }
                    // Marks the current subject on the shared list so the picker opens with it
                    // selected.
                    foreach (var selectableItem in _subjects)
                    {
                        selectableItem.IsSelected = (int)selectableItem.Value == TicketModel.SubjectId;
                    }

                    var parameters = new NavigationParameters
                    {
                        {
                            "items", _subjects
                        },
                        { "name", "selectedSubject" }
                    };

                    await NavigationService.NavigateAsync("ItemSelectPage", parameters);
                });
            }
        }

        public ICommand SelectState
        {
            get
            {
                return new Command(async() =>
                {
                    // Only the Role.User check gates this command; unlike the other pickers, it
                    // does not check IsClosed.
                    if (App.Role == Role.User)
                    {
                        return; }
                    foreach (var selectableItem in _states)
                    {
                        selectableItem.IsSelected = (int)selectableItem.Value == TicketModel.StateId;
                    }

                    var parameters = new NavigationParameters
                    {
                        {
                            "items", _states
                        },
                        { "name", "selectedState" }
                    };

                    await NavigationService.NavigateAsync("ItemSelectPage", parameters);
                });
            }
        }

        public ICommand SaveCommand
        {
            get {
                return new Command(async() =>
                {
                    // Copies the editable fields into the stored model shape. Messages are not
                    // part of what is saved.
                    var model = new TicketModel
                    {
                        Id = TicketModel.Id,
                        Description = TicketModel.Description,
                        DeviceId = TicketModel.DeviceId,
                        State = TicketModel.StateId,
                        Type = TicketModel.SubjectId
                    };
                    // An Id of 0 marks a ticket that is not stored yet, as in the new-ticket
                    // branch, which leaves Id unset.
                    if (TicketModel.Id == 0)
                    {
                        await AppServices.InsertTicket(model);
                    }
                    else
                    {
                        await AppServices.UpdateTicket(model);
                    }
                    await NavigationService.GoBackAsync();
                });
            }
        }

        public ICommand ShowMessages
        {
            get {
                return new Command(async() =>
                {
                    // The id is passed along so the messages page can refetch this ticket's
                    // messages later.
                    var parameters = new NavigationParameters {{"messages", TicketModel.Messages},{"id", TicketModel.Id}};
                    await NavigationService.NavigateAsync("TicketMessagesListPage", parameters);
                });
            }
        }
        #endregion
    }
}
