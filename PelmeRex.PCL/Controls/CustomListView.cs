/*
 * Turns item taps into a bindable command and clears the selection after each tap. It uses the
 * RecycleElement caching strategy so cells are reused while scrolling.
 */
using System.Windows.Input;
using PelmeRex.PCL.Models;
using Xamarin.Forms;

namespace PelmeRex.PCL.Controls
{
    public class CustomListView : ListView
    {
        #region Properties

        public static readonly BindableProperty ItemTappedCommandProperty = BindableProperty.Create(nameof(ItemTappedCommand), typeof(ICommand), typeof(CustomListView), null, BindingMode.OneWay);

        public ICommand ItemTappedCommand
        {
            get => (ICommand)GetValue(ItemTappedCommandProperty);
            set
            {
                if (Equals(ItemTappedCommand, value))
                {
                    return;
                }

                SetValue(ItemTappedCommandProperty, value);
                OnPropertyChanged(nameof(ItemTappedCommand));
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// The caching strategy can only be chosen through the base constructor, so every instance
        /// gets RecycleElement.
        /// </summary>
        public CustomListView() : base(ListViewCachingStrategy.RecycleElement)
        {
            ItemTapped += OnItemTapped;
        }
        #endregion

        #region Event handlers

        private void OnItemTapped(object sender, ItemTappedEventArgs args)
        {
            // The tapped item is passed to both CanExecute and Execute, so the command can decide
            // per item.
            if (ItemTappedCommand != null && ItemTappedCommand.CanExecute(args.Item))
            {
                ItemTappedCommand.Execute(args.Item);
            }

            // Runs whether or not the command ran, so no row stays highlighted after a tap.
            SelectedItem           = null;

        }
        #endregion
    }
}
