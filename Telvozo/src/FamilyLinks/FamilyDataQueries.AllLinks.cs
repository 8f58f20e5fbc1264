/*
 * Flattens every person, spouse link and packaged file in the family data into one list of
 * LinkViewModel rows, each pairing an A element with an optional B element (name, fact,
 * association). It also tags each row with the SourceControl string of the view it belongs to.
 * Each query is deferred until the list is filled, and the result is sorted by TypeAString.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using Telvozo.MyFamilyTree;

namespace FamilyLinks
{
    internal partial class FamilyDataQueries
    {
        internal IEnumerable<LinkViewModel> GetAllLinks()
        {
            // The cast requires dataCollection to be a DataCollection at run time, or an
            // InvalidCastException is thrown. The same cast is repeated in each query. A person
            // with two names yields two rows here, both carrying the person's Id as IdentityA.
            var personNames = ((DataCollection)dataCollection).PeopleCollection
                .SelectMany(l => l.Names.Names, (l, i) => new LinkViewModel
                {
                    SourceControl = "PersonIndividual",
                    IdentityA = l.Id,
                    TypeA = LinkElement.Person,
                    TypeB = LinkElement.Name,
                    IdentityB = i.Id
                });
            var personFacts = ((DataCollection)dataCollection).PeopleCollection
                .SelectMany(l => l.Facts, (l, i) => new LinkViewModel
                {
                    SourceControl = "PersonIndividual",
                    IdentityA = l.Id,
                    TypeA = LinkElement.Person,
                    TypeB = LinkElement.Fact,
                    IdentityB = i.Id
                });
            // The inner query pairs each person with each of its facts, and the outer one expands
            // each fact's associations. IdentityA is therefore the fact's Id, not the person's. A
            // fact with no associations yields no row.
            var personFactAssociations = from l in
                from l in ((DataCollection)dataCollection).PeopleCollection
                from item in l.Facts
                select new { l, item }
                from i in l.item.Associations
                select new LinkViewModel
                {
                    SourceControl = "PersonIndividual",
                    IdentityA = l.item.Id,
                    TypeA = LinkElement.Fact,
                    TypeB = LinkElement.Association,
                    IdentityB = i.PersonId
                };
            // OfType keeps only SpouseLink relationships, dropping other relationship types and
            // nulls. Inside the selector, l is the spouse link and i is one of its facts.
            var relationshipFacts = ((DataCollection)dataCollection).RelationshipCollection.OfType<SpouseLink>()
                .SelectMany(i => i.Facts, (l, i) => new LinkViewModel
                {
                    SourceControl = "GroupCouple",
                    IdentityA = l.Id,
                    TypeA = LinkElement.SpouseLink,
                    TypeB = LinkElement.Fact,
                    IdentityB = i.Id
                });
            // Same flattening as the person version, over spouse-link facts; IdentityB is the
            // associated person's Id.
            var relationshipFactAssociations =
                from l in
                    from l in ((DataCollection)dataCollection).RelationshipCollection.OfType<SpouseLink>()
                    from item in l.Facts
                    select new { l, item }
                from i in l.item.Associations
                select new LinkViewModel
                {
                    SourceControl = "GroupCouple",
                    IdentityA = l.item.Id,
                    TypeA = LinkElement.Fact,
                    TypeB = LinkElement.Association,
                    IdentityB = i.PersonId
                };
            var personAssociations = from item in ((DataCollection)dataCollection).PeopleCollection
                from i in item.Associations
                select new LinkViewModel
                {
                    SourceControl = "PersonIndividual",
                    IdentityA = item.Id,
                    TypeA = LinkElement.Person,
                    TypeB = LinkElement.Association,
                    IdentityB = i.PersonId
                };
            // One row per person, whatever its contents; TypeB and IdentityB keep their defaults,
            // so these rows have only an A side.
            var parents = ((DataCollection)dataCollection).PeopleCollection.Select(l => new LinkViewModel
            {
                SourceControl = "PersonLineage", IdentityA = l.Id,
                TypeA = LinkElement.Person
            });
            var relationshipParents = ((DataCollection)dataCollection).RelationshipCollection.OfType<SpouseLink>().Select(l =>
                new LinkViewModel
                {
                    SourceControl = "GroupLineage", IdentityA = l.Id,
                    TypeA = LinkElement.SpouseLink
                });
            var relationshipAssociations = from item in ((DataCollection)dataCollection).RelationshipCollection.OfType<SpouseLink>()
                from i in item.Associations
                select new LinkViewModel
                {
                    SourceControl = "GroupCouple",
                    IdentityA = item.Id,
                    TypeA = LinkElement.SpouseLink,
                    TypeB = LinkElement.Association,
                    IdentityB = i.PersonId
                };
            // One A-only row per packaged file.
            var packagedFiles = ((DataCollection)dataCollection).PackagedFileCollection.Select(l => new LinkViewModel
            {
                SourceControl = "GroupMultimedia",
                IdentityA = l.Id,
                TypeA = LinkElement.PackagedFile
            });

            // AddRange enumerates each deferred query in turn, so the collections are read here
            // and not when the queries were declared.
            var list = new List<LinkViewModel>();
            list.AddRange(personNames);
            list.AddRange(personFacts);
            list.AddRange(personFactAssociations);
            list.AddRange(relationshipFacts);
            list.AddRange(relationshipFactAssociations);
            list.AddRange(relationshipAssociations);
            list.AddRange(parents);
            list.AddRange(relationshipParents);
            list.AddRange(packagedFiles);
            list.AddRange(personAssociations);
            // OrderBy is stable, so rows with equal TypeAString keep the AddRange order above. The
            // sort itself is deferred until the caller enumerates.
            return list.OrderBy(l => l.TypeAString);
        }
    }
}
