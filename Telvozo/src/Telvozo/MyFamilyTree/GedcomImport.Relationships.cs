/*
 * Turns imported family records into person relationships and then attaches packaged files to the
 * imported objects that refer to them. ImportSpouseRelationship copies one family's facts, notes,
 * privacy, media, authors and citations onto a new spouse relationship and adds re-keyed copies of
 * that family's entries in the shared aert dictionary. AddParentChildRelationship links parent and
 * child in both directions. LinkImportedMultimedia reads aeru and aert, which must already be
 * filled, to tag each file and then add the file's id to every object whose id matches a tag.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvozo.MyFamilyTree
{
    internal partial class GedcomImport
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void ImportSpouseRelationship(Person person, Person spouse, Fam family, object record, SpouseModifier modifier, string gedcomSpouseId)
        {
            // The id and reference are joined with no separator, so this lookup only matches keys
            // built the same way.
            string familyKey = person.Id + family.Reference;
            // Link notes are stored under the person's id joined with family.Reference; when nothing
            // is stored, the relationship gets no link notes.
            NoteCollection linkNotes = aerw.ContainsKey(familyKey) ? aerw[familyKey].Notes : new NoteCollection();

            // Age entries are re-pointed before the duplicate check below, so a family's facts are
            // updated even when the relationship already exists. A fact with no entry for
            // gedcomSpouseId gets a new one for this person.
            foreach (Fact fact in family.Facts.Where(item => item.Ages.Any()))
            {
                AgeAtEvent age = fact.Ages.FirstOrDefault(item => item.PersonId == gedcomSpouseId);
                if (age == null || age.PersonId != gedcomSpouseId)
                {
                    fact.Ages.Add(new AgeAtEvent() { PersonId = person.Id });
                }
                else
                {
                    age.PersonId = person.Id;
                }
            }

            // The early return keeps a spouse pair from being linked twice.
            SpouseRelationship relationship = person.GetSpouseRelationship(spouse);
            if (relationship != null)
            {
                return;
            }

            relationship = new SpouseRelationship(spouse, modifier);
            person.Relationships.Add(relationship);
            CollectionExtensions.Add(relationship.LDSFacts, family.Facts2);
            CollectionExtensions.Add(relationship.Facts, family.Facts);
            CollectionExtensions.Add(relationship.Notes.Notes, family.Notes.Notes);
            relationship.Privacy.IsPrivate = family.Privacy.IsPrivate;
            relationship.Privacy.IsReadOnly = family.Privacy.IsReadOnly;
            CollectionExtensions.Add(relationship.Multimedia, family.Multimedia);
            relationship.NumberOfChildren = family.NumberOfChildren;
            CollectionExtensions.Add(relationship.LinkNotes.Notes, linkNotes.Notes);

            // The loop iterates over a snapshot because it adds to aert, and changing a Dictionary
            // while enumerating it directly throws InvalidOperationException.
            foreach (KeyValuePair<String, String> tag in aert.ToList())
            {
                // Only the part of the key before the first '|' names the family. For example, a
                // key "F1|x" matches when family.Id is "F1".
                if (tag.Key.Split('|')[0] != family.Id)
                {
                    continue;
                }
                // The copy is keyed by the relationship id so that later lookups by the new
                // relationship find the same value. The ContainsKey check stops a second import
                // from throwing on a duplicate key.
                string key = relationship.Id + aevm(33910) + tag.Value;
                if (!aert.ContainsKey(key))
                {
                    aert.Add(key, tag.Value);
                }
            }

            relationship.Authors.AddRange(family.Authors);
            // Citations are copied only when the family has any.
            if (family.Citations.HasItems)
            {
                CollectionExtensions.Add(relationship.Citations.Citations, family.Citations.Citations);
            }
            relationship.LastSaved = family.LastSaved;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void AddParentChildRelationship(Person parent, Person child, ParentChildModifier modifier, ObjectBase record, ParentChildStatus status, NoteCollection linkNotes)
        {
            // A self-link is skipped so that a person never becomes their own parent or child.
            if (parent == child)
            {
                return;
            }
            // Each link is stored on both people. The child's side also carries the status and the
            // link notes.
            parent.Relationships.Add(new ChildRelationship(child, modifier) { LastSaved = record.LastSaved });
            ParentRelationship relationship = new ParentRelationship(parent, modifier) { LastSaved = record.LastSaved, Status = (FamilyChildStatus)status };
            CollectionExtensions.Add(relationship.LinkNotes.Notes, linkNotes.Notes);
            child.Relationships.Add(relationship);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void LinkImportedMultimedia(DataCollection data)
        {
            // Every id-bearing object that can list multimedia is gathered, including citations
            // and facts nested under people and relationships.
            var targets = new List<ObjectWithMultimediaItemBase>();
            var nameCitations = from person in data.PeopleCollection
                                from name in person.Names.Names
                                from citation in name.Citations.Citations
                                select citation;
            var factCitations = from person in data.PeopleCollection
                                from fact in person.Facts
                                from citation in fact.Citations.Citations
                                select citation;
            var personCitations = from person in data.PeopleCollection
                                  from citation in person.Citations.Citations
                                  select citation;
            var relationshipCitations = from person in data.PeopleCollection
                                        from relationship in person.SpouseRelationships
                                        from citation in relationship.Citations.Citations
                                        select citation;
            var facts = from person in data.PeopleCollection
                        from fact in person.Facts
                        select fact;
            var people = from person in data.PeopleCollection
                         select person;
            var sources = from source in data.SourceCollection
                          select source;
            var authors = from author in data.AuthorCollection
                          select author;
            var relationships = from person in data.PeopleCollection
                                from relationship in person.SpouseRelationships
                                select relationship;
            targets.AddRange(people);
            targets.AddRange(sources);
            targets.AddRange(authors);
            targets.AddRange(relationships);
            targets.AddRange(nameCitations);
            targets.AddRange(factCitations);
            targets.AddRange(relationshipCitations);
            targets.AddRange(personCitations);
            targets.AddRange(facts);

            // The first pass must finish before the matching pass, because it fills the tags that
            // pass reads. A file gets a tag from each aert entry whose value equals the file's
            // aeru entry. The tag is that entry's key up to the first '|'.
            foreach (var file in data.PackagedFileCollection)
            {
                if (aeru.ContainsKey(file.Id))
                {
                    var fileKey = aeru[file.Id];
                    foreach (var tag in aert)
                    {
                        if (tag.Value == fileKey)
                        {
                            file.Properties.Tags.Add(tag.Key.Split('|')[0]);
                        }
                    }
                }
            }

            // The matching pass compares each file with each target, so its cost grows with files
            // times targets. A target with several matching files gets every one of them.
            foreach (var file in data.PackagedFileCollection)
            {
                foreach (var target in targets)
                {
                    if (file.Properties.Tags.Contains(target.Id))
                    {
                        target.Multimedia.Add(file.Id);
                    }
                }
            }
        }
    }
}
