/*
 * These queries read the shared data collection, cast to DataCollection on each use, and flatten
 * it into sequences: families built from spouse links plus one family for each person matching a
 * predicate, places taken from person and spouse facts, dates gathered from several collections,
 * and filtered association and citation rows. Every projection and predicate is a delegate from
 * DelegateCache.Instance. All the instance methods except SpouseFamilies copy their results into a
 * new collection, so callers get a snapshot. The static helpers take the collection or item as
 * object and cast it inside.
 */
using Telvozo.MyFamilyTree;
using CollectionUtilities;
using System.Collections.Generic;
using System.Linq;

namespace FamilyLinks
{
	partial class FamilyDataQueries
	{
		/// <summary>
		/// Spouse-link families go through Distinct, so equal Family values from different links
		/// collapse to one. Families for persons without spouses are appended afterwards and are
		/// not deduplicated. In the result, all spouse-link families come before the single-person
		/// ones.
		/// </summary>
		internal IEnumerable<Family> ComputeFamilies()
		{
			var combo = new List<Family>();
			// OfType skips relationships that are not SpouseLink, giving one family candidate for
			// each spouse link.
			var y = ((DataCollection)dataCollection).RelationshipCollection.OfType<SpouseLink>().Select(DelegateCache.Instance.CreateFamilyFromSpouseLink);
			combo.AddRange(y);
			var x = ((DataCollection)dataCollection).PeopleCollection.Where(DelegateCache.Instance.PersonHasNoSpouses).Select(DelegateCache.Instance.CreateFamilyForPerson);
			var result = new ObservableCollectionBase<Family>();
			result.AddRange(combo.Distinct());
			result.AddRange(x);
			return result;
		}

		/// <summary>
		/// Unlike ComputeFamilies, the Distinct query is returned unevaluated, so each enumeration
		/// reads the relationship collection again and sees its current contents.
		/// </summary>
		internal IEnumerable<Family> SpouseFamilies()
		{
			return ((DataCollection)dataCollection).RelationshipCollection.OfType<SpouseLink>().Select(DelegateCache.Instance.CreateFamilyWithSpouseRelationship).Distinct();
		}

		/// <summary>
		/// This has the same shape as ComputeFamilies, but a spouse link counts only if
		/// IsSpouseLinkEligible accepts it, and persons are chosen by IsPersonUnlinked rather than
		/// PersonHasNoSpouses.
		/// </summary>
		internal IEnumerable<Family> ComputeFilteredFamilies()
		{
			var combo = new List<Family>();
			var y = ((DataCollection)dataCollection).RelationshipCollection.OfType<SpouseLink>().Where(DelegateCache.Instance.IsSpouseLinkEligible).Select(DelegateCache.Instance.CreateFamilyFromSpouseLinkWithRelationship);
			combo.AddRange(y);
			var x = ((DataCollection)dataCollection).PeopleCollection.Where(DelegateCache.Instance.IsPersonUnlinked).Select(DelegateCache.Instance.CreateFamilyWithParentage);
			var result = new ObservableCollectionBase<Family>();
			result.AddRange(combo.Distinct());
			result.AddRange(x);
			return result;
		}

		/// <summary>
		/// Each person or spouse-link fact that has a place adds one entry, with person facts
		/// first. No Distinct is applied, so a place shared by two facts appears twice.
		/// </summary>
		internal IEnumerable<Place> PlacesFromFacts()
		{
			var result = new ObservableCollectionBase<Place>();
			result.AddRange(((DataCollection)dataCollection).PeopleCollection.SelectMany(DelegateCache.Instance.GetPersonFacts2, DelegateCache.Instance.CreatePersonFactPair).Where(DelegateCache.Instance.PersonFactHasPlace).Select(DelegateCache.Instance.PersonFactPlace));
			result.AddRange(((DataCollection)dataCollection).RelationshipCollection.OfType<SpouseLink>().SelectMany(DelegateCache.Instance.GetSpouseRelationFacts, DelegateCache.Instance.CreateSpouseFactPair).Where(DelegateCache.Instance.SpouseFactHasPlace).Select(DelegateCache.Instance.SpouseFactPlace));
			return result;
		}

		/// <summary>
		/// AllFacts() is enumerated twice, and FactDidHappen and FactDidNotHappen choose which
		/// facts supply a plain date and which a period date. The dates are appended in this order:
		/// tasks, packaged files, facts that happened, facts that did not, citations, sources.
		/// </summary>
		internal IEnumerable<CustomDate> CustomDates()
		{
			var taskDates = ((DataCollection)dataCollection).TaskCollection.SelectMany(DelegateCache.Instance.TaskDates);
			var fileDates = ((DataCollection)dataCollection).PackagedFileCollection.Select(DelegateCache.Instance.PackagedFileDate);
			var factDates = AllFacts().Where(DelegateCache.Instance.FactDidHappen).Select(DelegateCache.Instance.FactDateCast);
			var factPeriodDates = AllFacts().Where(DelegateCache.Instance.FactDidNotHappen).Select(DelegateCache.Instance.FactPeriodDate);
			var citationDates = AllCitations().Select(DelegateCache.Instance.CitationDate);
			var sourceDates = ((DataCollection)dataCollection).SourceCollection.SelectMany(DelegateCache.Instance.SourceDataDates);

			var dates = new List<CustomDate>();
			dates.AddRange(taskDates);
			dates.AddRange(fileDates);
			dates.AddRange(factDates);
			dates.AddRange(factPeriodDates);
			dates.AddRange(citationDates);
			dates.AddRange(sourceDates);
			return dates;
		}

		/// <summary>
		/// One AssociationFilters instance supplies all three result selectors, so setting
		/// SkipFiltering from avoid_reentrancy applies to the fact, person and spouse-link
		/// associations alike.
		/// </summary>
		private static IEnumerable<DeferredSequence<Association>> GetAssociations(object dataCollection, bool avoid_reentrancy = false)
		{
			var filters = new AssociationFilters();
			filters.SkipFiltering = avoid_reentrancy;
			var factAssociations = CollectFacts(dataCollection).SelectMany(DelegateCache.Instance.FactPairAssociations, filters.FilterAssociationByFact);
			var personAssociations = ((DataCollection)dataCollection).PeopleCollection.SelectMany(DelegateCache.Instance.PersonAssociations2, filters.FilterAssociationByPerson);
			var spouseAssociations = ((DataCollection)dataCollection).RelationshipCollection.OfType<SpouseLink>().SelectMany(DelegateCache.Instance.SpouseLinkAssociations2, filters.FilterAssociationBySpouse);
			var associations = new List<DeferredSequence<Association>>();
			associations.AddRange(factAssociations);
			associations.AddRange(personAssociations);
			associations.AddRange(spouseAssociations);
			return associations;
		}

		/// <summary>
		/// Citations come from names, facts, fact associations, person associations, persons,
		/// spouse associations, spouse links and packaged files. CollectFacts is called twice, and
		/// person citations are added before spouse-association citations, which is not the order
		/// the queries are declared in.
		/// </summary>
		private static IEnumerable<DeferredSequence<Citation>> GetCitations(object dataCollection, bool avoid_reentrancy = false)
		{
			var filters = new CitationFilters();
			filters.SkipFiltering = avoid_reentrancy;
			var nameCitations = ((DataCollection)dataCollection).PeopleCollection.SelectMany(DelegateCache.Instance.PersonNames2, DelegateCache.Instance.CreatePersonNamePair).SelectMany(DelegateCache.Instance.NamePairCitations, filters.FilterCitationByPersonName);
			var factCitations = CollectFacts(dataCollection).SelectMany(DelegateCache.Instance.FactPairCitations, filters.FilterCitationByFact);
			var factAssociationCitations = CollectFacts(dataCollection).SelectMany(DelegateCache.Instance.FactPairAssociationList, DelegateCache.Instance.CreateFactAssociationPair).SelectMany(DelegateCache.Instance.FactAssociationPairCitations, filters.FilterCitationByFactAssociation);
			var personAssociationCitations = ((DataCollection)dataCollection).PeopleCollection.SelectMany(DelegateCache.Instance.PersonAssociationList, DelegateCache.Instance.CreatePersonAssociationPair).SelectMany(DelegateCache.Instance.PersonAssociationPairCitations, filters.FilterCitationByPersonAssociation);
			var spouseAssociationCitations = ((DataCollection)dataCollection).RelationshipCollection.OfType<SpouseLink>().SelectMany(DelegateCache.Instance.SpouseLinkAssociationList, DelegateCache.Instance.CreateSpouseAssociationPair).SelectMany(DelegateCache.Instance.SpouseAssociationPairCitations, filters.FilterCitationBySpouseAssociation);
			var personCitations = ((DataCollection)dataCollection).PeopleCollection.SelectMany(DelegateCache.Instance.PersonCitations2, filters.FilterCitationByPerson);
			var spouseCitations = ((DataCollection)dataCollection).RelationshipCollection.OfType<SpouseLink>().SelectMany(DelegateCache.Instance.SpouseLinkCitations2, filters.FilterCitationBySpouse);
			var fileCitations = ((DataCollection)dataCollection).PackagedFileCollection.SelectMany(DelegateCache.Instance.PackagedFileCitations2, filters.FilterCitationByFile);

			var citations = new List<DeferredSequence<Citation>>();
			citations.AddRange(nameCitations);
			citations.AddRange(factCitations);
			citations.AddRange(factAssociationCitations);
			citations.AddRange(personAssociationCitations);
			citations.AddRange(personCitations);
			citations.AddRange(spouseAssociationCitations);
			citations.AddRange(spouseCitations);
			citations.AddRange(fileCitations);
			return citations;
		}

		private static IEnumerable<DeferredSequence<SpouseLink>> GetSpouseLinkRows(object dataCollection)
		{
			// This yields one DeferredSequence for each spouse link, created by
			// CreatePrivacyFromSpouseLink, and is not evaluated here.
			return ((DataCollection)dataCollection).RelationshipCollection.OfType<SpouseLink>().Select(DelegateCache.Instance.CreatePrivacyFromSpouseLink);
		}

		private static IEnumerable<DeferredSequence<Fact>> GetSpouseLinkFacts(object spouseLink)
		{
			// FilterFact is an instance method of the filter, so each filter object keeps its own
			// link for the lazy Select to use. A call on an object that is not a SpouseLink throws
			// InvalidCastException when the cast runs.
			var filter = new SpouseFactFilter();
			filter.SourceLink = (SpouseLink)spouseLink;
			return filter.SourceLink.Facts.Select(filter.FilterFact);
		}

		private static IEnumerable<DeferredSequence<Fact>> GetPersonFacts(object person)
		{
			// Like the spouse-link version, the filter keeps the Person for FilterFact, and a call
			// on a non-Person argument fails at the cast.
			var filter = new PersonFactFilter();
			filter.SourcePerson = (Person)person;
			return filter.SourcePerson.Facts.Select(filter.FilterFact);
		}
	}
}
