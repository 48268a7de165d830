/*
 * Keeps a horizontal row of views in step with a bound collection by rebuilding the row whole.
 * Setting ItemsSource moves the CollectionChanged subscription from the old collection to the new
 * one and then rebuilds. A change of ItemTemplate, or any change notification from the collection,
 * also rebuilds. Every rebuild clears the row and creates fresh views, so even one added item
 * recreates all of them.
 */
using System.Collections;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace PelmeRex.PCL.Controls
{
    /// <summary>
    /// A ScrollView that shows one view per item of ItemsSource in a horizontal row and follows the
    /// collection's changes. ItemTemplate may have a ViewCell as its root; the cell's View is shown.
    /// </summary>
    public class ImageScrollView : ScrollView
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(ImageScrollView), null, propertyChanged: OnItemsSourceChanged);

        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(ImageScrollView), null, propertyChanged: (bindable, oldValue, newValue) => ((ImageScrollView)bindable).Refresh());

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        /// <summary>
        /// The scroll view's only content, which Refresh empties and refills.
        /// </summary>
        private readonly StackLayout _itemsLayout;

        public ImageScrollView()
        {
            _itemsLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
            Content = _itemsLayout;
        }

        private static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (ImageScrollView)bindable;
            // Unsubscribing the old collection stops its later changes from rebuilding this view.
            if (oldValue is INotifyCollectionChanged oldCollection)
            {
                oldCollection.CollectionChanged -= view.OnCollectionChanged;
            }
            if (newValue is INotifyCollectionChanged newCollection)
            {
                newCollection.CollectionChanged += view.OnCollectionChanged;
            }
            view.Refresh();
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Refresh();
        }

        /// <summary>
        /// Rebuilds the row from the current items; without a template or items the row is empty.
        /// </summary>
        private void Refresh()
        {
            _itemsLayout.Children.Clear();
            if (ItemsSource == null || ItemTemplate == null)
            {
                return;
            }

            // A collection that does not notify is read only here, so its later changes show only
            // after ItemsSource or ItemTemplate is set again.
            foreach (var item in ItemsSource)
            {
                var content = ItemTemplate.CreateContent();
                // A template whose root is neither a ViewCell nor a View gives null, and that item
                // is skipped.
                var itemView = content is ViewCell cell ? cell.View : content as View;
                if (itemView == null)
                {
                    continue;
                }

                // Each view is bound to its own item, so the template's bindings resolve against
                // that item.
                itemView.BindingContext = item;
                _itemsLayout.Children.Add(itemView);
            }
        }
    }
}
