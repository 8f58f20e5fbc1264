/*
 * Flattens every citation held by people, their names, facts and associations, by spouse links and
 * their facts and associations, and by packaged files into one list of link view models. Each
 * model comes from a DelegateCache.Instance factory, given the cited owner and the citation. The
 * ten LINQ queries are deferred, so the collections are read only when the list is filled. The
 * list is then sorted by link type and then by citation title.
 */
using Telvozo.MyFamilyTree;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace FamilyLinks
{
    internal partial class FamilyDataQueries
    {
        /// <summary>
        /// Each query casts this.dataCollection to DataCollection, so a field of any other type
        /// makes the method throw instead of returning links.
        /// </summary>
        internal IEnumerable<Telvozo.MyFamilyTree.LinkViewModel> BuildLinks()
        {
            // One view model per citation: a person with two names of three citations each gives
            // six, while a name with no citations adds nothing. The anonymous pair carries the
            // person into the second SelectMany so the pair can be built.
            var a = ((DataCollection)(this.dataCollection)).PeopleCollection.SelectMany(
                                                person => person.Names.Names,
                                                (person, name) => new { person, name })
                                             .SelectMany(
                                                    pair => pair.name.Citations.Citations,
                                                    (pair, citation) => DelegateCache.Instance.NameLinkViewModel(new PersonNamePair<Person, Name>(pair.person, pair.name), citation));
            // Same two-level walk as names, but over person facts, with each fact wrapped in a
            // PersonFactPair.
            var b = ((DataCollection)(this.dataCollection)).PeopleCollection.SelectMany(
                                                person => person.Facts,
                                                (person, fact) => new { person, fact })
                                            .SelectMany(
                                                   pair => pair.fact.Citations.Citations,
                                                   (pair, citation) => DelegateCache.Instance.FactLinkViewModel(new PersonFactPair<Person, Fact>(pair.person, pair.fact), citation));
            // Three levels deep: person, fact, association, then citation. The inner
            // PersonFactPair is rebuilt from the anonymous pair so each association link keeps
            // both its person and its fact.
            var c = ((DataCollection)(this.dataCollection)).PeopleCollection.SelectMany(
                                                person => person.Facts,
                                                (person, fact) => new { person, fact })
                                             .SelectMany(
                                                    pair => pair.fact.Associations,
                                                    (pair, association) => new { fact = pair, association })
                                             .SelectMany(
                                                    pair => pair.association.Citations.Citations,
                                                    (pair, citation) => DelegateCache.Instance.AssociationLinkViewModel(new PersonFactAssociationPair<PersonFactPair<Person, Fact>, Association>(new PersonFactPair<Person, Fact>(pair.fact.person, pair.fact.fact), pair.association), citation));
            // OfType keeps only SpouseLink entries and drops nulls, so other relationship kinds in
            // RelationshipCollection contribute no links.
            var d = ((DataCollection)(this.dataCollection)).RelationshipCollection.OfType<SpouseLink>()
                    .SelectMany(spouseLink => spouseLink.Facts,
                                  (spouseLink, fact) => new { spouseLink, fact })
                .SelectMany(pair => pair.fact.Citations.Citations,
                        (pair, citation) => DelegateCache.Instance.SpouseFactLinkViewModel(new SpouseFactPair<SpouseLink, Fact>(pair.spouseLink, pair.fact), citation));
            // Mirrors the person fact association walk, but the owner inside the association pair
            // is a SpouseFactPair.
            var e = ((DataCollection)(this.dataCollection)).RelationshipCollection.OfType<SpouseLink>()
                    .SelectMany(spouseLink => spouseLink.Facts,
                                  (spouseLink, fact) => new { spouseLink, fact })
                    .SelectMany(pair => pair.fact.Associations,
                                  (pair, association) => new { pair.spouseLink, pair.fact, association })
                    .SelectMany(pair => pair.association.Citations.Citations,
                   (pair, citation) => DelegateCache.Instance.SpouseAssociationLinkViewModel(new PersonFactAssociationPair<SpouseFactPair<SpouseLink, Fact>, Association>(new SpouseFactPair<SpouseLink, Fact>(pair.spouseLink, pair.fact), pair.association), citation));
            // Citations attached to the person itself, apart from any name, fact or association.
            var f = ((DataCollection)(this.dataCollection)).PeopleCollection.SelectMany(
                                                person => person.Citations.Citations,
                                                (person, citation) => DelegateCache.Instance.PersonLinkViewModel(person, citation));
            // Associations hung directly on the person, not on one of its facts.
            var g = ((DataCollection)(this.dataCollection)).PeopleCollection.SelectMany(
                                                person => person.Associations,
                                                (person, association) => new { person, association })
                                             .SelectMany(
                                                    pair => pair.association.Citations.Citations,
                                                    (pair, citation) => DelegateCache.Instance.PersonAssociationLinkViewModel(new PersonAssociationPair<Person, Association>(pair.person, pair.association), citation));
            // Citations on the spouse link itself, apart from its facts and associations.
            var i = ((DataCollection)(this.dataCollection)).RelationshipCollection.OfType<SpouseLink>()
                        .SelectMany(spouseLink => spouseLink.Citations.Citations,
                       (spouseLink, citation) => DelegateCache.Instance.SpouseLinkLinkViewModel(spouseLink, citation));
            var j = ((DataCollection)(this.dataCollection)).RelationshipCollection.OfType<SpouseLink>()
                    .SelectMany(spouseLink => spouseLink.Associations,
                                  (spouseLink, association) => new { spouseLink, association })
                    .SelectMany(pair => pair.association.Citations.Citations,
                    (pair, citation) => DelegateCache.Instance.SpouseLinkAssociationLinkViewModel(new SpouseAssociationPair<SpouseLink, Association>(pair.spouseLink, pair.association), citation));
            // Packaged files are read from their own collection, outside people and relationships.
            var k = ((DataCollection)(this.dataCollection)).PackagedFileCollection.SelectMany(
                                                packagedFile => packagedFile.Citations.Citations,
                                                (packagedFile, citation) => DelegateCache.Instance.PackagedFileLinkViewModel(packagedFile, citation));

            // Nothing has been enumerated yet; each AddRange runs one query in turn.
            List<Telvozo.MyFamilyTree.LinkViewModel> allCitations = new List<Telvozo.MyFamilyTree.LinkViewModel>();
            // The append order acts only as a tie-break, because OrderBy and ThenBy are stable:
            // links with equal LinkType and DisplayTitle keep this order, and within one query
            // they follow collection order.
            allCitations.AddRange(a);
            allCitations.AddRange(f);
            allCitations.AddRange(g);
            allCitations.AddRange(b);
            allCitations.AddRange(c);
            allCitations.AddRange(i);
            allCitations.AddRange(j);
            allCitations.AddRange(d);
            allCitations.AddRange(e);
            allCitations.AddRange(k);

            // The sort is deferred and runs each time the result is enumerated, always over this
            // already filled list, so later changes to the data collection are not seen. A model
            // with a null Citation would throw once sorting runs.
            return allCitations.OrderBy(x => x.LinkType).ThenBy(x => x.Citation.DisplayTitle);
        }
    }
}
