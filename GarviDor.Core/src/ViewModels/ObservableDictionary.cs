/*
 * Wraps a Dictionary and raises change events after every set and every successful Remove, so
 * bound views refresh. Reading a missing key gives default(TValue) instead of throwing, so a
 * binding to an absent entry shows empty. Each change raises one Reset collection event and
 * property events for Count and Item[].
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;

namespace GarviDor.Core.ViewModels
{
    /// <summary>
    /// A dictionary that tells its listeners when an entry is set or removed, so a view bound to
    /// it (for example to Errors[Name]) refreshes.
    /// </summary>
    public class ObservableDictionary<TKey, TValue> : IEnumerable<KeyValuePair<TKey, TValue>>, INotifyCollectionChanged, INotifyPropertyChanged
    {
        private readonly Dictionary<TKey, TValue> _items = new Dictionary<TKey, TValue>();

        public event NotifyCollectionChangedEventHandler CollectionChanged;
        public event PropertyChangedEventHandler PropertyChanged;

        public int Count => _items.Count;

        public TValue this[TKey key]
        {
            get { TValue value; return _items.TryGetValue(key, out value) ? value : default(TValue); }
            set
            {
                _items[key] = value;
                // Events fire even when the new value equals the old one.
                OnChanged();
            }
        }

        public bool ContainsKey(TKey key) => _items.ContainsKey(key);

        public bool Remove(TKey key)
        {
            // A key that is not present raises no events.
            if (!_items.Remove(key))
            {
                return false;
            }
            OnChanged();
            return true;
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() => _items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => _items.GetEnumerator();

        private void OnChanged()
        {
            // Reset carries no old or new items, so listeners must reread the whole collection.
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Count)));
            // "Item[]" is the usual property name for an indexer, so bindings made through
            // this[key] refresh.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Item[]"));
        }
    }
}
