/*
 * Keeps a WPF list view of a collection filtered by search text and optionally sorted,
 * re-filtering it when the search text or the match-option settings change. The constructor wires
 * the view to the Filter and copies the six match options from the application settings. Search
 * and settings changes go through StickRefresh, which reuses a single DelayedAction and restarts
 * it with a short delay before Refresh re-parses the text. EndEdit and ForceRetype refresh
 * immediately, and Dispose must be called to detach from the settings event.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Data;
using System.Windows.Threading;

namespace Telvozo.MyFamilyTree
{
    public class FilterSortCollectionViewSource : IDisposable
    {
        /// <summary>
        /// Delay passed to the DelayedAction on every StickRefresh call: 40 ms.
        /// </summary>
        readonly TimeSpan refresh5Ms = TimeSpan.FromMilliseconds(40);
        readonly bool autoSelect;
        /// <summary>
        /// Last search text; null or blank text makes settings changes skip the refresh.
        /// </summary>
        string? text;

        /// <summary>
        /// Stays null when the default view of the collection is not a ListCollectionView, and
        /// every view-using method then returns early.
        /// </summary>
        readonly ListCollectionView? view;
        readonly Filter filter;

        internal Filter Filter => filter;

        internal bool IsRefreshPending => refresh5 != null && refresh5.IsPending;

        public FilterSortCollectionViewSource(IEnumerable l, Filter f, bool autoSelect = false)
        {
            this.autoSelect = autoSelect;

            view = CollectionViewSource.GetDefaultView(l) as ListCollectionView;

            filter = f;

            Filter.MatchCase = Properties.Settings.Default.Filter_MatchCase;
            Filter.MatchSimilarSpellings = Properties.Settings.Default.Filter_MatchSimilarSpellings;
            Filter.MatchSimilarSounds = Properties.Settings.Default.Filter_MatchSimilarSounds;
            Filter.MatchDiacriticsSymbols = Properties.Settings.Default.Filter_MatchDiacritics;
            Filter.MatchKanaType = Properties.Settings.Default.Filter_MatchKanaType;
            Filter.MatchSymbols = Properties.Settings.Default.Filter_MatchSymbols;

            Properties.Settings.Default.PropertyChanged += Settings_PropertyChanged;

            // Installs the filter and refreshes synchronously, so the view is filtered before the
            // constructor returns.
            EndEdit();
        }

        /// <summary>
        /// Copies only the changed option into Filter, and schedules a refresh only when there is
        /// non-blank search text to re-apply.
        /// </summary>
        void Settings_PropertyChanged(object a, PropertyChangedEventArgs c)
        {
            string name = (string)c.PropertyName!;
            if ("Filter_MatchCase" == name)
            {
                Filter.MatchCase = Properties.Settings.Default.Filter_MatchCase;
                if (!string.IsNullOrWhiteSpace(text))
                    StickRefresh();
                return;
            }

            if ("Filter_MatchSimilarSpellings" == name)
            {
                Filter.MatchSimilarSpellings = Properties.Settings.Default.Filter_MatchSimilarSpellings;
                if (!string.IsNullOrWhiteSpace(text))
                    StickRefresh();
                return;
            }

            if ("Filter_MatchSimilarSounds" == name)
            {
                Filter.MatchSimilarSounds = Properties.Settings.Default.Filter_MatchSimilarSounds;
                if (!string.IsNullOrWhiteSpace(text))
                    StickRefresh();
                return;
            }

            if ("Filter_MatchDiacritics" == name)
            {
                Filter.MatchDiacriticsSymbols = Properties.Settings.Default.Filter_MatchDiacritics;
                if (!string.IsNullOrWhiteSpace(text))
                    StickRefresh();
                return;
            }

            if ("Filter_MatchKanaType" == name)
            {
                Filter.MatchKanaType = Properties.Settings.Default.Filter_MatchKanaType;
                if (!string.IsNullOrWhiteSpace(text))
                    StickRefresh();
                return;
            }

            if ("Filter_MatchSymbols" == name)
            {
                Filter.MatchSymbols = Properties.Settings.Default.Filter_MatchSymbols;
                if (!string.IsNullOrWhiteSpace(text))
                    StickRefresh();
                return;
            }
        }

        /// <summary>
        /// Adds one more sort key without removing earlier ones, so repeated calls build a
        /// multi-level sort; DeferRefresh makes the view re-sort once, when defer is disposed.
        /// </summary>
        internal void Sort(string property, ListSortDirection direction)
        {
            if(view == null)
                return;

            IDisposable defer = view.DeferRefresh();
            try
            {
                view.SortDescriptions.Add(new SortDescription(property, direction));
            }
            finally
            {
                defer.Dispose();
            }
        }

        internal void SortClear()
        {
            if (view == null)
                return;

            IDisposable defer = view.DeferRefresh();
            try
            {
                if (view.SortDescriptions.Count > 0)
                    view.SortDescriptions.Clear();
            }
            finally
            {
                defer.Dispose();
            }
        }

        /// <summary>
        /// Repeating the current text does nothing unless force is set, so identical keystrokes do
        /// not schedule refreshes.
        /// </summary>
        internal void Search(string? text, bool force = false)
        {
            if (string.Equals(this.text, text) && !force)
                return;

            this.text = text;

            StickRefresh();
        }

        /// <summary>Also refreshes the collection view.</summary>
        internal void EndEdit()
        {
            if(view == null) return;

            // A ListCollectionView does not allow a refresh or a filter change during an add or
            // edit transaction, so any open one is committed first.
            if(!view.IsEditingItem && view.IsAddingNew)
            {
                view.CommitNew();
                view.CancelNew();
            }

            if(!view.IsAddingNew && view.IsEditingItem)
            {
                view.CommitEdit();
                view.CancelEdit();
            }

            // Delegates compare equal when they have the same target and method, so this only
            // re-parses and reinstalls the filter when a different predicate is set.
            if(view.Filter != new Predicate<object>(Filter.FilterCallback))
            {
                Filter.Parse(text);
                view.Filter = new Predicate<object>(Filter.FilterCallback);
            }

            // Send priority on the current thread's dispatcher runs the refresh synchronously
            // before auto-select looks at the current item.
            System.Windows.Threading.Dispatcher.CurrentDispatcher.Invoke(new Action(Refresher_DoWork), DispatcherPriority.Send, new object[0]);

            ApplyAutoSelectFirstFiltered();
        }

        void Refresh()
        {
            if(view == null)
                return;

            if(!view.IsEditingItem && view.IsAddingNew)
            {
                view.CommitNew();
                view.CancelNew();
            }

            if(!view.IsAddingNew && view.IsEditingItem)
            {
                view.CommitEdit();
                view.CancelEdit();
            }

            // Assigning view.Filter makes the view re-evaluate every item with the newly parsed
            // text.
            Filter.Parse(text);
            view.Filter = new Predicate<object>(Filter.FilterCallback);

            ApplyAutoSelectFirstFiltered();
        }

        /// <summary>
        /// Clears the search text and refreshes at once, bypassing the delay; a refresh already
        /// scheduled by StickRefresh is not cancelled.
        /// </summary>
        internal void ForceRetype()
        {
            text = string.Empty;
            Refresh();
        }

        /// <summary>
        /// After filtering, moves from no current item to the first item, if any, so a selection
        /// follows the filter when autoSelect is on.
        /// </summary>
        void ApplyAutoSelectFirstFiltered()
        {
            if(autoSelect)
            {
                if(view!.CurrentItem == null)
                    view.MoveCurrentToNext();
            }
        }

        #region "sticky dispatcher"
        DelayedAction? refresh5;

        /// <summary>
        /// Creates the DelayedAction on first use and reuses it afterwards; IsRefreshPending
        /// reports its state.
        /// </summary>
        void StickRefresh()
        {
            if(refresh5 == null)
                refresh5 = DelayedAction.Create(new Action(Refresh));

            refresh5.Restart(refresh5Ms);
        }
        #endregion

        void Refresher_DoWork()
        {
            view!.Refresh();
        }

        [SuppressMessage("Design", "CA1063:Implement IDisposable Correctly")]
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The settings object is static, so without this unsubscription the event would keep this
        /// instance alive and keep refreshing its view.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Properties.Settings.Default.PropertyChanged -= Settings_PropertyChanged;
                this.refresh5?.Dispose();
            }
        }
    }
}
