/*
 * Each of the three readers builds one record (a source, a family or a multimedia object) from the
 * lines under a record header, then stores it in a shared dictionary under its key. A reader must
 * be called while the current record is that header, because its level is taken first. Each reader
 * then loops: it advances with ReadNextRecord and stops at a line whose level is no deeper than
 * the header's. Otherwise it looks the line up in a tag table and passes it to a helper that fills
 * one part of the object. Lines the table does not match are handed to ReadRecords.
 */
using Gedcom.Schema;
using Gedcom3;
using Localization;
using Localization3;
using CM = Telvozo.MyFamilyTreeLocalization.Properties.Resources;

namespace Contacts
{
    internal partial class GedcomImporter : global::Core.GedcomImporter<LocalizedTagParser>
    {
        /// <summary>
        /// Fills a new source object and stores it in sourceRecords once its subordinate lines are
        /// used up.
        /// </summary>
        private static void ReadSourceRecord()
        {
            // The header's level bounds the loop. It is nullable, and if it or a line's level has
            // no value, the level test is skipped and only HasMoreLines and GetIsTopLevel can end
            // the loop.
            var lev =
                GetCurrentRecord().Level;
            var src = new GedcomTree.Source2();
            // The key is checked against sourceRecords, the dictionary the source is stored in at
            // the end.
            SetSourceId(src, GetUniqueKeyOrDefault<GedcomTree.Source2>(sourceRecords));
            while (HasMoreLines() && !GetIsTopLevel())
            {
                ReadNextRecord();
                var lev0 = GetCurrentRecord().Level;

                // With a header at level 0, lines at levels 1 and 2 are read into the source, and
                // the next line at level 0 ends the loop.
                if (lev.HasValue && lev0.HasValue && lev0 <= lev)
                    break;

                TagSchema.TagEntry<TagSchema.SourceTag> entry;
                // The lookup is passed the header's level, not the current line's. When the source
                // tag table gives no entry, the line goes to ReadRecords and the loop goes on with
                // the next line.
                if (!HasMatchingLevel<TagSchema.SourceTag>(TagSchema.GetSourceTagEntries(), lev, out entry))
                {
                    ReadRecords();
                    continue;
                }

                switch (entry.GetEntryValue())
                {
                    case TagSchema.SourceTag.Author:
                        SetSourceAuthor(src, GetImportState());
                        break;
                    case TagSchema.SourceTag.Title:
                        SetSourceTitle(src, GetImportState());
                        break;
                    case TagSchema.SourceTag.Abbreviation:
                        SetSourceAbbreviation(src, GetImportErrors());
                        break;
                    case TagSchema.SourceTag.Repository:
                        // The cast throws InvalidCastException if NewSourceRecord returns anything
                        // other than a RepositoryCitation.
                        var cit = (GedcomTree.RepositoryCitation)NewSourceRecord();
                        src.RepositoryCitations.Add(cit);
                        break;
                    case TagSchema.SourceTag.CallNumber:
                        // The call number has no field here and is passed to ReadRecords, like
                        // unlisted tags.
                        ReadRecords();
                        break;
                    case TagSchema.SourceTag.Publisher:
                        SetSourcePublisher(src, GetImportState());
                        break;
                    case TagSchema.SourceTag.Text:
                        SetSourceText(src, GetImportState());
                        break;
                    case TagSchema.SourceTag.Note:
                        var note = ReadNote();
                        src.Notes.Add(note);
                        break;
                    case TagSchema.SourceTag.Data:
                        ReadAttributes(src.Data);
                        break;
                    case TagSchema.SourceTag.Multimedia:
                        var media = ReadTagValue();
                        src.Multimedia.Add(media);
                        break;
                    case TagSchema.SourceTag.ChangeDate:
                        ReadChangeDate(src.GetChangeDate());
                        break;
                    case TagSchema.SourceTag.Reference:
                        // Reference and Association lines both go through ReadFamily with
                        // different arguments, and both results go into the same association list.
                        var refr = (GedcomTree.Association2)ReadFamily(StringTable.GetString(43326));
                        src.GetAssociations().Add(refr);
                        break;
                    case TagSchema.SourceTag.Association:
                        var asso = (GedcomTree.Association2)ReadFamily(ConvertToObject(43368));
                        src.GetAssociations().Add(asso);
                        break;
                    default:
                        ReadRecords();
                        break;
                }
            }
            // The indexer assignment replaces any source already stored under the same key rather
            // than throwing.
            sourceRecords[(string)GetSourceId(src)] = src;
        }

        /// <summary>
        /// Fills a new family object and stores it in familyRecords, with the same header-level
        /// loop as the source reader.
        /// </summary>
        private static void ReadFamilyRecord()
        {
            var lev =
                GetCurrentRecord().Level;
            var fam = new GedcomTree.Family2();
            // The key is checked against familyRecords, where the family is stored at the end.
            SetFamilyId(fam, GetUniqueKeyOrDefault<GedcomTree.Family2>(familyRecords));
            while (HasMoreLines() && !GetIsTopLevel())
            {
                ReadNextRecord();
                var lev0 = GetCurrentRecord().Level;

                if (lev.HasValue && lev0.HasValue && lev0 <= lev)
                    break;

                TagSchema.TagEntry<TagSchema.FamilyTag> entry;
                if (!HasMatchingLevel<TagSchema.FamilyTag>(TagSchema.GetFamilyTagEntries(), lev, out entry))
                {
                    ReadRecords();
                    continue;
                }

                switch (entry.GetEntryValue())
                {
                    case TagSchema.FamilyTag.Association:
                        var asso = (GedcomTree.Association2)ReadFamily(ConvertToObject(43368));
                        fam.GetAssociations().Add(asso);
                        break;
                    case TagSchema.FamilyTag.Restriction:
                        // Each restriction line sets IsPrivate again, so the last one read decides
                        // the value.
                        fam.IsPrivate = HasRestrictionTag();
                        break;
                    case TagSchema.FamilyTag.Husband:
                        // Husband and wife are each taken from the current line, and a second line
                        // of either kind is passed to the same setter again.
                        SetFamilyHusband(fam, GetCurrentLine());
                        break;
                    case TagSchema.FamilyTag.Wife:
                        SetFamilyWife(fam, GetCurrentLine());
                        break;
                    case TagSchema.FamilyTag.Child:
                        // The cast throws InvalidCastException if NewFamilyRecord returns
                        // something other than a ChildLink. Each child line adds one link, and the
                        // order of the lines is kept.
                        var chil = (GedcomTree.ChildLink)NewFamilyRecord();
                        fam.GetChildLinks().Add(chil);
                        break;
                    case TagSchema.FamilyTag.Event:
                        // The event's tag and value come from the matched table entry, so one case
                        // covers every family event kind in the table.
                        var fct = ReadEvent(true, GetRecordTag(entry), GetRecordValue(entry));
                        fam.Facts.Add(fct);
                        break;
                    case TagSchema.FamilyTag.ChangeDate:
                        ReadChangeDate(GetFamilyChildren(fam));
                        break;
                    case TagSchema.FamilyTag.Source:
                        var cit = ReadCitation();
                        fam.Citations.Add(cit);
                        break;
                    case TagSchema.FamilyTag.Note:
                        var note = (GedcomTree.Note)NewNoteRecord();
                        fam.Notes.Add(note);
                        break;
                    case TagSchema.FamilyTag.Reference:
                        var refr = (GedcomTree.Association2)ReadFamily(StringTable.GetString(43326));
                        fam.GetAssociations().Add(refr);
                        break;
                    case TagSchema.FamilyTag.ChildCount:
                        // The child count is stored as a fact built by ReadEvent, not as a field
                        // of the family.
                        var nchi = ReadEvent(true, ConvertToObject(38584), CM.NCHI);
                        fam.Facts.Add(nchi);
                        break;
                    default:
                        // Unlisted family tags are read past with ReadRecords, as in the other two
                        // readers.
                        ReadRecords();
                        break;
                }
            }
            // The family is stored under fam.Id, and an earlier family with the same key is
            // replaced.
            familyRecords[fam.Id] = fam;
        }

        /// <summary>
        /// Fills a new multimedia object and stores it in multimediaRecords, with the same
        /// header-level loop as the other two readers.
        /// </summary>
        private static void ReadMultimediaRecord()
        {
            var lev =
                GetCurrentRecord().Level;
            var obj = new GedcomTree.MultimediaRecord();
            // The offset is taken before any subordinate line is read, so it is the header's line
            // number.
            SetFileOffset(obj, GetLineNumber());
            // The key is checked against multimediaRecords, the dictionary this object is stored
            // in at the end.
            SetFileId(obj, GetUniqueKeyOrDefault<GedcomTree.MultimediaRecord>(multimediaRecords));
            while (HasMoreLines() && !GetIsTopLevel())
            {
                ReadNextRecord();
                var lev0 = GetCurrentRecord().Level;

                if (lev.HasValue && lev0.HasValue && lev0 <= lev)
                    break;

                TagSchema.TagEntry<TagSchema.RepositoryLinkTag> entry;
                if (!HasMatchingLevel<TagSchema.RepositoryLinkTag>(TagSchema.GetRepositoryLinkTagEntries(), lev, out entry))
                {
                    ReadRecords();
                    continue;
                }

                switch (entry.GetEntryValue())
                {
                    // Reference links get their Type set after ReadFamily returns, so that value
                    // replaces whatever ReadFamily gave the association.
                    case TagSchema.RepositoryLinkTag.Reference:
                        var refr = (GedcomTree.Association2)ReadFamily(ConvertToObject(38608));
                        refr.Type = (string)ConvertToObject(43326);
                        obj.GetAssociations().Add(refr);
                        break;
                    case TagSchema.RepositoryLinkTag.FileName:
                        SetFileName(obj, GetImportErrors());
                        break;
                    case TagSchema.RepositoryLinkTag.Association:
                        var asso = (GedcomTree.Association2)ReadFamily(ConvertToObject(43368));
                        obj.GetAssociations().Add(asso);
                        break;
                    case TagSchema.RepositoryLinkTag.Keywords:
                        // Keyword lines are read into the object's keyword collection, so repeated
                        // lines add to it.
                        ReadIdentifiers(obj.GetKeywords());
                        break;
                    case TagSchema.RepositoryLinkTag.Text:
                        // Text and Description share this handler, so both are read into the
                        // target returned by GetFileNotes.
                        ReadChangeDate(GetFileNotes(obj));
                        break;
                    case TagSchema.RepositoryLinkTag.Description:
                        ReadChangeDate(GetFileNotes(obj));
                        break;
                    case TagSchema.RepositoryLinkTag.Crop:
                        // Crop has no field here and is passed to ReadRecords.
                        ReadRecords();
                        break;
                    case TagSchema.RepositoryLinkTag.Place:
                        SetFilePlace(obj, GetImportErrors());
                        break;
                    case TagSchema.RepositoryLinkTag.Date:
                        // The date is read into the object returned by GetFileDate, not assigned,
                        // so the multimedia object keeps the same date instance.
                        ReadDate(GetFileDate(obj));
                        break;
                    case TagSchema.RepositoryLinkTag.Title:
                        SetFileTitle(obj, GetImportErrors());
                        break;
                    case TagSchema.RepositoryLinkTag.ChangeDate:
                        ReadChangeDate(obj.GetChangeDate());
                        break;
                    case TagSchema.RepositoryLinkTag.Link:
                        // ReadLinks receives the whole object, so it can fill whatever link data
                        // the object holds.
                        ReadLinks(obj);
                        break;
                    case TagSchema.RepositoryLinkTag.Format:
                        SetFileFormat(obj, GetCurrentLine());
                        break;
                    case TagSchema.RepositoryLinkTag.Note:
                        var note = (GedcomTree.Note)NewNoteRecord();
                        obj.Notes.Add(note);
                        break;
                    case TagSchema.RepositoryLinkTag.Restriction:
                        // As with families, the last restriction line read sets the privacy flag.
                        obj.SetIsPrivate(HasRestrictionTag());
                        break;
                    // An Ignored line is dropped without calling ReadRecords, unlike the default
                    // case, and the loop moves on to the next line.
                    case TagSchema.RepositoryLinkTag.Ignored:
                        break;
                    default:
                        ReadRecords();
                        break;
                }
            }
            // The object is stored under its key, and an entry with the same key is replaced.
            multimediaRecords[(string)GetFileId(obj)] = obj;
        }
    }
}
