/*
 * Copies the field values of an updated object onto an existing object of the same kind, so the
 * existing instance stays in place and only its contents change. Each merge entry point sets
 * SuspendPropertyChangedEvent on the target first. It then copies scalar fields through small
 * cast-and-assign helpers and recurses into nested places, dates, note lists, multimedia names and
 * custom ids through their own merge methods. Finally it clears the flag. Nested objects are
 * suspended and resumed on their own, so a file's place or a citation's date is switched back on
 * before its owner is. Every helper takes object and casts it to a concrete type, so an argument
 * of the wrong type throws InvalidCastException.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.ComponentModel;

using Telvozo.MyFamilyTree;

namespace App.Merging
{
    /// <summary>
    /// Apart from the constructor, every member is static and there are no fields, so no state is
    /// carried from one merge call to the next.
    /// </summary>
    internal class ObjectMerger
    {
        #region Methods

        /// <summary>
        /// Both arguments must be PackagedFileProperties, and both must have non-null PlaceDetails
        /// and Date, because the nested merges dereference those objects at once. No try/finally
        /// surrounds the steps, so an exception partway leaves existing with the flag still set and
        /// only the earlier fields copied.
        /// </summary>
        internal static void Map(object existing, object updated)
        {
            // The flag is set before any assignment and cleared after the last nested merge, so
            // whatever PropertyChangedBase holds back while it is set covers every field written
            // here.
            SetSuspendEvents(existing, true);
            // A (string) cast on an object lets null through unchanged, so a null description in
            // updated overwrites a non-null one in existing.
            SetFileDescription(existing, ((PackagedFileProperties)updated).Description);
            SetFileMultimediaType(existing, GetFileMultimediaType(updated));
            SetCustomMultimediaType(existing, GetCustomMultimediaType(updated));
            ((PackagedFileProperties)existing).Rating = (((PackagedFileProperties)updated).Rating);
            ((PackagedFileProperties)existing).Title = (((PackagedFileProperties)updated).Title);
            // The Place that existing already references is filled in rather than replaced, so any
            // holder of that reference sees the new values.
            MergePlaceDetails(GetPlaceDetails(existing), GetPlaceDetails(updated));
            // The same holds for the date: existing keeps its CustomDate instance and
            // MergeCustomDate writes every start and end field into it.
            MergeCustomDate(GetFileDate(existing), GetFileDate(updated));
            ((PropertyChangedBase)existing).SuspendPropertyChangedEvent = (false);
        }

        /// <summary>
        /// Besides Citation, both arguments must also cast to IMultimedia and ObjectBase, because
        /// the multimedia and custom-id steps at the end use those casts.
        /// </summary>
        internal static void MergeCitation(object existing, object updated)
        {
            SetSuspendEvents(existing, true);
            SetCitationPage(existing, GetCitationPage(updated));
            SetCitationSource(existing, ((Citation)updated).Source);
            SetCustomReference(existing, GetCustomReference(updated));
            ((Citation)existing).Event = (GetCitationEvent(updated));
            SetCustomEvent(existing, GetCustomEvent(updated));
            SetCitationRole(existing, GetCitationRole(updated));
            SetCustomRole(existing, ((Citation)updated).CustomRole);
            ((Citation)existing).Quality = (GetCitationQuality(updated));
            // The ActualTexts, Notes and Date objects of existing are the targets, so existing
            // keeps those instances and only their contents are replaced.
            MergeActualTextsEntry(GetActualTexts(existing), ((Citation)updated).ActualTexts);
            MergeNotesEntry(GetCitationNotes(existing), GetCitationNotes(updated));
            // Existing's date is read directly and updated's through a helper, but both are the
            // Date property. Neither may be null, since MergeCustomDate dereferences both.
            MergeCitationDate(((Citation)existing).Date, GetCitationDate(updated));
            // Multimedia names and custom ids are merged while existing is still suspended, so the
            // flag is cleared only after every nested step has finished.
            MergeMultimediaEntry(existing, updated);
            MergeCustomIdsEntry(existing, updated);
            SetSuspendEvents(existing, false);
        }

        /// <summary>
        /// Every field is assigned even when it already matches, and no value is checked. Whatever
        /// updated holds for the end parts, including unset ones, overwrites existing. For example,
        /// a single date in updated clears a range end that existing had before.
        /// </summary>
        internal static void MergeCustomDate(object existing, object updated)
        {
            SetSuspendEvents(existing, true);
            ((CustomDate)existing).StartDay = (((CustomDate)updated).StartDay);
            SetStartMonth(existing, GetStartMonth(updated));
            ((CustomDate)existing).StartYear = (((CustomDate)updated).StartYear);
            ((CustomDate)existing).StartEra = (GetStartEra(updated));
            ((CustomDate)existing).StartTime = ((CustomDate)updated).StartTime;
            SetIsStartDayLeap(existing, GetIsStartDayLeap(updated));
            ((CustomDate)existing).IsStartMonthLeap = (GetIsStartMonthLeap(updated));
            SetIsStartYearDual(existing, ((CustomDate)updated).IsStartYearDual);
            ((CustomDate)existing).EndDay = (((CustomDate)updated).EndDay);
            SetEndMonth(existing, GetEndMonth(updated));
            ((CustomDate)existing).EndYear = ((CustomDate)updated).EndYear;
            SetEndEra(existing, ((CustomDate)updated).EndEra);
            ((CustomDate)existing).EndTime = ((CustomDate)updated).EndTime;
            ((CustomDate)existing).IsEndDayLeap = (GetIsEndDayLeap(updated));
            SetIsEndMonthLeap(existing, GetIsEndMonthLeap(updated));
            ((CustomDate)existing).IsEndYearDual = GetIsEndYearDual(updated);
            SetDateDescriptor(existing, GetDateDescriptor(updated));
            // The obsolete calendar type is copied along with StartCalendar and EndCalendar, so
            // afterwards all three calendar fields in existing match updated.
            SetObsoleteCalendarType(existing, GetObsoleteCalendarType(updated));
            SetStartCalendar(existing, ((CustomDate)updated).StartCalendar);
            SetEndCalendar(existing, GetEndCalendar(updated));
            // Text is copied as its own field after the structured parts; nothing here rebuilds it
            // from them.
            SetDateText(existing, GetDateText(updated));
            ((PropertyChangedBase)existing).SuspendPropertyChangedEvent = (false);
        }

        /// <summary>
        /// Created and LastSaved are also taken from updated, so existing ends up with updated's
        /// timestamps instead of keeping its own.
        /// </summary>
        internal static void MergePlace(object existing, object updated)
        {
            SetSuspendEvents(existing, true);
            SetPlaceDescription(existing, GetPlaceDescription(updated));
            ((Place)existing).Latitude = (string)GetLatitude(updated);
            SetLongitude(existing, GetLongitude(updated));
            // Only a cast is applied to the BoundingBox from updated; the merger builds no new
            // BoundingBox of its own.
            SetBoundingBox(existing, GetBoundingBox(updated));
            SetLastSaved(existing, GetLastSaved(updated));
            SetCreated(existing, ((ObjectBase)updated).Created);
            ((Place)existing).Format = (string)GetFormat(updated);
            SetLanguage(existing, GetLanguage(updated));
            // Custom ids are cleared and rebuilt before the notes are merged. Both steps run while
            // existing is still suspended.
            MergeCustomIdsEntry(existing, updated);
            MergeNotesEntry(GetPlaceNotes(existing), GetPlaceNotes(updated));
            SetSuspendEvents(existing, false);
        }

        /// <summary>
        /// The arguments are NoteCollection objects, and the work is done on their Notes members.
        /// </summary>
        internal static void MergeNotes(object existing, object updated)
        {
            SetSuspendEvents(existing, true);
            #region Synchronize notes
            // Notes are handed over through ReplaceAll with no merging note by note, unlike places
            // and dates, which are copied field by field.
            global::CollectionUtilities.CollectionExtensions.ReplaceAll<Note>(((NoteCollection)existing).Notes, ((NoteCollection)updated).Notes);
            #endregion
            SetSuspendEvents(existing, false);
        }

        /// <summary>
        /// The same existing object is cast to PropertyChangedBase here and to FlatNoteCollection
        /// in MergeFlatNotes, so it must be both.
        /// </summary>
        internal static void MergeActualTexts(object existing, object updated)
        {
            ((PropertyChangedBase)existing).SuspendPropertyChangedEvent = true;
            // Moving the content is left entirely to the collection's own ReplaceAllFrom.
            MergeFlatNotes(existing, updated);
            SetSuspendEvents(existing, false);
        }

        /// <summary>
        /// The citation list is passed whole to ReplaceAll; MergeCitation is not applied to each
        /// entry. Field-level merging of a single citation happens only when MergeCitation is
        /// called directly.
        /// </summary>
        internal static void MergeCitations(object existing, object updated)
        {
            ((PropertyChangedBase)existing).SuspendPropertyChangedEvent = true;
            global::CollectionUtilities.CollectionExtensions.ReplaceAll<Citation>(((CitationCollection)existing).Citations, ((CitationCollection)updated).Citations);
            SetSuspendEvents(existing, false);
        }
        #endregion

        #region Custom methods

        /// <summary>
        /// Multimedia holds file names as strings, so this replaces which files are referenced, not
        /// any file data. Both objects only need to implement IMultimedia.
        /// </summary>
        private static void MergeMultimedia(object existing, object updated)
        {
            // Map filename items:
            global::CollectionUtilities.CollectionExtensions.ReplaceAll<string>(((IMultimedia)existing).Multimedia, ((IMultimedia)updated).Multimedia);
        }

        /// <summary>
        /// New CustomUniqueId objects are built instead of reusing updated's, so a later edit to
        /// one object's ids does not reach the other. Order follows updated, and duplicates are
        /// copied as duplicates. Example: existing [A, B] merged with updated [C] gives existing
        /// [C]. An empty list in updated leaves existing with none.
        /// </summary>
        internal static void MergeCustomIds(object existing, object updated)
        {
            // copy custom ids individually, clearing first (no merging)
            ClearCustomIds(((ObjectBase)existing).CustomIds);
            // If existing and updated are the same object, the clear above has already emptied the
            // list being looped over, so nothing is added back and the ids end up empty.
            foreach (var id in ((ObjectBase)updated).CustomIds)
            {
                ((ObjectBase)existing).CustomIds.Add(new CustomUniqueId() { Id = (string)GetCustomUniqueId(id), Type = id.Type, Kind = GetIdKind(id), });
            }
        }

        /// <summary>
        /// Constructing an instance runs InitializeStatics. The static merge methods never call it,
        /// so a merge made without an instance does not trigger it.
        /// </summary>
        public ObjectMerger()
        {
            InitializeStatics();
        }
        #endregion

        #region Accessors

        /// <summary>
        /// A null item throws NullReferenceException here, which is one reason nested places and
        /// dates must already exist before they are merged.
        /// </summary>
        internal static void SetSuspendEvents(object item, bool value)
        {
            ((PropertyChangedBase)item).SuspendPropertyChangedEvent = value;
        }

        internal static void SetFileDescription(object item, object value)
        {
            ((PackagedFileProperties)item).Description = ((string)value);
        }

        /// <summary>
        /// Getters return object for string fields so the paired setters can cast back with
        /// (string), while enum, int, bool and DateTime fields keep their real types.
        /// </summary>
        internal static MultimediaType GetFileMultimediaType(object item)
        {
            return ((PackagedFileProperties)item).MultimediaType;
        }

        internal static void SetFileMultimediaType(object item, MultimediaType value)
        {
            ((PackagedFileProperties)item).MultimediaType = value;
        }

        internal static object GetCustomMultimediaType(object item)
        {
            return ((PackagedFileProperties)item).CustomMultimediaType;
        }

        internal static void SetCustomMultimediaType(object item, object value)
        {
            ((PackagedFileProperties)item).CustomMultimediaType = ((string)value);
        }

        /// <summary>
        /// Returns the nested Place reference itself, so merging into it changes the object that
        /// existing already points to.
        /// </summary>
        internal static object GetPlaceDetails(object item)
        {
            return ((PackagedFileProperties)item).PlaceDetails;
        }

        /// <summary>
        /// This is only a pass-through to MergePlace; wrappers like this and the Entry methods add
        /// no logic of their own.
        /// </summary>
        internal static void MergePlaceDetails(object existing, object updated)
        {
            MergePlace(existing, updated);
        }

        internal static object GetFileDate(object item)
        {
            return ((PackagedFileProperties)item).Date;
        }

        internal static object GetCitationPage(object item)
        {
            return ((Citation)item).Page;
        }

        internal static void SetCitationPage(object item, object value)
        {
            ((Citation)item).Page = ((string)value);
        }

        internal static void SetCitationSource(object item, object value)
        {
            ((Citation)item).Source = ((string)value);
        }

        internal static object GetCustomReference(object item)
        {
            return ((Citation)item).CustomReference;
        }

        internal static void SetCustomReference(object item, object value)
        {
            ((Citation)item).CustomReference = ((string)value);
        }

        internal static EventType GetCitationEvent(object item)
        {
            return ((Citation)item).Event;
        }

        internal static object GetCustomEvent(object item)
        {
            return ((Citation)item).CustomEvent;
        }

        internal static void SetCustomEvent(object item, object value)
        {
            ((Citation)item).CustomEvent = ((string)value);
        }

        internal static Role GetCitationRole(object item)
        {
            return ((Citation)item).Role;
        }

        internal static void SetCitationRole(object item, Role value)
        {
            ((Citation)item).Role = value;
        }

        internal static void SetCustomRole(object item, object value)
        {
            ((Citation)item).CustomRole = ((string)value);
        }

        internal static Quality GetCitationQuality(object item)
        {
            return ((Citation)item).Quality;
        }

        /// <summary>
        /// Returned as object, and later cast to FlatNoteCollection and PropertyChangedBase in
        /// MergeActualTexts.
        /// </summary>
        internal static object GetActualTexts(object item)
        {
            return ((Citation)item).ActualTexts;
        }

        internal static void MergeActualTextsEntry(object existing, object updated)
        {
            MergeActualTexts(existing, updated);
        }

        /// <summary>
        /// Returned as object, and later cast to NoteCollection in MergeNotes.
        /// </summary>
        internal static object GetCitationNotes(object item)
        {
            return ((Citation)item).Notes;
        }

        internal static void MergeNotesEntry(object existing, object updated)
        {
            MergeNotes(existing, updated);
        }

        /// <summary>
        /// The value is passed as updated to MergeCustomDate, so a null date here fails at its
        /// first field read.
        /// </summary>
        internal static object GetCitationDate(object item)
        {
            return ((Citation)item).Date;
        }

        internal static void MergeCitationDate(object existing, object updated)
        {
            MergeCustomDate(existing, updated);
        }

        internal static void MergeMultimediaEntry(object existing, object updated)
        {
            MergeMultimedia(existing, updated);
        }

        internal static void MergeCustomIdsEntry(object existing, object updated)
        {
            MergeCustomIds(existing, updated);
        }

        internal static int GetStartMonth(object item)
        {
            return ((CustomDate)item).StartMonth;
        }

        internal static void SetStartMonth(object item, int value)
        {
            ((CustomDate)item).StartMonth = value;
        }

        internal static int GetStartEra(object item)
        {
            return ((CustomDate)item).StartEra;
        }

        internal static bool GetIsStartDayLeap(object item)
        {
            return ((CustomDate)item).IsStartDayLeap;
        }

        internal static void SetIsStartDayLeap(object item, bool value)
        {
            ((CustomDate)item).IsStartDayLeap = value;
        }

        internal static bool GetIsStartMonthLeap(object item)
        {
            return ((CustomDate)item).IsStartMonthLeap;
        }

        internal static void SetIsStartYearDual(object item, bool value)
        {
            ((CustomDate)item).IsStartYearDual = value;
        }

        internal static int GetEndMonth(object item)
        {
            return ((CustomDate)item).EndMonth;
        }

        internal static void SetEndMonth(object item, int value)
        {
            ((CustomDate)item).EndMonth = value;
        }

        internal static void SetEndEra(object item, int value)
        {
            ((CustomDate)item).EndEra = value;
        }

        internal static bool GetIsEndDayLeap(object item)
        {
            return ((CustomDate)item).IsEndDayLeap;
        }

        internal static bool GetIsEndMonthLeap(object item)
        {
            return ((CustomDate)item).IsEndMonthLeap;
        }

        internal static void SetIsEndMonthLeap(object item, bool value)
        {
            ((CustomDate)item).IsEndMonthLeap = value;
        }

        internal static bool GetIsEndYearDual(object item)
        {
            return ((CustomDate)item).IsEndYearDual;
        }

        internal static DateDescriptor GetDateDescriptor(object item)
        {
            return ((CustomDate)item).DateDescriptor;
        }

        internal static void SetDateDescriptor(object item, DateDescriptor value)
        {
            ((CustomDate)item).DateDescriptor = value;
        }

        internal static CalendarDescriptor GetObsoleteCalendarType(object item)
        {
            return ((CustomDate)item).ObsoleteCalendarType;
        }

        internal static void SetObsoleteCalendarType(object item, CalendarDescriptor value)
        {
            ((CustomDate)item).ObsoleteCalendarType = value;
        }

        internal static void SetStartCalendar(object item, CalendarDescriptor value)
        {
            ((CustomDate)item).StartCalendar = value;
        }

        internal static CalendarDescriptor GetEndCalendar(object item)
        {
            return ((CustomDate)item).EndCalendar;
        }

        internal static void SetEndCalendar(object item, CalendarDescriptor value)
        {
            ((CustomDate)item).EndCalendar = value;
        }

        internal static object GetDateText(object item)
        {
            return ((CustomDate)item).Text;
        }

        internal static void SetDateText(object item, object value)
        {
            ((CustomDate)item).Text = ((string)value);
        }

        internal static object GetPlaceDescription(object item)
        {
            return ((Place)item).Description;
        }

        internal static void SetPlaceDescription(object item, object value)
        {
            ((Place)item).Description = ((string)value);
        }

        internal static object GetLatitude(object item)
        {
            return ((Place)item).Latitude;
        }

        internal static object GetLongitude(object item)
        {
            return ((Place)item).Longitude;
        }

        internal static void SetLongitude(object item, object value)
        {
            ((Place)item).Longitude = ((string)value);
        }

        internal static object GetBoundingBox(object item)
        {
            return ((Place)item).BoundingBox;
        }

        internal static void SetBoundingBox(object item, object value)
        {
            ((Place)item).BoundingBox = ((BoundingBox)value);
        }

        /// <summary>
        /// The timestamps live on ObjectBase, so these helpers work for any merged type derived
        /// from it, not only Place.
        /// </summary>
        internal static DateTime GetLastSaved(object item)
        {
            return ((ObjectBase)item).LastSaved;
        }

        internal static void SetLastSaved(object item, DateTime value)
        {
            ((ObjectBase)item).LastSaved = value;
        }

        internal static void SetCreated(object item, DateTime value)
        {
            ((ObjectBase)item).Created = value;
        }

        internal static object GetFormat(object item)
        {
            return ((Place)item).Format;
        }

        internal static object GetLanguage(object item)
        {
            return ((Place)item).Language;
        }

        internal static void SetLanguage(object item, object value)
        {
            ((Place)item).Language = ((string)value);
        }

        internal static object GetPlaceNotes(object item)
        {
            return ((Place)item).Notes;
        }

        /// <summary>
        /// Unlike MergeNotes, this calls a method on FlatNoteCollection itself rather than the
        /// shared ReplaceAll extension.
        /// </summary>
        internal static void MergeFlatNotes(object existing, object updated)
        {
            ((FlatNoteCollection)existing).ReplaceAllFrom(((FlatNoteCollection)updated));
        }

        /// <summary>
        /// The cast means CustomIds must be a Collection&lt;CustomUniqueId&gt; or a type derived
        /// from it.
        /// </summary>
        internal static void ClearCustomIds(object item)
        {
            ((Collection<CustomUniqueId>)item).Clear();
        }

        /// <summary>
        /// Read once per id in MergeCustomIds and cast to string there to fill the new entry's Id.
        /// </summary>
        internal static object GetCustomUniqueId(object item)
        {
            return ((CustomUniqueId)item).Id;
        }

        internal static void SetCustomUniqueId(object item, object value)
        {
            ((CustomUniqueId)item).Id = ((string)value);
        }

        internal static IdKind GetIdKind(object item)
        {
            return ((CustomUniqueId)item).Kind;
        }

        internal static void DisposeItem(object item)
        {
            ((IDisposable)item).Dispose();
        }

        /// <summary>
        /// Called from the constructor; it forwards to Startup.Bootstrapper and does nothing else
        /// here.
        /// </summary>
        internal static void InitializeStatics()
        {
            global::Startup.Bootstrapper.cwdq();
        }
        #endregion
    }
}
