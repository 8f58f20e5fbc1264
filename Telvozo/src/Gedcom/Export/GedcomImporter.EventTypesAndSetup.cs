/*
 * Maps GEDCOM type-code records to the importer's enums and logs values it cannot map, and it
 * creates and clears the static lookup tables the importer shares. It also reads the lines under
 * one header record. Event and parent-child keywords are matched by comparing a record's Formal
 * text with strings fetched by key from StringTable. Values that match nothing are reported
 * through ReportInvalidEnumeration. The static constructor builds every dictionary once, and
 * ResetCaches empties them between imports. LoadGedcomVersion walks the child lines and sends each
 * known tag either to the version field or to ReadRecords.
 */
using System;
using System.Collections.Generic;
using Telvozo.MyFamilyTree;
using Core;
using Enums;
using FileIo;
using GedcomTags;
using Genealogy3;
using Localization3;
using StringExtensions;

namespace Gedcom.Export
{
    internal partial class GedcomImporter : Core.GedcomImporter<global::Core.Contexts.SpacedTextParser>
    {
        /// <summary>
        /// Pairs of StringTable keys and event types, scanned in order by ReadEventType; the first
        /// entry whose string matches wins, so if two keys resolve to the same text, the earlier
        /// entry decides the type.
        /// </summary>
        private static readonly (int Key, EventType Type)[] EventTypeKeys =
        {
            (37236, EventType.BIRT),
            (39526, EventType.CHR),
            (39536, EventType.BAPM),
            (37248, EventType.DEAT),
            (39608, EventType.BURI),
            (43916, EventType.CREM),
            (44380, EventType.PROB),
            (37314, EventType.RESI),
            (39596, EventType.CENS),
            (38572, EventType.EVEN),
            (39584, EventType.ADOP),
            (44392, EventType.RETI),
            (43570, EventType.EMIG),
            (43558, EventType.IMMI),
            (44404, EventType.GRAD),
            (44416, EventType.WILL),
            (44428, EventType.NATU),
            (39572, EventType.BARM),
            (39560, EventType.BASM),
            (44440, EventType.BLES),
            (44452, EventType.CHRA),
            (39548, EventType.CONF),
            (44464, EventType.FCOM),
            (44476, EventType.ORDN),
            (44488, EventType.CAST),
            (37302, EventType.DSCR),
            (44500, EventType.EDUC),
            (44512, EventType.SSN),
            (44522, EventType.IDNO),
            (44534, EventType.NATI),
            (43462, EventType.NMR),
            (43472, EventType.NCHI),
            (13512, EventType.OCCU),
            (44546, EventType.PROP),
            (44558, EventType.RELI),
            (39646, EventType.TITL),
            (38584, EventType.FACT),
            (39278, EventType.ENGA),
            (39118, EventType.MARR),
            (39130, EventType.DIV),
            (44570, EventType.DIVF),
            (39290, EventType.ANUL),
            (44582, EventType.MARB),
            (44594, EventType.MARC),
            (44606, EventType.MARL),
            (44618, EventType.MARS),
        };

        /// <summary>
        /// Compares Formal with three StringTable keywords to pick father and mother modifiers,
        /// returning the record's Original text for each side that is set to Adopted and null for a
        /// Natural side. For example, the 43646 keyword gives father Natural with null text and
        /// mother Adopted with Original. Any other keyword is reported and treated like the first
        /// case, with both parents Adopted.
        /// </summary>
        private static (ParentChildModifier Father, ParentChildModifier Mother, string FatherText, string MotherText) ReadParentChildModifiers(object record)
        {
            string keyword = ((GedcomFile.TypeCode)(record)).Formal;
            if (keyword == StringTable.GetString(43670))
            {
                return (ParentChildModifier.Adopted, ParentChildModifier.Adopted, ((GedcomFile.TypeCode)(record)).Original, ((GedcomFile.TypeCode)(record)).Original);
            }
            else
            {
                if (keyword == StringTable.GetString(43646))
                {
                    return (ParentChildModifier.Natural, ParentChildModifier.Adopted, null, ((GedcomFile.TypeCode)(record)).Original);
                }
                else
                {
                    if (keyword == StringTable.GetString(43658))
                    {
                        return (ParentChildModifier.Adopted, ParentChildModifier.Natural, ((GedcomFile.TypeCode)(record)).Original, null);
                    }
                    else
                    {
                        ReportInvalidEnumeration(((GedcomFile.TypeCode)(record)).Sort, ((GedcomFile.TypeCode)record).Formal);
                        return (ParentChildModifier.Adopted, ParentChildModifier.Adopted, ((GedcomFile.TypeCode)(record)).Original, ((GedcomFile.TypeCode)(record)).Original);
                    }
                }
            }
        }

        /// <summary>
        /// Linear search of EventTypeKeys against the record's Formal keyword. The Original text is
        /// always returned as the description; a keyword with no match is reported and becomes
        /// EVEN, so the event is kept rather than dropped.
        /// </summary>
        private static (EventType Type, string Description) ReadEventType(object record)
        {
            GedcomFile.TypeCode typeCode = (GedcomFile.TypeCode)record;
            string keyword = typeCode.Formal;
            foreach (var entry in EventTypeKeys)
            {
                if (keyword == StringTable.GetString(entry.Key))
                {
                    return (entry.Type, typeCode.Original);
                }
            }
            ReportInvalidEnumeration(typeCode.Sort, typeCode.Formal);
            return (EventType.EVEN, typeCode.Original);
        }

        /// <summary>
        /// Leaves defaultValue with empty unparsedText when there is no usable text; uses
        /// fallbackValue and hands back the raw text when EnumLocalization cannot parse it. For
        /// example, text that fails to parse yields (fallbackValue, text), which lets the caller
        /// keep what it could not map.
        /// </summary>
        private static void TryParseEnumValue<T1>(object record, T1 defaultValue, T1 fallbackValue, out T1 value, out string unparsedText) where T1 : Enum
        {
            value = defaultValue;
            unparsedText = string.Empty;
            // When Formal equals the 39032 keyword, the record's Original text is parsed instead
            // of its Formal keyword.
            string text = ((GedcomFile.TypeCode)(record)).Formal == StringTable.GetString(39032) ? ((GedcomFile.TypeCode)record).Original : ((GedcomFile.TypeCode)(record)).Formal;
            if (string.IsNullOrWhiteSpace(text))
            {
                return;
            }
            if (EnumLocalization.TryParseEnumValue<T1>(text, out T1 parsed))
            {
                value = parsed;
            }
            else
            {
                value = fallbackValue;
                unparsedText = text;
            }
        }

        /// <summary>
        /// Values beginning with an underscore are logged as unsupported rather than invalid. The
        /// value is cast to string, so callers must pass a string.
        /// </summary>
        private static void ReportInvalidEnumeration(long? lineNumber, object value)
        {
            if (StringHelpers.StartsWithChar((string)value, '_'))
            {
                LogUnsupportedValue(lineNumber, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Gedcom_Enumeration, (string)value);
            }
            else
            {
                LogInvalidValue(lineNumber, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Gedcom_Enumeration, (string)value);
            }
        }

        /// <summary>
        /// Always logs the value as an invalid date period at the given line; nothing is returned
        /// to change the caller's parse.
        /// </summary>
        private static void ReportInvalidDatePeriod(long? lineNumber, object value)
        {
            LogInvalidValue(lineNumber, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Gedcom_DatePeriod, (string)value);
        }

        /// <summary>
        /// Empties every shared lookup table and resets the current record and parse state so that
        /// a later import starts clean. The dictionaries are cleared rather than replaced, so any
        /// other references to them see the empty state.
        /// </summary>
        private static void ResetCaches()
        {
            personIdMap.Clear();
            PersonTags.Clear();
            ClearStringDictionary(MediaLookup);
            ClearStringDictionary(FamilyTags);
            ClearStringDictionary(AuthorLookup);
            ClearStringDictionary(PlaceTags);
            NoteTags.Clear();
            EventTags.Clear();
            individualRecords.Clear();
            ClearSourceDictionary(sources);
            ClearLinkDictionary(TasksById);
            ClearRepositoryDictionary(RepositoriesById);
            ClearAuthorDictionary(SourcesById);
            ClearMediaDictionary(MultimediaById);
            ClearIndexDictionary(families);
            ClearTaskDictionary(PlacesById);
            CurrentRecord = new GedcomFile.FileHeader();
            PendingLines = null;
            dataCollection = null;
            SkipUnknown = false;
            // The directory held in CurrentNode is deleted recursively before the reference is
            // dropped; nulling it first would lose the path.
            FileHelpers.DeleteDirectorySafe(CurrentNode, true);
            CurrentNode = null;
            ResetSharedState();
        }

        /// <summary>
        /// Looks up the current line's tag, with a null tag becoming an empty-string key. It
        /// returns true only if the tag is found and the line is exactly one level below
        /// parentLevel: with parentLevel 0, a level-1 line matches and a level-2 line does not. The
        /// out value is still set from the lookup when the level check fails.
        /// </summary>
        private static bool TryGetCachedRecord<T2>(Dictionary<string, T2> records, int? parentLevel, out T2 record)
        {
            if (records.TryGetValue(GetCurrentRecord().Tag ?? string.Empty, out record))
            {
                int? expectedLevel, currentLevel;
                expectedLevel = parentLevel + 1;
                currentLevel = GetCurrentRecord().Level;
                return expectedLevel == currentLevel;
            }
            return false;
        }

        /// <summary>
        /// Every new instance resets program state, which is static and therefore shared by all
        /// instances.
        /// </summary>
        public GedcomImporter()
        {
            ResetProgramState();
        }

        /// <summary>
        /// Runs once per type. ResetProgramState is called before the dictionaries below are
        /// created, so it runs while they are still null.
        /// </summary>
        static GedcomImporter()
        {
            ResetProgramState();
            personIdMap = new Dictionary<string, string>();
            PersonTags = new Dictionary<string, string>();
            FamilyTags = new Dictionary<string, string>();
            AuthorLookup = new Dictionary<string, string>();
            MediaLookup = new Dictionary<string, string>();
            NoteTags = new Dictionary<string, string>();
            PlaceTags = new Dictionary<string, string>();
            EventTags = new Dictionary<string, string>();
            CurrentRecord = new GedcomFile.FileHeader();
            individualRecords = new Dictionary<string, GedcomFile.IndividualRecord>();
            sources = new Dictionary<string, GedcomFile.SourceRecord>();
            RepositoriesById = new Dictionary<string, GedcomFile.SubmitterRecord>();
            SourcesById = new Dictionary<string, GedcomFile.AgentRecord>();
            TasksById = new Dictionary<string, GedcomFile.RepositoryRecord>();
            families = new Dictionary<string, GedcomFile.FamilyRecord>();
            MultimediaById = new Dictionary<string, GedcomFile.TextRecord>();
            PlacesById = new Dictionary<string, GedcomFile.ResearchTask>();
        }

        /// <summary>
        /// Reads the children of the current header line and stops at the next item or when a line
        /// returns to the header's level or above.
        /// </summary>
        internal static void LoadGedcomVersion()
        {
            // The header's own level is captured once, so both the child check and the exit check
            // compare against it.
            byte? level = GetCurrentRecord().Level;
            while (HasMoreLines())
            {
                if (HasNextItem())
                {
                    return;
                }
                SkipCurrent();
                if (IsLevelAtOrBelow(level))
                {
                    return;
                }
                // Only direct children count; a known tag nested deeper falls through to the
                // unsupported-line branch.
                if (TryGetCachedRecord(GedcomTagRegistry.GetGenericTags(), level, out GedcomTagRegistry.GenericTag tag))
                {
                    // CurrentRecord is set to a FileHeader by the static constructor and by
                    // ResetCaches, which the cast below depends on.
                    if (tag == GedcomTagRegistry.GenericTag.Version)
                    {
                        ((GedcomFile.FileHeader)CurrentRecord).Version = ReadValue();
                    }
                    else
                    {
                        // Known tags other than the version are handed to ReadRecords.
                        ReadRecords();
                    }
                }
                else
                {
                    // An unknown tag is logged as unsupported and the loop carries on with the next
                    // line.
                    LogUnsupportedLine();
                }
            }
        }
    }
}
