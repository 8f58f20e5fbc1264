/*
 * Turns GEDCOM tag values into the program's enum types and reads the header and
 * character-encoding records of an import. The value parsers first compare normalized text against
 * fixed string-table keys. If no key matches, they fall back to the localized enum parser, which
 * either logs an invalid enumeration or keeps the unknown text as a custom value. The header
 * readers walk child records in a loop bounded by the starting record's level. They accept only
 * tags at allowed depths and write results into the shared static currentContext. ResetCaches
 * returns all static lookup maps and that context to a fresh state.
 */
using System;
using System.Collections.Generic;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization.Properties;
using Core;
using Core.Contexts;
using Enums;
using Gedcom2;
using Graph;
using Localization3;
using StringExtensions;

namespace FamilyTreeExport
{
    internal partial class RecordReader : GedcomImporter<SpacedTextParser>
    {
        public RecordReader()
        {
            // Runs on every construction, so each new reader calls the bootstrapper's Initialize
            // again; the reader's working state is static and shared.
            Startup.Bootstrapper.Initialize();
        }

        #region Data - Event

        /// <summary>
        /// A null value yields Natural. Known keys map straight to a modifier with null custom
        /// text. Anything else goes to TryParseEnumValue with Natural as the default and Custom as
        /// the catch-all, so blank text gives (Natural, empty string).
        /// </summary>
        private static (ParentChildModifier Adoption, string Custom) ParseParentChildModifier(object value)
        {
            if (value == (object)null)
                return (ParentChildModifier.Natural, (string)null);

            var text = ((Gedcom5.TypedValue)value).GetText();
            // The key is normalized with TrimUpper, while the fallback parser later receives the
            // raw text. Null text stays null and matches no key.
            var key = text == null ? null : StringHelpers.TrimUpper(text);

            if (key == StringTable.Get(38892) || key == StringTable.Get(38916) || key == StringTable.Get(38934))
                return (ParentChildModifier.Natural, (string)null);
            if (key == StringTable.Get(38948))
                return (ParentChildModifier.Adopted, (string)null);
            if (key == StringTable.Get(44678))
                return (ParentChildModifier.Foster, (string)null);
            if (key == StringTable.Get(38966))
                return (ParentChildModifier.Sealing, (string)null);
            if (key == StringTable.Get(38984) || key == StringTable.Get(38996))
                return (ParentChildModifier.Step, (string)null);
            if (key == StringTable.Get(39012))
                return (ParentChildModifier.Guardian, (string)null);
            // This key returns Custom with null custom text, whereas the fallback path returns the
            // original text as the custom value.
            if (key == StringTable.Get(39032))
                return (ParentChildModifier.Custom, (string)null);

            TryParseEnumValue(value, ParentChildModifier.Natural, ParentChildModifier.Custom, out var modifier, out var custom);
            return (modifier, custom);
        }

        #endregion

        #region Data - Name

        /// <summary>
        /// Unlike ParseParentChildModifier there is no null check, so value must be a TypedValue.
        /// Key 38934 is the same table entry that gives Natural for pedigree modifiers and gives
        /// Birth here. Unmatched text falls back with Birth as the default, so blank input yields
        /// (Birth, empty string).
        /// </summary>
        private static (NameType Type, string Custom) ParseNameType(object value)
        {
            var text = ((Gedcom5.TypedValue)value).GetText();
            var key = text == null ? null : StringHelpers.TrimUpper(text);

            if (key == StringTable.Get(44694))
                return (NameType.Aka, (string)null);
            if (key == StringTable.Get(38934))
                return (NameType.Birth, (string)null);
            if (key == StringTable.Get(44704))
                return (NameType.Immigrant, (string)null);
            if (key == StringTable.Get(44726))
                return (NameType.Maiden, (string)null);
            if (key == StringTable.Get(39162))
                return (NameType.Married, (string)null);

            TryParseEnumValue(value, NameType.Birth, NameType.Custom, out var nameType, out var custom);
            return (nameType, custom);
        }

        #endregion

        #region Data - Date

        #region Data - Date - Status

        private static Telvozo.MyFamilyTree.LDSDateStatus ParseLdsDateStatus(object value)
        {
            // The key comes from GetNameTypeValue rather than the TrimUpper path used by the other
            // parsers, and several statuses accept more than one key.
            var key = (string)GetNameTypeValue(value);

            if (key == StringTable.Get(44742))
                return Telvozo.MyFamilyTree.LDSDateStatus.Bic;
            if (key == StringTable.Get(44782) || key == StringTable.Get(40236))
                return Telvozo.MyFamilyTree.LDSDateStatus.Child;
            if (key == StringTable.Get(44792) || key == StringTable.Get(44804) || key == StringTable.Get(44814))
                return Telvozo.MyFamilyTree.LDSDateStatus.Completed;
            if (key == StringTable.Get(44836))
                return Telvozo.MyFamilyTree.LDSDateStatus.Excluded;
            if (key == StringTable.Get(44856))
                return Telvozo.MyFamilyTree.LDSDateStatus.Dns;
            if (key == StringTable.Get(44752) || key == StringTable.Get(44762) || key == StringTable.Get(44866))
                return Telvozo.MyFamilyTree.LDSDateStatus.DnsCan;
            if (key == StringTable.Get(40250) || key == StringTable.Get(44884))
                return Telvozo.MyFamilyTree.LDSDateStatus.Infant;
            if (key == StringTable.Get(44894))
                return Telvozo.MyFamilyTree.LDSDateStatus.Pre1970;
            if (key == StringTable.Get(40214) || key == StringTable.Get(44914))
                return Telvozo.MyFamilyTree.LDSDateStatus.Stillborn;
            if (key == StringTable.Get(44924) || key == StringTable.Get(44934))
                return Telvozo.MyFamilyTree.LDSDateStatus.Submitted;
            if (key == StringTable.Get(44956))
                return Telvozo.MyFamilyTree.LDSDateStatus.Uncleared;

            // Unmatched or null keys give Blank silently; no invalid-enumeration warning is logged
            // here, unlike ParseEnumValue.
            return Telvozo.MyFamilyTree.LDSDateStatus.Blank;
        }

        #endregion

        #endregion

        #region Data - Enumeration 

        /// <summary>
        /// Returns the localized parse of the text. On failure it logs an invalid-enumeration
        /// warning, with the line number taken from GetNumber, and returns fallback, so the caller
        /// always receives a usable value.
        /// </summary>
        private static T0 ParseEnumValue<T0>(object value, T0 fallback) where T0 : Enum
        {
            if (EnumLocalization.TryParseEnumValue<T0>(((Gedcom5.TypedValue)value).GetText(), out T0 parsed))
                return parsed;
            ReportInvalidEnumeration(((Gedcom5.TypedValue)value).GetNumber(), ((Gedcom5.TypedValue)value).GetText());
            return fallback;
        }

        /// <summary>
        /// Both outputs are assigned before any test, so every exit leaves them set. Empty or
        /// whitespace text gives (defaultValue, empty string), and parsable text gives the parsed
        /// value with empty custom. Anything else gives customValue plus the untrimmed original
        /// text; for example, an unparsed "Godparent" for ParentChildModifier yields (Custom,
        /// "Godparent").
        /// </summary>
        private static void TryParseEnumValue<T0>(object value, T0 defaultValue, T0 customValue, out T0 result, out string custom) where T0 : Enum
        {
            result = defaultValue;
            custom = string.Empty;
            if (string.IsNullOrWhiteSpace(((Gedcom5.TypedValue)value).GetText()))
                return;

            // Use the official value if the text parses
            if (EnumLocalization.TryParseEnumValue<T0>(((Gedcom5.TypedValue)value).GetText(), out T0 parsed))
            {
                result = parsed;
                return;
            }

            result = customValue;
            custom = ((Gedcom5.TypedValue)value).GetText();
        }

        #region Data - Enumeration - Warning
        /// <summary>
        /// Each warning helper passes the line number and offending text to LogInvalidValue with a
        /// resource label naming the kind of value. The text is cast to string, so it must be a
        /// string or null.
        /// </summary>
        private static void ReportInvalidEnumeration(long? line, object text)
            => LogInvalidValue(line, Resources.Gedcom_Enumeration, (string)text);

        private static void ReportInvalidDate(long? line, object text)
            => LogInvalidValue(line, Resources.Gedcom_Date, (string)text);

        private static void ReportInvalidDatePeriod(long? line, object text)
            => LogInvalidValue(line, Resources.Gedcom_DatePeriod, (string)text);

        private static void ReportInvalidTime(long? line, object text)
            => LogInvalidValue(line, Resources.Gedcom_Time, (string)text);
        #endregion

        /// <summary>
        /// Clears every id map and record-by-id cache, then replaces currentContext with a new
        /// Header2 and archive with a new RecordLink. ParseHeader and ReadGedcomVersion cast
        /// currentContext back to Header2, so it must stay that type.
        /// </summary>
        private static void ResetCaches()
        {
            ClearStringMap(personIdMap);
            ClearStringMap(sourceIdMap);
            ClearStringMap(repositoryIdMap);
            ClearStringMap(authorIdMap);
            ClearStringMap(familyIdMap);
            taskIdMap.Clear();

            individualsById.Clear();
            ClearSourceMap(sourcesById);
            ClearSharedNoteMap(sharedNotesById);
            ClearMultimediaMap(multimediaById);
            ClearRepositoryMap(repositoriesById);
            submittersById.Clear();
            ClearFamilyMap(familiesById);
            ClearTaskMap(tasksById);

            currentContext = new Gedcom5.Header2();
            archive = new Gedcom5.RecordLink();

            // Search paths and the data collection are dropped to null rather than emptied, so
            // they stay unset until assigned again.
            SearchPaths = null;
            dataCollection = null;

            ResetImportState();
        }

        #region Verify records exist

        /// <summary>
        /// Looks up the current record's tag, treating a null tag as an empty string. The tag is
        /// accepted only when its level lies in [level + MinCount, level + MaxCount]. With level 0,
        /// MinCount 1 and MaxCount 1, only level-1 records pass and a level-3 record fails. A null
        /// level makes the lifted sums null and both comparisons false. definition is filled by
        /// TryGetValue even when the range check fails, so callers must rely on the return value.
        /// </summary>
        private static bool IsInRangeForCurrentLevel<T0>(Dictionary<string, TagTables.TagDefinition<T0>> definitions, int? level, out TagTables.TagDefinition<T0> definition)
        {
            if (definitions.TryGetValue(GetCurrentRecord().Tag ?? string.Empty, out definition))
            {
                if ((level + definition.MinCount) <= GetCurrentRecord().Level
                    && (level + definition.MaxCount) >= GetCurrentRecord().Level)
                    return true;
            }

            return false;
        }

        #endregion
        #endregion

        #region Parse >> Children

        #region Head

        /// <summary>
        /// Records the header's own level and loops over the following records. It returns when
        /// another context is active or when IsLevelAtOrBelow reports true for that level.
        /// </summary>
        internal static void ParseHeader()
        {
            byte? level = GetCurrentRecord().Level;

            while (HasPendingItems())
            {
                if (HasActiveContext())
                    return;

                FlushItem();

                if (IsLevelAtOrBelow(level))
                    return;

                var headerTags = TagTables.EntryKindTags;

                // Only EntryKindTags entries of kind MultilineAbsolute are read, into the header's
                // transmission time through a Header2 cast; every other record is skipped with
                // AdvanceCursor.
                if (IsInRangeForCurrentLevel(headerTags, level, out var definition)
                    && definition.Kind == TagTables.EntryKind.MultilineAbsolute)
                    ((Gedcom5.Header2)currentContext).SetTransmissionTime((string)ReadValue3());
                else
                    AdvanceCursor();
            }
        }

        #endregion
        #region Encoding

        /// <summary>
        /// Walks the children of the GEDCOM version record with the same level-bounded loop as the
        /// header.
        /// </summary>
        internal static void ReadGedcomVersion()
        {
            // The loop is driven by HasMoreLines where ParseHeader uses HasPendingItems; the exit
            // checks are otherwise the same.
            byte? level = GetCurrentRecord().Level;

            while (HasMoreLines())
            {
                if (HasActiveContext())
                    return;

                FlushItem();

                if (IsLevelAtOrBelow(level))
                    return;

                // Tags outside CharacterEncodingTags, or outside the allowed depth, are skipped,
                // and continue returns to the exit checks before anything is read.
                if (!IsInRangeForCurrentLevel(TagTables.CharacterEncodingTags, level, out var definition))
                {
                    AdvanceCursor();
                    continue;
                }

                switch (definition.Kind)
                {
                    // The charset value goes through SetCharsetVersion, while the version tag is
                    // assigned directly to GedcomVersion.
                    case TagTables.CharacterEncoding.Metadata_Gedcom:
                        ((Gedcom5.Header2)currentContext).SetCharsetVersion((string)ReadNextValue());
                        break;

                    case TagTables.CharacterEncoding.Metadata_GedcomVers:
                        ((Gedcom5.Header2)currentContext).GedcomVersion = (string)ReadNextValue();
                        break;

                    case TagTables.CharacterEncoding.Metadata_GedcomForm:
                        // The form value is read with ReadValue and its result discarded, so it
                        // leaves no mark on the header.
                        ReadValue();
                        break;

                    default:
                        // A tag found in the table but with an unhandled kind is skipped the same
                        // way as an unknown tag.
                        AdvanceCursor();
                        break;
                }
            }
        }

        #endregion
        #endregion
    }
}
