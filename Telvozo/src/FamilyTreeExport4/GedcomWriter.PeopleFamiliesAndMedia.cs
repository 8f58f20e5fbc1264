/*
 * Writes three kinds of top-level records in turn: people, families and multimedia. Each record
 * opens with a level-0 line and continues with nested lines at levels 1 to 3. Cross-references to
 * people and authors go through the personXrefs and authorXrefs caches. The record sets come from
 * the writer's shared fields: dataCollection, familyIndex and mediaById. The cjun flag switches on
 * a group of extra lines in person and media records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caching;
using Telvozo.MyFamilyTree;
using Localization3;
using StoryText;

namespace FamilyTreeExport4
{
    internal partial class GedcomWriter : IDisposable
    {
        #region Methods

        /// <summary>
        /// Emits one record per person; the order of the calls below fixes the order of the lines
        /// inside each record.
        /// </summary>
        private void WritePeople()
        {
            // OrderBy is stable, so people with the same GetPersonIndex value keep their order
            // from PeopleCollection; the query is deferred and runs once, when the foreach starts.
            IEnumerable<Person> people = this.dataCollection.PeopleCollection
                .OrderBy(item => DelegateCache.DelegateHost.GetPersonIndex(item));

            foreach (Person person in people)
            {
                // The record's level-0 line uses the cached or freshly formatted xref for
                // person.Id, so later references to this person through personXrefs match it.
                this.AppendLine(0, ((KeyedStringCache)this.personXrefs).GetOrFormat(person.Id), (string)GetResource(45880));
                this.WriteCustomIds(0, person.CustomIds, null, true);
                this.WritePrivacy(1, (Privacy)GetPrivacy(person));
                this.WriteName(1, (Name)GetPrimaryName(person));

                // The primary name has already been written, so this loop skips any name whose
                // object id IsDifferentText does not report as different from the primary name's,
                // which keeps it from being written twice.
                foreach (Name name in ((NameCollection)GetNames(person)).Names)
                {
                    if (IsDifferentText(GetObjectId(name), GetObjectId(person.PrimaryName)))
                    {
                        this.WriteName(1, name);
                    }
                }

                this.WriteSex(person);
                this.WriteDnaData(person);
                this.WriteFacts(person);
                this.WriteFactsWithChildFamilies(person);
                this.WriteChildFamilies(person);
                this.WriteSpouseFamilies(person);

                // The marker line is written only when both cjun is set and IsTreeEnd holds for
                // the person.
                if (this.cjun && IsTreeEnd(person))
                {
                    this.WriteWrappedBlock(1, (string)GetResource(101336), (string)GetResource(38596), 255, false);
                }

                foreach (Association association in person.Associations)
                {
                    // An association with a blank person id is skipped entirely, so its role,
                    // notes and citations are not written either.
                    if (IsBlankText(GetPersonId(association)))
                    {
                        continue;
                    }

                    this.WriteFormatted(1, StringTable.cwao(53372), (string)Translate(this.personXrefs, GetPersonId(association)));
                    this.WriteWrappedBlock(2, StringTable.cwao(103312), (string)GetCustomRole(association), 25, false);
                    this.WriteNoteCollection(2, (NoteCollection)GetAssociationNotes(association));
                    this.WriteCitations(2, association.Citations);
                }

                // Aliases are resolved through personXrefs, while ancestral interests, descendant
                // interests and authors below are resolved through authorXrefs.
                foreach (string alias in person.Aliases)
                {
                    this.WriteFormatted(1, (string)GetResource(53400), ((KeyedStringCache)this.personXrefs).GetOrFormat(alias));
                }

                foreach (string ancestralInterest in person.AncestralInterests)
                {
                    this.WriteFormatted(1, StringTable.cwao(53412), (string)Translate(this.authorXrefs, ancestralInterest));
                }

                foreach (string descendantInterest in person.DescendantInterests)
                {
                    this.WriteFormatted(1, (string)GetResource(53424), ((KeyedStringCache)this.authorXrefs).GetOrFormat(descendantInterest));
                }

                foreach (string author in person.Authors)
                {
                    this.WriteFormatted(1, StringTable.cwao(45974), (string)Translate(this.authorXrefs, author));
                }

                // A story that is null, empty or whitespace after CompareValues produces no note
                // block at all.
                string story = (string)CompareValues(GetStory(person), StringTable.cwao(14098));
                if (!string.IsNullOrWhiteSpace(story))
                {
                    // The flat story text becomes the first note, and notes built from the story's
                    // annotations follow it; the whole set is written at level 1 ahead of the
                    // person's ordinary notes.
                    NoteCollection storyNotes = new NoteCollection();
                    Note storyNote = new Note();
                    SetFlatNoteText(storyNote, story);
                    SetFlatNoteFormat(storyNote, GetResource(14098));
                    storyNotes.Add(storyNote);
                    storyNotes.AddRange(
                        StoryConverter.ReadStoryAnnotations(GetStory(person), GetResource(14098))
                            .Select(text => DelegateCache.DelegateHost.CreateStoryNote(text)));
                    this.WriteNoteCollection(1, storyNotes);
                }

                this.WriteNoteCollection(1, (NoteCollection)GetPersonNotes(person));
                this.WriteCitations(1, (CitationCollection)GetPersonCitations(person));
                this.WriteMultimediaLinks(1, person.Multimedia);
                this.WritePersonMedia(1, person);
                this.WriteFamilyCrest(1, person);

                // Each of the nine flags becomes one line whose value is the resource string 38596
                // when the flag is true and null when it is false.
                if (this.cjun)
                {
                    this.WriteWrappedBlock(1, (string)GetResource(57852), GetPersonFlag1(person) ? (string)GetResource(38596) : null, 255, false);
                    this.WriteWrappedBlock(1, (string)GetResource(57866), GetPersonFlag2(person) ? (string)GetResource(38596) : null, 255, false);
                    this.WriteWrappedBlock(1, StringTable.cwao(57880), person.Flag3 ? (string)GetResource(38596) : null, 255, false);
                    this.WriteWrappedBlock(1, (string)GetResource(57894), GetPersonFlag4(person) ? (string)GetResource(38596) : null, 255, false);
                    this.WriteWrappedBlock(1, (string)GetResource(57908), person.Flag5 ? (string)GetResource(38596) : null, 255, false);
                    this.WriteWrappedBlock(1, (string)GetResource(57922), GetPersonFlag6(person) ? (string)GetResource(38596) : null, 255, false);
                    this.WriteWrappedBlock(1, (string)GetResource(57936), GetPersonFlag7(person) ? (string)GetResource(38596) : null, 255, false);
                    this.WriteWrappedBlock(1, (string)GetResource(57950), GetPersonFlag8(person) ? (string)GetResource(38596) : null, 255, false);
                    this.WriteWrappedBlock(1, (string)GetResource(57964), GetPersonFlag9(person) ? (string)GetResource(38596) : null, 255, false);
                }

                // The change date is written last and closes the person record.
                this.WriteChangeDate(1, person.LastSaved, (NoteCollection)GetPersonLastSavedNotes(person));
            }
        }

        /// <summary>
        /// Writes one record per entry in familyIndex. Each record holds the spouse lines, then the
        /// child links, then a change date.
        /// </summary>
        private void WriteFamilies()
        {
            foreach (FamilyLink link in ((Dictionary<string, FamilyLink>)this.familyIndex).Values)
            {
                this.AppendLine(0, (string)GetFamilyLinkId(link), (string)GetResource(45916));
                this.WriteSpouseRecord(link);
                this.WriteChildLinks(link);

                // The change date and its notes depend on the relationship object, so a link
                // without one gets no change-date line.
                if (GetFamilyLinkRelationship(link) != null)
                {
                    this.WriteChangeDate(
                        1,
                        GetFamilyLinkLastSaved(link),
                        (NoteCollection)GetSpouseLinkLastSavedNotes(GetFamilyLinkRelationship(link)));
                }
            }
        }

        /// <summary>
        /// Writes one record per entry in mediaById. Its reference, format, type and title come
        /// first, then the optional cjun extras, then privacy, notes, citations, change date and
        /// custom ids.
        /// </summary>
        private void WriteMediaRecords()
        {
            foreach (ExportSection item in this.mediaById.Values)
            {
                this.AppendLine(0, (string)GetMultimediaFilePath(item), (string)GetResource(46198));
                // The width limit for the reference depends on useLongMultimediaLines, 259 when it is
                // set and 30 otherwise.
                this.WriteWrappedBlock(1, (string)GetResource(46670), item.Reference, this.useLongMultimediaLines ? 259 : 30, false);
                this.WriteWrappedBlock(2, (string)GetResource(46658), item.Format, 255, false);
                // The type line sits at level 3, under the level-2 format line.
                this.WriteWrappedBlock(3, StringTable.cwao(46938), (string)GetMultimediaRecordMultimediaType(item), 255, false);
                // The title goes through WriteWrappedRepeat rather than WriteWrappedBlock, unlike
                // the other value lines here.
                this.WriteWrappedRepeat(2, (string)GetResource(39646), (string)GetMultimediaRecordTitle(item), 255, false);

                if (this.cjun)
                {
                    this.WriteWrappedBlock(2, (string)GetResource(102118), (string)ConvertObject(GetMultimediaRecordDate(item)), 255, false);

                    // A null, zero or negative rating yields null. A positive rating is multiplied
                    // by 5 and formatted in the current culture, so 0.5 becomes "2.5" in
                    // invariant-style formatting.
                    string rating = item.Rating.GetValueOrDefault() > 0d ? (item.Rating * 5).ToString() : null;
                    this.WriteWrappedBlock(2, (string)GetResource(102104), rating, 255, false);

                    this.WriteWrappedBlock(2, (string)GetResource(102146), item.Place, 255, false);
                }

                this.WritePrivacy(1, item.Privacy);
                this.WriteNoteCollection(1, (NoteCollection)GetMultimediaRecordNotes(item));
                this.WriteCitations(1, (CitationCollection)GetMultimediaRecordCitations(item));
                this.WriteChangeDate(1, GetMultimediaRecordLastSaved(item), (NoteCollection)GetMultimediaRecordLastSavedNotes(item));
                // Custom ids are written last, at level 0, with the item's own Id passed in,
                // whereas person records pass null.
                this.WriteCustomIds(0, item.GetUniqueIds(), item.Id, true);
            }
        }

        #endregion
    }
}
