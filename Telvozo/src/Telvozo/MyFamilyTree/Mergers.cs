/*
 * Compares the records of an incoming family tree with those of the open tree, and folds the pairs
 * that were chosen into the open tree. GetMergeMatchGroups runs GetMergeMatches once per record
 * kind and groups each incoming record with its candidate matches, ranked by confidence.
 * MergeTrees takes the reviewed matches and builds a map from incoming ids to existing ids. It
 * adds the unpaired records, rewrites their references with RemapReferences, and sends each pair
 * through MergeUpdate to a per-kind Merge method. Those methods always write into the existing
 * record (a) and read the incoming one (b), letting the MergeOption pick a side through
 * MergeSingleSelection, MergeTenaryState, MergeList and MergeBase. All comparers and rankers are
 * shared static instances, created once in the static constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Comparers.Person;
using LiteDB;

namespace Telvozo.MyFamilyTree
{
	internal static class Mergers
	{
		/// <summary>
		/// Full-content comparers. GetMergeMatches uses them to tell an unchanged record from a
		/// changed record with the same id. The Merge methods use them to decide which list items
		/// count as the same when two lists are united.
		/// </summary>
		private static readonly IEqualityComparer<Person> personComparer;
		private static readonly IEqualityComparer<Source> sourceComparer;
		private static readonly IEqualityComparer<Repository> repositoryComparer;
		private static readonly IEqualityComparer<PackagedFile> packagedFileComparer;
		/// <summary>
		/// Passed in the id-comparer slot for packaged files in GetMergeMatchGroups, so files are
		/// split into known and new by this comparer rather than by idComparer.
		/// </summary>
		private static readonly IEqualityComparer<PackagedFile> packagedFileNameComparer;
		private static readonly IEqualityComparer<Author> authorComparer;
		/// <summary>
		/// Declared on ObjectBase. Because IEqualityComparer is contravariant, this single instance
		/// can be passed wherever an IEqualityComparer of Person, Source, Task and so on is
		/// expected.
		/// </summary>
		private static readonly IdComparer<ObjectBase> idComparer;
		private static readonly IEqualityComparer<Task> taskComparer;
		private static readonly IEqualityComparer<Name> nameComparer;
		private static readonly IEqualityComparer<Citation> citationComparer;
		private static readonly IEqualityComparer<Note> noteComparer;
		private static readonly IEqualityComparer<Fact> factComparer;
		private static readonly IEqualityComparer<Association> associationComparer;
		private static readonly IEqualityComparer<YDNA> ydnaComparer;
		private static readonly IEqualityComparer<SourceRepositoryCitation> sourceRepositoryCitationComparer;
		private static readonly IEqualityComparer<CustomUniqueId> customUniqueIdComparer;
		private static readonly IEqualityComparer<CustomTag> customTagComparer;
		private static readonly IEqualityComparer<SourceDataEvent> sourceDataEventComparer;
		/// <summary>
		/// Rankers score one incoming record against one existing record. GetMergeMatches treats a
		/// Rank below MatchConfidence.None as a candidate match, and exactly None as no match.
		/// </summary>
		private static readonly ISimilarity<Person> personSimilarityRanker;
		private static readonly ISimilarity<Repository> repositorySimilarityRanker;
		private static readonly ISimilarity<PackagedFile> packagedFileSimilarityRanker;
		private static readonly ISimilarity<Author> authorSimilarityRanker;
		private static readonly ISimilarity<Source> sourceSimilarityRanker;
		private static readonly ISimilarity<Task> taskSimilarityRanker;
		private static readonly IEqualityComparer<AtDNA> atdnaComparer;
		private static readonly IEqualityComparer<MtDNA> mtdnaComparer;

		/// <summary>
		/// Runs once before the first use of the class, so every merge and every parallel ranking
		/// query shares these same comparer and ranker instances.
		/// </summary>
		static Mergers()
		{
			personComparer = new PersonComparer(false);
			sourceComparer = new SourceComparer(false);
			repositoryComparer = new RepositoryComparer();
			packagedFileComparer = new PackagedFileComparer();
			packagedFileNameComparer = new PackagedFileNameComparer();
			authorComparer = new AuthorComparer();
			idComparer = new IdComparer<ObjectBase>();
			taskComparer = new TaskComparer();
			nameComparer = new NameComparer();
			citationComparer = new CitationComparer();
			noteComparer = new NoteComparer();
			factComparer = new FactComparer();
			associationComparer = new AssociationComparer();
			ydnaComparer = new YDNAComparer();
			atdnaComparer = new AtDNAComparer();
			mtdnaComparer = new MtDNAComparer();
			sourceRepositoryCitationComparer = new SourceRepositoryCitationComparer();
			customUniqueIdComparer = new CustomUniqueIdComparer();
			customTagComparer = new CustomTagComparer();
			sourceDataEventComparer = new SourceDataEventComparer();
			personSimilarityRanker = new PersonSimilarityRanker();
			repositorySimilarityRanker = new RepositorySimilarityRanker();
			packagedFileSimilarityRanker = new PackagedFileSimilarityRanker();
			authorSimilarityRanker = new AuthorSimilarityRanker();
			sourceSimilarityRanker = new SourceSimilarityRanker();
			taskSimilarityRanker = new TaskSimilarityRanker();
		}

		/// <summary>
		/// dc1 is the open tree and dc2 the incoming one; both must be DataCollection instances, or
		/// the casts throw. The result lists groups by kind in this order: people, repositories,
		/// packaged files, authors, sources, tasks. Within each kind, groups keep the order
		/// GetMergeMatches gives them.
		/// </summary>
		internal static List<IGrouping<ObjectBase, MergeMatch>> GetMergeMatchGroups(object dc1, object dc2)
		{
			IEnumerable<IGrouping<ObjectBase, MergeMatch>> people = GetMergeMatches(((DataCollection)dc1).PeopleCollection, ((DataCollection)dc2).PeopleCollection, personComparer, idComparer, personSimilarityRanker);
			IEnumerable<IGrouping<ObjectBase, MergeMatch>> repositories = GetMergeMatches(((DataCollection)dc1).RepositoryCollection, ((DataCollection)dc2).RepositoryCollection, repositoryComparer, idComparer, repositorySimilarityRanker);
			// Packaged files use packagedFileNameComparer in place of idComparer, so a file counts
			// as known when that comparer matches it to a current file, whatever its id.
			IEnumerable<IGrouping<ObjectBase, MergeMatch>> objects = GetMergeMatches(((DataCollection)dc1).PackagedFileCollection, ((DataCollection)dc2).PackagedFileCollection, packagedFileComparer, packagedFileNameComparer, packagedFileSimilarityRanker);
			IEnumerable<IGrouping<ObjectBase, MergeMatch>> authors = GetMergeMatches(((DataCollection)dc1).AuthorCollection, ((DataCollection)dc2).AuthorCollection, authorComparer, idComparer, authorSimilarityRanker);
			IEnumerable<IGrouping<ObjectBase, MergeMatch>> sources = GetMergeMatches(((DataCollection)dc1).SourceCollection, ((DataCollection)dc2).SourceCollection, sourceComparer, idComparer, sourceSimilarityRanker);
			IEnumerable<IGrouping<ObjectBase, MergeMatch>> tasks = GetMergeMatches(((DataCollection)dc1).TaskCollection, ((DataCollection)dc2).TaskCollection, taskComparer, idComparer, taskSimilarityRanker);

			List<IGrouping<ObjectBase, MergeMatch>> combined = new List<IGrouping<ObjectBase, MergeMatch>>();
			combined.AddRange(people);
			combined.AddRange(repositories);
			combined.AddRange(objects);
			combined.AddRange(authors);
			combined.AddRange(sources);
			combined.AddRange(tasks);
			return combined;
		}

		/// <summary>
		/// Splits the incoming records four ways and returns one group per incoming record, keyed
		/// by that record, whose elements are its MergeMatch entries. Example: current {A, B, C};
		/// incoming {A unchanged, B' with B's id but different content, D with a new id}. Then
		/// intersectById = {A, B'}, exceptById = {D}, alreadyMatched = {A}, changedById = {B'}, and
		/// availableForMatching = {B, C}. D is ranked against B and C only.
		/// </summary>
		private static IEnumerable<IGrouping<ObjectBase, MergeMatch>> GetMergeMatches<T>(ObservableCollectionBase<T> current, ObservableCollectionBase<T> incoming, IEqualityComparer<T> fullComparer, IEqualityComparer<T> idComparer, ISimilarity<T> similarity) where T : ObjectBase
		{
			// Intersect and Except use set semantics, so incoming records sharing an id collapse
			// to the first one seen.
			List<T> intersectById = incoming.Intersect(current, idComparer).ToList();
			List<T> exceptById = incoming.Except(current, idComparer).ToList();
			// A record that shares an id with a current record and also equals it under the full
			// comparer is an exact match; the rest of intersectById goes to changedById.
			List<T> alreadyMatched = intersectById.Intersect(current, fullComparer).ToList();
			List<T> changedById = intersectById.Except(current, fullComparer).ToList();
			// Only exact matches are removed here. The current counterparts of changed records
			// stay available, so a record with a new id can still be offered one of them.
			List<T> availableForMatching = current.Except(alreadyMatched, idComparer).ToList();

			// Ranks every new-id record against every available current record and keeps pairs
			// ranked below None, grouped by the incoming record. The query runs through PLINQ, so
			// group order is not fixed and the ranker is called from several threads at once.
			List<IGrouping<ObjectBase, MergeMatch>> candidates = exceptById.AsParallel().SelectMany(p => availableForMatching.Select(o => similarity.GetMatchRank(p, o))
																						.Where(r => r.Rank < MatchConfidence.None))
										.GroupBy(r => r.NewItem).ToList();
			// A new-id record is unmatched when every rank against the available records is None.
			// When nothing is available, All returns true, so every new-id record lands here and
			// candidates is empty. The ranks are computed again here rather than reused from the
			// query above.
			List<T> unmatched = exceptById.AsParallel().Where(p => availableForMatching.All(o => similarity.GetMatchRank(p, o).Rank == MatchConfidence.None)).ToList();

			List<IGrouping<ObjectBase, MergeMatch>> ret = new List<IGrouping<ObjectBase, MergeMatch>>();
			// Each unmatched record becomes a one-element group with a null ExistingItem.
			// MergeTrees reads that null as "add as new".
			ret.AddRange(unmatched.Select(p => new MergeMatch
			{
				NewItem = p,
				ExistingItem = null,
				Rank = MatchConfidence.None
			}).GroupBy(r => r.NewItem).ToList());
			ret.AddRange(candidates);
			// A changed record is paired with the first current record sharing its id, ranked
			// Adequate.
			ret.AddRange(changedById.Select(p => new MergeMatch
			{
				NewItem = p,
				ExistingItem = current.First(i => idComparer.Equals(p, i)),
				Rank = MatchConfidence.Adequate
			}).GroupBy(r => r.NewItem).ToList());
			// Exact matches are paired with their same-id current record and ranked Exact.
			ret.AddRange(alreadyMatched.Select(p => new MergeMatch
			{
				NewItem = p,
				ExistingItem = current.First(i => idComparer.Equals(p, i)),
				Rank = MatchConfidence.Exact
			}).GroupBy(r => r.NewItem).ToList());
			// The order is unmatched, ranked candidates, changed-by-id, then exact.
			return ret;
		}

		/// <summary>
		/// Dispatches one reviewed pair to the Merge method for its kind, using the option chosen
		/// on the view model. The as-casts give null when the items are of another type, and a
		/// MatchType with no case does nothing. Only people receive updatedIds, because only
		/// MergePerson rewires relationships and witnesses.
		/// </summary>
		internal static void MergeUpdate(object viewModel, Dictionary<string, string> updatedIds)
		{
			MatchViewModel mvm = (MatchViewModel)viewModel;
			switch (mvm.Type)
			{
				case MatchType.Person:
					MergePerson(mvm.SelectedObject.ExistingItem as Person, mvm.SelectedObject.NewItem as Person, updatedIds, mvm.Option);
					break;
				case MatchType.Task:
					MergeTask(mvm.SelectedObject.ExistingItem as Task, mvm.SelectedObject.NewItem as Task, mvm.Option);
					break;
				case MatchType.Multimedia:
					MergePackagedFile(mvm.SelectedObject.ExistingItem as PackagedFile, mvm.SelectedObject.NewItem as PackagedFile, mvm.Option);
					break;
				case MatchType.Repository:
					MergeRepository(mvm.SelectedObject.ExistingItem as Repository, mvm.SelectedObject.NewItem as Repository, mvm.Option);
					break;
				case MatchType.Author:
					MergeAuthor(mvm.SelectedObject.ExistingItem as Author, mvm.SelectedObject.NewItem as Author, mvm.Option);
					break;
				case MatchType.Source:
					MergeSource(mvm.SelectedObject.ExistingItem as Source, mvm.SelectedObject.NewItem as Source, mvm.Option);
					break;
			}
		}

		/// <summary>
		/// Merges the reviewed records of the incoming tree into the open one. A record with no
		/// match joins the open tree as it is, its references put through the ids of the pairing;
		/// a matched one goes through MergeUpdate with its option, its id standing for the id of
		/// the record it is paired with, and the references it hands on go through the ids of
		/// the pairing first. Then each link of the incoming tree joins the open tree
		/// between the people it now joins, unless the open tree has that link already, the story
		/// files the open tree now names and lacks come from the incoming tree's database, and the
		/// people's links are listed again.
		/// </summary>
		internal static void MergeTrees(IList<MatchViewModel> matches, DataCollection current, DataCollection incoming, LiteDatabase currentDatabase, LiteDatabase incomingDatabase)
		{
			// A match counts as paired when a current record was selected for it; every other
			// match is added as new.
			List<MatchViewModel> paired = matches.Where(m => m.SelectedObject.ExistingItem != null).ToList();
			// Maps each incoming id to the id of the open-tree record it merges into. ToDictionary
			// throws if two paired matches carry the same incoming id.
			Dictionary<string, string> updatedIds = paired.ToDictionary(m => m.SelectedObject.NewItem.Id, m => m.SelectedObject.ExistingItem.Id);
			// Unpaired records are added by the runtime type of their group key. A key of any
			// other type is not added, but its references are still remapped.
			foreach (MatchViewModel match in matches.Except(paired))
			{
				switch (match.Match.Key)
				{
					case Person person: current.PeopleCollection.Add(person); break;
					case Repository repository: current.RepositoryCollection.Add(repository); break;
					case PackagedFile file: current.PackagedFileCollection.Add(file); break;
					case Author author: current.AuthorCollection.Add(author); break;
					case Source source: current.SourceCollection.Add(source); break;
					case Task task: current.TaskCollection.Add(task); break;
				}
				// Remapping after the add rewrites references to incoming records that were
				// paired, so the added record points at the open tree's versions.
				RemapReferences(match.Match.Key, updatedIds);
			}
			// References are remapped before MergeUpdate, so any list items copied into the
			// existing record already carry open-tree ids.
			foreach (MatchViewModel match in paired)
			{
				RemapReferences(match.SelectedObject.NewItem, updatedIds);
				MergeUpdate(match, updatedIds);
			}
			// The link objects themselves move into the open tree. ToList takes a snapshot of the
			// incoming collection first, so the loop does not enumerate it while links are handed
			// over.
			foreach (RelationshipLink link in incoming.RelationshipCollection.ToList())
			{
				string id1, id2;
				// An end whose incoming id was paired is looked up by its open-tree id; an
				// unpaired end keeps its own id, which resolves to the record added above.
				Person person1 = current.PeopleCollection.Find(updatedIds.TryGetValue(link.Person1Id, out id1) ? id1 : link.Person1Id, null);
				Person person2 = current.PeopleCollection.Find(updatedIds.TryGetValue(link.Person2Id, out id2) ? id2 : link.Person2Id, null);
				// A link is skipped when either person is missing from the open tree, or when a
				// link of the exact same runtime type already involves both people.
				if (person1 == null || person2 == null
					|| current.RelationshipCollection.Any(l => l.GetType() == link.GetType() && l.InvolvesPerson(person1) && l.InvolvesPerson(person2)))
				{
					continue;
				}
				// The link's person references are replaced with the open-tree instances before it
				// is added.
				link.Person1 = person1;
				link.Person2 = person2;
				RemapReferences(link, updatedIds);
				current.RelationshipCollection.Add(link);
			}
			// Collects every story and annotations file id named by the open tree's people, now
			// including merged and added people, that is not yet stored in the open database.
			// Distinct ensures each file is copied once.
			foreach (string fileId in current.PeopleCollection.SelectMany(p => new[] { p.Story.FileId, p.Story.AnnotationsFileId })
				.Where(id => !string.IsNullOrEmpty(id) && currentDatabase.FileStorage.FindById(id) == null).Distinct().ToList())
			{
				// A file missing from the incoming database as well is skipped, and the person
				// keeps its id.
				LiteFileInfo file = incomingDatabase.FileStorage.FindById(fileId);
				if (file != null)
				{
					// The read stream is disposed once the upload has copied it.
					using (LiteFileStream stream = file.OpenRead())
					{
						// The file is stored under the same id and filename, so the person's story
						// ids resolve unchanged in the open database.
						currentDatabase.FileStorage.Upload(fileId, file.Filename, stream);
					}
				}
			}
			// Runs last, after every record and link has been added or merged.
			global::FamilyTreeLoading.FamilyTreeLoader2.LoadFamilyTree(current);
		}

		/// <summary>
		/// The ids a record added by a merge holds (its citations' sources, its media and authors,
		/// its primary photo and family crest, its ancestral and descendant interests, its facts'
		/// parents, its witnesses and associated people, its couples', a source's repositories, a
		/// task's source, repository and people, a photo's parent, and the citations of its notes
		/// and of its parts' notes) are put through the ids of the pairing;
		/// so are those of a paired incoming record before MergeUpdate, which leaves the open
		/// tree's own ids as they are and unites a paired id with its open-tree one only once.
		/// </summary>
		private static void RemapReferences(ObjectBase record, Dictionary<string, string> updatedIds)
		{
			// Null ids and ids with no entry in the map come back unchanged.
			string Remapped(string id) => id != null && updatedIds.TryGetValue(id, out string mapped) ? mapped : id;
			// ToList materialises the remapped ids before Refresh rewrites the collection, so the
			// lazy Select never enumerates the collection while it is being changed.
			void RemapIds(ICollection<string> ids) => CollectionExtensions.Refresh(ids, ids.Select(Remapped).ToList());
			// RemapCitations and RemapNotes call each other, because notes hold citations and
			// citations hold notes. The recursion ends where a note or citation has no nested
			// notes.
			void RemapCitations(CitationCollection citations)
			{
				foreach (Citation citation in citations.Citations)
				{
					citation.Source = Remapped(citation.Source);
					RemapIds(citation.Multimedia);
					RemapNotes(citation);
				}
			}
			void RemapNotes(ObjectBaseWithNote withNote)
			{
				foreach (Note note in withNote.Notes.Notes) RemapCitations(note.Citations);
			}

			// These start empty, so records that are neither a person nor a spouse link skip the
			// fact and association loops below.
			IEnumerable<Fact> facts = Enumerable.Empty<Fact>();
			IEnumerable<Association> associations = Enumerable.Empty<Association>();
			// Runs for any record that carries notes, before the per-kind cases below.
			if (record is ObjectBaseWithNote noted)
			{
				RemapNotes(noted);
			}
			if (record is ObjectWithMultimediaItemBase withMultimedia)
			{
				RemapIds(withMultimedia.Multimedia);
			}
			switch (record)
			{
				case Person person:
					person.PrimaryImageId = Remapped(person.PrimaryImageId);
					person.FamilyCrestId = Remapped(person.FamilyCrestId);
					RemapIds(person.Authors);
					RemapIds(person.AncestralInterests);
					RemapIds(person.DescendantInterests);
					RemapCitations(person.Citations);
					foreach (Name name in person.Names.Names)
					{
						RemapCitations(name.Citations);
						RemapNotes(name);
					}
					foreach (SpouseRelationship couple in person.SpouseRelationships)
					{
						RemapIds(couple.Multimedia);
						RemapIds(couple.Authors);
						RemapCitations(couple.Citations);
						RemapNotes(couple);
					}
					// AllFacts is used here, so every fact the person exposes through it is
					// covered by the fact loop.
					facts = person.AllFacts;
					associations = person.Associations;
					break;
				case SpouseLink spouseLink:
					RemapIds(spouseLink.Authors);
					RemapCitations(spouseLink.Citations);
					facts = spouseLink.Facts;
					associations = spouseLink.Associations;
					break;
				case PackagedFile file:
					RemapCitations(file.Citations);
					// Only photos carry a parent id, so other packaged files skip this step.
					if (file is Photo photo) photo.ParentId = Remapped(photo.ParentId);
					break;
				case Source source:
					foreach (SourceRepositoryCitation repository in source.Repositories)
					{
						repository.Repository = Remapped(repository.Repository);
						RemapNotes(repository);
					}
					break;
				case Task task:
					task.SourceId = Remapped(task.SourceId);
					task.RepositoryId = Remapped(task.RepositoryId);
					RemapIds(task.People);
					break;
			}
			foreach (Fact fact in facts)
			{
				fact.ParentId = Remapped(fact.ParentId);
				fact.OtherParentId = Remapped(fact.OtherParentId);
				RemapIds(fact.Multimedia);
				RemapCitations(fact.Citations);
				RemapNotes(fact);
				foreach (FactWitness witness in fact.Witnesses)
				{
					witness.PersonId = Remapped(witness.PersonId);
					RemapCitations(witness.Citations);
					RemapNotes(witness);
				}
				// Associations attached to facts join the record's own associations, so the single
				// loop below rewrites both.
				associations = associations.Concat(fact.Associations);
			}
			foreach (Association association in associations)
			{
				association.PersonId = Remapped(association.PersonId);
				RemapCitations(association.Citations);
				RemapNotes(association);
			}
		}

		/// <summary>
		/// Generic fallback used for enums and other values. Keep and MergeWithExisting return the
		/// existing value a; Replace and MergeWithDuplicate return the incoming value b. An unknown
		/// option falls to default and keeps a.
		/// </summary>
		private static T MergeSingleSelection<T>(T a, T b, MergeOption userDecision)
		{
			switch (userDecision)
			{
				default:
				case MergeOption.Keep:
				case MergeOption.MergeWithExisting:
					return a;
				case MergeOption.Replace:
				case MergeOption.MergeWithDuplicate:
					return b;
			}
		}

		/// <summary>
		/// Merges an enum with an "unknown" value. Callers pass a = the unknown value, b =
		/// existing, c = incoming. Both merge options take their preferred side unless it is
		/// unknown. Example: existing Gender NotYetKnown, incoming Male. MergeWithExisting finds b
		/// equal to a and returns c (Male); Keep returns b (NotYetKnown).
		/// </summary>
		private static T MergeTenaryState<T>(T a, T b, T c, MergeOption userDecision)
		{
			// Enum.Parse on the text form turns the generic values into Enum objects so they can
			// be compared with Equals. T must be an enum type, or Parse throws.
			Enum ea = (Enum)Enum.Parse(typeof(T), a.ToString());
			Enum eb = (Enum)Enum.Parse(typeof(T), b.ToString());
			Enum ec = (Enum)Enum.Parse(typeof(T), c.ToString());

			switch (userDecision)
			{
				case MergeOption.MergeWithDuplicate:
					if (!Equals(ec, ea))
					{
						return c;
					}
					return b;
				case MergeOption.MergeWithExisting:
					if (!Equals(eb, ea))
					{
						return b;
					}
					return c;
				case MergeOption.Replace:
					return c;
				default:
				case MergeOption.Keep:
					return b;
			}
		}

		/// <summary>
		/// Both merge options treat null as missing and fall back to the other side. Example:
		/// existing null, incoming 3.5. MergeWithExisting returns 3.5; Keep returns null; Replace
		/// always returns the incoming value, even null.
		/// </summary>
		private static double? MergeSingleSelection(double? a, double? b, MergeOption userDecision)
		{
			switch (userDecision)
			{
				case MergeOption.MergeWithDuplicate:
					return b ?? a;
				case MergeOption.MergeWithExisting:
					return a ?? b;
				case MergeOption.Replace:
					return b;
				default:
				case MergeOption.Keep:
					return a;
			}
		}

		/// <summary>
		/// Same rule as the double overload: the merge options fill in a null from the other side,
		/// Replace takes the incoming value and Keep takes the existing one.
		/// </summary>
		private static int? MergeSingleSelection(Nullable<int> a, Nullable<int> b, MergeOption userDecision)
		{
			switch (userDecision)
			{
				case MergeOption.MergeWithDuplicate:
					return b ?? a;
				case MergeOption.MergeWithExisting:
					return a ?? b;
				case MergeOption.Replace:
					return b;
				default:
				case MergeOption.Keep:
					return a;
			}
		}

		/// <summary>
		/// A float has no "missing" value, so each merge option simply picks one side, as in the
		/// generic overload.
		/// </summary>
		private static float MergeSingleSelection(float a, float b, MergeOption userDecision)
		{
			switch (userDecision)
			{
				default:
				case MergeOption.Keep:
				case MergeOption.MergeWithExisting:
					return a;
				case MergeOption.Replace:
				case MergeOption.MergeWithDuplicate:
					return b;
			}
		}

		/// <summary>
		/// Null dates are filled from the other side under both merge options, as in the other
		/// nullable overloads.
		/// </summary>
		private static DateTime? MergeSingleSelection(DateTime? a, DateTime? b, MergeOption userDecision)
		{
			switch (userDecision)
			{
				case MergeOption.MergeWithDuplicate:
					return b ?? a;
				case MergeOption.MergeWithExisting:
					return a ?? b;
				case MergeOption.Replace:
					return b;
				default:
				case MergeOption.Keep:
					return a;
			}
		}

		/// <summary>
		/// Plain flags cannot be missing, so each option picks one side outright.
		/// </summary>
		private static bool MergeSingleSelection(bool a, bool b, MergeOption userDecision)
		{
			switch (userDecision)
			{
				default:
				case MergeOption.Keep:
				case MergeOption.MergeWithExisting:
					return a;
				case MergeOption.Replace:
				case MergeOption.MergeWithDuplicate:
					return b;
			}
		}

		/// <summary>
		/// Null and empty count as missing. Example: existing "", incoming "Smith".
		/// MergeWithExisting returns "Smith"; MergeWithDuplicate returns "Smith"; with existing
		/// "Jones", MergeWithDuplicate still returns "Smith". Replace returns the incoming value
		/// even when it is empty.
		/// </summary>
		private static string MergeSingleSelection(string a, string b, MergeOption userDecision)
		{
			switch (userDecision)
			{
				default:
				case MergeOption.Keep:
					return (string)a;
				case MergeOption.MergeWithDuplicate:
					if (string.IsNullOrEmpty((string)b))
					{
						return (string)a;
					}
					return (string)b;
				case MergeOption.MergeWithExisting:
					if (string.IsNullOrEmpty((string)a))
					{
						return (string)b;
					}
					return (string)a;

				case MergeOption.Replace:
					return (string)b;
			}
		}

		/// <summary>
		/// Rewrites existing in place from the chosen side. Under both merge options it then tidies
		/// facts and names: pristine duplicates are dropped and primary flags fixed. Keep and
		/// Replace stop after the refresh.
		/// </summary>
		private static void MergeList<T>(ICollection<T> existing, ICollection<T> candidate, IEqualityComparer<T> comparer, MergeOption userDecision) where T : ObjectBase
		{
			// Two empty lists leave nothing to merge or tidy.
			if (!existing.Any() && !candidate.Any()) return;
			IEnumerable<T> merged;
			switch (userDecision)
			{
				case MergeOption.MergeWithExisting:
				case MergeOption.MergeWithDuplicate:
					// Union yields the existing items first, then incoming items the comparer
					// finds different from every item already yielded. The objects themselves are
					// shared, not copied.
					merged = existing.Union(candidate, comparer).ToList();
					// Items the comparer judged different can still share an Id. Every item after
					// the first with a given Id gets a new encoded Guid, so ids stay unique within
					// the list.
					foreach (T s in merged.GroupBy(grp => grp.Id).SelectMany(grp => grp.Skip(1)))
					{
						s.Id = GuidEncoder.Encode(Guid.NewGuid());
					}
					// MergeFactList and MergeNameList adjust primary flags on the original
					// sequences. Because Union returned the same objects, those flags appear in
					// merged.
					if (typeof(T) == typeof(Fact))
					{
						MergeFactList(existing.Cast<Fact>(), candidate.Cast<Fact>(), (IEqualityComparer<Fact>)comparer, userDecision);
					}
					else if (typeof(T) == typeof(Name))
					{
						MergeNameList(existing.Cast<Name>(), candidate.Cast<Name>(), (IEqualityComparer<Name>)comparer, userDecision);
					}
					break;
				case MergeOption.Replace:
					merged = candidate;
					break;
				default:
				case MergeOption.Keep:
					merged = existing;
					break;
			}

			// ToList materialises merged before Refresh replaces the contents of existing. Under
			// Keep, merged is existing itself, and this snapshot lets that case work too.
			CollectionExtensions.Refresh(existing, merged.ToList());

			// Only the two merge options have combined two lists that may now hold placeholders or
			// clashing primaries.
			if (userDecision != MergeOption.MergeWithExisting && userDecision != MergeOption.MergeWithDuplicate)
			{
				return;
			}

			// A copy from CreatePristineFact holds only type, tag, primary flag, blank-text notes,
			// time when no date parts are set, and ages for family facts. Facts that factComparer
			// finds equal to that copy count as pristine.
			if (typeof(T) == typeof(Fact))
			{
				IEnumerable<Fact> factsExisting = existing.Cast<Fact>();
				// Checked per tag. Example: one tag has a filled fact and an empty placeholder, so
				// the placeholder goes. When both facts are pristine, the first one is kept.
				foreach (IGrouping<string, Fact> grp in factsExisting.GroupBy(i => i.Tag))
				{
					int count = grp.Count();
					if (count > 1)
					{
						// ToList fixes the list before anything is removed from existing, which
						// this grouping reads from.
						List<T> filteredPristine = grp.Where(f => ((ObjectBaseComparer<Fact>)factComparer).Equals(f, CreatePristineFact<T>(f)))
														.Cast<T>().ToList();
						// Fewer pristine facts than facts means at least one fact has content, so
						// every pristine fact of that tag can go.
						if (filteredPristine.Count < count)
						{
							CollectionExtensions.Remove(existing, filteredPristine);
						}
						else
						{
							//Is of uncertain value. Remove, but preserve an example.
							CollectionExtensions.Remove(existing, filteredPristine.Skip(1));
						}
					}
				}

				// After pruning, every tag group must have a primary fact. When none does, the
				// first fact of the group is made primary.
				List<Fact> mergedFacts = existing.Cast<Fact>().ToList();
				foreach (IGrouping<string, Fact> grp in mergedFacts.GroupBy(i => i.Tag))
				{
					if (grp.All(i => !i.IsPrimary))
					{
						Fact primary = grp.First();
						// The property change is made with events suppressed. The loop below then
						// raises "Changed" once for every fact, whether it was altered or not.
						primary.SuspendPropertyChangedEvent = true;
						primary.IsPrimary = true;
						primary.SuspendPropertyChangedEvent = false;
					}
				}
				foreach (Fact f in mergedFacts)
				{
					f.OnPropertyChanged("Changed");
				}
			}
			else if (typeof(T) == typeof(Name))
			{
				// Pristine names are those nameComparer finds equal to a blank name that keeps
				// only the primary flag and blank-text notes. With more than one, all of them are
				// removed; with one or none, Skip(1) removes nothing.
				List<T> mergedNames = existing.Cast<Name>().Where(nn => ((ObjectBaseComparer<Name>)nameComparer).Equals(nn, CreatePristineName<T>(nn))).Cast<T>().ToList();
				if (mergedNames.Count > 1)
				{
					CollectionExtensions.Remove(existing, mergedNames);
				}
				else
				{
					CollectionExtensions.Remove(existing, mergedNames.Skip(1));
				}
				// If no remaining name is primary, the first one is made primary. An empty list is
				// left as is.
				List<Name> currentNames = existing.Cast<Name>().ToList();
				if (currentNames.All(i => !i.IsPrimary))
				{
					Name incomingPrimary = currentNames.FirstOrDefault();
					if (incomingPrimary != null)
					{
						incomingPrimary.IsPrimary = true;
					}
				}
			}
		}

		/// <summary>
		/// Unites, replaces or keeps a list through the given comparer, and writes the result back
		/// into a in place. Unlike MergeList, it does not reassign Ids and does no clean-up.
		/// </summary>
		private static void MergeBase<T>(ICollection<T> a, ICollection<T> b, IEqualityComparer<T> comparer, MergeOption userDecision)
		{
			if (!a.Any() && !b.Any()) return;
			IEnumerable<T> merged;
			switch (userDecision)
			{
				case MergeOption.MergeWithExisting:
				case MergeOption.MergeWithDuplicate:
					merged = a.Union(b, comparer);
					break;
				case MergeOption.Replace:
					merged = b;
					break;
				default:
				case MergeOption.Keep:
					merged = a;
					break;
			}
			CollectionExtensions.Refresh(a, merged.ToList());
		}

		/// <summary>
		/// Same as MergeList up to the refresh (Id reassignment and primary-flag fixes included)
		/// but without the pruning pass. MergePerson uses it for associations.
		/// </summary>
		private static void MergeObjectList<T>(IList<T> a, IList<T> b, IEqualityComparer<T> comparer, MergeOption userDecision) where T : ObjectBase
		{
			if (!a.Any() && !b.Any()) return;
			IEnumerable<T> merged;
			switch (userDecision)
			{
				case MergeOption.MergeWithExisting:
				case MergeOption.MergeWithDuplicate:
					merged = a.Union(b, comparer).ToList();
					foreach (T s in merged.GroupBy(grp => grp.Id).SelectMany(grp => grp.Skip(1)))
					{
						s.Id = GuidEncoder.Encode(Guid.NewGuid());
					}
					if (typeof(T) == typeof(Fact))
					{
						MergeFactList(a.Cast<Fact>(), b.Cast<Fact>(), (IEqualityComparer<Fact>)comparer, userDecision);
					}
					else if (typeof(T) == typeof(Name))
					{
						MergeNameList(a.Cast<Name>(), b.Cast<Name>(), (IEqualityComparer<Name>)comparer, userDecision);
					}
					break;
				case MergeOption.Replace:
					merged = b;
					break;
				default:
				case MergeOption.Keep:
					merged = a;
					break;
			}
			CollectionExtensions.Refresh(a, merged.ToList());
		}

		/// <summary>
		/// Merges lists of id strings with ordinal equality. Distinct also runs under Keep and
		/// Replace, so duplicates collapse whatever the option. Example: a = {x, y, x}; under Keep
		/// it becomes {x, y}.
		/// </summary>
		private static void MergeBase(ICollection<string> a, ICollection<string> b, MergeOption userDecision)
		{
			if (!a.Any() && !b.Any()) return;
			IEnumerable<string> merged;
			switch (userDecision)
			{
				case MergeOption.MergeWithExisting:
				case MergeOption.MergeWithDuplicate:
					merged = a.Union(b);
					break;
				case MergeOption.Replace:
					merged = b;
					break;
				default:
				case MergeOption.Keep:
					merged = a;
					break;
			}
			CollectionExtensions.Refresh(a, merged.Distinct().ToList());
		}

		/// <summary>
		/// Picks the story file id through the string rules. Hashes and save times are tied to the
		/// file, so they are copied from the incoming story only when the chosen id differs from
		/// the existing one. Example: existing id empty, incoming "f1" under MergeWithExisting
		/// takes "f1" and the incoming hashes and save times.
		/// </summary>
		private static void MergeStory(object a, object b, MergeOption userDecision)
		{
			string filename = MergeSingleSelection(((Story)a).FileId, ((Story)b).FileId, userDecision);

			if (((Story)a).FileId != filename)
			{
				((Story)a).FileId = filename;
				((Story)a).AnnotationsHash = ((Story)b).AnnotationsHash;
				((Story)a).StoryHash = ((Story)b).StoryHash;
				((Story)a).AnnotationFileLastSaved = ((Story)b).AnnotationFileLastSaved;
				((Story)a).StoryFileLastSaved = ((Story)b).StoryFileLastSaved;
			}
		}

		/// <summary>
		/// Both privacy flags follow the bool rule: the merge options pick a side rather than
		/// combining the flags.
		/// </summary>
		private static void MergePrivacy(object a, object b, MergeOption userDecision)
		{
			((Privacy)a).IsReadOnly = MergeSingleSelection(((Privacy)a).IsReadOnly, ((Privacy)b).IsReadOnly, userDecision);
			((Privacy)a).IsPrivate = MergeSingleSelection(((Privacy)a).IsPrivate, ((Privacy)b).IsPrivate, userDecision);
		}

		/// <summary>
		/// Each trait treats NotYetKnown, or Blank for media type, as missing under the merge
		/// options; see MergeTenaryState.
		/// </summary>
		private static void MergeBiology(object a, object b, MergeOption userDecision)
		{
			((Biology)a).Gender = MergeTenaryState(Gender.NotYetKnown, ((Biology)a).Gender, ((Biology)b).Gender, userDecision);
			((Biology)a).HairColor = MergeTenaryState(HairColor.NotYetKnown, ((Biology)a).HairColor, ((Biology)b).HairColor, userDecision);
			((Biology)a).LeftEyeColor = MergeTenaryState(EyeColor.NotYetKnown, ((Biology)a).LeftEyeColor, ((Biology)b).LeftEyeColor, userDecision);
			((Biology)a).RightEyeColor = MergeTenaryState(EyeColor.NotYetKnown, ((Biology)a).RightEyeColor, ((Biology)b).RightEyeColor, userDecision);
			((Biology)a).BloodGroup = MergeTenaryState(BloodGroup.NotYetKnown, ((Biology)a).BloodGroup, ((Biology)b).BloodGroup, userDecision);

			// The DNA lists go through MergeList, so they get the same Id reassignment as any
			// other list.
			MergeList(((Biology)a).YDNA, ((Biology)b).YDNA, (IEqualityComparer<YDNA>)ydnaComparer, userDecision);
			MergeList(((Biology)a).AtDNA, ((Biology)b).AtDNA, (IEqualityComparer<AtDNA>)atdnaComparer, userDecision);
			MergeList(((Biology)a).MtDNA, ((Biology)b).MtDNA, (IEqualityComparer<MtDNA>)mtdnaComparer, userDecision);

			// The Biology object is cast to ObjectBaseWithNote, so it must carry notes, or the
			// cast throws.
			MergeList(((ObjectBaseWithNote)a).Notes.Notes, ((ObjectBaseWithNote)b).Notes.Notes, (IEqualityComparer<Note>)noteComparer, userDecision);
		}

		/// <summary>
		/// MergeWithDuplicate and MergeWithExisting both replay the incoming links onto the existing
		/// person, and the option decides which side's link details are preferred. Keep leaves
		/// every link untouched.
		/// </summary>
		private static void MergeRelationships(object a, object b, Dictionary<string, string> idMap, MergeOption userDecision)
		{
			switch (userDecision)
			{
				case MergeOption.Replace:
					ReplaceRelationships(a, b, idMap);
					return;
				case MergeOption.MergeWithDuplicate:
					MergeRelationshipsWhere(a, b, userDecision, idMap);
					return;
				case MergeOption.MergeWithExisting:
					MergeRelationshipsWhere(a, b, userDecision, idMap);
					return;
				default:
				case MergeOption.Keep:
					return;
			}
		}

		/// <summary>
		/// For each incoming relationship of b, finds the relative and the existing person in the
		/// open tree by mapped ids. Pairs whose mirror entries both exist are merged into both;
		/// otherwise a mirrored pair is built from the incoming link. Relationships whose relative
		/// cannot be found are skipped.
		/// </summary>
		private static void MergeRelationshipsWhere(object a, object b, MergeOption userDecision, Dictionary<string, string> idMap)
		{
			foreach (Relationship rel in ((Person)b).Relationships)
			{
				string relativeId;
				Person relative = Data.Instance.People.Find(idMap.TryGetValue(rel.PersonId, out relativeId) ? relativeId : rel.PersonId, null);
				string targetId;
				// a is the existing record, so its id usually has no entry in the map and is
				// looked up as it is.
				Person target = Data.Instance.People.Find(idMap.TryGetValue(((ObjectBase)a).Id, out targetId) ? targetId : ((ObjectBase)a).Id, null);
				if (relative == null || target == null)
				{
					continue;
				}

				// An incoming child link becomes a parent entry on the relative and a child entry
				// on the existing person. Notes and the modifier are merged into each side
				// separately.
				if (rel is ChildRelationship childLink)
				{
					ParentRelationship relativeParent = relative.GetParentRelationship(target);
					ChildRelationship targetChild = target.GetChildRelationship(relative);
					// A new pair is added when either mirror entry is missing, even if the other
					// one already exists.
					if (relativeParent != null && targetChild != null)
					{
						MergeList(relativeParent.Notes.Notes, childLink.Notes.Notes, noteComparer, userDecision);
						relativeParent.ParentChildModifier = MergeSingleSelection(relativeParent.ParentChildModifier, childLink.ParentChildModifier, userDecision);
						MergeList(targetChild.Notes.Notes, childLink.Notes.Notes, noteComparer, userDecision);
						targetChild.ParentChildModifier = MergeSingleSelection(targetChild.ParentChildModifier, childLink.ParentChildModifier, userDecision);
					}
					else
					{
						relative.Relationships.Add(new ParentRelationship(target, childLink));
						target.Relationships.Add(new ChildRelationship(relative, childLink));
					}
				}
				else if (rel is ParentRelationship parentLink)
				{
					// Mirrors the child case with the roles swapped. Only the existing person's
					// parent entry also merges link notes and status.
					ChildRelationship relativeChild = relative.GetChildRelationship(target);
					ParentRelationship targetParent = target.GetParentRelationship(relative);
					if (relativeChild != null && targetParent != null)
					{
						MergeList(relativeChild.Notes.Notes, parentLink.Notes.Notes, noteComparer, userDecision);
						relativeChild.ParentChildModifier = MergeSingleSelection(relativeChild.ParentChildModifier, parentLink.ParentChildModifier, userDecision);
						MergeList(targetParent.Notes.Notes, parentLink.Notes.Notes, noteComparer, userDecision);
						targetParent.ParentChildModifier = MergeSingleSelection(targetParent.ParentChildModifier, parentLink.ParentChildModifier, userDecision);
						MergeList(targetParent.LinkNotes.Notes, parentLink.LinkNotes.Notes, noteComparer, userDecision);
						targetParent.Status = MergeSingleSelection(targetParent.Status, parentLink.Status, userDecision);
					}
					else
					{
						relative.Relationships.Add(new ChildRelationship(target, parentLink));
						target.Relationships.Add(new ParentRelationship(relative, parentLink));
					}
				}
				else if (rel is SpouseRelationship spouseLink)
				{
					// Both spouse entries receive the full merge of citations, notes, facts,
					// media, authors, privacy, child count and modifier from the single incoming
					// link.
					SpouseRelationship relativeSpouse = relative.GetSpouseRelationship(target);
					SpouseRelationship targetSpouse = target.GetSpouseRelationship(relative);
					if (relativeSpouse != null && targetSpouse != null)
					{
						// MergeList rewrites only the existing side's lists, so merging into both
						// spouse entries leaves the incoming link unchanged.
						foreach (SpouseRelationship s in new[] { relativeSpouse, targetSpouse })
						{
							MergeList(s.Citations.Citations, spouseLink.Citations.Citations, citationComparer, userDecision);
							MergeList(s.Notes.Notes, spouseLink.Notes.Notes, noteComparer, userDecision);
							MergeList(s.LinkNotes.Notes, spouseLink.LinkNotes.Notes, noteComparer, userDecision);
							MergeList(s.Facts, spouseLink.Facts, factComparer, userDecision);
							MergeList(s.LDSFacts, spouseLink.LDSFacts, factComparer, userDecision);
							MergeBase(s.Multimedia, spouseLink.Multimedia, userDecision);
							MergeBase(s.Authors, spouseLink.Authors, userDecision);
							MergeBase(s.Multimedia, spouseLink.Multimedia, userDecision);
							MergePrivacy(s.Privacy, spouseLink.Privacy, userDecision);
							s.NumberOfChildren = MergeSingleSelection(s.NumberOfChildren, spouseLink.NumberOfChildren, userDecision);
							s.SpouseModifier = MergeSingleSelection(s.SpouseModifier, spouseLink.SpouseModifier, userDecision);
						}
					}
					else
					{
						relative.Relationships.Add(new SpouseRelationship(target, spouseLink));
						target.Relationships.Add(new SpouseRelationship(relative, spouseLink));
					}
				}
			}
		}

		/// <summary>
		/// Rebuilds the person's relationships from b. It clears the person's own entries, removes
		/// every entry elsewhere that points back at the person, then adds mirrored pairs for each
		/// incoming link whose relative is found.
		/// </summary>
		private static void ReplaceRelationships(object a, object b, Dictionary<string, string> idMap)
		{
			// Looks up the existing person by its own id, without the id map.
			Person person = Data.Instance.People.Find(((ObjectBase)a).Id, null);
			person.Relationships.Clear();

			// Finds every person with entries pointing at this person. The Select is lazy, and
			// each person's entries are removed only after that person's own group has been read.
			var linked = Data.Instance.People.Select(p => new
			{
				p,
				rels = p.Relationships.Where(rel => rel.PersonId == person.Id)
			}).Where(t => t.rels.Any()).Select(t => new { Person = t.p, Relationships = t.rels });

			foreach (var link in linked)
			{
				CollectionExtensions.Remove(link.Person.Relationships, link.Relationships);
			}

			// Relatives are resolved through the id map, and relationships whose relative is
			// missing are dropped.
			foreach (Relationship rel in ((Person)b).Relationships)
			{
				string mappedId;
				Person spouse = Data.Instance.People.Find(idMap.TryGetValue(rel.PersonId, out mappedId) ? mappedId : rel.PersonId, null);
				if (spouse == null)
				{
					continue;
				}
				if (rel is ChildRelationship childLink)
				{
					person.Relationships.Add(new ChildRelationship(spouse, childLink));
					spouse.Relationships.Add(new ParentRelationship(person, childLink));
				}
				else if (rel is ParentRelationship parentLink)
				{
					person.Relationships.Add(new ParentRelationship(spouse, parentLink));
					spouse.Relationships.Add(new ChildRelationship(person, parentLink));
				}
				else if (rel is SpouseRelationship spouseLink)
				{
					person.Relationships.Add(new SpouseRelationship(spouse, spouseLink));
					spouse.Relationships.Add(new SpouseRelationship(person, spouseLink));
				}
			}
		}

		/// <summary>
		/// Merges file properties, citations, notes and custom data into the existing file.
		/// </summary>
		private static void MergePackagedFile(object a, object b, MergeOption userDecision)
		{
			((PackagedFile)a).Properties.DateTaken = MergeSingleSelection(((PackagedFile)a).Properties.DateTaken, ((PackagedFile)b).Properties.DateTaken, userDecision);
			((PackagedFile)a).Properties.Description = MergeSingleSelection(((PackagedFile)a).Properties.Description, ((PackagedFile)b).Properties.Description, userDecision);
			((PackagedFile)a).Properties.MediaType = MergeTenaryState(SourceMediaType.Blank, ((PackagedFile)a).Properties.MediaType, ((PackagedFile)b).Properties.MediaType, userDecision);
			((PackagedFile)a).Properties.Place = MergeSingleSelection(((PackagedFile)a).Properties.Place, ((PackagedFile)b).Properties.Place, userDecision);
			((PackagedFile)a).Properties.Rating = MergeSingleSelection(((PackagedFile)a).Properties.Rating, ((PackagedFile)b).Properties.Rating, userDecision);
			// Tags are added from the incoming file under every option, Keep included.
			CollectionExtensions.Add(((PackagedFile)a).Properties.Tags, ((PackagedFile)b).Properties.Tags);
			((PackagedFile)a).Properties.Title = MergeSingleSelection(((PackagedFile)a).Properties.Title, ((PackagedFile)b).Properties.Title, userDecision);
			MergeList(((PackagedFile)a).Citations.Citations, ((PackagedFile)b).Citations.Citations, (IEqualityComparer<Citation>)citationComparer, userDecision);
			MergeList(((ObjectBaseWithNote)a).Notes.Notes, ((ObjectBaseWithNote)b).Notes.Notes, (IEqualityComparer<Note>)noteComparer, userDecision);
			// The stored file name and path change only under Replace; both merge options keep the
			// existing file's location.
			if (userDecision == MergeOption.Replace)
			{
				((PackagedFile)a).OriginalFileName = ((PackagedFile)b).OriginalFileName;
				((PackagedFile)a).RelativePath = ((PackagedFile)b).RelativePath;
			}
			// Image adjustments merge only when both files are photos; a mix of photo and other
			// file leaves them as they are.
			if (a is Photo existingP && b is Photo incomingP)
			{
				existingP.Brightness = MergeSingleSelection(existingP.Brightness, incomingP.Brightness, userDecision);
				existingP.Contrast = MergeSingleSelection(existingP.Contrast, incomingP.Contrast, userDecision);
				existingP.Gamma = MergeSingleSelection(existingP.Gamma, incomingP.Gamma, userDecision);
			}
			MergeTrailer(a, b, userDecision);
		}

		/// <summary>
		/// Every field goes through the overload matching its type, so nullable dates fall back to
		/// the other side under the merge options.
		/// </summary>
		private static void MergeTask(object a, object b, MergeOption userDecision)
		{
			((Task)a).TaskDescription = MergeSingleSelection(((Task)a).TaskDescription, ((Task)b).TaskDescription, userDecision);
			((Task)a).TaskStatus = MergeSingleSelection(((Task)a).TaskStatus, ((Task)b).TaskStatus, userDecision);
			((Task)a).CompletedDate = MergeSingleSelection(((Task)a).CompletedDate, ((Task)b).CompletedDate, userDecision);
			((Task)a).StartDate = MergeSingleSelection(((Task)a).StartDate, ((Task)b).StartDate, userDecision);
			((ObjectBase)a).Note = MergeSingleSelection(((ObjectBase)a).Note, ((ObjectBase)b).Note, userDecision);
			((Task)a).TaskSummary = MergeSingleSelection(((Task)a).TaskSummary, ((Task)b).TaskSummary, userDecision);
			((Task)a).TaskPriority = MergeSingleSelection(((Task)a).TaskPriority, ((Task)b).TaskPriority, userDecision);
			MergeTrailer(a, b, userDecision);
		}

		/// <summary>
		/// The author's address merges field by field, and its media ids are merged as plain
		/// strings.
		/// </summary>
		private static void MergeAuthor(object a, object b, MergeOption userDecision)
		{
			((Author)a).Name = MergeSingleSelection(((Author)a).Name, ((Author)b).Name, userDecision);
			((Author)a).RecordFileNumber = MergeSingleSelection(((Author)a).RecordFileNumber, ((Author)b).RecordFileNumber, userDecision);
			((Author)a).IsPrimary = MergeSingleSelection(((Author)a).IsPrimary, ((Author)b).IsPrimary, userDecision);
			((Author)a).LanguagePreference = MergeSingleSelection(((Author)a).LanguagePreference, ((Author)b).LanguagePreference, userDecision);
			MergeList(((ObjectBaseWithNote)a).Notes.Notes, ((ObjectBaseWithNote)b).Notes.Notes, (IEqualityComparer<Note>)noteComparer, userDecision);
			MergeAddress(((Author)a).FullAddress, ((Author)b).FullAddress, userDecision);
			MergeBase(((ObjectWithMultimediaItemBase)a).Multimedia, ((ObjectWithMultimediaItemBase)b).Multimedia, userDecision);
			MergeTrailer(a, b, userDecision);
		}

		/// <summary>
		/// Merges the title and address field by field, then custom ids and tags, then notes.
		/// </summary>
		private static void MergeRepository(object a, object b, MergeOption userDecision)
		{
			((Repository)a).Title = MergeSingleSelection(((Repository)a).Title, ((Repository)b).Title, userDecision);
			MergeAddress(((Repository)a).FullAddress, ((Repository)b).FullAddress, userDecision);
			MergeTrailer(a, b, userDecision);
			MergeList(((ObjectBaseWithNote)a).Notes.Notes, ((ObjectBaseWithNote)b).Notes.Notes, (IEqualityComparer<Note>)noteComparer, userDecision);
		}

		/// <summary>
		/// Repository citations and data events go through MergeList, so entries that share an id
		/// but differ get fresh ids.
		/// </summary>
		private static void MergeSource(object a, object b, MergeOption userDecision)
		{
			((Source)a).Abbreviation = MergeSingleSelection(((Source)a).Abbreviation, ((Source)b).Abbreviation, userDecision);
			((Source)a).Title = MergeSingleSelection(((Source)a).Title, ((Source)b).Title, userDecision);
			((Source)a).Author = MergeSingleSelection(((Source)a).Author, ((Source)b).Author, userDecision);
			((Source)a).Publisher = MergeSingleSelection(((Source)a).Publisher, ((Source)b).Publisher, userDecision);
			((Source)a).Text = MergeSingleSelection(((Source)a).Text, ((Source)b).Text, userDecision);
			((Source)a).ResponsibleAgency = MergeSingleSelection(((Source)a).ResponsibleAgency, ((Source)b).ResponsibleAgency, userDecision);

			MergeBase(((ObjectWithMultimediaItemBase)a).Multimedia, ((ObjectWithMultimediaItemBase)b).Multimedia, userDecision);
			MergeList(((Source)a).Repositories, ((Source)b).Repositories, (IEqualityComparer<SourceRepositoryCitation>)sourceRepositoryCitationComparer, userDecision);
			MergeList(((Source)a).DataEvents, ((Source)b).DataEvents, (IEqualityComparer<SourceDataEvent>)sourceDataEventComparer, userDecision);
			MergeTrailer(a, b, userDecision);
		}

		/// <summary>
		/// Custom ids and tags merge through their comparers, with no Id reassignment.
		/// </summary>
		private static void MergeTrailer(object a, object b, MergeOption userDecision)
		{
			MergeBase(((ObjectBase)a).CustomIds, ((ObjectBase)b).CustomIds, (IEqualityComparer<CustomUniqueId>)customUniqueIdComparer, userDecision);
			MergeBase(((ObjectBase)a).CustomTags, ((ObjectBase)b).CustomTags, (IEqualityComparer<CustomTag>)customTagComparer, userDecision);
		}

		/// <summary>
		/// Every address field is a string, so under both merge options an empty field is filled
		/// from the other side.
		/// </summary>
		private static void MergeAddress(object a, object b, MergeOption userDecision)
		{
			((Address)a).Line1 = MergeSingleSelection(((Address)a).Line1, ((Address)b).Line1, userDecision);
			((Address)a).Line2 = MergeSingleSelection(((Address)a).Line2, ((Address)b).Line2, userDecision);
			((Address)a).Line3 = MergeSingleSelection(((Address)a).Line3, ((Address)b).Line3, userDecision);
			((Address)a).State = MergeSingleSelection(((Address)a).State, ((Address)b).State, userDecision);
			((Address)a).PostalCode = MergeSingleSelection(((Address)a).PostalCode, ((Address)b).PostalCode, userDecision);
			((Address)a).City = MergeSingleSelection(((Address)a).City, ((Address)b).City, userDecision);
			((Address)a).Country = MergeSingleSelection(((Address)a).Country, ((Address)b).Country, userDecision);
			((Address)a).ContactName = MergeSingleSelection(((Address)a).ContactName, ((Address)b).ContactName, userDecision);
			((Address)a).WWW = MergeSingleSelection(((Address)a).WWW, ((Address)b).WWW, userDecision);
			((Address)a).Email = MergeSingleSelection(((Address)a).Email, ((Address)b).Email, userDecision);
			((Address)a).Phone = MergeSingleSelection(((Address)a).Phone, ((Address)b).Phone, userDecision);
			((Address)a).Fax = MergeSingleSelection(((Address)a).Fax, ((Address)b).Fax, userDecision);
		}

		/// <summary>
		/// Merges scalar fields first, then biology, privacy and address. Names, citations, notes
		/// and facts follow through MergeList, then associations, media and interests.
		/// Relationships come next, then the story.
		/// </summary>
		private static void MergePerson(object a, object b, Dictionary<string, string> updatedIds, MergeOption userDecision)
		{
			((Person)a).IsLiving = MergeSingleSelection(((Person)a).IsLiving, ((Person)b).IsLiving, userDecision);
			((Person)a).IsEndOfTree = MergeSingleSelection(((Person)a).IsEndOfTree, ((Person)b).IsEndOfTree, userDecision);
			((Person)a).PrimaryImageId = MergeSingleSelection(((Person)a).PrimaryImageId, ((Person)b).PrimaryImageId, userDecision);
			((Person)a).RecordFileNumber = MergeSingleSelection(((Person)a).RecordFileNumber, ((Person)b).RecordFileNumber, userDecision);
			((Person)a).AncestralFileNumber = MergeSingleSelection(((Person)a).AncestralFileNumber, ((Person)b).AncestralFileNumber, userDecision);
			MergeBiology(((Person)a).Biology, ((Person)b).Biology, userDecision);
			MergePrivacy(((Person)a).Privacy, ((Person)b).Privacy, userDecision);
			MergeAddress(((Person)a).ContactAddress, ((Person)b).ContactAddress, userDecision);
			MergeList(((Person)a).Names.Names, ((Person)b).Names.Names, (IEqualityComparer<Name>)nameComparer, userDecision);
			MergeList(((Person)a).Citations.Citations, ((Person)b).Citations.Citations, (IEqualityComparer<Citation>)citationComparer, userDecision);
			MergeList(((Person)a).Notes.Notes, ((Person)b).Notes.Notes, (IEqualityComparer<Note>)noteComparer, userDecision);
			MergeList(((Person)a).Facts, ((Person)b).Facts, (IEqualityComparer<Fact>)factComparer, userDecision);
			MergeList(((Person)a).LDSFacts, ((Person)b).LDSFacts, (IEqualityComparer<Fact>)factComparer, userDecision);
			MergeObjectList(((Person)a).Associations, ((Person)b).Associations, (IEqualityComparer<Association>)associationComparer, userDecision);
			MergeBase(((ObjectWithMultimediaItemBase)a).Multimedia, ((ObjectWithMultimediaItemBase)b).Multimedia, userDecision);
			MergeBase(((Person)a).AncestralInterests, ((Person)b).AncestralInterests, userDecision);
			MergeBase(((Person)a).DescendantInterests, ((Person)b).DescendantInterests, userDecision);
			MergeBase(((Person)a).Authors, ((Person)b).Authors, userDecision);
			// Relationships are merged after the person's own lists and before the story, using
			// the same id map.
			MergeRelationships(a, b, updatedIds, userDecision);
			MergeStory(((Person)a).Story, ((Person)b).Story, userDecision);

			// Rewrites witness person ids in every fact the person holds after the merge, existing
			// facts included, for witnesses whose person was paired.
			foreach (FactWitness witness in ((Person)a).AllFacts.SelectMany(f => f.Witnesses))
			{
				if (updatedIds.ContainsKey(witness.PersonId))
				{
					witness.PersonId = updatedIds[witness.PersonId];
				}
			}
			MergeTrailer(a, b, userDecision);
		}

		/// <summary>
		/// Fixes clashing primary flags on the original lists after a union. Keep and Replace are
		/// left alone.
		/// </summary>
		private static void MergeFactList(IEnumerable<Fact> existing, IEnumerable<Fact> incoming, IEqualityComparer<Fact> comparer, MergeOption userDecision)
		{
			switch (userDecision)
			{
				case MergeOption.MergeWithDuplicate:
					Run(incoming, existing);
					break;
				case MergeOption.MergeWithExisting:
					Run(existing, incoming);
					break;
				default:
					break;
			}

			// A master fact that is primary and matches no candidate under the comparer loses its
			// primary flag when any candidate fact shares its tag. Under MergeWithDuplicate the
			// incoming facts are the master; under MergeWithExisting the existing facts are.
			void Run(IEnumerable<Fact> master, IEnumerable<Fact> candidate)
			{
				List<Fact> primaryFacts = candidate.ToList();
				foreach (Fact f in master.Except(primaryFacts, comparer).Where(i => i.IsPrimary).ToList())
				{
					if (primaryFacts.Any(i => i.Tag == f.Tag))
					{
						f.IsPrimary = false;
					}
				}
			}
		}

		/// <summary>
		/// Under MergeWithDuplicate, existing names absent from the incoming list lose their
		/// primary flag; under MergeWithExisting, incoming names absent from the existing list lose
		/// theirs.
		/// </summary>
		private static void MergeNameList(IEnumerable<Name> existing, IEnumerable<Name> incoming, IEqualityComparer<Name> comparer, MergeOption userDecision)
		{
			switch (userDecision)
			{
				case MergeOption.MergeWithDuplicate:
					Run(incoming, existing);
					break;
				case MergeOption.MergeWithExisting:
					Run(existing, incoming);
					break;
				default:
					break;
			}

			// ToList fixes the selection before any flag changes, so clearing IsPrimary does not
			// alter the filtered sequence while it is being enumerated.
			void Run(IEnumerable<Name> master, IEnumerable<Name> candidate)
			{
				foreach (Name n in candidate.Except(master, comparer).Where(i => i.IsPrimary).ToList())
				{
					n.IsPrimary = false;
				}
			}
		}

		/// <summary>
		/// Builds a bare fact with the same type, tag and primary flag as the given fact, for
		/// MergeList to compare against when spotting placeholder facts.
		/// </summary>
		internal static Fact CreatePristineFact<T>(object a) where T : ObjectBase
		{
			Fact ret = new Fact
			{
				FactType = ((Fact)a).FactType,
				Tag = ((Fact)a).Tag,
				IsPrimary = ((Fact)a).IsPrimary
			};
			// Only notes with blank text are copied, so a fact with any written note cannot equal
			// its pristine copy.
			List<Note> notes = ((ObjectBaseWithNote)a).Notes.Notes.Where(note => string.IsNullOrWhiteSpace(note.Text)).ToList();
			CollectionExtensions.Add(ret.Notes.Notes, notes);
			// The start time is copied only when day, month and year are all unset. A fact with
			// any start date part therefore differs from its copy wherever the comparer checks
			// dates.
			if (!((Fact)a).FactDate.StartDay.HasValue && ((Fact)a).FactDate.StartMonth == 0)
			{
				if (!((Fact)a).FactDate.StartYear.HasValue)
				{
					ret.FactDate.StartTime = ((Fact)a).FactDate.StartTime;
				}
			}
			if (!((Fact)a).FactDate.EndDay.HasValue && ((Fact)a).FactDate.EndMonth == 0)
			{
				if (!((Fact)a).FactDate.EndYear.HasValue)
				{
					ret.FactDate.EndTime = ((Fact)a).FactDate.EndTime;
				}
			}
			// Family facts also copy their ages, so ages alone do not make a family fact differ
			// from its copy.
			switch (((Fact)a).FactType)
			{
				case FactType.Family:
					CollectionExtensions.Refresh(ret.Ages, ((Fact)a).Ages);
					break;
			}
			return ret;
		}

		/// <summary>
		/// Builds a blank name with the same primary flag and only the blank-text notes, for
		/// MergeList to spot names that hold nothing else.
		/// </summary>
		internal static Name CreatePristineName<T>(object a) where T : ObjectBase
		{
			Name ret = new Name(String.Empty, String.Empty, ((Name)a).IsPrimary);
			List<Note> notes = ((ObjectBaseWithNote)a).Notes.Notes.Where(note => string.IsNullOrWhiteSpace(note.Text)).ToList();
			CollectionExtensions.Add(ret.Notes.Notes, notes);
			return ret;
		}
	}
}
