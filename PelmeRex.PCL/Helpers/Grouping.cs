/*
 * An observable collection that carries a key, for grouped lists. The items are copied from the
 * given sequence once, at construction.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace PelmeRex.PCL.Helpers
{
    public class Grouping<K, T> : ObservableCollection<T>
    {
        #region Fields

        private K _key;

        #endregion

        #region Properties

        public K Key
        {
            get => _key;
            private set
            {
                if (Equals(_key, value))
                    return;

                _key = value;
                    
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Key)));
            }
        }
        #endregion

        #region Constructors

        public Grouping(K key, IEnumerable<T> items)
        {
            Key = key;

            foreach (var item in items)
            {
                // Adding through the protected Items list skips the per-item CollectionChanged
                // notifications that Add would raise. Nothing can have subscribed yet during
                // construction.
                Items.Add(item);
            }
        }
        #endregion
    }
}
