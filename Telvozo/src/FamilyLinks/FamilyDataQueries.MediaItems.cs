/*
 * Builds filtered and projected query sequences of citations, facts, associations and spouse links
 * over one shared data collection, and combines several of them into flat lists of
 * multimedia-bearing items. The single-kind queries are lazy LINQ chains: a row source
 * (GetCitations, CollectFacts, GetAssociations or GetSpouseLinkRows) is filtered and projected
 * through delegates held by DelegateCache.Instance. The media-list methods combine these queries
 * with the people, source and author collections. Each result is copied into a new List, so each
 * source is read once, when that method runs.
 */
using System.Collections.Generic;
using System.Linq;

using Telvozo.MyFamilyTree;

namespace FamilyLinks
{
    internal partial class FamilyDataQueries
    {
        /// <summary>
        /// Typed as object and cast back to DataCollection at each use; the constructor shown
        /// stores a DataCollection here, so those casts succeed for instances it creates.
        /// </summary>
        private readonly object dataCollection;

        internal static object Instance;

        /// <summary>
        /// Runs the bootstrapper before storing the collection, so any setup it performs is done
        /// before any query on this instance can run.
        /// </summary>
        public FamilyDataQueries(DataCollection dataCollection)
        {
            Startup.Bootstrapper.Initialize();
            this.dataCollection = dataCollection;
        }

        /// <summary>
        /// Nothing is read until the caller enumerates the result, so each enumeration re-reads the
        /// underlying rows and sees their current state.
        /// </summary>
        internal IEnumerable<Citation> CitationsMatchingFirst() => GetCitations(dataCollection, false).Where(DelegateCache.Instance.CitationNotRemoved).Select(DelegateCache.Instance.SelectCitation);

        internal IEnumerable<Citation> CitationsMatchingSecond() => GetCitations(dataCollection, false).Where(DelegateCache.Instance.CitationVisibleNotPrivate).Select(DelegateCache.Instance.SelectCitationVisible);

        internal IEnumerable<Citation> CitationsMatchingThird() => GetCitations(dataCollection, false).Where(DelegateCache.Instance.CitationWritable).Select(DelegateCache.Instance.SelectCitationWritable);

        internal IEnumerable<Citation> AllCitations() => GetCitations(dataCollection, false).Select(DelegateCache.Instance.SelectCitationEditable);

        internal IEnumerable<Fact> FactsMatchingFirst() => CollectFacts(dataCollection).Where(DelegateCache.Instance.FactHappenedNotRemoved).Select(DelegateCache.Instance.SelectFact);

        internal IEnumerable<Fact> FactsMatchingSecond() => CollectFacts(dataCollection).Where(DelegateCache.Instance.FactHappenedVisible).Select(DelegateCache.Instance.SelectFactVisible);

        internal IEnumerable<Fact> FactsMatchingThird() => CollectFacts(dataCollection).Where(DelegateCache.Instance.FactHappenedWritable).Select(DelegateCache.Instance.SelectFactWritable);

        internal IEnumerable<Fact> FactsMatchingFourth() => CollectFacts(dataCollection).Where(DelegateCache.Instance.FactNotRemoved).Select(DelegateCache.Instance.SelectFactLive);

        internal IEnumerable<Fact> FactsMatchingFifth() => CollectFacts(dataCollection).Where(DelegateCache.Instance.FactNotRemovedNotPrivate).Select(DelegateCache.Instance.SelectFactPublic);

        internal IEnumerable<Fact> FactsMatchingSixth() => CollectFacts(dataCollection).Where(DelegateCache.Instance.FactNotRemovedWritable).Select(DelegateCache.Instance.SelectFactEditable);

        internal IEnumerable<IMultimedia> AllMediaItems()
        {
            var result = new List<IMultimedia>();

            // These Select and Where chains are deferred: the underlying collections are actually
            // read during the AddRange calls below, in that order, not on these lines.
            var cs = CitationsFlagged();
            var fs = FactsMatchingSeventh().Select(DelegateCache.Instance.IdentityFact);
            var ps = ((DataCollection)dataCollection).PeopleCollection.Select(DelegateCache.Instance.IdentityPerson);
            var ss = ((DataCollection)dataCollection).SourceCollection.Select(DelegateCache.Instance.IdentitySource);
            var aa = ((DataCollection)dataCollection).AuthorCollection.Select(DelegateCache.Instance.IdentityAuthor);
            // Spouse links are taken straight from the relationship collection with OfType, which
            // skips every relationship of another type instead of going through SpouseLinks().
            var ms = ((DataCollection)dataCollection).RelationshipCollection.OfType<SpouseLink>().Select(DelegateCache.Instance.IdentitySpouseLink);

            // Items are appended in the order people, sources, authors, spouse links, citations,
            // facts, without de-duplication. For example, with 3 people, 2 sources and 1 author
            // and no other rows, the list holds 6 items, people first.
            result.AddRange(ps);
            result.AddRange(ss);
            result.AddRange(aa);
            result.AddRange(ms);
            result.AddRange(cs);
            result.AddRange(fs);

            return result;
        }

        internal IEnumerable<Citation> CitationsFlagged() => GetCitations(dataCollection, true).Select(DelegateCache.Instance.SelectCitationAlt);

        internal IEnumerable<Fact> FactsMatchingSeventh() => CollectFacts(dataCollection).Where(DelegateCache.Instance.FactHappened).Select(DelegateCache.Instance.SelectFactHappened);

        internal IEnumerable<Fact> FactsMatchingEighth() => CollectFacts(dataCollection).Where(DelegateCache.Instance.FactDidNotHappen).Select(DelegateCache.Instance.SelectFactDidNotHappen);

        internal IEnumerable<Fact> AllFacts() => CollectFacts(dataCollection).Select(DelegateCache.Instance.SelectFactUnfiltered);

        internal IEnumerable<Association> AssociationsFlagged() => GetAssociations(dataCollection, true).Select(DelegateCache.Instance.SelectAssociation);

        internal IEnumerable<SpouseLink> SpouseLinks() => GetSpouseLinkRows(dataCollection).Select(DelegateCache.Instance.SelectSpouseLink);

        internal IEnumerable<SpouseLink> SpouseLinksMatching() => GetSpouseLinkRows(dataCollection).Where(DelegateCache.Instance.SpouseLinkNotRemoved).Select(DelegateCache.Instance.SelectSpouseLinkLive);

        /// <summary>
        /// Uses the filtered row queries for facts, spouse links and citations, and then keeps only
        /// items that pass the matching multimedia test for their kind.
        /// </summary>
        internal IEnumerable<IMultimedia> FilteredMediaItems()
        {
            var ss = ((DataCollection)dataCollection).SourceCollection.Where(DelegateCache.Instance.SourceHasMultimedia);
            var ps = ((DataCollection)dataCollection).PeopleCollection.Where(DelegateCache.Instance.PersonHasMultimedia);
            var fs = FactsMatchingFirst().Where(DelegateCache.Instance.FactHasMultimedia);
            var ms = SpouseLinksMatching().Where(DelegateCache.Instance.SpouseLinkHasMultimedia);
            var cs = CitationsMatchingFirst().Where(DelegateCache.Instance.CitationHasMultimedia);
            var aa = ((DataCollection)dataCollection).AuthorCollection.Where(DelegateCache.Instance.AuthorHasMultimedia);

            // The append order here is sources, people, facts, citations, authors, spouse links,
            // which differs from the order in AllMediaItems.
            var result = new List<IMultimedia>();
            result.AddRange(ss);
            result.AddRange(ps);
            result.AddRange(fs);
            result.AddRange(cs);
            result.AddRange(aa);
            result.AddRange(ms);

            return result;
        }

        /// <summary>
        /// Unlike FilteredMediaItems, this starts from the unfiltered fact, spouse-link and
        /// citation queries, so every row is offered to the per-kind media test.
        /// </summary>
        internal IEnumerable<IMultimedia> FlaggedMediaItems()
        {
            var ss = ((DataCollection)dataCollection).SourceCollection.Where(DelegateCache.Instance.SourceHasMediaAny);
            var ps = ((DataCollection)dataCollection).PeopleCollection.Where(DelegateCache.Instance.PersonHasMediaAny);
            var fs = AllFacts().Where(DelegateCache.Instance.FactHasMediaAny);
            var ms = SpouseLinks().Where(DelegateCache.Instance.SpouseLinkHasMediaAny);
            var cs = AllCitations().Where(DelegateCache.Instance.CitationHasMediaAny);
            var aa = ((DataCollection)dataCollection).AuthorCollection.Where(DelegateCache.Instance.AuthorHasMediaAny);

            var result = new List<IMultimedia>();
            result.AddRange(ss);
            result.AddRange(ps);
            result.AddRange(fs);
            result.AddRange(cs);
            result.AddRange(aa);
            result.AddRange(ms);

            return result;
        }

        /// <summary>
        /// Passes every source, person and author through a per-kind projection, along with the
        /// facts from FactsMatchingSeventh and all spouse links and citations. The result has one
        /// entry per item read from those sequences.
        /// </summary>
        internal IEnumerable<IMultimedia> ProjectedMediaItems()
        {
            var ss = ((DataCollection)dataCollection).SourceCollection.Select(DelegateCache.Instance.IdentitySourceCopy);
            var ps = ((DataCollection)dataCollection).PeopleCollection.Select(DelegateCache.Instance.IdentityPersonCopy);
            var fs = FactsMatchingSeventh().Select(DelegateCache.Instance.IdentityFactCopy);
            var ms = SpouseLinks().Select(DelegateCache.Instance.IdentitySpouseLinkCopy);
            var cs = AllCitations().Select(DelegateCache.Instance.IdentityCitation);
            var as_ = ((DataCollection)dataCollection).AuthorCollection.Select(DelegateCache.Instance.IdentityAuthorCopy);

            // Uses the same append order as FilteredMediaItems and FlaggedMediaItems.
            var result = new List<IMultimedia>();
            result.AddRange(ss);
            result.AddRange(ps);
            result.AddRange(fs);
            result.AddRange(cs);
            result.AddRange(as_);
            result.AddRange(ms);

            return result;
        }
    }
}
