/*
 * Writes a person's media links, facts with their child-family links, sex and name structures into
 * the export. The image and the crest follow the same chain: packaged file id, then resolved file
 * name, then an ExportSection in mediaById. If any step finds nothing, no line is written. Several
 * extended lines appear only when cjun is set. Callers choose the level for names and media, while
 * facts and sex are written at fixed levels 1 to 3.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvozo.MyFamilyTree;
using Localization3;

namespace FamilyTreeExport4
{
    partial class GedcomWriter : IDisposable
    {
        void WritePersonMedia(int level, Person person)
        {
            PackagedFile photoFile;

            // The assignment inside the condition runs the file lookup only when cjun is set and
            // the id is not blank. If several files share the id, the first one is used.
            if (cjun && IsBlankText(person.PrimaryImageId) == false && (photoFile = dataCollection.PackagedFileCollection.FirstOrDefault(file => file.Id == person.PrimaryImageId)) != null)
            {
                var mediaKey = (string)RunResolvePackagedFileName(photoFile);

                ExportSection section;

                // A media line is written only if the resolved name was already registered in
                // mediaById. Otherwise the person gets no image reference.
                if (IsBlankText(mediaKey) == false && mediaById.TryGetValue(mediaKey, out section))
                {
                    WriteFormatted(level, (string)GetResource(98142), (string)GetMultimediaFilePath(section));

                    // The face box is written one level below the media line, and only when both
                    // face checks pass.
                    if (GetPersonHasFace(person) && GetPersonFace(person) != null)
                    {
                        // The four box values are formatted with the invariant culture, so decimal
                        // separators do not follow the current culture.
                        WriteWrappedBlock(level + 1, (string)GetResource(103742), (string)FormatText(GetInvariantCulture(), GetResource(276054), new object[] { GetFaceBoxX(GetPersonFace(person)), person.Face.Y, GetFaceBoxWidth(person.Face), GetFaceBoxHeight(person.Face) }), 255, false);
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same lookup chain as WritePersonMedia but returns early, and adds no face data.
        /// </summary>
        void WriteFamilyCrest(int level, Person person)
        {
            string mediaKey;
            ExportSection section;

            if (cjun == false || string.IsNullOrWhiteSpace(person.FamilyCrestId))
            {
                return;
            }

            var crestFile = dataCollection.PackagedFileCollection.FirstOrDefault(file => file.Id == person.FamilyCrestId);

            if (crestFile != null)
            {
                mediaKey = (string)RunResolvePackagedFileName(crestFile);

                if (string.IsNullOrWhiteSpace(mediaKey) == false && mediaById.TryGetValue(mediaKey, out section))
                {
                    WriteFormatted(level, (string)GetResource(101216), (string)GetMultimediaFilePath(section));
                }
            }
        }

        /// <summary>
        /// Writes the level-1 fact lines in three groups. Facts paired with a child-family entry
        /// come first, then entries with no fact, then the remaining facts. Within each group,
        /// facts keep their date order.
        /// </summary>
        void WriteFactsWithChildFamilies(Person person)
        {
            // The group holds the person's child entries. Its SelectFamilyPairs is the source of
            // the fact and family pairs.
            var group = new FactGroup();
            group.Owner = this;
            group.Entries = new List<ChildEntry>();

            List<ChildEntry> children;

            // If the person has no entry in this map, Entries stays empty and the
            // unpaired-membership loop writes nothing.
            if (((FamilyIndex)familyIndex).GetChildrenByFamily().TryGetValue((string)GetObjectId(person), out children))
            {
                group.Entries.AddRange(children.Where(DelegateCache.DelegateHost.HasChildLabel));
            }

            var facts = ((IEnumerable<Fact>)GetPersonFacts(person)).Where(DelegateCache.DelegateHost.IsFactOfKind).OrderBy(DelegateCache.DelegateHost.GetFactDateOrDefault).ToList();

            // ToList fixes the pairs once, so both Except calls and the first loop see the same
            // set.
            var pairs = facts.SelectMany(group.SelectFamilyPairs).ToList();

            // Except returns distinct elements, so a fact used in several pairs is left out of the
            // own facts. Duplicate unpaired facts collapse into one.
            var ownFacts = facts.Except(pairs.Select(entry => entry.Fact));

            var unpairedChildren = group.Entries.Except(pairs.Select(entry => entry.Famc));

            // facts that concern a family
            foreach (var pair in pairs)
            {
                // Paired facts pass true as the last argument, while own facts pass false. The
                // family reference and owner are then nested under the fact at levels 2 and 3.
                WriteFact(1, pair.Fact, person, null, true);

                WriteFormatted(2, (string)GetResource(46020), (string)GetFamilyContextFamily(pair.Famc));

                WriteWrappedBlock(3, StringTable.GetString(39584), (string)GetFamilyContextOwner(pair.Famc), 255, false);
            }

            // family memberships without a fact
            foreach (var child in unpairedChildren)
            {
                // The membership line carries no value. Its family reference and guardian follow
                // at levels 2 and 3, in the same shape as a paired fact.
                WriteEntry(1, StringTable.GetString(39584));

                WriteFormatted(2, (string)GetResource(46020), (string)GetFamilyContextFamily(child));

                WriteWrappedBlock(3, StringTable.GetString(39584), child.GetGuardian(), 255, false);
            }

            // display own facts
            foreach (var fact in ownFacts)
            {
                WriteFact(1, fact, person, null, false);
            }
        }

        void WriteSex(Person person)
        {
            // Any sex value not matched below keeps this empty string.
            var sexValue = string.Empty;

            var sex = GetBiologySex(GetPersonBiology(person));
            switch (sex)
            {
                case Sex.Male:

                    sexValue = (string)GetResource(37218);

                    break;
                case Sex.Female:

                    sexValue = (string)GetResource(37224);

                    break;
                case Sex.Unknown:

                    sexValue = StringTable.GetString(37230);

                    break;
                case Sex.Other:

                    // Other gets a value only when useXSexValue and cjun are both set. Otherwise
                    // the empty value is still passed to WriteWrappedBlock.
                    if (this.useXSexValue && cjun)
                    {
                        sexValue = (string)GetResource(54240);
                    }

                    break;
            }

            WriteWrappedBlock(1, (string)GetResource(45998), sexValue, 255, false);
        }

        void WriteName(int level, Name name)
        {
            // A null name writes nothing at all, including privacy, citations and notes.
            if (name == null)
            {
                return;
            }

            var nameEntry = (string)RunBuildFullName(name);

            var nameType = FormatEnumName((Enum)GetNameType(name), (string)GetNameCustomNameType(name), NameType.Custom, null, false, false);

            // The full name sits at the given level and every part at level + 1. The last numbers
            // are per-field length arguments of 120, 90 or 30.
            WriteWrappedBlock(level, StringTable.GetString(46008), nameEntry, 120, false);

            WriteWrappedBlock(level + 1, (string)GetResource(46938), nameType, 30, false);

            WriteWrappedBlock(level + 1, (string)GetResource(46984), name.Prefix, 30, false);

            WriteWrappedBlock(level + 1, (string)GetResource(46996), (string)FormatName(GetNameNames(name)), 120, false);

            if (cjun && name.Names != null && ContainsChar(TrimString(name.Names), '\u2005', StringComparison.Ordinal))
            {
                // The names are split at the first U+2005 into at most two parts. "Anna Maria"
                // U+2005 "Louise" gives "Anna Maria" and "Louise", which go to the two extended
                // fields.
                var nameParts = ((IEnumerable<string>)SplitWithLimit(TrimWhitespace(GetNameNames(name)), new[] { '\u2005' }, 2)).Select(DelegateCache.DelegateHost.GetDisplayText).ToArray();

                // If the split does not give exactly two parts, the whole names string goes to the
                // first extended field and the second field is skipped.
                if (nameParts.Length == 2)
                {
                    WriteWrappedBlock(level + 1, (string)GetResource(102768), (string)FormatName(nameParts[0]), 90, false);

                    WriteWrappedBlock(level + 1, (string)GetResource(102754), (string)FormatName(nameParts[1]), 90, false);
                }
                else
                {
                    WriteWrappedBlock(level + 1, (string)GetResource(102768), (string)FormatName(GetNameNames(name)), 90, false);
                }
            }

            WriteWrappedBlock(level + 1, (string)GetResource(47008), (string)GetNameNickname(name), 30, false);

            WriteWrappedBlock(level + 1, (string)GetResource(47020), (string)GetNameSurnamePrefix(name), 30, false);

            WriteWrappedBlock(level + 1, (string)GetResource(47032), (string)GetNameSurname(name), 120, false);

            WriteWrappedBlock(level + 1, (string)GetResource(47044), (string)GetNameSuffix(name), 30, false);

            // Patronymic, matronymic and call name are written only when cjun is set.
            if (cjun)
            {
                WriteWrappedBlock(level + 1, (string)GetResource(102782), (string)GetNamePatronymic(name), 120, false);

                WriteWrappedBlock(level + 1, (string)GetResource(102796), (string)GetNameMatronymic(name), 120, false);

                WriteWrappedBlock(level + 1, (string)GetResource(54286), (string)GetNameCallName(name), 120, false);
            }

            // Privacy, citations and notes follow all name parts, at the same level + 1.
            WritePrivacy(level + 1, (Privacy)GetNamePrivacy(name));

            WriteCitations(level + 1, (CitationCollection)GetNameCitations(name));

            WriteNoteCollection(level + 1, (NoteCollection)GetNameNotes(name));
        }
    }
}
