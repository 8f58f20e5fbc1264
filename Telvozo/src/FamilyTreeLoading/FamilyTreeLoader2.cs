/*
 * Rebuilds the in-memory links of a loaded family tree once its people and relationship records
 * exist. LoadFamilyTree runs the stages in a fixed order. RebuildRelationships attaches each
 * relationship record to its two people and sorts it into per-person spouse, parent and child
 * lists. LinkFamilies then reconciles each person's family entries against those lists, and
 * BuildAssociations groups connected people into numbered trees, largest first. Finally every
 * person's state is reset in parallel batches; each later stage reads lists filled by the earlier
 * ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Telvozo.FamilyTreeQueries;
using Telvozo.MyFamilyTree;
using CollectionUtilities;
using Core.Linq;
using FamilyTree.Persistence;
using DistanceCalculators;
using ro;
using Localization3;
using CollectionExtensions = CollectionUtilities.CollectionExtensions;

namespace FamilyTreeLoading
{
    internal class FamilyTreeLoader2
    {
        /// <summary>
        /// Passing null uses the shared FamilyTreeContext family. RebuildRelationships must come
        /// first, because LinkFamilies reads SpouseLinks and the parent lists, and the tree
        /// numbering walks RelationshipLinks.
        /// </summary>
        internal static void LoadFamilyTree(DataCollection family = null)
        {
            if (family == null)
            {
                family = FamilyTreeContext.Instance.Family;
            }

            RebuildRelationships(family);
            LinkFamilies(family);
            BuildAssociations(family);
            ProcessPeopleInParallel(family);
        }

        /// <summary>
        /// The argument is cast to DataCollection, so anything else throws InvalidCastException.
        /// The batch count comes from AppOptions.GetPartitionCount and the parallel settings from
        /// AppOptions.Options.
        /// </summary>
        internal static void ProcessPeopleInParallel(object family)
        {
            // People are split into batches and each batch runs on its own worker, so ResetState must
            // not depend on the order people are processed in.
            Parallel.ForEach(SequenceExtensions.Partition(((DataCollection)family).PeopleCollection, AppOptions.GetPartitionCount()), AppOptions.Options, (IEnumerable<Person> job) =>
            {
                foreach (Person subject in job)
                {
                    subject.ResetState();
                }
            });
        }

        /// <summary>
        /// Relinks one person without touching the rest of the tree. Unlike RebuildRelationships,
        /// it neither sets Person1 and Person2 on the records, nor updates the other person's
        /// lists, nor drops records with missing people.
        /// </summary>
        internal static void LinkPersonRelationships(object person, DataCollection family = null)
        {
            Person subject = (Person)person;
            if (family == null)
            {
                family = FamilyTreeContext.Instance.Family;
            }

            // RelationshipLinks must be refilled first, because the spouse, child and parent
            // enumerations below are lazy filters over that same list.
            CollectionExtensions.ReplaceAll(subject.RelationshipLinks, EnumerateRelationships(family, subject));
            CollectionExtensions.ReplaceAll(subject.SpouseLinks, EnumerateSpouseLinks(subject));
            CollectionExtensions.ReplaceAll(subject.ChildLinks, EnumerateChildLinks(subject));
            CollectionExtensions.ReplaceAll(subject.ParentLinks, EnumerateParentLinks(subject));
            // The person's parent-child links are its child links and its parent links, as
            // RebuildRelationships lists them.
            CollectionExtensions.ReplaceAll(subject.ParentChildRelationships, subject.ChildLinks);
            CollectionExtensions.AddRange(subject.ParentChildRelationships, subject.ParentLinks);
            // This runs last because it reads the SpouseLinks and parent links just rebuilt.
            LinkPersonFamilyLinks(subject);
        }

        /// <summary>
        /// Clearing all five lists on every person first keeps a repeated run from adding each
        /// record twice.
        /// </summary>
        internal static void RebuildRelationships(DataCollection family = null)
        {
            if (family == null)
            {
                family = FamilyTreeContext.Instance.Family;
            }

            // Orphaned records are gathered here and removed only after the loop, not while the
            // loop is still iterating RelationshipCollection.
            ObservableCollectionBase<RelationshipLink> orphanedLinks = new ObservableCollectionBase<RelationshipLink>();

            foreach (Person subject in family.PeopleCollection)
            {
                subject.RelationshipLinks.Clear();
                subject.SpouseLinks.Clear();
                subject.ChildLinks.Clear();
                subject.ParentLinks.Clear();
                subject.ParentChildRelationships.Clear();
            }

            foreach (RelationshipLink relation in family.RelationshipCollection)
            {
                Person person1 = family.PeopleCollection.Find(relation.Person1Id, null);
                Person person2 = family.PeopleCollection.Find(relation.Person2Id, null);
                // A record whose Person1Id or Person2Id has no match is removed from the
                // collection, not just skipped.
                if (person1 == null || person2 == null)
                {
                    orphanedLinks.Add(relation);
                    continue;
                }

                relation.Person1 = person1;
                relation.Person2 = person2;
                person1.RelationshipLinks.Add(relation);
                person2.RelationshipLinks.Add(relation);

                // A spouse record goes only into SpouseLinks; the continue skips the parent-child
                // handling. A record of any other type gets only its RelationshipLinks entries.
                SpouseLink spouseLink = relation as SpouseLink;
                if (spouseLink != null)
                {
                    person1.SpouseLinks.Add(spouseLink);
                    person2.SpouseLinks.Add(spouseLink);
                    continue;
                }

                ParentChildLink parentChildLink = relation as ParentChildLink;
                if (parentChildLink == null)
                {
                    continue;
                }

                person1.ParentChildRelationships.Add(parentChildLink);
                person2.ParentChildRelationships.Add(parentChildLink);
                // For example, with Person1 as child A and Person2 as parent B, IsChild(A) is
                // true, so A.ParentLinks and B.ChildLinks receive the record; otherwise the roles
                // swap.
                if (parentChildLink.IsChild(person1))
                {
                    person1.ParentLinks.Add(parentChildLink);
                    person2.ChildLinks.Add(parentChildLink);
                }
                else
                {
                    person1.ChildLinks.Add(parentChildLink);
                    person2.ParentLinks.Add(parentChildLink);
                }
            }

            CollectionExtensions.RemoveRange(family.RelationshipCollection, orphanedLinks);
        }

        /// <summary>
        /// A null argument falls back to the context family; any other non-DataCollection argument
        /// fails the cast below.
        /// </summary>
        internal static void LinkFamilies(object family)
        {
            if (family == null)
            {
                family = FamilyTreeContext.Instance.Family;
            }

            foreach (Person person in ((DataCollection)family).PeopleCollection)
            {
                LinkPersonFamilyLinks(person);
            }
        }

        /// <summary>
        /// Entries are matched to spouse records by comparing FamilyId with the spouse link's Id.
        /// Stale family-spouse and family-child entries are removed and surviving ones rebound; any
        /// spouse link still without an entry gets a new one. Facts lose family ids that do not
        /// name a parent family.
        /// </summary>
        internal static void LinkPersonFamilyLinks(object person)
        {
            Person subject = (Person)person;
            List<SpouseLink> spouseLinks = subject.SpouseLinks;

            // Iterating a ToList copy allows entries to be removed from FamilySpouseLinks inside
            // the loop.
            foreach (FamilySpouseLink link in subject.FamilySpouseLinks.ToList())
            {
                SpouseLink familySpouseLink = spouseLinks.FirstOrDefault(r => r.Id == link.FamilyId);
                if (familySpouseLink == null)
                {
                    subject.FamilySpouseLinks.Remove(link);
                    continue;
                }
                link.Spouse = subject;
                link.Family = familySpouseLink;
            }

            // After this loop every spouse link has an entry, and after the loop above every entry
            // matches a spouse link.
            foreach (SpouseLink spouseLink in spouseLinks)
            {
                if (subject.FamilySpouseLinks.All(f => f.FamilyId != spouseLink.Id))
                {
                    subject.FamilySpouseLinks.Add(new FamilySpouseLink(subject, spouseLink));
                }
            }

            // Parent families are materialized once because they are searched for every
            // family-child entry and every fact.
            List<SpouseLink> parentFamilies = RelationshipQueries.GetSpouseLinksFromParentSets(subject).ToList();

            foreach (FamilyChildLink fcLink in subject.FamilyChildLinks.ToList())
            {
                SpouseLink spouseLink = parentFamilies.FirstOrDefault(r => r.Id == fcLink.FamilyId);
                if (spouseLink == null)
                {
                    subject.FamilyChildLinks.Remove(fcLink);
                    continue;
                }
                fcLink.Child = subject;
                fcLink.Family = spouseLink;
            }

            foreach (SpouseLink spouseLink in parentFamilies)
            {
                if (subject.FamilyChildLinks.All(f => f.FamilyId != spouseLink.Id))
                {
                    subject.FamilyChildLinks.Add(new FamilyChildLink(subject, spouseLink));
                }
            }

            foreach (Fact fact in subject.Facts)
            {
                // A fact failing MayNameChildFamily loses its family reference outright; one passing keeps it
                // only if it names one of the parent families.
                if (!FactValidator.MayNameChildFamily(fact))
                {
                    fact.FamilyId = null;
                    continue;
                }
                if (parentFamilies.All(r => r.Id != fact.FamilyId))
                {
                    fact.FamilyId = null;
                }
            }
        }

        /// <summary>
        /// A Tree value of -1 means not yet numbered. Associates is filled here only to connect
        /// associated people during numbering and is cleared again afterwards.
        /// </summary>
        internal static void BuildAssociations(DataCollection family = null)
        {
            if (family == null)
            {
                family = FamilyTreeContext.Instance.Family;
            }

            foreach (Person person in family.PeopleCollection)
            {
                person.Tree = -1;
                person.Associates.Clear();
            }

            foreach (Person person in family.PeopleCollection)
            {
                // Each association is recorded in both directions. A pair can be added more than
                // once; the traversal skips people who are already numbered.
                foreach (Association association in person.AllIndividualFacts.SelectMany(fact => fact.Associations))
                {
                    Person associate = family.PeopleCollection.Find(association.PersonId, null);
                    if (associate != null)
                    {
                        associate.Associates.Add(person);
                        person.Associates.Add(associate);
                    }
                }

                foreach (Association association in person.Associations)
                {
                    Person associate = family.PeopleCollection.Find(association.PersonId, null);
                    if (associate != null)
                    {
                        associate.Associates.Add(person);
                        person.Associates.Add(associate);
                    }
                }
            }

            // An association on a spouse record connects the associate to both spouses, using the
            // Person1 and Person2 set by RebuildRelationships.
            foreach (SpouseLink spouseLink in family.RelationshipCollection.OfType<SpouseLink>())
            {
                foreach (Association association in spouseLink.Associations)
                {
                    Person associate = family.PeopleCollection.Find(association.PersonId, null);
                    if (associate != null)
                    {
                        associate.Associates.Add(spouseLink.Person1);
                        spouseLink.Person1.Associates.Add(associate);
                        associate.Associates.Add(spouseLink.Person2);
                        spouseLink.Person2.Associates.Add(associate);
                    }
                }
            }

            // Each person still at -1 starts a new group, and AssignTreeIndexes numbers everyone
            // reachable from them. For example, with A linked to B and C alone, A and B get 1 and
            // C gets 2.
            int treeIndex = 1;
            foreach (Person person in family.PeopleCollection)
            {
                if (person.Tree == -1)
                {
                    AssignTreeIndexes(person, treeIndex);
                    treeIndex++;
                }
            }

            foreach (Person person in family.PeopleCollection)
            {
                person.Associates.Clear();
            }

            IEnumerable<IGrouping<int, Person>> groupedPeople = family.PeopleCollection.GroupBy(p => p.Tree);
            // Groups are renumbered by size, largest first. For example, group 1 with 2 people and
            // group 2 with 5 people become 2 and 1. OrderByDescending is stable, so equal-sized
            // groups keep the order in which their first member appears.
            List<IGrouping<int, Person>> groupings = groupedPeople.OrderByDescending(g => g.Count()).ToList();

            int count = 1;
            foreach (var grouping in groupings)
            {
                foreach (Person person in grouping.ToList())
                {
                    person.Tree = count;
                }

                count++;
            }
        }

        /// <summary>
        /// The argument must be a DataCollection; each person gets the same set of notifications.
        /// </summary>
        internal static void NotifyPeopleChanged(object family)
        {
            foreach (Person person in ((DataCollection)family).PeopleCollection)
            {
                RaisePersonChanges(person);
            }
        }

        /// <summary>
        /// Raises OnPropertyChanged for a fixed list of property names read from StringTable, so
        /// bound views refresh after relinking.
        /// </summary>
        internal static void RaisePersonChanges(object person)
        {
            PropertyChangedBase subject = (PropertyChangedBase)person;
            subject.OnPropertyChanged(StringTable.cwao(48524));
            subject.OnPropertyChanged(StringTable.cwao(48550));
            subject.OnPropertyChanged(StringTable.cwao(48574));
            subject.OnPropertyChanged(StringTable.cwao(48612));
            subject.OnPropertyChanged(StringTable.cwao(48638));
            subject.OnPropertyChanged(StringTable.cwao(48678));
            subject.OnPropertyChanged(StringTable.cwao(48702));
            subject.OnPropertyChanged(StringTable.cwao(48742));
            subject.OnPropertyChanged(StringTable.cwao(48794));
            subject.OnPropertyChanged(StringTable.cwao(48844));
            subject.OnPropertyChanged(StringTable.cwao(48896));
            subject.OnPropertyChanged(StringTable.cwao(48946));
            subject.OnPropertyChanged(StringTable.cwao(49012));
            subject.OnPropertyChanged(StringTable.cwao(49080));
            subject.OnPropertyChanged(StringTable.cwao(49098));
            subject.OnPropertyChanged(StringTable.cwao(49120));
            subject.OnPropertyChanged(StringTable.cwao(49142));
            subject.OnPropertyChanged(StringTable.cwao(49168));
            subject.OnPropertyChanged(StringTable.cwao(49190));
            subject.OnPropertyChanged(StringTable.cwao(49216));
            subject.OnPropertyChanged(StringTable.cwao(49226));
            subject.OnPropertyChanged(StringTable.cwao(49246));
        }

        /// <summary>
        /// As an iterator, it runs the casts and the scan over the whole relationship collection
        /// only when enumeration starts.
        /// </summary>
        internal static IEnumerable<RelationshipLink> EnumerateRelationships(object family, object person)
        {
            DataCollection source = (DataCollection)family;
            Person subject = (Person)person;
            foreach (RelationshipLink relationship in source.RelationshipCollection)
            {
                if (relationship.InvolvesPerson(subject))
                {
                    yield return relationship;
                }
            }
        }

        /// <summary>
        /// The InvolvesPerson test is applied again to the spouse records already in the person's
        /// own list.
        /// </summary>
        internal static IEnumerable<SpouseLink> EnumerateSpouseLinks(object person)
        {
            Person subject = (Person)person;
            return subject.RelationshipLinks.OfType<SpouseLink>().Where(rel => rel.InvolvesPerson(subject));
        }

        /// <summary>
        /// Returns records where the person is the parent. Because it filters RelationshipLinks
        /// lazily, that list must be current when the result is enumerated.
        /// </summary>
        internal static IEnumerable<ParentChildLink> EnumerateChildLinks(object person)
        {
            Person subject = (Person)person;
            return subject.RelationshipLinks.OfType<ParentChildLink>().Where(rel => rel.IsParent(subject));
        }

        /// <summary>
        /// Returns records where the person is the child, the mirror of EnumerateChildLinks.
        /// </summary>
        internal static IEnumerable<ParentChildLink> EnumerateParentLinks(object person)
        {
            Person subject = (Person)person;
            return subject.RelationshipLinks.OfType<ParentChildLink>().Where(rel => rel.IsChild(subject));
        }

        /// <summary>
        /// Iterative depth-first walk with an explicit stack, following relationship links and
        /// associates. A person can be pushed more than once; the check after popping skips anyone
        /// already numbered, and null partners are never pushed.
        /// </summary>
        internal static void AssignTreeIndexes(object person, int idx)
        {
            Stack<Person> stack = new Stack<Person>();
            stack.Push((Person)person);

            while (stack.Any())
            {
                Person subject = stack.Pop();
                if (subject.Tree != -1)
                    continue;

                subject.Tree = idx;

                foreach (RelationshipLink relationship in subject.RelationshipLinks)
                {
                    Person related = relationship.GetOtherPerson(subject);
                    if (related != null && related.Tree == -1)
                        stack.Push(related);
                }

                foreach (Person associate in subject.Associates)
                {
                    if (associate != null && associate.Tree == -1)
                        stack.Push(associate);
                }
            }
        }
    }
}
