/*
 * Extension methods that let any object be asked for related people by relation kind, for example
 * parents, spouses, children, siblings or twins. Each method passes its receiver unchanged to
 * RelationshipQueries.GetPersonsByRelation along with one fixed RelationKind and returns that
 * sequence as is. Ordering, laziness, null handling and the meaning of each kind therefore come
 * from the query, not from this class. No state is shared, so the methods can be called in any
 * order.
 */
using System.Collections.Generic;
using Telvozo.FamilyTreeQueries;
using Telvozo.MyFamilyTree;
using dk;

namespace FamilyTree.Relations
{
    /// <summary>
    /// The receiver type is object, so these members appear on every expression in code that
    /// imports this namespace. Only the query decides what it does with a receiver that is not a
    /// person.
    /// </summary>
    internal static class RelationExtensions
    {
        /// <summary>
        /// This parents group has ordered, unordered, biological and adopted variants. Each method
        /// here is a one-line pass-through with no filtering or copying of its own.
        /// </summary>
        public static IEnumerable<Person> GetPeopleByRelationKind7 (this object person) => RelationshipQueries.GetPersonsByRelation (person, RelationKind.Parents);
        public static IEnumerable<Person> GetPeopleByRelationKind8 (this object person) => RelationshipQueries.GetPersonsByRelation (person, RelationKind.ParentsUnordered);
        public static IEnumerable<Person> GetPeopleByRelationKind9 (this object person) => RelationshipQueries.GetPersonsByRelation (person, RelationKind.BiologicalParents);
        public static IEnumerable<Person> GetPeopleByRelationKind10 (this object person) => RelationshipQueries.GetPersonsByRelation (person, RelationKind.BiologicalParentsUnordered);
        public static IEnumerable<Person> GetPeopleByRelationKind11 (this object person) => RelationshipQueries.GetPersonsByRelation (person, RelationKind.AdoptedParents);
        /// <summary>
        /// Spouses and SpousesUnordered differ only in order: the unordered kind keeps link
        /// order.
        /// </summary>
        public static IEnumerable<Person> GetPeopleByRelationKind0 (this object person) => RelationshipQueries.GetPersonsByRelation (person, RelationKind.Spouses);
        /// <summary>
        /// The numeric suffixes do not follow the order of the declarations. Kind0 and Kind1 are
        /// the spouse kinds, while Kind6 comes before Kind5. Read each suffix's kind from its body,
        /// not from its number.
        /// </summary>
        public static IEnumerable<Person> GetPeopleByRelationKind1 (this object person) => RelationshipQueries.GetPersonsByRelation (person, RelationKind.SpousesUnordered);
        /// <summary>
        /// FormerSpousesUnordered, FormerSpouses and MarriedSpouses are separate kinds; whether one
        /// result includes another is decided by the query.
        /// </summary>
        public static IEnumerable<Person> GetPeopleByRelationKind6 (this object person) => RelationshipQueries.GetPersonsByRelation (person, RelationKind.FormerSpousesUnordered);
        public static IEnumerable<Person> GetPeopleByRelationKind5 (this object person) => RelationshipQueries.GetPersonsByRelation (person, RelationKind.FormerSpouses);
        /// <summary>
        /// CurrentSpouses and Twins are the only members named for their kind. They forward to the
        /// query the same way as the numbered members.
        /// </summary>
        public static IEnumerable<Person> CurrentSpouses (this object person) => RelationshipQueries.GetPersonsByRelation (person, RelationKind.CurrentSpouses);
        /// <summary>
        /// Kind2 maps to MarriedSpouses. Whether that result overlaps with CurrentSpouses is
        /// decided inside the query.
        /// </summary>
        public static IEnumerable<Person> GetPeopleByRelationKind2 (this object person) => RelationshipQueries.GetPersonsByRelation (person, RelationKind.MarriedSpouses);
        /// <summary>
        /// The children members mirror the parents group at the top of the class, with ordered,
        /// unordered, biological and adopted variants.
        /// </summary>
        public static IEnumerable<Person> GetPeopleByRelationKind13 (this object person) => RelationshipQueries.GetPersonsByRelation (person, RelationKind.Children);
        public static IEnumerable<Person> GetPeopleByRelationKind14 (this object person) => RelationshipQueries.GetPersonsByRelation (person, RelationKind.ChildrenUnordered);
        public static IEnumerable<Person> GetPeopleByRelationKind15 (this object person) => RelationshipQueries.GetPersonsByRelation (person, RelationKind.BiologicalChildren);
        public static IEnumerable<Person> GetPeopleByRelationKind16 (this object person) => RelationshipQueries.GetPersonsByRelation (person, RelationKind.BiologicalChildrenUnordered);
        public static IEnumerable<Person> GetPeopleByRelationKind17 (this object person) => RelationshipQueries.GetPersonsByRelation (person, RelationKind.AdoptedChildren);
        /// <summary>
        /// Kind18 and Kind19 are the general sibling kinds. Kind20 through Kind22 follow below.
        /// </summary>
        public static IEnumerable<Person> GetPeopleByRelationKind18 (this object person) => RelationshipQueries.GetPersonsByRelation (person, RelationKind.Siblings);
        public static IEnumerable<Person> GetPeopleByRelationKind19 (this object person) => RelationshipQueries.GetPersonsByRelation (person, RelationKind.SiblingsUnordered);
        /// <summary>
        /// FullSiblings, HalfSiblings and Siblings are distinct kinds, so any overlap
        /// between their results comes from the query, not from these members.
        /// </summary>
        public static IEnumerable<Person> GetPeopleByRelationKind21 (this object person) => RelationshipQueries.GetPersonsByRelation (person, RelationKind.FullSiblings);
        public static IEnumerable<Person> GetPeopleByRelationKind22 (this object person) => RelationshipQueries.GetPersonsByRelation (person, RelationKind.FullSiblingsUnordered);
        public static IEnumerable<Person> GetPeopleByRelationKind20 (this object person) => RelationshipQueries.GetPersonsByRelation (person, RelationKind.HalfSiblings);
        public static IEnumerable<Person> Twins (this object person) => RelationshipQueries.GetPersonsByRelation (person, RelationKind.Twins);
        /// <summary>
        /// BiologicalParentsAndSpouses and ParentsAndSpouses are single enum values. No results are
        /// merged or de-duplicated here, so any joining of parents and spouses happens in the
        /// query.
        /// </summary>
        public static IEnumerable<Person> GetPeopleByRelationKind25 (this object person) => RelationshipQueries.GetPersonsByRelation (person, RelationKind.BiologicalParentsAndSpouses);
        public static IEnumerable<Person> GetPeopleByRelationKind24 (this object person) => RelationshipQueries.GetPersonsByRelation (person, RelationKind.ParentsAndSpouses);
    }
}
