using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using PelmeRex.PCL.BaseClasses;
using PelmeRex.PCL.Models;
using Prism.Navigation;
using Xamarin.Forms;

namespace PelmeRex.PCL.ViewModels
{
    /// <summary>
    /// Picks one of the "items"; the chosen item's Value goes back under the key given in "name".
    /// </summary>
    public class ItemSelectPageViewModel : ViewModelBase
    {
        private List<SelectableItem> _items;
        private string _name;

        public ItemSelectPageViewModel(INavigationService navigationService) : base(navigationService)
        {
        }

        public List<SelectableItem> Items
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

        public override void OnNavigatingTo(NavigationParameters parameters)
        {
            base.OnNavigatingTo(parameters);
            // Taken once: "items" may be a query that builds new items on every enumeration.
            Items = ((IEnumerable<SelectableItem>)parameters["items"]).ToList();
            _name = (string)parameters["name"];
        }

        public ICommand ItemSelect => new Command<SelectableItem>(async item =>
        {
            Items.ForEach(selectable => selectable.IsSelected = selectable == item);
            await NavigationService.GoBackAsync(new NavigationParameters { { _name, item.Value } });
        });
    }
}
