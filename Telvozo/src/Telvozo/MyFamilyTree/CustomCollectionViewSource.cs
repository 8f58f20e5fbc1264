using System;
using System.Collections.ObjectModel;
using System.Windows.Data;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// A filtered view of its own over a collection, so filtering it leaves the collection's other
    /// views alone. Typed search text is applied after a pause (the delay in milliseconds), so a
    /// burst of keystrokes filters once; with autoSelect the first item left becomes current.
    /// </summary>
    public class CustomCollectionViewSource<T> : IDisposable
    {
        readonly ListCollectionView view;
        readonly Filter filter;
        readonly bool autoSelect;
        readonly TimeSpan delay;
        DelayedAction refresh;
        string text;

        public CustomCollectionViewSource(ObservableCollection<T> items, Filter filter, bool autoSelect, double delay)
        {
            this.filter = filter;
            this.autoSelect = autoSelect;
            this.delay = TimeSpan.FromMilliseconds(delay);

            filter.MatchCase = Properties.Settings.Default.Filter_MatchCase;
            filter.MatchSimilarSpellings = Properties.Settings.Default.Filter_MatchSimilarSpellings;
            filter.MatchSimilarSounds = Properties.Settings.Default.Filter_MatchSimilarSounds;
            filter.MatchDiacriticsSymbols = Properties.Settings.Default.Filter_MatchDiacritics;
            filter.MatchKanaType = Properties.Settings.Default.Filter_MatchKanaType;
            filter.MatchSymbols = Properties.Settings.Default.Filter_MatchSymbols;

            view = new ListCollectionView(items);
            view.Filter = new Predicate<object>(filter.FilterCallback);
        }

        /// <summary>
        /// The filtered view, a ListCollectionView.
        /// </summary>
        public object Data => view;

        public bool HasItems => !view.IsEmpty;

        /// <summary>
        /// Takes new search text and filters after the delay; the same text again does nothing
        /// unless force is set.
        /// </summary>
        public void Refresh(string text, bool force)
        {
            if (string.Equals(this.text, text) && !force)
                return;

            this.text = text;
            if (refresh == null)
                refresh = DelayedAction.Create(new Action(Refresh));
            refresh.Restart(delay);
        }

        /// <summary>
        /// Filters now with the current search text.
        /// </summary>
        public void Refresh()
        {
            filter.Parse(text);
            view.Refresh();

            if (autoSelect && view.CurrentItem == null)
                view.MoveCurrentToFirst();
        }

        /// <summary>
        /// Drops the search text and any filtering still waiting; the view shows the change at the
        /// next Refresh.
        /// </summary>
        public void Clear()
        {
            refresh?.Dispose();
            refresh = null;
            text = string.Empty;
        }

        public void Dispose()
        {
            refresh?.Dispose();
            view.DetachFromSourceCollection();
        }
    }
}
