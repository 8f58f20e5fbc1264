using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using App.Binary;
using MyFamilyTree.Workers;
using Telvozo.MyFamilyTree;

namespace Genealogy11
{
    /// <summary>
    /// The loader's state: the open file, the page map, the record lists and position-keyed text
    /// tables the block readers fill, and the id maps the build steps share (as its twin Paf5
    /// holds them).
    /// </summary>
    internal partial class FamilyTreeLoader2
    {
        private static object CurrentContext;
        private static object fileStream;
        private static object dataCollection;
        /// <summary>The file header: submitter, address and the home person's record number.</summary>
        private static object currentRecord = new ContactInfo();
        /// <summary>Page number to page type, from the page map.</summary>
        private static Dictionary<int, int> PageKeyMap = new Dictionary<int, int>();

        private static List<EventRecord> entries = new List<EventRecord>();
        private static List<FamilyRecord> citations = new List<FamilyRecord>();
        private static List<ChangeRecord> Changes = new List<ChangeRecord>();
        private static List<ChildRecord> Individuals = new List<ChildRecord>();
        private static List<CitationRecord> CitationRecords = new List<CitationRecord>();
        private static List<SourceRecord> Sources = new List<SourceRecord>();
        private static List<RepositoryRecord> Repositories = new List<RepositoryRecord>();
        private static List<NameRecord> Places = new List<NameRecord>();
        private static List<EventRecord3> Citations = new List<EventRecord3>();
        private static List<AttributeRecord> FactTypeRecords = new List<AttributeRecord>();
        private static List<AddressRecord2> Contacts = new List<AddressRecord2>();
        private static List<MediaRecord> MediaRecords = new List<MediaRecord>();

        /// <summary>Texts keyed by their file position.</summary>
        private static Dictionary<int, FactEntry> MediaRefs = new Dictionary<int, FactEntry>();
        private static Dictionary<int, AddressRecord> Addresses = new Dictionary<int, AddressRecord>();
        private static Dictionary<int, EventRecord2> Events = new Dictionary<int, EventRecord2>();
        /// <summary>Named texts by owner and type, built from Places by IndexFacts.</summary>
        private static Dictionary<Tuple<int, int>, FactEntry> factIndex = new Dictionary<Tuple<int, int>, FactEntry>();

        /// <summary>Record number (1-based) to the Id of the object built from it.</summary>
        private static Dictionary<int, string> personIdsByIndex = new Dictionary<int, string>();
        private static Dictionary<int, string> SourceTitles = new Dictionary<int, string>();
        private static Dictionary<int, string> altStrings = new Dictionary<int, string>();
        private static Dictionary<int, string> MediaFiles = new Dictionary<int, string>();
        /// <summary>Folders searched for media files; none are given.</summary>
        private static List<string> pendingNames;

        private static readonly StringBuilder TextBuffer = new StringBuilder();

        /// <summary>Month texts by month number; entry 0 (no month) is empty. The lookups are its twin's.</summary>
        private static readonly object MonthNames = new object[] { string.Empty, CustomerCustomer.DeleteGenericInitializer(46884), CustomerCustomer.DeleteGenericInitializer(46894), CustomerCustomer.DeleteGenericInitializer(46904), CustomerCustomer.DeleteGenericInitializer(46914), CustomerCustomer.DeleteGenericInitializer(46754), CustomerCustomer.DeleteGenericInitializer(46924), CustomerCustomer.DeleteGenericInitializer(46934), CustomerCustomer.DeleteGenericInitializer(46944), CustomerCustomer.DeleteGenericInitializer(46954), CustomerCustomer.DeleteGenericInitializer(46964), CustomerCustomer.DeleteGenericInitializer(46974), CustomerCustomer.DeleteGenericInitializer(46984) };

        /// <summary>Reads the submitter header from the first block of the file.</summary>
        private static void ReadRecordHeader()
        {
            byte[] buffer = new byte[12288];
            SeekStream(fileStream, 0L, SeekOrigin.Begin);
            ReadStream(fileStream, buffer, 0, 12288);
            SetRecordIndex(currentRecord, ByteOrderReader.ReadInt32(buffer, 730, 0, 0));
            SetName(currentRecord, MakeDate(buffer, 734, 60, 0, 0));
            SetAddressLine1(currentRecord, MakeDate(buffer, 818, 60, 0, 0));
            SetAddressLine2(currentRecord, MakeDate(buffer, 902, 60, 0, 0));
            SetCity(currentRecord, MakeDate(buffer, 986, 60, 0, 0));
            SetState(currentRecord, MakeDate(buffer, 1070, 60, 0, 0));
            SetPostalCode(currentRecord, MakeDate(buffer, 1154, 60, 0, 0));
            SetPhone(currentRecord, MakeDate(buffer, 1238, 25, 0, 0));
            ((ContactInfo)currentRecord).AFN = (string)MakeDate(buffer, 1290, 12, 0, 0);
            SetEmail(currentRecord, MakeDate(buffer, 1318, 60, 0, 0));
            SeekStream(fileStream, 0L, SeekOrigin.Begin);
        }

        /// <summary>Reads the page map: one type byte a page, 8192 a map page.</summary>
        private static void BuildByteIndex()
        {
            long fileLength = ((Stream)fileStream).Length;
            long mapPageCount = (fileLength - 12288) / 67108864;
            int pageNumber = 0;
            byte[] buffer = new byte[8192];
            PageKeyMap = new Dictionary<int, int>((int)(mapPageCount + 1) * 8192);
            for (int mapPage = 0; mapPage <= mapPageCount; mapPage++)
            {
                SeekStream(fileStream, 12288 + mapPage * 8192L, SeekOrigin.Begin);
                ReadStream(fileStream, buffer, 0, 8192);
                for (int entry = 0; entry < 8192; entry++)
                {
                    PageKeyMap.Add(pageNumber, buffer[entry]);
                    pageNumber++;
                }
            }
        }

        /// <summary>
        /// Reads the individual records, 221 bytes each (the layout of its twin Paf5; the fields
        /// it does not read are taken in the order of this class's forwarders).
        /// </summary>
        private static void ParseEntries(object data)
        {
            byte[] bytes = (byte[])data;
            for (int index = 0; index < bytes.Length / 221; index++)
            {
                EventRecord record = new EventRecord();
                SetEventSortOrder(record, ByteOrderReader.ReadInt32(bytes, 4, index, 221));
                record.SetRecordOrder(ByteOrderReader.ReadInt32(bytes, 8, index, 221));
                SetNoteIndex(record, ByteOrderReader.ReadInt32(bytes, 12, index, 221));
                SetCitationIndex(record, ByteOrderReader.ReadInt32(bytes, 16, index, 221));
                SetStartTime(record, MakeTimestamp(bytes, 20, index, 221));
                SetEndTime(record, MakeTimestamp(bytes, 24, index, 221));
                SetMultimediaIndex(record, ByteOrderReader.ReadInt32(bytes, 32, index, 221));
                SetEventIndex(record, ByteOrderReader.ReadInt32(bytes, 36, index, 221));
                record.SetUniqueId(MakeGuid(bytes, 48, index, 221));
                SetBirthDate(record, RunReadEventDetail(bytes, 64, index, 221));
                SetPrimarySortOrder(record, ByteOrderReader.ReadInt32(bytes, 76, index, 221));
                SetSecondarySortOrder(record, ByteOrderReader.ReadInt32(bytes, 84, index, 221));
                SetFactDateValue(record, RunReadEventDetail(bytes, 88, index, 221));
                SetFactOrder(record, ByteOrderReader.ReadInt32(bytes, 100, index, 221));
                SetFactCount(record, ByteOrderReader.ReadInt32(bytes, 108, index, 221));
                SetFactDeathDate(record, RunReadEventDetail(bytes, 112, index, 221));
                SetFactStatus(record, ByteOrderReader.ReadInt32(bytes, 124, index, 221));
                SetFactFlag(record, ByteOrderReader.ReadInt32(bytes, 132, index, 221));
                record.SetDeathPlaceRecord((DateValue)RunReadEventDetail(bytes, 136, index, 221));
                SetFactRank(record, ByteOrderReader.ReadInt32(bytes, 148, index, 221));
                SetFactLevel(record, ByteOrderReader.ReadInt32(bytes, 156, index, 221));
                SetFactEndDateValue(record, RunReadEventDetail(bytes, 160, index, 221));
                record.SetBurialCode(ByteOrderReader.ReadInt32(bytes, 172, index, 221));
                SetFactWeight(record, ByteOrderReader.ReadInt32(bytes, 176, index, 221));
                SetFactAvailable(record, bytes[index * 221 + 180] == 1);
                SetFactStartDateValue(record, RunReadEventDetail(bytes, 181, index, 221));
                record.SetBurialPlaceCode(ByteOrderReader.ReadInt32(bytes, 193, index, 221));
                SetFactLength(record, ByteOrderReader.ReadInt32(bytes, 197, index, 221));
                SetFactLocked(record, bytes[index * 221 + 201] == 1);
                SetFactSex(record, MakeDate(bytes, 202, 1, index, 221));
                entries.Add(record);
            }
        }

        /// <summary>
        /// Reads the family records, 106 bytes each (the layout of its twin Paf5; the fields it
        /// does not read are taken in the order of this class's forwarders).
        /// </summary>
        private static void ParseCitations(object data)
        {
            byte[] bytes = (byte[])data;
            for (int index = 0; index < bytes.Length / 106; index++)
            {
                FamilyRecord record = new FamilyRecord();
                record.SetEventDate(MakeTimestamp(bytes, 0, index, 106));
                SetFamilyHusband(record, ByteOrderReader.ReadInt32(bytes, 4, index, 106));
                SetFamilyWife(record, ByteOrderReader.ReadInt32(bytes, 8, index, 106));
                SetFamilyMarriageCode(record, ByteOrderReader.ReadInt32(bytes, 12, index, 106));
                SetFamilyMarriageYear(record, ByteOrderReader.ReadInt32(bytes, 16, index, 106));
                SetFamilyMarriageMonth(record, ByteOrderReader.ReadInt32(bytes, 20, index, 106));
                SetFamilyEvent(record, ByteOrderReader.ReadInt32(bytes, 24, index, 106));
                SetFamilyNote(record, ByteOrderReader.ReadInt32(bytes, 28, index, 106));
                record.Citation = ByteOrderReader.ReadInt32(bytes, 32, index, 106);
                record.SetRecordKey(MakeGuid(bytes, 36, index, 106));
                SetFamilyMarriageDate(record, RunReadEventDetail(bytes, 52, index, 106));
                SetFamilyMarriagePlace(record, ByteOrderReader.ReadInt32(bytes, 64, index, 106));
                record.SetCitationCode(ByteOrderReader.ReadInt32(bytes, 72, index, 106));
                // The sealing temple, read back through GetFamilyMarriageCode.
                SetFamilyMarriageNumber(record, ByteOrderReader.ReadInt32(bytes, 76, index, 106));
                SetFamilyMarriageDateValue(record, RunReadEventDetail(bytes, 88, index, 106));
                SetFamilyMarriageSlot(record, ByteOrderReader.ReadInt32(bytes, 92, index, 106));
                SetFamilyDivorcedFlag(record, bytes[index * 106 + 96] == 1);
                SetFamilyDivorced(record, MakeDate(bytes, 97, 1, index, 106));
                citations.Add(record);
            }
        }

        private sealed class ImportState
        {
            internal int expectedMarriage;

            internal bool MatchesMarriage(ChildRecord child) => child.Marriage == expectedMarriage;
        }

        private sealed class MediaLink
        {
            internal string expectedId;

            internal bool Matches(PackagedFile file) => file.Id == expectedId;
        }

        private sealed class PageKeyFilter
        {
            internal int expected;

            internal bool MatchesValue(KeyValuePair<int, int> entry) => entry.Value == expected;
        }

        private sealed class DateFilters
        {
            internal static readonly DateFilters Selectors = new DateFilters();

            internal bool IsNonBlank(string text) => !string.IsNullOrWhiteSpace(text);

            /// <summary>The text entry a name slot points at by its file position.</summary>
            internal FactEntry Lookup(NameRecord record) => MediaRefs[record.Offset];

            internal Tuple<int, int> CreatePair(FactEntry entry) => Tuple.Create(entry.Person, entry.Type);

            internal FactEntry PassThrough(FactEntry entry) => entry;
        }
    }
}
