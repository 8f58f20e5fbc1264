/*
 * Copies values from an updated Citation onto an existing one in place, so code holding the
 * existing instance sees the new data without swapping objects. Map drives the copy and hands
 * notes, date and multimedia to helper mappers, each of which sets SuspendPropertyChangedEvent on
 * its own target before assigning and clears it afterwards.
 */
using System;

namespace Telvozo.MyFamilyTree
{
    class ValueMappers
    {
        /// <summary>
        /// Both arguments must be Citations, or the casts throw InvalidCastException; child notes
        /// and date are updated inside the existing objects rather than replaced.
        /// </summary>
        internal static void Map(Object existing, Object updated)
        {
            Citation e = (Citation)existing;
            Citation u = (Citation)updated;

            e.SuspendPropertyChangedEvent = true;

            e.CustomRole = u.CustomRole;
            e.Event = u.Event;
            e.Page = u.Page;
            e.Quality = u.Quality;
            e.RoleInEvent = u.RoleInEvent;
            e.Source = u.Source;
            e.Text = u.Text;

            MapNotes(e.Notes, u.Notes);
            MapDate(e.Date, u.Date);
            // Passes the citations themselves, not a child, so a Citation must be an
            // ObjectWithMultimediaItemBase for this cast to succeed.
            MapMultimedia(existing, updated);

            e.SuspendPropertyChangedEvent = false;
        }

        /// <summary>
        /// Start and end parts are copied separately, so a ranged date keeps both bounds.
        /// </summary>
        internal static void MapDate(Object existing, Object updated)
        {
            CustomDate e = (CustomDate)existing;
            CustomDate u = (CustomDate)updated;

            e.SuspendPropertyChangedEvent = true;

            e.CalendarType = u.CalendarType;
            e.DateDescriptor = u.DateDescriptor;
            e.EndDay = u.EndDay;
            e.EndEra = u.EndEra;
            e.EndMonth = u.EndMonth;
            e.EndTime = u.EndTime;
            e.EndYear = u.EndYear;
            e.NewYear = u.NewYear;
            e.StartDay = u.StartDay;
            e.StartEra = u.StartEra;
            e.StartMonth = u.StartMonth;
            e.StartTime = u.StartTime;
            e.StartYear = u.StartYear;
            e.Text = u.Text;

            e.SuspendPropertyChangedEvent = false;
        }

        internal static void MapNotes(Object existing, Object updated)
        {
            NoteCollection e = (NoteCollection)existing;
            NoteCollection u = (NoteCollection)updated;

            e.SuspendPropertyChangedEvent = true;
            // Refreshes the existing Notes list from the updated one instead of swapping the
            // reference.
            e.Notes.Refresh(u.Notes);
            e.SuspendPropertyChangedEvent = false;
        }

        private static void MapMultimedia(Object existing, Object updated)
        {
            ObjectWithMultimediaItemBase e = (ObjectWithMultimediaItemBase)existing;
            ObjectWithMultimediaItemBase u = (ObjectWithMultimediaItemBase)updated;

            e.SuspendPropertyChangedEvent = true;
            e.Multimedia.CopyFrom(u.Multimedia);
            e.SuspendPropertyChangedEvent = false;
        }
    }
}
