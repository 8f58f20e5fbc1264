/*
 * Builds one Source from the GEDCOM line at the current position and the lines beneath it, using
 * the shared current line aesc and the xref-to-Id map aerp. It advances with MoveToNextLine and
 * stops at the first line whose level is at or above the starting line's level. Level-1 tags are
 * dispatched to field assignments or to helper readers, and the finished Source is added to the
 * target's SourceCollection. Call numbers attach to a repository citation read earlier in the same
 * record.
 */
using System.Linq;
using System.Runtime.CompilerServices;

namespace Telvozo.MyFamilyTree
{
    internal partial class GedcomImport
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ProcessLine(object target)
        {
            Source source = new Source();
            // Captured before any move. If it is null, the lifted comparison below is always
            // false, so only HasMoreLines or aesl can end the loop.
            int? recordLevel = ((GedcomLine)aesc).Level;
            string xrefId = string.Empty;
            while (HasMoreLines() && !aesl)
            {
                // Lines at or above recordLevel end the loop, so this normally matches only the
                // starting line on the first pass.
                if (((GedcomLine)aesc).Tag == aevm(47906) && ((GedcomLine)aesc).Level == 0)
                {
                    xrefId = ((GedcomLine)aesc).XRefId;
                    // A known xref keeps the Id already assigned to it, so every record that
                    // refers to it resolves to this Source.
                    if (aerp.ContainsKey(xrefId))
                    {
                        source.Id = aerp[xrefId];
                    }
                    else
                    {
                        aerp.Add(xrefId, source.Id);
                    }
                }
                // Moving first keeps the record's own header line from reaching the tag dispatch.
                MoveToNextLine();
                GedcomLine line = (GedcomLine)aesc;
                if (line.Level <= recordLevel)
                {
                    break;
                }
                // Only level-1 lines are dispatched; deeper lines reaching this point go to WriteLog.
                if (line.Level != 1)
                {
                    WriteLog("", null);
                    continue;
                }
                string tag = line.Tag;
                if (tag == aevm(64112))
                {
                    AddUserReferenceNumber(source, line.Data);
                }
                else if (tag == aevm(149176))
                {
                    source.Publisher = ReadText();
                }
                else if (tag == aevm(52284) || tag == aevm(47166))
                {
                    source.Title = ReadText();
                }
                else if (tag == aevm(149152))
                {
                    source.Author = ReadText();
                }
                else if (tag == aevm(152772) || tag == aevm(152790))
                {
                }
                else if (tag == aevm(50890))
                {
                    // The branch just above matches two tags and does nothing, so they are skipped
                    // without the WriteLog call that unknown tags get.
                    source.Text = ReadText();
                }
                else if (tag == aevm(48728))
                {
                    ReadNote(target, source);
                }
                else if (tag == aevm(149376))
                {
                    TakeUniqueId(source, line.Data);
                    // TakeUniqueId can change source.Id, so the map entry is rewritten to keep the xref
                    // pointing at the current Id.
                    aerp[xrefId] = source.Id;
                }
                else if (tag == aevm(149164))
                {
                    source.Abbreviation = ReadText();
                }
                else if (tag == aevm(149212))
                {
                    // Level is always 1 here, because other levels were skipped above.
                    source.CustomTags.Add(new CustomTag
                    {
                        Data = line.Data,
                        Tag = line.Tag,
                        Level = line.Level.GetValueOrDefault()
                    });
                }
                else if (tag == aevm(150442))
                {
                    ImportChangeDate(source);
                }
                else if (tag == aevm(149246))
                {
                    // Takes only this line's own Data and does not call ReadText.
                    source.RecordIdentifier = line.Data;
                }
                else if (tag == aevm(149052))
                {
                    ParseMultimediaObjects(target, source);
                }
                else if (tag == aevm(149040))
                {
                    ReadRepositoryCitation(target, source);
                }
                else if (tag == aevm(149188))
                {
                    // With no repository citation read yet, ReadText is not called and the call
                    // number is dropped.
                    SourceRepositoryCitation sourceRepositoryCitation = source.Repositories.FirstOrDefault<SourceRepositoryCitation>();
                    if (sourceRepositoryCitation != null)
                    {
                        sourceRepositoryCitation.CallNumbers.Add(new CallNumber
                        {
                            Number = ReadText()
                        });
                    }
                }
                else if (tag == aevm(50902))
                {
                    ReadSourceData(target, source);
                }
                else
                {
                    // Unrecognized level-1 tags are logged and skipped, and the loop goes on to
                    // the next line.
                    WriteLog("", null);
                }
            }
            ((DataCollection)target).SourceCollection.Add(source);
        }
    }
}
