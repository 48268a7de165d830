/*
 * Lists a ticket's messages grouped by NameSort, with groups ordered by key descending and newest
 * messages first inside each group. The messages and the ticket id arrive as navigation
 * parameters. RefreshData refetches by that id, and AddMessage opens TicketNewPage with the same
 * id.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using PelmeRex.Models.Models;
using PelmeRex.PCL.BaseClasses;
using PelmeRex.PCL.DependencyServices;
using PelmeRex.PCL.Helpers;
using PelmeRex.PCL.Models;
using Prism.Navigation;
using Xamarin.Forms;

namespace PelmeRex.PCL.ViewModels
{
    public class TicketMessagesListPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Holds the last loaded set, which RefreshData keeps when a fetch returns null.
        /// </summary>
        private ObservableCollection<TicketMessageModel> _messages;
        private ObservableCollection<Grouping<string, TicketMessageModel>> _groupedMessages;
        private bool _isLoading;
        /// <summary>
        /// Set only from the navigation parameter; both RefreshData and AddMessage depend on it.
        /// </summary>
        private int _id;

        public ObservableCollection<Grouping<string, TicketMessageModel>> GroupedMessages
        {
            get => _groupedMessages;
            set
            {
                if (Equals(_groupedMessages, value))
                {
                    return;
                }
                _groupedMessages = value;
                OnPropertyChanged();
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
                OnPropertyChanged();
            }
        }

        public TicketMessagesListPageViewModel(INavigationService navigationService, IDialog dialog) : base(navigationService)
        {
        }

        public override void OnNavigatingTo(NavigationParameters parameters)
        {
            base.OnNavigatingTo(parameters);
            // Coming back from TicketNewPage brings no parameters: the list stays until refreshed.
            if ((NavigationMode)parameters["__NavigationMode"] == NavigationMode.Back)
            {
                return;
            }
            // The cast requires "messages" to hold an IEnumerable<TicketMessageModel>, and the
            // items are copied into a fresh collection.
            _messages = new ObservableCollection<TicketMessageModel>((IEnumerable<TicketMessageModel>)parameters["messages"]);
            _id = (int)parameters["id"];
            GroupedMessages = new ObservableCollection<Grouping<string, TicketMessageModel>>(Sort(_messages).OrderByDescending(x => x.Key));
        }

        /// <summary>
        /// Sorting happens before grouping, and GroupBy keeps source order inside each group. For
        /// example, two messages under key "A" come out newest first. The caller then orders the
        /// groups by key, so "B" comes before "A".
        /// </summary>
        private static IEnumerable<Grouping<string, TicketMessageModel>> Sort(IEnumerable<TicketMessageModel> messages)
        {
            return messages.OrderByDescending(message => message.MessageDate)
                .GroupBy(message => message.NameSort)
                .Select(messageGroup => new Grouping<string, TicketMessageModel>(messageGroup.Key, messageGroup));
        }

        #region Commands
        public ICommand RefreshData
        {
            get {
                // IsLoading drives the pull-to-refresh indicator; a failed fetch (null) keeps the
                // messages shown.
                return new Command(async () =>
                {
                    IsLoading = true;

                    // GetTicketMessages returning null falls back to a copy of the current list,
                    // so the regrouping below still runs.
                    _messages = new ObservableCollection<TicketMessageModel>(await AppServices.GetTicketMessages(_id) ?? _messages.ToList());
                    GroupedMessages = new ObservableCollection<Grouping<string, TicketMessageModel>>(Sort(_messages).OrderByDescending(x => x.Key));
                    IsLoading = false;
                });
            }
        }

        public ICommand AddMessage
        {
            get
            {
                return new Command(async() =>
                {
                    // The new-message page needs only the ticket id; it reloads the ticket itself.
                    var parameters = new NavigationParameters {{"id", _id}};
                    await NavigationService.NavigateAsync("TicketNewPage", parameters);
                });
            }
        }
        #endregion
    }
}
