/*
 * Rebuilds the multimedia list shown on the page and keeps the bound view informed of changes.
 * RefreshMultimedia clears the previous sorting, grouping and filters, then fills a new list only
 * when the navigator's current page is this page; editFlags picks which items are built and how
 * they are grouped. ClearState tears down selection and subscriptions with isResetting raised, and
 * that flag tells RefreshMultimedia and ResetItemAdjustments callers to leave subscriptions and
 * CurrentItem alone. The Raise methods announce property changes by name so bindings re-read their
 * values.
 */
using Core.Linq;
using FamilyLinks;
using FamilyTree.Persistence;
using Navigation;
using ro;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The ViewModel of <see cref="MultimediaPage"/>.
    /// </summary>
    public sealed partial class MultimediaViewModel : IdBase, IDisposable
    {
        /// <summary>
        /// Reloads the multimedia items shown for the current view mode.
        /// </summary>
        internal void RefreshMultimedia()
        {
            var loader = new MultimediaLoader();
            loader.Owner = this;
            // While isResetting is set, the subscription to the previous item is kept, and
            // CurrentItem is not reselected at the end.
            if (!isResetting)
            {
                UnsubscribeItemEvents();
                subscribedItem = null;
            }
            // All sorting, grouping and filters are cleared first, so the previous mode's layout
            // does not carry over; each mode below applies its own.
            ReleaseResources();
            ClearSorting(itemSource);
            ClearGrouping(itemSource);
            itemSource.ClearFilters();

            var multimediaItems = new List<MultimediaItemViewModel>();
            if (GetCurrentPage(ViewNavigator.Instance) == GetPage())
            {
                // The tag list is materialized with ToList, so the loader reads a fixed snapshot
                // while items are created in parallel.
                loader.tags = tagItems.Where(CachedDelegates.ItemPredicates.IncludeTag).ToList();
                var mediaFilter = new MediaFilter();
                // Values other than 0 to 4 and 10 add no items, but the saved sort is still
                // applied.
                switch (editFlags)
                {
                    case 0:
                        multimediaItems.AddRange(((FamilyTreeContext)GetContext()).Multimedia.Where(CachedDelegates.ItemPredicates.IncludeFile).AsParallel().Select(loader.CreateItem));
                        break;
                    case 1:
                        // SelectMany with a result selector yields one linked item per multimedia
                        // id of each filtered media item. ToList lets the list be read three times
                        // below.
                        var linkedItems = ((FamilyDataQueries)GetDataQueries(GetContext())).FilteredMediaItems().SelectMany(CachedDelegates.ItemPredicates.GetMultimediaIds, CachedDelegates.ItemPredicates.CreateLinkedItem).ToList();
                        // The distinct file names of the linked items become the names that
                        // mediaFilter.Matches checks.
                        mediaFilter.Names = linkedItems.Select(CachedDelegates.ItemPredicates.GetItemFileName).Distinct().ToList();
                        var otherItems = FamilyTreeContext.Instance.Multimedia.Where(CachedDelegates.ItemPredicates.IncludeOtherFile).Where(mediaFilter.Matches).Select(CachedDelegates.ItemPredicates.CreateOtherItem);
                        Parallel.ForEach(SequenceExtensions.Partition(linkedItems, AppOptions.GetPartitionSize()).ToList(), AppOptions.Options, batch => loader.ProcessBatch(batch));
                        multimediaItems.AddRange(linkedItems);
                        multimediaItems.AddRange(otherItems);
                        ApplyGroup(itemSource, new string[] { Localization3.StringTable.GetString(208376) });
                        break;
                    case 2:
                        multimediaItems.AddRange(((FamilyTreeContext)GetContext()).Multimedia.Where(CachedDelegates.ItemPredicates.IncludeFolderFile).AsParallel().Select(loader.CreateFolderItem));
                        itemSource.SetGroups(new string[] { (string)DecodeString(207916), (string)DecodeString(208388) });
                        break;
                    case 3:
                        multimediaItems.AddRange(((FamilyTreeContext)GetContext()).Multimedia.Where(CachedDelegates.ItemPredicates.IncludeDetailFile).AsParallel().Select(loader.CreateDetailItem));
                        // This mode uses four grouping levels, against two in modes 2 and 4 and
                        // one in mode 1.
                        itemSource.SetGroupPath(new string[] { (string)DecodeString(207916), (string)DecodeString(207944), (string)DecodeString(13842), (string)DecodeString(13924) });
                        break;
                    case 4:
                        multimediaItems.AddRange(((FamilyTreeContext)GetContext()).Multimedia.Where(CachedDelegates.ItemPredicates.IncludeTypedFile).AsParallel().Select(loader.CreateTypedItem));
                        ApplyGroups(itemSource, new string[] { (string)DecodeString(207916), (string)DecodeString(208346) });
                        break;
                    case 10:
                        // The person shown is taken from the context's current person on every
                        // refresh of this mode.
                        CurrentPerson = ((FamilyTreeContext)GetContext()).People.Current;
                        // With no multimedia in the context, the person mode adds nothing.
                        if (((FamilyTreeContext)GetContext()).Multimedia.Any())
                        {
                            var fileNameMatcher = new FileNameMatcher();

                            var facts = currentPerson.Facts;
                            var citationFacts = facts?.SelectMany((Fact fact) => fact.Citations.Citations) ?? new List<Citation>();
                            var factCitationIds = citationFacts?.SelectMany((Citation citation) => citation.Multimedia) ?? new List<string>();
                            var factIds = facts?.SelectMany((Fact fact) => fact.Multimedia) ?? new List<string>();

                            var names = ((NameCollection)GetNames(currentPerson))?.Names;
                            var namesCitation = names?.SelectMany((Name name) => name.Citations.Citations);
                            var nameIds = namesCitation?.SelectMany((Citation citation) => citation.Multimedia) ?? new List<string>();

                            var citations = ((CitationCollection)GetCitations(currentPerson))?.Citations;
                            var citationIds = citations?.SelectMany((Citation citation) => citation.Multimedia) ?? new List<string>();

                            // Allowed names combine ids from facts, fact citations, name
                            // citations, person citations and the person's own multimedia.
                            // Duplicates are kept, and Concat is lazy.
                            fileNameMatcher.AllowedNames = factIds.Concat(factCitationIds).Concat(nameIds).Concat(citationIds).Concat(currentPerson.Multimedia);
                            multimediaItems.AddRange(FamilyTreeContext.Instance.Multimedia.Where(CachedDelegates.ItemPredicates.IncludePersonFile).AsParallel().Where(fileNameMatcher.MatchesFileName).Select(loader.CreatePersonItem));
                        }
                        break;
                }

                // A blank sortProperty leaves the items unsorted; otherwise sortAscending picks
                // the direction.
                if (!string.IsNullOrWhiteSpace(sortProperty))
                {
                    itemSource.SortBy(sortProperty, sortAscending ? ListSortDirection.Ascending : ListSortDirection.Descending);
                }
            }

            itemSource.SetItems(multimediaItems);
            RaiseEditablePropertiesChanged();
            ResetItemAdjustments();
            if (!isResetting)
            {
                // Selection is restored by searching the new items with MatchesItem, and it is
                // skipped during a reset.
                CurrentItem = itemSource.FindItem(null, MatchesItem);
                UpdateSelection();
            }
        }

        /// <summary>
        /// Raises PropertyChanged for the named property of this view model, the sender.
        /// </summary>
        void NotifyPropertyChanged(object sender, string propertyName)
        {
            // The sender argument is ignored; the event is always raised for this view model.
            OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event for the view properties.
        /// </summary>
        void RaiseAllPropertiesChanged()
        {
            NotifyPropertyChanged(this, Localization3.StringTable.GetString(208408));
            OnPropertyChanged(Localization3.StringTable.GetString(208252));
            NotifyPropertyChanged(this, Localization3.StringTable.GetString(208432));
            NotifyPropertyChanged(this, DecodeString(208458));
            NotifyPropertyChanged(this, Localization3.StringTable.GetString(208476));
            NotifyPropertyChanged(this, DecodeString(208500));
            NotifyPropertyChanged(this, DecodeString(208528));
            OnPropertyChanged((string)DecodeString(208218));
            // Crop and magnifier hooks run after the notifications, and only for a feature that is
            // disabled.
            if (!EnableCrop)
            {
                OnCropDisabled();
            }
            if (!EnableMagnifier)
            {
                OnMagnifierDisabled();
            }
        }

        /// <summary>
        /// Resets the edit flags.
        /// </summary>
        private void ResetFlags()
        {
            // Clearing isDirty and isPendingSave drops any record of unsaved edits; nothing is
            // saved here.
            isRotated = false;
            isCropChanged = false;
            isAdjustmentChanged = false;
            isSharpnessChanged = false;
            isSoftnessChanged = false;
            isPendingSave = false;
            isDirty = false;
        }

        /// <summary>
        /// Resets the image adjustments of the <see cref="CurrentItem"/> to zero.
        /// </summary>
        private void ResetItemAdjustments()
        {
            // The counter and pending adjustment are cleared even when no item is subscribed.
            adjustmentCount = 0;
            pendingAdjustment = null;
            if (subscribedItem == null)
            {
                return;
            }
            // The item handler is detached while the seven adjustments are zeroed, so
            // OnItemPropertyChanged does not run for each one.
            DetachItemHandler(subscribedItem, OnItemPropertyChanged);
            SetSharpness(CurrentItem, 0f);
            CurrentItem.Softness = 0f;
            SetExposure(CurrentItem, 0f);
            CurrentItem.Contrast = 0f;
            SetHue(CurrentItem, 0f);
            SetSaturation(CurrentItem, 0f);
            CurrentItem.Lightness = 0f;
            // The handler is reattached only on this path, that is, when an item was subscribed.
            subscribedItem.PropertyChanged += OnItemPropertyChanged;
        }

        /// <summary>
        /// Unbinds the bindings and sets all members to <see langword="null"/>.
        /// </summary>
        private void ClearState()
        {
            tagItems.Clear();
            // isInitialized is set to true here, although the state is being cleared.
            isInitialized = true;
            isResetting = true;
            ReleaseDocumentPages();
            // Adjustments are reset before unsubscribing, while subscribedItem still points at the
            // item.
            ResetItemAdjustments();
            UnsubscribeItemEvents();
            subscribedItem = null;
            previousItem = null;
            ClearSorting(itemSource);
            // currentPerson is cleared before the property change is raised, so listeners read
            // no person and the next mode-10 refresh reads the current person again.
            currentPerson = null;
            OnPropertyChanged((string)DecodeString(158012));
            isResetting = false;
            // Both features are disabled before RaiseAllPropertiesChanged, so its final checks
            // call both disable hooks.
            EnableMagnifier = false;
            EnableCrop = false;
            ResetFlags();
            RaiseAllPropertiesChanged();
        }

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event for the editable properties.
        /// </summary>
        private void RaiseEditablePropertiesChanged()
        {
            // RefreshMultimedia calls this after the new items are set, so bindings read values
            // from the rebuilt list.
            NotifyPropertyChanged(this, DecodeString(208552));
            NotifyPropertyChanged(this, DecodeString(208570));
            NotifyPropertyChanged(this, DecodeString(208604));
            NotifyPropertyChanged(this, DecodeString(208620));
            NotifyPropertyChanged(this, DecodeString(208634));
            NotifyPropertyChanged(this, Localization3.StringTable.GetString(208648));
            NotifyPropertyChanged(this, Localization3.StringTable.GetString(208676));
            NotifyPropertyChanged(this, DecodeString(208720));
            NotifyPropertyChanged(this, DecodeString(208742));
            NotifyPropertyChanged(this, DecodeString(208770));
            NotifyPropertyChanged(this, DecodeString(208802));
            NotifyPropertyChanged(this, DecodeString(208836));
            NotifyPropertyChanged(this, DecodeString(208856));
            NotifyPropertyChanged(this, DecodeString(208882));
            OnPropertyChanged((string)DecodeString(208910));
            NotifyPropertyChanged(this, DecodeString(208940));
            OnPropertyChanged((string)DecodeString(208980));
            NotifyPropertyChanged(this, DecodeString(209018));
            OnPropertyChanged((string)DecodeString(209064));
            NotifyPropertyChanged(this, Localization3.StringTable.GetString(209104));
            OnPropertyChanged((string)DecodeString(209152));
            NotifyPropertyChanged(this, DecodeString(209184));
            OnPropertyChanged((string)DecodeString(209218));
            NotifyPropertyChanged(this, DecodeString(208408));
            NotifyPropertyChanged(this, DecodeString(208252));
            OnPropertyChanged((string)DecodeString(208432));
            OnPropertyChanged(Localization3.StringTable.GetString(208458));
            NotifyPropertyChanged(this, DecodeString(208476));
            NotifyPropertyChanged(this, DecodeString(208500));
        }
    }
}
