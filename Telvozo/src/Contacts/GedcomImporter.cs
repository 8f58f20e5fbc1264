/*
 * Imports a genealogy file of type DatabaseFileType.Zedcom into a target by reading it line by
 * line, dispatching each level-0 record to a handler for its kind, then building the tree and
 * writing a log. All import state lives in static fields: record dictionaries keyed by id, the
 * target, and the current header. ImportFile clears that state before and after each run, so only
 * one import can safely run at a time. The record readers share one pattern: remember the level of
 * the opening line, read lines until one is at or above that level, match each tag against the
 * schema, and skip unrecognised subtrees with ReadRecords.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvozo.MyFamilyTree;
using ErrorReporting;
using Gedcom.Schema;
using Gedcom3;
using Localization;
using Localization3;
using PackagedFileHelpers;

namespace Contacts
{
    internal partial class GedcomImporter : Core.GedcomImporter<LocalizedTagParser>
    {
        /// <summary>
        /// Maps the first comma-separated part of the header language value to the label that is
        /// set on the current record and the line parser.
        /// </summary>
        private static readonly Dictionary<string, string> CodeToLabel;
        /// <summary>
        /// Holds the directory candidates that PackagedFileUtil computes from the media folder in
        /// ImportFile, kept for the whole import.
        /// </summary>
        private static IEnumerable<string> ignoredTags;
        private static object cachedRoot;
        private static readonly Dictionary<string, string> IndividualIds;
        private static readonly Dictionary<string, string> SourceIds;
        private static readonly Dictionary<string, string> RepositoryIds;
        private static readonly Dictionary<string, string> FamilyIds;
        private static readonly Dictionary<string, string> TaskIds;
        private static readonly Dictionary<string, List<string>> ValueListsByKey;
        private static readonly Dictionary<string, string> AliasNames;
        private static readonly Dictionary<string, List<GedcomTree.Link2>> ItemsByKey;
        private static object contactSource;
        /// <summary>
        /// Individuals keyed by their id string; ImportIndividual also reads this map to pick a new
        /// individual's id.
        /// </summary>
        private static readonly Dictionary<string, GedcomTree.Individual> individualRecords;
        private static readonly Dictionary<string, GedcomTree.Source2> sourceRecords;
        private static readonly Dictionary<string, GedcomTree.Repository2> repositoryRecords;
        private static readonly Dictionary<string, GedcomTree.MultimediaRecord> multimediaRecords;
        private static readonly Dictionary<string, GedcomTree.Family2> familyRecords;
        private static readonly Dictionary<string, GedcomTree.Annotation> noteRecords;
        private static readonly Dictionary<string, GedcomTree.Task2> taskRecords;
        private static readonly Dictionary<string, GedcomTree.Submitter> submitterRecords;
        internal static object instance;

        /// <summary>
        /// Returns true only when the file opens and all three import stages finish. It returns
        /// false when opening fails or when any exception is raised, and the exception is submitted
        /// through ReportingService. The finally block clears the caches on every exit path,
        /// including the early return.
        /// </summary>
        public static bool ImportFile(object fileName, object mediaFolder, object target, object encoding, string parameter = "")
        {
            try
            {
                // Clears any state left by an earlier run before the new file is read.
                ResetCaches();

                if (encoding == null)
                {
                    // A null encoding falls back to UTF-8; any other value is passed through
                    // unchanged.
                    encoding = GetUtf8Encoding();
                }

                if (!OpenDatabase(fileName, encoding, parameter, DatabaseFileType.Zedcom))
                {
                    return false;
                }

                // The record and the line parser start with the same default language value. A
                // LANG header line may later replace both.
                SetLanguage(GetCurrentRecord(), ConvertToObject(45134));
                SetLanguage(GetLineParser(), ConvertToObject(45134));

                // The media folder candidates and the target are stored in static fields, so they
                // are shared by the whole import and reset only through ResetCaches.
                ignoredTags = PackagedFileUtil.GetDirectoryCandidates(mediaFolder, false);
                cachedRoot = target;

                // The order matters: every record is read into the dictionaries first, so the tree
                // step can resolve links between records that refer forward to ones read later.
                ImportRecords();
                ImportIntoTree();
                WriteLog();

                return true;
            }
            catch (Exception ex)
            {
                ReportingService.SubmitLog(ex, true, null, null, null, null);
                return false;
            }
            finally
            {
                ResetCaches();
            }
        }

        /// <summary>
        /// Walks the top-level records until the lines run out or a trailer is met. The first line
        /// is read before the loop so that each pass starts with a level-0 line already current.
        /// </summary>
        private static void ImportRecords()
        {
            if (HasMoreLines())
            {
                ReadNextRecord();
            }

            while (HasMoreLines())
            {
                // The top-level flag is cleared on each pass, so the record handler's loop is not
                // stopped by a value left over from the previous record.
                SetIsTopLevel(false);

                TagSchema.TagEntry<TagSchema.RecordKind> entry;

                // A line that is not a known record kind at level 0 is skipped together with its
                // subordinate lines, and the next line is read. Without ReadNextRecord the loop
                // would test the same line again.
                if (!HasMatchingLevel(TagSchema.GetRecordKindEntries(), new int?(0), out entry))
                {
                    ReadRecords();
                    ReadNextRecord();
                    continue;
                }

                switch (entry.GetEntryValue())
                {
                    case TagSchema.RecordKind.Header:
                        ProcessHeader();
                        break;
                    case TagSchema.RecordKind.Trailer:
                        // The trailer ends record reading at once, even if more lines follow.
                        return;
                    case TagSchema.RecordKind.Individual:
                        ProcessIndividual();
                        break;
                    case TagSchema.RecordKind.Source:
                        ProcessSource();
                        break;
                    case TagSchema.RecordKind.Repository:
                        ProcessRepository();
                        break;
                    case TagSchema.RecordKind.Multimedia:
                        ReadMultimediaRecord();
                        break;
                    case TagSchema.RecordKind.Family:
                        ReadFamilyRecord();
                        break;
                    case TagSchema.RecordKind.Note:
                        ReadNoteRecord();
                        break;
                    case TagSchema.RecordKind.Submitter:
                        ProcessSubmitter();
                        break;
                    case TagSchema.RecordKind.Task:
                        ProcessTask();
                        break;
                    case TagSchema.RecordKind.Submission:
                        ProcessSubmission();
                        break;
                    default:
                        ReadRecords();
                        ReadNextRecord();
                        break;
                }
            }
        }

        /// <summary>
        /// Reads the subordinate lines of the header into contactSource. It returns as soon as a
        /// line is at or above the header's own level, and that line stays current for the caller.
        /// </summary>
        private static void ImportHeader()
        {
            byte? level = GetCurrentRecord().Level;

            while (HasMoreLines() && !GetIsTopLevel())
            {
                ReadNextRecord();

                if (GetCurrentRecord().Level <= level)
                {
                    return;
                }

                TagSchema.TagEntry<TagSchema.HeaderTag> entry;

                // Unknown header tags have their whole subtree skipped, so child lines of an
                // unrecognised tag are never matched as header tags.
                if (!HasMatchingLevel(TagSchema.GetHeaderTagEntries(), level, out entry))
                {
                    ReadRecords();
                    continue;
                }

                switch (entry.GetEntryValue())
                {
                    case TagSchema.HeaderTag.Source:
                        ApplyNameParts();
                        break;
                    case TagSchema.HeaderTag.Destination:
                        ((GedcomTree.Header2)contactSource).Destination = (string)GetImportErrors();
                        break;
                    case TagSchema.HeaderTag.Date:
                        ReadChangeDate(((GedcomTree.Header2)contactSource).Date);
                        break;
                    case TagSchema.HeaderTag.Copyright:
                        SetCopyright(contactSource, GetImportErrors());
                        break;
                    case TagSchema.HeaderTag.GedcomVersion:
                        ApplyLevelFlags();
                        break;
                    case TagSchema.HeaderTag.Submitter:
                        SetEncoding(contactSource, GetImportState());
                        break;
                    case TagSchema.HeaderTag.Language:
                        {
                            ((GedcomTree.Header2)contactSource).Language = ReadSimpleValue();

                            // Only the first comma-separated part is used. For a value "xx, yy",
                            // the code looked up is "xx" after trimming. If there is no first
                            // part, the code becomes the empty string, which is looked up like any
                            // other code.
                            string[] parts = (string[])SplitLine(GetLanguage(contactSource), new char[] { ',' });
                            string first = parts.FirstOrDefault();
                            string code = (string)(first == null ? null : TrimValue(first)) ?? string.Empty;
                            string label;

                            if (CodeToLabel.TryGetValue(code, out label))
                            {
                                SetLanguage(GetCurrentRecord(), label);
                                SetLanguage(GetLineParser(), label);
                            }
                            else
                            {
                                // An unknown code resets both the record and the parser to the
                                // default language from ImportFile, so no language from an earlier
                                // header stays in effect.
                                GetCurrentRecord().Language = StringTable.cwao(45134);
                                SetLanguage(GetLineParser(), ConvertToObject(45134));
                            }
                        }
                        break;
                    case TagSchema.HeaderTag.CharacterSet:
                        SetCharacterSet(contactSource, GetCurrentLine());
                        break;
                    case TagSchema.HeaderTag.Note:
                        ((GedcomTree.Header2)contactSource).Notes.Add((string)GetImportState());
                        break;
                    case TagSchema.HeaderTag.FileName:
                        ReadRecords();
                        break;
                    case TagSchema.HeaderTag.Submission:
                        // Nothing is read here. The submission line's subordinate lines are not
                        // skipped, so the loop reads them next and matches each on its own tag.
                        break;
                    default:
                        ReadRecords();
                        break;
                }
            }
        }

        /// <summary>
        /// Builds one individual from the subordinate lines of the current record and stores it in
        /// individualRecords. It stops at the first line at or above the record's level and leaves
        /// that line current, which is the state ImportRecords expects at the top of its loop.
        /// </summary>
        private static void ImportIndividual()
        {
            byte? level = GetCurrentRecord().Level;

            GedcomTree.Individual individual = new GedcomTree.Individual();

            // The id is taken from individualRecords before any field is read, so even a record with
            // no recognised tags ends up stored under a key.
            SetIndividualId(individual, GetUniqueKeyOrDefault<GedcomTree.Individual>(individualRecords));

            while (HasMoreLines() && !GetIsTopLevel())
            {
                ReadNextRecord();

                if (GetCurrentRecord().Level <= level)
                {
                    break;
                }

                TagSchema.TagEntry<TagSchema.IndividualTag> entry;

                if (!HasMatchingLevel(TagSchema.GetIndividualTagEntries(), level, out entry))
                {
                    ReadRecords();
                    continue;
                }

                switch (entry.GetEntryValue())
                {
                    case TagSchema.IndividualTag.FamilyChild:
                        individual.GetAssociations().Add((GedcomTree.Association2)ReadFamily(ConvertToObject(43368)));
                        break;
                    case TagSchema.IndividualTag.Private:
                        SetIndividualPrivate(individual, HasRestrictionTag());
                        break;
                    case TagSchema.IndividualTag.Name:
                        ReadName(individual);
                        break;
                    case TagSchema.IndividualTag.Sex:
                        ReadGedcomValue(GetIndividualSex(individual));
                        break;
                    case TagSchema.IndividualTag.Event:
                    // Events and facts share one path: the node is built from the schema entry's
                    // tag and value, and the result is added to the same Facts list.
                    case TagSchema.IndividualTag.Fact:
                        individual.Facts.Add((GedcomTree.Event)CreateNode(false, entry.Tag, GetNodeValue(entry)));
                        break;
                    case TagSchema.IndividualTag.Death:
                        // A death record marks the person as not living before the death fact is
                        // added. This happens even if the death line carries no date or place.
                        individual.IsLiving = false;
                        individual.Facts.Add((GedcomTree.Event)CreateNode(false, GetNodeTag(entry), entry.GetDescription()));
                        break;
                    case TagSchema.IndividualTag.Attribute:
                        individual.GetAttributes().Add((GedcomTree.Attribute2)NewNodeList());
                        break;
                    case TagSchema.IndividualTag.Alias:
                        individual.GetAliases().Add(BuildEmptyRecord());
                        break;
                    case TagSchema.IndividualTag.Restriction:
                        individual.SetRestriction(ReadCurrentName());
                        break;
                    case TagSchema.IndividualTag.Note:
                        individual.Notes.Add(ReadNote());
                        break;
                    case TagSchema.IndividualTag.Source:
                        individual.Citations.Add((GedcomTree.Citation2)CreateFamilyNode());
                        break;
                    case TagSchema.IndividualTag.Change:
                        ReadChangeDate(GetIndividualName(individual));
                        break;
                    case TagSchema.IndividualTag.Association:
                        individual.GetAssociations().Add(ReadLink(StringTable.cwao(43326)));
                        break;
                    default:
                        ReadRecords();
                        break;
                }
            }

            // The individual is stored under its id after the loop, so a later record with the
            // same id replaces the earlier entry in individualRecords.
            individualRecords[(string)GetIndividualId(individual)] = individual;
        }
    }
}
