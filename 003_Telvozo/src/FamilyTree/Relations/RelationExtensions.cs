using System.Collections.Generic;
using Telvozo.FamilyTreeQueries;
using Telvozo.MyFamilyTree;
using dk;

namespace FamilyTree.Relations
{
    /// <summary>
    /// Each member forwards its receiver and one fixed RelationKind to
    /// RelationshipQueries.GetPersonsByRelation and adds nothing else, so null, empty and unknown
    /// input behave exactly as that query defines. The receiver is typed object, so these
    /// extensions appear on every value in scope of this namespace.
    /// </summary>
    internal static class RelationExtensions
    {
        /// <summary>
        /// The number in each GetPeopleByRelationKind name does not follow the order of the members
        /// here, so check the RelationKind argument rather than the suffix when choosing or
        /// changing one.
        /// </summary>
        public static IEnumerable<Person> GetPeopleByRelationKind7 (this object person) => RelationshipQueries.GetPersonsByRelation (person, RelationKind.MarkedBaptismRecords);
        public static IEnumerable<Person> GetPeopleByRelationKind8 (this object person) => RelationshipQueries.GetPersonsByRelation (person, RelationKind.MarkedConfirmationRecords);
        public static IEnumerable<Person> GetPeopleByRelationKind9 (this object person) => RelationshipQueries.GetPersonsByRelation (person, RelationKind.MarkedDeathRecords);
        public static IEnumerable<Person> GetPeopleByRelationKind10 (this object person) => RelationshipQueries.GetPersonsByRelation (person, RelationKind.MarkedPrintRecords);
        public static IEnumerable<Person> GetPeopleByRelationKind11 (this object person) => RelationshipQueries.GetPersonsByRelation (person, RelationKind.MarkedMarriageAlbumRecords);
        /// <summary>
        /// Records and People are passed the same way as the family kinds, so this query also
        /// serves kinds that are not kinship links.
        /// </summary>
        public static IEnumerable<Person> GetPeopleByRelationKind0 (this object person) => RelationshipQueries.GetPersonsByRelation (person, RelationKind.Records);
        public static IEnumerable<Person> GetPeopleByRelationKind1 (this object person) => RelationshipQueries.GetPersonsByRelation (person, RelationKind.People);
        /// <summary>
        /// NaturalOffspring, Offspring and OtherOffspring are separate kinds; whether one result
        /// includes another is decided by the query.
        /// </summary>
        public static IEnumerable<Person> GetPeopleByRelationKind6 (this object person) => RelationshipQueries.GetPersonsByRelation (person, RelationKind.NaturalOffspring);
        public static IEnumerable<Person> GetPeopleByRelationKind5 (this object person) => RelationshipQueries.GetPersonsByRelation (person, RelationKind.Offspring);
        public static IEnumerable<Person> CurrentSpouses (this object person) => RelationshipQueries.GetPersonsByRelation (person, RelationKind.CurrentSpouses);
        public static IEnumerable<Person> GetPeopleByRelationKind2 (this object person) => RelationshipQueries.GetPersonsByRelation (person, RelationKind.OtherOffspring);
        public static IEnumerable<Person> GetPeopleByRelationKind13 (this object person) => RelationshipQueries.GetPersonsByRelation (person, RelationKind.BaptismRecords);
        public static IEnumerable<Person> GetPeopleByRelationKind14 (this object person) => RelationshipQueries.GetPersonsByRelation (person, RelationKind.ConfirmationRecords);
        public static IEnumerable<Person> GetPeopleByRelationKind15 (this object person) => RelationshipQueries.GetPersonsByRelation (person, RelationKind.AssociationRecords);
        public static IEnumerable<Person> GetPeopleByRelationKind16 (this object person) => RelationshipQueries.GetPersonsByRelation (person, RelationKind.DeathRecords);
        public static IEnumerable<Person> GetPeopleByRelationKind17 (this object person) => RelationshipQueries.GetPersonsByRelation (person, RelationKind.PrintRecords);
        public static IEnumerable<Person> GetPeopleByRelationKind18 (this object person) => RelationshipQueries.GetPersonsByRelation (person, RelationKind.MarriageAlbumRecords);
        public static IEnumerable<Person> GetPeopleByRelationKind19 (this object person) => RelationshipQueries.GetPersonsByRelation (person, RelationKind.AlbumBackedRecords);
        /// <summary>
        /// StepSiblings, FullSiblings, HalfSiblings and Siblings are distinct kinds, so any overlap
        /// between their results comes from the query, not from these members.
        /// </summary>
        public static IEnumerable<Person> GetPeopleByRelationKind21 (this object person) => RelationshipQueries.GetPersonsByRelation (person, RelationKind.StepSiblings);
        public static IEnumerable<Person> GetPeopleByRelationKind22 (this object person) => RelationshipQueries.GetPersonsByRelation (person, RelationKind.FullSiblings);
        public static IEnumerable<Person> GetPeopleByRelationKind20 (this object person) => RelationshipQueries.GetPersonsByRelation (person, RelationKind.HalfSiblings);
        public static IEnumerable<Person> Twins (this object person) => RelationshipQueries.GetPersonsByRelation (person, RelationKind.Twins);
        public static IEnumerable<Person> GetPeopleByRelationKind25 (this object person) => RelationshipQueries.GetPersonsByRelation (person, RelationKind.Triplets);
        public static IEnumerable<Person> GetPeopleByRelationKind24 (this object person) => RelationshipQueries.GetPersonsByRelation (person, RelationKind.Siblings);
    }
}
