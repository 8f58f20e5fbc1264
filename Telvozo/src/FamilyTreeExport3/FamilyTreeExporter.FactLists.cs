using System.Collections.Generic;
using System.Linq;
using Telvozo.MyFamilyTree;

namespace FamilyTreeExport3
{
    internal abstract partial class FamilyTreeExporter
    {
        /// <summary>
        /// Only natural parents count when a sibling's parents are copied to a person.
        /// </summary>
        internal static bool IsParentChildModifierValid(object modifier)
        {
            return (ParentChildModifier)modifier == ParentChildModifier.Natural;
        }

        internal partial class FactSource
        {
            /// <summary>
            /// The spouse relationships the people of the tree hold, each side of a couple once
            /// per owner.
            /// </summary>
            private static IEnumerable<SpouseRelationship> CollectSpouseRelationships(object data)
            {
                return ((DataCollection)data).PeopleCollection.SelectMany(person => GetSpouseRelationships(person), (person, relationship) => relationship);
            }

            /// <summary>
            /// The facts of the people, of the couples' links and of the spouse relationships.
            /// </summary>
            private static IEnumerable<Fact> CollectFacts(object data)
            {
                DataCollection collection = (DataCollection)data;
                return collection.PeopleCollection.SelectMany(person => person.Facts, (person, fact) => fact)
                    .Concat(collection.RelationshipCollection.OfType<SpouseLink>().SelectMany(link => link.Facts, (link, fact) => fact))
                    .Concat(CollectSpouseRelationships(data).SelectMany(relationship => relationship.Facts, (relationship, fact) => fact));
            }

            /// <summary>
            /// Every citation of the tree: of names, facts, their associations, people and their
            /// associations, files, couples' links and their associations, spouse relationships
            /// and fact witnesses.
            /// </summary>
            private static IEnumerable<Citation> CollectAllCitations(object data)
            {
                DataCollection collection = (DataCollection)data;
                IEnumerable<SpouseLink> links = collection.RelationshipCollection.OfType<SpouseLink>();
                return collection.PeopleCollection.SelectMany(person => person.Names.Names).SelectMany(name => name.Citations.Citations)
                    .Concat(CollectFacts(data).SelectMany(fact => fact.Citations.Citations))
                    .Concat(CollectFacts(data).SelectMany(fact => fact.Associations).SelectMany(association => association.Citations.Citations))
                    .Concat(collection.PeopleCollection.SelectMany(person => person.Associations).SelectMany(association => association.Citations.Citations))
                    .Concat(collection.PeopleCollection.SelectMany(person => person.Citations.Citations))
                    .Concat(collection.PackagedFileCollection.SelectMany(file => file.Citations.Citations))
                    .Concat(links.SelectMany(link => link.Citations.Citations))
                    .Concat(links.SelectMany(link => link.Associations).SelectMany(association => association.Citations.Citations))
                    .Concat(CollectSpouseRelationships(data).SelectMany(relationship => relationship.Citations.Citations))
                    .Concat(CollectFacts(data).SelectMany(fact => fact.ObsoleteWitnesses).SelectMany(witness => witness.Citations.Citations));
            }

            internal sealed partial class FactSelectors
            {
                internal static void EnsureLoaded()
                {
                    Startup.Bootstrapper.cwdq();
                }
            }
        }
    }
}
