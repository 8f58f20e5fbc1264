/*
 * Converts stored records of an imported family file into the app's model, and routes many typed
 * operations through small static helpers that take object arguments. MapFactDate picks a date
 * form from a record's type and qualifier, and it calls DateFromDayNumber to turn stored day
 * numbers into Gregorian CustomDate values. MapCitations walks a chain of citation records and
 * fills each citation through MapNote, MapMultimedia and MapFactDate. Each chain is a run of
 * 1-based ids into a static list, and each record names the next id. MapNote writes into the
 * static auxiliaryResource2 buffer, which the static constructor creates.
 */
using System;
using Telvozo;
using System.Text;
using System.Windows;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using DateConversion;

namespace Telvozo.MyFamilyTree {
    partial class Paf5 {

        /// <summary>
        /// Each helper from here to mah casts its object arguments to one fixed type and makes a
        /// single library call. An argument of another type throws InvalidCastException. A null
        /// string passes the cast, but calling a method on it throws NullReferenceException. This
        /// helper decodes a3 bytes, starting at offset a4... no: starting at index a3 and taking a4
        /// bytes of the buffer, with the given Encoding.
        /// </summary>
        internal static object lzs(object a1, object a2, int a3, int a4)
        {
            return ((Encoding)a1).GetString(((byte[])a2), a3, a4);
        }

        /// <summary>
        /// Gives the number of entries in the list of other-event records; lzu, lzw and lzx do the
        /// same for sources, repositories and media.
        /// </summary>
        internal static int lzt(object a1)
        {
            return ((List<OtherEventRecord>)a1).Count;
        }

        internal static int lzu(object a1)
        {
            return ((List<SourceRecord>)a1).Count;
        }

        internal static bool lzv(object a1)
        {
            // A null string passes the cast and counts as blank, so null, "" and "  " all give
            // true; HasEventData relies on this.
            return string.IsNullOrWhiteSpace((string)a1);
        }

        internal static int lzw(object a1)
        {
            return ((List<RepositoryRecord>)a1).Count;
        }

        internal static int lzx(object a1)
        {
            return ((List<MultimediaRecord>)a1).Count;
        }

        internal static object lzy(object a1)
        {
            return ((string)a1).Trim();
        }

        internal static object lzz(object a1)
        {
            // Upper-cases with the invariant culture, so the result does not depend on the
            // machine's language settings.
            return ((string)a1).ToUpperInvariant();
        }

        internal static int maa(object a1)
        {
            return ((string)a1).Length;
        }

        internal static bool mab(object a1, object a2)
        {
            return ((string)a1).Contains(((string)a2));
        }

        internal static object mac(object a1, object a2, StringSplitOptions a3)
        {
            // Splits on any of the given characters; with StringSplitOptions.RemoveEmptyEntries,
            // separators next to each other yield no empty pieces.
            return ((string)a1).Split(((char[])a2), a3);
        }

        internal static object mad(object a1, object a2, object a3)
        {
            // string.Concat treats a null part as empty, so a null argument does not throw here.
            return string.Concat(((string)a1), ((string)a2), ((string)a3));
        }

        internal static object mae(object a1, object a2)
        {
            // Takes the format arguments as one array; maf and mag below take two or one argument
            // directly.
            return string.Format(((string)a1), ((object[])a2));
        }

        internal static object maf(object a1, object a2, object a3)
        {
            return string.Format(((string)a1), a2, a3);
        }

        internal static object mag(object a1, object a2)
        {
            return string.Format(((string)a1), a2);
        }

        internal static object mah(object a1, object a2)
        {
            // Returns the same StringBuilder it appended to, so calls can be chained.
            return ((StringBuilder)a1).Append(((string)a2));
        }

        #region Nested Classes

        class DateRecord {
            /// <summary>
            /// Despite its name, StartMonth is passed to DateFromDayNumber as the precision code
            /// for StartDate; EndMonth plays the same role for EndDate.
            /// </summary>
            public double StartDate {get; set;}
            public int StartMonth {get; set;}
            public int StartYear {get; set;}
            public double EndDate {get; set;}
            public int EndMonth {get; set;}
            public int EndYear {get; set;}
            /// <summary>
            /// MapFactDate reads Qualifier with Type 18 as the exactness of a single date, and with
            /// Type 1 as the choice of a fixed text.
            /// </summary>
            public int Qualifier {get; set;}
            /// <summary>
            /// MapFactDate sets this back to 0 after it reads types 18, 34, 83 and 84, so mapping
            /// the same record a second time gives an empty CustomDate.
            /// </summary>
            public int Type {get; set;}
            public string Text {get; set;}
            public bool IsValid {get; internal set;}
        }

        class HeaderRecord {
            public string Name {get; set;}
            public string Address1 {get; set;}
            public string Address2 {get; set;}
            public string City {get; set;}
            public string State {get; set;}
            public string Country {get; set;}
            public string Phone {get; set;}
            public string AFN {get; set;}
            public string Email {get; set;}
            public int Version {get; set;}
        }

        partial class IndividualRecord {
            private int otherPlaceId;
            private int parentFamilyId;
            private int spouseFamilyId;
            private string notes;
            private int sex;
            private int recordNumber;
            private int multimediaId;
            private int sourceId;
            private DateTime lastChanged;

            public string Name {get; set;}
            /// <summary>
            /// Each event keeps three values: a DateRecord, the place as text, and a place id held
            /// apart from that text.
            /// </summary>
            public DateRecord BirthDate {get; set;}
            public string BirthPlace {get; set;}
            public int BirthPlaceId {get; set;}
            public DateRecord ChristeningDate {get; set;}
            public string ChristeningPlace {get; set;}
            public int ChristeningPlaceId {get; set;}
            public DateRecord DeathDate {get; set;}
            public string DeathPlace {get; set;}
            public int DeathPlaceId {get; set;}
            public DateRecord BurialDate {get; set;}
            public string BurialPlace {get; set;}
            public int BurialPlaceId {get; set;}
            public DateRecord BaptismDate {get; set;}
            public string BaptismPlace {get; set;}
            public int BaptismPlaceId {get; set;}
            public bool IsPrivate {get; internal set;}
            public DateRecord OtherDate {get; set;}
            public string OtherPlace {get; set;}
        }
        #endregion

        /// <summary>
        /// The header record, the two text buffers and the list of standard attribute tags exist
        /// before the first import.
        /// </summary>
        static Paf5()
        {
            // The static constructor runs once, before any static member of Paf5 is first used, so
            // these objects exist before any record is mapped.
            header = new HeaderRecord();
            auxiliaryResource1 = new StringBuilder();
            // MapNote clears and refills this buffer on each call, so it is reused scratch space
            // and holds no lasting state.
            auxiliaryResource2 = new StringBuilder();
            // Fourteen tag strings, kept in this order; code that indexes the array depends on
            // their positions.
            tag = new string[] { lzh(58900), lzh(73118), lzh(52962), lzh(58924), lzh(52950), lzh(58936), lzh(58888), lzh(58878), lzh(53108), lzh(58948), lzh(58960), lzh(58756), lzh(58972), lzh(58982) };
        }

        /// <summary>
        /// Carriage return and line feed, the separators of the lines of an address.
        /// </summary>
        static readonly char[] lineSeparators = new char[] { '\r', '\n' };

        /// <summary>
        /// The empty hook every record constructor calls last, as IndividualRecord.mgl does.
        /// </summary>
        internal static void Initialize(object instance)
        {
        }

        internal static object lyg() => Encoding.ASCII;
        internal static long lyh(object a) => ((Stream)a).Length;
        /// <summary>
        /// Allocates a byte buffer from the pool; lyj gives the buffer back to the same pool.
        /// </summary>
        internal static object lyi(object pool, int size) => ((ArrayPool<byte>)pool).Allocate(size);
        internal static void lyj(object pool, object buffer) => ((ArrayPool<byte>)pool).Free((byte[])buffer);
        internal static void lyk(object a) => ((Dictionary<int, int>)a).Clear();
        internal static void lyl(object a) => ((Dictionary<int, string>)a).Clear();
        internal static void lym(object a) => ((Dictionary<string, string>)a).Clear();
        internal static void lyn(object a) => ((List<IndividualRecord>)a).Clear();
        internal static void lyo(object a) => ((List<MarriageRecord>)a).Clear();
        internal static void lyp(object a) => ((List<NoteRecord>)a).Clear();
        internal static void lyq(object a) => ((Dictionary<Tuple<int, int>, NameRecord>)a).Clear();
        internal static void lyr(object a) => ((List<ChildFamilyLink>)a).Clear();
        internal static void lys(object a) => ((List<CitationRecord>)a).Clear();
        internal static void lyt(object a) => ((List<SourceRecord>)a).Clear();
        internal static void lyu(object a) => ((List<RepositoryRecord>)a).Clear();
        internal static void lyv(object a) => ((List<OtherEventRecord>)a).Clear();
        internal static void lyw(object a) => ((List<FactRecord>)a).Clear();
        internal static void lyx(object a) => ((List<ContactRecord>)a).Clear();
        internal static void lyy(object a) => ((List<MultimediaRecord>)a).Clear();
        internal static void lyz(object a) => ((BinaryReader)a).Close();
        internal static void lza(object a) => ((Stream)a).Close();
        internal static void lzb(object a) => ((StringBuilder)a).Clear();
        internal static long lze(object a, long offset, SeekOrigin origin) => ((Stream)a).Seek(offset, origin);
        internal static byte lzf(object a) => ((BinaryReader)a).ReadByte();
        /// <summary>
        /// Stream.Read may return fewer bytes than count, and it returns 0 at the end of the
        /// stream.
        /// </summary>
        internal static int lzg(object a, object buffer, int offset, int count) => ((Stream)a).Read((byte[])buffer, offset, count);
        /// <summary>
        /// Compares string values, not references, and two nulls count as equal; lzk is the
        /// negation.
        /// </summary>
        internal static bool lzi(object a, object b) => (string)a == (string)b;
        internal static bool lzj(object a) => string.IsNullOrEmpty((string)a);
        internal static bool lzk(object a, object b) => (string)a != (string)b;
        internal static char lzl(object a) => ((BinaryReader)a).ReadChar();
        internal static object lzm(object a, char b) => ((StringBuilder)a).Append(b);
        internal static long lzn(object a) => ((Stream)a).Position;
        /// <summary>
        /// BinaryReader.PeekChar returns -1 when no character is left and does not move the
        /// position.
        /// </summary>
        internal static int lzo(object a) => ((BinaryReader)a).PeekChar();
        internal static object lzp(object a, char[] b) => ((string)a).Split(b);
        /// <summary>
        /// Returns the encoding held in the static field, cast to Encoding.
        /// </summary>
        internal static object lzr() => (Encoding)encoding;

        /// <summary>
        /// Resolves a media file name against the folder of the imported file; true when the file
        /// exists.
        /// </summary>
        static bool TryResolveFilePath(object fileName, object basePath, out string resolved)
        {
            // The name starts as the value given. IOHelper may then rewrite it through the ref
            // argument, using the folder part of basePath as the base directory.
            resolved = (string)fileName;
            return IOHelper.ValidateFilePath(ref resolved, Path.GetDirectoryName((string)basePath));
        }

        /// <summary>
        /// Maps one stored date to the app's date model. The type selects the form: 1 a fixed
        /// text, 18 a single date with a qualifier, 34 free text, 83 a range written as text, 84 a
        /// span. Any other type gives an empty CustomDate. The type is reset to 0 once read.
        /// </summary>
        static CustomDate MapFactDate(object a)
        {
            // Returned unchanged for unknown types and for type 1 with a qualifier that has no
            // case, so those inputs yield an empty CustomDate.
            CustomDate result = new CustomDate();
            DateRecord date = (DateRecord)a;
            int kind = date.Type;
            if (kind == 34)
            {
                date.Type = 0;
                result.DateDescriptor = DateDescriptor.TextOnly;
                result.Text = date.Text;
                return result;
            }
            if (kind == 83)
            {
                date.Type = 0;
                // Both ends are decoded on their own, each with its own precision code, and only
                // their parts are compared below.
                CustomDate first = DateFromDayNumber(date.StartDate, date.StartMonth);
                CustomDate second = DateFromDayNumber(date.EndDate, date.EndMonth);
                // A suffix is added only to a year whose era is 0.
                string firstSuffix = first.StartEra == 0 ? lzh(73260) : string.Empty;
                string secondSuffix = second.StartEra == 0 ? lzh(73260) : string.Empty;
                string[] months = MonthNames();
                // With equal years, for example 1900 and 1900, one year is written with the
                // single-year format; otherwise both years and their suffixes are passed.
                string yearText = first.StartYear == second.StartYear
                    ? string.Format(lzh(27000), first.StartYear, firstSuffix)
                    : string.Format(lzh(73274), new object[] { first.StartYear, firstSuffix, second.StartYear, secondSuffix });
                string dayText = first.StartDay == second.StartDay
                    ? string.Format(lzh(25482), first.StartDay)
                    : string.Format(lzh(71658), first.StartDay, second.StartDay);
                // With year-only precision both months are 0, and months[0] is empty, so monthText
                // is empty and the filter below drops it.
                string monthText = first.StartMonth == second.StartMonth
                    ? months[first.StartMonth]
                    : string.Format(lzh(71658), months[first.StartMonth], months[second.StartMonth]);
                // Parts that are blank are filtered out before the join, so no stray separator
                // appears between them.
                first.Text = string.Join(lzh(35294), new[] { dayText, monthText, yearText }.Where(t => !string.IsNullOrWhiteSpace(t)));
                // The date parts are cleared so that only the built text describes the range, and
                // the descriptor becomes TextOnly.
                first.StartDay = null;
                first.StartMonth = 0;
                first.StartYear = null;
                first.StartEra = 1;
                first.DateDescriptor = DateDescriptor.TextOnly;
                return first;
            }
            if (kind == 84)
            {
                date.Type = 0;
                CustomDate span = DateFromDayNumber(date.StartDate, date.StartMonth);
                span.DateDescriptor = DateDescriptor.Span;
                // An end of 0 means the span has no end, so only the start is kept.
                if (date.EndDate == 0d)
                {
                    return span;
                }
                CustomDate end = DateFromDayNumber(date.EndDate, date.EndMonth);
                // The end date's start fields are copied into the End fields of the span.
                span.EndDay = end.StartDay;
                span.EndMonth = end.StartMonth;
                span.EndYear = end.StartYear;
                span.EndEra = end.StartEra;
                return span;
            }
            if (kind == 1)
            {
                // A qualifier other than 6, 7, 8 or 12 matches no case and leaves the date empty.
                switch (date.Qualifier)
                {
                    case 6:
                        result.DateDescriptor = DateDescriptor.TextOnly;
                        result.Text = lzh(73210);
                        break;
                    case 7:
                        result.DateDescriptor = DateDescriptor.TextOnly;
                        result.Text = lzh(71272);
                        break;
                    case 8:
                        result.DateDescriptor = DateDescriptor.TextOnly;
                        result.Text = lzh(73222);
                        break;
                    case 12:
                        result.DateDescriptor = DateDescriptor.TextOnly;
                        result.Text = lzh(73234);
                        break;
                }
                return result;
            }
            if (kind == 18)
            {
                // A qualifier above 5 matches no case, so the descriptor stays at the default that
                // DateFromDayNumber gave.
                CustomDate single = DateFromDayNumber(date.StartDate, date.StartMonth);
                // The qualifier: 0 exact, 1 about, 2 after, 3 before, 4 estimated, 5 calculated.
                switch (date.Qualifier)
                {
                    case 0:
                        single.DateDescriptor = DateDescriptor.Exact;
                        break;
                    case 1:
                        single.DateDescriptor = DateDescriptor.About;
                        break;
                    case 2:
                        single.DateDescriptor = DateDescriptor.After;
                        break;
                    case 3:
                        single.DateDescriptor = DateDescriptor.Before;
                        break;
                    case 4:
                        single.DateDescriptor = DateDescriptor.Estimated;
                        break;
                    case 5:
                        single.DateDescriptor = DateDescriptor.Calculated;
                        break;
                }
                date.Type = 0;
                return single;
            }
            return result;
        }

        /// <summary>
        /// Converts a stored day number to a Gregorian date; the precision code keeps 1 month and
        /// year, 2 the full date, 3 the year, 4 day and month, 5 the month.
        /// </summary>
        static CustomDate DateFromDayNumber(double day, int precision)
        {
            // Every branch converts day minus an origin as a fixed date, then clears the parts the
            // precision does not keep. Precision 2, and any code without a case, keeps all parts.
            // For example, day 1721426 with precision 2 is converted as fixed date 1.
            CustomDate date;
            switch (precision)
            {
                case 1:
                    date = DateHelper.FromFixedDateToCustom(CalendarDescriptor.GregorianCalendar, day - 1721425);
                    date.StartDay = null;
                    return date;
                case 3:
                    date = DateHelper.FromFixedDateToCustom(CalendarDescriptor.GregorianCalendar, day - 1721425);
                    date.StartDay = null;
                    date.StartMonth = 0;
                    return date;
                case 4:
                    // Dates without a year count from another origin, 673.
                    date = DateHelper.FromFixedDateToCustom(CalendarDescriptor.GregorianCalendar, day - 673);
                    date.StartYear = null;
                    // With no year, the era is forced to 1; MapFactDate adds a year suffix only
                    // when the era is 0.
                    date.StartEra = 1;
                    return date;
                case 5:
                    date = DateHelper.FromFixedDateToCustom(CalendarDescriptor.GregorianCalendar, day - 673);
                    date.StartDay = null;
                    date.StartYear = null;
                    date.StartEra = 1;
                    return date;
                default:
                    return DateHelper.FromFixedDateToCustom(CalendarDescriptor.GregorianCalendar, day - 1721425);
            }
        }

        /// <summary>
        /// The month names, indexed by month number; entry 0 is empty.
        /// </summary>
        static string[] MonthNames()
        {
            // There are thirteen entries, so months 1 to 12 index directly. Month 0 gives the
            // empty entry and does not throw.
            return new string[] { string.Empty, lzh(46884), lzh(46894), lzh(46904), lzh(46914), lzh(46754), lzh(46924), lzh(46934), lzh(46944), lzh(46954), lzh(46964), lzh(46974), lzh(46984) };
        }

        /// <summary>
        /// True when the place has text or the date holds a day number.
        /// </summary>
        static bool HasEventData(object date, object place, int citation)
        {
            // Place text is checked first, so the date is read only when the place is blank, and a
            // null date with a filled place does not throw.
            if (!lzv(place))
            {
                return true;
            }
            // Only a positive day number counts, so 0 or a negative value means the event has no
            // date.
            if (((DateRecord)date).StartDate > 0d)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds the chain of citations starting at the 1-based id; each record holds the id of
        /// the next one.
        /// </summary>
        static IEnumerable<Citation> MapCitations(int id)
        {
            List<Citation> list = new List<Citation>();
            // The walk ends when an id falls outside 1 to Count, so 0 ends the chain and ids are
            // turned into 0-based list indexes.
            while (id >= 1 && id <= citations.Count)
            {
                CitationRecord record = citations[id - 1];
                Citation citation = new Citation();
                // The citation text is the whole note chain that starts at the record's Id, joined
                // by MapNote.
                citation.Text = MapNote(record.Id).Text;
                citation.Page = record.Details;
                // The source is set only when its key is found; otherwise it keeps the value that
                // the Citation constructor gave it.
                if (stringLookup1.ContainsKey(record.Source))
                {
                    citation.Source = stringLookup1[record.Source];
                }
                MapMultimedia(record.Multimedia, citation);
                // A note is always added, even when the Quality chain is empty, because MapNote
                // then returns a note with empty text.
                citation.Notes.Add(MapNote(record.Quality));
                // MapFactDate resets the type of the date record, so the date is mapped correctly
                // only the first time a record is walked.
                citation.Date = MapFactDate(record.Date);
                list.Add(citation);
                // The next citation's id comes from the record's Owner field.
                id = record.Owner;
            }
            return list;
        }

        /// <summary>
        /// Links each media file of the chain starting at the 1-based id to the target and tags
        /// the file with the target's id. Media without a file are skipped but still followed.
        /// </summary>
        static void MapMultimedia(int id, object target)
        {
            // Like the other chains, this walk ends once an id leaves the range 1 to Count.
            while (id >= 1 && id <= multimedia.Count)
            {
                MultimediaRecord item = multimedia[id - 1];
                // Only media ids that have an entry in stringLookup4 are linked; the others are
                // passed over, and the chain still moves to the next id.
                if (stringLookup4.ContainsKey(id))
                {
                    PackagedFileIdMatch match = new PackagedFileIdMatch();
                    match.packagedFileId = stringLookup4[id];
                    ((ObjectWithMultimediaItemBase)target).Multimedia.Add(match.packagedFileId);
                    ((DataCollection)dataCollection).PackagedFileCollection.First(match.Matches).Properties.Tags.Add(((ObjectBase)target).Id);
                }
                // The next media id comes from the item's Sort field.
                id = item.Sort;
            }
        }

        /// <summary>
        /// Joins the text of the chain of note records starting at the 1-based id into one note.
        /// </summary>
        static Note MapNote(int id)
        {
            // The shared buffer is cleared first; without this, text from the previous call would
            // stay at the start of this note.
            lzb(auxiliaryResource2);
            while (id >= 1 && id <= notes.Count)
            {
                NoteRecord record = notes[id - 1];
                // The next id is taken before the text is appended, and the walk stops once that
                // id leaves the range 1 to Count.
                id = record.mil();
                mah(auxiliaryResource2, record.mir());
            }
            Note note = new Note();
            // ToString copies the buffer's current text, so the note keeps it after later calls
            // clear the buffer.
            note.Text = auxiliaryResource2.ToString();
            return note;
        }

        /// <summary>
        /// The tests on facts used when a couple's status is decided.
        /// </summary>
        private sealed class CoupleFactTests
        {
            /// <summary>
            /// The class holds no fields, so a single shared instance serves every caller.
            /// </summary>
            internal static readonly CoupleFactTests Instance = new CoupleFactTests();

            /// <summary>
            /// Selects the key of a string pair.
            /// </summary>
            internal string mtp(KeyValuePair<string, string> pair) => pair.Key;

            /// <summary>
            /// mtq, mtr and mts each test a fact's Tag against a different fixed string; mtt tests
            /// for family facts.
            /// </summary>
            internal bool mtq(Fact fact) => fact.Tag == lzh(29310);

            internal bool mtr(Fact fact) => fact.Tag == lzh(29320);

            internal bool mts(Fact fact) => fact.Tag == lzh(29298);

            internal bool mtt(Fact fact) => fact.FactType == FactType.Family;
        }

        /// <summary>
        /// The state of one couple while its facts and children are gathered: the shared facts
        /// and the couple's number.
        /// </summary>
        private sealed class CoupleState
        {
            /// <summary>
            /// Holds the facts shared by the couple; mvc reads it only when its result is
            /// enumerated.
            /// </summary>
            public List<Fact> facts;
            public int i;

            /// <summary>
            /// Matches a pair whose value is a fixed prefix followed by this couple's number. For
            /// example, with i = 3 the value must be that prefix plus "3".
            /// </summary>
            internal bool mvb(KeyValuePair<string, string> pair) => pair.Value == lzh(25446) + i;

            /// <summary>
            /// Where runs lazily, so facts added to the list before enumeration are also matched.
            /// </summary>
            internal IEnumerable<Fact> mvc(string id) => facts.Where(fact => fact.Id == id);

            /// <summary>
            /// Keeps the child links whose mjt value equals this couple's number.
            /// </summary>
            internal bool mva(ChildFamilyLink link) => link.mjt() == i;
        }
    }
}
