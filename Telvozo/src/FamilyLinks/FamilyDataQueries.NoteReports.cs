/*
 * Collects the notes that carry text from across the family data into a single sequence of note
 * report view models. Each kind of note owner (people and their facts, names and associations,
 * spouse and child links, citations, authors, sources, repositories and packaged files) has its
 * own pipeline. Each pipeline selects owners, pairs each owner with its notes, drops notes without
 * text and projects each pair into a report. The filters, getters, pair builders and projections
 * come from the single DelegateCache.Instance. The pipelines are joined with Concat and the result
 * passes through DistinctBy.
 */
using System.Collections.Generic;
using System.Linq;
using Telvozo.MyFamilyTree;
using Core.Linq;

namespace FamilyLinks
{
	internal partial class FamilyDataQueries
	{
		/// <summary>
		/// Returns the reports in a fixed order. The pipelines are concatenated as written, so
		/// personal notes on flagged people come first and plain person notes come last, and within
		/// each pipeline owners keep their collection order. Relationship pipelines use
		/// OfType&lt;SpouseLink&gt;() to skip every relationship that is not a spouse link.
		/// Authors, sources, repositories, packaged files and spouse links are each read by two
		/// pipelines with different getters (for example GetAuthorNotes and GetAuthorNotes2). Any
		/// reports from those pipelines that share a key are reduced by the final DistinctBy step.
		/// </summary>
		internal IEnumerable<NoteReportViewModel> BuildNoteReports()
		{
			// One shared instance supplies the predicates, getters, pair builders and projections
			// used below. Changing what counts as a note with text, or how a report is keyed,
			// means changing DelegateCache rather than this method. The one exception is the
			// repository-citation pipeline, which projects through this class's own
			// CreateNoteReport.
			var cache = DelegateCache.Instance;

			// The first argument is the whole concatenated chain and the second,
			// cache.TitledTextFromReport, is the key selector, so only one report is kept per key.
			// Each pipeline repeats the cast of dataCollection to DataCollection. The cast, the
			// reads of PeopleCollection and the other collections, and the
			// CitationsMatchingSecond() call all happen while this expression is built. With the
			// standard LINQ operators, filtering and flattening run only as the result is
			// enumerated. A SelectMany with two delegates fetches a child list and pairs the
			// parent with each child. For example, a person with three names and two notes per
			// name yields six name-note pairs before the text filter.
			return SequenceExtensions.DistinctBy(
				// Person. Personal Note
				((DataCollection)dataCollection)
				.PeopleCollection
				.Where(cache.PersonIsFlagged)
				.SelectMany(cache.PersonNotes, cache.PairPersonNote)
				.Where(cache.NoteHasText)
				.Select(cache.NoteReportForPerson)
				// Fact. Fact.Note
				.Concat(
					((DataCollection)dataCollection)
					.PeopleCollection
					.Where(cache.PersonPassesCheck)
					.SelectMany(cache.PersonFactsC, cache.PairPersonFactC)
					.SelectMany(cache.GetFactNotes, cache.CreateFactNoteItem)
					.Where(cache.HasNonBlankFactNoteText)
					.Select(cache.ToFactNoteReport)
				)
				// Fact. Fact.Association.Note
				.Concat(
					((DataCollection)dataCollection)
					.PeopleCollection
					.Where(cache.IsIncludedPersonForFacts)
					.SelectMany(cache.GetPersonFacts, cache.CreatePersonFact)
					.SelectMany(cache.GetFactAssociations, cache.CreateFactAssociationItem)
					.SelectMany(cache.GetAssociationNotes, cache.CreateAssociationNoteItem)
					.Where(cache.HasNonBlankAssociationNoteText)
					.Select(cache.ToAssociationNoteReport)
				)
				// Fact. Fact place Note
				.Concat(
					((DataCollection)dataCollection)
					.PeopleCollection
					.Where(cache.IsIncludedPersonForAssociations)
					.SelectMany(cache.GetPersonSecondaryFacts, cache.CreatePersonSecondaryFact)
					.SelectMany(cache.GetFactPlaceNotes, cache.CreateFactPlaceNoteItem)
					.Where(cache.HasNonBlankFactPlaceNoteText)
					.Select(cache.ToFactPlaceNoteReport)
				)
				// Person. Biology Note
				.Concat(
					((DataCollection)dataCollection)
					.PeopleCollection
					.Where(cache.IsIncludedPersonForPlaces)
					.SelectMany(cache.GetPersonBiologyNotes, cache.CreatePersonNoteItem)
					.Where(cache.HasNonBlankPersonNoteText)
					.Select(cache.ToBiologyNoteReport)
				)
				// Name. Name.Note
				.Concat(
					((DataCollection)dataCollection)
					.PeopleCollection
					.Where(cache.IsIncludedPersonForBiology)
					.SelectMany(cache.GetPersonNames, cache.CreatePersonNameItem)
					.SelectMany(cache.GetPersonNameNotes, cache.CreatePersonNameNoteItem)
					.Where(cache.HasNonBlankPersonNameNoteText)
					.Select(cache.ToPersonNameNoteReport)
				)
				// Relationship. Marriage.Note
				.Concat(
					((DataCollection)dataCollection)
					.RelationshipCollection
					.OfType<SpouseLink>()
					.Where(cache.IsIncludedSpouseLink)
					.SelectMany(cache.GetSpouseLinkNotes, cache.CreateSpouseLinkNoteItem)
					.Where(cache.HasNonBlankSpouseLinkNoteText)
					.Select(cache.ToSpouseLinkNoteReport)
				)
				// Relationship. Marriage.Association.Note
				.Concat(
					((DataCollection)dataCollection)
					.RelationshipCollection
					.OfType<SpouseLink>()
					.Where(cache.IsIncludedSpouseAssociation)
					.SelectMany(cache.GetSpouseLinkAssociations, cache.CreateSpouseLinkAssociationItem)
					.SelectMany(cache.GetSpouseAssociationNotes, cache.CreateSpouseAssociationNoteItem)
					.Where(cache.HasNonBlankSpouseAssociationNoteText)
					.Select(cache.ToSpouseAssociationNoteReport)
				)
				// Relationship. Marriage.Fact.Note
				.Concat(
					((DataCollection)dataCollection)
					.RelationshipCollection
					.OfType<SpouseLink>()
					.Where(cache.IsIncludedSpouseFact)
					.SelectMany(cache.GetSpouseFacts, cache.CreateSpouseFactItem)
					.SelectMany(cache.GetSpouseFactNotes, cache.CreateSpouseFactNoteItem)
					.Where(cache.HasNonBlankSpouseFactNoteText)
					.Select(cache.ToSpouseFactNoteReport)
				)
				// Relationship. Marriage.Fact.Association.Note
				.Concat(
					((DataCollection)dataCollection)
					.RelationshipCollection
					.OfType<SpouseLink>()
					.Where(cache.IsIncludedSpouseFactAssociation)
					.SelectMany(cache.GetSpouseFactsForAssociations, cache.CreateSpouseFactForAssociation)
					.SelectMany(cache.GetSpouseFactAssociations, cache.CreateSpouseFactAssociationItem)
					.SelectMany(cache.GetSpouseFactAssociationNotes, cache.CreateSpouseFactAssociationNoteItem)
					.Where(cache.HasNonBlankSpouseFactAssociationNoteText)
					.Select(cache.ToSpouseFactAssociationNoteReport)
				)
				// FamilySpouseLink.Note
				.Concat(
					((DataCollection)dataCollection)
					.PeopleCollection
					.Where(cache.IsPersonEligible)
					.SelectMany(cache.GetPersonSpouseLinks, cache.CreatePersonSpouseLinkPair)
					.SelectMany(cache.GetSpouseLinkNotes, cache.CreateLinkNotePair)
					.Where(cache.LinkNoteHasText)
					.Select(cache.LinkNoteToReport)
				)
				// FamilyChildLink.Note
				.Concat(
					((DataCollection)dataCollection)
					.PeopleCollection
					.Where(cache.IsPersonEligibleChild)
					.SelectMany(cache.GetPersonChildLinks, cache.CreatePersonChildLinkPair)
					.SelectMany(cache.GetChildLinkNotes, cache.CreateChildLinkNotePair)
					.Where(cache.ChildLinkNoteHasText)
					.Select(cache.ChildLinkNoteToReport)
				)
				// Citation.Note
				.Concat(
					CitationsMatchingSecond()
					.SelectMany(cache.GetCitationNotes, cache.CreateCitationNoteItem)
					.Where(cache.HasNonBlankCitationNoteText)
					.Select(cache.ToCitationNoteReport)
				)
				// Author. Note
				.Concat(
					((DataCollection)dataCollection)
					.AuthorCollection
					.SelectMany(cache.GetAuthorNotes, cache.CreateAuthorNoteItem)
					.Where(cache.HasNonBlankAuthorNoteText)
					.Select(cache.ToAuthorNoteReport)
				)
				// Person. Association.Note
				.Concat(
					((DataCollection)dataCollection)
					.PeopleCollection
					.Where(cache.IsIncludedPersonForDirectAssociations)
					.SelectMany(cache.GetPersonDirectAssociations, cache.CreatePersonAssociation)
					.SelectMany(cache.GetPersonAssociationNotes, cache.CreatePersonAssociationNoteItem)
					.Where(cache.HasNonBlankPersonAssociationNoteText)
					.Select(cache.ToPersonAssociationNoteReport)
				)
				// Source. Note
				.Concat(
					((DataCollection)dataCollection)
					.SourceCollection
					.SelectMany(cache.GetSourceNotes, cache.CreateSourceNoteItem)
					.Where(cache.HasNonBlankSourceNoteText)
					.Select(cache.ToSourceNoteReport)
				)
				// Source. Data Note
				.Concat(
					((DataCollection)dataCollection)
					.SourceCollection
					.SelectMany(cache.GetSourceDataNotes, cache.CreateSourceDataNoteItem)
					.Where(cache.HasNonBlankSourceDataNoteText)
					.Select(cache.ToSourceDataNoteReport)
				)
				// SourceRepositoryCitation.Note
				.Concat(
					((DataCollection)dataCollection)
					.SourceCollection
					.SelectMany(cache.GetSourceRepositories, cache.CreateSourceRepositoryItem)
					.SelectMany(cache.GetRepositoryCitationNotes, cache.CreateRepositoryCitationNoteItem)
					.Where(cache.HasNonBlankRepositoryCitationNoteText)
					.Select(CreateNoteReport)
				)
				// Repository. Note
				.Concat(
					((DataCollection)dataCollection)
					.RepositoryCollection
					.SelectMany(cache.GetRepositoryNotes, cache.CreateRepositoryNoteItem)
					.Where(cache.HasNonBlankRepositoryNoteText)
					.Select(cache.ToRepositoryNoteReport)
				)
				// PackagedFile.Note
				.Concat(
					((DataCollection)dataCollection)
					.PackagedFileCollection
					.Where(cache.IsPackagedFileExportable)
					.SelectMany(cache.GetPackagedFileNotes, cache.CreatePackagedFileNotePair)
					.Where(cache.PackagedFileNoteHasText)
					.Select(cache.PackagedFileNoteToReport)
				)
				// Relationship. Marriage.Note
				.Concat(
					((DataCollection)dataCollection)
					.RelationshipCollection
					.OfType<SpouseLink>()
					.SelectMany(cache.GetSpouseRelationNotes, cache.CreateSpouseRelationNotePair)
					.Where(cache.SpouseRelationNoteHasText)
					.Select(cache.SpouseRelationNoteToReport)
				)
				// PackagedFile.Note
				.Concat(
					((DataCollection)dataCollection)
					.PackagedFileCollection
					.SelectMany(cache.GetPackagedFileNotes2, cache.CreatePackagedFileDateNotePair)
					.Where(cache.PackagedFileDateNoteHasText)
					.Select(cache.PackagedFileDateNoteToReport)
				)
				// Author. Note
				.Concat(
					((DataCollection)dataCollection)
					.AuthorCollection
					.SelectMany(cache.GetAuthorNotes2, cache.CreateAuthorNotePair)
					.Where(cache.AuthorNoteHasText)
					.Select(cache.AuthorNoteToReport)
				)
				// Repository. Note
				.Concat(
					((DataCollection)dataCollection)
					.RepositoryCollection
					.SelectMany(cache.GetRepositoryNotes2, cache.CreateRepositoryNotePair)
					.Where(cache.RepositoryNoteHasText)
					.Select(cache.RepositoryNoteToReport)
				)
				// Source. Note
				.Concat(
					((DataCollection)dataCollection)
					.SourceCollection
					.SelectMany(cache.GetSourceNotes2, cache.CreateSourceNotePair)
					.Where(cache.SourceNoteHasText)
					.Select(cache.SourceNoteToReport)
				)
				// Person. Note
				.Concat(
					((DataCollection)dataCollection)
					.PeopleCollection
					.SelectMany(cache.GetPersonNotes, cache.CreatePersonNotePair)
					.Where(cache.PersonNoteHasText)
					.Select(cache.PersonNoteToReport)
				),
				cache.TitledTextFromReport
			);
		}
	}
}
