/*
 * Reads a binary family tree file into in-memory record lists and then calls LoadAll on them. Load
 * opens the file and ReadHeader takes a contact from the fixed 10240-byte header. BuildOffsetIndex
 * then reads type pages that map each block number to a one-byte record type. Load reads each
 * block into one shared 8192-byte buffer and dispatches it by type to a parser that slices
 * fixed-width records into static lists and maps. All of this state lives in static fields, so the
 * finally block of Load empties it and closes the stream whether the import succeeded or failed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using App.Binary;
using ErrorReporting;
using Genealogy7;
using PackagedFileHelpers;

namespace FamilyTree.Import
{
    internal partial class FamilyTreeImporter
    {
        /// <summary>
        /// Receives the contact values from the file header in ReadHeader; Load's finally replaces
        /// it with a fresh PersonContact so values from one file do not carry into the next import.
        /// </summary>
        private static object AuthorSource;
        private static List<GedcomFile.Individual> individuals;
        private static List<GedcomFile.Family2> familyRecords;
        private static List<GedcomFile.LinkRecord> linkRecords;
        private static readonly Dictionary<int, GedcomFile.TextLine> blocksByOffset;
        private static List<GedcomFile.FamilyEvent> childLinks;
        private static List<GedcomFile.CitationRecord> citationRecords;
        private static List<GedcomFile.SourceRecord> Sources;
        private static List<GedcomFile.PlaceRecord> Repositories;
        private static List<GedcomFile.EventRecord> eventRecords;
        private static List<GedcomFile.HeaderRecord> eventTypes;
        private static List<GedcomFile.ContactRecord> addressRecords;
        private static List<GedcomFile.MediaFile> PackagedFiles;
        private static List<GedcomFile.ChangeLog> dnaRecords;
        private static List<GedcomFile.AssociationRecord> Associations;
        private static List<GedcomFile.TaskRecord> TaskRows;
        private static List<GedcomFile.CategoryRecord> Categories;
        /// <summary>
        /// Keyed by a record id plus the first character of a kind string and filled from type-32
        /// blocks; a later entry with the same key overwrites an earlier one.
        /// </summary>
        private static Dictionary<Tuple<int, char>, Guid> guidIndex;
        /// <summary>
        /// Maps each block number, counted from zero across all type pages, to its type byte;
        /// BuildOffsetIndex fills it and Load walks it to choose a parser per block.
        /// </summary>
        private static Dictionary<int, int> offsetIndex;
        private static Dictionary<int, string> SourceIds;
        private static Dictionary<int, string> RepositoryIds;
        private static Dictionary<int, string> PersonIds;
        private static Dictionary<int, string> MediaIds;
        private static object filePath;
        private static object dataCollection;
        private static object dataStream;
        /// <summary>
        /// Byte length of the open file, used to work out how many type pages exist and when to
        /// stop reading them; reset to 0 in finally.
        /// </summary>
        private static long fileLength;
        private static readonly object textBuffer;
        private static IEnumerable<string> SearchPaths;
        internal static object Current;

        /// <summary>
        /// Returns true only after every block is parsed and LoadAll returns; any exception is
        /// reported, the passed collection is reset and false is returned. path must be a string,
        /// since it is cast for the FileStream.
        /// </summary>
        public static bool Load(object path, object collection)
        {
            try
            {
                filePath = path;
                dataCollection = collection;
                SearchPaths = PackagedFileUtil.GetDirectoryCandidates(path, false);
                // FileShare.ReadWrite lets this read proceed while another handle has the file
                // open for writing.
                dataStream = new FileStream((string)filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                fileLength = GetStreamLength(dataStream);
                ReadHeader();
                BuildOffsetIndex();
                // The first argument is the block type whose parser fills the list. The second
                // matches the record width that parser steps by, such as 92 for tasks, 32 for
                // associations and the guid index, and 16 for categories. The result only sets the
                // initial capacity.
                individuals = new List<GedcomFile.Individual>(CountSourceRecords(2, 542));
                familyRecords = new List<GedcomFile.Family2>(CountSourceRecords(3, 166));
                linkRecords = new List<GedcomFile.LinkRecord>(CountSourceRecords(4, 255));
                childLinks = new List<GedcomFile.FamilyEvent>(CountSourceRecords(5, 60));
                citationRecords = new List<GedcomFile.CitationRecord>(CountSourceRecords(6, 64));
                Sources = new List<GedcomFile.SourceRecord>(CountSourceRecords(7, 128));
                Repositories = new List<GedcomFile.PlaceRecord>(CountSourceRecords(8, 64));
                eventRecords = new List<GedcomFile.EventRecord>(CountSourceRecords(12, 188));
                eventTypes = new List<GedcomFile.HeaderRecord>(CountSourceRecords(13, 54));
                addressRecords = new List<GedcomFile.ContactRecord>(CountSourceRecords(15, 52));
                PackagedFiles = new List<GedcomFile.MediaFile>(CountSourceRecords(17, 64));
                Associations = new List<GedcomFile.AssociationRecord>(CountSourceRecords(27, 32));
                Categories = new List<GedcomFile.CategoryRecord>(CountSourceRecords(28, 16));
                TaskRows = new List<GedcomFile.TaskRecord>(CountSourceRecords(29, 92));
                dnaRecords = new List<GedcomFile.ChangeLog>(CountSourceRecords(31, 860));
                guidIndex = new Dictionary<Tuple<int, char>, Guid>(CountSourceRecords(32, 32));
                // The id maps reuse the counts of their matching lists as capacities: type 7 for
                // sources, 8 for repositories, 2 for persons and 17 for media.
                SourceIds = new Dictionary<int, string>(CountSourceRecords(7, 128));
                RepositoryIds = new Dictionary<int, string>(CountSourceRecords(8, 64));
                PersonIds = new Dictionary<int, string>(CountSourceRecords(2, 542));
                MediaIds = new Dictionary<int, string>(CountSourceRecords(17, 64));
                // This one buffer is refilled for every block, so anything a parser keeps must be
                // taken out of it before the loop moves on to the next ReadBlock.
                byte[] block = new byte[8192];
                foreach (KeyValuePair<int, int> entry in offsetIndex)
                {
                    ReadBlock(entry.Key, block);
                    // Type values with no case, including 0, fall through the switch, so their
                    // blocks are read and then ignored.
                    switch (entry.Value)
                    {
                        case 2:
                            ParseIndividualRecords(block);
                            break;
                        case 3:
                            ParseFamilyRecords(block);
                            break;
                        case 4:
                            ParseLinkRecords(block);
                            break;
                        case 5:
                            ParseChildLinkRecords(block);
                            break;
                        case 6:
                            ParseCitationRecords(block);
                            break;
                        case 7:
                            ParseSourceRecords(block);
                            break;
                        case 8:
                            LoadRepositories(block);
                            break;
                        case 12:
                            LoadEvents(block);
                            break;
                        case 13:
                            LoadEventTypes(block);
                            break;
                        case 15:
                            LoadAddresses(block);
                            break;
                        case 17:
                            LoadMedia(block);
                            break;
                        // These seven types share one parser, which unlike the others also
                        // receives the block number.
                        case 18:
                        case 19:
                        case 20:
                        case 21:
                        case 22:
                        case 23:
                        case 25:
                            ParseDataBlocks(block, entry.Key);
                            break;
                        case 27:
                            ReadAssociations(block);
                            break;
                        case 28:
                            ReadCategories(block);
                            break;
                        case 29:
                            ReadTasks(block);
                            break;
                        case 31:
                            ParseDnaRecords(block);
                            break;
                        case 32:
                            ReadGuidIndex(block);
                            break;
                    }
                }
                // Runs only after every block has been parsed, so it sees complete lists and maps;
                // the finally block clears them right after it returns.
                LoadAll();
                return true;
            }
            catch (Exception ex)
            {
                // The exception is logged first, before the partly filled collection is reset.
                ReportingService.SubmitLog(ex, true, null, null, null, null);
                // The collection is reset only when one was given; the field is nulled here and
                // again in finally.
                if (dataCollection != null)
                {
                    ((Telvozo.MyFamilyTree.DataCollection)dataCollection).Reset();
                }
                dataCollection = null;
                return false;
            }
            finally
            {
                // Runs on success and failure alike, emptying every list, map and index so the
                // static state is blank for the next Load.
                ClearPageTexts(SourceIds);
                RepositoryIds.Clear();
                PersonIds.Clear();
                MediaIds.Clear();
                offsetIndex.Clear();
                ClearPersons(individuals);
                ClearFamilies(familyRecords);
                ClearNoteRecords(linkRecords);
                childLinks.Clear();
                citationRecords.Clear();
                ClearSources(Sources);
                Repositories.Clear();
                eventRecords.Clear();
                ClearEventTypes(eventTypes);
                ClearAddressRecords(addressRecords);
                ClearPackagedFiles(PackagedFiles);
                blocksByOffset.Clear();
                ClearAssociations(Associations);
                Categories.Clear();
                ClearTaskRows(TaskRows);
                dnaRecords.Clear();
                ClearIdMap(guidIndex);
                dataCollection = null;
                filePath = null;
                // A new contact object replaces the one filled from this file's header.
                AuthorSource = new GedcomFile.PersonContact();
                if (dataStream != null)
                {
                    // The stream is disposed only if it was opened; a failure before the
                    // FileStream was created leaves it null.
                    DisposeStream(dataStream);
                }
                dataStream = null;
                fileLength = 0L;
                ((StringBuilder)textBuffer).Clear();
                SearchPaths = null;
            }
        }

        private static void ReadHeader()
        {
            // The whole 10240-byte header is read into a local buffer. The contact fields are
            // 32-bit values taken from fixed offsets between 696 and 732.
            byte[] header = new byte[10240];
            SeekStream(dataStream, 0L, SeekOrigin.Begin);
            ReadStream(dataStream, header, 0, 10240);
            SetContactName(AuthorSource, ByteOrderReader.ReadInt32(header, 696, 0, 1));
            SetContactCompany(AuthorSource, ByteOrderReader.ReadInt32(header, 700, 0, 1));
            ((GedcomFile.PersonContact)AuthorSource).Address1 = ByteOrderReader.ReadInt32(header, 704, 0, 1);
            SetContactAddress2(AuthorSource, ByteOrderReader.ReadInt32(header, 708, 0, 1));
            ((GedcomFile.PersonContact)AuthorSource).SetCity(ByteOrderReader.ReadInt32(header, 712, 0, 1));
            SetContactPostalCode(AuthorSource, ByteOrderReader.ReadInt32(header, 720, 0, 1));
            SetContactCountry(AuthorSource, ByteOrderReader.ReadInt32(header, 724, 0, 1));
            ((GedcomFile.PersonContact)AuthorSource).Phone = ByteOrderReader.ReadInt32(header, 728, 0, 1);
            ((GedcomFile.PersonContact)AuthorSource).Email = ByteOrderReader.ReadInt32(header, 732, 0, 1);
            // The stream is rewound to 0 afterwards, though later readers seek to absolute offsets
            // themselves.
            SeekStream(dataStream, 0L, SeekOrigin.Begin);
        }

        private static void BuildOffsetIndex()
        {
            // Example: for a file of 10240 + 100,000,000 bytes, 100,000,000 / 67,108,864 truncates
            // to 1, giving 2 type pages. For a file shorter than the header, the negative quotient
            // truncates to 0, giving 1.
            int pageCount = (int)((fileLength - 10240L) / 67108864L) + 1;
            int blockNumber = 0;
            offsetIndex = new Dictionary<int, int>(pageCount);
            byte[] page = new byte[8192];
            for (int pageIndex = 0; pageIndex < pageCount; pageIndex++)
            {
                // Type page n starts right after the header at 10240 + n × 8192, so page 1 starts
                // at 18432.
                int offset = 10240 + pageIndex * 8192;
                // The loop stops once a page would start at or past the end of the file. A file of
                // 10240 bytes or fewer therefore leaves the index empty and no blocks are parsed.
                if (offset >= fileLength)
                {
                    return;
                }
                SeekStream(dataStream, offset, SeekOrigin.Begin);
                ((Stream)dataStream).Read(page, 0, 8192);
                byte[] types = page;
                // Each byte is the type of one block. Block numbers continue across pages, so page
                // 0 yields blocks 0 to 8191 and page 1 yields 8192 to 16383. Zero bytes get an
                // entry too.
                for (int position = 0; position < types.Length; position++)
                {
                    byte blockType = types[position];
                    offsetIndex.Add(blockNumber, blockType);
                    blockNumber++;
                }
            }
        }

        private static void ReadTasks(byte[] data)
        {
            // An 8192-byte block holds 89 task records of 92 bytes (8188 bytes); the remaining 4
            // bytes are not read.
            for (int index = 0; index < data.Length / 92; index++)
            {
                var task = new GedcomFile.TaskRecord();
                SetTaskCode(task, ByteOrderReader.ReadUtf8String(data, 0, 1, index, 92));
                // The flag bytes at 1 and 3 count as true only when they equal exactly 1; any
                // other value gives false.
                task.Completed = ByteOrderReader.ReadByte(data, 1, index, 92) == 1;
                task.Priority = ByteOrderReader.ReadByte(data, 2, index, 92);
                task.SetIsOverdue(ByteOrderReader.ReadByte(data, 3, index, 92) == 1);
                SetTaskType(task, ByteOrderReader.ReadInt32(data, 4, index, 92));
                task.Repository = ByteOrderReader.ReadInt32(data, 8, index, 92);
                task.Source = ByteOrderReader.ReadInt32(data, 12, index, 92);
                SetTaskId(task, ByteOrderReader.ReadInt32(data, 16, index, 92));
                // The three dates start 6 bytes apart at 20, 26 and 32, and 32-bit values resume
                // at 40.
                SetTaskDueDate(task, ReadDate(data, 20, index, 92));
                SetTaskEndDate(task, ReadDate(data, 26, index, 92));
                task.SetStartDate(ReadDate(data, 32, index, 92));
                SetTaskText(task, ByteOrderReader.ReadInt32(data, 40, index, 92));
                SetTaskNote(task, ByteOrderReader.ReadInt32(data, 44, index, 92));
                SetTaskDateText(task, ByteOrderReader.ReadInt32(data, 48, index, 92));
                SetTaskDateFormat(task, ByteOrderReader.ReadInt32(data, 52, index, 92));
                SetTaskPlace(task, ByteOrderReader.ReadInt32(data, 60, index, 92));
                TaskRows.Add(task);
            }
        }

        private static void ReadCategories(byte[] data)
        {
            // An 8192-byte block holds 512 category records of 16 bytes, and only the 32-bit value
            // at offset 8 of each is kept.
            for (int index = 0; index < data.Length / 16; index++)
            {
                var category = new GedcomFile.CategoryRecord();
                SetCategoryIndex(category, ByteOrderReader.ReadInt32(data, 8, index, 16));
                Categories.Add(category);
            }
        }

        private static void ReadAssociations(byte[] data)
        {
            // An 8192-byte block holds 256 association records of 32 bytes. The kind comes from
            // the single byte at offset 0, followed by four 32-bit values.
            for (int index = 0; index < data.Length / 32; index++)
            {
                var association = new GedcomFile.AssociationRecord();
                SetAssociationKind(association, ByteOrderReader.ReadUtf8String(data, 0, 1, index, 32));
                SetAssociationFileId(association, ByteOrderReader.ReadInt32(data, 4, index, 32));
                SetAssociationPersonId(association, ByteOrderReader.ReadInt32(data, 8, index, 32));
                SetAssociationTimestamp(association, ByteOrderReader.ReadInt32(data, 12, index, 32));
                SetAssociationHash(association, ByteOrderReader.ReadInt32(data, 16, index, 32));
                Associations.Add(association);
            }
        }

        private static void ReadGuidIndex(byte[] data)
        {
            // An 8192-byte block holds 256 index entries of 32 bytes, each with a record id at 4,
            // a one-byte kind at 8 and a guid at 16.
            for (int index = 0; index < data.Length / 32; index++)
            {
                int recordId = ByteOrderReader.ReadInt32(data, 4, index, 32);
                string kind = ByteOrderReader.ReadUtf8String(data, 8, 1, index, 32);
                Guid guid = ByteOrderReader.ReadGuid(data, 16, index, 32);
                // Entries whose id is zero or negative add nothing to the index.
                if (recordId > 0)
                {
                    // Only the first character of the kind string goes into the key, and it is
                    // paired with the id.
                    guidIndex[Tuple.Create(recordId, kind[0])] = guid;
                }
            }
        }
    }
}
