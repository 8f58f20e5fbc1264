/*
 * Edits one source at a time: its data events, its repository citations with their call numbers,
 * and the repository each citation names. Selection cascades: setting Current selects the source's
 * first citation, which selects that citation's first call number and looks up its repository, and
 * the repository setter writes its id back into the selected citation. Handlers on the application
 * and source view managers refresh the data-event selection or drop the selection when the view
 * changes. The internal command methods add or remove items, select the last one left after a
 * removal, and rewrite references across all sources when a source or repository is replaced.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Telvozo.MyFamilyTreeLocalization.Properties;
using FamilyTree.Persistence;
using MessageBox;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Subscribes to two view-manager singletons in its constructor, so its selection follows the
    /// screen without any call from the window.
    /// </summary>
    public class EditSourceViewModel : ObjectBase
    {
        #region data

        /// <summary>
        /// ClearCurrentProperties writes three of these fields directly, so clearing raises no
        /// change notifications.
        /// </summary>
        private Source source;
        private SourceDataEvent sourceDataEvent;
        private Repository repository;

        private SourceRepositoryCitation sourceRepositoryCitation;

        private CallNumber callNumber;

        #endregion data

        /// <summary>
        /// Follows the shown view and the part of the source screen: leaving the Sources view
        /// clears the selection, and the edit part selects the current source's first data event.
        /// </summary>
        public EditSourceViewModel()
        {
            ApplicationViewManager.Instance.PropertyChanged += OnApplicationViewManager_PropertyChanged;
            SourceViewManager.Instance.PropertyChanged += OnSourceViewManager_PropertyChanged;
        }

        #region accessor methods
        /// <summary>
        /// The source represented by the EditSource window.
        /// </summary>
        public Source Current
        {
            get { return source; }
            set
            {
                if (source != value)
                {
                    source = value;
                    // A null source gives a null citation, which in turn clears the call number.
                    CurrentSourceRepositoryCitation = source?.Repositories.FirstOrDefault();
                    // Raised here as well because the citation setter stays silent when the first
                    // citation is already the selected one.
                    OnPropertyChanged(nameof(CurrentSourceRepositoryCitation));

                    // Picks a data event only while the edit view is shown; otherwise the previous
                    // data-event selection stays as it was.
                    CurrentSourceChanged();
                    OnPropertyChanged(nameof(Current));
                }
            }
        }
        /// <summary>
        /// The event data selected 
        /// </summary>
        public SourceDataEvent CurrentSourceDataEvent
        {
            get { return sourceDataEvent; }
            set
            {
                sourceDataEvent = value;
                OnPropertyChanged(nameof(CurrentSourceDataEvent));
            }
        }

        public SourceRepositoryCitation CurrentSourceRepositoryCitation
        {
            get { return sourceRepositoryCitation; }
            set
            {
                if (sourceRepositoryCitation != value)
                {
                    sourceRepositoryCitation = value;
                    CurrentCallNumber = sourceRepositoryCitation?.CallNumbers.FirstOrDefault();
                    OnPropertyChanged(nameof(CurrentSourceRepositoryCitation));
                    // If the lookup yields a different repository, the CurrentRepository setter
                    // writes that repository's id, or an empty string for null, back into this
                    // citation.
                    CurrentRepository = Data.Instance.Repositories.Find(sourceRepositoryCitation?.Repository, null);
                }
            }
        }

        public CallNumber CurrentCallNumber
        {
            get { return callNumber; }
            set
            {
                callNumber = value;
                OnPropertyChanged(nameof(CurrentCallNumber));
            }
        }

        public Repository CurrentRepository
        {
            get { return repository; }
            set
            {
                if (repository != value)
                {
                    repository = value;
                    OnPropertyChanged(nameof(CurrentRepository));
                    // With no citation selected, the repository is only selected and no citation
                    // is updated.
                    if (sourceRepositoryCitation != null)
                    {
                        sourceRepositoryCitation.Repository = repository == null ? string.Empty : repository.Id;
                        // nameof(Repository) yields "Repository", the citation's property name, so
                        // bindings on that property refresh.
                        sourceRepositoryCitation.OnPropertyChanged(nameof(Repository));
                    }
                }
            }
        }
        #endregion accessor methods

        #region event handlers

        private void OnApplicationViewManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only changes of the shown view matter; other property changes are ignored.
            if (e.PropertyName == nameof(ApplicationViewManager.CurrentView))
            {
                switch (ApplicationViewManager.Instance.CurrentView)
                {
                    case ApplicationViewManager.ApplicationView.Sources:
                        CurrentSourceChanged();
                        break;
                    default:
                        // Leaving the Sources view drops the source, data event and repository by
                        // field writes, without notifications.
                        ClearCurrentProperties();
                        break;
                }
            }
        }

        private void OnSourceViewManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(SourceViewManager.CurrentView))
            {
                switch (SourceViewManager.Instance.CurrentView)
                {
                    // Only entering the edit view refreshes the data event; the other source views
                    // leave the selection alone.
                    case SourceViewManager.SourceView.SourceEdit:
                        CurrentSourceChanged();
                        break;
                }
            }
        }
        #endregion event handlers

        #region utility functions
        private void ClearCurrentProperties()
        {
            repository = null;
            sourceDataEvent = null;
            source = null;
        }

        /// <summary>
        /// Called when <see cref="Current"/> or <see cref="SourceViewManager.CurrentView"/> changes.
        /// Selects the first data event of the current source while the edit view is shown.
        /// </summary>
        private void CurrentSourceChanged()
        {
            if (SourceViewManager.Instance.CurrentView == SourceViewManager.SourceView.SourceEdit)
            {
                if (source != null)
                {
                    CurrentSourceDataEvent = source.DataEvents.FirstOrDefault();
                }
                else
                {
                    CurrentSourceDataEvent = null;
                }

                // Raised although Current itself is unchanged, so bindings that read through it
                // refresh.
                OnPropertyChanged(nameof(Current));
            }
        }
        #endregion utility functions

        #region command line functions

        internal void AddDataEvent()
        {
            SourceDataEvent de;
            // With no source there is nothing to add the event to, so the method returns.
            if (source != null)
            {
                de = new SourceDataEvent();
            }
            else
            {
                return;
            }
            source.DataEvents.Add(de);
            CurrentSourceDataEvent = de;
        }

        internal void RemoveDataEvent()
        {
            if (sourceDataEvent != null)
            {
                source.DataEvents.Remove(sourceDataEvent);
                // The selection moves to the last event left. For example, removing the second of
                // three selects the former third, and removing the only one selects null.
                CurrentSourceDataEvent = source.DataEvents.LastOrDefault();
                OnPropertyChanged(nameof(Current));
            }
        }

        internal void AddRepository()
        {
            SourceRepositoryCitation sr;
            if (source != null)
            {
                sr = new SourceRepositoryCitation();
            }
            else
            {
                return;
            }
            source.Repositories.Add(sr);
            // Selecting the new citation also selects its first call number and looks up its
            // repository id.
            CurrentSourceRepositoryCitation = sr;
        }

        internal void RemoveRepository()
        {
            if (sourceRepositoryCitation != null)
            {
                source.Repositories.Remove(sourceRepositoryCitation);
                CurrentSourceRepositoryCitation = source.Repositories.LastOrDefault();
                OnPropertyChanged(nameof(Current));
            }
        }

        internal void AddCallNumber()
        {
            CallNumber cn;
            // A call number belongs to a citation, so both a source and a selected citation are
            // required.
            if (source != null && sourceRepositoryCitation != null)
            {
                cn = new CallNumber();
            }
            else
            {
                return;
            }
            sourceRepositoryCitation.CallNumbers.Add(cn);
            CurrentCallNumber = cn;
        }
        internal void RemoveCallNumber()
        {
            if (callNumber != null)
            {
                sourceRepositoryCitation.CallNumbers.Remove(callNumber);
                // Same rule as for data events: the last remaining call number, or null when the
                // list is empty.
                CurrentCallNumber = sourceRepositoryCitation.CallNumbers.LastOrDefault();
                // Notifies on the citation so views bound through it pick up the changed
                // call-number list.
                OnPropertyChanged(nameof(CurrentSourceRepositoryCitation));
            }
        }

        /// <summary>
        /// The new source joins the tree and becomes the current source.
        /// </summary>
        internal void NewSource()
        {
            Source s = new Source();
            Data.Instance.Sources.Add(s);
            // Becoming current selects its first citation and, in the edit view, its first data
            // event.
            Current = s;
        }

        /// <summary>
        /// Every citation of the current source cites the replacement instead; the replaced source
        /// leaves the tree and the replacement becomes the current source.
        /// </summary>
        internal void ReplaceSource(Source replacement)
        {
            // Captured before Current changes, since the loop and the event both need the old
            // source.
            Source replaced = source;
            // Searches citations in the whole family view, not only those of the current source;
            // ids are compared with string equality.
            foreach (Citation c in FamilyTreeContext.Instance.GetFamilyView().AllCitations().Where(cited => cited.Source == replaced.Id))
            {
                c.Source = replacement.Id;
            }
            Data.Instance.Sources.Remove(replaced);
            Current = replacement;
            // Raised last, after the references are rewritten and the replacement is selected.
            AppEventManager.Instance.OnSourceReplaced(replaced, replacement);
        }

        /// <summary>
        /// Every source kept in the current repository is kept in the replacement instead; the
        /// replaced repository leaves the tree and the replacement becomes the current one.
        /// </summary>
        internal void ReplaceRepository(Repository replacement)
        {
            Repository replaced = repository;
            // Covers the citations of every source. For example, two sources that both cite the
            // replaced repository both end up naming the replacement.
            foreach (SourceRepositoryCitation sr in Data.Instance.Sources.SelectMany(s => s.Repositories).Where(kept => kept.Repository == replaced.Id))
            {
                sr.Repository = replacement.Id;
            }
            Data.Instance.Repositories.Remove(replaced);
            // Selecting the replacement also writes its id into the selected citation, if there is
            // one.
            CurrentRepository = replacement;
            AppEventManager.Instance.OnRepositoryReplaced(replaced, replacement);
        }

        internal void NewRepository()
        {
            Repository r = new Repository();
            Data.Instance.Repositories.Add(r);
            // When a citation is selected, the new repository's id is written into it through the
            // setter.
            CurrentRepository = r;
        }
        internal void DeleteRepository()
        {
            // Deleting requires a selected source, because in-use checking excludes that source's
            // selected citation.
            if (source == null)
            {
                return;
            }
            else  
            { 
                // The repository selected, the one the selected citation names.
                Repository r = repository;
                if (r == null)
                {
                    return;
                }
                // The selected citation is skipped, so a repository referenced only by that
                // citation does not count as in use below.
                // Ordinal, case-sensitive match of repository ids across every citation of every
                // source.
                bool inUse = Data.Instance.Sources.Any((Source s) => s.Repositories.Any((SourceRepositoryCitation sr) => sr != sourceRepositoryCitation && String.Equals(sr.Repository, r.Id, StringComparison.Ordinal)));
                if (inUse == false)
                {
                    // Deletion happens only when no source uses the repository and the user
                    // answers Yes; clearing the selection then also blanks the id in the selected
                    // citation. Otherwise the repository stays selected.
                    if (MessageBox.WPFMessageBox.Show(Resources.Sources_ConfirmDeleteRepository,Resources.Sources_Repository,
                        MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
                    {
                        CurrentRepository = null;
                        Data.Instance.Repositories.Remove(r);
                    }
                }
                else return;
            }
        }
        #endregion command line functions
    }
}
