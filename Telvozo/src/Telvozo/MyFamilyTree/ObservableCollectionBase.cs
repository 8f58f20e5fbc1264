using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The list every collection of the tree is kept in. It tells bindings about changes, keeps an
    /// index of its records by id so Find is fast, and remembers the current (selected) item.
    /// </summary>
    [Serializable]
    public class ObservableCollectionBase<T> : ObservableCollection<T> where T : class
    {
        [NonSerialized]
        private Dictionary<string, T> index;
        private T current;

        public ObservableCollectionBase()
        {
        }

        public ObservableCollectionBase(IEnumerable<T> items) : base(items)
        {
        }

        /// <summary>
        /// The item the user works on; setting it tells bindings.
        /// </summary>
        public T Current
        {
            get => this.current;
            set
            {
                if (EqualityComparer<T>.Default.Equals(this.current, value))
                {
                    return;
                }
                this.current = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Current)));
            }
        }

        /// <summary>
        /// Returns the record with this id, or notFound when there is none. Ids are compared
        /// ordinally, as the index holds them.
        /// </summary>
        public T Find(string id, T notFound = null)
        {
            if (id == null)
            {
                return notFound;
            }
            T item;
            return GetIndex().TryGetValue(id, out item) ? item : notFound;
        }

        /// <summary>
        /// Adds the item without telling bindings; used while a tree is read in.
        /// </summary>
        public void AddWithoutUpdate(T item)
        {
            this.Items.Add(item);
            AddToIndex(item);
        }

        public void AddRangeWithoutUpdate(IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                AddWithoutUpdate(item);
            }
        }

        /// <summary>
        /// Removes the items without telling bindings, the counterpart of AddRangeWithoutUpdate.
        /// </summary>
        public void RemoveRangeWithoutUpdate(IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                if (this.Items.Remove(item))
                {
                    RemoveFromIndex(item);
                }
            }
        }

        /// <summary>
        /// The items as they are now, copied so the collection may change meanwhile, cut in
        /// chunks of at most size items (the last may be smaller); tasks then share the chunks.
        /// </summary>
        public List<List<T>> AsNonConcurrentIEnumerableChunked(int size)
        {
            List<T> snapshot = new List<T>(this.Items);
            List<List<T>> chunks = new List<List<T>>();
            for (int start = 0; start < snapshot.Count; start += size)
            {
                chunks.Add(snapshot.GetRange(start, Math.Min(size, snapshot.Count - start)));
            }
            return chunks;
        }

        /// <summary>
        /// Adds the items and then tells bindings once that the whole list changed.
        /// </summary>
        public void AddRange(IEnumerable<T> items)
        {
            AddRangeWithoutUpdate(items);
            OnPropertyChanged(new PropertyChangedEventArgs("Count"));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// Tells bindings once that the whole list changed, after changes made without update.
        /// </summary>
        public void Refresh()
        {
            OnPropertyChanged(new PropertyChangedEventArgs("Count"));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// True when both hold the same values, whatever their order, as ObservableHashSet tells
        /// it. A null other is never the same.
        /// </summary>
        public bool IsSameAs(IEnumerable<T> other)
        {
            if (other == null)
            {
                return false;
            }
            return new HashSet<T>(this).SetEquals(other);
        }

        /// <summary>
        /// Drops the index; the next lookup builds it again. Used before ids are changed.
        /// </summary>
        public void ClearIndex()
        {
            this.index = null;
        }

        /// <summary>
        /// Builds the index again from the items as they are now.
        /// </summary>
        public void Reindex()
        {
            this.index = null;
            GetIndex();
        }

        protected override void InsertItem(int position, T item)
        {
            base.InsertItem(position, item);
            AddToIndex(item);
        }

        protected override void SetItem(int position, T item)
        {
            RemoveFromIndex(this[position]);
            base.SetItem(position, item);
            AddToIndex(item);
        }

        protected override void RemoveItem(int position)
        {
            T item = this[position];
            base.RemoveItem(position);
            RemoveFromIndex(item);
            if (EqualityComparer<T>.Default.Equals(item, this.current))
            {
                this.Current = default(T);
            }
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            this.index = null;
            this.Current = default(T);
        }

        private Dictionary<string, T> GetIndex()
        {
            if (this.index == null)
            {
                Dictionary<string, T> built = new Dictionary<string, T>(StringComparer.Ordinal);
                foreach (T item in this.Items)
                {
                    string id = GetId(item);
                    // The first record with an id wins, as a search from the start would find.
                    if (id != null && !built.ContainsKey(id))
                    {
                        built.Add(id, item);
                    }
                }
                this.index = built;
            }
            return this.index;
        }

        private void AddToIndex(T item)
        {
            string id = GetId(item);
            if (this.index != null && id != null && !this.index.ContainsKey(id))
            {
                this.index.Add(id, item);
            }
        }

        private void RemoveFromIndex(T item)
        {
            string id = GetId(item);
            if (this.index != null && id != null)
            {
                // Another record may share the id; build the index again rather than lose it.
                this.index = null;
            }
        }

        private static string GetId(T item)
        {
            return (item as ObjectBase)?.Id;
        }
    }
}
