/*
 * Converts records from a legacy family-tree store, some read from dBase tables through
 * NDbfReader, into MyFamilyTree objects such as names, facts, notes, associations, citations,
 * media links and repository citations. The methods share static state: formatVersion, record
 * collections (events, citations, MediaById, EventRoles, RepositoryLinks) and id lookups
 * (PersonIds, names, MediaIds, RepositoryIds). The lookups must already be filled when these
 * helpers run, because a missed key makes them skip an item or fall back to a default rather than
 * fail. Text helpers split delimited fields, parse date qualifiers and quality scores, and fill
 * placeholder templates using the shared regexes groupLock and bracketPattern.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

using Telvozo.MyFamilyTree;

namespace Accessors {
    internal partial class Accessors2 {
        public Accessors2() {
            Initialize();
        }

        /// <summary>
        /// Splits the name reference into four fields: index 0 is the surname, 2 the given names, 3
        /// the suffix, and 1 becomes the details of an extra Fact. The record number is then linked
        /// to the target with its citations, and the name timestamp becomes the last-saved value.
        /// </summary>
        private static void ImportNameFacts(object source, object target, Person person = null) {
            string[] parts = SplitValues(GetNameReference(source), 4, null);

            ((Name)target).Surname = parts[0];
            SetNameNames(target, parts[2]);
            ((Name)target).Suffix = parts[3];
            ((Name)target).IsInitialized = true;
            StorePlace(GetNameNote(source), target);

            // Field 1 is kept only from format version 2 onward, and only when a person is passed;
            // ImportAssociations passes null, so names built there never add facts.
            if(formatVersion >= 2 && !IsBlank(parts[1]) && person != null) {
                Fact fact = new Fact { Tag = Localization3.StringTable.cwao(39646), Details = parts[1] };
                fact.FactDate = (CustomDate)ResolveTask(GetNameDate(source));
                person.Facts.Add(fact);
            }

            StoreAssociation(((Data2.FamilyTreeRoot.Name)source).RecordNumber, target, GetNameCitations(target));
            SetLastSaved(target, GetNameTimestamp(source));
        }

        /// <summary>
        /// Splits the text on a fixed separator with count 0 and drops blank pieces, so pieces "a",
        /// " " and "b" yield two notes. Blank or whitespace-only input adds nothing.
        /// </summary>
        private static void AddNotes(object text, List<Note> notes) {
            if(!String.IsNullOrWhiteSpace((String)text)) {
                foreach(String str in SplitValues(text, 0, Localization3.StringTable.cwao(135448))) {
                    if(!String.IsNullOrWhiteSpace(str)) {
                        notes.Add(new Note { Text = str });
                    }
                }
            }
        }

        /// <summary>
        /// Returns early on blank text so GetNotes is never called on the target; otherwise the
        /// notes are collected first and added in one AddRange.
        /// </summary>
        private static void ImportNotes(object text, object target) {
            if(String.IsNullOrWhiteSpace((String)text)) {
                return;
            }

            List<Note> notes = new List<Note>();
            AddNotes(text, notes);
            ((NoteCollection)GetNotes(target)).AddRange(notes);
        }

        /// <summary>
        /// Same splitting and blank filtering as AddNotes, but it produces FlatNote items.
        /// </summary>
        private static void AddFlatNotes(object text, List<FlatNote> notes) {
            if(!String.IsNullOrWhiteSpace((String)text)) {
                foreach(String str in SplitValues(text, 0, Localization3.StringTable.cwao(135448))) {
                    if(!String.IsNullOrWhiteSpace(str)) {
                        notes.Add(new FlatNote { Text = str });
                    }
                }
            }
        }

        /// <summary>
        /// Builds a fact from every event the filter accepts for the given group; BuildFact can
        /// return null, and those events add nothing.
        /// </summary>
        private static void CollectEventFacts(Int32 eventGroup, List<Fact> facts) {
            var filter = new EventFilter2();
            filter.ExpectedEventGroup = eventGroup;

            foreach(KeyValuePair<int, Data2.FamilyTreeRoot.Event> entry in events.Where(filter.MatchesGroupWithZeroKind)) {
                Fact fact = BuildFact(entry.Value, Localization3.StringTable.cwao(75790));

                if(fact != null) {
                    facts.Add(fact);
                }
            }
        }

        /// <summary>
        /// Adds one Association to the fact for each participant the filter links to this event
        /// record. The role starts as the default lookup text and is replaced only when the
        /// participant has a role and the attribute map for the event kind contains it. The person
        /// is resolved by imported person id first, then through the participant's name record. If
        /// neither lookup matches, the association has no person set.
        /// </summary>
        private static void ImportAssociations(object eventRecord, object fact, object eventSource) {
            var filter = new PersonEventFilter();
            filter.EventRef = (Data2.FamilyTreeRoot.Event)eventRecord;

            foreach(Data2.FamilyTreeRoot.EventParticipant participant in EventRoles.Where(filter.Matches).ToList()) {
                Association association = new Association();
                string role = (string)LookupText(153236);

                Dictionary<string, string> roleMap;
                string mappedRole;

                if(!string.IsNullOrWhiteSpace((string)GetAssociationRole(participant)) &&
                    AttributeMaps.TryGetValue(GetEventKind(eventSource), out roleMap) &&
                    roleMap.TryGetValue((string)GetAssociationRole(participant), out mappedRole)) {
                    role = mappedRole;
                }

                // An empty, null or default role becomes Witness; any other mapped text is kept as
                // a custom role.
                if(StringEquals(role, "") || role == null || StringEquals(role, LookupText(153236))) {
                    SetAssociationRole(association, Role.Witness);
                }
                else {
                    SetAssociationRole(association, Role.Custom);
                    SetAssociationCustomRole(association, role);
                }

                string personId;
                Data2.FamilyTreeRoot.Name name;

                if(PersonIds.TryGetValue(GetAssociationPersonId(participant), out personId)) {
                    SetAssociationPersonId(association, personId);
                }
                else if(names.TryGetValue(GetAssociationOrder(participant), out name)) {
                    string ownerId;

                    if(PersonIds.TryGetValue(GetNamePersonId(name), out ownerId)) {
                        association.PersonId = ownerId;
                    }
                    else {
                        // The name's owner was not imported, so a throwaway non-primary Name is
                        // filled only to produce a display name for the association.
                        Name personName = new Name();
                        SetNamePrimary(personName, false);
                        ImportNameFacts(name, personName, null);
                        SetAssociationPersonName(association, GetNameFullName(personName));
                    }
                }

                ImportNotes(GetAssociationNote(participant), association);
                ((Fact)fact).Associations.Add(association);
            }
        }

        /// <summary>
        /// Each citation record matching both the object id and the owner is converted by
        /// CreateCitation and attached to the target.
        /// </summary>
        private static void ImportCitations(Int32 objectId, object owner, object target) {
            var filter = new CitationFilter();
            filter.ObjectId = objectId;
            filter.Owner = (ObjectBase)owner;

            foreach(Data2.FamilyTreeRoot.Citation record in citations.Where(filter.Matches).ToList()) {
                Citation citation = CreateCitation(record);
                AddCitation(target, citation);
            }
        }

        private static void ImportMultimedia(Int32 objectId, object owner, object target) {
            var filter = new MediaFilter();
            filter.ObjectId = objectId;
            filter.Owner = (ObjectBase)owner;

            foreach(KeyValuePair<int, Data2.FamilyTreeRoot.Multimedia> entry in MediaById.Where(filter.Matches).ToList()) {
                MediaLink link = new MediaLink();

                // FileId is filled straight into the link through the out argument; media whose
                // index has no imported id are skipped before anything is added.
                if(!MediaIds.TryGetValue(GetMultimediaIndex(entry.Value), out link.FileId)) {
                    continue;
                }

                ((IMultimedia)target).Multimedia.Add(link.FileId);

                // First throws if no packaged file matches, so every id in MediaIds has to exist in
                // the collection.
                PackagedFile file = ((DataCollection)dataCollection).PackagedFileCollection.First(link.Matches);

                // Only a Person target with a Photo file gets a primary image. If several primary
                // photos match, each overwrites the last, so the final one wins.
                if(IsMultimediaPrimary(entry.Value)) {
                    Person person = target as Person;

                    if(person != null && file is Photo) {
                        SetPersonPrimaryImageId(person, link.FileId);
                    }
                }
            }
        }

        /// <summary>
        /// Each link for the source whose repository was imported becomes a citation carrying the
        /// link's call number; links to unknown repositories are dropped.
        /// </summary>
        private static void ImportRepositoryCitations(Int32 sourceId, object source) {
            var filter = new RepositoryFilter();
            filter.ExpectedSourceId = sourceId;

            foreach(Data2.FamilyTreeRoot.SourceRepositoryLink link in RepositoryLinks.Where(filter.Matches).ToList()) {
                string repositoryId;

                if(RepositoryIds.TryGetValue(GetRepositoryRefId(link), out repositoryId)) {
                    SourceRepositoryCitation citation = new SourceRepositoryCitation();
                    SetRepositoryLink(citation, repositoryId);
                    SetCallNumber(citation, link.CallNumber);
                    ((Source)source).Repositories.Add(citation);
                }
            }
        }

        /// <summary>
        /// A null separator selects the default for the format version, version 2 or later using a
        /// different text; an explicit separator is used as given. ImportNameFacts reads up to
        /// parts[3], so with count 4 it needs at least four entries back.
        /// </summary>
        private static string[] SplitValues(object value, Int32 count, string separator = null) {
            if(separator == null) {
                if(formatVersion >= 2) {
                    separator = (string)LookupText(155748);
                }
                else {
                    separator = (string)LookupText(85618);
                }
            }

            return (string[])InvokeMember(value, count, separator);
        }

        /// <summary>
        /// Builds the table path from source.root and the file name, converts the table to a
        /// DataTable and maps each row to T0. ToList runs the mapping before both using blocks
        /// dispose the table. Any exception returns an empty sequence, so a missing or unreadable
        /// table looks the same as an empty one.
        /// </summary>
        private static IEnumerable<T0> ReadDbfTable<T0>(Object file, ref DbfSource source) where T0 : class, new() {
            try {
                using(NDbfReader.Table table = NDbfReader.Table.Open(String.Format(CultureInfo.InvariantCulture, Localization3.StringTable.cwao(85624), source.root, file))) {
                    using(DataTable dataTable = NDbfReader.TableExtensions.ToDataTable(table, false)) {
                        return DataMapping.EntityMapper<T0>.Map(dataTable, default(hi.MappingMode)).ToList();
                    }
                }
            }
            catch {
                return Enumerable.Empty<T0>();
            }
        }

        /// <summary>
        /// Reads a fixed-width slice; "0012" gives 12, while "0000", negative or unparseable text
        /// gives null. Substring throws when the slice runs past the end of the string.
        /// </summary>
        internal static System.Nullable<Int32> ParseOptionalInt(Object str, Int32 startIndex, Int32 length) {
            Int32 value;

            if(Int32.TryParse(((String)str).Substring(startIndex, length), out value) && value > 0) {
                return new System.Nullable<Int32>(value);
            }

            return default(System.Nullable<Int32>);
        }

        /// <summary>
        /// Codes '1' to '6' map to qualifiers; any other character, '0' included, falls back to
        /// Exact.
        /// </summary>
        internal static DateDescriptor ParseDateQualifier(Object x, Int32 descriptor) {
            char charAt = GetCharAt(x, descriptor);

            switch(charAt) {
                case '1': return DateDescriptor.Before;
                case '2': return DateDescriptor.About;
                case '3': return DateDescriptor.Exact;
                case '4': return DateDescriptor.After;
                case '5': return DateDescriptor.Range;
                case '6': return DateDescriptor.EitherOr;
            }

            return DateDescriptor.Exact;
        }

        /// <summary>
        /// Differs from ParseDateQualifier: '0' means Before, '1' and '2' both mean About, and '7'
        /// means Span. Unknown characters still give Exact.
        /// </summary>
        internal static DateDescriptor ParseDateQualifierExtended(Object x, Int32 descriptor) {
            char chr = GetCharAt(x, descriptor);

            switch(chr) {
                case '0': return DateDescriptor.Before;
                case '1':
                case '2': return DateDescriptor.About;
                case '3': return DateDescriptor.Exact;
                case '4': return DateDescriptor.After;
                case '5': return DateDescriptor.Range;
                case '6': return DateDescriptor.EitherOr;
                case '7': return DateDescriptor.Span;
            }

            return DateDescriptor.Exact;
        }

        /// <summary>
        /// Collects every groupLock match from the non-null strings and removes duplicate match
        /// texts.
        /// </summary>
        internal static IEnumerable<string> ExtractTokens(Object values) {
            var tokens = new List<String>();

            foreach(String text in (String[])values) {
                if(null != text) {
                    foreach(object match in ((Regex)groupLock).Matches(text)) {
                        tokens.Add(match.ToString());
                    }
                }
            }

            return tokens.Distinct();
        }

        /// <summary>
        /// Treats each bracketPattern match as an optional segment. If any token in it has no
        /// non-blank value, the whole segment is deleted; otherwise its first and last characters
        /// are dropped, so a 10-character segment keeps its 8 inner ones. Tokens are then replaced
        /// by their values, escaped symbols are restored and a period is added. A blank template
        /// returns an empty string.
        /// </summary>
        internal static String ReplacePlaceholders(Dictionary<String, String> values, object template) {
            if(string.IsNullOrWhiteSpace((string)template)) {
                return string.Empty;
            }

            string result = (string)template;

            foreach(object bracket in ((Regex)bracketPattern).Matches((string)template)) {
                string segment = bracket.ToString();
                MatchCollection tokens = ((Regex)groupLock).Matches(segment);
                bool missing = false;

                foreach(object token in tokens) {
                    string value;

                    if(!values.TryGetValue(token.ToString(), out value) || string.IsNullOrWhiteSpace(value)) {
                        missing = true;
                    }
                }

                if(missing) {
                    // ReplaceWith removes every occurrence of the segment text, so identical
                    // segments are handled together.
                    result = StringExtensions.StringHelpers.ReplaceWith(result, segment, string.Empty, StringComparison.Ordinal);
                }
                else {
                    result = StringExtensions.StringHelpers.ReplaceWith(result, segment, segment.Substring(1, segment.Length - 2), StringComparison.Ordinal);
                }
            }

            // Keys are replaced in dictionary order, so a value containing another key can be
            // replaced again by a later pair.
            foreach(KeyValuePair<string, string> pair in values) {
                result = StringExtensions.StringHelpers.ReplaceWith(result, pair.Key, pair.Value, StringComparison.Ordinal);
            }

            // Runs last, after all substitutions, turning each listed symbol's escaped form from
            // the format string back into the plain symbol.
            foreach(Char symbol in new[] { '<', '>', '{', '}', '[', ']', '\\', '|', '!' }) {
                result = StringExtensions.StringHelpers.ReplaceWith(result, string.Format(CultureInfo.InvariantCulture, Localization3.StringTable.cwao(156192), symbol), symbol.ToString(), StringComparison.Ordinal);
            }

            // A result that is empty or only whitespace gets no period, and one already ending in
            // '.' is left as is.
            if(result?.Trim().Length > 0 && result.Last() != '.') {
                result += Localization3.StringTable.cwao(9712);
            }

            return result;
        }

        /// <summary>
        /// Averages numeric entries. Entries equal to the lookup text count toward the divisor with
        /// a score of 0, while blank and other non-numeric entries are ignored. For example, "3",
        /// "1" and that text give 4 / 3, and ToInt decides which case that average picks. With
        /// nothing counted, the result is Blank.
        /// </summary>
        internal static Quality ComputeQuality(Object values) {
            double total = 0d;
            double count = 0d;
            string[] entries = (string[])values;

            for(int index = 0; index < entries.Length; index++) {
                string entry = entries[index];

                if(IsBlank(entry)) {
                    continue;
                }

                if(StringEquals(entry, LookupText(22528))) {
                    count++;
                    continue;
                }

                int score;

                if(int.TryParse(entry, out score)) {
                    count++;
                    total += score;
                }
            }

            if(!(count > 0d)) {
                return Quality.Blank;
            }

            // Any integer outside 0 to 3, such as from an average of 5, falls through to Blank.
            switch(ToInt(total / count)) {
                case 0: return Quality.Weak;
                case 1: return Quality.Satisfactory;
                case 2: return Quality.Good;
                case 3: return Quality.Excellent;
            }

            return Quality.Blank;
        }
    }
}
