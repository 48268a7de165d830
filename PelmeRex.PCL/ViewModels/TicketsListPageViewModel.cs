/*
 * Keeps every fetched ticket in _tickets and shows a filtered, sorted and grouped view in
 * GroupedTickets. Load fetches the tickets and calls Search. Search, which SearchCommand also
 * runs, rebuilds the groups from _tickets and SearchText. Adding opens TicketDetailsPage with no
 * parameters, and selecting opens it with the ticket's "id".
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using PelmeRex.Models.Models;
using PelmeRex.PCL.BaseClasses;
using PelmeRex.PCL.Helpers;
using Prism.Navigation;
using Xamarin.Forms;

namespace PelmeRex.PCL.ViewModels
{
    /// <summary>
    /// The account's tickets grouped by state name, newest first; reloaded each time the page
    /// shows, so a ticket saved on TicketDetailsPage is listed on return.
    /// </summary>
    public class TicketsListPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Starts empty, so a Search before the first load gives no groups.
        /// </summary>
        private List<TicketModel> _tickets = new List<TicketModel>();
        private ObservableCollection<Grouping<string, TicketModel>> _groupedTickets;
        private string _searchText;
        private bool _isLoading;

        public TicketsListPageViewModel(INavigationService navigationService) : base(navigationService)
        {
        }

        public ObservableCollection<Grouping<string, TicketModel>> GroupedTickets
        {
            get => _groupedTickets;
            set
            {
                if (Equals(_groupedTickets, value))
                {
                    return;
                }
                _groupedTickets = value;
                OnPropertyChanged(nameof(GroupedTickets));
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

        public ICommand SearchCommand => new Command(Search);

        public ICommand RefreshData => new Command(async () => await Load());

        /// <summary>
        /// Passing no parameters means a new ticket; SelectedCommand passes "id" instead.
        /// </summary>
        public ICommand AddTicketCommand => new Command(async () => await NavigationService.NavigateAsync("TicketDetailsPage"));

        public ICommand SelectedCommand => new Command<TicketModel>(async ticket =>
        {
            await NavigationService.NavigateAsync("TicketDetailsPage", new NavigationParameters { { "id", ticket.Id } });
        });

        private async Task Load()
        {
            IsLoading = true;
            // A null result counts as no tickets, so Search never meets a null list.
            _tickets = await AppServices.GetTickets() ?? new List<TicketModel>();
            Search();
            IsLoading = false;
        }

        /// <summary>
        /// Matches the title, device name and description.
        /// </summary>
        private void Search()
        {
            // A null field never matches, because text?.IndexOf gives null and null >= 0 is false;
            // "gps" matches a title "GPS defect" in any case.
            var tickets = _tickets.Where(ticket => string.IsNullOrEmpty(SearchText)
                || new[] { ticket.Title, ticket.DeviceName, ticket.Description }.Any(text => text?.IndexOf(SearchText, StringComparison.OrdinalIgnoreCase) >= 0));
            // Sorting before GroupBy matters, because GroupBy keeps the order in which keys first
            // appear and the order inside each group. Tickets that are open on day 3, closed on
            // day 5 and open on day 1 give closed [5], then open [3, 1].
            GroupedTickets = new ObservableCollection<Grouping<string, TicketModel>>(tickets.OrderByDescending(ticket => ticket.InsertDate)
                .GroupBy(ticket => ticket.NameSort)
                .Select(group => new Grouping<string, TicketModel>(group.Key, group)));
        }
    }
}
