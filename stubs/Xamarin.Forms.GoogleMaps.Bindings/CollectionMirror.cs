// Stand-in helper for Xamarin.Forms.GoogleMaps.Bindings: copies a bound collection into a map collection.
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace Xamarin.Forms.GoogleMaps.Bindings
{
    /// <summary>
    /// Keeps a map collection equal to the bound source: item by item for Add/Remove/Replace,
    /// copied anew for Move, Reset (Clear) or a new source.
    /// </summary>
    internal sealed class CollectionMirror<T>
    {
        private readonly IList<T> _target;
        private IEnumerable<T> _source;

        public CollectionMirror(IList<T> target)
        {
            _target = target;
        }

        public void SetSource(IEnumerable<T> source)
        {
            Release();
            _source = source;
            if (_source is INotifyCollectionChanged observable)
            {
                observable.CollectionChanged += OnSourceChanged;
            }
            Resync();
        }

        /// <summary>
        /// Stops following the source; the map keeps what it shows.
        /// </summary>
        public void Release()
        {
            if (_source is INotifyCollectionChanged observable)
            {
                observable.CollectionChanged -= OnSourceChanged;
            }
            _source = null;
        }

        private void OnSourceChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            int index = e.NewStartingIndex;
            int count = e.NewItems?.Count ?? 0;
            if (e.Action == NotifyCollectionChangedAction.Add && index >= 0 && index <= _target.Count)
            {
                for (int i = 0; i < count; i++)
                {
                    _target.Insert(index + i, (T)e.NewItems[i]);
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove && e.OldItems != null)
            {
                foreach (T item in e.OldItems)
                {
                    _target.Remove(item);
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Replace && index >= 0 && index + count <= _target.Count)
            {
                for (int i = 0; i < count; i++)
                {
                    _target[index + i] = (T)e.NewItems[i];
                }
            }
            else
            {
                Resync();
            }
        }

        private void Resync()
        {
            _target.Clear();
            foreach (T item in _source?.ToList() ?? new List<T>())
            {
                _target.Add(item);
            }
        }
    }
}
