/*
 * Turns family-tree objects into level-numbered tag and value lines for export. AddPackagedFile
 * converts a packaged media file into a MediaEntry, hands that entry to ExportMediaItem once per
 * translation, and keeps it in formatterCache by file name. WriteSpouseRecord and WriteChildLinks
 * write a family's partner and child pointers through the personXrefs cache. WriteSpouseRecord
 * adds status, facts, authors, privacy, notes, citations and media only when both partners exist
 * and list each other. WriteTaskStatus and WriteTaskPriority map enum values to text and nest a
 * custom value for any other case. Most remaining members are static helpers that cast an object
 * argument and return one property or forward one call, so an argument of the wrong type fails
 * with InvalidCastException.
 */
using Caching;
using Telvozo.MyFamilyTree;
using FamilyTree.Relations;
using FileExtensions;
using FileIo;
using Localization3;
using StoryText;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace FamilyTreeExport2
{
    internal partial class GedcomWriter : IDisposable
    {
        /// <summary>
        /// Static, so one value is shared by every instance; HasNoImporter and CurrentImporter read
        /// it, and the second casts it to GedcomWriter.
        /// </summary>
        private static object ActiveImporter;
        /// <summary>
        /// Builds one MediaEntry from a packaged file. The type labels are computed before path
        /// resolution, and an unresolved file ends the method quietly, with nothing built, exported
        /// or cached.
        /// </summary>
        private void AddPackagedFile(PackagedFile packagedFile)
        {
            (string multimediaTypeLabel, string customTypeLabel) = GetMediaTypeLabel(packagedFile.Properties.MultimediaType, packagedFile.Properties.CustomMultimediaType);
            (bool resolved, string alias) = ResolveMediaPath(packagedFile);
            if (!resolved)
            {
                return;
            }

            MediaEntry entry = new MediaEntry();
            SetPackagedFileId(entry, packagedFile.Id);
            SetPackagedFileAlias(entry, alias);
            // The stored name is not the alias itself but the result of GetOrFormat on the
            // mediaXrefs cache for that alias, through LookupKey.
            SetPackagedFileName(entry, LookupKey(mediaXrefs, alias));
            SetPackagedFileFormat(entry, LookupText(51830));
            object title = GetPackagedFilePropertiesTitle(packagedFile.Properties);
            // Null, empty or whitespace-only titles are stored as null, so a title of "   " counts
            // as missing instead of being kept as spaces.
            SetPackagedFileTitle(entry, IsBlank(title) ? null : title);
            SetPackagedFileMultimediaType(entry, multimediaTypeLabel);
            SetPackagedFileSourceName(entry, customTypeLabel);
            SetPackagedFileLastModified(entry, packagedFile.LastSaved);
            SetPackagedFileCreated(entry, packagedFile.Created);
            SetPackagedFilePrivacy(entry, GetPackagedFilePrivacy(packagedFile));
            SetPackagedFileDate(entry, packagedFile.Properties.Date);
            entry.Rating = packagedFile.Properties.Rating;
            SetPackagedFileLocation(entry, GetPlaceDescription(GetPackagedFilePropertiesPlaceDetails(packagedFile.Properties)));

            ((NoteCollection)GetNotes(entry)).AddRange(packagedFile.Notes.Notes);
            AddCitationCollection(GetCitations(entry), GetPackagedFileCitations(packagedFile));
            ((NoteCollection)GetMediaNotes(entry)).AddRange(((NoteCollection)GetPackagedFileLastSavedNotes(packagedFile)).Notes);
            entry.GetUniqueIds().AddRange(packagedFile.CustomIds);

            // Each translation string goes to ExportMediaItem together with this same entry,
            // before the entry is cached; with no translations the loop does nothing.
            foreach (string translation in packagedFile.Translations)
            {
                ExportMediaItem(translation, entry);
            }

            // Keyed by FileName, not by Id. The first file with a given name keeps its entry; a
            // later file with the same name is still built and exported, but its entry is not
            // stored.
            if (!formatterCache.ContainsKey(packagedFile.FileName))
            {
                formatterCache.Add(packagedFile.FileName, entry);
            }
        }

        /// <summary>
        /// Places the message into a looked-up format string using the invariant culture, then
        /// writes the result as a single level-2 named value.
        /// </summary>
        private void LogInfo(string message)
        {
            WriteNamedValue(2, (string)LookupText(40434), string.Format(CultureInfo.InvariantCulture, (string)LookupText(55546), message), false, null);
        }

        /// <summary>
        /// Each child id is written as its own level-1 line through the id formatter, in the
        /// order the link returns them.
        /// </summary>
        private void WriteChildLinks(FamilyLink link)
        {
            foreach (string childId in link.GetChildIds())
            {
                // Same formatting that LookupKey performs, called directly on the cast personXrefs
                // cache.
                WriteEntry(1, (string)LookupText(44630), ((KeyedStringCache)personXrefs).GetOrFormat(childId));
            }
        }

        /// <summary>
        /// Writes pointer lines for a family's two partners. When both exist and list each other,
        /// it also writes the details held on their SpouseLink. The relationship is cast to
        /// SpouseLink at the start, so a non-null relationship of another type throws
        /// InvalidCastException before anything is written.
        /// </summary>
        private void WriteSpouseRecord(FamilyLink link)
        {
            SpouseFilter filter = new SpouseFilter();
            Person wife = (Person)GetFamilyRelationWife(link);
            Person husband = link.Husband;
            filter.Spouse = (SpouseLink)GetRelationship(link);

            // The husband line comes before the wife line. Either one is skipped on its own when
            // that partner is null.
            if (husband != null)
            {
                WriteEntry(1, (string)LookupText(43658), (string)LookupKey(personXrefs, GetObjectId(husband)));
            }
            if (wife != null)
            {
                WriteEntry(1, (string)LookupText(43646), (string)LookupKey(personXrefs, wife.Id));
            }
            // A family with one partner or none gets only the pointer lines above and none of the
            // relationship details.
            if (husband == null || wife == null)
            {
                return;
            }
            // Details are written only when each partner appears in the other's
            // GetPeopleByRelationKind1 result and the link has a relationship. The null check is
            // evaluated last, but it still guards every later use of filter.Spouse.
            if (!RelationExtensions.GetPeopleByRelationKind1(husband).Contains(wife)
                || !RelationExtensions.GetPeopleByRelationKind1(wife).Contains(husband)
                || GetRelationship(link) == null)
            {
                return;
            }

            // Each listed status writes one level-1 value under the same tag text. A status not
            // listed here has no default branch, so no status line is written and the method goes
            // on to the facts.
            switch (GetSpouseRelationshipStatus(GetRelationship(link)))
            {
                case SpouseRelationshipStatus.Engaged:
                    WriteNamedValue(1, (string)LookupText(55664), (string)LookupText(55708), false, null);
                    break;
                case SpouseRelationshipStatus.Current:
                    WriteNamedValue(1, (string)LookupText(55664), (string)LookupText(55728), false, null);
                    break;
                case SpouseRelationshipStatus.Separated:
                    WriteNamedValue(1, (string)LookupText(55664), (string)LookupText(55888), false, null);
                    break;
                case SpouseRelationshipStatus.DivorceFiled:
                    WriteNamedValue(1, (string)LookupText(55664), (string)LookupText(55810), false, null);
                    break;
                case SpouseRelationshipStatus.Deceased:
                    WriteNamedValue(1, (string)LookupText(55664), (string)LookupText(55766), false, null);
                    break;
                case SpouseRelationshipStatus.Former:
                    WriteNamedValue(1, (string)LookupText(55664), (string)LookupText(55748), false, null);
                    break;
                case SpouseRelationshipStatus.Divorced:
                    WriteNamedValue(1, (string)LookupText(55664), (string)LookupText(55788), false, null);
                    break;
                case SpouseRelationshipStatus.Annulled:
                    WriteNamedValue(1, (string)LookupText(55664), (string)LookupText(55842), false, null);
                    break;
                case SpouseRelationshipStatus.Dissolved:
                    WriteNamedValue(1, (string)LookupText(55664), (string)LookupText(55864), false, null);
                    break;
            }

            // Facts on the spouse link are kept only when filter.IsNotSpouseOf accepts them, then
            // sorted by earliest date. OrderBy is stable, so facts with equal dates keep their
            // stored order. ToList fixes that order before any writing starts.
            List<Fact> facts = ((IEnumerable<Fact>)GetSpouseLinkFacts(filter.Spouse))
                .Where(filter.IsNotSpouseOf)
                .OrderBy(fact => DelegateCache.Shared.GetEarliestDate(fact))
                .ToList();
            foreach (Fact fact in facts)
            {
                // For each fact, the fact entry, its event details and its ordinance lines are
                // written in that order at level 1, with both partners passed along.
                WriteFactEntry(1, fact, husband, wife, false);
                WriteEventDetails(1, fact);
                WriteOrdinanceFact(1, fact);
            }

            // One level-1 line per author, with the value formatted through the authorXrefs cache.
            foreach (string author in filter.Spouse.Authors)
            {
                WriteEntry(1, (string)LookupText(45974), (string)LookupKey(authorXrefs, author));
            }

            // Privacy, notes, citations and media references follow all facts, whether or not any
            // facts were written.
            WritePrivacy(1, (Privacy)GetSpouseLinkPrivacy(filter.Spouse), null);
            WriteNoteCollection(1, filter.Spouse.Notes);
            WriteCitations(1, (CitationCollection)GetSpouseLinkCitations(filter.Spouse));
            WriteMultimediaRefs(1, filter.Spouse.Multimedia);
        }

        /// <summary>
        /// Each of the six listed statuses writes one value line. Any other value, including one
        /// the enum does not name, writes a fallback value plus customStatus one level deeper; for
        /// level 2 the custom text goes on level 3.
        /// </summary>
        private void WriteTaskStatus(int level, TaskStatus status, string customStatus)
        {
            switch (status)
            {
                case TaskStatus.NotStarted:
                    WriteNamedValue(level, (string)LookupText(55912), (string)LookupText(55940), false, null);
                    break;
                case TaskStatus.InProgress:
                    WriteNamedValue(level, (string)LookupText(55912), (string)LookupText(55968), false, null);
                    break;
                case TaskStatus.Completed:
                    WriteNamedValue(level, (string)LookupText(55912), (string)LookupText(55996), false, null);
                    break;
                case TaskStatus.Postponed:
                    WriteNamedValue(level, (string)LookupText(55912), (string)LookupText(56062), false, null);
                    break;
                case TaskStatus.Canceled:
                    WriteNamedValue(level, (string)LookupText(55912), (string)LookupText(56020), false, null);
                    break;
                case TaskStatus.Problem:
                    WriteNamedValue(level, (string)LookupText(55912), (string)LookupText(56042), false, null);
                    break;
                default:
                    WriteNamedValue(level, (string)LookupText(55912), (string)LookupText(56086), false, null);
                    WriteNamedValue(level + 1, (string)LookupText(53384), customStatus, false, null);
                    break;
            }
        }

        /// <summary>
        /// Follows the WriteTaskStatus pattern and uses the same fallback text. customPriority is
        /// written only in the fallback branch and is ignored for the four listed priorities.
        /// </summary>
        private void WriteTaskPriority(int level, TaskPriority priority, string customPriority)
        {
            switch (priority)
            {
                case TaskPriority.Normal:
                    WriteNamedValue(level, (string)LookupText(56102), (string)LookupText(56164), false, null);
                    break;
                case TaskPriority.High:
                    WriteNamedValue(level, (string)LookupText(56102), (string)LookupText(56182), false, null);
                    break;
                case TaskPriority.Low:
                    WriteNamedValue(level, (string)LookupText(56102), (string)LookupText(56134), false, null);
                    break;
                case TaskPriority.Medium:
                    WriteNamedValue(level, (string)LookupText(56102), (string)LookupText(56146), false, null);
                    break;
                default:
                    WriteNamedValue(level, (string)LookupText(56102), (string)LookupText(56086), false, null);
                    WriteNamedValue(level + 1, (string)LookupText(53384), customPriority, false, null);
                    break;
            }
        }

        /// <summary>
        /// Writes each non-blank line of the text as its own entry, with the same tag and level;
        /// null or blank text writes nothing.
        /// </summary>
        private void WriteEachLine(string text, string tag, int level)
        {
            if (IsBlank(text))
            {
                return;
            }
            // Splitting on '\n' alone means "a\r\nb" yields "a\r" and "b", with the carriage
            // return kept on the first piece.
            string[] lines = text.Split(new char[] { '\n' });
            for (int index = 0; index < lines.Length; index++)
            {
                string line = lines[index];
                // Empty and whitespace-only pieces are dropped, so "a\n\n  \nb" writes just "a"
                // and "b".
                if (!IsBlank(line))
                {
                    WriteNamedValue(level, tag, line, false, null);
                }
            }
        }

        /// <summary>
        /// Fetches text for a numeric id through StringTable.cwao. Every tag and fixed value
        /// written in this file comes from this call.
        /// </summary>
        internal static object LookupText(int id)
        {
            return StringTable.cwao(id);
        }

        internal static bool ValuesEqual(object first, object second)
        {
            return FileExtensionFilter.MatchesExtension(first, second);
        }

        /// <summary>
        /// Path.GetFileNameWithoutExtension drops the directory and only the last extension, so
        /// "photos/tree.backup.jpg" gives "tree.backup"; a null path returns null.
        /// </summary>
        internal static object GetFileStem(object path)
        {
            return Path.GetFileNameWithoutExtension((string)path);
        }

        /// <summary>
        /// Encoding.UTF8 carries a byte-order-mark preamble, and a StreamWriter created with it
        /// writes that mark at the start of a new stream.
        /// </summary>
        internal static object GetUtf8Encoding()
        {
            return Encoding.UTF8;
        }

        /// <summary>
        /// TextWriter.Close releases the writer by disposing it.
        /// </summary>
        internal static void CloseWriter(object writer)
        {
            ((TextWriter)writer).Close();
        }

        internal static void DisposeObject(object disposable)
        {
            ((IDisposable)disposable).Dispose();
        }

        internal static void ReleaseResource(object path)
        {
            FileHelpers.DeleteDirectoryRecursive(path);
        }

        internal static void LinkItems(object source, object target)
        {
            kg.ObjectCopier.CreateArchiveFromFolder(source, target);
        }

        internal static void FinalizeItem(object path)
        {
            FileHelpers.DeleteFileIfNotBlank(path);
        }

        /// <summary>
        /// Reads the shared static field, so every instance gets the same answer.
        /// </summary>
        internal static bool HasNoImporter()
        {
            return ActiveImporter == null;
        }

        /// <summary>
        /// Returns null when no importer is set. Any stored value that is not a GedcomWriter throws
        /// InvalidCastException.
        /// </summary>
        internal static GedcomWriter CurrentImporter()
        {
            return (GedcomWriter)ActiveImporter;
        }

        internal static object GetObjectId(object item)
        {
            return ((ObjectBase)item).Id;
        }

        /// <summary>
        /// The key is cast to string before GetOrFormat, so a non-string key throws
        /// InvalidCastException.
        /// </summary>
        internal static object LookupKey(object cache, object key)
        {
            return ((KeyedStringCache)cache).GetOrFormat((string)key);
        }

        internal static object GetAuthorCollection(object data)
        {
            return ((DataCollection)data).AuthorCollection;
        }

        /// <summary>
        /// Returns false once the enumerator has moved past its last item.
        /// </summary>
        internal static bool MoveNextEnumerator(object enumerator)
        {
            return ((IEnumerator)enumerator).MoveNext();
        }

        internal static bool IsTranslationFile(object file)
        {
            return ((PackagedFile)file).IsTranslation;
        }

        internal static object GetProperties(object file)
        {
            return ((PackagedFile)file).Properties;
        }

        internal static MultimediaType GetMultimediaType(object properties)
        {
            return ((PackagedFileProperties)properties).MultimediaType;
        }

        internal static object GetCustomMultimediaType(object properties)
        {
            return ((PackagedFileProperties)properties).CustomMultimediaType;
        }

        internal static void ApplyFormat(object record, object path)
        {
            ((MediaRecord)record).SetFilePath((string)path);
        }

        internal static void SetMultimediaType(object record, object multimediaType)
        {
            ((MediaRecord)record).MultimediaType = (string)multimediaType;
        }

        internal static void ApplyDescription(object record, object description)
        {
            ((MediaRecord)record).SetDescription((string)description);
        }

        internal static bool IsFileResolved(object file)
        {
            return ((PackagedFile)file).IsResolved;
        }

        internal static object GetResolveInfo(object file)
        {
            return ((PackagedFile)file).ResolveInfo;
        }

        internal static object GetFileName(object file)
        {
            return ((PackagedFile)file).FileName;
        }

        /// <summary>
        /// AssemblyName.Version can be null, and the version-part helpers below would then throw
        /// NullReferenceException when they read from it.
        /// </summary>
        internal static object GetAssemblyVersion(object assemblyName)
        {
            return ((AssemblyName)assemblyName).Version;
        }

        internal static object GetInvariantCulture()
        {
            return CultureInfo.InvariantCulture;
        }

        internal static int GetMajorVersion(object version)
        {
            return ((Version)version).Major;
        }

        internal static int GetMinorVersion(object version)
        {
            return ((Version)version).Minor;
        }

        /// <summary>
        /// Version.Build and Version.Revision return -1 when the version was created without them,
        /// so for "1.2" the four helpers give 1, 2, -1 and -1.
        /// </summary>
        internal static int GetBuildNumber(object version)
        {
            return ((Version)version).Build;
        }

        internal static int GetRevisionNumber(object version)
        {
            return ((Version)version).Revision;
        }

        /// <summary>
        /// args must already be an object array. It is passed as the whole params array, not as one
        /// format argument.
        /// </summary>
        internal static object FormatText(object provider, object format, object args)
        {
            return string.Format((IFormatProvider)provider, (string)format, (object[])args);
        }

        internal static object GetFamilyProperties(object data)
        {
            return ((DataCollection)data).FamilyProperties;
        }

        internal static object GetFamilyComment(object properties)
        {
            return ((FamilyProperties)properties).Comment;
        }

        internal static object GetFamilyTitle(object properties)
        {
            return ((FamilyProperties)properties).Title;
        }

        internal static object GetPrimaryName(object person)
        {
            return ((Person)person).PrimaryName;
        }

        internal static object GetAssociationPersonId(object association)
        {
            return ((Association)association).PersonId;
        }

        /// <summary>
        /// True for null, empty or whitespace-only strings. A non-string argument throws
        /// InvalidCastException instead of returning true.
        /// </summary>
        internal static bool IsBlank(object text)
        {
            return string.IsNullOrWhiteSpace((string)text);
        }

        internal static object GetAssociationPersonName(object association)
        {
            return ((Association)association).PersonName;
        }

        internal static Role GetAssociationRole(object association)
        {
            return ((Association)association).Role;
        }

        internal static object GetCustomRole(object association)
        {
            return ((Association)association).CustomRole;
        }

        internal static object GetAssociationNotes(object association)
        {
            return ((Association)association).Notes;
        }

        internal static object GetAssociationCitations(object association)
        {
            return ((Association)association).Citations;
        }

        internal static DateTime GetLastSaved(object item)
        {
            return ((ObjectBase)item).LastSaved;
        }

        internal static object GetLastSavedNotes(object person)
        {
            return ((Person)person).LastSavedNotes;
        }

        internal static DateTime GetCreated(object item)
        {
            return ((ObjectBase)item).Created;
        }

        internal static object GetStory(object person)
        {
            return ((Person)person).Story;
        }

        internal static object CombineValues(object first, object second)
        {
            return StoryConverter.ReadStoryText(first, second);
        }

        /// <summary>
        /// The cast to string makes a non-string value throw InvalidCastException, while null is
        /// stored as null.
        /// </summary>
        internal static void SetFlatNoteText(object note, object text)
        {
            ((FlatNote)note).Text = (string)text;
        }

        internal static void SetFlatNoteFormat(object note, object format)
        {
            ((FlatNote)note).Format = (string)format;
        }

        internal static object GetPersonNotes(object person)
        {
            return ((Person)person).Notes;
        }

        internal static bool GetIsEndOfTree(object person)
        {
            return ((Person)person).IsEndOfTree;
        }

        internal static object GetRelationship(object link)
        {
            return ((FamilyLink)link).Relationship;
        }

        internal static DateTime GetRelationLastSaved(object link)
        {
            return ((FamilyLink)link).LastSaved;
        }

        internal static DateTime GetRelationCreatedDate(object link)
        {
            return ((FamilyLink)link).CreatedDate;
        }

        internal static object GetItemKey(object entry)
        {
            return ((MediaEntry)entry).GetName2();
        }

        internal static object GetPrivacy(object entry)
        {
            return ((MediaEntry)entry).Privacy;
        }

        internal static object GetItemTag(object entry)
        {
            return ((MediaEntry)entry).GetAlias();
        }

        internal static object GetItemMultimediaType(object entry)
        {
            return ((MediaEntry)entry).MultimediaType;
        }

        internal static object GetItemGroup(object entry)
        {
            return ((MediaEntry)entry).GetSourceName();
        }

        internal static object GetFormat(object record)
        {
            return ((MediaRecord)record).Format;
        }

        internal static object GetFormatTag(object record)
        {
            return ((MediaRecord)record).GetDescription();
        }

        internal static object GetTitle(object entry)
        {
            return ((MediaEntry)entry).Title;
        }

        internal static object GetLocation(object entry)
        {
            return ((MediaEntry)entry).Location;
        }

        internal static object GetNotes(object entry)
        {
            return ((MediaEntry)entry).Notes;
        }

        internal static object GetCitations(object entry)
        {
            return ((MediaEntry)entry).Citations;
        }

        internal static DateTime GetCreatedTime(object entry)
        {
            return ((MediaEntry)entry).GetLastModified();
        }

        internal static object GetMediaNotes(object entry)
        {
            return ((MediaEntry)entry).GetRecordNotes();
        }

        internal static DateTime GetItemCreated(object entry)
        {
            return ((MediaEntry)entry).Created;
        }

        internal static EventType GetEventType(object sourceEvent)
        {
            return ((SourceDataEvent)sourceEvent).Descriptor;
        }

        internal static object GetDatePeriod(object sourceEvent)
        {
            return ((SourceDataEvent)sourceEvent).DatePeriod;
        }

        internal static object GetPlaceDetails(object sourceEvent)
        {
            return ((SourceDataEvent)sourceEvent).PlaceDetails;
        }

        internal static object GetResponsibleAgency(object source)
        {
            return ((Source)source).ResponsibleAgency;
        }

        internal static object GetDataNotes(object source)
        {
            return ((Source)source).DataNotes;
        }

        internal static object GetSourceAuthor(object source)
        {
            return ((Source)source).Author;
        }

        internal static object GetSourceTitle(object source)
        {
            return ((Source)source).Title;
        }

        internal static object GetAbbreviation(object source)
        {
            return ((Source)source).Abbreviation;
        }

        internal static object GetActualText(object source)
        {
            return ((Source)source).ActualText;
        }

        internal static object GetRepositoryNotes(object citation)
        {
            return ((SourceRepositoryCitation)citation).Notes;
        }

        internal static object GetCallNumber(object citation)
        {
            return ((SourceRepositoryCitation)citation).CallNumber;
        }

        internal static object GetRepositoryMultimediaType(object citation)
        {
            return ((SourceRepositoryCitation)citation).CustomMultimediaType;
        }
    }
}
