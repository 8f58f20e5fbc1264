/*
 * Parses three kinds of nested records from a level-numbered tag stream: notes, source citations
 * and object links. Each reader notes the level of its opening record and keeps reading while
 * items remain and no active context is set. It stops at the first record whose level is at or
 * below that starting level, and it skips children that are outside its tag table. The citation
 * reader calls the note, multimedia and object-link readers for nested parts, and the note reader
 * calls back into it through RunReadCitation. Inline citations also add a new source to the shared
 * sourcesById map.
 */
#nullable enable
using System.Text;
using Core;
using Core.Contexts;
using Gedcom2;
using Graph;

namespace FamilyTreeExport
{
    internal partial class RecordReader : GedcomImporter<SpacedTextParser>
    {
        /// <summary>
        /// When the opening record reports GetIsEnabled, the note is only a reference: ReadTitle
        /// supplies its Id and it returns at once without reading child records. Otherwise the note
        /// text is built from its children.
        /// </summary>
        static Gedcom5.Note ReadNote()
        {
            var level = GetCurrentRecord().Level;
            var hasAttribs = GetCurrentRecord().GetIsEnabled();
            var note = new Gedcom5.Note();
            if (hasAttribs)
            {
                note.Id = (string)ReadTitle();
                return note;
            }

            // The body starts from GetDefaultStoreKey, and continuation and concatenation children
            // extend it in stream order.
            var sb = new StringBuilder((string)GetDefaultStoreKey());
            while (HasPendingItems() && !HasActiveContext())
            {
                ReadNextRecord();
                // For a note opened at level 1, children at level 2 are read, and the next record
                // at level 1 or 0 ends the note.
                if (IsLevelAtOrBelow(level))
                    break;
                if (!IsInRangeForCurrentLevel<TagTables.RecordTag2>(TagTables.RecordTag2Tags, level, out var definition))
                {
                    // Records outside the RecordTag2 range for this level are stepped over with
                    // AdvanceCursor.
                    AdvanceCursor();
                    continue;
                }
                switch (definition.Kind)
                {
                    // A continuation starts a new line before its text. A concatenation joins its
                    // text directly, so "Smi" followed by "th" gives "Smith".
                    case TagTables.RecordTag2.Continuation:
                        AppendLineBreak(sb);
                        AppendText(sb, GetCurrentData());
                        break;
                    case TagTables.RecordTag2.Concatenation:
                        sb.Append(GetCurrentData());
                        break;
                    case TagTables.RecordTag2.Source:
                        var citation = (Gedcom5.SourceCitation)RunReadCitation();
                        note.Citations.Add(citation);
                        break;
                    case TagTables.RecordTag2.ChartNote:
                        SetNoteIsChartNote(note, RunReadPrivacyFlag());
                        break;
                    case TagTables.RecordTag2.Restriction:
                        SetNoteVisibility(note, ReadPrivacyFlag());
                        break;
                    // Recognised tags with no specific handling are consumed through ReadRecords,
                    // so their subtrees do not leak into the note.
                    default:
                        ReadRecords();
                        break;
                }
            }
            // The body is assigned only after the loop, once every continuation and concatenation
            // part has been joined.
            SetNoteBody(note, sb.ToString());
            return note;
        }

        /// <summary>
        /// Handles two forms. A citation with a hierarchy link only references a source by the id
        /// from ReadTitle, and its children are matched against CitationKind2. An inline citation
        /// gets its id from LoadDefaultTemplate and shares that id with a new Source2 titled by the
        /// current value. Its children are matched against DetailKind2.
        /// </summary>
        static Gedcom5.SourceCitation ReadCitation()
        {
            var level = GetCurrentRecord().Level;
            bool hasAttribs = HasHierarchyLink(GetCurrentRecord());
            var citation = new Gedcom5.SourceCitation();
            var source = new Gedcom5.Source2();
            if (hasAttribs)
            {
                SetMediaItemId(citation, ReadTitle());
            }
            else
            {
                var id = (string)LoadDefaultTemplate();
                SetMediaItemId(citation, id);
                SetCitationId(source, id);
                source.Title = (string)ReadCurrentValue();
            }

            while (HasPendingItems() && !HasActiveContext())
            {
                FlushItem();
                if (IsLevelAtOrBelow(level))
                    break;
                // The tag table and the skip method depend on the form chosen at the start, and
                // that choice stays fixed for the whole loop.
                if (hasAttribs)
                {
                    if (!IsInRangeForCurrentLevel<TagTables.CitationKind2>(TagTables.CitationKind2Tags, level, out var citationTag))
                    {
                        // In the linked form, unmatched children are consumed with ReadRecords. In
                        // the inline form they are stepped over with AdvanceCursor.
                        ReadRecords();
                        continue;
                    }
                    switch (citationTag.Kind)
                    {
                        case TagTables.CitationKind2.Page:
                            SetMediaItemPage(citation, ReadNextValue());
                            break;
                        case TagTables.CitationKind2.Note:
                            citation.Notes.Add(ReadNote());
                            break;
                        case TagTables.CitationKind2.Data:
                            RunReadEventDetail(GetMediaItemData(citation));
                            break;
                        case TagTables.CitationKind2.Quality:
                            WriteRecord(GetMediaItemQuality(citation));
                            break;
                        case TagTables.CitationKind2.Role:
                            WriteRole(GetMediaItemRole(citation));
                            break;
                        case TagTables.CitationKind2.Multimedia:
                            citation.Multimedia.Add(ReadMultimediaLink());
                            break;
                        case TagTables.CitationKind2.Event:
                            WriteRecord(GetMediaItemEvent(citation));
                            break;
                        case TagTables.CitationKind2.CustomReference:
                            SetMediaItemReference(citation, ReadCurrentValue());
                            break;
                        case TagTables.CitationKind2.ObjectLink:
                            // The link kind passed here is produced by CreateFromIndex and becomes
                            // both the link kind and its Type string.
                            citation.GetObjectLinks().Add((Gedcom5.ObjectLink)RunReadObjectLink(CreateFromIndex(38608)));
                            break;
                        // Custom tags are kept as extensions, storing the record's tag, its
                        // trimmed hierarchy path and the full value.
                        case TagTables.CitationKind2.Custom:
                            var extensions = citation.GetExtensions();
                            var extension = new Gedcom5.Extension();
                            SetExtensionTag(extension, GetHierarchyTag(GetCurrentRecord()));
                            SetExtensionLevel(extension, TrimText(GetHierarchyPath(GetCurrentRecord())));
                            extension.Data = ReadFullValue();
                            extensions.Add(extension);
                            break;
                        default:
                            ReadRecords();
                            break;
                    }
                }
                else
                {
                    if (!IsInRangeForCurrentLevel<TagTables.DetailKind2>(TagTables.DetailKind2Tags, level, out var detailTag))
                    {
                        AdvanceCursor();
                        continue;
                    }
                    switch (detailTag.Kind)
                    {
                        // Inline text is wrapped in a new Note and appended to the note list of
                        // the citation's data event detail, not to citation.Notes.
                        case TagTables.DetailKind2.Text:
                            var textNote = new Gedcom5.Note();
                            SetNoteBody(textNote, ReadFullValue());
                            ((Gedcom5.EventDetail)GetMediaItemData(citation)).GetNoteList().Add(textNote);
                            break;
                        case TagTables.DetailKind2.Note:
                            citation.Notes.Add((Gedcom5.Note)RunReadNote());
                            break;
                        case TagTables.DetailKind2.Multimedia:
                            citation.Multimedia.Add(ReadMultimediaLink());
                            break;
                        case TagTables.DetailKind2.Quality:
                            WriteRecord(GetMediaItemQuality(citation));
                            break;
                        case TagTables.DetailKind2.Page:
                            SetMediaItemPage(citation, ReadNextValue());
                            break;
                        default:
                            AdvanceCursor();
                            break;
                    }
                }
            }

            // Only inline citations register their source, keyed by the same id that was given to
            // the citation.
            if (!hasAttribs)
                sourcesById.Add((string)GetCitationId(source), source);
            return citation;
        }

        /// <summary>
        /// The link id comes from the next value. The kind argument is stored through SetLinkKind
        /// and also cast to string as Type.
        /// </summary>
        static Gedcom5.ObjectLink ReadObjectLink(object kind)
        {
            var level = GetCurrentRecord().Level;
            var link = new Gedcom5.ObjectLink();
            SetLinkId(link, ReadNextValue());
            SetLinkKind(link, kind);
            link.Type = (string)kind;
            while (HasPendingItems() && !HasActiveContext())
            {
                FlushItem();
                if (IsLevelAtOrBelow(level))
                    break;
                if (!IsInRangeForCurrentLevel<TagTables.TagKind2>(TagTables.TagKind2Tags, level, out var definition))
                {
                    AdvanceCursor();
                    continue;
                }
                // Only a Type child is used, and it is applied through SetLinkType. Every other
                // child in range is skipped.
                if (definition.Kind == TagTables.TagKind2.Type)
                    SetLinkType(link, ReadValue());
                else
                    AdvanceCursor();
            }
            return link;
        }
    }
}
