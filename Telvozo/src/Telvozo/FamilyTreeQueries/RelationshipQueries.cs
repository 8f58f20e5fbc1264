/*
 * Answers family-tree relationship questions for a Person: spouses, parents, children, siblings,
 * twins and groupings of parents with their partners. Most entry points take object and cast it to
 * Person, SpouseLink or ParentChildLink, so a value of another type throws InvalidCastException,
 * while a null input mostly yields an empty sequence. GetPersonsByRelation maps a RelationKind to
 * the private collectors (GetSpousePersons, GetParents, GetChildren, the sibling and twin
 * queries), which filter links with an optional predicate and then optionally sort. Sorting
 * prefers explicit order values, where -1 means none, and otherwise falls back to dates, with
 * undated entries placed last. The class holds no fields, and many results are lazy LINQ queries
 * that run only when enumerated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Telvozo.MyFamilyTree;
using DateConversion;
using dk;
using FamilyTree.Relations;
using RelationshipTagging;

namespace Telvozo.FamilyTreeQueries
{
    internal static class RelationshipQueries
    {
        /// <summary>
        /// Returns the person's spouse links, in stored order when orderByDate is false. Otherwise,
        /// if any link carries a spouse order (not -1), all links sort by that order; else they
        /// sort by the primary marriage date, undated links last. For orders -1, 2, 0 the result is
        /// -1, 0, 2, so links without an order come first once any link has one.
        /// </summary>
        internal static IEnumerable<SpouseLink> GetSpouseRelationships(object item, bool orderByDate = true)
        {
            Person person = (Person)item;
            if (person == null)
            {
                return Enumerable.Empty<SpouseLink>();
            }

            if (!orderByDate)
            {
                return person.SpouseLinks;
            }

            // One link with an order is enough to switch the whole list to order-based sorting
            // instead of date sorting.
            if (person.SpouseLinks.Any(rel => HasSpouseOrder(rel, person)))
            {
                return person.SpouseLinks.OrderBy(rel => GetSpouseOrder(rel, person));
            }

            return person.SpouseLinks.OrderBy(rel => GetMarriageFirstOccurrence(rel));
        }

        /// <summary>
        /// Returns the person's parent links, sorted by each parent's birth first date when
        /// orderByDate is true; a parent without a birth date gets double.MaxValue and sorts last.
        /// </summary>
        internal static IEnumerable<ParentChildLink> GetParentLinksOrdered(object item, bool orderByDate = true)
        {
            if (item == null)
            {
                return Enumerable.Empty<ParentChildLink>();
            }

            if (!orderByDate)
            {
                return ((Person)item).ParentLinks;
            }

            return ((Person)item).ParentLinks.OrderBy(rel => GetFirstOccurrence(rel.Parent));
        }

        /// <summary>
        /// Returns the person's child links, using the same birth-order-then-birth-date rule as
        /// GetChildren but yielding links rather than persons.
        /// </summary>
        internal static IEnumerable<ParentChildLink> GetParentChildLinksOrdered(object item, bool orderByDate = true)
        {
            if (item == null)
            {
                return Enumerable.Empty<ParentChildLink>();
            }

            if (!orderByDate)
            {
                return ((Person)item).ChildLinks;
            }

            if (((Person)item).ChildLinks.Any(rel => HasBirthOrder(rel.Child)))
            {
                return ((Person)item).ChildLinks.OrderBy(rel => GetBirthOrder(rel.Child));
            }

            return ((Person)item).ChildLinks.OrderBy(rel => GetFirstOccurrence(rel.Child));
        }

        /// <summary>
        /// Groups the person's parents that pass IsParentLinkBiologicalMatch into pairs or singles.
        /// A parent is paired with each other parent returned by GetPeopleByRelationKind1 for it; a
        /// parent with no such match forms a group on its own. Example with parents A and B, where
        /// B is in A's list and A is in B's: A gives {A, B} and marks B and A done; at B, A is
        /// already done, so no second group is made. A lone parent C gives {C}.
        /// </summary>
        internal static IEnumerable<List<Person>> GetSiblingGroups(object item)
        {

            if (item == null)
            {
                return Enumerable.Empty<List<Person>>();
            }

            var results = new List<List<Person>>();
            var doneList = new List<Person>();

            List<Person> parents = GetParents(item, IsParentLinkBiologicalMatch, false).ToList();
            foreach (Person parent in parents)
            {
                // Only persons who are also among this person's parents count, so partners outside
                // the parent list never form a group.
                List<Person> parentSpouses = RelationExtensions.GetPeopleByRelationKind1(parent).Where(x => parents.Contains(x)).ToList();
                if (parentSpouses.Any())
                {
                    foreach (Person parentSpouse in parentSpouses)
                    {
                        // doneList stops a partner from being paired a second time when the loop
                        // later reaches that partner as a parent.
                        if (!doneList.Contains(parentSpouse))
                        {
                            var grp = new List<Person>() { parent, parentSpouse };
                            results.Add(grp);
                            doneList.Add(parentSpouse);
                        }
                    }
                }
                else
                {
                    if (!doneList.Contains(parent))
                    {
                        var grp = new List<Person>() { parent };
                        results.Add(grp);
                    }
                }

                // Marking the parent done after both branches keeps a later partner from building
                // the mirror pair.
                doneList.Add(parent);
            }

            return results;
        }

        /// <summary>
        /// Builds a spouse link for each parent set, using the first parent's SpouseLinks, and
        /// drops sets that have no matching link, such as those paired with a placeholder.
        /// </summary>
        internal static IEnumerable<SpouseLink> GetSpouseLinksFromParentSets(object item)
        {
            return GetParentSetCollection(item).Select(x => FindSpouseLink(x.FirstParent, x.SecondParent)).Where(y=> y!=null);
        }

        /// <summary>
        /// Collects the parent sets for the person's parents, with no predicate and no ordering. A
        /// parent for whom GetPeopleByRelationKind1 returns nothing is paired with a placeholder
        /// Person. Every parent is also paired with each person that method returns for it.
        /// Contains keeps a set from being added twice, as far as ParentSet equality judges.
        /// </summary>
        internal static ParentSetCollection GetParentSetCollection(object item)
        {
            ParentSetCollection sets = new ParentSetCollection();
            List<Person> parents = GetParents(item, null, false).ToList();

            // single parent families
            Person emptyParent = new Person((string)GetQuestionMarkResource(), string.Empty);
            // A new placeholder is created on each call, with its name taken from the QuestionMark
            // resource and its Id from localized string 50730.
            SetObjectId(emptyParent, GetLocalizedString(50730));

            foreach (ParentSet ps in parents.Where(x => !RelationExtensions.GetPeopleByRelationKind1(x).Any()).Select(parent => new ParentSet(parent, emptyParent)))
            {
                if (!sets.Contains(ps))
                {
                    sets.Add(ps);
                }
            }

            foreach (ParentSet ps in parents.SelectMany(parent => RelationExtensions.GetPeopleByRelationKind1(parent).Select(spouse => new ParentSet(parent, spouse))))
            {
                if (!sets.Contains(ps))
                {
                    sets.Add(ps);
                }
            }

            return sets;
        }

        /// <summary>
        /// Lists each distinct (person, spouse) pair in stored link order, then always appends a
        /// (person, null) set at the end. That last set is added without the duplicate check, so it
        /// is present even when the person has no spouses.
        /// </summary>
        internal static IEnumerable<ParentSet> GetParentSets(object item)
        {
            Person person = (Person)item;
            if (person == null)
            {
                return Enumerable.Empty<ParentSet>();
            }


            List<ParentSet> doneList = new List<ParentSet>();
            foreach (ParentSet ps in GetSpousePersons(person, null, false).Select(spouse => new ParentSet(person, spouse)))
            {
                if (!doneList.Contains(ps))
                {
                    doneList.Add(ps);
                }
            }
            doneList.Add(new ParentSet(person, (Person)null));
            return doneList;
        }

        /// <summary>
        /// Finds the first of the person's child links in which the relative is the child. It
        /// returns null when either argument is null or no link matches.
        /// </summary>
        internal static ParentChildLink FindParentChildLink(object person, object relative)
        {
            Person other = (Person)relative;
            if (person == null || other == null) { return null; }
            return ((Person)person).ChildLinks.FirstOrDefault(rel => rel.IsChild(other));
        }

        /// <summary>
        /// Keeps the children of person whose links pass IsBiologicalParentMatch and whose own
        /// parent links passing IsParentLinkModifierMatch include the given parent. Both checks
        /// reduce to RelationshipHelper.bjbo on the link modifier.
        /// </summary>
        internal static IEnumerable<Person> GetChildrenOfParent(object person, object parent, bool orderByBirth)
        {
            Person parentPerson = (Person)parent;
            return GetChildren(person, IsBiologicalParentMatch, orderByBirth).Where(x => GetParents(x, IsParentLinkModifierMatch, false).Contains(parentPerson));
        }

        /// <summary>
        /// Unfiltered counterpart of GetChildrenOfParent: any child of person who lists the given
        /// parent through any parent link is kept.
        /// </summary>
        internal static IEnumerable<Person> GetChildrenOfOtherParent(object person, object parent, bool orderByBirth)
        {
            Person parentPerson = (Person)parent;
            return GetChildren(person, null, orderByBirth).Where(x => GetParents(x, null, false).Contains(parentPerson));
        }

        /// <summary>
        /// Returns the first of person's spouse links that involves spouse, or null when either
        /// argument is null or nothing matches.
        /// </summary>
        internal static SpouseLink FindSpouseLink(object person, object spouse)
        {
            Person other = (Person)spouse;
            if (person == null || other == null) { return null; }
            return ((Person)person).SpouseLinks.FirstOrDefault(rel => rel.InvolvesPerson(other));
        }

        /// <summary>
        /// Wraps each child, in stored link order, into its own ChildSet.
        /// </summary>
        internal static IEnumerable<ChildSet> GetChildSets(object person)
        {
            if (person == null) { return Enumerable.Empty<ChildSet>(); }
            return GetChildren(person, null, false).Select(child => new ChildSet { Child = child });
        }
        /// <summary>
        /// Produces one SpouseSet per parent link of the child, then appends a SpouseSet with no
        /// Spouse set, so the result is never empty for a non-null child.
        /// </summary>
        internal static IEnumerable<SpouseSet> GetSpouseSets(object child)
        {
            if (child == null) { return Enumerable.Empty<SpouseSet>(); }
            List<SpouseSet> sets = ((Person)child).ParentLinks.Select(rel => new SpouseSet { Spouse = rel.Parent }).ToList();
            sets.Add(new SpouseSet());
            return sets;
        }
        /// <summary>
        /// Like GetSpouseSets, but drops every parent that appears in GetPeopleByRelationKind1 for
        /// the given parent. A trailing empty SpouseSet is still appended.
        /// </summary>
        internal static IEnumerable<SpouseSet> GetSpouseSetsExcluding(object child, object parent)
        {
            if (child == null || parent == null) { return Enumerable.Empty<SpouseSet>(); }
            List<SpouseSet> sets = ((Person)child).ParentLinks.Select(x => x.Parent).Except(RelationExtensions.GetPeopleByRelationKind1(parent)).Select(pspouse => new SpouseSet { Spouse = pspouse }).ToList();
            sets.Add(new SpouseSet());
            return sets;
        }

        /// <summary>
        /// Maps a RelationKind to one collector call. The Unordered variants pass false to skip
        /// sorting; the others sort. A null person and any unlisted kind both give an empty
        /// sequence.
        /// </summary>
        internal static IEnumerable<Person> GetPersonsByRelation(object person, RelationKind relationKind)
        {
            if (person == null)
            {
                return Enumerable.Empty<Person>();
            }
            switch (relationKind)
            {
                case RelationKind.Twins:
                    return GetTwins(person);

                case RelationKind.HalfSiblings:
                    return GetHalfSiblings(person, null, true);

                case RelationKind.FullSiblings:
                    return GetFullSiblings(person, null, true);

                case RelationKind.FullSiblingsUnordered:
                    return GetFullSiblings(person, null, false);

                case RelationKind.Siblings:
                    return GetSiblings(person, null, true);

                case RelationKind.SiblingsUnordered:
                    return GetSiblings(person, null, false);

                case RelationKind.SpousesUnordered:
                    return GetSpousePersons(person, null, false);

                case RelationKind.Spouses:
                    return GetSpousePersons(person, null, true);

                case RelationKind.MarriedSpouses:
                    // Only spouse links that PersonVisibility.PrivacyFilter reports as visible are
                    // kept.
                    return GetSpousePersons(person, (p, rel) => PersonVisibility.PrivacyFilter.IsSpouseLinkVisible(rel), true);

                case RelationKind.CurrentSpouses:
                    // Current and former spouses split on
                    // SpouseRelationships2.HasRelationshipStatus, so each link falls into exactly
                    // one of the two kinds.
                    return GetSpousePersons(person, (p, rel) => SpouseRelationships2.HasRelationshipStatus(rel), true);

                case RelationKind.EngagedSpouses:
                    return GetSpousePersons(person, (p, rel) => rel.SpouseRelationshipStatus == SpouseRelationshipStatus.Engaged, true);

                case RelationKind.FormerSpouses:
                    return GetSpousePersons(person, (p, rel) => !SpouseRelationships2.HasRelationshipStatus(rel), true);

                case RelationKind.FormerSpousesUnordered:
                    return GetSpousePersons(person, (p, rel) => !SpouseRelationships2.HasRelationshipStatus(rel), false);

                case RelationKind.Children:
                    return GetChildren(person, null, true);

                case RelationKind.ChildrenUnordered:
                    return GetChildren(person, null, false);

                case RelationKind.BiologicalChildren:
                    return GetChildren(person, (p, rel) => RelationshipHelper.bjbo(rel.ParentChildModifier), true);

                case RelationKind.BiologicalChildrenUnordered:
                    return GetChildren(person, (p, rel) => RelationshipHelper.bjbo(rel.ParentChildModifier), false);

                case RelationKind.AdoptedChildren:
                    return GetChildren(person, (p, rel) => rel.ParentChildModifier == ParentChildModifier.Adopted, true);

                case RelationKind.Parents:
                    return GetParents(person, null, true);

                case RelationKind.ParentsUnordered:
                    return GetParents(person, null, false);

                case RelationKind.BiologicalParents:
                    return GetParents(person, (p, rel) => RelationshipHelper.bjbo(rel.ParentChildModifier), true);

                case RelationKind.BiologicalParentsUnordered:
                    return GetParents(person, (p, rel) => RelationshipHelper.bjbo(rel.ParentChildModifier), false);

                case RelationKind.AdoptedParents:
                    return GetParents(person, (p, rel) => rel.ParentChildModifier == ParentChildModifier.Adopted, true);

                case RelationKind.FosterParents:
                    return GetParents(person, (p, rel) => rel.ParentChildModifier == ParentChildModifier.Foster, true);

                case RelationKind.ParentsAndSpouses:
                    return GetParentsAndSpouses(person, null);

                case RelationKind.BiologicalParentsAndSpouses:
                    return GetParentsAndSpouses(person, (p, rel) => RelationshipHelper.bjbo(rel.ParentChildModifier));

                default:

                    return Enumerable.Empty<Person>();
            }
        }

        /// <summary>
        /// Materializes the query into a List, so lazy results are evaluated once, at this call.
        /// </summary>
        internal static List<Person> GetPersonListByRelation(object person, RelationKind relationKind)
        {
            return GetPersonsByRelation(person, relationKind).ToList();
        }

        /// <summary>
        /// Filters the spouse links with the predicate, called with the person and the link, then
        /// maps each link to the other person. The sort follows the same rule as
        /// GetSpouseRelationships. The filtered list is built eagerly, but the mapping and sorting
        /// are deferred.
        /// </summary>
        private static IEnumerable<Person> GetSpousePersons(object item, Func<Person, SpouseLink, bool> predicate = null, bool orderByDate = true)
        {
            Person person = (Person)item;
            if (person == null)
            {
                return Enumerable.Empty<Person>();
            }

            List<SpouseLink> links = predicate == null ? person.SpouseLinks : person.SpouseLinks.Where(rel => predicate(person, rel)).ToList();

            if (!orderByDate)
            {
                return links.Select(rel => (Person)rel.GetOtherPerson(person));
            }

            if (links.Any(rel => HasSpouseOrder(rel, person)))
            {
                return links.OrderBy(rel => GetSpouseOrder(rel, person)).Select(rel => (Person)rel.GetOtherPerson(person));
            }

            return links.OrderBy(rel => GetMarriageFirstOccurrence(rel)).Select(rel => (Person)rel.GetOtherPerson(person));
        }

        /// <summary>
        /// Returns the parents from the person's parent links, filtered by the predicate when one
        /// is given. When orderByBirth is true they sort by GetSexSortKey rather than by any date,
        /// so male parents come first and female parents after undetermined ones. The query is
        /// lazy.
        /// </summary>
        private static IEnumerable<Person> GetParents(object item, Func<Person, ParentChildLink, bool> predicate, bool orderByBirth = true)
        {
            Person person = (Person)item;
            if (person == null)
            {
                return Enumerable.Empty<Person>();
            }

            IEnumerable<Person> parents = predicate == null ? person.ParentLinks.Select(x => x.Parent) : person.ParentLinks.Where(rel => predicate(person, rel)).Select(x => x.Parent);

            if (!orderByBirth)
            {
                return parents;
            }

            return parents.OrderBy(x => GetSexSortKey(x));
        }

        /// <summary>
        /// Builds the child list eagerly, then sorts it by BirthOrder if any child has one (not
        /// -1). Otherwise it sorts by birth first date, with undated children last. Example: birth
        /// orders 3, -1, 1 sort to -1, 1, 3.
        /// </summary>
        private static IEnumerable<Person> GetChildren(object item, Func<Person, ParentChildLink, bool> predicate, bool orderByBirth = true)
        {
            Person person = (Person)item;
            if (person == null)
            {
                return Enumerable.Empty<Person>();
            }

            List<Person> children = predicate == null ? person.ChildLinks.Select(x => x.Child).ToList() : person.ChildLinks.Where(rel => predicate(person, rel)).Select(x => x.Child).ToList();

            if (!orderByBirth)
            {
                return children;
            }

            if (children.Any(x => HasBirthOrder(x)))
            {
                return children.OrderBy(x => GetBirthOrder(x));
            }
            return children.OrderBy(x => GetFirstOccurrence(x));
        }

        /// <summary>
        /// Finds siblings as every child of every parent other than the person, matched by Id
        /// rather than by reference. Distinct removes a child reached through both parents, as far
        /// as Person equality judges. The predicate, when given, filters the candidate siblings.
        /// The sort follows the GetChildren rule.
        /// </summary>
        private static IEnumerable<Person> GetSiblings(object item, Func<Person, bool> predicate, bool orderByBirth = true)
        {
            Person person = (Person)item;
            if (person == null)
            {
                return Enumerable.Empty<Person>();
            }

            List<Person> list = GetParents(person, null, false)
                .SelectMany(parent => GetChildren(parent, null, false), (parent, child) => new
                {
                    parent,
                    child
                })
                .Where(x => x.child.Id != person.Id && (predicate == null || predicate(x.child)))
                .Select(x => x.child)
                .Distinct()
                .ToList();

            if (!orderByBirth)
            {
                return list;
            }

            if (list.Any(x => HasBirthOrder(x)))
            {
                return list.OrderBy(x => GetBirthOrder(x));
            }

            return list.OrderBy(x => GetFirstOccurrence(x));
        }

        /// <summary>
        /// For each two-parent group, keeps the children found in both parents'
        /// GetPeopleByRelationKind16 lists. For a one-parent group, keeps children whose
        /// GetPeopleByRelationKind10 result is exactly that single parent. The person is excluded
        /// by Id, then the results are filtered, de-duplicated and sorted as in GetSiblings.
        /// </summary>
        private static IEnumerable<Person> GetFullSiblings(object item, Func<Person, bool> predicate, bool orderByBirth = true)
        {
            Person person = (Person)item;
            List<Person> siblings = new List<Person>();
            foreach (List<Person> parents in GetSiblingGroups(person))
            {
                if (parents.Count == 2)
                {
                    IEnumerable<Person> p1Children = RelationExtensions.GetPeopleByRelationKind16(parents[0]);
                    IEnumerable<Person> p2Children = RelationExtensions.GetPeopleByRelationKind16(parents[1]);
                    siblings.AddRange(p1Children.Where(x => p2Children.Contains(x) && x.Id != person.Id));
                }
                if (parents.Count == 1)
                {
                    var p = parents[0];
                    var spChildren = RelationExtensions.GetPeopleByRelationKind16(p);
                    siblings.AddRange(spChildren.Where(x => RelationExtensions.GetPeopleByRelationKind10(x).Count() == 1
                        && RelationExtensions.GetPeopleByRelationKind10(x).Contains(p)
                        && x.Id != person.Id));
                }
            }
            var list = siblings.Where(x => predicate == null || predicate(x)).Distinct().ToList();

            if (!orderByBirth)
            {
                return list;
            }

            if (list.Any(x => HasBirthOrder(x)))
            {
                return list.OrderBy(x => GetBirthOrder(x));
            }

            return list.OrderBy(x => GetFirstOccurrence(x));
        }

        /// <summary>
        /// For a two-parent group, keeps the entries found in only one parent's list. Example:
        /// lists [X, Y] and [Y, Z] share Y, so X and Z are added. For a one-parent group, keeps
        /// children whose GetPeopleByRelationKind10 result is not exactly that parent, excluding
        /// the person by Id.
        /// </summary>
        private static IEnumerable<Person> GetHalfSiblings(object item, Func<Person, bool> predicate, bool orderByBirth = true)
        {
            Person person = (Person)item;
            List<Person> siblings = new List<Person>();
            foreach (List<Person> parents in GetSiblingGroups(person))
            {
                if (parents.Count == 2)
                {
                    var p1Children = RelationExtensions.GetPeopleByRelationKind16(parents[0]).ToList();
                    var p2Children = RelationExtensions.GetPeopleByRelationKind16(parents[1]).ToList();
                    var shared = p1Children.Where(y => p2Children.Contains(y)).ToList();
                    var p1Def = p1Children.Except(shared);
                    var p2Def = p2Children.Except(shared);

                    siblings.AddRange(p1Def.Concat(p2Def));
                }
                if (parents.Count == 1)
                {
                    var p = parents[0];
                    var spChildren = RelationExtensions.GetPeopleByRelationKind16(p);
                    siblings.AddRange(spChildren.Where(x => (RelationExtensions.GetPeopleByRelationKind10(x).Count() != 1
                        || !RelationExtensions.GetPeopleByRelationKind10(x).Contains(p))
                        && x.Id != person.Id));
                }
            }
            var list = siblings.Where(x => predicate == null || predicate(x)).Distinct().ToList();

            if (!orderByBirth)
            {
                return list;
            }

            if (list.Any(x => HasBirthOrder(x)))
            {
                return list.OrderBy(x => GetBirthOrder(x));
            }

            return list.OrderBy(x => GetFirstOccurrence(x));
        }

        /// <summary>
        /// Returns no one unless the person's birth date passes DateHelper.IsValidDate. It then
        /// takes the person's female parents that pass IsFemaleParentOfChild, and their children
        /// that pass IsParentLinkModifierMatchAlt. Of those, it keeps each other child whose valid
        /// birth first date is within 32 of the person's, inclusive.
        /// </summary>
        private static IEnumerable<Person> GetTwins(object person)
        {
            Person p = (Person)person;
            if (!DateHelper.IsValidDate(p.BirthDate?.DisplayDate))
            {
                return Enumerable.Empty<Person>();
            }
            return GetParents(p, IsFemaleParentOfChild, false)
                .SelectMany(mother => GetChildren(mother, IsParentLinkModifierMatchAlt, false), (mother, child) => new
                {
                    mother,
                    child
                }
                    )
                .Select(x =>
                    new
                    {
                        pair = x,
                        bday = x.child.BirthDate?.DisplayDate
                    })
                .Where(x =>
                    x.pair.child.Id != p.Id
                    && DateHelper.IsValidDate(x.bday)
                    && p.BirthDate?.DisplayDate?.FirstDate >= x.bday.FirstDate - 32
                    && p.BirthDate?.DisplayDate?.FirstDate <= x.bday.FirstDate + 32)
                .Select(x => x.pair.child);
        }

        /// <summary>
        /// Adds the filtered, sex-ordered parents and, for each parent, the persons returned by
        /// GetPeopleByRelationKind1 that are also in that parent list. The HashSet collapses
        /// duplicates, so mutual partners appear once.
        /// </summary>
        private static IEnumerable<Person> GetParentsAndSpouses(object person, Func<Person, ParentChildLink, bool> predicate)
        {
            HashSet<Person> result = new HashSet<Person>();
            List<Person> parents = GetParents(person, predicate, true).ToList();
            foreach (Person par in parents)
            {
                result.Add(par);
                foreach (Person spouse in RelationExtensions.GetPeopleByRelationKind1(par).Where(x => parents.Contains(x)))
                {
                    result.Add(spouse);
                }
            }
            return result;
        }

        #region sorting
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static double GetFirstOccurrence(object person)
        {
            CustomDate cd = ((Person)person).BirthDate;
            if (cd == null)
            {
                return double.MaxValue;
            }

            return (double)(cd.DisplayDate.FirstDate ?? double.MaxValue);
        }


        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static int GetBirthOrder(object person)
        {
            return ((Person)person).BirthOrder;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static bool HasBirthOrder(object p)
        {
            return GetBirthOrder(p) != -1;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static double GetMarriageFirstOccurrence(object item)
        {
            var fact = (Fact)GetPrimaryMarriage(item);
            if (fact == null)
            {
                return double.MaxValue;
            }

            return (double)(fact.FactDate?.DisplayDate.FirstDate ?? double.MaxValue);

        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static int GetSpouseOrder(object spouse, object person)
        {
            return ComparePersonOrder(spouse, person);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static bool HasSpouseOrder(object spouse, object person)
        {
            return GetSpouseOrder(spouse, person) != -1;
        }

        /// <summary>
        /// Both parameters are typed object, so these matchers convert to the Func&lt;Person,
        /// ParentChildLink, bool&gt; predicates used above. The person argument is ignored; the
        /// result depends only on bjbo applied to the link's modifier.
        /// </summary>
        internal static bool IsParentLinkBiologicalMatch(object person, object item)
        {
            ParentChildModifier modifier = GetParentChildModifier(item);
            return IsBiologicalModifier(modifier);
        }

        internal static bool IsBiologicalParentMatch(object person, object item)
        {
            ParentChildModifier modifier = GetParentChildModifier(item);
            return RelationshipHelper.bjbo(modifier);
        }

        /// <summary>
        /// Same test as IsParentLinkBiologicalMatch, reading the modifier directly from the cast
        /// link.
        /// </summary>
        internal static bool IsParentLinkModifierMatch(object person, object item)
        {
            return IsBiologicalModifier(((ParentChildLink)item).ParentChildModifier);
        }

        /// <summary>
        /// Maps sex to a sort rank: Male 0; NotYetKnown, Other and Unknown 1; Female 2; any other
        /// value 3. Parents sorted by it come out as male, undetermined, then female.
        /// </summary>
        internal static int GetSexSortKey(object i)
        {
            Person person = (Person)i;
            Sex sex = GetSex(GetBiology(person));
            switch (sex)
            {
                case Sex.Male:
                    return 0;

                case Sex.NotYetKnown:
                    return 1;

                case Sex.Female:
                    return 2;

                case Sex.Other:
                    return 1;

                case Sex.Unknown:
                    return 1;

                default:
                    return 3;
            }
        }

        /// <summary>
        /// True only when the link modifier passes bjbo and the link's parent has Sex.Female.
        /// Non-biological links are rejected before the parent is read.
        /// </summary>
        internal static bool IsFemaleParentOfChild(object person, object item)
        {
            ParentChildModifier modifier = GetParentChildModifier(item);
            if (RelationshipHelper.bjbo(modifier))
            {
                Person p = (Person)GetParentOfLinkObject(item);
                return GetSex(p.Biology) == Sex.Female;
            }
            return false;
        }

        /// <summary>
        /// Same test as IsParentLinkBiologicalMatch; GetTwins uses it to choose which children of
        /// each mother to compare.
        /// </summary>
        internal static bool IsParentLinkModifierMatchAlt(object person, object item)
        {
            ParentChildModifier modifier = GetParentChildModifier(item);
            return IsBiologicalModifier(modifier);
        }
        #endregion

        #region references
        /// <summary>
        /// Thin accessors that cast their object argument to the expected type. A wrong type throws
        /// InvalidCastException, and a null argument fails at the member access.
        /// </summary>
        internal static object GetQuestionMarkResource()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.QuestionMark;
        }

        internal static object GetLocalizedString(int id)
        {
            return Localization3.StringTable.cwao(id);
        }

        internal static void SetObjectId(object person, object value)
        {
            ((ObjectBase)person).Id = (string)value;
        }

        internal static object GetPrimaryMarriage(object s)
        {
            return ((SpouseLink)s).PrimaryMarriage;
        }

        internal static int ComparePersonOrder(object l, object p)
        {
            return ((SpouseLink)l).GetOrder((Person)p);
        }

        internal static ParentChildModifier GetParentChildModifier(object r)
        {
            return ((ParentChildLink)r).ParentChildModifier;
        }

        internal static bool IsBiologicalModifier(ParentChildModifier m)
        {
            return RelationshipHelper.bjbo(m);
        }

        internal static object GetBiology(object p)
        {
            return ((Person)p).Biology;
        }

        internal static Sex GetSex(object b)
        {
            return ((Biology)b).Sex;
        }

        internal static object GetParentOfLinkObject(object item)
        {
            return ((ParentChildLink)item).Parent;
        }
        #endregion
    }
}
