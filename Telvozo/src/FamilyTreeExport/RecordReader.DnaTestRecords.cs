/*
 * Builds DNA test records and their STR and SNP markers from nested tag lines, then attaches them
 * to an individual. Each reader first notes the level of the line that opened its block and
 * creates one result object. It then pulls lines until the level check ends the block, looks each
 * tag up in a table for that block, and dispatches on the tag's kind. The block readers
 * (ReadEntries, ReadFeatures, ReadEntryList) pass marker sub-blocks to the marker readers, and
 * each marker reader appends one DnaMarker to the same DnaTest before returning. All readers share
 * the importer's current-record position, so each must be called while its block's opening line is
 * the current record.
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
        /// Reads one DNA test block and adds the result to the individual's DNA references. The
        /// test is added after the loop in every case, so a block with no child lines still yields
        /// an empty DnaTest. Owner must be a Gedcom5.Individual or the cast throws.
        /// </summary>
        internal static void ReadEntries(object owner)
        {
            // Level of the opening line; child lines must be deeper than this for reading to go
            // on. For example, a block opened at level 1 handles its level-2 lines and stops at
            // the next level-1 or level-0 line.
            byte? level = GetCurrentRecord().Level;
            Gedcom5.DnaTest test = new Gedcom5.DnaTest();
            while (HasPendingItems() && !HasActiveContext())
            {
                ReadNextRecord();
                if (IsLevelAtOrBelow(level))
                {
                    break;
                }
                TagTables.TagDefinition<TagTables.HaplogroupField> tag;
                // Tags not defined for this block at this depth are handed to ReadRecords rather
                // than stepped over with AdvanceCursor.
                if (!IsInRangeForCurrentLevel(TagTables.HaplogroupFieldTags, level, out tag))
                {
                    ReadRecords();
                    continue;
                }
                switch (tag.Kind)
                {
                    case TagTables.HaplogroupField.Description:
                        SetDnaDescription(test, ReadSimpleValue());
                        break;
                    case TagTables.HaplogroupField.Name:
                        SetDnaName(test, ReadValue3());
                        break;
                    case TagTables.HaplogroupField.Header:
                        // Header lines start an SNP sub-block, and ReadSnp is given this same test
                        // so that what it reads lands on it.
                        ReadSnp(test);
                        break;
                    case TagTables.HaplogroupField.Strs:
                        // Each Strs line makes ReadStrMarkers append exactly one marker to
                        // test.STRs.
                        ReadStrMarkers(test);
                        break;
                    case TagTables.HaplogroupField.Note:
                        // RunReadNote reads the whole note subtree, so the loop resumes on the
                        // line after the note.
                        Gedcom5.Note note = (Gedcom5.Note)RunReadNote();
                        test.Notes.Add(note);
                        break;
                    default:
                        // Kinds that are in the table but not handled above are stepped over with
                        // AdvanceCursor.
                        AdvanceCursor();
                        break;
                }
            }
            ((Gedcom5.Individual)owner).GetDnaReferences().Add(test);
        }

        /// <summary>
        /// Reads one STR sub-block into a single DnaMarker and appends it to the test's STRs, even
        /// when no line in the sub-block was recognised. Test must be a Gedcom5.DnaTest. Unlike
        /// ReadEntries, this reader advances with FlushItem and skips unknown tags with
        /// AdvanceCursor.
        /// </summary>
        internal static void ReadStrMarkers(object test)
        {
            byte? level = GetCurrentRecord().Level;
            Gedcom5.DnaMarker marker = new Gedcom5.DnaMarker();
            while (HasPendingItems() && !HasActiveContext())
            {
                FlushItem();
                if (IsLevelAtOrBelow(level))
                {
                    break;
                }
                TagTables.TagDefinition<TagTables.StrField> tag;
                if (!IsInRangeForCurrentLevel(TagTables.StrFieldTags, level, out tag))
                {
                    AdvanceCursor();
                    continue;
                }
                switch (tag.Kind)
                {
                    case TagTables.StrField.Marker:
                        SetDnaMarkerMarker(marker, ReadSimpleValue());
                        break;
                    case TagTables.StrField.Repeats:
                        // This is a direct assignment, so if the sub-block repeats the tag, the
                        // last value wins.
                        marker.Repeats = (string)ReadValue3();
                        break;
                    default:
                        AdvanceCursor();
                        break;
                }
            }
            ((Gedcom5.DnaTest)test).STRs.Add(marker);
        }

        /// <summary>
        /// Reads one SNP sub-block, reached from the Sample field of ReadEntryList, into a
        /// DnaMarker holding RSID, chromosome, position and genotype, then appends it to test.SNPs.
        /// Its loop checks HasMoreLines, not HasPendingItems.
        /// </summary>
        internal static void ReadSnpMarkers(object test)
        {
            byte? level = GetCurrentRecord().Level;
            Gedcom5.DnaMarker marker = new Gedcom5.DnaMarker();
            while (HasMoreLines() && !HasActiveContext())
            {
                FlushItem();
                if (IsLevelAtOrBelow(level))
                {
                    break;
                }
                TagTables.TagDefinition<TagTables.SnpField> tag;
                if (!IsInRangeForCurrentLevel(TagTables.SnpFieldTags, level, out tag))
                {
                    AdvanceCursor();
                    continue;
                }
                switch (tag.Kind)
                {
                    case TagTables.SnpField.Rsid:
                        // RSID and Position are cast straight to string, so ReadValue3 must return
                        // a string or null here or the cast throws.
                        marker.RSID = (string)ReadValue3();
                        break;
                    case TagTables.SnpField.Chromosome:
                        SetDnaMarkerChromosome(marker, ReadValue3());
                        break;
                    case TagTables.SnpField.Position:
                        marker.Position = (string)ReadValue3();
                        break;
                    case TagTables.SnpField.Genotype:
                        SetDnaMarkerGenotype(marker, ReadValue3());
                        break;
                    default:
                        AdvanceCursor();
                        break;
                }
            }
            ((Gedcom5.DnaTest)test).SNPs.Add(marker);
        }

        /// <summary>
        /// Reads a DNA test block and adds the test to the individual's GetDnaTests list. This loop
        /// stops on GetIsTopLevel instead of HasActiveContext. Tags outside the table go to
        /// ReadRecords, while unhandled kinds from the table are stepped over.
        /// </summary>
        internal static void ReadFeatures(object owner)
        {
            byte? level = GetCurrentRecord().Level;
            Gedcom5.DnaTest test = new Gedcom5.DnaTest();
            while (HasPendingItems() && !GetIsTopLevel())
            {
                FlushItem();
                if (IsLevelAtOrBelow(level))
                {
                    break;
                }
                TagTables.TagDefinition<TagTables.FeatureField> tag;
                if (!IsInRangeForCurrentLevel(TagTables.FeatureFieldTags, level, out tag))
                {
                    ReadRecords();
                    continue;
                }
                switch (tag.Kind)
                {
                    case TagTables.FeatureField.Description:
                        // Description is assigned directly after a cast, so a second Description
                        // line replaces the first.
                        test.Description = (string)ReadValue3();
                        break;
                    case TagTables.FeatureField.Name:
                        SetDnaName(test, ReadValue3());
                        break;
                    case TagTables.FeatureField.Haplogroup:
                        SetDnaHaplogroup(test, ReadSimpleValue());
                        break;
                    case TagTables.FeatureField.FullSequence:
                        // Only the full sequence is read with ReadCurrentValue; the other fields
                        // use ReadValue3 or ReadSimpleValue.
                        SetDnaFullSequence(test, ReadCurrentValue());
                        break;
                    case TagTables.FeatureField.ReferenceSample:
                        SetDnaReferenceSample(test, ReadValue3());
                        break;
                    case TagTables.FeatureField.Snps:
                        // Each Snps line adds one marker to test.SNPs through ReadSnpBlocks.
                        ReadSnpBlocks(test);
                        break;
                    case TagTables.FeatureField.Note:
                        Gedcom5.Note note = (Gedcom5.Note)RunReadNote();
                        test.Notes.Add(note);
                        break;
                    default:
                        AdvanceCursor();
                        break;
                }
            }
            ((Gedcom5.Individual)owner).GetDnaTests().Add(test);
        }

        /// <summary>
        /// Reads one SNP block in which only the Difference field is kept, and every other tag is
        /// stepped over. The marker is appended after the loop, so a block with no Difference line
        /// still adds a marker that has no difference set.
        /// </summary>
        internal static void ReadSnpBlocks(object test)
        {
            byte? level = GetCurrentRecord().Level;
            Gedcom5.DnaMarker marker = new Gedcom5.DnaMarker();
            while (HasMoreLines() && !HasActiveContext())
            {
                FlushItem();
                if (IsLevelAtOrBelow(level))
                {
                    break;
                }
                TagTables.TagDefinition<TagTables.SnpBlockField> tag;
                if (!IsInRangeForCurrentLevel(TagTables.SnpBlockFieldTags, level, out tag))
                {
                    AdvanceCursor();
                    continue;
                }
                if (tag.Kind == TagTables.SnpBlockField.Difference)
                {
                    SetDnaMarkerDifference(marker, ReadValue3());
                }
                else
                {
                    AdvanceCursor();
                }
            }
            ((Gedcom5.DnaTest)test).SNPs.Add(marker);
        }

        /// <summary>
        /// Reads a DNA sample block into a DnaTest and stores it through GetDnaSamples. Sample
        /// lines go to ReadSnpMarkers and Allele lines to ReadStrBlocks, and both add their markers
        /// to this same test. Tags outside the table are stepped over with AdvanceCursor, while
        /// known but unhandled kinds go to ReadRecords, the reverse of ReadFeatures.
        /// </summary>
        internal static void ReadEntryList(object owner)
        {
            byte? level = GetCurrentRecord().Level;
            Gedcom5.DnaTest test = new Gedcom5.DnaTest();
            while (HasPendingItems() && !GetIsTopLevel())
            {
                FlushItem();
                if (IsLevelAtOrBelow(level))
                {
                    break;
                }
                TagTables.TagDefinition<TagTables.FeatureBlockField> tag;
                if (!IsInRangeForCurrentLevel(TagTables.FeatureBlockFieldTags, level, out tag))
                {
                    AdvanceCursor();
                    continue;
                }
                switch (tag.Kind)
                {
                    case TagTables.FeatureBlockField.Description:
                        // Assigned directly, so the last Description line in the block is the one
                        // kept.
                        test.Description = ReadSimpleValue();
                        break;
                    case TagTables.FeatureBlockField.Name:
                        SetDnaName(test, ReadSimpleValue());
                        break;
                    case TagTables.FeatureBlockField.Haplogroup:
                        SetDnaHaplogroup(test, ReadValue3());
                        break;
                    case TagTables.FeatureBlockField.Sample:
                        // Each Sample line adds one marker to test.SNPs.
                        ReadSnpMarkers(test);
                        break;
                    case TagTables.FeatureBlockField.Allele:
                        ReadStrBlocks(test);
                        break;
                    case TagTables.FeatureBlockField.Note:
                        Gedcom5.Note note = (Gedcom5.Note)RunReadNote();
                        test.Notes.Add(note);
                        break;
                    default:
                        ReadRecords();
                        break;
                }
            }
            ((Gedcom5.Individual)owner).GetDnaSamples().Add(test);
        }

        /// <summary>
        /// Reads one STR block from an Allele line into a DnaMarker holding the marker name and
        /// repeat count, then appends it to test.STRs. Unlike ReadStrMarkers, repeats are set
        /// through SetDnaMarkerRepeats, and known but unhandled kinds go to ReadRecords.
        /// </summary>
        internal static void ReadStrBlocks(object test)
        {
            byte? level = GetCurrentRecord().Level;
            Gedcom5.DnaMarker marker = new Gedcom5.DnaMarker();
            while (HasPendingItems() && !HasActiveContext())
            {
                FlushItem();
                if (IsLevelAtOrBelow(level))
                {
                    break;
                }
                TagTables.TagDefinition<TagTables.StrBlockField> tag;
                if (!IsInRangeForCurrentLevel(TagTables.StrBlockFieldTags, level, out tag))
                {
                    AdvanceCursor();
                    continue;
                }
                switch (tag.Kind)
                {
                    case TagTables.StrBlockField.Marker:
                        SetDnaMarkerMarker(marker, ReadSimpleValue());
                        break;
                    case TagTables.StrBlockField.Repeats:
                        SetDnaMarkerRepeats(marker, ReadValue3());
                        break;
                    default:
                        ReadRecords();
                        break;
                }
            }
            ((Gedcom5.DnaTest)test).STRs.Add(marker);
        }
    }
}
