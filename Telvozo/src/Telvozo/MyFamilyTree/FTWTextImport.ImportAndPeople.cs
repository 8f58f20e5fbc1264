using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The reader state of the FTW text import and its entry point. All state is static, so only
    /// one import runs at a time; ResetVariables clears it before and after each import.
    /// </summary>
    internal partial class FTWTextImport
    {
        // The open file: fileStream is the file stream, textReader and streamReader the reader over it (lineReader reads lines,
        // positionReader gives the byte position), logWriter the log writer.
        private static object textReader;
        private static object streamReader;
        private static object fileStream;
        private static object lineReader;
        private static object positionReader;
        private static object logWriter;
        // The current line.
        private static object currentLine = new GedcomLine();
        // Person, source, repository and author ids by xref.
        private static readonly Dictionary<string, string> personIds = new Dictionary<string, string>();
        private static readonly Dictionary<string, string> sourceIds = new Dictionary<string, string>();
        private static readonly Dictionary<string, string> repositoryIds = new Dictionary<string, string>();
        private static readonly Dictionary<string, string> authorIds = new Dictionary<string, string>();
        // Note records by xref, and object records with embedded data by xref.
        private static readonly Dictionary<string, Note> noteRecords = new Dictionary<string, Note>();
        private static readonly Dictionary<string, GedcomObje> objectRecords = new Dictionary<string, GedcomObje>();
        // Object pointers by owner key ("owner id|pointer"), and owner tags by packaged file id.
        private static readonly Dictionary<string, string> objectPointers = new Dictionary<string, string>();
        private static readonly Dictionary<string, string> fileOwners = new Dictionary<string, string>();
        // Spouse links, child links and child links made under a fact.
        private static readonly Dictionary<string, Fams> spouseLinks = new Dictionary<string, Fams>();
        private static readonly Dictionary<string, Famc> childLinks = new Dictionary<string, Famc>();
        private static readonly Dictionary<string, Famc> factChildLinks = new Dictionary<string, Famc>();
        // The family records, linked after all lines are read.
        private static readonly List<Fam> familyRecords = new List<Fam>();
        // The id of the author named in the header.
        private static string headerAuthorId = string.Empty;
        // The number of the current line, the bytes read so far and the bytes of the last line.
        private static long lineNumber;
        private static long bytesRead;
        private static long lastLineBytes;
        // False while a line that ended a nested block waits to be read again.
        private static bool readNextLine = true;
        // The folder of the imported file, its path, its encoding and the log path.
        private static string fileFolder = string.Empty;
        private static string importPath = string.Empty;
        private static object fileEncoding;
        private static string logPath = string.Empty;
        // Whether the log has been opened.
        private static bool logOpened;
        // Set when a nested reader reaches a level 0 line, so every reader stops at it.
        private static bool levelZeroReached;
        // Separators of the parts of a one-line address.
        private static readonly object addressSeparators = new char[] { ',' };
        // An age such as "< 12y 3m 4d".
        private static readonly object ageRegex = new Regex(@"^\s*[<>]?\s*(\d+\s*y)?\s*(\d+\s*m)?\s*(\d+\s*d)?\s*$", RegexOptions.IgnoreCase);
        // The family tree being filled, for the work done in parallel at the end.
        private static DataCollection importedData;

        /// <summary>
        /// Reads a Family Tree Maker text file into the family; false if it could not be read.
        /// Lines that are not understood are written to the log at logName.
        /// </summary>
        internal static bool Import(string fileName, Encoding encoding, DataCollection data, string logName = "")
        {
            try
            {
                ResetVariables();
                levelZeroReached = false;
                importedData = data;
                importPath = fileName;
                fileEncoding = encoding;
                logPath = logName;
                fileFolder = Path.GetDirectoryName(fileName);
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                streamReader = new StreamReader((Stream)fileStream, encoding, true);
                textReader = streamReader;
                lineReader = streamReader;
                positionReader = streamReader;

                ReadRecords(data);
                ImportBlobs(data);
                LinkFamilies(data);
                LinkMultimedia(data);
                ProcessNotesAndPeople(data);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Log(ex, true);
                return false;
            }
            finally
            {
                ResetVariables();
                importedData = null;
            }
        }

        /// <summary>
        /// Reads the level 0 records one after another. Each record reader stops on the line
        /// that starts the next record, which is then handled without reading a new line.
        /// </summary>
        static void ReadRecords(object data)
        {
            MoveToNextLine();
            while (true)
            {
                levelZeroReached = false;
                long lineBefore = lineNumber;
                GedcomLine line = (GedcomLine)currentLine;
                if (line.Level == 0)
                {
                    string tag = line.Tag;
                    if (StringEquals(tag, koo(63914)))
                        ImportPerson(data);
                    else if (StringEquals(tag, koo(48712)))
                        ImportFamily(data);
                    else if (StringEquals(tag, koo(47178)))
                        ImportSource(data);
                    else if (StringEquals(tag, koo(48756)))
                        ReadRepositoryRecord(data);
                    else if (StringEquals(tag, koo(48780)))
                        ReadAuthorRecord(data);
                    else if (StringEquals(tag, koo(48728)))
                        ProcessNoteRecord(data);
                    else if (StringEquals(tag, koo(48740)))
                        ProcessMultimediaRecord(data);
                    else
                        ReadHeader();
                }
                // A reader that read nothing more, or a line that is no record, moves on by one
                // line. A reader that stopped at the end of the file on a line it handled ends
                // the walk.
                if (lineNumber == lineBefore)
                {
                    if (line.Level != 0)
                        WriteLog("", null);
                    if (!HasMoreLines())
                        break;
                    MoveToNextLine();
                }
                else if (!HasMoreLines() && ((GedcomLine)currentLine).Level != 0)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Skips a record that is not imported. In the header, the author pointer names the
        /// primary author.
        /// </summary>
        static void ReadHeader()
        {
            int? recordLevel = ((GedcomLine)currentLine).Level;
            while (HasMoreLines())
            {
                MoveToNextLine();
                if (((GedcomLine)currentLine).Level <= recordLevel)
                    break;
                if (((GedcomLine)currentLine).Level == 1 && StringEquals(((GedcomLine)currentLine).Tag, koo(48780)) && ((GedcomLine)currentLine).IsPointer)
                {
                    string pointer = ((GedcomLine)currentLine).XRefPointer;
                    if (!authorIds.ContainsKey(pointer))
                        authorIds.Add(pointer, GuidEncoder.Encode(Guid.NewGuid()));
                    headerAuthorId = authorIds[pointer];
                }
            }
        }

        /// <summary>
        /// Reads one person record and adds the person, with the same level rules as the other
        /// record readers.
        /// </summary>
        static void ImportPerson(object data)
        {
            int[] eventTags = { 49118, 49072, 48360, 46408, 48984, 49092, 49020, 49324, 46530, 49382, 49184, 49298, 49218, 46480, 49358, 48998, 49156, 49046, 49242, 49274, 46500, 49346 };
            int[] attributeTags = { 49590, 49778, 49830, 49668, 49618, 46116, 49644, 49464, 49730, 49496, 49542, 49528, 49792, 49568, 49688, 49708 };
            Person person = new Person();
            person.Biology.Gender = Gender.NotYetKnown;
            int? recordLevel = ((GedcomLine)currentLine).Level;
            while (HasMoreLines())
            {
                if (levelZeroReached)
                    break;
                if (StringEquals(((GedcomLine)currentLine).Tag, koo(63914)) && ((GedcomLine)currentLine).Level == 0)
                {
                    string xrefId = ((GedcomLine)currentLine).XRefId;
                    if (personIds.ContainsKey(xrefId))
                        person.Id = personIds[xrefId];
                    else
                        personIds.Add(xrefId, person.Id);
                }
                MoveToNextLine();
                int? level = ((GedcomLine)currentLine).Level;
                if (level <= recordLevel)
                    break;
                if (level != 1)
                {
                    WriteLog("", null);
                    continue;
                }
                string tag = ((GedcomLine)currentLine).Tag;
                if (eventTags.Any(id => StringEquals(tag, koo(id))))
                    person.Facts.Add(ReadEventFact(data, person));
                else if (attributeTags.Any(id => StringEquals(tag, koo(id))))
                    person.Facts.Add(ReadAttributeFact(data, null));
                else if (StringEquals(tag, koo(47166)))
                    CollectionExtensions.Add(person.Names.Names, ReadNames(data));
                else if (StringEquals(tag, koo(48974)))
                    person.Biology.Gender = GedcomTypeHelper.ParseGedcomGender(((GedcomLine)currentLine).Data);
                else if (StringEquals(tag, koo(49406)))
                    ReadFamC(data, person);
                else if (StringEquals(tag, koo(64006)))
                    ReadFams(data, person);
                else if (StringEquals(tag, koo(149092)))
                    ReadEventAssociation(data, person);
                else if (StringEquals(tag, koo(47178)))
                    person.Citations.Citations.Add(ReadSourceCitation(data));
                else if (StringEquals(tag, koo(48728)))
                    ParseGedcomNotes(data, person);
                else if (StringEquals(tag, koo(48740)))
                    ReadMultimedia(data, person);
                else if (StringEquals(tag, koo(50558)))
                    ParseGedcomRepository(person.ContactAddress ?? (person.ContactAddress = new Address()));
                else if (StringEquals(tag, koo(50502)) || StringEquals(tag, koo(48496)) || StringEquals(tag, koo(50548)) || StringEquals(tag, koo(50538)) || StringEquals(tag, koo(50474)) || StringEquals(tag, koo(50516)))
                    ParseGedcomAddress(person.ContactAddress ?? (person.ContactAddress = new Address()));
                else if (StringEquals(tag, koo(48948)))
                    person.Privacy = GedcomTypeHelper.ParseGedcomRestrictionNotice(((GedcomLine)currentLine).Data);
                else if (StringEquals(tag, koo(50162)) || StringEquals(tag, koo(50140)))
                    AddUserReferenceNumber(person, ((GedcomLine)currentLine).Data);
                else if (StringEquals(tag, koo(50104)) || StringEquals(tag, koo(50074)))
                    person.RecordIdentifier = ((GedcomLine)currentLine).Data;
                else if (StringEquals(tag, koo(50020)))
                    ReadEventDate(person);
                else if (StringEquals(tag, koo(48780)))
                {
                    string pointer = ((GedcomLine)currentLine).XRefPointer;
                    if (!authorIds.ContainsKey(pointer))
                        authorIds.Add(pointer, GuidEncoder.Encode(Guid.NewGuid()));
                    person.Authors.Add(authorIds[pointer]);
                }
                else
                    WriteLog("", null);
            }
            // A death makes the person not living; the first birth and death are primary.
            if (person.Facts.Any(fact => StringEquals(fact.Tag, koo(38834))))
                person.IsLiving = false;
            MarkPrimaryFact(person.Facts, koo(38822));
            MarkPrimaryFact(person.Facts, koo(38834));
            if (!person.Names.Names.Any())
                person.Names.Names.Add(new Name(string.Empty, string.Empty, true));
            ((DataCollection)data).PeopleCollection.Add(person);
        }

        /// <summary>
        /// Reads a text value with its continuation lines: a continued line starts a new line of
        /// text, a concatenated one is joined directly. The first other line is left for the
        /// caller.
        /// </summary>
        static string ReadText()
        {
            int? level = ((GedcomLine)currentLine).Level;
            StringBuilder text = new StringBuilder(((GedcomLine)currentLine).Data);
            while (HasMoreLines() && !levelZeroReached)
            {
                MoveToNextLine();
                if (LevelAtMost(level))
                    break;
                if (((GedcomLine)currentLine).Tag == "CONT")
                {
                    text.AppendLine();
                    text.Append(((GedcomLine)currentLine).Data);
                }
                else if (((GedcomLine)currentLine).Tag == "CONC")
                {
                    text.Append(((GedcomLine)currentLine).Data);
                }
                else
                {
                    readNextLine = false;
                    break;
                }
            }
            return text.ToString();
        }

        /// <summary>
        /// Writes a message to the import log, or the current line as not understood when the
        /// message is empty. The log file is created with the first entry.
        /// </summary>
        internal static void WriteLog(string message, long? line)
        {
            if (string.IsNullOrEmpty(logPath))
                return;
            if (!logOpened)
            {
                logOpened = true;
                logWriter = new StreamWriter(logPath, false, (Encoding)GetUtf8Encoding());
                WriteTextLine(logWriter, importPath);
                WriteTextLine(logWriter, GetEncodingName(fileEncoding));
                WriteEmptyLine(logWriter);
            }
            if (string.IsNullOrEmpty(message))
                WriteFormattedLine(logWriter, "{0}\t{1} {2}", line ?? lineNumber, ((GedcomLine)currentLine).Level, ((GedcomLine)currentLine).Tag + " " + ((GedcomLine)currentLine).Data);
            else
                WriteFormattedLine(logWriter, "{0}\t{1}", line ?? lineNumber, message);
        }

        /// <summary>
        /// Hands the log lines written so far to the log file.
        /// </summary>
        static void ParallelProcessAndClearQueues()
        {
            if (logWriter != null)
                ((TextWriter)logWriter).Flush();
        }

        /// <summary>
        /// Adds a user reference number to the object, with its type from the line below it.
        /// </summary>
        static void AddUserReferenceNumber(object owner, object value)
        {
            CustomUniqueId id = new CustomUniqueId { Id = (string)value, Kind = IdKind.UserReferenceNumber };
            int? level = ((GedcomLine)currentLine).Level;
            while (HasMoreLines() && !levelZeroReached)
            {
                MoveToNextLine();
                if (LevelAtMost(level))
                    break;
                if (((GedcomLine)currentLine).Tag == "TYPE")
                    id.Type = ReadText();
                else
                    WriteLog("", null);
            }
            ((ObjectBase)owner).CustomIds.Add(id);
        }

        /// <summary>
        /// Reads the lines below the current one, up to the next at or above its level: each line
        /// one level down goes to <paramref name="read"/> with its tag, deeper ones are logged.
        /// </summary>
        static void ReadChildLines(int? level, Action<string> read)
        {
            while (HasMoreLines() && !levelZeroReached)
            {
                MoveToNextLine();
                if (LevelAtMost(level))
                    break;
                if (((GedcomLine)currentLine).Level == level + 1)
                    read(((GedcomLine)currentLine).Tag);
                else
                    WriteLog("", null);
            }
        }

        /// <summary>
        /// Reads the data block of a source: its recorded events, agency and notes.
        /// </summary>
        static void ReadSourceData(object data, object source)
        {
            int? level = ((GedcomLine)currentLine).Level;
            Source holder = new Source();
            ReadChildLines(level, tag =>
            {
                if (StringEquals(tag, koo(48360)))
                    ParseGedcomEventDetails(((Source)source).DataEvents);
                else if (StringEquals(tag, koo(51434)))
                    ((Source)source).ResponsibleAgency = ReadText();
                else if (StringEquals(tag, koo(48728)))
                    ParseGedcomNotes(data, holder);
                else
                    WriteLog("", null);
            });
            CollectionExtensions.Add(((Source)source).DataNotes.Notes, holder.Notes.Notes);
        }

        /// <summary>
        /// Reads a repository citation of a source. A repository not read yet gets its id now,
        /// and the repository record takes it when it comes.
        /// </summary>
        static void ReadRepositoryCitation(object data, object source)
        {
            int? level = ((GedcomLine)currentLine).Level;
            SourceRepositoryCitation citation = new SourceRepositoryCitation();
            string pointer = ((GedcomLine)currentLine).XRefPointer;
            if (!repositoryIds.ContainsKey(pointer))
                repositoryIds.Add(pointer, new Repository().Id);
            citation.Repository = repositoryIds[pointer];
            ReadChildLines(level, tag =>
            {
                if (StringEquals(tag, koo(48728)))
                    ParseGedcomNotes(data, citation);
                else if (StringEquals(tag, koo(50838)))
                    citation.CallNumbers.Add(new CallNumber { Number = ((GedcomLine)currentLine).Data });
                else
                    WriteLog("", null);
            });
            ((Source)source).Repositories.Add(citation);
        }

        /// <summary>
        /// Reads a place: its name, coordinates and notes.
        /// </summary>
        static void ReadPlace(object data, object place)
        {
            int? level = ((GedcomLine)currentLine).Level;
            ((Place)place).Description = ReadText();
            while (HasMoreLines() && !levelZeroReached)
            {
                MoveToNextLine();
                if (LevelAtMost(level))
                    break;
                string tag = ((GedcomLine)currentLine).Tag;
                if (StringEquals(tag, koo(150266)))
                    ((Place)place).Latitude = ((GedcomLine)currentLine).Data;
                else if (StringEquals(tag, koo(99606)))
                    ((Place)place).Longitude = ((GedcomLine)currentLine).Data;
                else if (StringEquals(tag, koo(48728)))
                    ParseGedcomNotes(data, place);
                else if (!StringEquals(tag, koo(51492)))
                    WriteLog("", null);
            }
        }

        /// <summary>
        /// Reads a couple's sealing: date, temple, place, status, sources and notes.
        /// </summary>
        static object ReadSpouseSealing(object data, object person)
        {
            LDSSpouseSealingFact fact = new LDSSpouseSealingFact(((GedcomLine)currentLine).Tag);
            fact.FactType = person == null ? FactType.FamilyLDS : FactType.LDS;
            int? level = ((GedcomLine)currentLine).Level;
            ReadChildLines(level, tag =>
            {
                if (StringEquals(tag, koo(47220)))
                    fact.FactDate = GedcomTypeHelper.ParseGedcomDate(((GedcomLine)currentLine).Data);
                else if (StringEquals(tag, koo(48898)))
                    ReadPlace(data, fact.PlaceDetails);
                else if (tag == "TEMP")
                    fact.TempleCode = ReadLDSTemple();
                else if (tag == "STAT")
                    fact.Status = ReadSelection(((GedcomLine)currentLine).Data, LDSSpouseSealingDateStatus.Blank);
                else if (StringEquals(tag, koo(47178)))
                    fact.Citations.Citations.Add(ReadSourceCitation(data));
                else if (StringEquals(tag, koo(48728)))
                    ParseGedcomNotes(data, fact);
                else
                    WriteLog("", null);
            });
            return fact;
        }

        /// <summary>
        /// A family forms a couple, with a placeholder for a missing partner, when at least one
        /// partner is named.
        /// </summary>
        static bool IsCouple(object family)
        {
            return !string.IsNullOrEmpty(((Fam)family).GetHusband()) || !string.IsNullOrEmpty(((Fam)family).GetWife());
        }

        /// <summary>
        /// Replaces the text of a note that points at a note record by that record's text and
        /// sources.
        /// </summary>
        static void ProcessNotes(List<Note> notes)
        {
            foreach (Note note in notes)
            {
                Note record;
                if (note.Text == null || !noteRecords.TryGetValue(note.Text, out record) || record == note)
                    continue;
                note.Text = record.Text;
                CollectionExtensions.Add(note.Citations.Citations, record.Citations.Citations);
            }
        }

        /// <summary>
        /// Gives each person whose primary image is not one of his photos the first of them.
        /// </summary>
        static void ProcessPeople(List<Person> people)
        {
            foreach (Person person in people)
            {
                PersonPhotoFilter filter = new PersonPhotoFilter();
                filter.person = person;
                PhotoLookup lookup = new PhotoLookup();
                lookup.photos = importedData.PackagedFileCollection.Where(filter.IsPersonPhoto).ToList();
                if (lookup.photos.Count > 0 && !lookup.ContainsPhoto(person.PrimaryImageId))
                    person.PrimaryImageId = lookup.photos[0].Id;
            }
        }

        static DateTime GetDefaultDate()
        {
            return GetUtcNow();
        }

        internal static object ConcatThree(object first, object second, object third)
        {
            return string.Concat((string)first, (string)second, (string)third);
        }

        internal static bool IsNullOrEmpty(object text)
        {
            return string.IsNullOrEmpty((string)text);
        }

        internal static object GetInvariantCulture()
        {
            return CultureInfo.InvariantCulture;
        }

        internal static object FormatWithArgs(object format, object args)
        {
            return string.Format((string)format, (object[])args);
        }

        internal static int GetLength(object text)
        {
            return ((string)text).Length;
        }

        internal static bool StartsWithOrdinal(object text, object prefix)
        {
            return ((string)text).StartsWith((string)prefix, StringComparison.Ordinal);
        }

        internal static bool EndsWithOrdinal(object text, object suffix)
        {
            return ((string)text).EndsWith((string)suffix, StringComparison.Ordinal);
        }

        internal static int GetTextLength(object text)
        {
            return ((string)text).Length;
        }

        internal static object SubstringOf(object text, int start, int length)
        {
            return ((string)text).Substring(start, length);
        }

        internal static bool StringDiffers(object first, object second)
        {
            return (string)first != (string)second;
        }

        internal static bool TrimmedStartsWith(object text, object prefix)
        {
            return ((string)text).TrimStart().StartsWith((string)prefix, StringComparison.Ordinal);
        }

        internal static bool RegexIsMatch(object regex, object text)
        {
            return ((Regex)regex).IsMatch((string)text);
        }

        internal static object MatchIgnoreCase(object text, object pattern)
        {
            return Regex.Match((string)text, (string)pattern, RegexOptions.IgnoreCase);
        }

        internal static object GetMatchValue(object match)
        {
            return ((Match)match).Value;
        }

        internal static object ReplaceText(object text, object oldValue, object newValue)
        {
            return ((string)text).Replace((string)oldValue, (string)newValue);
        }

        sealed class FileNameMatch
        {
            public string newFileName;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool HasSameName(PackagedFile file)
            {
                return StringEquals(file.FileName, newFileName);
            }
        }

        sealed class ContinuationMatch
        {
            public string nextId;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsNextContinuation(GedcomObje record)
            {
                return StringEquals(record.GetLinkedObject(), nextId);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool HasNextContinuation(GedcomObje record)
            {
                return StringEquals(record.GetLinkedObject(), nextId);
            }
        }

        sealed class BlobFilters
        {
            public static readonly BlobFilters Instance = new BlobFilters();

            // An object record without a link ends a chain; one with a link continues another.
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsChainStart(KeyValuePair<string, GedcomObje> entry)
            {
                return string.IsNullOrEmpty(entry.Value.GetLinkedObject());
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal GedcomObje ChainStartRecord(KeyValuePair<string, GedcomObje> entry)
            {
                return entry.Value;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsContinuation(KeyValuePair<string, GedcomObje> entry)
            {
                return !string.IsNullOrEmpty(entry.Value.GetLinkedObject());
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal GedcomObje ContinuationRecord(KeyValuePair<string, GedcomObje> entry)
            {
                return entry.Value;
            }
        }

        sealed class FamilyScope
        {
            public Fam f;

            // The child links made under a fact that point at this family.
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsFactLinkToFamily(KeyValuePair<string, Famc> entry)
            {
                return StringEquals(entry.Value.GetFamily(), f.GetReference());
            }
        }

        sealed class FactLinkMatch
        {
            public KeyValuePair<string, Famc> k;

            // The fact the child link was read under.
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsLinkedFact(Fact fact)
            {
                return StringEquals(fact.Id, k.Value.GetSourceKey());
            }
        }
    }
}
