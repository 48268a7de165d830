/*
 * Attaching subscribes to the ListView's BindingContextChanged and ItemAppearing events, and
 * detaching removes both handlers and clears the stored list and context. Each item that appears
 * is compared with the last item of ItemsSource, and only a match runs the command.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

namespace PelmeRex.PCL.Behaviors
{
    /// <summary>
    /// Runs LoadMoreCommand when the last item of the list appears. Behaviors do not inherit the
    /// BindingContext, so it follows the one of the ListView it is attached to.
    /// </summary>
    public class InfiniteScrollBehaviour : Behavior<ListView>
    {
        public static readonly BindableProperty LoadMoreCommandProperty = BindableProperty.Create(nameof(LoadMoreCommand), typeof(ICommand), typeof(InfiniteScrollBehaviour), null);

        public ICommand LoadMoreCommand
        {
            get => (ICommand)GetValue(LoadMoreCommandProperty);
            set => SetValue(LoadMoreCommandProperty, value);
        }

        private ListView _listView;

        protected override void OnAttachedTo(ListView bindable)
        {
            base.OnAttachedTo(bindable);
            _listView = bindable;
            // The context is copied now because BindingContextChanged fires only on later changes,
            // not for a context that is already set.
            BindingContext = bindable.BindingContext;
            bindable.BindingContextChanged += OnListViewBindingContextChanged;
            bindable.ItemAppearing += OnItemAppearing;
        }

        protected override void OnDetachingFrom(ListView bindable)
        {
            bindable.BindingContextChanged -= OnListViewBindingContextChanged;
            bindable.ItemAppearing -= OnItemAppearing;
            BindingContext = null;
            _listView = null;
            base.OnDetachingFrom(bindable);
        }

        private void OnListViewBindingContextChanged(object sender, EventArgs e)
        {
            BindingContext = _listView.BindingContext;
        }

        private void OnItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            // An ItemsSource that is not an IList is copied into a new list every time an item
            // appears.
            var items = _listView.ItemsSource as IList ?? _listView.ItemsSource?.Cast<object>().ToList();
            // A null or empty source returns at once; with 20 items only the 20th item appearing
            // counts, and so does any earlier item that is equal to it.
            if (items == null || items.Count == 0 || !Equals(e.Item, items[items.Count - 1]))
            {
                return;
            }

            // The behavior keeps no busy flag of its own, so repeated runs are held back only when
            // CanExecute returns false.
            if (LoadMoreCommand != null && LoadMoreCommand.CanExecute(null))
            {
                LoadMoreCommand.Execute(null);
            }
        }
    }
}
