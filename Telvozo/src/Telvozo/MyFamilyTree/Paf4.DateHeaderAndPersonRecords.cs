/*
 * Defines plain data holders for dates, a header and individual person records inside Paf4, and a
 * set of static helpers that each cast object arguments to one library type and make a single
 * call. DateRecord and HeaderRecord are simple property bags with no validation. IndividualRecord
 * mixes public auto-properties with private fields that are written through Set methods and read
 * through get-only properties. The helpers cover emptying the record lists and maps, reading and
 * seeking streams, and common string work.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Telvozo.MyFamilyTree
{
    partial class Paf4
    {
        #region Nested type: DateRecord

        /// <summary>
        /// Holds a date as numeric Year, Month and Day with matching Qual values, plus an IsText
        /// flag and a Text string; nothing here validates them, so a zero month or a day of 40 is
        /// kept as given.
        /// </summary>
        class DateRecord
        {
            public int Year { get; set; }
            public int Month { get; set; }
            public int Day { get; set; }
            public int QualYear { get; internal set; }
            public int QualMonth { get; set; }
            public int QualDay { get; set; }
            public bool IsText { get; set; }
            public string Text { get; set; }
        }

        #endregion

        #region Nested type: HeaderRecord

        /// <summary>
        /// Holds header values: a name, three address lines, contact fields and NextIDNumber; each
        /// string stays null and the number stays 0 until assigned.
        /// </summary>
        class HeaderRecord
        {
            public string Given { get; set; }
            public string Surname { get; set; }
            public string AddressLine1 { get; set; }
            public string AddressLine2 { get; set; }
            public string AddressLine3 { get; set; }
            public string Country { get; set; }
            public string Phone { get; set; }
            public string AFN { get; set; }
            public string Email { get; set; }
            public int NextIDNumber { get; set; }
        }

        #endregion

        #region Nested type: IndividualRecord

        partial class IndividualRecord
        {
            public string Title { get; set; }
            public string Surname { get; set; }
            public string Given { get; set; }
            public string Prefix { get; set; }
            public DateRecord BirthDate { get; set; }
            public string BirthPlace { get; set; }
            public int BirthYear { get; set; }
            public DateRecord ChristeningDate { get; set; }

            private string christeningPlace;
            private int christeningYear;
            private DateRecord deathDate;
            private string deathPlace;
            private int deathYear;
            private DateRecord burialDate;
            private string burialPlace;
            private int burialYear;
            private DateRecord baptismDate;
            private string baptismPlace;
            private int baptismYear;
            private DateRecord endowmentDate;
            private string endowmentPlace;
            private int lastModificationYear;
            private int lastModificationMonth;
            private int lastModificationDay;
            private int lastModificationHour;
            private int lastModificationMinute;
            /// <summary>
            /// Both dates default to 1970-01-01 rather than DateTime.MinValue, so GetCreatedBase
            /// and GetChangedBase return that date until SetCreated or SetChanged is called.
            /// </summary>
            private DateTime creationDate = new DateTime(1970, 1, 1);
            private DateTime lastModificationDate = new DateTime(1970, 1, 1);
            private string id;
            private string sex;

            // The PAF 4 individual record as ReadFile fills it: each Set method stores one field
            // at the offset named by the caller.
            private int birthCitation;
            private int christeningCitation;
            private int deathCitation;
            private int burialCitation;
            private int baptismCitation;
            private int endowmentCitation;
            private int parentFamily;
            private int spouseFamily;
            private int recordNumber;
            private string ancestralFileNumber;

            public string Sex { get { return sex; } }
            /// <summary>
            /// SetFlags writes the same field that Sex returns, so the sex string is whatever value
            /// the caller passes here.
            /// </summary>
            public void SetFlags(string value) { sex = value; }
            public void SetGivenName(string value) { Given = value; }
            public void SetTitle(string value) { Title = value; }
            /// <summary>
            /// Suffix returns Title, so both names read one stored value, written either by
            /// SetTitle or by the Title setter.
            /// </summary>
            public string Suffix { get { return Title; } }
            public int NameCitation { get; set; }
            public int BirthCitation { get { return birthCitation; } }
            public void SetBirthSource(int value) { birthCitation = value; }
            /// <summary>
            /// ChristenedDate is a second read path to the ChristeningDate auto-property, and
            /// SetChristeningDate writes that same property, so either setter changes what
            /// ChristenedDate returns.
            /// </summary>
            public DateRecord ChristenedDate { get { return ChristeningDate; } }
            public void SetChristeningDate(DateRecord value) { ChristeningDate = value; }
            public string ChristenedPlace { get { return christeningPlace; } }
            public void SetChristeningPlace(string value) { christeningPlace = value; }
            public int ChristenedCitation { get { return christeningCitation; } }
            public void SetChristeningSource(int value) { christeningCitation = value; }
            /// <summary>
            /// Unlike the other event dates and places, DeathDate and DeathPlace have public
            /// setters, so they can be assigned directly without a Set method.
            /// </summary>
            public DateRecord DeathDate { get { return deathDate; } set { deathDate = value; } }
            public string DeathPlace { get { return deathPlace; } set { deathPlace = value; } }
            public int DeathCitation { get { return deathCitation; } }
            public void SetDeathSource(int value) { deathCitation = value; }
            public DateRecord BurialDate { get { return burialDate; } }
            public void SetBurialDate(DateRecord value) { burialDate = value; }
            public string BurialPlace { get { return burialPlace; } }
            public void SetBurialPlace(string value) { burialPlace = value; }
            public int BurialCitation { get { return burialCitation; } }
            public void SetBurialSource(int value) { burialCitation = value; }
            public DateRecord LDSBaptismDate { get { return baptismDate; } }
            public void SetBaptismDate(DateRecord value) { baptismDate = value; }
            public string LDSBaptismTemple { get { return baptismPlace; } }
            public void SetBaptismPlace(string value) { baptismPlace = value; }
            public int LDSBaptismCitation { get { return baptismCitation; } }
            public void SetBaptismSource(int value) { baptismCitation = value; }
            public DateRecord LDSEndowmentDate { get { return endowmentDate; } }
            public void SetEndowmentDate(DateRecord value) { endowmentDate = value; }
            public string LDSEndowmentTemple { get { return endowmentPlace; } }
            public void SetEndowmentPlace(string value) { endowmentPlace = value; }
            public int LDSEndowmentCitation { get { return endowmentCitation; } }
            public void SetEndowmentSource(int value) { endowmentCitation = value; }
            public void SetParentFamily(int value) { parentFamily = value; }
            public void SetSpouseFamily(int value) { spouseFamily = value; }
            public int Note { get; set; }
            public void SetRecordNumber(int value) { recordNumber = value; }
            /// <summary>
            /// Returns 1970-01-01 until SetCreated replaces it.
            /// </summary>
            public DateTime GetCreatedBase() { return creationDate; }
            public void SetCreated(DateTime value) { creationDate = value; }
            public DateTime GetChangedBase() { return lastModificationDate; }
            public void SetChanged(DateTime value) { lastModificationDate = value; }
            /// <summary>
            /// LastEdited and GetChangedBase return the same DateTime that SetChanged writes, not
            /// the separate lastModification number fields.
            /// </summary>
            public DateTime LastEdited { get { return lastModificationDate; } }
            /// <summary>
            /// CustomId is read-write over the private id field and stays null until assigned.
            /// </summary>
            public string CustomId { get { return id; } set { id = value; } }
            /// <summary>
            /// Returns the value given to SetAncestralFileNumber, or null if that was never called.
            /// </summary>
            public string PermanentRecordNumber { get { return ancestralFileNumber; } }
            public void SetAncestralFileNumber(string value) { ancestralFileNumber = value; }
        }

        #endregion

        /// <summary>
        /// Each helper below takes its arguments as object, casts them to one concrete type and
        /// forwards to a single call; a wrong argument type throws InvalidCastException.
        /// ReturnBuffer hands the array back to the ArrayPool, and after that the caller must not
        /// touch it, because the pool may give the same array to another renter.
        /// </summary>
        internal static void ReturnBuffer(object pool, object buffer) { ((System.Buffers.ArrayPool<byte>)pool).Return((byte[])buffer); }
        /// <summary>
        /// The Clear helpers empty a dictionary or list in place, so every other holder of the same
        /// instance sees it empty; a List keeps its capacity after Clear.
        /// </summary>
        internal static void ClearIntMap(object map) { ((System.Collections.Generic.Dictionary<System.Int32, System.Int32>)map).Clear(); }
        internal static void ClearIntStringMap(object map) { ((System.Collections.Generic.Dictionary<System.Int32, System.String>)map).Clear(); }
        internal static void ClearStringMap(object map) { ((System.Collections.Generic.Dictionary<System.String, System.String>)map).Clear(); }
        internal static void ClearIndividuals(object list) { ((System.Collections.Generic.List<IndividualRecord>)list).Clear(); }
        internal static void ClearMarriages(object list) { ((System.Collections.Generic.List<MarriageRecord>)list).Clear(); }
        internal static void ClearNotes(object list) { ((System.Collections.Generic.List<NoteRecord>)list).Clear(); }
        internal static void ClearChildLinks(object list) { ((System.Collections.Generic.List<ChildFamilyLink>)list).Clear(); }
        internal static void ClearCitations(object list) { ((System.Collections.Generic.List<CitationRecord>)list).Clear(); }
        internal static void ClearSources(object list) { ((System.Collections.Generic.List<SourceRecord>)list).Clear(); }
        internal static void ClearRepositories(object list) { ((System.Collections.Generic.List<RepositoryRecord>)list).Clear(); }
        internal static void ClearOtherEvents(object list) { ((System.Collections.Generic.List<OtherEventRecord>)list).Clear(); }
        internal static void ClearFacts(object list) { ((System.Collections.Generic.List<FactRecord>)list).Clear(); }
        internal static void ClearIndividualData(object list) { ((System.Collections.Generic.List<IndividualDataRecord>)list).Clear(); }
        internal static void ClearContacts(object list) { ((System.Collections.Generic.List<ContactRecord>)list).Clear(); }
        internal static void ClearMultimedia(object list) { ((System.Collections.Generic.List<MultimediaRecord>)list).Clear(); }
        /// <summary>
        /// Disposing a BinaryReader also disposes the stream it wraps unless it was built with
        /// leaveOpen, and disposing a stream a second time does not throw.
        /// </summary>
        internal static void DisposeReader(object reader) { ((System.IO.BinaryReader)reader).Dispose(); }
        internal static void DisposeStream(object stream) { ((System.IO.Stream)stream).Dispose(); }
        /// <summary>
        /// StringBuilder.Clear returns the same builder, now empty, so the result can be chained
        /// straight into AppendChar or AppendString.
        /// </summary>
        internal static object ClearBuilder(object builder) { return ((System.Text.StringBuilder)builder).Clear(); }
        /// <summary>
        /// Returns the new position. For example, seeking with offset 10 from SeekOrigin.Begin
        /// gives 10, and then offset 5 from SeekOrigin.Current gives 15.
        /// </summary>
        internal static long SeekStream(object stream, long offset, System.IO.SeekOrigin origin) { return ((System.IO.Stream)stream).Seek(offset, origin); }
        /// <summary>
        /// Advances one byte and throws EndOfStreamException when no byte is left.
        /// </summary>
        internal static byte ReadByte(object reader) { return ((System.IO.BinaryReader)reader).ReadByte(); }
        /// <summary>
        /// The casts to string make != compare contents ordinally rather than references; two nulls
        /// count as equal, while null and an empty string do not.
        /// </summary>
        internal static bool NotEqual(object left, object right) { return (string)left != (string)right; }
        /// <summary>
        /// Stream.Read may return fewer bytes than count, and returns 0 at the end of the stream,
        /// so a caller that needs an exact count must loop until it has them.
        /// </summary>
        internal static int ReadStream(object stream, object buffer, int offset, int count) { return ((System.IO.Stream)stream).Read((byte[])buffer, offset, count); }
        /// <summary>
        /// Reads one character in the reader's encoding, which can consume more than one byte.
        /// </summary>
        internal static char ReadChar(object reader) { return ((System.IO.BinaryReader)reader).ReadChar(); }
        internal static object AppendChar(object builder, char value) { return ((System.Text.StringBuilder)builder).Append(value); }
        internal static long GetPosition(object stream) { return ((System.IO.Stream)stream).Position; }
        /// <summary>
        /// Returns the next character without advancing, or -1 when no more characters are
        /// available or the stream cannot seek.
        /// </summary>
        internal static int PeekChar(object reader) { return ((System.IO.BinaryReader)reader).PeekChar(); }
        /// <summary>
        /// Adjacent separators produce empty entries: "a,,b" split on a comma gives three parts,
        /// and SplitStringWithOptions with RemoveEmptyEntries gives two.
        /// </summary>
        internal static object SplitString(object text, object separators) { return ((string)text).Split((char[])separators); }
        /// <summary>
        /// Decodes count bytes starting at index; with index 4 and count 3, bytes 4, 5 and 6 are
        /// decoded.
        /// </summary>
        internal static object DecodeBytes(object encoding, object bytes, int index, int count) { return ((System.Text.Encoding)encoding).GetString((byte[])bytes, index, count); }
        internal static int CountOtherEvents(object list) { return ((System.Collections.Generic.List<OtherEventRecord>)list).Count; }
        /// <summary>
        /// Joining "a" and "b" with ", " gives "a, b"; null elements become empty text.
        /// </summary>
        internal static object JoinStrings(object separator, object values) { return string.Join((string)separator, (string[])values); }
        internal static object TrimString(object text) { return ((string)text).Trim(); }
        internal static int CountSources(object list) { return ((System.Collections.Generic.List<SourceRecord>)list).Count; }
        /// <summary>
        /// True for null, the empty string and strings made only of whitespace.
        /// </summary>
        internal static bool IsBlank(object text) { return string.IsNullOrWhiteSpace((string)text); }
        internal static int CountRepositories(object list) { return ((System.Collections.Generic.List<RepositoryRecord>)list).Count; }
        internal static int CountMultimedia(object list) { return ((System.Collections.Generic.List<MultimediaRecord>)list).Count; }
        /// <summary>
        /// Uses the invariant culture, so the result does not depend on the machine's language
        /// settings.
        /// </summary>
        internal static object ToUpper(object text) { return ((string)text).ToUpperInvariant(); }
        internal static int GetLength(object text) { return ((string)text).Length; }
        /// <summary>
        /// The match is ordinal and case-sensitive, so "Abc" does not contain "a".
        /// </summary>
        internal static bool ContainsText(object text, object value) { return ((string)text).Contains((string)value); }
        internal static object SplitStringWithOptions(object text, object separators, System.StringSplitOptions options) { return ((string)text).Split((char[])separators, options); }
        /// <summary>
        /// Null arguments are treated as empty strings.
        /// </summary>
        internal static object ConcatThree(object first, object second, object third) { return string.Concat((string)first, (string)second, (string)third); }
        internal static object GetTextInfo(object culture) { return ((System.Globalization.CultureInfo)culture).TextInfo; }
        internal static object ToLower(object text) { return ((string)text).ToLowerInvariant(); }
        /// <summary>
        /// TextInfo.ToTitleCase leaves words that are entirely upper case unchanged, so "smith"
        /// becomes "Smith" while "SMITH" stays as it is.
        /// </summary>
        internal static object ToTitleCase(object textInfo, object text) { return ((System.Globalization.TextInfo)textInfo).ToTitleCase((string)text); }
        /// <summary>
        /// With the format "{0}, {1}", the arguments "a" and "b" give "a, b"; a format that refers
        /// to {2} throws FormatException.
        /// </summary>
        internal static object FormatTwo(object format, object first, object second) { return string.Format((string)format, first, second); }
        internal static object AppendString(object builder, object value) { return ((System.Text.StringBuilder)builder).Append((string)value); }
    }
}
