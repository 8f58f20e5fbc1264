/*
 * Helpers for the family tree importer that build notes, expand or strip abbreviations, read whole
 * SQLite tables into mapped records, and turn the stored numeric and letter codes for parent-child
 * links, name types, dates and quality into domain values. The static constructor creates the
 * shared id-keyed record dictionaries and the abbreviation map before any static member is used,
 * so every importer instance works against the same caches. LookupAbbreviation and
 * ReplaceAbbreviations both read that abbreviation map. The date helpers each read one character
 * position of a coded date string, so a caller combines them position by position.
 */
using System;
using System.Collections.Generic;
using Telvozo.MyFamilyTree;
using System.Data;
using System.Data.SQLite;
using System.Globalization;
using System.Linq;
using System.Text;
using App.Values;
using DataMapping;
using Localization3;
using Records;

namespace FamilyTreeImport3
{
    internal partial class FamilyTreeImporter
    {
        /// <summary>
        /// Builds a note from a text value; blank text gives an empty note.
        /// </summary>
        private static Note CreateNote2(object text)
        {
            // The argument is cast to string, so a non-string throws InvalidCastException, while
            // null or whitespace-only text counts as blank and returns a note whose text and
            // Format are left unset.
            if (string.IsNullOrWhiteSpace((string)text))
            {
                return new Note();
            }

            Note note = new Note();
            // Text is set first and Format second, and only on this non-blank path.
            SetFlatNoteText(note, GetNameValue2(text));
            note.Format = StringTable.cwao(14098);
            return note;
        }

        private static string LookupAbbreviation(object text)
        {
            // Expansion relies on the static settingValues map, which the static constructor fills
            // before this can run.
            return aw.TextHelper.ExpandAbbreviations(text, settingValues);
        }

        /// <summary>
        /// Removes every known abbreviation expansion from the text.
        /// </summary>
        private static string ReplaceAbbreviations(object text)
        {
            StringBuilder builder = new StringBuilder((string)text);
            // Only the dictionary values are removed, not the keys, so this strips expanded forms.
            // Dictionary enumeration order is not a documented contract, so if one value contains
            // another the result can depend on which is replaced first.
            foreach (string value in settingValues.Values)
            {
                ReplaceInBuilder(builder, value, string.Empty);
            }

            return builder.ToString();
        }

        private static string GetValueOrEmpty(Dictionary<string, string> values, object key)
        {
            string value;
            // A missing key gives an empty string rather than null, so callers can append the
            // result directly. A null key makes TryGetValue throw ArgumentNullException.
            if (values.TryGetValue((string)key, out value))
            {
                return value;
            }

            return string.Empty;
        }

        public FamilyTreeImporter()
        {
            // The static constructor also calls InitializeLogger, so the logger is initialised
            // once at type load and again for each new instance.
            InitializeLogger();
        }

        static FamilyTreeImporter()
        {
            InitializeLogger();
            // Each cache maps a record's long id to its row. Being static, the caches are shared
            // by every importer instance in the process.
            addressLinks = new Dictionary<long, DataContext.AddressLink>();
            addresses = new Dictionary<long, DataContext.Address>();
            children = new Dictionary<long, DataContext.Child>();
            citations = new Dictionary<long, DataContext.Citation>();
            dataRecords = new Dictionary<long, DataContext.DataRecord>();
            events = new Dictionary<long, DataContext.Event>();
            exclusions = new Dictionary<long, DataContext.Exclusion>();
            factTypes = new Dictionary<long, DataContext.FactType>();
            families = new Dictionary<long, DataContext.Family>();
            groupRanges = new Dictionary<long, DataContext.GroupRange>();
            tags = new Dictionary<long, DataContext.Tag>();
            externalLinks = new Dictionary<long, DataContext.ExternalLink>();
            SpansById = new Dictionary<long, DataContext.ExternalRef>();
            mediaLinks = new Dictionary<long, DataContext.MediaLink>();
            media = new Dictionary<long, DataContext.Media2>();
            names = new Dictionary<long, DataContext.Name>();
            persons = new Dictionary<long, DataContext.Person>();
            places = new Dictionary<long, DataContext.Place>();
            researchLogs = new Dictionary<long, DataContext.ResearchLog>();
            Tasks = new Dictionary<long, DataContext.Task>();
            roles = new Dictionary<long, DataContext.Role>();
            Sources = new Dictionary<long, DataContext.Source>();
            sourceTemplates = new Dictionary<long, DataContext.SourceTemplate>();
            webLinks = new Dictionary<long, DataContext.WebLink>();
            witnesses = new Dictionary<long, DataContext.Witness2>();
            citationLinks = new Dictionary<long, DataContext.CitationLink>();
            RecordKeys = new Dictionary<long, string>();
            SourceKeys = new Dictionary<long, string>();
            CitationKeys = new Dictionary<long, string>();
            RepositoryKeys = new Dictionary<long, string>();
            // The collection initializer calls Add, so two equal keys would throw during type
            // initialisation and leave the whole class unusable through
            // TypeInitializationException.
            settingValues = new Dictionary<string, string>
            {
                { (string)LookupString(20240), (string)LookupString(20250) },
                { StringTable.cwao(20280), StringTable.cwao(20290) },
                { (string)LookupString(20312), (string)LookupString(20322) },
                { StringTable.cwao(20454), StringTable.cwao(20466) },
                { (string)LookupString(20362), (string)LookupString(20376) },
                { (string)LookupString(20334), StringTable.cwao(20348) },
                { (string)LookupString(20484), StringTable.cwao(20122) },
                { (string)LookupString(20518), (string)LookupString(20122) },
                { (string)LookupString(20544), StringTable.cwao(20122) },
                { (string)LookupString(20638), (string)LookupString(20122) },
                { (string)LookupString(20572), (string)LookupString(20122) },
                { (string)LookupString(20556), (string)LookupString(20122) }
            };
        }

        /// <summary>
        /// Reads a whole table from the bound SQLite connection and maps its rows; any failure yields no rows.
        /// </summary>
        private static IEnumerable<T> QueryTable<T>(object tableName, ref ConnectionHolder holder) where T : class, new()
        {
            try
            {
                // The table name is formatted into the query template with the invariant culture,
                // and only holder.Connection is read from the ref argument.
                using (SQLiteCommand command = new SQLiteCommand(string.Format(CultureInfo.InvariantCulture, StringTable.cwao(153254), tableName), holder.Connection))
                {
                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        // All rows are loaded into a DataTable before mapping, and ToList
                        // materialises the result so nothing depends on the reader after it is
                        // disposed.
                        DataTable table = new DataTable();
                        table.Load(reader);
                        return EntityMapper<T>.Map(table, hi.MappingMode.Default).ToList();
                    }
                }
            }
            catch
            {
                // Any failure, including a missing table or a mapping error, gives an empty
                // sequence, so callers cannot tell a failure from an empty table.
                return Enumerable.Empty<T>();
            }
        }

        internal static (ParentChildModifier, string) ParseParentChildModifier(long code)
        {
            // Codes 1 to 7 are recognised, and 0, negatives and any other value fall back to
            // Natural. Only the two Custom cases, 4 and 7, carry label text. The others return an
            // empty string.
            switch (code)
            {
                case 1:
                    return (ParentChildModifier.Adopted, string.Empty);
                case 2:
                    return (ParentChildModifier.Step, string.Empty);
                case 3:
                    return (ParentChildModifier.Foster, string.Empty);
                case 4:
                    return (ParentChildModifier.Custom, StringTable.cwao(153294));
                case 5:
                    return (ParentChildModifier.Guardian, string.Empty);
                case 6:
                    return (ParentChildModifier.Sealing, string.Empty);
                case 7:
                    return (ParentChildModifier.Custom, StringTable.cwao(9522));
                default:
                    return (ParentChildModifier.Natural, string.Empty);
            }
        }

        /// <summary>
        /// Copies a stored name record onto a domain name, with its links, citations, note and name type.
        /// </summary>
        internal static void MapNameRecord(object record, object name, object links)
        {
            // Both casts throw InvalidCastException if the arguments are not the expected record
            // and domain types.
            DataContext.Name sourceName = (DataContext.Name)record;
            Name targetName = (Name)name;

            SetNameNames(name, GetNameRecordValue(record));
            SetNameSurname(name, GetNameSurname(record));
            targetName.Suffix = (string)GetNameSuffix(record);
            targetName.Prefix = sourceName.Prefix;
            targetName.Nickname = (string)GetNickname(record);
            SetPrivacyIsPrivate(GetNamePrivacy(name), IsNamePrivate(record));
            SetNamePrimary(name, IsNamePrimary(record));
            targetName.IsInitialized = true;
            SetLastSaved(name, ToDateTime(sourceName.UtcModDate));
            // The name's key is registered in the shared links collection and among the name's
            // citations with fixed numeric kinds.
            AddLink(GetNameKey(record), 7L, links);
            SetRoleLink(GetNameKey(record), 2L, targetName.Citations);

            TextValue note = sourceName.Note;
            // Whitespace-only or empty notes are skipped, so no empty note is attached. The value
            // is re-read through GetNameNote before it is added.
            if (!IsNullOrWhiteSpace(note.Value))
            {
                object notes = GetNameNotes(name);
                note = GetNameNote(record);
                AddNote(notes, GetRoleValue(note.Value));
            }

            // Unknown codes and 0 fall back to Birth, the same result as code 2. Only code 7 also
            // sets a custom type label.
            switch (GetNameType(record))
            {
                case 1:
                    SetNameType(name, NameType.Aka);
                    break;
                case 2:
                    SetNameType(name, NameType.Birth);
                    break;
                case 3:
                    SetNameType(name, NameType.Immigrant);
                    break;
                case 4:
                    targetName.NameType = NameType.Maiden;
                    break;
                case 5:
                    SetNameType(name, NameType.Married);
                    break;
                case 6:
                    targetName.NameType = NameType.Nick;
                    break;
                case 7:
                    SetNameType(name, NameType.Custom);
                    SetCustomNameType(name, LookupString(153312));
                    break;
                default:
                    targetName.NameType = NameType.Birth;
                    break;
            }
        }

        internal static int? ParseOptionalInt(object text, int start, int length)
        {
            int value;
            // Substring throws ArgumentOutOfRangeException if start plus length runs past the
            // text. Zero, negatives and non-numeric text give null, so "00" and "-3" return null
            // while "12" returns 12. int.TryParse also accepts surrounding whitespace, so " 5"
            // returns 5.
            if (int.TryParse(((string)text).Substring(start, length), out value) && value > 0)
            {
                return value;
            }

            return null;
        }

        internal static int GetDateSign(object text, int index)
        {
            char sign = GetCharAt(text, index);
            // The result is a 0 or 1 flag, not -1 or +1. Only '-' gives 0, and every other
            // character, including '+', gives 1.
            if (sign == '-')
            {
                return 0;
            }

            return 1;
        }

        internal static DateDescriptor ParseDateDescriptor(object text, int index)
        {
            // Matching is case-sensitive, so lowercase letters and any unlisted character fall to
            // Exact. Several letters share a descriptor, such as '-' and 'R' for Range.
            switch (GetCharAt(text, index))
            {
                case '-':
                case 'R':
                    return DateDescriptor.Range;
                case 'A':
                case 'U':
                    return DateDescriptor.After;
                case 'B':
                case 'Y':
                    return DateDescriptor.Before;
                case 'F':
                case 'I':
                    return DateDescriptor.FromOnly;
                case 'O':
                    return DateDescriptor.EitherOr;
                case 'S':
                    return DateDescriptor.Span;
                case 'T':
                    return DateDescriptor.ToOnly;
                default:
                    return DateDescriptor.Exact;
            }
        }

        internal static bool IsSlashAt(object text, int index)
        {
            // The string is indexed directly, so an index at or past its length throws
            // IndexOutOfRangeException.
            return ((string)text)[index] == '/';
        }

        internal static DateDescriptor ParseDateQualifier(object text, int index)
        {
            // The qualifier reuses the DateDescriptor enum, and any unlisted character means no
            // qualifier, which is Exact.
            switch (GetCharAt(text, index))
            {
                case 'A':
                case 'C':
                case 'S':
                    return DateDescriptor.About;
                case 'E':
                    return DateDescriptor.Estimated;
                case 'L':
                    return DateDescriptor.Calculated;
                default:
                    return DateDescriptor.Exact;
            }
        }

        /// <summary>
        /// Scores the three-letter quality code and maps the rounded score onto a <see cref="Quality"/>.
        /// </summary>
        internal static Quality ParseQuality(object text)
        {
            // Each of the three positions adds 1.3 for its stronger letter, 1 for its weaker
            // letter and 0 for anything else. For example, "PIX" gives 1.3 + 1 + 1 = 3.3, which
            // rounds to 3 and maps to Excellent.
            double score = 0d;

            switch (GetCharAt(text, 0))
            {
                case 'P':
                    score += 1.3;
                    break;
                case 'S':
                    score++;
                    break;
            }

            // The second position is scored independently of the first, so "S" followed by an
            // unlisted letter and an unlisted third letter gives 1, which maps to Satisfactory.
            switch (GetCharAt(text, 1))
            {
                case 'D':
                    score += 1.3;
                    break;
                case 'I':
                    score++;
                    break;
            }

            // The possible sums are 0, 1, 1.3, 2, 2.3, 2.6, 3, 3.3, 3.6 and 3.9, so none falls on
            // a .5 boundary. Under the same rounding, 2.6 becomes 3 and 2.3 becomes 2.
            switch (GetCharAt(text, 2))
            {
                case 'O':
                    score += 1.3;
                    break;
                case 'X':
                    score++;
                    break;
            }

            // Scores add from 0 to 3.9, so the rounded score is always 0 to 4; for example "PDO"
            // gives 3.9, which rounds to 4, and "SIX" gives 3, and both map to Excellent.
            switch ((int)RoundDouble(score, 0))
            {
                case 0:
                    return Quality.Weak;
                case 1:
                    return Quality.Satisfactory;
                case 2:
                    return Quality.Good;
                case 3:
                case 4:
                    return Quality.Excellent;
                default:
                    return Quality.Blank;
            }
        }
    }
}
