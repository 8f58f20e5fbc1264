using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The entries of the multimedia page and the view the page shows them through, which sorts,
    /// groups and filters them.
    /// </summary>
    internal sealed class MultimediaItemSource
    {
        private readonly ObservableCollection<MultimediaItemViewModel> items = new ObservableCollection<MultimediaItemViewModel>();
        private readonly ListCollectionView view;

        internal MultimediaItemSource()
        {
            this.view = new ListCollectionView(this.items);
        }

        internal ObservableCollection<MultimediaItemViewModel> Items => this.items;

        /// <summary>The view the page binds to.</summary>
        internal ICollectionView View => this.view;

        /// <summary>Replaces the entries.</summary>
        internal void SetItems(IEnumerable<MultimediaItemViewModel> newItems)
        {
            this.items.Clear();
            foreach (MultimediaItemViewModel item in newItems)
                this.items.Add(item);
        }

        /// <summary>Adds an entry for each file of the tree at the given path.</summary>
        internal void Add(string path)
        {
            foreach (PackagedFile file in Data.Instance.Multimedia.Where(f => FileIo.FileHelpers.IsSamePath(f.FullyQualifiedPath, path)))
                this.items.Add(new MultimediaItemViewModel(file));
        }

        internal void Remove(MultimediaItemViewModel item)
        {
            if (item != null)
                this.items.Remove(item);
        }

        internal void SortBy(string property, ListSortDirection direction)
        {
            this.view.SortDescriptions.Add(new SortDescription(property, direction));
        }

        internal void ClearSorting() => this.view.SortDescriptions.Clear();

        /// <summary>Groups the entries by each property in turn, one level a property.</summary>
        internal void SetGroups(string[] properties)
        {
            this.view.GroupDescriptions.Clear();
            foreach (string property in properties)
                this.view.GroupDescriptions.Add(new PropertyGroupDescription(property));
        }

        /// <summary>Groups the entries by one property reached through the given path.</summary>
        internal void SetGroupPath(string[] path)
        {
            this.view.GroupDescriptions.Clear();
            this.view.GroupDescriptions.Add(new PropertyGroupDescription(string.Join(".", path)));
        }

        internal void ClearGrouping() => this.view.GroupDescriptions.Clear();

        internal void ClearFilters() => this.view.Filter = null;

        internal bool PassesFilter(MultimediaItemViewModel item) => this.view.Filter == null || this.view.Filter(item);

        /// <summary>
        /// The first entry after start (from the beginning when start is null), in the order the
        /// view shows them, that passes the test.
        /// </summary>
        internal MultimediaItemViewModel FindFirst(MultimediaItemViewModel start, Func<MultimediaItemViewModel, bool> predicate)
        {
            IEnumerable<MultimediaItemViewModel> ordered = this.view.Cast<MultimediaItemViewModel>();
            if (start != null)
                ordered = ordered.SkipWhile(item => item != start).Skip(1);
            return ordered.FirstOrDefault(predicate);
        }

        internal MultimediaItemViewModel FindItem(MultimediaItemViewModel start, Func<MultimediaItemViewModel, bool> predicate) => FindFirst(start, predicate);

        /// <summary>Tells the entries showing the file at the path that it changed.</summary>
        internal void RefreshItem(string path)
        {
            foreach (MultimediaItemViewModel item in this.items.Where(i => i.PackagedFile != null && FileIo.FileHelpers.IsSamePath(i.PackagedFile.FullyQualifiedPath, path)))
                item.OnPropertyChanged(nameof(MultimediaItemViewModel.PackagedFile));
        }

        /// <summary>Sorts, groups and filters the entries again; force also for a deferred view.</summary>
        internal void Refresh(bool force)
        {
            if (force || this.view.NeedsRefresh)
                this.view.Refresh();
        }
    }
}
