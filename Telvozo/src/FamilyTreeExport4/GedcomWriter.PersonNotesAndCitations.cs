/*
 * Writes a person's facts, the families they belong to as child or spouse, notes, source citations
 * and multimedia links as levelled export entries. Each method takes a level and writes nested
 * sub-entries at that level plus one or two. Citations call the note and multimedia writers for
 * their nested content, and every note's text passes through GetNoteText, which uses the note's
 * format and notesOption to choose between raw and converted text. Several optional sub-entries
 * are written only when the cjun flag is set, and the methods read shared state such as
 * familyIndex, dataCollection, sourceXrefs and mediaById.
 */
using System.Collections.Generic;
using System.Linq;
using Caching;
using Core.Linq;
using FamilyTreeDates;
using Localization3;
using StoryText;

namespace FamilyTreeExport4
{
   /// <summary>
   /// Writes family tree data to an export file.
   /// </summary>
   internal partial class GedcomWriter
   {
      /// <summary>
      /// Writes the facts of a person.
      /// </summary>
      private void WriteFacts(Telvozo.MyFamilyTree.Person a)
      {
         // The filter carries the person so that the CalculateDeathAge ordering key can use it for
         // each fact.
         GedcomWriter.DeathAgeFilter filter = new GedcomWriter.DeathAgeFilter();
         filter.person = a;
         // Facts kept by IsFactOfType are sorted by CalculateDeathAge, then by IsFactDated, then
         // by date; because OrderBy is stable, facts that tie on all three keep their original
         // order.
         foreach (Telvozo.MyFamilyTree.Fact fact in ((IEnumerable<Telvozo.MyFamilyTree.Fact>)GetPersonFacts(filter.person)).Where(GedcomWriter.DelegateCache.DelegateHost.IsFactOfType).OrderBy(filter.CalculateDeathAge).ThenBy(GedcomWriter.DelegateCache.DelegateHost.IsFactDated).ThenBy(GedcomWriter.DelegateCache.DelegateHost.GetFactDate))
         {
            // Each fact gets three writer calls, all at level 1; only the first is given the
            // person.
            WriteFact(1, fact, filter.person, null, false);
            WriteFact(1, fact);
            WriteFactDetails(1, fact);
         }
      }

      /// <summary>
      /// Writes the families a person belongs to as a child.
      /// </summary>
      private void WriteChildFamilies(Telvozo.MyFamilyTree.Person a)
      {
         // The lookup is by the person's object id, so a person who is in no family as a child
         // produces no output.
         if (((GedcomWriter.FamilyIndex)familyIndex).GetChildrenByFamily().TryGetValue((string)GetObjectId(a), out System.Collections.Generic.List<GedcomWriter.ChildEntry> c))
         {
            foreach (GedcomWriter.ChildEntry item in c)
            {
               WriteFormatted(1, (string)GetResource(46020), item.Family);
               // This level-2 entry is written only when the entry's parent value differs from a
               // fixed table string.
               if (IsDifferentText(item.GetParent(), StringTable.GetString(276040)))
                  WriteWrappedBlock(2, (string)GetResource(47162), (string)GetFamilyContextValue(item), 255, false);
               // Unlike the previous entry, this level-2 entry is attempted for every child
               // family, with values limited to 255.
               WriteWrappedBlock(2, (string)GetResource(46624), (string)GetFamilyContextStatus(item), 255, false);
               WriteNotes(2, item.Notes);
            }
         }
      }

      /// <summary>
      /// Writes the families a person belongs to as a spouse.
      /// </summary>
      private void WriteSpouseFamilies(Telvozo.MyFamilyTree.Person a)
      {
         // This uses the same id lookup as for child families; a person with no spouse families
         // writes nothing.
         if (((GedcomWriter.FamilyIndex)familyIndex).GetSpousesByFamily().TryGetValue((string)GetObjectId(a), out System.Collections.Generic.List<GedcomWriter.EventEntry> g))
         {
            foreach (GedcomWriter.EventEntry j in g)
            {
               WriteFormatted(1, StringTable.GetString(46032), (string)GetFamilyHolderFamily(j));
               WriteNotes(2, j.Notes);
            }
         }
      }

      /// <summary>
      /// Writes notes.
      /// </summary>
      private void WriteNoteCollection(int a, Telvozo.MyFamilyTree.NoteCollection b)
      {
         // A null collection passes null on, which WriteNotes treats as nothing to write.
         WriteNotes(a, b?.Notes);
      }

      /// <summary>
      /// Writes a collection of notes.
      /// </summary>
      private void WriteNotes(int a, IEnumerable<Telvozo.MyFamilyTree.Note> b)
      {
         if (b == null)
            return;
         // DistinctBy keeps only the first note for each body key, so two notes with the same body
         // produce a single entry.
         foreach (Telvozo.MyFamilyTree.Note k in SequenceExtensions.DistinctBy<Telvozo.MyFamilyTree.Note, string>(b, GedcomWriter.DelegateCache.DelegateHost.GetNoteBody))
         {
            // Notes whose Text is null, empty or whitespace are skipped after de-duplication, and
            // no sub-entries are written for them.
            if (!string.IsNullOrWhiteSpace(k.Text))
            {
               // Note text is allowed up to 32767 characters, while most other entries in this
               // file are limited to 255.
               WriteWrapped(a, StringTable.GetString(45926), GetNoteText(k), 32767, false);
               // The chart marker and custom tags are exported only when cjun is set.
               if (cjun)
               {
                  if (k.IsChartNote)
                     WriteWrappedBlock(a + 1, StringTable.GetString(102272), StringTable.GetString(38596), 255, false);
                  foreach (Telvozo.MyFamilyTree.CustomTag cu in k.CustomTags)
                  {
                     string tag = cu.Tag;
                     // Only the two listed tag names are copied; all other custom tags on the note
                     // are dropped.
                     if (tag == StringTable.GetString(102286) || tag == StringTable.GetString(102300))
                        WriteWrappedBlock(a + 1, cu.Tag, cu.Data, 255, false);
                  }
               }
            }
         }
      }

      /// <summary>
      /// Writes flat notes.
      /// </summary>
      private void WriteFlatNotes(int a, Telvozo.MyFamilyTree.FlatNoteCollection b, string c = null)
      {
         // A null collection writes nothing; the optional tag c defaults to null.
         if (b == null)
            return;
         foreach (Telvozo.MyFamilyTree.FlatNote l in SequenceExtensions.DistinctBy<Telvozo.MyFamilyTree.FlatNote, string>(b.FlatNotes, GedcomWriter.DelegateCache.DelegateHost.GetFlatNoteText))
         {
            if (IsBlankText(GetFlatNoteText(l)))
               continue;
            // A non-null c replaces the default note tag, which lets citations write their actual
            // texts under their own tag.
            WriteWrapped(a, (c != null) ? c : (string)GetResource(45926), GetNoteText(l), 32767, false);
         }
      }

      /// <summary>
      /// Gets the text of a note in the format chosen for the export.
      /// </summary>
      private string GetNoteText(Telvozo.MyFamilyTree.IFormattedText a)
      {
         // When the note is already in the target format, its text is returned unchanged whatever
         // notesOption says.
         if (AreStringsEqual(a.Format, GetResource(14472)))
            return (string)GetFormattedTextText(a);
         // For any option other than ExportAsFormattedText, the text is converted to the target
         // format.
         if (notesOption != Telvozo.MyFamilyTree.ExportNotesOption.ExportAsFormattedText)
            return StoryConverter.ExtractFormattedText(a, GetResource(14472));
         string b = (string)GetFormattedTextFormat(a);
         // Under the formatted option, only the two listed formats are converted to another
         // format; any other format is returned as stored.
         if (AreStringsEqual(b, StringTable.GetString(19960)) || AreStringsEqual(b, StringTable.GetString(14098)))
            return StoryConverter.ExtractFormattedText(a, GetResource(20006));
         return (string)GetFormattedTextText(a);
      }

      /// <summary>
      /// Writes citations.
      /// </summary>
      private void WriteCitations(int a, Telvozo.MyFamilyTree.CitationCollection b)
      {
         // Each citation in the collection is handled independently and writes its entries
         // starting at level a.
         foreach (Telvozo.MyFamilyTree.Citation d in b.Citations)
         {
            // A citation with a null or empty source is skipped; later citations in the collection
            // are still written.
            if (IsEmptyText(d?.Source))
               continue;
            // A citation whose source is not in the source collection is also skipped, and the loop
            // moves on to the next citation.
            if (((Telvozo.MyFamilyTree.DataCollection)dataCollection).SourceCollection.Find((string)GetCitationSource(d), null) == null)
               continue;
            // The source reference comes from the sourceXrefs cache, keyed by the citation's
            // source id.
            WriteFormatted(a, (string)GetResource(45892), ((KeyedStringCache)sourceXrefs).GetOrFormat((string)GetCitationSource(d)));
            WriteWrappedBlock(a + 1, (string)GetResource(47126), (string)GetCitationPage(d), 255, false);
            WriteWrappedBlock(a + 1, StringTable.GetString(38572), FormatEnumName(d.Event, "", null, null, true, false), 255, false);
            string f = GetRoleName(GetCitationRole(d), GetCitationCustomRole(d), true);
            // The role is nested one level deeper than the other citation details and is limited
            // to 15 characters.
            WriteWrappedBlock(a + 2, StringTable.GetString(54564), f, 15, false);
            bool e;
            // The date block is needed whenever the formatted date is non-blank; when it is blank,
            // the out flag g together with cjun decides. For example, a blank date with g true and
            // cjun false gives e false, and the block then appears only if some actual-text note
            // has text.
            if (IsBlankText(DateFormatter.FormatCustomDate(GetCitationDate(d), out bool g)))
               e = g && cjun;
            else
               e = true;
            if (e || d.ActualTexts.FlatNotes.Any(GedcomWriter.DelegateCache.DelegateHost.HasFlatNoteText))
            {
               // The block's header is at a+1, and the date period and actual texts go under it at
               // a+2.
               WriteEntry(a + 1, (string)GetResource(46186));
               WriteCustomDatePeriod(a + 2, (Telvozo.MyFamilyTree.CustomDate)GetCitationDate(d), true);
               WriteFlatNotes(a + 2, (Telvozo.MyFamilyTree.FlatNoteCollection)GetCitationActualTexts(d), (string)GetResource(46174));
            }
            // A Blank quality writes nothing; any value not handled by the switch writes an empty
            // value.
            if (GetCitationQuality(d) != Telvozo.MyFamilyTree.Quality.Blank)
            {
               string j = string.Empty;
               switch (GetCitationQuality(d))
               {
                  case Telvozo.MyFamilyTree.Quality.Weak:
                     j = (string)GetResource(19392);
                     break;
                  case Telvozo.MyFamilyTree.Quality.Satisfactory:
                     j = StringTable.GetString(43604);
                     break;
                  case Telvozo.MyFamilyTree.Quality.Good:
                     j = (string)GetResource(44226);
                     break;
                  case Telvozo.MyFamilyTree.Quality.Excellent:
                     j = StringTable.GetString(44232);
                     break;
               }
               WriteWrappedBlock(a + 1, (string)GetResource(47138), j, 255, false);
            }
            if (cjun)
            {
               // Custom references and ids are exported only when cjun is set.
               WriteWrappedBlock(a + 1, (string)GetResource(103256), (string)GetCitationCustomReference(d), 255, false);
               foreach (Telvozo.MyFamilyTree.CustomUniqueId u in d.CustomIds)
               {
                  // Ids that are null or whitespace are skipped, and each written id gets its type
                  // one level below it.
                  if (string.IsNullOrWhiteSpace(u.Id))
                     continue;
                  WriteWrappedBlock(a + 1, (string)GetResource(103242), (string)GetCustomUniqueIdId(u), 20, false);
                  WriteWrappedBlock(a + 2, (string)GetResource(46796), (string)GetCustomUniqueIdType(u), 40, false);
               }
               foreach (Telvozo.MyFamilyTree.CustomTag cu in d.CustomTags)
               {
                  string o = (string)GetCustomTagTag(cu);
                  // Either of the two matching tags is written under the second tag's name.
                  if (AreStringsEqual(o, GetResource(103270)) || AreStringsEqual(o, GetResource(101706)))
                     WriteWrappedBlock(a + 1, (string)GetResource(101706), (string)GetCustomTagData(cu), 255, false);
               }
            }
            // Notes and multimedia links come last, at a+1 under the citation.
            WriteNoteCollection(a + 1, (Telvozo.MyFamilyTree.NoteCollection)GetCitationNotes(d));
            WriteMultimediaLinks(a + 1, d.Multimedia);
         }
      }

      /// <summary>
      /// Writes links to multimedia files.
      /// </summary>
      private void WriteMultimediaLinks(int a, Telvozo.MyFamilyTree.ObservableHashSet<string> b)
      {
         // The filter holds the set of linked names so that HasMultimedia can test each packaged
         // file against it.
         GedcomWriter.MultimediaFilter c = new GedcomWriter.MultimediaFilter()
         {
            multimedia = b
         };
         // Packaged files are visited in data-collection order, not in the order of the citation's
         // set.
         foreach (Telvozo.MyFamilyTree.PackagedFile g in from d in ((Telvozo.MyFamilyTree.DataCollection)dataCollection).PackagedFileCollection
            where c.HasMultimedia(d)
            select d)
         {
            // A file with a blank resolved name, or a name not found in mediaById, writes no link.
            string e = ResolvePackagedFileName(g);
            if (!string.IsNullOrWhiteSpace(e))
               if (mediaById.TryGetValue(e, out GedcomWriter.ExportSection f))
                  WriteFormatted(a, StringTable.GetString(46198), f.GetFilePath());
         }
      }
   }
}
