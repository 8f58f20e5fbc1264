/*
 * Converts rows held in the static lookup tables that this partial class shares (address, area,
 * code, association, citation and picture-relation records) into the family-tree model objects:
 * Address, Story, Fact, Association, Citation and note instances. Each collection loader first
 * sets fields on a matcher object and then filters a dictionary's values with that matcher's
 * predicate, so the fields must be set before the filtering runs. LoadFacts is the hub: for every
 * matched code record it builds a Fact, then fills it through AddCitations, LoadAddress,
 * AddMultimedia, AddNotes and AddAssociations. Text fields pass through either LoadTaskById or
 * ApplyTextReplacements before they are stored.
 */
using System.Collections.Generic;
using System.Linq;
using Telvozo.MyFamilyTree;

namespace Genealogy10 {
    internal partial class RecordTypes {
        /// <summary>
        /// Returns an empty Address, not null, when the id has no record, so callers such as
        /// LoadFacts can assign the result without checking it.
        /// </summary>
        private static Address LoadAddress(int a) {
            var address = new Address();
            AddressRecord record;
            if (!AddressRecords.TryGetValue(a, out record))
                return address;
            App.Values.TextValue text = record.Name;
            ApplyTextReplacements(text.Value);
            text = GetAddress1Text(record);
            var address1 = (string)LoadTaskById(text.Value);
            text = GetAddress2Text(record);
            var address2 = (string)LoadTaskById(text.Value);
            text = GetAddressRegionText(record);
            var region = ApplyTextReplacements(text.Value);
            text = GetAddressPostalText(record);
            var postal = (string)LoadTaskById(text.Value);
            text = GetAddressCountryText(record);
            var country = (string)LoadTaskById(text.Value);
            text = GetAddressStateText(record);
            var state = (string)LoadTaskById(text.Value);
            // Blank parts are skipped, so a record that has only a region and a country yields
            // just those two joined by one separator. State comes before country in this order.
            SetAddressDetails(address, StringExtensions.StringHelpers.JoinNonBlankValues(GetResourceString(20150), new string[] { address1, address2, region, postal, state, country }));
            text = record.Email;
            SetAddressEmail(address, ApplyTextReplacements(text.Value));
            text = GetAddressLine4Text(record);
            var line4 = LoadTaskById(text.Value);
            var separator = GetResourceString(20150);
            text = GetContactPrimary(record);
            SetAddressPhone(address, TrimText2(string.Concat((string)line4, separator, ApplyTextReplacements(text.Value))));
            text = GetContactSecondary(record);
            SetAddressWebsite(address, (string)LoadTaskById(text.Value));
            return address;
        }

        /// <summary>
        /// Builds the same address as LoadAddress but also returns the record's name through b. It
        /// reads Address1 directly from the record and runs postal code and website through
        /// ApplyTextReplacements rather than LoadTaskById.
        /// </summary>
        private static Address LoadContactAddress(int a, out string b) {
            // b is set before the lookup so the out value is defined even when the early return
            // fires.
            b = string.Empty;
            var address = new Address();
            AddressRecord record;
            if (!AddressRecords.TryGetValue(a, out record))
                return address;
            App.Values.TextValue text = record.Name;
            b = (string)LoadTaskById(text.Value);
            text = record.Address1;
            var address1 = (string)LoadTaskById(text.Value);
            text = GetAddress2Text(record);
            var address2 = (string)LoadTaskById(text.Value);
            text = GetAddressRegionText(record);
            var region = ApplyTextReplacements(text.Value);
            text = GetAddressPostalText(record);
            var postal = ApplyTextReplacements(text.Value);
            text = GetAddressCountryText(record);
            var country = (string)LoadTaskById(text.Value);
            text = GetAddressStateText(record);
            var state = (string)LoadTaskById(text.Value);
            SetAddressDetails(address, StringExtensions.StringHelpers.JoinNonBlankValues(Localization3.StringTable.GetString(20150), new string[] { address1, address2, region, postal, state, country }));
            text = GetContactEmail(record);
            address.Email = (string)LoadTaskById(text.Value);
            text = GetAddressLine4Text(record);
            var line4 = LoadTaskById(text.Value);
            var separator = GetResourceString(20150);
            text = GetContactPrimary(record);
            SetAddressPhone(address, ConcatThreeStrings((string)line4, separator, (string)LoadTaskById(text.Value)).Trim());
            text = GetContactSecondary(record);
            address.Website = ApplyTextReplacements(text.Value);
            return address;
        }

        /// <summary>
        /// Gathers every area whose kind matches a and adds two lines for each linked contact: a
        /// heading (date, summary of the parsed date, place description) and then the story text.
        /// </summary>
        private static Story BuildStory(int a) {
            var matcher = new RecordTypes.KindMatcher();
            matcher.Kind2 = a;
            List<RecordTypes.AreaRecord> areas = Enumerable.ToList<RecordTypes.AreaRecord>(Enumerable.Where<RecordTypes.AreaRecord>(AreasById.Values, new System.Func<RecordTypes.AreaRecord, bool>(matcher.MatchesKind)));
            var lines = new List<string>();
            foreach (var area in areas) {
                RecordTypes.Contact contact;
                // Areas whose counted index has no contact are skipped silently and add no lines.
                if (!ItemTypesById.TryGetValue(GetCountedIndex(area), out contact))
                    continue;
                var parts = new string[3];
                parts[0] = GetEventDate(contact).Value;
                parts[1] = GetDateSummary(ParseCustomDate(GetEventPlace(contact), 0));
                var place = RunBuildPlace(GetEventOrder(contact));
                // A null place leaves parts[2] null, and JoinNonBlankValues then drops it from the
                // heading.
                parts[2] = place != null ? ((Place)place).Description : null;
                lines.Add(StringExtensions.StringHelpers.JoinNonBlankValues(GetResourceString(20150), parts));
                lines.Add(GetEventStory(contact).Value);
            }
            // lines is empty only when no area resolved to a contact. A contact with blank text
            // still adds two entries, so in that case a Story with a note is built.
            if (!Enumerable.Any<string>(lines))
                return new Story();
            var story = new Story();
            ((FlatNote)GetStoryImport(story)).Text = ConvertToText(TrimText2(string.Join((string)GetResourceString(106108), lines)));
            SetNoteFormat(GetStoryImport(story), GetResourceString(14098));
            return story;
        }

        private static IEnumerable<Fact> LoadFacts(int a, int b, int c) {
            RecordTypes.PositionMatcher d;
            List<RecordTypes.CodeRecord> e;
            List<Fact> f;
            d = new RecordTypes.PositionMatcher();
            d.Genotype = c;
            // HasPendingChange decides whether the position to match is a or b. AddMultimedia
            // uses the fact's own id and AddAssociations always uses b, whichever one was chosen here.
            d.Position = (RecordTypes.HasPendingChange ? a : b);
            // Only code records that match both Genotype (c) and the chosen Position become facts.
            e = Enumerable.ToList<RecordTypes.CodeRecord>(Enumerable.Where<RecordTypes.CodeRecord>(RecordTypes.CodeRecords.Values, new System.Func<RecordTypes.CodeRecord, bool>(d.MatchesPosition)));
            f = new List<Fact>();
            foreach (var h in e) {
                var i = new Fact { IsPrimary = true };
                i.Tag = h.GedTag;
                // Any TypeCode above zero marks the fact as a family fact. Citations are attached
                // only for codes 0 and 20, shown in the switch below.
                i.IsFamily = h.TypeCode > 0;
                RecordTypes.EffectRecord j;
                // Without a matching effect record, TagType and Privacy keep their defaults.
                if (RecordTypes.EffectsById.TryGetValue(h.EventType, out j)) {
                    i.TagType = j.EventType;
                    i.Privacy.IsPrivate = j.Private > 0;
                }
                DistanceCalculators.FactValidator.Validate(i, true);
                switch (h.TypeCode) {
                case 0: {
                        // Code 0 looks up citations with type code 30 and code 20 uses 31. Any
                        // other TypeCode, for example 10, gets no citations at all.
                        RecordTypes.AddCitations(i.Citations, h.Id, 30);
                        break;
                    }
                case 20: {
                        RecordTypes.AddCitations(i.Citations, h.Id, 31);
                        break;
                    }
                }
                i.Details = RecordTypes.ApplyTextReplacements(h.Description.Value);
                i.FactDate = RecordTypes.ParseCustomDate(h.Date, 0);
                i.PlaceDetails = RecordTypes.BuildPlace(h.Place);
                i.Address = RecordTypes.LoadAddress(h.Address);
                RecordTypes.AddMultimedia(i, h.Id, 30);
                RecordTypes.AddNotes(i, h.Note);
                RecordTypes.AddAssociations(i, d.Genotype, h.Id, b);
                f.Add(i);
            }
            return f;
        }

        /// <summary>
        /// a must be a Fact, or the cast when an association is added throws InvalidCastException.
        /// c is the fact's record id, b the genotype and d the position passed on from LoadFacts.
        /// </summary>
        private static void AddAssociations(object a, int b, int c, int d) {
            var matcher = new RecordTypes.RangeMatcher();
            matcher.Marker = c;
            matcher.Repeats = b;
            matcher.Kind3 = d;
            IEnumerator<RecordTypes.NameRecord2> enumerator = Enumerable.Where<RecordTypes.NameRecord2>(AssociationRecords.Values, new System.Func<RecordTypes.NameRecord2, bool>(matcher.MatchesRange)).GetEnumerator();
            try {
                while (MoveNextEnumerator(enumerator)) {
                    var record = enumerator.Current;
                    var association = new Association();
                    RecordTypes.RoleRecord animation;
                    // A known role id gives a Custom role carrying the role's text. Any id not
                    // found falls back to Witness.
                    if (RolesById.TryGetValue(record.IDRO, out animation)) {
                        SetAssociationRole(association, Role.Custom);
                        association.CustomRole = GetLinkRole(animation);
                    } else {
                        SetAssociationRole(association, Role.Witness);
                    }
                    string personId;
                    // A known person is linked by id. Otherwise a display name is built from the
                    // sort key and the surname joined with a localized separator, each defaulting
                    // to empty so the join never sees null.
                    if (NameById.TryGetValue(GetNameIndex(record), out personId)) {
                        SetAssociationPersonId(association, personId);
                    } else {
                        App.Values.TextValue text = GetNameSortKey(record);
                        var given = (string)(LoadTaskById(text.Value) ?? string.Empty);
                        text = GetNameSurname(record);
                        var surname = ApplyTextReplacements(text.Value) ?? string.Empty;
                        var joined = JoinStrings(GetResourceString(19724), new string[] { given, surname });
                        SetAssociationPersonName(association, joined != null ? TrimText(joined) : null);
                    }
                    SaveText(association, record.Notes);
                    ((Fact)a).Associations.Add(association);
                }
            } finally {
                // The enumerator is disposed even if building an association throws partway
                // through.
                if (enumerator != null)
                    DisposeObject(enumerator);
            }
        }

        /// <summary>
        /// a must be a CitationCollection. b is the owning record id and c the type code, which
        /// defaults to 0 when a caller omits it.
        /// </summary>
        private static void AddCitations(object a, int b, int c = 0) {
            var matcher = new RecordTypes.TypeCodeMatcher();
            matcher.Marker = b;
            matcher.TypeCode = c;
            List<RecordTypes.CitationRecord> records = Enumerable.ToList<RecordTypes.CitationRecord>(Enumerable.Where<RecordTypes.CitationRecord>(CitationRecords.Values, new System.Func<RecordTypes.CitationRecord, bool>(matcher.MatchesTypeCode)));
            foreach (var record in records) {
                var citation = new Citation();
                App.Values.TextValue text = GetCitationPage(record);
                SetCitationPage(citation, LoadTaskById(text.Value));
                text = GetCitationText(record);
                // The text is read a second time inside the block and passed through
                // LoadSourceById, so a citation gets a text note only when the raw text has
                // content.
                if (!string.IsNullOrWhiteSpace(text.Value)) {
                    var texts = GetCitationTexts(citation);
                    text = GetCitationText(record);
                    AddNoteToCollection2(texts, LoadSourceById(text.Value));
                }
                SetCitationDate(citation, ParseCustomDate(GetCitationValue(record), 0));
                // The source is taken from CitationTitles by the record's index, so that index
                // must be present in CitationTitles.
                SetCitationSource(citation, CitationTitles[GetCitationIndex(record)]);
                text = record.FilingRef;
                // The check reads FilingRef, while the id value comes from GetCitationReference.
                // The id is added with a fixed localized type string.
                if (!IsBlankString(text.Value)) {
                    var uniqueId = new CustomUniqueId();
                    text = GetCitationReference(record);
                    uniqueId.Id = (string)LoadTaskById(text.Value);
                    SetUniqueIdType(uniqueId, Localization3.StringTable.GetString(78834));
                    citation.CustomIds.Add(uniqueId);
                }
                // Values 0 to 4 map in order from Blank to Excellent. Any other value, for example
                // 7, leaves Quality at its default.
                switch (GetCitationQuality(record)) {
                    case 0:
                        SetCitationQuality(citation, Quality.Blank);
                        break;
                    case 1:
                        SetCitationQuality(citation, Quality.Weak);
                        break;
                    case 2:
                        SetCitationQuality(citation, Quality.Satisfactory);
                        break;
                    case 3:
                        citation.Quality = Quality.Good;
                        break;
                    case 4:
                        SetCitationQuality(citation, Quality.Excellent);
                        break;
                }
                // Citation media use genotype 41, while LoadFacts uses 30 for the fact's own
                // media.
                AddMultimedia(citation, GetCitationOrder(record), 41);
                AddNotes(citation, GetCitationNote(record));
                text = GetCitationContent(record);
                string content = text.Value;
                object quote = null;
                // Three ordinal replacements run in sequence, the last one deleting its match, and
                // then the result is trimmed. When content is null, quote stays null and SaveText
                // receives a note whose value is null.
                if (content != null) {
                    string replaced = StringExtensions.StringHelpers.ReplaceWith(content, Localization3.StringTable.GetString(105612), GetResourceString(37564), System.StringComparison.Ordinal);
                    if (replaced != null) {
                        var step = ReplaceWith(replaced, Localization3.StringTable.GetString(105620), GetResourceString(105628), System.StringComparison.Ordinal);
                        if (step != null) {
                            step = ReplaceWith(step, GetResourceString(105636), string.Empty, System.StringComparison.Ordinal);
                            if (step != null)
                                quote = TrimText(step);
                        }
                    }
                }
                var note = default(App.Values.TextValue);
                note.Value = (string)quote;
                SaveText(citation, note);
                ((CitationCollection)a).Add(citation);
            }
        }

        /// <summary>
        /// a must implement IMultimedia. Each matched relation can add up to two entries: its own
        /// path under key (Id, 1) and a second path under (package count, 2).
        /// </summary>
        private static void AddMultimedia(object a, int b, int c = 0) {
            var matcher = new RecordTypes.GenotypeMatcher();
            matcher.Position = b;
            matcher.Genotype = c;
            List<RecordTypes.PictureRelationRecord> items = Enumerable.ToList<RecordTypes.PictureRelationRecord>(Enumerable.Where<RecordTypes.PictureRelationRecord>(PictureRelationsById.Values, new System.Func<RecordTypes.PictureRelationRecord, bool>(matcher.MatchesGenotype)));
            foreach (var item in items) {
                string path;
                if (NameByPair.TryGetValue(System.Tuple.Create<int, int>(item.Id, 1), out path)) {
                    ((IMultimedia)a).Multimedia.Add(path);
                    // The primary image is set only when a is a Person. For facts and citations
                    // the flag has no effect beyond adding the path.
                    if (IsImagePrimary(item)) {
                        var person = a as Person;
                        if (person != null)
                            SetPersonPrimaryImageId(person, path);
                    }
                }
                string secondPath;
                // This lookup does not depend on the first one, so the second path is added even
                // when the relation's own path is missing.
                if (NameByPair.TryGetValue(System.Tuple.Create<int, int>(GetPackageCount(item), 2), out secondPath))
                    ((IMultimedia)a).Multimedia.Add(secondPath);
            }
        }

        /// <summary>
        /// a must be a string or null, or the cast throws. Blank input gives an empty FlatNote
        /// instead of null.
        /// </summary>
        private static FlatNote ToFlatNote(object a) {
            if (IsBlankString((string)a))
                return new FlatNote();
            var note = new FlatNote();
            SetFlatNoteText(note, ConvertToText(a));
            SetNoteFormat(note, GetResourceString(14098));
            return note;
        }

        /// <summary>
        /// Mirrors ToFlatNote for Note, using the same format string id, 14098.
        /// </summary>
        private static Note ToNote(object a) {
            if (IsBlankString((string)a))
                return new Note();
            var note = new Note();
            SetFlatNoteText(note, ConvertToText(a));
            SetNoteFormat(note, Localization3.StringTable.GetString(14098));
            return note;
        }

        /// <summary>
        /// Passes the text and the shared LocalizedTexts table to the helper. ApplyTextReplacements
        /// uses the same table but removes the matches instead.
        /// </summary>
        private static string ConvertToText(object a) => aw.TextHelper.ExpandAbbreviations(a, RecordTypes.LocalizedTexts);

        /// <summary>
        /// A null argument gives an empty StringBuilder, so the result is "" rather than null. Each
        /// value in LocalizedTexts is removed wherever it occurs, in dictionary order. For example,
        /// with values "&lt;b&gt;" and "&lt;/b&gt;", "&lt;b&gt;Hi&lt;/b&gt;" becomes "Hi". An empty
        /// or null value in the table would make StringBuilder.Replace throw.
        /// </summary>
        private static string ApplyTextReplacements(object a) {
            var c = new System.Text.StringBuilder((string)a);
            foreach (var d in RecordTypes.LocalizedTexts.Values)
                c.Replace(d, string.Empty);
            return c.ToString();
        }

        public RecordTypes()
            :base() {
            // Every new instance refreshes the shared application state, which the static loaders
            // above then read.
            RecordTypes.RefreshApplicationState();
        }
    }
}
