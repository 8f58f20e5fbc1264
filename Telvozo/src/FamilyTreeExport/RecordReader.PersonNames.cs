/*
 * Reads the level-numbered lines nested under an individual record into a Gedcom5.Individual:
 * source citations and multimedia links, a comma-separated entry that sets four years, and
 * personal names with their parts and variant names. Each reader notes the level of the line it
 * starts on and then loops. It stops when a context is active or when a line comes at or below
 * that level, looks the tag up in a table for the current level, and dispatches on the tag kind,
 * skipping tags it does not handle. ReadPersonNames calls ReadNameDetails for nested name values,
 * and every name built is appended to the individual's Names list.
 */
using Core;
using Core.Contexts;
using Gedcom2;
using Graph;

namespace FamilyTreeExport
{
    internal partial class RecordReader : GedcomImporter<SpacedTextParser>
    {
        /// <summary>
        /// Reads the source citations and multimedia links below the current record into an individual.
        /// </summary>
        internal static void ReadCitations(object a)
        {
            // The starting level bounds the loop: any later line at or below it belongs to a
            // sibling or parent record and ends the read.
            byte? level = GetCurrentRecord().Level;
            WriteRecord(((Gedcom5.Individual)a).Sex);
            while (HasMoreLines())
            {
                // Returns at once when a context is active, leaving the current line to whatever
                // owns that context.
                if (HasActiveContext())
                    return;
                // FlushItem runs before the level check, so it happens on every pass, including
                // the one that ends the loop.
                FlushItem();
                if (IsLevelAtOrBelow(level))
                    return;
                TagTables.TagDefinition<TagTables.MediaKind> tag;
                // Tags missing from the media table for this level go to ReadRecords rather than
                // being stepped over, and the loop goes on.
                if (!IsInRangeForCurrentLevel(TagTables.MediaKindTags, level, out tag))
                {
                    ReadRecords();
                    continue;
                }
                TagTables.MediaKind kind = tag.Kind;
                // The default kind marks a source citation; each one read is appended, so repeated
                // citation lines give repeated entries.
                if (kind == default(TagTables.MediaKind))
                {
                    Gedcom5.SourceCitation citation = ReadCitation();
                    ((Gedcom5.Individual)a).Citations.Add(citation);
                }
                else if (kind == TagTables.MediaKind.Multimedia)
                {
                    string media = ReadMultimediaLink();
                    ((Gedcom5.Individual)a).Multimedia.Add(media);
                }
                else
                {
                    // Any other kind found in the table is also handed to ReadRecords.
                    ReadRecords();
                }
            }
        }

        /// <summary>
        /// Reads a comma separated entry of four years (death, birth, burial, marriage) into an individual.
        /// </summary>
        internal static void ParseDateParts(object a)
        {
            // The level is taken from the current record first; the value from ReadTitle is then
            // stored as the crest source before any child line is looked at.
            byte? level = GetCurrentRecord().Level;
            ((Gedcom5.Individual)a).SetCrestSource((string)ReadTitle());
            while (HasPendingItems())
            {
                if (HasActiveContext())
                    return;
                FlushItem();
                if (IsLevelAtOrBelow(level))
                    return;
                TagTables.TagDefinition<TagTables.RecordKind2> tag;
                if (!IsInRangeForCurrentLevel(TagTables.RecordKind2Tags, level, out tag))
                {
                    ReadRecords();
                    continue;
                }
                GetStoreCounter();
                // Only the default kind carries the year entry; other kinds found in the table are
                // stepped over with AdvanceCursor.
                if (tag.Kind != default(TagTables.RecordKind2))
                {
                    AdvanceCursor();
                    continue;
                }
                // The split keeps empty parts, so "1,,3,4" still yields four parts and then fails
                // to parse at the empty one.
                string[] parts = ((string)ReadValue3()).Split(new char[] { ',' });
                // Entries without exactly four parts are ignored and the loop moves on to the next
                // line.
                if (parts.Length != 4)
                    continue;
                int burialYear, marriageYear, deathYear, birthYear;
                // Positions map as 0 death, 1 birth, 2 burial, 3 marriage. Burial and marriage
                // must be above zero, while death and birth may be zero, and the four are set only
                // when all of them pass. For "0,0,12,7" all four are set and HasFace becomes true,
                // but for "5,3,0,7" the zero burial fails and nothing changes.
                if (int.TryParse(parts[2], out burialYear) && burialYear > 0
                    && int.TryParse(parts[3], out marriageYear) && marriageYear > 0
                    && int.TryParse(parts[0], out deathYear) && deathYear >= 0
                    && int.TryParse(parts[1], out birthYear) && birthYear >= 0)
                {
                    ((Gedcom5.Individual)a).HasFace = true;
                    ((Gedcom5.Individual)a).SetDeathYear(deathYear);
                    ((Gedcom5.Individual)a).SetBirthYear(birthYear);
                    ((Gedcom5.Individual)a).SetBurialYear(burialYear);
                    ((Gedcom5.Individual)a).SetMarriageYear(marriageYear);
                }
            }
        }

        /// <summary>
        /// Reads a personal name with its parts, notes, sources and the name variants derived from it.
        /// </summary>
        internal static void ReadPersonNames(object a, bool b)
        {
            // Unlike ReadCitations, this loop ends with break, so the name built here is still
            // appended after the loop however it ends.
            byte? level = GetCurrentRecord().Level;
            Gedcom5.Name name = new Gedcom5.Name();
            name.Names = (string)ReadNextValue();
            // When b is true the main name starts with a type whose text comes from string index
            // 44694; otherwise the type is left as a new Name has it.
            if (b)
            {
                Gedcom5.TypedValue type = new Gedcom5.TypedValue();
                type.SetText((string)CreateFromIndex(44694));
                name.Type = type;
            }
            while (HasPendingItems())
            {
                if (HasActiveContext())
                    break;
                FlushItem();
                if (IsLevelAtOrBelow(level))
                    break;
                TagTables.TagDefinition<TagTables.NameKind> tag;
                // Tags outside the name table are stepped over with AdvanceCursor here, not handed
                // to ReadRecords.
                if (!IsInRangeForCurrentLevel(TagTables.NameKindTags, level, out tag))
                {
                    AdvanceCursor();
                    continue;
                }
                switch (tag.Kind)
                {
                    // Some parts are read with ReadValue and others with ReadNextValue; the choice
                    // is made per tag and differs from the same tags in ReadNameDetails.
                    case TagTables.NameKind.Prefix:
                        SetNamePrefix(name, ReadValue());
                        break;
                    case TagTables.NameKind.Locale:
                        name.SetSurnamePrefixValue((string)ReadNextValue());
                        break;
                    case TagTables.NameKind.Nickname:
                        SetNameNickname(name, ReadNextValue());
                        break;
                    case TagTables.NameKind.Surname:
                        SetNameSurname(name, ReadValue());
                        break;
                    case TagTables.NameKind.SurnamePrefix:
                        SetNameSurnamePrefix(name, ReadNextValue());
                        break;
                    case TagTables.NameKind.Suffix:
                        name.Suffix = ReadValue();
                        break;
                    case TagTables.NameKind.Note:
                        Gedcom5.Note note = (Gedcom5.Note)RunReadNote();
                        name.Notes.Add(note);
                        break;
                    case TagTables.NameKind.Source:
                        Gedcom5.SourceCitation citation = (Gedcom5.SourceCitation)RunReadCitation();
                        name.Citations.Add(citation);
                        break;
                    case TagTables.NameKind.Multimedia:
                        // Multimedia links go on the individual, not on the name, and are stepped
                        // over when a is null.
                        if (a != null)
                        {
                            string media = ReadMultimediaLink();
                            ((Gedcom5.Individual)a).Multimedia.Add(media);
                        }
                        else
                        {
                            AdvanceCursor();
                        }
                        break;
                    case TagTables.NameKind.Type:
                        WriteRecord(GetNameType(name));
                        break;
                    // Value and AlternateValue build a separate typed name through
                    // ReadNameDetails. That call appends the name to the individual during this
                    // loop, so it lands in Names before the main name.
                    case TagTables.NameKind.Value:
                        ReadNameDetails(a, CreateFromIndex(45070));
                        break;
                    case TagTables.NameKind.AlternateValue:
                        ReadNameDetails(a, CreateFromIndex(45090));
                        break;
                    // Alias and the surname cases below each create a flagged variant name and
                    // append it right away. Variants therefore also precede the main name, and
                    // several such lines give several variants.
                    case TagTables.NameKind.Alias:
                        {
                            Gedcom5.Name alias = new Gedcom5.Name();
                            SetNameFlag(alias, true);
                            SetNameSurname(alias, ReadNextValue());
                            Gedcom5.TypedValue aliasType = new Gedcom5.TypedValue();
                            aliasType.SetText((string)CreateFromIndex(39162));
                            alias.Type = aliasType;
                            ((Gedcom5.Individual)a).Names.Add(alias);
                            break;
                        }
                    case TagTables.NameKind.BirthSurname:
                        {
                            Gedcom5.Name birthName = new Gedcom5.Name();
                            SetNameFlag(birthName, true);
                            birthName.Surname = (string)ReadNextValue();
                            Gedcom5.TypedValue birthType = new Gedcom5.TypedValue();
                            // Birth and married surnames get their type through SetAssetPath with
                            // a string index, while the alias sets its type text directly.
                            SetAssetPath(birthType, CreateFromIndex(45018));
                            birthName.Type = birthType;
                            ((Gedcom5.Individual)a).Names.Add(birthName);
                            break;
                        }
                    case TagTables.NameKind.MarriedSurname:
                        {
                            Gedcom5.Name marriedName = new Gedcom5.Name();
                            SetNameFlag(marriedName, true);
                            marriedName.Surname = (string)ReadNextValue();
                            Gedcom5.TypedValue marriedType = new Gedcom5.TypedValue();
                            SetAssetPath(marriedType, CreateFromIndex(45040));
                            SetNameType(marriedName, marriedType);
                            ((Gedcom5.Individual)a).Names.Add(marriedName);
                            break;
                        }
                    case TagTables.NameKind.OtherSurname:
                        {
                            Gedcom5.Name otherName = new Gedcom5.Name();
                            SetNameFlag(otherName, true);
                            SetNameSurname(otherName, ReadNextValue());
                            Gedcom5.TypedValue otherType = new Gedcom5.TypedValue();
                            // OtherSurname types its variant with the tag table's description, so
                            // this one case serves every tag mapped to this kind.
                            SetAssetPath(otherType, tag.Description);
                            otherName.Type = otherType;
                            ((Gedcom5.Individual)a).Names.Add(otherName);
                            break;
                        }
                    case TagTables.NameKind.AlternateNames:
                        {
                            Gedcom5.Name alternateName = new Gedcom5.Name();
                            SetNameFlag(alternateName, true);
                            SetNameNames(alternateName, ReadValue());
                            Gedcom5.TypedValue alternateType = new Gedcom5.TypedValue();
                            // Reads index 44694 directly from Localization3.StringTable, the same
                            // index CreateFromIndex is given for the main name's type when b is
                            // true.
                            SetAssetPath(alternateType, Localization3.StringTable.GetString(44694));
                            SetNameType(alternateName, alternateType);
                            ((Gedcom5.Individual)a).Names.Add(alternateName);
                            break;
                        }
                    case TagTables.NameKind.Patronymic:
                        SetNamePatronymic(name, ReadNextValue());
                        break;
                    case TagTables.NameKind.Matronymic:
                        SetNameMatronymic(name, ReadNextValue());
                        break;
                    case TagTables.NameKind.CallName:
                        SetNameCallName(name, ReadNextValue());
                        break;
                    case TagTables.NameKind.FirstName:
                        SetNameFirstName(name, ReadValue());
                        break;
                    case TagTables.NameKind.TitleValue:
                        name.SetTitleValue((string)ReadNextValue());
                        break;
                    case TagTables.NameKind.Title:
                        // The title is read only when a is not null; otherwise the line is stepped
                        // over.
                        if (a == null)
                            AdvanceCursor();
                        else
                            name.Title = (string)ReadNextValue();
                        break;
                    case TagTables.NameKind.Privacy:
                        WriteRecord(name.GetRestriction());
                        break;
                    case TagTables.NameKind.Private:
                        // Private and ReadOnly take their boolean from RunReadPrivacyFlag. Their own line
                        // value is not parsed here.
                        name.IsPrivate = RunReadPrivacyFlag();
                        break;
                    case TagTables.NameKind.ReadOnly:
                        SetNameIsReadOnly(name, RunReadPrivacyFlag());
                        break;
                    default:
                        // Kinds found in the table but without a case here are stepped over.
                        AdvanceCursor();
                        break;
                }
            }
            ((Gedcom5.Individual)a).Names.Add(name);
        }

        /// <summary>
        /// Reads the parts of a name of the given type and adds the name to the individual.
        /// </summary>
        internal static void ReadNameDetails(object a, object b)
        {
            // Builds one flagged name whose type text is b and whose Names comes from the first
            // value, then reads its child lines under the same level rule as ReadPersonNames.
            byte? level = GetCurrentRecord().Level;
            Gedcom5.Name name = new Gedcom5.Name();
            SetNameFlag(name, true);
            ((Gedcom5.TypedValue)GetNameType(name)).SetText((string)b);
            SetNameNames(name, ReadNextValue());
            while (HasPendingItems())
            {
                if (HasActiveContext())
                    break;
                FlushItem();
                if (IsLevelAtOrBelow(level))
                    break;
                TagTables.TagDefinition<TagTables.NameKind> tag;
                if (!IsInRangeForCurrentLevel(TagTables.NameKindTags, level, out tag))
                {
                    AdvanceCursor();
                    continue;
                }
                // Only a subset of name kinds is handled. Variant, multimedia, title and privacy
                // tags fall to the default and are stepped over, so a nested name never adds
                // further variants.
                switch (tag.Kind)
                {
                    case TagTables.NameKind.Prefix:
                        name.Prefix = (string)ReadNextValue();
                        break;
                    case TagTables.NameKind.Locale:
                        name.SetSurnamePrefixValue((string)ReadNextValue());
                        break;
                    case TagTables.NameKind.Nickname:
                        SetNameNickname(name, ReadNextValue());
                        break;
                    case TagTables.NameKind.Surname:
                        SetNameSurname(name, ReadNextValue());
                        break;
                    case TagTables.NameKind.SurnamePrefix:
                        name.SurnamePrefix = (string)ReadNextValue();
                        break;
                    case TagTables.NameKind.Suffix:
                        SetNameSuffix(name, ReadNextValue());
                        break;
                    case TagTables.NameKind.Note:
                        // Notes here come from ReadNote, whereas ReadPersonNames uses RunReadNote
                        // and casts its result.
                        Gedcom5.Note note = ReadNote();
                        name.Notes.Add(note);
                        break;
                    case TagTables.NameKind.Source:
                        Gedcom5.SourceCitation citation = (Gedcom5.SourceCitation)RunReadCitation();
                        name.Citations.Add(citation);
                        break;
                    case TagTables.NameKind.Type:
                        WriteRecord(GetNameType(name));
                        break;
                    default:
                        AdvanceCursor();
                        break;
                }
            }
            ((Gedcom5.Individual)a).Names.Add(name);
        }
    }
}
