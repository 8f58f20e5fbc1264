using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// A set that tells bindings when it changes. Each value is held once; values keep the order in
    /// which they were added, so files are written in that order.
    /// </summary>
    [Serializable]
    public class ObservableHashSet<T> : ICollection<T>, IReadOnlyCollection<T>, INotifyCollectionChanged, INotifyPropertyChanged
    {
        private readonly List<T> items = new List<T>();
        private readonly HashSet<T> set = new HashSet<T>();

        [field: NonSerialized]
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public int Count => this.items.Count;

        public bool IsReadOnly => false;

        /// <summary>
        /// Adds the value unless the set holds it already; says whether it was added.
        /// </summary>
        public bool Add(T item)
        {
            if (!this.set.Add(item))
            {
                return false;
            }
            this.items.Add(item);
            OnChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, this.items.Count - 1));
            return true;
        }

        void ICollection<T>.Add(T item)
        {
            Add(item);
        }

        public bool Remove(T item)
        {
            int position = this.items.IndexOf(item);
            if (!this.set.Remove(item) || position < 0)
            {
                return false;
            }
            this.items.RemoveAt(position);
            OnChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, position));
            return true;
        }

        public void Clear()
        {
            if (this.items.Count == 0)
            {
                return;
            }
            this.items.Clear();
            this.set.Clear();
            OnChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public bool Contains(T item) => this.set.Contains(item);

        public void CopyTo(T[] array, int arrayIndex) => this.items.CopyTo(array, arrayIndex);

        /// <summary>
        /// Adds each value the set does not hold yet.
        /// </summary>
        public void AddRangeUnique(IEnumerable<T> values)
        {
            foreach (T value in values.ToList())
            {
                Add(value);
            }
        }

        /// <summary>
        /// Makes this set hold exactly the values of the other one.
        /// </summary>
        public void CopyFrom(IEnumerable<T> values)
        {
            List<T> copy = values.ToList();
            Clear();
            foreach (T value in copy)
            {
                Add(value);
            }
        }

        /// <summary>
        /// True when both sets hold the same values, whatever their order. A null other is never
        /// the same.
        /// </summary>
        public bool IsSameAs(IEnumerable<T> other)
        {
            if (other == null)
            {
                return false;
            }
            return this.set.SetEquals(other);
        }

        public bool CollectionEquals(IEnumerable<T> other) => IsSameAs(other);

        public IEnumerator<T> GetEnumerator() => this.items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        private void OnChanged(NotifyCollectionChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Count)));
            CollectionChanged?.Invoke(this, e);
        }
    }
}
