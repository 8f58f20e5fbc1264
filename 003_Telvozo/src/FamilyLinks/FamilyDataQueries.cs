using Telvozo.MyFamilyTree;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace FamilyLinks
{
    internal partial class FamilyDataQueries
    {
        /// <summary>
        /// Collects citations from people, spouse links and stored files into one list, ordered by
        /// LinkType and then by source title.
        /// </summary>
        internal IEnumerable<Telvozo.MyFamilyTree.LinkViewModel> BuildLinks()
        {
            // Each citation on a name yields one view model; a person with no names, or a name
            // with no citations, adds nothing. The nameof argument always resolves to the literal
            // "name".
            var a = ((DataCollection)(this.dataCollection)).PeopleCollection.SelectMany(
                                                person => person.Names.Names,
                                                (person, name) => new { person, name })
                                             .SelectMany(
                                                    pair => pair.name.Citations.Citations,
                                                    (pair, citation) => pair.person.CreateViewModel(citation, pair.name,
                                                    nameof(pair.name)));
            var b = ((DataCollection)(this.dataCollection)).PeopleCollection.SelectMany(
                                                person => person.Facts,
                                                (person, fact) => new { person, fact })
                                            .SelectMany(
                                                   pair => pair.fact.Citations.Citations,
                                                   (pair, citation) => pair.person.CreateViewModel(citation, pair.fact,
                                                   nameof(pair.fact)));
            // Citations here sit one level deeper, on the associations of a person's fact. The
            // view model receives both the fact and the association so the link can name the path.
            var c = ((DataCollection)(this.dataCollection)).PeopleCollection.SelectMany(
                                                person => person.Facts,
                                                (person, fact) => new { person, fact })
                                             .SelectMany(
                                                    pair => pair.fact.Associations,
                                                    (pair, association) => new { fact = pair, association })
                                             .SelectMany(
                                                    pair => pair.association.Citations.Citations,
                                                    (pair, citation) => pair.fact.person.CreateViewModel(citation, pair.fact.fact,
                                                    pair.association, nameof(pair.fact.fact), nameof(pair.association)));
            var d = ((DataCollection)(this.dataCollection)).RelationshipCollection.OfType<SpouseLink>()
                    .SelectMany(spouseLink => spouseLink.Facts,
                                  (spouseLink, fact) => new { spouseLink, fact })
                .SelectMany(pair => pair.fact.Citations.Citations,
                        (pair, citation) => pair.spouseLink.CreateViewModel(citation, pair.fact,
                           nameof(pair.fact)));
            var e = ((DataCollection)(this.dataCollection)).RelationshipCollection.OfType<SpouseLink>()
                    .SelectMany(spouseLink => spouseLink.Facts,
                                  (spouseLink, fact) => new { spouseLink, fact })
                    .SelectMany(pair => pair.fact.Associations,
                                  (pair, association) => new { pair.spouseLink, pair.fact, association })
                    .SelectMany(pair => pair.association.Citations.Citations,
                   (pair, citation) => pair.spouseLink.CreateViewModel(citation, pair.fact, pair.association,
                           nameof(pair.fact), nameof(pair.association)));
            // Citations attached directly to the person have no owning item, so null is passed in
            // its place.
            var f = ((DataCollection)(this.dataCollection)).PeopleCollection.SelectMany(
                                                person => person.Citations.Citations,
                                                (person, citation) => person.CreateViewModel(citation, null,
                                                nameof(person)));
            var g = ((DataCollection)(this.dataCollection)).PeopleCollection.SelectMany(
                                                person => person.Associations,
                                                (person, association) => new { person, association })
                                             .SelectMany(
                                                    pair => pair.association.Citations.Citations,
                                                    (pair, citation) => pair.person.CreateViewModel(citation, pair.association,
                                                    nameof(pair.association)));
            // Only SpouseLink relationships are searched; OfType skips every other relationship
            // kind and any null entries.
            var i = ((DataCollection)(this.dataCollection)).RelationshipCollection.OfType<SpouseLink>()
                        .SelectMany(spouseLink => spouseLink.Citations.Citations,
                       (spouseLink, citation) => spouseLink.CreateViewModel(citation, null,
                           nameof(spouseLink)));
            var j = ((DataCollection)(this.dataCollection)).RelationshipCollection.OfType<SpouseLink>()
                    .SelectMany(spouseLink => spouseLink.Associations,
                                  (spouseLink, association) => new { spouseLink, association })
                    .SelectMany(pair => pair.association.Citations.Citations,
                    (pair, citation) => pair.spouseLink.CreateViewModel(citation, pair.association,
                           nameof(pair.association)));
            // File citations use the overload without an owning item, since the file itself is the
            // owner.
            var k = ((DataCollection)(this.dataCollection)).PackagedFileCollection.SelectMany(
                                                packagedFile => packagedFile.Citations.Citations,
                                                (packagedFile, citation) => packagedFile.CreateViewModel(citation,
                                                nameof(packagedFile)));

            // Every query above is lazy; nothing walks the collections until AddRange enumerates
            // it, so the tree is read at this point, not where each query is declared.
            List<Telvozo.MyFamilyTree.LinkViewModel> allCitations = new List<Telvozo.MyFamilyTree.LinkViewModel>();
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

            // OrderBy is stable, so entries with equal LinkType and title keep the order in which
            // the sequences were appended above. The result is deferred: the sort runs when the
            // caller enumerates it, but the list itself is already filled here.
            return allCitations.OrderBy(x => x.LinkType).ThenBy(x => x.Citation.DisplayTitle);
        }
    }
}
