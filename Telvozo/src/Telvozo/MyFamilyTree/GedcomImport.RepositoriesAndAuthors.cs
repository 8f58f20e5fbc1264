/*
 * Reads repository and author records from the current GEDCOM line stream into new Repository and
 * Author objects, then adds each object to the DataCollection passed in as an object. Both readers
 * remember the level of the record's opening line and register or reuse an Id for its XRefId, in
 * aers for repositories and aerv for authors. They then advance line by line until a line at or
 * above that level appears, the input runs out or aesl is set. Only level-1 lines are dispatched
 * by tag, and anything else is logged and skipped.
 */
using System;

namespace Telvozo.MyFamilyTree
{
    internal partial class GedcomImport
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void ReadRepositoryRecord(object a)
        {
            // The repository is added to RepositoryCollection after the loop, so it is kept even
            // when the loop ends early.
            Repository r = new Repository();
            // The opening line's level marks where this record ends, for example 0 for a top-level
            // record.
            Nullable<int> levelmax = ((GedcomLine)(aesc)).Level;
            string xrefdata = string.Empty;
            while (HasMoreLines() && !aesl)
            {
                if (aevn(((GedcomLine)(aesc)).Tag, aevm(149040)) && ((GedcomLine)(aesc)).Level == 0)
                {
                    xrefdata = ((GedcomLine)(aesc)).XRefId;
                    // An XRefId that is already mapped makes this record reuse the earlier Id, so
                    // references to the record resolve to one Id.
                    if (aers.ContainsKey(xrefdata))
                        r.Id = aers[xrefdata];
                    else
                        aers.Add(xrefdata, r.Id);
                }
                // Advancing before the level test means that on exit the next record's opening
                // line is current and is not consumed here.
                MoveToNextLine();
                Nullable<int> level = ((GedcomLine)(aesc)).Level;
                // A null level on either side makes this comparison false, so no break happens,
                // and the level != 1 test below then logs that line.
                if (level <= levelmax)
                    break;
                // Deeper lines, such as level 2 directly under a level-1 tag, reach this point
                // only if no handler has consumed them, and they are logged here.
                if (level != 1)
                {
                    WriteLog("", default(Nullable<long>));
                    continue;
                }
                string tag = ((GedcomLine)(aesc)).Tag;
                if (aevn(tag, aevm(48460)))
                    ProcessAddress(r.FullAddress);
                else if (aevn(tag, aevm(64112)))
                    AddUserReferenceNumber(r, ((GedcomLine)(aesc)).Data);
                else if (aevn(tag, aevm(47166)))
                    r.Title = ReadText();
                else if (aevn(tag, aevm(48728)))
                    ReadNote(a, r);
                else if (aevn(tag, aevm(149376)))
                {
                    // TakeUniqueId can replace the Id, so the map is updated to keep the XRefId
                    // pointing at the current value.
                    TakeUniqueId(r, ((GedcomLine)(aesc)).Data);
                    aers[xrefdata] = r.Id;
                }
                else if (aevn(tag, aevm(150442)))
                    ImportChangeDate(r);
                else if (aevn(tag, aevm(149246)))
                    r.RecordIdentifier = ((GedcomLine)(aesc)).Data;
                else if (aevn(tag, aevm(152680)) || aevn(tag, aevm(152706)) || aevn(tag, aevm(48510))
                    || aevn(tag, aevm(48496)) || aevn(tag, aevm(48520)) || aevn(tag, aevm(152718))
                    || aevn(tag, aevm(152694)) || aevn(tag, aevm(64218)) || aevn(tag, aevm(50548))
                    || aevn(tag, aevm(152730)) || aevn(tag, aevm(152746)))
                    ProcessAddressContinuation(r.FullAddress);
                else
                    WriteLog("", default(Nullable<long>));
            }
            ((DataCollection)(a)).RepositoryCollection.Add(r);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void ReadAuthorRecord(object a)
        {
            Author a0 = new Author();
            Nullable<int> levelmax = ((GedcomLine)(aesc)).Level;
            string xrefdata = string.Empty;
            while (HasMoreLines() && !aesl)
            {
                if (aevn(((GedcomLine)(aesc)).Tag, aevm(63994)) && ((GedcomLine)(aesc)).Level == 0)
                {
                    xrefdata = ((GedcomLine)(aesc)).XRefId;
                    if (aerv.ContainsKey(xrefdata))
                        a0.Id = aerv[xrefdata];
                    else
                        aerv.Add(xrefdata, a0.Id);
                    // IsPrimary is set only at the opening line, once the Id is settled from aerv.
                    if (aevn(a0.Id, aesa))
                        a0.IsPrimary = true;
                }
                MoveToNextLine();
                Nullable<int> level = ((GedcomLine)(aesc)).Level;
                if (level <= levelmax)
                    break;
                if (level != 1)
                {
                    WriteLog("", default(Nullable<long>));
                    continue;
                }
                string tag = ((GedcomLine)(aesc)).Tag;
                if (aevn(tag, aevm(48460)))
                    ProcessAddress(a0.FullAddress);
                else if (aevn(tag, aevm(64194)) || aevn(tag, aevm(48728)))
                    ReadNote(a, a0);
                else if (aevn(tag, aevm(47166)))
                    a0.Name = ReadText();
                else if (aevn(tag, aevm(64102)))
                    a0.RecordFileNumber = ((GedcomLine)(aesc)).Data;
                else if (aevn(tag, aevm(149376)))
                {
                    TakeUniqueId(a0, ((GedcomLine)(aesc)).Data);
                    // As in the repository reader, the aerv entry follows the Id that TakeUniqueId
                    // assigns.
                    aerv[xrefdata] = a0.Id;
                }
                else if (aevn(tag, aevm(150442)))
                    ImportChangeDate(a0);
                else if (aevn(tag, aevm(99690)))
                {
                    // A second language value does not overwrite the first. Both values are joined
                    // through the aevm(31510) format with the invariant culture, so two lines give
                    // one combined string.
                    if (IsNullOrEmpty(a0.LanguagePreference))
                        a0.LanguagePreference = ((GedcomLine)(aesc)).Data;
                    else
                        a0.LanguagePreference = (string)(FormatWithProvider(GetInvariantCulture(), aevm(31510), new string[] { a0.LanguagePreference, ((GedcomLine)(aesc)).Data }));
                }
                else if (aevn(tag, aevm(149246)))
                    a0.RecordIdentifier = ((GedcomLine)(aesc)).Data;
                else if (aevn(tag, aevm(149052)))
                    ParseMultimediaObjects(a, a0);
                else if (aevn(tag, aevm(152680)) || aevn(tag, aevm(152706)) || aevn(tag, aevm(48510))
                    || aevn(tag, aevm(48496)) || aevn(tag, aevm(48520)) || aevn(tag, aevm(152718))
                    || aevn(tag, aevm(152694)) || aevn(tag, aevm(64218)) || aevn(tag, aevm(50548))
                    || aevn(tag, aevm(152730)) || aevn(tag, aevm(152746)))
                    ProcessAddressContinuation(a0.FullAddress);
                else
                    WriteLog("", default(Nullable<long>));
            }
            ((DataCollection)(a)).AuthorCollection.Add(a0);
        }
    }
}
