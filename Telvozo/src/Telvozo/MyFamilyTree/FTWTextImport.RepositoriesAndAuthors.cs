/*
 * Builds a Repository or an Author from one record of a line-oriented genealogy text import, then
 * appends it to the collection passed in. Each reader starts on the record's opening line and
 * remembers its level. It then steps through shared state (currentLine, MoveToNextLine,
 * HasMoreLines, levelZeroReached) until a line at or above that level, or the level-zero flag,
 * ends the record. Cross-reference ids go through shared dictionaries, so records naming the same
 * xref end up with one Id. Level-1 tags are routed to field setters or sub-parsers, and anything
 * unrecognised goes to WriteLog.
 */
#pragma warning disable CS1591
using System;
using Telvozo.MyFamilyTree;
using System.Runtime.CompilerServices;

namespace Telvozo.MyFamilyTree
{
    partial class FTWTextImport
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void ReadRepositoryRecord(object collection)
        {
            Repository repository = new Repository();
            // The opening line's level bounds the record. For example, a record that opens at
            // level 0 ends at the next line whose level is 0.
            Nullable<Int32> recordLevel = ((GedcomLine)currentLine).Level;
            while (HasMoreLines())
            {
                if (levelZeroReached)
                    break;

                // This matches on the record's opening line. If the xref was seen before, the
                // stored Id replaces the new object's Id; otherwise the new object's Id is stored
                // under that xref.
                if (StringEquals(((GedcomLine)currentLine).Tag, koo(48756)) && ((GedcomLine)currentLine).Level == 0)
                {
                    string xref = ((GedcomLine)currentLine).XRefId;
                    if (repositoryIds.ContainsKey(xref))
                        repository.Id = repositoryIds[xref];
                    else
                        repositoryIds.Add(xref, repository.Id);
                }

                MoveToNextLine();
                Nullable<Int32> level = ((GedcomLine)currentLine).Level;
                // A null level compares false here, so such a line does not end the record. It
                // then fails the level-1 test below and is logged.
                if (level <= recordLevel)
                    break;

                // Only level-1 lines are handled here; deeper lines reaching this point are passed
                // to WriteLog so they are not treated as fields.
                if (((GedcomLine)currentLine).Level != 1)
                {
                    WriteLog("", default(Nullable<Int64>));
                    continue;
                }

                string tag = ((GedcomLine)currentLine).Tag;
                // Tags are compared through StringEquals against values returned by koo. Every tag
                // within one of the or-groups reaches the same handler.
                if (StringEquals(tag, koo(47166)))
                    repository.Title = ReadText();
                else if (StringEquals(tag, koo(50558)))
                    ParseGedcomRepository(repository.FullAddress);
                else if (StringEquals(tag, koo(48728)))
                    ParseGedcomNotes(collection, repository);
                else if (StringEquals(tag, koo(50020)))
                    ReadEventDate(repository);
                else if (StringEquals(tag, koo(50140)) || StringEquals(tag, koo(50162)))
                    AddUserReferenceNumber(repository, ((GedcomLine)currentLine).Data);
                else if (StringEquals(tag, koo(50104)) || StringEquals(tag, koo(50074)))
                    repository.RecordIdentifier = ((GedcomLine)currentLine).Data;
                else if (StringEquals(tag, koo(50502)) || StringEquals(tag, koo(48496)) || StringEquals(tag, koo(50548))
                    || StringEquals(tag, koo(50538)) || StringEquals(tag, koo(50474)) || StringEquals(tag, koo(50516)))
                    ParseGedcomAddress(repository.FullAddress);
                else
                    WriteLog("", default(Nullable<Int64>));
            }
            ((DataCollection)collection).RepositoryCollection.Add(repository);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void ReadAuthorRecord(object collection)
        {
            // This uses the same record loop as ReadRepositoryRecord. It adds marking of the
            // primary author, merging of repeated language entries, and multimedia links.
            Author author = new Author();
            Nullable<Int32> recordLevel = ((GedcomLine)currentLine).Level;
            while (HasMoreLines())
            {
                if (levelZeroReached)
                    break;

                if (StringEquals(((GedcomLine)currentLine).Tag, koo(48780)) && ((GedcomLine)currentLine).Level == 0)
                {
                    string xref = ((GedcomLine)currentLine).XRefId;
                    if (authorIds.ContainsKey(xref))
                        author.Id = authorIds[xref];
                    else
                        authorIds.Add(xref, author.Id);

                    // The comparison runs after the xref lookup, so the Id it checks is the one
                    // reused from an earlier record when there is one.
                    if (StringEquals(author.Id, headerAuthorId))
                        author.IsPrimary = true;
                }

                MoveToNextLine();
                Nullable<Int32> level = ((GedcomLine)currentLine).Level;
                // The line that ends the record is not consumed. The caller's loop therefore sees
                // the next record's opening line as currentLine.
                if (level <= recordLevel)
                    break;

                if (((GedcomLine)currentLine).Level != 1)
                {
                    WriteLog("", default(Nullable<Int64>));
                    continue;
                }

                string tag = ((GedcomLine)currentLine).Tag;
                if (StringEquals(tag, koo(48866)))
                {
                    // The first language value is stored as it is. Each later one is merged into
                    // the earlier text through FormatWithArgs, using koo(31510) as the format and
                    // the old value followed by the new data as arguments, so several entries
                    // build up into one string.
                    if (IsNullOrEmpty(author.LanguagePreference))
                        author.LanguagePreference = ((GedcomLine)currentLine).Data;
                    else
                        author.LanguagePreference = (string)FormatWithArgs(koo(31510), new String[] { author.LanguagePreference, ((GedcomLine)currentLine).Data });
                }
                else if (StringEquals(tag, koo(47166)))
                    author.Name = ReadText();
                else if (StringEquals(tag, koo(50558)))
                    ParseGedcomRepository(author.FullAddress);
                else if (StringEquals(tag, koo(48740)))
                    ReadMultimedia(collection, author);
                else if (StringEquals(tag, koo(48728)) || StringEquals(tag, koo(51320)))
                    ParseGedcomNotes(collection, author);
                else if (StringEquals(tag, koo(50020)))
                    ReadEventDate(author);
                else if (StringEquals(tag, koo(50378)) || StringEquals(tag, koo(50344)))
                    author.RecordFileNumber = ((GedcomLine)currentLine).Data;
                else if (StringEquals(tag, koo(50104)) || StringEquals(tag, koo(50074)))
                    author.RecordIdentifier = ((GedcomLine)currentLine).Data;
                else if (StringEquals(tag, koo(50502)) || StringEquals(tag, koo(48496)) || StringEquals(tag, koo(50548))
                    || StringEquals(tag, koo(50538)) || StringEquals(tag, koo(50474)) || StringEquals(tag, koo(50516)))
                    ParseGedcomAddress(author.FullAddress);
                else
                    WriteLog("", default(Nullable<Int64>));
            }
            ((DataCollection)collection).AuthorCollection.Add(author);
        }
    }
}
