/*
 * Turns the loader's parsed record tables into model objects: dates, citations, facts, notes and
 * media links, plus thin forwarding helpers used by the reading code. Records refer to one another
 * by one-based indexes, and each chain is walked by reading a record, taking the next index from
 * it, and ending once an index falls outside 1..count of its list. LoadFacts calls BuildDate,
 * LoadCitations and HasUsableDate for each fact, and LoadCitations in turn calls LoadNote,
 * AttachMedia and BuildDate. LoadNote and LoadFlatNote share the static TextBuffer, so each clears
 * it first and copies its text out before returning.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using App.Binary;
using Telvozo.MyFamilyTree;
using DateConversion;
using StringExtensions;

namespace Genealogy11
{
    internal partial class FamilyTreeLoader2
    {
        /// <summary>
        /// Converts a raw date value into a CustomDate, choosing the conversion by the value's type
        /// code; an unknown code yields an empty CustomDate with default fields. Codes 18, 34, 83
        /// and 84 reset the source's type to 0 after reading, so a second call on the same value
        /// falls through to the empty result, while code 1 leaves the type unchanged.
        /// </summary>
        private static CustomDate BuildDate(object a)
        {
            CustomDate result = new CustomDate();
            int type = GetDateValueType(a);

            if (type == 1)
            {
                // For text dates the count field is used as the index of the stored string. Blank
                // or whitespace-only text leaves the result empty instead of TextOnly.
                string text = (string)GetDateByIndex(GetDateValueCount(a));
                if (!IsWhiteSpaceOnly(text))
                {
                    result.DateDescriptor = DateDescriptor.TextOnly;
                    SetCustomDateText(result, text);
                }
                return result;
            }

            if (type == 18)
            {
                CustomDate date = DateFromJulian(((DateValue)a).StartDate, GetDateValueMonth(a));
                // The count field holds the qualifier, 0 for exact through 5 for calculated; any
                // other value keeps whatever descriptor DateFromJulian returned.
                switch (GetDateValueCount(a))
                {
                    case 0:
                        date.DateDescriptor = DateDescriptor.Exact;
                        break;
                    case 1:
                        date.DateDescriptor = DateDescriptor.About;
                        break;
                    case 2:
                        SetCustomDateDescriptor(date, DateDescriptor.After);
                        break;
                    case 3:
                        SetCustomDateDescriptor(date, DateDescriptor.Before);
                        break;
                    case 4:
                        SetCustomDateDescriptor(date, DateDescriptor.Estimated);
                        break;
                    case 5:
                        SetCustomDateDescriptor(date, DateDescriptor.Calculated);
                        break;
                }
                // Resetting the type happens only after the count and month fields have been read.
                SetDateValueType(a, 0);
                return date;
            }

            if (type == 34)
            {
                SetDateValueType(a, 0);
                SetCustomDateDescriptor(result, DateDescriptor.TextOnly);
                // The free text is taken through GetName with selector 3; LoadFacts uses the same
                // helper with selector 2 for places.
                SetCustomDateText(result, GetName(GetDateText(a), 3));
                return result;
            }

            if (type == 83)
            {
                SetDateValueType(a, 0);
                // A two-date range: d comes from the start date with the month field, e from the
                // end date with the start-day field as its second argument. Both serve only to
                // build a phrase, and d is then returned as a text-only date.
                CustomDate d = (CustomDate)CreateCalendarDate(((DateValue)a).StartDate, GetDateValueMonth(a));
                CustomDate e = (CustomDate)CreateCalendarDate(((DateValue)a).EndDate, ((DateValue)a).GetStartDay());

                // An era suffix is loaded only for a date whose start era is 0; otherwise it is
                // empty and the year text carries no suffix.
                string f = GetCustomDateStartEra(d) != 0 ? string.Empty : Localization3.StringTable.GetString(195424);
                string g = GetCustomDateStartEra(e) == 0 ? (string)GetCalendarItem(195424) : string.Empty;

                string i;
                // Year part: one year with its suffix when both ends share a year, otherwise both
                // years and suffixes in a range format. Day and month follow the same rule, so
                // days 3 and 9 of the same month and year give a day range, one month name and one
                // year.
                if (d.StartYear == e.StartYear)
                {
                    i = (string)FormatWithProvider(CultureInfo.InvariantCulture, GetCalendarItem(83472), d.StartYear, f);
                }
                else
                {
                    i = string.Format((IFormatProvider)GetInvariantCulture(), Localization3.StringTable.GetString(195508), new object[] { d.StartYear, f, e.StartYear, g });
                }

                string j;
                if (d.StartDay == e.StartDay)
                {
                    j = (string)FormatTextWithProvider(GetInvariantCulture(), GetCalendarItem(56196), d.StartDay);
                }
                else
                {
                    j = (string)FormatWithProvider(CultureInfo.InvariantCulture, Localization3.StringTable.GetString(195538), d.StartDay, e.StartDay);
                }

                string k;
                if (GetCustomDateStartMonth(d) == GetCustomDateStartMonth(e))
                {
                    // MonthNames is indexed directly by the start month, so a month number outside
                    // the array throws IndexOutOfRangeException.
                    k = (string)((object[])MonthNames)[GetCustomDateStartMonth(d)];
                }
                else
                {
                    k = (string)FormatWithProvider(GetInvariantCulture(), GetCalendarItem(195538), ((object[])MonthNames)[GetCustomDateStartMonth(d)], ((object[])MonthNames)[GetCustomDateStartMonth(e)]);
                }

                // Parts are joined day, month, year with a separator, skipping blank parts.
                SetCustomDateText(d, StringHelpers.JoinNonBlankValues(Localization3.StringTable.GetString(19724), new string[] { j, k, i }));
                d.StartDay = default(int?);
                SetCustomDateStartMonth(d, 0);
                d.StartYear = default(int?);
                SetCustomDateStartEra(d, 1);
                // The structured fields are cleared first and the era set to 1, so only the text
                // describes this date.
                SetCustomDateDescriptor(d, DateDescriptor.TextOnly);
                return d;
            }

            if (type == 84)
            {
                SetDateValueType(a, 0);
                // Span: the start comes from DateFromJulian with the month field as precision; the
                // end is filled only when the end date is nonzero, otherwise the span has no end
                // parts.
                CustomDate span = DateFromJulian(((DateValue)a).StartDate, GetDateValueMonth(a));
                SetCustomDateDescriptor(span, DateDescriptor.Span);
                if (GetDateEndDate(a) != 0d)
                {
                    CustomDate end = (CustomDate)CreateCalendarDate(GetDateEndDate(a), GetDateEndValue(a));
                    // The end parts are copied from the converted end date's End fields, but its
                    // era comes from that date's StartEra.
                    span.EndDay = end.EndDay;
                    SetCustomDateEndMonth(span, end.EndMonth);
                    span.EndYear = end.EndYear;
                    SetCustomDateEndEra(span, GetCustomDateStartEra(end));
                }
                return span;
            }

            return result;
        }

        /// <summary>
        /// Walks the citation chain starting at one-based index a, building one Citation per
        /// record. Each record's GetPage value gives the next index, and an index below 1 or past
        /// the list ends the walk, so an out-of-range a on entry returns an empty list.
        /// </summary>
        private static IEnumerable<Citation> LoadCitations(int a)
        {
            List<Citation> b = new List<Citation>();
            int c = CitationRecords.Count;
            do
            {
                if (a > c || a < 1)
                {
                    break;
                }
                FamilyTreeLoader2.CitationRecord d = CitationRecords[a - 1];
                Citation e = new Citation();
                // LoadNote copies TextBuffer into a new note before returning, so reading the
                // actual text here and the comments below through the same buffer does not mix
                // them.
                e.ActualTexts.Add(new FlatNote()
                {
                    Text = LoadNote(d.ActualText).Text
                });
                e.Page = d.GetReference();
                // Source stays unset when the record's source number has no title in SourceTitles.
                if (SourceTitles.TryGetValue(d.Source, out string f))
                {
                    e.Source = f;
                }
                AttachMedia(d.Multimedia, e);
                e.Notes.Add(LoadNote(d.Comments));
                e.Date = BuildDate(d.Date);
                b.Add(e);
                // The next citation comes from this record's GetPage value, not from a + 1.
                a = d.GetPage();
            }
            while (a >= 1);
            return b;
        }

        /// <summary>
        /// Walks the fact chain at one-based index a through the Citations list, turning each
        /// record into a Fact whose tag comes from the FactTypeRecords entry named by its place
        /// code. A place code outside that list stops the whole walk, not just that record. Records
        /// with no positive start date, no citation and no text passing the blank check are read
        /// but not added.
        /// </summary>
        private static IEnumerable<Fact> LoadFacts(int a, bool b)
        {
            List<Fact> c = new List<Fact>();
            int d = Citations.Count;
            int e = FactTypeRecords.Count;
            do
            {
                if (a > d || a < 1)
                {
                    break;
                }
                // Despite the list's name, its entries are fact records; a is one-based.
                FamilyTreeLoader2.EventRecord3 f = Citations[a - 1];
                if (f.GetPlaceCode() > e || f.GetPlaceCode() < 1)
                {
                    break;
                }
                FamilyTreeLoader2.AttributeRecord g = FactTypeRecords[f.GetPlaceCode() - 1];
                Fact i = new Fact()
                {
                    IsPrimary = true
                };
                // IsFamily is taken from parameter b.
                i.IsFamily = b;
                i.Tag = g.Subtitle;
                i.TagType = GetTextValue(g.Title);
                // Validate runs after the tag fields are set but before date, place, privacy and
                // citations are filled.
                DistanceCalculators.FactValidator.Validate(i, true);
                string j = GetTextValue(f.Description);
                string k = GetName(f.Place, 2);
                // For this one tag the prepared fact i is dropped and a new fact carrying a
                // religious affiliation and a temple looked up from the place is built instead;
                // both branches then advance by GetSortKey.
                if (i.Tag == Localization3.StringTable.GetString(57828))
                {
                    Fact l = new Fact()
                    {
                        Tag = Localization3.StringTable.GetString(57828),
                        ReligiousAffiliation = Localization3.StringTable.GetString(38654),
                        IsPrimary = true
                    };
                    l.PlaceDetails.Description = k;
                    l.Temple = GetTemple(f.Place);
                    l.FactDate = BuildDate(f.Date);
                    // Private is true only when the record's text equals the table string exactly;
                    // any other text means not private.
                    l.Privacy.IsPrivate = f.Private == Localization3.StringTable.GetString(38596);
                    l.Citations.AddRange(LoadCitations(f.Citation));
                    l.Details = j;
                    if (HasUsableDate(f.Date, f.Citation, new string[] { l.PlaceDetails.Description, j }))
                    {
                        c.Add(l);
                    }
                    a = f.GetSortKey();
                }
                else
                {
                    i.FactDate = BuildDate(f.Date);
                    i.PlaceDetails.Description = k;
                    i.Privacy.IsPrivate = f.Private == Localization3.StringTable.GetString(38596);
                    i.Citations.AddRange(LoadCitations(f.Citation));
                    i.Details = j;
                    if (HasUsableDate(f.Date, f.Citation, new string[] { k, j }))
                    {
                        c.Add(i);
                    }
                    a = f.GetSortKey();
                }
            }
            while (a >= 1);
            return c;
        }

        /// <summary>
        /// Walks the media chain from one-based index a and adds to b, which must implement
        /// IMultimedia, the file id of each record found in MediaFiles. Records without an entry
        /// add nothing but still link onward through GetMediaFlagValue.
        /// </summary>
        private static void AttachMedia(int a, object b)
        {
            int count = GetMediaListCount(MediaRecords);
            do
            {
                // A fresh MediaLink per record holds the id that its Matches predicate compares
                // against when searching the packaged files.
                FamilyTreeLoader2.MediaLink link = new FamilyTreeLoader2.MediaLink();
                if (a > count || a < 1)
                {
                    return;
                }
                FamilyTreeLoader2.MediaRecord media = MediaRecords[a - 1];
                if (MediaFiles.TryGetValue(a, out link.expectedId))
                {
                    ((IMultimedia)b).Multimedia.Add(link.expectedId);
                    // Enumerable.First throws InvalidOperationException when no packaged file
                    // matches, so each id in MediaFiles is expected to exist in the data
                    // collection.
                    PackagedFile file = System.Linq.Enumerable.First<PackagedFile>(((DataCollection)dataCollection).PackagedFileCollection, new Func<PackagedFile, bool>(link.Matches));
                    // A primary media record sets the primary image only when b is a Person and
                    // the matched file is a Photo; for a Citation nothing more happens.
                    if (IsMediaPrimaryValue(media))
                    {
                        Person person = b as Person;
                        if (person != null && file is Photo)
                        {
                            SetPersonPrimaryImageId(person, link.expectedId);
                        }
                    }
                }
                a = GetMediaFlagValue(media);
            }
            while (a >= 1);
        }

        /// <summary>
        /// Concatenates the text of a note chain into one FlatNote, taking each record's text from
        /// GetLinkValue and the next index from GetSourceNumber; an out-of-range start gives empty
        /// text.
        /// </summary>
        private static FlatNote LoadFlatNote(int a)
        {
            ClearTextBuffer(TextBuffer);
            int count = Changes.Count;
            // The next index is read before the text is appended, but the loop test checks it only
            // on the following pass.
            while (a <= count && a >= 1)
            {
                FamilyTreeLoader2.ChangeRecord record = Changes[a - 1];
                a = record.GetSourceNumber();
                AppendToBuilder(TextBuffer, GetLinkValue(record));
            }
            FlatNote note = new FlatNote();
            SetFlatNoteText(note, TextBuffer.ToString());
            return note;
        }

        /// <summary>
        /// Same walk as LoadFlatNote, but text comes from GetSourceText, the next index from
        /// GetLinkFlagValue and the bound from GetLinkListCount, and the result is a Note.
        /// </summary>
        private static Note LoadNote(int a)
        {
            ClearTextBuffer(TextBuffer);
            int count = GetLinkListCount(Changes);
            while (a <= count && a >= 1)
            {
                FamilyTreeLoader2.ChangeRecord record = Changes[a - 1];
                a = GetLinkFlagValue(record);
                AppendToBuilder(TextBuffer, record.GetSourceText());
            }
            Note note = new Note();
            SetFlatNoteText(note, TextBuffer.ToString());
            return note;
        }

        /// <summary>
        /// A fact is kept when its date has a positive start, when its citation index is above 0,
        /// or when any given text passes IsNonBlank. For example, start 0 and citation 4 give true
        /// without looking at the texts; start 0 and citation 0 leave the answer to the texts.
        /// </summary>
        private static bool HasUsableDate(object a, int b, params string[] text)
        {
            if (((FamilyTreeLoader2.DateValue)a).StartDate > 0d)
            {
                return true;
            }
            if (b > 0)
            {
                return true;
            }
            return System.Linq.Enumerable.Any<string>(text, new Func<string, bool>(FamilyTreeLoader2.DateFilters.Selectors.IsNonBlank));
        }

        /// <summary>
        /// The constructor only calls RefreshDefaults.
        /// </summary>
        public FamilyTreeLoader2()
        {
            RefreshDefaults();
        }

        /// <summary>
        /// Counts PageKeyMap entries accepted by MatchesValue with expected set to a, multiplies by
        /// 8192 and divides by b with integer division. Multiplying first keeps precision: 3
        /// entries with b = 3000 give 24576 / 3000 = 8, whereas dividing first would give 6; b = 0
        /// throws DivideByZeroException.
        /// </summary>
        internal static int ComputePageCount(int a, int b)
        {
            FamilyTreeLoader2.PageKeyFilter c = new FamilyTreeLoader2.PageKeyFilter();
            c.expected = a;
            return System.Linq.Enumerable.Count<KeyValuePair<int, int>>(PageKeyMap, new Func<KeyValuePair<int, int>, bool>(c.MatchesValue)) * 8192 / b;
        }

        /// <summary>
        /// Adds a name of type c with given names b to person a, skipping null or whitespace b
        /// entirely.
        /// </summary>
        internal static void AddPersonName(object a, object b, NameType c, object d)
        {
            if (string.IsNullOrWhiteSpace((string)b))
            {
                return;
            }
            Name g = new Name();
            // The flag is cleared while given names and type are set, then set again before the
            // name is added to the collection.
            SetNameFlag(g, false);
            SetNameGivenNames(g, b);
            g.NameType = c;
            // CustomNameType gets d only for NameType.Custom; for any other type it is an empty
            // string and d is ignored.
            g.CustomNameType = (string)(c == NameType.Custom ? d : string.Empty);
            SetNameFlag(g, true);
            AddNameToCollection(((Person)a).Names, g);
        }

        /// <summary>
        /// Converts day number a to a Gregorian CustomDate after subtracting a fixed offset, then
        /// blanks fields by precision code b: 1 drops the day, 3 drops day and month, 4 uses a
        /// different offset and drops the year with era 1, 5 drops day and year with era 1, and 2
        /// or any other code keeps the full date.
        /// </summary>
        internal static CustomDate DateFromJulian(double a, int b)
        {
            switch (b)
            {
                case 1:
                    object f = ConvertCalendarDate(CalendarDescriptor.GregorianCalendar, a - 1.721425E+06);
                    ((CustomDate)f).StartDay = default(int?);
                    return (CustomDate)f;
                case 3:
                    CustomDate g = DateHelper.FromFixedDateToCustom(CalendarDescriptor.GregorianCalendar, a - 1.721425E+06);
                    g.StartDay = default(int?);
                    g.StartMonth = 0;
                    return g;
                case 4:
                    object i = ConvertCalendarDate(CalendarDescriptor.GregorianCalendar, a - 673.0);
                    ((CustomDate)i).StartYear = default(int?);
                    SetCustomDateStartEra(i, 1);
                    return (CustomDate)i;
                case 5:
                    CustomDate k = DateHelper.FromFixedDateToCustom(CalendarDescriptor.GregorianCalendar, a - 673.0);
                    k.StartDay = default(int?);
                    k.StartYear = default(int?);
                    k.StartEra = 1;
                    return k;
                case 2:
                default:
                    return DateHelper.FromFixedDateToCustom(CalendarDescriptor.GregorianCalendar, a - 1.721425E+06);
            }
        }

        /// <summary>
        /// Forwarding helpers: each casts its object arguments to the concrete type and calls the
        /// reader, collection or record member, so an argument of the wrong type throws
        /// InvalidCastException.
        /// </summary>
        internal static void RunReadRecordHeader() => ReadRecordHeader();
        internal static void RunBuildByteIndex() => BuildByteIndex();
        internal static int ComputePagesFor(int a, int b) => ComputePageCount(a, b);
        internal static void RunReadEvents(object a, int b) => ReadEvents((byte[])a, b);
        internal static void RunParseEntries(object a) => ParseEntries(a);
        internal static void RunParseCitations(object a) => ParseCitations(a);
        internal static void RunReadChangeRecords(object a) => ReadChangeRecords((byte[])a);
        internal static void RunReadIndividuals(object a) => ReadIndividuals((byte[])a);
        internal static void RunReadFamilies(object a) => ReadFamilies((byte[])a);
        internal static void RunReadSources(object a) => ReadSources((byte[])a);
        internal static void RunReadRepositories(object a) => ReadRepositories((byte[])a);
        internal static void RunReadMediaRefs(object a, int b) => ReadMediaRefs((byte[])a, b);
        internal static void RunReadPlaces(object a) => ReadPlaces((byte[])a);
        internal static void RunReadCitations(object a) => ReadCitations((byte[])a);
        internal static void RunReadSubmitters(object a) => ReadSubmitters((byte[])a);
        internal static void RunReadAddresses(object a, int b) => ReadAddresses(a, b);
        internal static void RunReadMultimedia(object a) => ReadMultimedia((byte[])a);
        internal static void RunBuildFamilyTree() => BuildFamilyTree();
        /// <summary>
        /// These clear the shared tables and dictionaries; each cast expects the exact collection
        /// type.
        /// </summary>
        internal static void ClearSourceTitles(object a) => ((Dictionary<int, string>)a).Clear();
        internal static void ClearEventRecords(object a) => ((List<FamilyTreeLoader2.EventRecord>)a).Clear();
        internal static void ClearNoteRecords(object a) => ((List<FamilyTreeLoader2.ChangeRecord>)a).Clear();
        internal static void ClearNameRecords(object a) => ((List<FamilyTreeLoader2.NameRecord>)a).Clear();
        internal static void ClearPlaceRecords(object a) => ((List<FamilyTreeLoader2.ChildRecord>)a).Clear();
        internal static void ClearCitationRecords(object a) => ((List<FamilyTreeLoader2.CitationRecord>)a).Clear();
        internal static void ClearRepositoryRecords(object a) => ((List<FamilyTreeLoader2.RepositoryRecord>)a).Clear();
        internal static void ClearFactRecords(object a) => ((List<FamilyTreeLoader2.EventRecord3>)a).Clear();
        internal static void ClearFactTypeRecords(object a) => ((List<FamilyTreeLoader2.AttributeRecord>)a).Clear();
        internal static void ClearAddressRecords(object a) => ((List<FamilyTreeLoader2.AddressRecord2>)a).Clear();
        internal static void ClearMediaRecords(object a) => ((List<FamilyTreeLoader2.MediaRecord>)a).Clear();
        internal static void ClearTagValues(object a) => ((Dictionary<int, FamilyTreeLoader2.FactEntry>)a).Clear();
        internal static void ClearTags(object a) => ((Dictionary<int, FamilyTreeLoader2.EventRecord2>)a).Clear();
        internal static void CloseStream(object a) => ((Stream)a).Dispose();
        /// <summary>
        /// Returns the cleared StringBuilder itself, typed as object.
        /// </summary>
        internal static object ClearTextBuffer(object a) => ((StringBuilder)a).Clear();
        /// <summary>
        /// True when no loader instance is set as CurrentContext; GetContext casts that same
        /// object.
        /// </summary>
        internal static bool IsContextEmpty() => CurrentContext == null;
        internal static FamilyTreeLoader2 GetContext() => (FamilyTreeLoader2)CurrentContext;
        internal static long SeekStream(object a, long b, SeekOrigin c) => ((Stream)a).Seek(b, c);
        internal static int ReadStream(object a, object b, int c, int d) => ((Stream)a).Read((byte[])b, c, d);
        internal static void SetRecordIndex(object a, int b) => ((FamilyTreeLoader2.ContactInfo)a).SetVersionNumber(b);
        /// <summary>
        /// Returns a UTF-8 string read from the byte buffer by ByteOrderReader, not a date value.
        /// </summary>
        internal static object MakeDate(object a, int b, int c, int d, int e) => ByteOrderReader.ReadUtf8String((byte[])a, b, c, d, e);
        internal static void SetName(object a, object b) => ((FamilyTreeLoader2.ContactInfo)a).Name = (string)b;
        internal static void SetAddressLine1(object a, object b) => ((FamilyTreeLoader2.ContactInfo)a).Address1 = (string)b;
        internal static void SetAddressLine2(object a, object b) => ((FamilyTreeLoader2.ContactInfo)a).Address2 = (string)b;
        internal static void SetCity(object a, object b) => ((FamilyTreeLoader2.ContactInfo)a).SetCity((string)b);
        internal static void SetState(object a, object b) => ((FamilyTreeLoader2.ContactInfo)a).SetState((string)b);
        internal static void SetPostalCode(object a, object b) => ((FamilyTreeLoader2.ContactInfo)a).SetPostalCode((string)b);
        internal static void SetPhone(object a, object b) => ((FamilyTreeLoader2.ContactInfo)a).Phone = (string)b;
        internal static void SetEmail(object a, object b) => ((FamilyTreeLoader2.ContactInfo)a).Email = (string)b;
        /// <summary>
        /// Stores b through the record's SetSourceCode member.
        /// </summary>
        internal static void SetEventSortOrder(object a, int b) => ((FamilyTreeLoader2.EventRecord)a).SetSourceCode(b);
        internal static void SetNoteIndex(object a, int b) => ((FamilyTreeLoader2.EventRecord)a).Note = b;
        internal static void SetCitationIndex(object a, int b) => ((FamilyTreeLoader2.EventRecord)a).Citation = b;
        internal static System.DateTime MakeTimestamp(object a, int b, int c, int d) => ByteOrderReader.ReadDateTime((byte[])a, b, c, d);
        internal static void SetStartTime(object a, System.DateTime b) => ((FamilyTreeLoader2.EventRecord)a).SetDateValue(b);
        internal static void SetEndTime(object a, System.DateTime b) => ((FamilyTreeLoader2.EventRecord)a).SetRecordedDate(b);
        internal static void SetEventIndex(object a, int b) => ((FamilyTreeLoader2.EventRecord)a).Event = b;
        internal static void SetMultimediaIndex(object a, int b) => ((FamilyTreeLoader2.EventRecord)a).Multimedia = b;
        internal static System.Guid MakeGuid(object a, int b, int c, int d) => ByteOrderReader.ReadGuid((byte[])a, b, c, d);
        internal static object RunReadEventDetail(object a, int b, int c, int d) => ReadEventDetail((byte[])a, b, c, d);
        /// <summary>
        /// The date object must be a DateValue, or the cast throws.
        /// </summary>
        internal static void SetBirthDate(object a, object b) => ((FamilyTreeLoader2.EventRecord)a).BirthDate = (FamilyTreeLoader2.DateValue)b;
        internal static void SetPrimarySortOrder(object a, int b) => ((FamilyTreeLoader2.EventRecord)a).SetBirthDateCode(b);
        internal static void SetSecondarySortOrder(object a, int b) => ((FamilyTreeLoader2.EventRecord)a).SetBirthDateSubCode(b);
    }
}
