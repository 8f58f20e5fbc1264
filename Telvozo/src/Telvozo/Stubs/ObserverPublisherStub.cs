/*
 * Finds which records in an incoming DataCollection correspond to records already held, then folds
 * one chosen incoming record into its existing counterpart. ComputeAlgo runs FindMatches once for
 * each record kind and returns MergeMatch groupings. Each grouping is ranked 0 when the record is
 * unchanged, 1 when it has the same id but changed content, below 10 for matcher-scored
 * candidates, and 10 when nothing matches. OrderDispatcher takes one selected match and calls the
 * Merge method for its kind, which writes fields, sub-objects and collections into the existing
 * object according to a MergeOption. Comparers and matchers are static fields built once and
 * shared by every call. Person merges also rewire relationships inside
 * FamilyTreeData.Instance.People, translating ids through an idMappings dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvozo.Dispatcher;
using Telvozo.Listeners;
using Telvozo.Maps;
using Telvozo.Mocks;
using Telvozo.MyFamilyTree;
using Telvozo.States;

namespace Telvozo.Stubs
{
    /// <summary>
    /// Holds no instance state; everything the methods need lives in the static read-only fields
    /// below, so any method can be called without setup.
    /// </summary>
    internal static class ObserverPublisherStub
    {
        /// <summary>
        /// Decides in FindMatches whether a same-id person counts as unchanged or changed; the
        /// object is an OrderSystemListener built with false, used here only through
        /// IEqualityComparer&lt;Person&gt;.
        /// </summary>
        private static readonly IEqualityComparer<Person> personComparer;

        private static readonly IEqualityComparer<Source> sourceComparer;

        private static readonly IEqualityComparer<Repository> repositoryComparer;

        private static readonly IEqualityComparer<Task> taskComparer;

        private static readonly IEqualityComparer<Author> authorComparer;

        /// <summary>
        /// Shared id comparer: FindMatches uses it for people, repositories, authors, sources and
        /// tasks to pair an incoming record with an existing record carrying the same id.
        /// </summary>
        private static readonly global::MyFamilyTree.Workers.ObjectIdEqualityComparer<ObjectBase> idComparer;

        /// <summary>
        /// Content comparer for packaged files; their id pairing goes through multimediaIdComparer
        /// instead of the shared idComparer.
        /// </summary>
        private static readonly IEqualityComparer<PackagedFile> multimediaComparer;

        private static readonly IEqualityComparer<PackagedFile> multimediaIdComparer;

        private static readonly IEqualityComparer<SourceDataEvent> dataEventComparer;

        private static readonly IEqualityComparer<SourceRepositoryCitation> repositoryCitationComparer;

        private static readonly IEqualityComparer<MtDNA> mtDnaComparer;

        private static readonly IEqualityComparer<AtDNA> atDnaComparer;

        private static readonly IEqualityComparer<YDNA> yDnaComparer;

        /// <summary>
        /// Besides merging name collections, MergeCollection also uses this to test whether a name
        /// equals the blank template built by CreateEmptyName.
        /// </summary>
        private static readonly IEqualityComparer<Name> nameComparer;

        private static readonly IEqualityComparer<Citation> citationComparer;

        /// <summary>
        /// The note comparer is a ServicePrototype instance, used only through
        /// IEqualityComparer&lt;Note&gt; by every note collection merge.
        /// </summary>
        private static readonly IEqualityComparer<Note> noteComparer;

        /// <summary>
        /// Besides merging fact collections, MergeCollection also uses this to test whether a fact
        /// equals the blank template built by CreateEmptyFact.
        /// </summary>
        private static readonly IEqualityComparer<Fact> factComparer;

        private static readonly IEqualityComparer<Association> associationComparer;

        private static readonly IEqualityComparer<CustomUniqueId> customIdComparer;

        private static readonly IEqualityComparer<CustomTag> customTagComparer;

        /// <summary>
        /// Scores an incoming person against an existing candidate; FindMatches treats a rank of
        /// exactly 10 as no match and keeps anything lower as a possible match.
        /// </summary>
        private static readonly IMergeMatcher<Person> personMatcher;

        private static readonly IMergeMatcher<Repository> repositoryMatcher;

        private static readonly IMergeMatcher<Source> sourceMatcher;

        private static readonly IMergeMatcher<Task> taskMatcher;

        private static readonly IMergeMatcher<PackagedFile> multimediaMatcher;

        private static readonly IMergeMatcher<Author> authorMatcher;

        /// <summary>
        /// Builds every comparer and matcher once, the first time the class is touched; they are
        /// then shared by all calls, and the matchers are invoked from several PLINQ threads at
        /// once inside FindMatches.
        /// </summary>
        static ObserverPublisherStub()
        {
            personComparer = new OrderSystemListener(false);
            sourceComparer = new SourceEqualityComparer(false);
            repositoryComparer = new global::MyFamilyTree.Configurations.RepositoryEqualityComparer();
            taskComparer = new global::MyFamilyTree.Identifiers.TaskEqualityComparer();
            authorComparer = new global::MyFamilyTree.Properties.AuthorEqualityComparer();
            idComparer = new global::MyFamilyTree.Workers.ObjectIdEqualityComparer<ObjectBase>();
            multimediaComparer = new PackagedFileEqualityComparer();
            multimediaIdComparer = new global::MyFamilyTree.Filter.PackagedFileEqualityComparer();
            dataEventComparer = new SourceDataEventEqualityComparer();
            repositoryCitationComparer = new SourceRepositoryCitationEqualityComparer();
            mtDnaComparer = new global::MyFamilyTree.Filter.MtDNAEqualityComparer();
            atDnaComparer = new AtDNAEqualityComparer();
            yDnaComparer = new global::MyFamilyTree.Classes.YDNAEqualityComparer();
            nameComparer = new global::MyFamilyTree.Licensing.NameFieldComparer();
            citationComparer = new global::MyFamilyTree.Classes.CitationEqualityComparer();
            noteComparer = new ServicePrototype();
            factComparer = new FactEqualityComparer();
            associationComparer = new global::MyFamilyTree.Messages.AssociationEqualityComparer();
            customIdComparer = new global::MyFamilyTree.Licensing.CustomUniqueIdEqualityComparer();
            customTagComparer = new global::MyFamilyTree.Configurations.CustomTagEqualityComparer();
            personMatcher = new global::MyFamilyTree.Filter.PersonMergeMatcher();
            repositoryMatcher = new global::MyFamilyTree.Licensing.RepositoryMergeRanker();
            sourceMatcher = new SourceMergeMatcher();
            taskMatcher = new global::MyFamilyTree.Properties.TaskMergeMatcher();
            multimediaMatcher = new global::MyFamilyTree.Messages.PackagedFileMergeMatcher();
            authorMatcher = new global::MyFamilyTree.Workers.AuthorMergeMatcher();
        }

        /// <summary>
        /// Both arguments must be DataCollection instances, otherwise the casts throw
        /// InvalidCastException. Each record kind is matched independently with its own comparers
        /// and matcher. Results are concatenated in a fixed kind order: people, repositories,
        /// packaged files, authors, sources, tasks; within a kind the order is whatever FindMatches
        /// produces.
        /// </summary>
        internal static List<IGrouping<ObjectBase, MergeMatch>> ComputeAlgo(object existingData, object newData)
        {
            DataCollection existing = (DataCollection)existingData;
            DataCollection incoming = (DataCollection)newData;

            IEnumerable<IGrouping<ObjectBase, MergeMatch>> people = FindMatches<Person>(existing.PeopleCollection, incoming.PeopleCollection, personComparer, idComparer, personMatcher);
            IEnumerable<IGrouping<ObjectBase, MergeMatch>> repositories = FindMatches<Repository>(existing.RepositoryCollection, incoming.RepositoryCollection, repositoryComparer, idComparer, repositoryMatcher);
            // Packaged files pair by id through multimediaIdComparer rather than the shared
            // idComparer.
            IEnumerable<IGrouping<ObjectBase, MergeMatch>> multimedia = FindMatches<PackagedFile>(existing.PackagedFileCollection, incoming.PackagedFileCollection, multimediaComparer, multimediaIdComparer, multimediaMatcher);
            IEnumerable<IGrouping<ObjectBase, MergeMatch>> authors = FindMatches<Author>(existing.AuthorCollection, incoming.AuthorCollection, authorComparer, idComparer, authorMatcher);
            IEnumerable<IGrouping<ObjectBase, MergeMatch>> sources = FindMatches<Source>(existing.SourceCollection, incoming.SourceCollection, sourceComparer, idComparer, sourceMatcher);
            IEnumerable<IGrouping<ObjectBase, MergeMatch>> tasks = FindMatches<Task>(existing.TaskCollection, incoming.TaskCollection, taskComparer, idComparer, taskMatcher);

            // FindMatches has already materialised its lists, so AddRange only copies groupings
            // and no matching work is deferred past this point.
            List<IGrouping<ObjectBase, MergeMatch>> output = new List<IGrouping<ObjectBase, MergeMatch>>();
            output.AddRange(people);
            output.AddRange(repositories);
            output.AddRange(multimedia);
            output.AddRange(authors);
            output.AddRange(sources);
            output.AddRange(tasks);

            return output;
        }

        /// <summary>
        /// Splits incoming records into four outcomes, returned as groupings keyed by the incoming
        /// record and in this order. Unmatched new records get rank 10 and no existing item. New
        /// records with possible matches keep every candidate ranked below 10. Records whose id
        /// exists but whose content differs get rank 1, and records whose id exists with equal
        /// content get rank 0. Example: existing {A, B}, incoming {A2, C}, A2 sharing A's id with
        /// different content: A2 lands in changed, C is ranked against A and B.
        /// </summary>
        private static IEnumerable<IGrouping<ObjectBase, MergeMatch>> FindMatches<T>(
            ObservableCollectionBase<T> existing,
            ObservableCollectionBase<T> incoming,
            IEqualityComparer<T> matchComparer,
            IEqualityComparer<T> sameIdComparer,
            IMergeMatcher<T> matcher)
            where T : ObjectBase
        {
            // Intersect and Except keep incoming order and drop records the comparer treats as
            // duplicates of an earlier one; sameId holds incoming records whose id exists,
            // newItems the rest.
            List<T> sameId = incoming.Intersect(existing, sameIdComparer).ToList();
            List<T> newItems = incoming.Except(existing, sameIdComparer).ToList();
            // A same-id record counts as unchanged when matchComparer finds any equal existing
            // record, not only the one sharing its id; otherwise it is changed.
            List<T> unchanged = sameId.Intersect(existing, matchComparer).ToList();
            List<T> changed = sameId.Except(existing, matchComparer).ToList();

            // Candidates for matcher scoring are the existing records not already paired as
            // unchanged; records paired as changed stay candidates. With existing {A, B} and an
            // unchanged copy of A incoming, only B is offered to the matcher.
            List<T> candidates = existing.Except(unchanged, sameIdComparer).ToList();

            // Every new record is ranked against every candidate, so work grows as new count times
            // candidate count. PLINQ spreads this across threads, so the matcher must tolerate
            // concurrent calls and the order of the resulting groups is not fixed. A new record
            // with three candidates below 10 yields one group of three matches.
            List<IGrouping<ObjectBase, MergeMatch>> possibleMatches = newItems.AsParallel()
                .SelectMany(item => candidates.Select(candidate => matcher.GetMatchRank(item, candidate)).Where(match => match.Rank < 10))
                .GroupBy(match => match.NewItem)
                .ToList();
            // A second pass calls GetMatchRank again for each pair; a new record is unmatched only
            // when every candidate ranks exactly 10. With no candidates at all, All returns true,
            // so every new record becomes unmatched.
            List<T> unmatched = newItems.AsParallel()
                .Where(item => candidates.All(candidate => matcher.GetMatchRank(item, candidate).Rank == 10))
                .ToList();

            List<IGrouping<ObjectBase, MergeMatch>> output = new List<IGrouping<ObjectBase, MergeMatch>>();
            // Unmatched records get a MergeMatch whose ExistingItem is null and whose rank is 10,
            // so consumers must handle a missing existing item.
            output.AddRange(unmatched.Select(item => new MergeMatch { NewItem = item, ExistingItem = null, Rank = 10 })
                                     .GroupBy(match => match.NewItem).ToList());
            output.AddRange(possibleMatches);
            // For changed and unchanged records the existing counterpart is the first existing
            // record with the same id under sameIdComparer.
            output.AddRange(changed.Select(item => new MergeMatch { NewItem = item, ExistingItem = existing.First(other => sameIdComparer.Equals(item, other)), Rank = 1 })
                                   .GroupBy(match => match.NewItem).ToList());
            output.AddRange(unchanged.Select(item => new MergeMatch { NewItem = item, ExistingItem = existing.First(other => sameIdComparer.Equals(item, other)), Rank = 0 })
                                     .GroupBy(match => match.NewItem).ToList());

            return output;
        }

        /// <summary>
        /// Applies one chosen match: the argument must be a MatchViewModel whose SelectedObject
        /// holds existing and incoming records of the kind named by Type, and Option picks how
        /// values combine. The existing record is modified in place while the incoming one only
        /// supplies values. Only person merges use idMappings. A Type outside the six cases does
        /// nothing, and because items are converted with as, an item of another class reaches its
        /// Merge method as null.
        /// </summary>
        internal static void OrderDispatcher(object match, Dictionary<string, string> idMappings)
        {
            MatchViewModel viewModel = (MatchViewModel)match;
            switch (viewModel.Type)
            {
                case MatchType.Person:
                    MergePerson(viewModel.SelectedObject.ExistingItem as Person, viewModel.SelectedObject.NewItem as Person, idMappings, viewModel.Option);
                    break;
                case MatchType.Task:
                    MergeTask(viewModel.SelectedObject.ExistingItem as Task, viewModel.SelectedObject.NewItem as Task, viewModel.Option);
                    break;
                case MatchType.Multimedia:
                    MergeMultimedia(viewModel.SelectedObject.ExistingItem as PackagedFile, viewModel.SelectedObject.NewItem as PackagedFile, viewModel.Option);
                    break;
                case MatchType.Repository:
                    MergeRepository(viewModel.SelectedObject.ExistingItem as Repository, viewModel.SelectedObject.NewItem as Repository, viewModel.Option);
                    break;
                case MatchType.Author:
                    MergeAuthor(viewModel.SelectedObject.ExistingItem as Author, viewModel.SelectedObject.NewItem as Author, viewModel.Option);
                    break;
                case MatchType.Source:
                    MergeSource(viewModel.SelectedObject.ExistingItem as Source, viewModel.SelectedObject.NewItem as Source, viewModel.Option);
                    break;
            }
        }

        /// <summary>
        /// Picks a whole value with no notion of blank: Replace and MergeWithDuplicate take
        /// incoming; Keep, MergeWithExisting and any other option keep existing. Used for task
        /// priority and status and for relationship modifiers and status.
        /// </summary>
        private static T MergeValue<T>(T existing, T incoming, MergeOption option)
        {
            switch (option)
            {
                case MergeOption.Replace:
                case MergeOption.MergeWithDuplicate:
                    return incoming;
                case MergeOption.Keep:
                case MergeOption.MergeWithExisting:
                default:
                    return existing;
            }
        }

        /// <summary>
        /// Like MergeValue, but the two merge options treat the given unknown member as blank and
        /// fall back to the other side. T must be an enum type, since each value is round-tripped
        /// through ToString and Enum.Parse into an Enum object for comparison. Example: under
        /// MergeWithExisting an existing Gender of NotYetKnown yields the incoming gender, while
        /// any other existing gender is kept.
        /// </summary>
        private static T MergeEnum<T>(T unknown, T existing, T incoming, MergeOption option)
        {
            Enum unknownValue = (Enum)Enum.Parse(typeof(T), unknown.ToString());
            Enum existingValue = (Enum)Enum.Parse(typeof(T), existing.ToString());
            Enum incomingValue = (Enum)Enum.Parse(typeof(T), incoming.ToString());

            switch (option)
            {
                case MergeOption.MergeWithDuplicate:
                    return !Equals(incomingValue, unknownValue) ? incoming : existing;
                case MergeOption.MergeWithExisting:
                    return !Equals(existingValue, unknownValue) ? existing : incoming;
                case MergeOption.Replace:
                    return incoming;
                case MergeOption.Keep:
                default:
                    return existing;
            }
        }

        /// <summary>
        /// Null is the blank value: MergeWithDuplicate prefers incoming and MergeWithExisting
        /// prefers existing, each falling back to the other side when its own is null. With
        /// existing 4 and incoming null, MergeWithDuplicate returns 4 and Replace returns null.
        /// </summary>
        private static double? MergeNullable(double? existing, double? incoming, MergeOption option)
        {
            switch (option)
            {
                case MergeOption.MergeWithDuplicate:
                    return incoming ?? existing;
                case MergeOption.MergeWithExisting:
                    return existing ?? incoming;
                case MergeOption.Replace:
                    return incoming;
                case MergeOption.Keep:
                default:
                    return existing;
            }
        }

        /// <summary>
        /// Same null-as-blank rules as the double overload, applied here to counts such as
        /// NumberOfChildren.
        /// </summary>
        private static int? MergeNullable(int? existing, int? incoming, MergeOption option)
        {
            switch (option)
            {
                case MergeOption.MergeWithDuplicate:
                    return incoming ?? existing;
                case MergeOption.MergeWithExisting:
                    return existing ?? incoming;
                case MergeOption.Replace:
                    return incoming;
                case MergeOption.Keep:
                default:
                    return existing;
            }
        }

        /// <summary>
        /// Floats have no blank marker, so the merge options behave like Replace and Keep: an
        /// incoming photo brightness of 0 still overwrites under MergeWithDuplicate.
        /// </summary>
        private static float MergeFloat(float existing, float incoming, MergeOption option)
        {
            switch (option)
            {
                case MergeOption.Replace:
                case MergeOption.MergeWithDuplicate:
                    return incoming;
                case MergeOption.Keep:
                case MergeOption.MergeWithExisting:
                default:
                    return existing;
            }
        }

        /// <summary>
        /// DateTime? variant of the same null-as-blank rules as the other nullable overloads.
        /// </summary>
        private static DateTime? MergeNullable(DateTime? existing, DateTime? incoming, MergeOption option)
        {
            switch (option)
            {
                case MergeOption.MergeWithDuplicate:
                    return incoming ?? existing;
                case MergeOption.MergeWithExisting:
                    return existing ?? incoming;
                case MergeOption.Replace:
                    return incoming;
                case MergeOption.Keep:
                default:
                    return existing;
            }
        }

        /// <summary>
        /// Booleans have no blank value either, so the preferred side always wins: under
        /// MergeWithDuplicate an incoming IsLiving of false replaces an existing true.
        /// </summary>
        private static bool MergeBool(bool existing, bool incoming, MergeOption option)
        {
            switch (option)
            {
                case MergeOption.Replace:
                case MergeOption.MergeWithDuplicate:
                    return incoming;
                case MergeOption.Keep:
                case MergeOption.MergeWithExisting:
                default:
                    return existing;
            }
        }

        /// <summary>
        /// Null and empty strings count as blank: MergeWithDuplicate takes incoming unless it is
        /// null or empty, and MergeWithExisting keeps existing unless it is null or empty.
        /// Whitespace is not blank, so an incoming single space still wins under
        /// MergeWithDuplicate. Replace copies incoming even when it is null.
        /// </summary>
        private static string MergeString(string existing, string incoming, MergeOption option)
        {
            switch (option)
            {
                case MergeOption.MergeWithDuplicate:
                    return string.IsNullOrEmpty(incoming) ? existing : incoming;
                case MergeOption.MergeWithExisting:
                    return string.IsNullOrEmpty(existing) ? incoming : existing;
                case MergeOption.Replace:
                    return incoming;
                case MergeOption.Keep:
                default:
                    return existing;
            }
        }

        /// <summary>
        /// Merges record collections in place. The merge options take the union under comparer with
        /// existing items first, so when an incoming item equals an existing one the existing
        /// object is kept. Replace takes incoming items, Keep leaves existing ones. Afterwards each
        /// fact tag keeps at most one empty fact and has a primary, and names get a primary if none
        /// is marked.
        /// </summary>
        private static void MergeCollection<T>(ICollection<T> existing, ICollection<T> incoming, IEqualityComparer<T> comparer, MergeOption option)
            where T : ObjectBase
        {
            // Nothing to do when both sides are empty; this also skips the fact and name cleanup
            // further down.
            if (!existing.Any() && !incoming.Any())
            {
                return;
            }

            IEnumerable<T> result;
            switch (option)
            {
                case MergeOption.MergeWithExisting:
                case MergeOption.MergeWithDuplicate:
                    // Materialised with ToList so the id repair below changes the same objects
                    // that end up in the collection.
                    result = existing.Union(incoming, comparer).ToList();

                    // Items sharing an Id with an earlier item in the union keep their object but
                    // take a new Id from PoolOrderDispatcher.TestList(); the first item of each Id
                    // keeps its own. For example, an existing fact and a differing incoming fact
                    // that both carry Id X leave X only on the existing one.
                    foreach (T item in result.GroupBy(x => x.Id).SelectMany(group => group.Skip(1)))
                    {
                        item.Id = PoolOrderDispatcher.TestList();
                    }

                    // Primary flags are adjusted on the source objects, which are the same objects
                    // held in result, before the collection is rewritten.
                    if (typeof(T) == typeof(Fact))
                    {
                        FixPrimaryFacts(existing.Cast<Fact>(), incoming.Cast<Fact>(), (IEqualityComparer<Fact>)comparer, option);
                    }
                    else if (typeof(T) == typeof(Name))
                    {
                        FixPrimaryNames(existing.Cast<Name>(), incoming.Cast<Name>(), (IEqualityComparer<Name>)comparer, option);
                    }

                    break;
                case MergeOption.Replace:
                    result = incoming;
                    break;
                case MergeOption.Keep:
                default:
                    result = existing;
                    break;
            }

            // Result is copied with ToList first because under Keep it is the existing collection
            // itself, whose contents are being replaced.
            CollectionHelpers.ReplaceContents<T>(existing, result.ToList());

            // The cleanup below runs on the rewritten collection and only for the two merge
            // options.
            if (option == MergeOption.MergeWithExisting || option == MergeOption.MergeWithDuplicate)
            {
                if (typeof(T) == typeof(Fact))
                {
                    // GroupBy buffers the whole sequence when the loop starts, so removing facts
                    // from existing inside the loop does not disturb the grouping.
                    foreach (IGrouping<string, Fact> group in existing.Cast<Fact>().GroupBy(fact => fact.Tag))
                    {
                        int count = group.Count();
                        if (count > 1)
                        {
                            // A fact counts as empty when factComparer finds it equal to its own
                            // blank template. In a tag group of three with two empty facts, both
                            // empty ones are removed; in a group of two where both are empty, one
                            // is kept.
                            List<T> emptyFacts = group.Where(fact => factComparer.Equals(fact, CreateEmptyFact(fact))).Cast<T>().ToList();
                            if (emptyFacts.Count < count)
                            {
                                CollectionHelpers.RemoveItems<T>(existing, emptyFacts);
                            }
                            else
                            {
                                CollectionHelpers.RemoveItems<T>(existing, emptyFacts.Skip(1));
                            }
                        }
                    }

                    // The fact list is taken after empty-fact removal so primary assignment only
                    // sees surviving facts.
                    List<Fact> facts = existing.Cast<Fact>().ToList();

                    // Each tag group left with no primary fact gets its first fact marked primary,
                    // with property-changed events held back while the flag is set.
                    foreach (IGrouping<string, Fact> group in facts.GroupBy(fact => fact.Tag))
                    {
                        if (group.All(fact => !fact.IsPrimary))
                        {
                            Fact first = group.First();
                            first.SuspendPropertyChangedEvent = true;
                            first.IsPrimary = true;
                            first.SuspendPropertyChangedEvent = false;
                        }
                    }

                    // Each remaining fact then raises one property-changed notification, using the
                    // property name returned by CustomerCustomer.DeleteGenericInitializer.
                    foreach (Fact fact in facts)
                    {
                        fact.OnPropertyChanged((string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(88324));
                    }
                }
                else if (typeof(T) == typeof(Name))
                {
                    List<T> emptyNames = existing.Cast<Name>().Where(name => nameComparer.Equals(name, CreateEmptyName(name))).Cast<T>().ToList();
                    if (emptyNames.Count > 1)
                    {
                        CollectionHelpers.RemoveItems<T>(existing, emptyNames);
                    }
                    else
                    {
                        CollectionHelpers.RemoveItems<T>(existing, emptyNames.Skip(1));
                    }

                    // If no remaining name is primary, the first becomes primary; an empty list is
                    // left alone. Unlike the fact case, this assignment is not wrapped in event
                    // suspension.
                    List<Name> names = existing.Cast<Name>().ToList();
                    if (names.All(name => !name.IsPrimary))
                    {
                        Name first = names.FirstOrDefault();
                        if (first != null)
                        {
                            first.IsPrimary = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same option rules as MergeCollection for element types that need no id repair or primary
        /// cleanup, such as custom ids and custom tags.
        /// </summary>
        private static void MergeSimpleCollection<T>(ICollection<T> existing, ICollection<T> incoming, IEqualityComparer<T> comparer, MergeOption option)
        {
            if (!existing.Any() && !incoming.Any())
            {
                return;
            }

            IEnumerable<T> result;
            switch (option)
            {
                case MergeOption.MergeWithExisting:
                case MergeOption.MergeWithDuplicate:
                    result = existing.Union(incoming, comparer);
                    break;
                case MergeOption.Replace:
                    result = incoming;
                    break;
                case MergeOption.Keep:
                default:
                    result = existing;
                    break;
            }

            // Union is lazy and reads existing, so ToList takes the snapshot before existing is
            // rewritten.
            CollectionHelpers.ReplaceContents<T>(existing, result.ToList());
        }

        /// <summary>
        /// Same as MergeCollection up to the rewrite, for IList collections such as associations:
        /// union with id repair and primary fixes, but no empty-item removal or primary assignment
        /// afterwards.
        /// </summary>
        private static void MergeList<T>(IList<T> existing, IList<T> incoming, IEqualityComparer<T> comparer, MergeOption option)
            where T : ObjectBase
        {
            if (!existing.Any() && !incoming.Any())
            {
                return;
            }

            IEnumerable<T> result;
            switch (option)
            {
                case MergeOption.MergeWithExisting:
                case MergeOption.MergeWithDuplicate:
                    result = existing.Union(incoming, comparer).ToList();

                    foreach (T item in result.GroupBy(x => x.Id).SelectMany(group => group.Skip(1)))
                    {
                        item.Id = PoolOrderDispatcher.TestList();
                    }

                    if (typeof(T) == typeof(Fact))
                    {
                        FixPrimaryFacts(existing.Cast<Fact>(), incoming.Cast<Fact>(), (IEqualityComparer<Fact>)comparer, option);
                    }
                    else if (typeof(T) == typeof(Name))
                    {
                        FixPrimaryNames(existing.Cast<Name>(), incoming.Cast<Name>(), (IEqualityComparer<Name>)comparer, option);
                    }

                    break;
                case MergeOption.Replace:
                    result = incoming;
                    break;
                case MergeOption.Keep:
                default:
                    result = existing;
                    break;
            }

            CollectionHelpers.ReplaceContents<T>(existing, result.ToList());
        }

        /// <summary>
        /// Merges lists of plain strings, such as the Multimedia, Authors and interest lists, using
        /// ordinal string equality. Distinct is applied whatever the option, so duplicates within
        /// one side disappear too: existing {a, a} under Keep becomes {a}, unless both sides are
        /// empty and the early return fires.
        /// </summary>
        private static void MergeStrings(ICollection<string> existing, ICollection<string> incoming, MergeOption option)
        {
            if (!existing.Any() && !incoming.Any())
            {
                return;
            }

            IEnumerable<string> finalStrings;
            switch (option)
            {
                case MergeOption.MergeWithExisting:
                case MergeOption.MergeWithDuplicate:
                    finalStrings = existing.Union(incoming);
                    break;
                case MergeOption.Replace:
                    finalStrings = incoming;
                    break;
                case MergeOption.Keep:
                default:
                    finalStrings = existing;
                    break;
            }

            // Distinct and ToList copy the chosen sequence before existing is rewritten, which
            // matters because under Keep it is existing itself.
            CollectionHelpers.ReplaceContents<string>(existing, finalStrings.Distinct().ToList());
        }

        /// <summary>
        /// Merges a person field by field into existing. Scalar fields and sub-objects go first,
        /// then record collections and string lists, then relationships in the family tree, then
        /// the story. Witness ids are remapped only after the fact collections have been merged,
        /// and custom ids and tags go last.
        /// </summary>
        private static void MergePerson(Person existing, Person incoming, Dictionary<string, string> idMappings, MergeOption option)
        {
            existing.IsLiving = MergeBool(existing.IsLiving, incoming.IsLiving, option);
            existing.IsEndOfTree = MergeBool(existing.IsEndOfTree, incoming.IsEndOfTree, option);
            existing.PrimaryImageId = MergeString(existing.PrimaryImageId, incoming.PrimaryImageId, option);
            existing.RecordFileNumber = MergeString(existing.RecordFileNumber, incoming.RecordFileNumber, option);
            existing.AncestralFileNumber = MergeString(existing.AncestralFileNumber, incoming.AncestralFileNumber, option);

            MergeBiology(existing.Biology, incoming.Biology, option);
            MergePrivacy(existing.Privacy, incoming.Privacy, option);
            MergeAddress(existing.ContactAddress, incoming.ContactAddress, option);

            // Names, citations, notes and both fact lists go through MergeCollection, so they
            // receive union, id repair and the fact and name cleanup.
            MergeCollection<Name>(existing.Names.Names, incoming.Names.Names, nameComparer, option);
            MergeCollection<Citation>(existing.Citations.Citations, incoming.Citations.Citations, citationComparer, option);
            MergeCollection<Note>(((ObjectBaseWithNote)existing).Notes.Notes, ((ObjectBaseWithNote)incoming).Notes.Notes, noteComparer, option);
            MergeCollection<Fact>(existing.Facts, incoming.Facts, factComparer, option);
            MergeCollection<Fact>(existing.LDSFacts, incoming.LDSFacts, factComparer, option);
            MergeList<Association>(existing.Associations, incoming.Associations, associationComparer, option);

            MergeStrings(((ObjectWithMultimediaItemBase)existing).Multimedia, ((ObjectWithMultimediaItemBase)incoming).Multimedia, option);
            MergeStrings(existing.AncestralInterests, incoming.AncestralInterests, option);
            MergeStrings(existing.DescendantInterests, incoming.DescendantInterests, option);
            MergeStrings(existing.Authors, incoming.Authors, option);

            // Relationship changes act on people in FamilyTreeData.Instance.People, not only on
            // these two objects.
            MergeRelationships(existing, incoming, idMappings, option);

            MergeStory(existing.Story, incoming.Story, option);

            // Any witness whose PersonId is a key in idMappings is pointed at the mapped id; ids
            // without a mapping are left unchanged.
            foreach (FactWitness witness in existing.AllIndividualFacts.SelectMany(fact => fact.Witnesses))
            {
                if (idMappings.ContainsKey(witness.PersonId))
                {
                    witness.PersonId = idMappings[witness.PersonId];
                }
            }

            MergeCustomData(existing, incoming, option);
        }

        /// <summary>
        /// The story file id follows the usual string rules; only when that changes the id are the
        /// hash and last-saved values copied from incoming as well, keeping them paired with the
        /// file they describe. Under Keep, or when the merged id equals the existing one, nothing
        /// changes.
        /// </summary>
        private static void MergeStory(Story existing, Story incoming, MergeOption option)
        {
            string fileId = MergeString(existing.FileId, incoming.FileId, option);
            if (existing.FileId != fileId)
            {
                existing.FileId = fileId;
                existing.AnnotationsHash = incoming.AnnotationsHash;
                existing.StoryHash = incoming.StoryHash;
                existing.AnnotationFileLastSaved = incoming.AnnotationFileLastSaved;
                existing.StoryFileLastSaved = incoming.StoryFileLastSaved;
            }
        }

        /// <summary>
        /// Both flags follow MergeBool, so the merge options act like Replace or Keep here.
        /// </summary>
        private static void MergePrivacy(Privacy existing, Privacy incoming, MergeOption option)
        {
            existing.IsReadOnly = MergeBool(existing.IsReadOnly, incoming.IsReadOnly, option);
            existing.IsPrivate = MergeBool(existing.IsPrivate, incoming.IsPrivate, option);
        }

        /// <summary>
        /// Enum traits treat NotYetKnown as blank, so a known value from either side can fill a gap
        /// under the merge options; DNA and note lists merge as record collections.
        /// </summary>
        private static void MergeBiology(Biology existing, Biology incoming, MergeOption option)
        {
            existing.BloodGroup = MergeEnum(BloodGroup.NotYetKnown, existing.BloodGroup, incoming.BloodGroup, option);
            existing.LeftEyeColor = MergeEnum(EyeColor.NotYetKnown, existing.LeftEyeColor, incoming.LeftEyeColor, option);
            existing.RightEyeColor = MergeEnum(EyeColor.NotYetKnown, existing.RightEyeColor, incoming.RightEyeColor, option);
            existing.HairColor = MergeEnum(HairColor.NotYetKnown, existing.HairColor, incoming.HairColor, option);
            existing.Gender = MergeEnum(Gender.NotYetKnown, existing.Gender, incoming.Gender, option);

            MergeCollection<YDNA>(existing.YDNA, incoming.YDNA, yDnaComparer, option);
            MergeCollection<MtDNA>(existing.MtDNA, incoming.MtDNA, mtDnaComparer, option);
            MergeCollection<AtDNA>(existing.AtDNA, incoming.AtDNA, atDnaComparer, option);
            MergeCollection<Note>(((ObjectBaseWithNote)existing).Notes.Notes, ((ObjectBaseWithNote)incoming).Notes.Notes, noteComparer, option);
        }

        /// <summary>
        /// Replace rebuilds the person's relationships from incoming. The two merge options run the
        /// same walk in opposite directions: MergeWithDuplicate applies the existing person's
        /// relationships to the tree person found through the incoming id, while MergeWithExisting
        /// applies the incoming person's relationships to the tree person found through the
        /// existing id. Keep does nothing.
        /// </summary>
        private static void MergeRelationships(Person existing, Person incoming, Dictionary<string, string> idMappings, MergeOption option)
        {
            switch (option)
            {
                case MergeOption.Replace:
                    ReplaceRelationships(existing, incoming, idMappings);
                    break;
                case MergeOption.MergeWithDuplicate:
                    MergeRelationshipsInto(incoming, existing, option, idMappings);
                    break;
                case MergeOption.MergeWithExisting:
                    MergeRelationshipsInto(existing, incoming, option, idMappings);
                    break;
                case MergeOption.Keep:
                default:
                    break;
            }
        }

        /// <summary>
        /// Properties follow the usual rules, with SourceMediaType.Blank as the blank media type.
        /// Tags are added from incoming under every option, Keep included.
        /// </summary>
        private static void MergeMultimedia(PackagedFile existing, PackagedFile incoming, MergeOption option)
        {
            existing.Properties.DateTaken = MergeNullable(existing.Properties.DateTaken, incoming.Properties.DateTaken, option);
            existing.Properties.Description = MergeString(existing.Properties.Description, incoming.Properties.Description, option);
            existing.Properties.MediaType = MergeEnum(SourceMediaType.Blank, existing.Properties.MediaType, incoming.Properties.MediaType, option);
            existing.Properties.Place = MergeString(existing.Properties.Place, incoming.Properties.Place, option);
            existing.Properties.Rating = MergeNullable(existing.Properties.Rating, incoming.Properties.Rating, option);
            CollectionHelpers.AddItems<string>(existing.Properties.Tags, incoming.Properties.Tags);
            existing.Properties.Title = MergeString(existing.Properties.Title, incoming.Properties.Title, option);
            MergeCollection<Citation>(existing.Citations.Citations, incoming.Citations.Citations, citationComparer, option);
            MergeCollection<Note>(((ObjectBaseWithNote)existing).Notes.Notes, ((ObjectBaseWithNote)incoming).Notes.Notes, noteComparer, option);

            // File name and relative path are taken only under Replace; every other option keeps
            // the existing file location.
            if (option == MergeOption.Replace)
            {
                existing.OriginalFileName = incoming.OriginalFileName;
                existing.RelativePath = incoming.RelativePath;
            }

            // Photo adjustments merge only when both records are photos; otherwise those values
            // stay as they are.
            Photo existingPhoto = existing as Photo;
            Photo incomingPhoto = incoming as Photo;
            if (existingPhoto != null && incomingPhoto != null)
            {
                existingPhoto.Brightness = MergeFloat(existingPhoto.Brightness, incomingPhoto.Brightness, option);
                existingPhoto.Contrast = MergeFloat(existingPhoto.Contrast, incomingPhoto.Contrast, option);
                existingPhoto.Gamma = MergeFloat(existingPhoto.Gamma, incomingPhoto.Gamma, option);
            }

            MergeCustomData(existing, incoming, option);
        }

        /// <summary>
        /// Priority and status go through MergeValue, which has no blank value, so under
        /// MergeWithDuplicate the incoming priority always wins.
        /// </summary>
        private static void MergeTask(Task existing, Task incoming, MergeOption option)
        {
            existing.CompletedDate = MergeNullable(existing.CompletedDate, incoming.CompletedDate, option);
            existing.StartDate = MergeNullable(existing.StartDate, incoming.StartDate, option);
            existing.TaskDescription = MergeString(existing.TaskDescription, incoming.TaskDescription, option);
            existing.TaskSummary = MergeString(existing.TaskSummary, incoming.TaskSummary, option);
            existing.Note = MergeString(existing.Note, incoming.Note, option);
            existing.TaskPriority = MergeValue(existing.TaskPriority, incoming.TaskPriority, option);
            existing.TaskStatus = MergeValue(existing.TaskStatus, incoming.TaskStatus, option);

            MergeCustomData(existing, incoming, option);
        }

        /// <summary>
        /// IsPrimary follows MergeBool, so under MergeWithDuplicate an incoming author that is not
        /// primary clears the existing flag.
        /// </summary>
        private static void MergeAuthor(Author existing, Author incoming, MergeOption option)
        {
            existing.Name = MergeString(existing.Name, incoming.Name, option);
            existing.LanguagePreference = MergeString(existing.LanguagePreference, incoming.LanguagePreference, option);
            existing.RecordFileNumber = MergeString(existing.RecordFileNumber, incoming.RecordFileNumber, option);
            existing.IsPrimary = MergeBool(existing.IsPrimary, incoming.IsPrimary, option);
            MergeAddress(existing.FullAddress, incoming.FullAddress, option);
            MergeCollection<Note>(((ObjectBaseWithNote)existing).Notes.Notes, ((ObjectBaseWithNote)incoming).Notes.Notes, noteComparer, option);
            MergeStrings(((ObjectWithMultimediaItemBase)existing).Multimedia, ((ObjectWithMultimediaItemBase)incoming).Multimedia, option);

            MergeCustomData(existing, incoming, option);
        }

        /// <summary>
        /// Repository merge covers title, notes, address and custom data only.
        /// </summary>
        private static void MergeRepository(Repository existing, Repository incoming, MergeOption option)
        {
            existing.Title = MergeString(existing.Title, incoming.Title, option);
            MergeCollection<Note>(((ObjectBaseWithNote)existing).Notes.Notes, ((ObjectBaseWithNote)incoming).Notes.Notes, noteComparer, option);
            MergeAddress(existing.FullAddress, incoming.FullAddress, option);

            MergeCustomData(existing, incoming, option);
        }

        /// <summary>
        /// Data events and repository citations merge as record collections, including the id
        /// repair MergeCollection performs.
        /// </summary>
        private static void MergeSource(Source existing, Source incoming, MergeOption option)
        {
            existing.Abbreviation = MergeString(existing.Abbreviation, incoming.Abbreviation, option);
            existing.Author = MergeString(existing.Author, incoming.Author, option);
            existing.Publisher = MergeString(existing.Publisher, incoming.Publisher, option);
            existing.ResponsibleAgency = MergeString(existing.ResponsibleAgency, incoming.ResponsibleAgency, option);
            existing.Text = MergeString(existing.Text, incoming.Text, option);
            existing.Title = MergeString(existing.Title, incoming.Title, option);
            MergeCollection<SourceDataEvent>(existing.DataEvents, incoming.DataEvents, dataEventComparer, option);
            MergeCollection<SourceRepositoryCitation>(existing.Repositories, incoming.Repositories, repositoryCitationComparer, option);
            MergeStrings(((ObjectWithMultimediaItemBase)existing).Multimedia, ((ObjectWithMultimediaItemBase)incoming).Multimedia, option);

            MergeCustomData(existing, incoming, option);
        }

        /// <summary>
        /// Called last by every record Merge method; custom ids and tags are merged without id
        /// repair or primary cleanup.
        /// </summary>
        private static void MergeCustomData(ObjectBase existing, ObjectBase incoming, MergeOption option)
        {
            MergeSimpleCollection<CustomUniqueId>(existing.CustomIds, incoming.CustomIds, customIdComparer, option);
            MergeSimpleCollection<CustomTag>(existing.CustomTags, incoming.CustomTags, customTagComparer, option);
        }

        /// <summary>
        /// Each address field is merged on its own, so under MergeWithExisting an address can end
        /// up mixing existing lines with incoming lines that filled blanks.
        /// </summary>
        private static void MergeAddress(Address existing, Address incoming, MergeOption option)
        {
            existing.ContactName = MergeString(existing.ContactName, incoming.ContactName, option);
            existing.Line1 = MergeString(existing.Line1, incoming.Line1, option);
            existing.Line2 = MergeString(existing.Line2, incoming.Line2, option);
            existing.Line3 = MergeString(existing.Line3, incoming.Line3, option);
            existing.Phone = MergeString(existing.Phone, incoming.Phone, option);
            existing.PostalCode = MergeString(existing.PostalCode, incoming.PostalCode, option);
            existing.State = MergeString(existing.State, incoming.State, option);
            existing.WWW = MergeString(existing.WWW, incoming.WWW, option);
            existing.City = MergeString(existing.City, incoming.City, option);
            existing.Country = MergeString(existing.Country, incoming.Country, option);
            existing.Email = MergeString(existing.Email, incoming.Email, option);
            existing.Fax = MergeString(existing.Fax, incoming.Fax, option);
        }

        /// <summary>
        /// Clears the primary flag on the losing side's facts when the winning side has a fact with
        /// the same Tag, before the union is written back. Incoming wins under MergeWithDuplicate,
        /// existing under MergeWithExisting; other options change nothing. Example: existing
        /// primary fact F1 and a differing incoming primary fact F2 with the same Tag under
        /// MergeWithExisting: F2 loses its flag.
        /// </summary>
        private static void FixPrimaryFacts(IEnumerable<Fact> existing, IEnumerable<Fact> incoming, IEqualityComparer<Fact> comparer, MergeOption option)
        {
            switch (option)
            {
                case MergeOption.MergeWithDuplicate:
                    ClearPrimaryFacts(existing, incoming, comparer);
                    break;
                case MergeOption.MergeWithExisting:
                    ClearPrimaryFacts(incoming, existing, comparer);
                    break;
            }
        }

        /// <summary>
        /// Names use a blunter rule: on the losing side every primary name with no equal on the
        /// winning side loses its flag, whatever the winner holds. Incoming wins under
        /// MergeWithDuplicate, existing under MergeWithExisting.
        /// </summary>
        private static void FixPrimaryNames(IEnumerable<Name> existing, IEnumerable<Name> incoming, IEqualityComparer<Name> comparer, MergeOption option)
        {
            switch (option)
            {
                case MergeOption.MergeWithDuplicate:
                    ClearPrimaryNames(incoming, existing, comparer);
                    break;
                case MergeOption.MergeWithExisting:
                    ClearPrimaryNames(existing, incoming, comparer);
                    break;
            }
        }

        /// <summary>
        /// Builds the blank counterpart of a fact: same type, tag and primary flag, plus only its
        /// notes with blank text. MergeCollection treats a fact equal to this template as empty.
        /// Times are copied only when that end of the date has no day, month or year, and ages only
        /// for family facts, so the template carries those same values.
        /// </summary>
        private static Fact CreateEmptyFact(Fact fact)
        {
            Fact emptyFact = new Fact
            {
                FactType = fact.FactType,
                Tag = fact.Tag,
                IsPrimary = fact.IsPrimary
            };

            List<Note> emptyNotes = ((ObjectBaseWithNote)fact).Notes.Notes.Where(note => string.IsNullOrWhiteSpace(note.Text)).ToList();
            CollectionHelpers.AddItems<Note>(emptyFact.Notes.Notes, emptyNotes);

            // Month uses 0 for unset, while day and year are nullable.
            if (!fact.FactDate.StartDay.HasValue && fact.FactDate.StartMonth == 0 && !fact.FactDate.StartYear.HasValue)
            {
                emptyFact.FactDate.StartTime = fact.FactDate.StartTime;
            }

            if (!fact.FactDate.EndDay.HasValue && fact.FactDate.EndMonth == 0 && !fact.FactDate.EndYear.HasValue)
            {
                emptyFact.FactDate.EndTime = fact.FactDate.EndTime;
            }

            if (fact.FactType == FactType.Family)
            {
                CollectionHelpers.ReplaceContents<AgeAtEvent>(emptyFact.Ages, fact.Ages);
            }

            return emptyFact;
        }

        /// <summary>
        /// Blank name template: empty strings for both constructor text arguments, the same primary
        /// flag, and the name's blank-text notes; MergeCollection treats a name equal to it as
        /// empty.
        /// </summary>
        private static Name CreateEmptyName(Name name)
        {
            Name emptyName = new Name(string.Empty, string.Empty, name.IsPrimary);
            List<Note> emptyNotes = ((ObjectBaseWithNote)name).Notes.Notes.Where(note => string.IsNullOrWhiteSpace(note.Text)).ToList();
            CollectionHelpers.AddItems<Note>(emptyName.Notes.Notes, emptyNotes);
            return emptyName;
        }

        /// <summary>
        /// Removes every relationship of the tree person with existing's id, in both directions:
        /// first its own list, then each entry in other people's lists that points at it. It then
        /// rebuilds from incoming's relationships, adding the reciprocal entry on each relative. A
        /// child link on this person pairs with a parent link on the relative, the reverse
        /// likewise, and spouse links pair with spouse links.
        /// </summary>
        private static void ReplaceRelationships(Person existing, Person incoming, Dictionary<string, string> idMappings)
        {
            // Relationships are rewritten on the person FamilyTreeData.Instance.People returns for
            // existing's id.
            Person person = FamilyTreeData.Instance.People.Find(existing.Id, null);
            person.Relationships.Clear();

            // Collects each person in the tree holding at least one relationship that points at
            // this person, together with those relationships.
            var linkedPeople = FamilyTreeData.Instance.People
                .Select(p => new { p, rels = p.Relationships.Where(relationship => relationship.PersonId == person.Id) })
                .Where(x => x.rels.Any())
                .Select(x => new { Person = x.p, Relationships = x.rels });

            foreach (var linked in linkedPeople)
            {
                CollectionHelpers.RemoveItems<Relationship>(linked.Person.Relationships, linked.Relationships);
            }

            foreach (Relationship relationship in incoming.Relationships)
            {
                string mappedId;
                // Relatives are looked up by the mapped id when idMappings has one, otherwise by
                // the id stored in the incoming relationship.
                Person relative = FamilyTreeData.Instance.People.Find(idMappings.TryGetValue(relationship.PersonId, out mappedId) ? mappedId : relationship.PersonId, null);

                ChildRelationship childRelationship = relationship as ChildRelationship;
                if (childRelationship != null)
                {
                    person.Relationships.Add(new ChildRelationship(relative, childRelationship));
                    relative.Relationships.Add(new ParentRelationship(person, childRelationship));
                    continue;
                }

                ParentRelationship parentRelationship = relationship as ParentRelationship;
                if (parentRelationship != null)
                {
                    person.Relationships.Add(new ParentRelationship(relative, parentRelationship));
                    relative.Relationships.Add(new ChildRelationship(person, parentRelationship));
                    continue;
                }

                SpouseRelationship spouseRelationship = relationship as SpouseRelationship;
                if (spouseRelationship != null)
                {
                    person.Relationships.Add(new SpouseRelationship(relative, spouseRelationship));
                    relative.Relationships.Add(new SpouseRelationship(person, spouseRelationship));
                }
            }
        }

        /// <summary>
        /// Walks secondary's relationships and applies each to the tree person resolved from
        /// primary's id. Where both reciprocal links already exist between the two people, the
        /// relationship's details are merged into both sides with the given option; otherwise a new
        /// reciprocal pair is added. Relationships whose person or relative is missing from the
        /// tree are skipped, as are kinds other than child, parent and spouse.
        /// </summary>
        private static void MergeRelationshipsInto(Person primary, Person secondary, MergeOption option, Dictionary<string, string> idMappings)
        {
            foreach (Relationship relationship in secondary.Relationships)
            {
                string mappedRelativeId;
                Person relative = FamilyTreeData.Instance.People.Find(idMappings.TryGetValue(relationship.PersonId, out mappedRelativeId) ? mappedRelativeId : relationship.PersonId, null);
                string mappedPersonId;
                // The person lookup does not depend on the loop variable, so it gives the same
                // result each time round.
                Person person = FamilyTreeData.Instance.People.Find(idMappings.TryGetValue(primary.Id, out mappedPersonId) ? mappedPersonId : primary.Id, null);

                if (relative == null || person == null)
                {
                    continue;
                }

                ChildRelationship childRelationship = relationship as ChildRelationship;
                if (childRelationship != null)
                {
                    ParentRelationship relativeLink = (ParentRelationship)relative.GetParentRelationship(person);
                    ChildRelationship personLink = (ChildRelationship)person.GetChildRelationship(relative);

                    // Merging needs both directions to exist already; if either is missing, a new
                    // pair is added instead.
                    if (relativeLink != null && personLink != null)
                    {
                        // The secondary child relationship's notes and modifier are merged into
                        // both the relative's parent link and the person's child link.
                        MergeCollection<Note>(((ObjectBaseWithNote)relativeLink).Notes.Notes, ((ObjectBaseWithNote)childRelationship).Notes.Notes, noteComparer, option);
                        relativeLink.ParentChildModifier = MergeValue(relativeLink.ParentChildModifier, childRelationship.ParentChildModifier, option);
                        MergeCollection<Note>(((ObjectBaseWithNote)personLink).Notes.Notes, ((ObjectBaseWithNote)childRelationship).Notes.Notes, noteComparer, option);
                        personLink.ParentChildModifier = MergeValue(personLink.ParentChildModifier, childRelationship.ParentChildModifier, option);
                    }
                    else
                    {
                        relative.Relationships.Add(new ParentRelationship(person, childRelationship));
                        person.Relationships.Add(new ChildRelationship(relative, childRelationship));
                    }

                    continue;
                }

                ParentRelationship parentRelationship = relationship as ParentRelationship;
                if (parentRelationship != null)
                {
                    ChildRelationship relativeLink = (ChildRelationship)relative.GetChildRelationship(person);
                    ParentRelationship personLink = (ParentRelationship)person.GetParentRelationship(relative);

                    if (relativeLink != null && personLink != null)
                    {
                        MergeCollection<Note>(((ObjectBaseWithNote)relativeLink).Notes.Notes, ((ObjectBaseWithNote)parentRelationship).Notes.Notes, noteComparer, option);
                        relativeLink.ParentChildModifier = MergeValue(relativeLink.ParentChildModifier, parentRelationship.ParentChildModifier, option);
                        MergeCollection<Note>(((ObjectBaseWithNote)personLink).Notes.Notes, ((ObjectBaseWithNote)parentRelationship).Notes.Notes, noteComparer, option);
                        personLink.ParentChildModifier = MergeValue(personLink.ParentChildModifier, parentRelationship.ParentChildModifier, option);
                        // Parent links also carry link notes and a status, merged on the person's
                        // side only.
                        MergeCollection<Note>(personLink.LinkNotes.Notes, parentRelationship.LinkNotes.Notes, noteComparer, option);
                        personLink.Status = MergeValue(personLink.Status, parentRelationship.Status, option);
                    }
                    else
                    {
                        relative.Relationships.Add(new ChildRelationship(person, parentRelationship));
                        person.Relationships.Add(new ParentRelationship(relative, parentRelationship));
                    }

                    continue;
                }

                SpouseRelationship spouseRelationship = relationship as SpouseRelationship;
                if (spouseRelationship == null)
                {
                    continue;
                }

                // Spouse details are merged into both sides' links, each from the same
                // relationship on the secondary person.
                SpouseRelationship relativeSpouse = (SpouseRelationship)relative.GetSpouseRelationship(person);
                SpouseRelationship personSpouse = (SpouseRelationship)person.GetSpouseRelationship(relative);

                if (relativeSpouse != null && personSpouse != null)
                {
                    MergeCollection<Citation>(relativeSpouse.Citations.Citations, spouseRelationship.Citations.Citations, citationComparer, option);
                    MergeCollection<Note>(((ObjectBaseWithNote)relativeSpouse).Notes.Notes, ((ObjectBaseWithNote)spouseRelationship).Notes.Notes, noteComparer, option);
                    MergeCollection<Note>(relativeSpouse.LinkNotes.Notes, spouseRelationship.LinkNotes.Notes, noteComparer, option);
                    // Facts and LDS facts pass through MergeCollection, so spouse fact lists also
                    // get empty-fact removal and a primary fact per tag.
                    MergeCollection<Fact>((ICollection<Fact>)relativeSpouse.Facts, (ICollection<Fact>)spouseRelationship.Facts, factComparer, option);
                    MergeCollection<Fact>((ICollection<Fact>)relativeSpouse.LDSFacts, (ICollection<Fact>)spouseRelationship.LDSFacts, factComparer, option);
                    MergeStrings(relativeSpouse.Multimedia, spouseRelationship.Multimedia, option);
                    MergeStrings(relativeSpouse.Authors, spouseRelationship.Authors, option);
                    MergeStrings(relativeSpouse.Multimedia, spouseRelationship.Multimedia, option);
                    MergePrivacy(relativeSpouse.Privacy, spouseRelationship.Privacy, option);
                    // NumberOfChildren uses the nullable rules, so under the merge options a null
                    // count on one side does not blank the other.
                    relativeSpouse.NumberOfChildren = MergeNullable(relativeSpouse.NumberOfChildren, spouseRelationship.NumberOfChildren, option);
                    relativeSpouse.SpouseModifier = MergeValue(relativeSpouse.SpouseModifier, spouseRelationship.SpouseModifier, option);

                    MergeCollection<Citation>(personSpouse.Citations.Citations, spouseRelationship.Citations.Citations, citationComparer, option);
                    MergeCollection<Note>(((ObjectBaseWithNote)personSpouse).Notes.Notes, ((ObjectBaseWithNote)spouseRelationship).Notes.Notes, noteComparer, option);
                    MergeCollection<Note>(personSpouse.LinkNotes.Notes, spouseRelationship.LinkNotes.Notes, noteComparer, option);
                    MergeCollection<Fact>((ICollection<Fact>)personSpouse.Facts, (ICollection<Fact>)spouseRelationship.Facts, factComparer, option);
                    MergeCollection<Fact>((ICollection<Fact>)personSpouse.LDSFacts, (ICollection<Fact>)spouseRelationship.LDSFacts, factComparer, option);
                    MergeStrings(personSpouse.Multimedia, spouseRelationship.Multimedia, option);
                    MergeStrings(personSpouse.Authors, spouseRelationship.Authors, option);
                    MergeStrings(personSpouse.Multimedia, spouseRelationship.Multimedia, option);
                    MergePrivacy(personSpouse.Privacy, spouseRelationship.Privacy, option);
                    personSpouse.NumberOfChildren = MergeNullable(personSpouse.NumberOfChildren, spouseRelationship.NumberOfChildren, option);
                    personSpouse.SpouseModifier = MergeValue(personSpouse.SpouseModifier, spouseRelationship.SpouseModifier, option);
                }
                else
                {
                    relative.Relationships.Add(new SpouseRelationship(person, spouseRelationship));
                    person.Relationships.Add(new SpouseRelationship(relative, spouseRelationship));
                }
            }
        }

        /// <summary>
        /// Clears IsPrimary on each primary fact in facts that has no equal in others under
        /// comparer but shares its Tag with some fact in others. Others is listed once for the
        /// repeated tag checks, and candidates are listed before any flag changes so the lazy
        /// Except and Where are not re-read mid-loop.
        /// </summary>
        private static void ClearPrimaryFacts(IEnumerable<Fact> facts, IEnumerable<Fact> others, IEqualityComparer<Fact> comparer)
        {
            List<Fact> otherFacts = others.ToList();
            foreach (Fact fact in facts.Except(otherFacts, comparer).Where(item => item.IsPrimary).ToList())
            {
                if (otherFacts.Any(other => other.Tag == fact.Tag))
                {
                    fact.IsPrimary = false;
                }
            }
        }

        /// <summary>
        /// Clears IsPrimary on each primary name in names that has no equal in others; candidates
        /// are listed before the loop for the same reason as in ClearPrimaryFacts.
        /// </summary>
        private static void ClearPrimaryNames(IEnumerable<Name> others, IEnumerable<Name> names, IEqualityComparer<Name> comparer)
        {
            foreach (Name name in names.Except(others, comparer).Where(item => item.IsPrimary).ToList())
            {
                name.IsPrimary = false;
            }
        }
    }
}
