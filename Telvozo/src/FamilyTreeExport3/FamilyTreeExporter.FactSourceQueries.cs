/*
 * Builds flat collections from the family-tree data held by FactSource: multimedia items, spouse
 * and child pairs, addresses and custom dates, plus per-person relative lookups. Each instance
 * query casts the data field to DataCollection and runs one LINQ pass per entity collection or per
 * parameterless GetFacts, GetCitations and GetSpouseRelationships call. Most of them then copy the
 * results into a new list in a fixed order. Every lambda is a delegate created on first use,
 * cached in a static FactSelectors field and reused afterwards. The static person helpers all go
 * through GetRelationships, which filters a person's ObsoleteRelationships by relationship type
 * and a per-type cached predicate.
 */
namespace FamilyTreeExport3
{
	internal abstract partial class FamilyTreeExporter
	{
		internal partial class FactSource
		{
			/// <summary>
			/// Returns a new list drawn from six inputs, each item kept only when its cached
			/// FactSelectors predicate returns true. The list is a snapshot, so later edits to the
			/// underlying collections do not change it, and each call runs all six filters again.
			/// </summary>
			[global::System.Runtime.CompilerServices.SpecialName]
			internal global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.IMultimedia> FilterMultimedia()
			{
				// Where is deferred: the predicate does not run here but when the matching
				// AddRange below enumerates the query. The ?? assignment creates the delegate once
				// and stores it in the static field, so later calls reuse the same instance.
				global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.Source> sources = global::System.Linq.Enumerable.Where<global::Telvozo.MyFamilyTree.Source>((global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.Source>)(((global::Telvozo.MyFamilyTree.DataCollection)data).SourceCollection), FactSelectors.SourceHasMedia ?? (FactSelectors.SourceHasMedia = new global::System.Func<global::Telvozo.MyFamilyTree.Source, bool>(FactSelectors.Instance.HasSourceMedia)));

				global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.Person> people = global::System.Linq.Enumerable.Where<global::Telvozo.MyFamilyTree.Person>((global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.Person>)(((global::Telvozo.MyFamilyTree.DataCollection)data).PeopleCollection), FactSelectors.PersonHasMedia ?? (FactSelectors.PersonHasMedia = new global::System.Func<global::Telvozo.MyFamilyTree.Person, bool>(FactSelectors.Instance.HasPersonMedia)));

				// GetFacts is called now, but its items are filtered only when AddRange enumerates
				// them.
				global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.Fact> facts = global::System.Linq.Enumerable.Where<global::Telvozo.MyFamilyTree.Fact>(GetFacts(), FactSelectors.FactHasMedia ?? (FactSelectors.FactHasMedia = new global::System.Func<global::Telvozo.MyFamilyTree.Fact, bool>(FactSelectors.Instance.HasFactMedia)));

				// Spouse relationships come from the parameterless GetSpouseRelationships
				// overload, not the static per-person one further down; they are declared here but
				// appended last.
				global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.SpouseRelationship> spouses = global::System.Linq.Enumerable.Where<global::Telvozo.MyFamilyTree.SpouseRelationship>(GetSpouseRelationships(), FactSelectors.SpouseHasMedia ?? (FactSelectors.SpouseHasMedia = new global::System.Func<global::Telvozo.MyFamilyTree.SpouseRelationship, bool>(FactSelectors.Instance.HasSpouseMedia)));

				global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.Citation> citations = global::System.Linq.Enumerable.Where<global::Telvozo.MyFamilyTree.Citation>(GetCitations(), FactSelectors.CitationHasMedia ?? (FactSelectors.CitationHasMedia = new global::System.Func<global::Telvozo.MyFamilyTree.Citation, bool>(FactSelectors.Instance.HasCitationMedia)));

				global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.Author> authors = global::System.Linq.Enumerable.Where<global::Telvozo.MyFamilyTree.Author>((global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.Author>)(((global::Telvozo.MyFamilyTree.DataCollection)data).AuthorCollection), FactSelectors.AuthorHasMedia ?? (FactSelectors.AuthorHasMedia = new global::System.Func<global::Telvozo.MyFamilyTree.Author, bool>(FactSelectors.Instance.HasAuthorMedia)));

				global::System.Collections.Generic.List<global::Telvozo.MyFamilyTree.IMultimedia> result = new global::System.Collections.Generic.List<global::Telvozo.MyFamilyTree.IMultimedia>();

				// The explicit cast relies on IEnumerable<T> covariance, so at runtime it succeeds
				// only if Source is a reference type implementing IMultimedia; otherwise an
				// InvalidCastException is thrown here.
				result.AddRange((global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.IMultimedia>)sources);
				result.AddRange((global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.IMultimedia>)people);
				// Append order fixes the list order: sources, people, facts, citations, authors,
				// spouses. With 2 matching sources, 3 people and 1 fact, the list holds sources at
				// indexes 0–1, people at 2–4 and the fact at 5.
				result.AddRange((global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.IMultimedia>)facts);
				result.AddRange((global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.IMultimedia>)citations);
				result.AddRange((global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.IMultimedia>)authors);
				result.AddRange((global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.IMultimedia>)spouses);

				return result;
			}

			/// <summary>
			/// Same shape and append order as FilterMultimedia, but every element passes through a
			/// cached Select delegate with no filter, so the list holds one entry per input
			/// element. With 4 sources, 10 people, 0 facts, 2 citations, 1 author and 3 spouse
			/// relationships it has 20 entries.
			/// </summary>
			[global::System.Runtime.CompilerServices.SpecialName]
			internal global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.IMultimedia> SelectMultimedia()
			{
				// Select keeps whatever the delegate returns for each source, so the count is
				// unchanged; the cast at AddRange applies to those returned values.
				global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.Source> sources = global::System.Linq.Enumerable.Select<global::Telvozo.MyFamilyTree.Source, global::Telvozo.MyFamilyTree.Source>((global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.Source>)(((global::Telvozo.MyFamilyTree.DataCollection)data).SourceCollection), FactSelectors.SourceIdentity ?? (FactSelectors.SourceIdentity = new global::System.Func<global::Telvozo.MyFamilyTree.Source, global::Telvozo.MyFamilyTree.Source>(FactSelectors.Instance.ReturnSource)));

				global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.Person> people = global::System.Linq.Enumerable.Select<global::Telvozo.MyFamilyTree.Person, global::Telvozo.MyFamilyTree.Person>((global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.Person>)(((global::Telvozo.MyFamilyTree.DataCollection)data).PeopleCollection), FactSelectors.PersonIdentity ?? (FactSelectors.PersonIdentity = new global::System.Func<global::Telvozo.MyFamilyTree.Person, global::Telvozo.MyFamilyTree.Person>(FactSelectors.Instance.ReturnPerson)));

				global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.Fact> facts = global::System.Linq.Enumerable.Select<global::Telvozo.MyFamilyTree.Fact, global::Telvozo.MyFamilyTree.Fact>(GetFacts(), FactSelectors.FactIdentity ?? (FactSelectors.FactIdentity = new global::System.Func<global::Telvozo.MyFamilyTree.Fact, global::Telvozo.MyFamilyTree.Fact>(FactSelectors.Instance.ReturnFact)));

				global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.SpouseRelationship> spouses = global::System.Linq.Enumerable.Select<global::Telvozo.MyFamilyTree.SpouseRelationship, global::Telvozo.MyFamilyTree.SpouseRelationship>(GetSpouseRelationships(), FactSelectors.SpouseIdentity ?? (FactSelectors.SpouseIdentity = new global::System.Func<global::Telvozo.MyFamilyTree.SpouseRelationship, global::Telvozo.MyFamilyTree.SpouseRelationship>(FactSelectors.Instance.ReturnSpouse)));

				global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.Citation> citations = global::System.Linq.Enumerable.Select<global::Telvozo.MyFamilyTree.Citation, global::Telvozo.MyFamilyTree.Citation>(GetCitations(), FactSelectors.CitationIdentity ?? (FactSelectors.CitationIdentity = new global::System.Func<global::Telvozo.MyFamilyTree.Citation, global::Telvozo.MyFamilyTree.Citation>(FactSelectors.Instance.ReturnCitation)));

				global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.Author> authors = global::System.Linq.Enumerable.Select<global::Telvozo.MyFamilyTree.Author, global::Telvozo.MyFamilyTree.Author>((global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.Author>)(((global::Telvozo.MyFamilyTree.DataCollection)data).AuthorCollection), FactSelectors.AuthorIdentity ?? (FactSelectors.AuthorIdentity = new global::System.Func<global::Telvozo.MyFamilyTree.Author, global::Telvozo.MyFamilyTree.Author>(FactSelectors.Instance.ReturnAuthor)));

				// A fresh list per call, so a caller can change it without affecting any other
				// call's result.
				global::System.Collections.Generic.List<global::Telvozo.MyFamilyTree.IMultimedia> result = new global::System.Collections.Generic.List<global::Telvozo.MyFamilyTree.IMultimedia>();

				// Enumeration happens here, in this order, so the delegates run over every source
				// before any person is mapped.
				result.AddRange((global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.IMultimedia>)sources);
				result.AddRange((global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.IMultimedia>)people);
				result.AddRange((global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.IMultimedia>)facts);
				result.AddRange((global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.IMultimedia>)citations);
				result.AddRange((global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.IMultimedia>)authors);
				result.AddRange((global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.IMultimedia>)spouses);

				return result;
			}

			/// <summary>
			/// Returns a lazy query, not a list: each enumeration walks PeopleCollection again and
			/// reflects its state at that moment.
			/// </summary>
			[global::System.Runtime.CompilerServices.SpecialName]
			internal global::System.Collections.Generic.IEnumerable<global::FamilyTreeExport3.FamilyTreeExporter.SpousePair> GetDistinctSpousePairs()
			{
				// Read it inside out. SelectMany pairs each person with every relationship the
				// PersonSpouseList delegate returns, building a PersonRelationPair through the
				// result selector. Where keeps pairs accepted by SpousePairNotNull, and Select
				// turns each one into a SpousePair. Distinct then drops repeats using SpousePair's
				// default equality comparer. A couple reached from both partners collapses to one
				// entry only when SpousePair's Equals and GetHashCode treat the two values as
				// equal. SelectMany throws if the collection delegate returns null for a person.
				return global::System.Linq.Enumerable.Distinct<global::FamilyTreeExport3.FamilyTreeExporter.SpousePair>(
					global::System.Linq.Enumerable.Select<global::FamilyTreeExport3.PersonRelationPair<global::Telvozo.MyFamilyTree.Person, global::Telvozo.MyFamilyTree.SpouseRelationship>, global::FamilyTreeExport3.FamilyTreeExporter.SpousePair>(
						global::System.Linq.Enumerable.Where<global::FamilyTreeExport3.PersonRelationPair<global::Telvozo.MyFamilyTree.Person, global::Telvozo.MyFamilyTree.SpouseRelationship>>(
							global::System.Linq.Enumerable.SelectMany<global::Telvozo.MyFamilyTree.Person, global::Telvozo.MyFamilyTree.SpouseRelationship, global::FamilyTreeExport3.PersonRelationPair<global::Telvozo.MyFamilyTree.Person, global::Telvozo.MyFamilyTree.SpouseRelationship>>((global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.Person>)(((global::Telvozo.MyFamilyTree.DataCollection)data).PeopleCollection), FactSelectors.PersonSpouseList ?? (FactSelectors.PersonSpouseList = new global::System.Func<global::Telvozo.MyFamilyTree.Person, global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.SpouseRelationship>>(FactSelectors.Instance.GetSpouseRelationsAlt)), FactSelectors.PersonSpousePairWithLink ?? (FactSelectors.PersonSpousePairWithLink = new global::System.Func<global::Telvozo.MyFamilyTree.Person, global::Telvozo.MyFamilyTree.SpouseRelationship, global::FamilyTreeExport3.PersonRelationPair<global::Telvozo.MyFamilyTree.Person, global::Telvozo.MyFamilyTree.SpouseRelationship>>(FactSelectors.Instance.CreateSpousePairAlt))), FactSelectors.SpousePairNotNull ?? (FactSelectors.SpousePairNotNull = new global::System.Func<global::FamilyTreeExport3.PersonRelationPair<global::Telvozo.MyFamilyTree.Person, global::Telvozo.MyFamilyTree.SpouseRelationship>, bool>(FactSelectors.Instance.HasSpouseLink))), FactSelectors.SpousePairToSpouseSet ?? (FactSelectors.SpousePairToSpouseSet = new global::System.Func<global::FamilyTreeExport3.PersonRelationPair<global::Telvozo.MyFamilyTree.Person, global::Telvozo.MyFamilyTree.SpouseRelationship>, global::FamilyTreeExport3.FamilyTreeExporter.SpousePair>(FactSelectors.Instance.CreateSpouseSet))));
			}

			/// <summary>
			/// Child counterpart of GetDistinctSpousePairs, also lazy, using child-relationship
			/// delegates and producing ChildPair results.
			/// </summary>
			[global::System.Runtime.CompilerServices.SpecialName]
			internal global::System.Collections.Generic.IEnumerable<global::FamilyTreeExport3.FamilyTreeExporter.ChildPair> GetDistinctChildPairs()
			{
				// Same four stages as the spouse query: expand each person into
				// person–relationship pairs, keep those passing ChildPairNotNull, map them to
				// ChildPair, then deduplicate by ChildPair's default equality. A parent–child link
				// seen from two people yields one entry only if both ChildPair values compare
				// equal.
				return global::System.Linq.Enumerable.Distinct<global::FamilyTreeExport3.FamilyTreeExporter.ChildPair>(
					global::System.Linq.Enumerable.Select<global::FamilyTreeExport3.PersonRelationPair<global::Telvozo.MyFamilyTree.Person, global::Telvozo.MyFamilyTree.ChildRelationship>, global::FamilyTreeExport3.FamilyTreeExporter.ChildPair>(
						global::System.Linq.Enumerable.Where<global::FamilyTreeExport3.PersonRelationPair<global::Telvozo.MyFamilyTree.Person, global::Telvozo.MyFamilyTree.ChildRelationship>>(
							global::System.Linq.Enumerable.SelectMany<global::Telvozo.MyFamilyTree.Person, global::Telvozo.MyFamilyTree.ChildRelationship, global::FamilyTreeExport3.PersonRelationPair<global::Telvozo.MyFamilyTree.Person, global::Telvozo.MyFamilyTree.ChildRelationship>>((global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.Person>)(((global::Telvozo.MyFamilyTree.DataCollection)data).PeopleCollection), FactSelectors.PersonChildList ?? (FactSelectors.PersonChildList = new global::System.Func<global::Telvozo.MyFamilyTree.Person, global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.ChildRelationship>>(FactSelectors.Instance.GetChildRelationsAlt)), FactSelectors.PersonChildPairWithLink ?? (FactSelectors.PersonChildPairWithLink = new global::System.Func<global::Telvozo.MyFamilyTree.Person, global::Telvozo.MyFamilyTree.ChildRelationship, global::FamilyTreeExport3.PersonRelationPair<global::Telvozo.MyFamilyTree.Person, global::Telvozo.MyFamilyTree.ChildRelationship>>(FactSelectors.Instance.CreateChildPairAlt))), FactSelectors.ChildPairNotNull ?? (FactSelectors.ChildPairNotNull = new global::System.Func<global::FamilyTreeExport3.PersonRelationPair<global::Telvozo.MyFamilyTree.Person, global::Telvozo.MyFamilyTree.ChildRelationship>, bool>(FactSelectors.Instance.HasChildLink))), FactSelectors.ChildPairToChildSet ?? (FactSelectors.ChildPairToChildSet = new global::System.Func<global::FamilyTreeExport3.PersonRelationPair<global::Telvozo.MyFamilyTree.Person, global::Telvozo.MyFamilyTree.ChildRelationship>, global::FamilyTreeExport3.FamilyTreeExporter.ChildPair>(FactSelectors.Instance.CreateChildSet))));
			}

			/// <summary>
			/// Collects one address per author, per fact from GetFacts and per repository, in that
			/// order, into a new list. Nothing filters the results, so any null a delegate returns
			/// is kept; 2 authors, 5 facts and 1 repository give exactly 8 entries.
			/// </summary>
			[global::System.Runtime.CompilerServices.SpecialName]
			internal global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.Address> GetAddresses()
			{
				global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.Address> authorAddresses = global::System.Linq.Enumerable.Select<global::Telvozo.MyFamilyTree.Author, global::Telvozo.MyFamilyTree.Address>((global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.Author>)(((global::Telvozo.MyFamilyTree.DataCollection)data).AuthorCollection), FactSelectors.AuthorAddress ?? (FactSelectors.AuthorAddress = new global::System.Func<global::Telvozo.MyFamilyTree.Author, global::Telvozo.MyFamilyTree.Address>(FactSelectors.Instance.AuthorAddress2)));

				// GetFacts is enumerated only at the second AddRange, after all author addresses
				// are already in the list.
				global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.Address> factAddresses = global::System.Linq.Enumerable.Select<global::Telvozo.MyFamilyTree.Fact, global::Telvozo.MyFamilyTree.Address>(GetFacts(), FactSelectors.FactAddress ?? (FactSelectors.FactAddress = new global::System.Func<global::Telvozo.MyFamilyTree.Fact, global::Telvozo.MyFamilyTree.Address>(FactSelectors.Instance.FactAddress2)));

				global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.Address> repositoryAddresses = global::System.Linq.Enumerable.Select<global::Telvozo.MyFamilyTree.Repository, global::Telvozo.MyFamilyTree.Address>((global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.Repository>)(((global::Telvozo.MyFamilyTree.DataCollection)data).RepositoryCollection), FactSelectors.RepositoryAddress ?? (FactSelectors.RepositoryAddress = new global::System.Func<global::Telvozo.MyFamilyTree.Repository, global::Telvozo.MyFamilyTree.Address>(FactSelectors.Instance.RepositoryAddress2)));

				global::System.Collections.Generic.List<global::Telvozo.MyFamilyTree.Address> addresses = new global::System.Collections.Generic.List<global::Telvozo.MyFamilyTree.Address>();

				addresses.AddRange(authorAddresses);
				addresses.AddRange(factAddresses);
				addresses.AddRange(repositoryAddresses);

				return addresses;
			}

			/// <summary>
			/// Gathers dates into a new list in the order tasks, packaged files, facts, citations,
			/// sources. Tasks and sources use SelectMany, so each contributes zero or more dates,
			/// while packaged files, facts and citations use Select and contribute exactly one
			/// each.
			/// </summary>
			[global::System.Runtime.CompilerServices.SpecialName]
			internal global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.CustomDate> GetCustomDates()
			{
				// SelectMany flattens the per-task sequences. A task whose delegate returns an
				// empty sequence adds nothing, and a null return makes SelectMany throw when
				// dates.AddRange enumerates it.
				global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.CustomDate> taskDates = global::System.Linq.Enumerable.SelectMany<global::Telvozo.MyFamilyTree.Task, global::Telvozo.MyFamilyTree.CustomDate>((global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.Task>)(((global::Telvozo.MyFamilyTree.DataCollection)data).TaskCollection), FactSelectors.TaskDateList ?? (FactSelectors.TaskDateList = new global::System.Func<global::Telvozo.MyFamilyTree.Task, global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.CustomDate>>(FactSelectors.Instance.TaskDates)));

				// One date per packaged file, nulls included, since nothing filters the Select
				// output.
				global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.CustomDate> packagedFileDates = global::System.Linq.Enumerable.Select<global::Telvozo.MyFamilyTree.PackagedFile, global::Telvozo.MyFamilyTree.CustomDate>((global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.PackagedFile>)(((global::Telvozo.MyFamilyTree.DataCollection)data).PackagedFileCollection), FactSelectors.PackagedFileDate ?? (FactSelectors.PackagedFileDate = new global::System.Func<global::Telvozo.MyFamilyTree.PackagedFile, global::Telvozo.MyFamilyTree.CustomDate>(FactSelectors.Instance.PackagedFileDate2)));

				global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.CustomDate> factDates = global::System.Linq.Enumerable.Select<global::Telvozo.MyFamilyTree.Fact, global::Telvozo.MyFamilyTree.CustomDate>(GetFacts(), FactSelectors.FactDate ?? (FactSelectors.FactDate = new global::System.Func<global::Telvozo.MyFamilyTree.Fact, global::Telvozo.MyFamilyTree.CustomDate>(FactSelectors.Instance.FactDate2)));

				global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.CustomDate> citationDates = global::System.Linq.Enumerable.Select<global::Telvozo.MyFamilyTree.Citation, global::Telvozo.MyFamilyTree.CustomDate>(GetCitations(), FactSelectors.CitationDate ?? (FactSelectors.CitationDate = new global::System.Func<global::Telvozo.MyFamilyTree.Citation, global::Telvozo.MyFamilyTree.CustomDate>(FactSelectors.Instance.CitationDate2)));

				// Worked count: 3 tasks with 2 dates each, 4 packaged files, 5 facts, 2 citations
				// and 1 source with 3 dates give 6 + 4 + 5 + 2 + 3 = 20 dates.
				global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.CustomDate> sourceDates = global::System.Linq.Enumerable.SelectMany<global::Telvozo.MyFamilyTree.Source, global::Telvozo.MyFamilyTree.CustomDate>((global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.Source>)(((global::Telvozo.MyFamilyTree.DataCollection)data).SourceCollection), FactSelectors.SourceDates ?? (FactSelectors.SourceDates = new global::System.Func<global::Telvozo.MyFamilyTree.Source, global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.CustomDate>>(FactSelectors.Instance.SourceDates2)));

				global::System.Collections.Generic.List<global::Telvozo.MyFamilyTree.CustomDate> dates = new global::System.Collections.Generic.List<global::Telvozo.MyFamilyTree.CustomDate>();

				// Each AddRange enumerates one deferred query, so the delegates are called in this
				// order.
				dates.AddRange(taskDates);
				dates.AddRange(packagedFileDates);
				dates.AddRange(factDates);
				dates.AddRange(citationDates);
				dates.AddRange(sourceDates);

				return dates;
			}

			/// <summary>
			/// Takes the person as object and returns a lazy sequence: the person's sibling
			/// relationships that SiblingIsLinked accepts, each mapped to a Person by
			/// SiblingPerson. The cast to Person happens at call time inside GetRelationships, so a
			/// wrong argument type throws immediately rather than on enumeration.
			/// </summary>
			internal static global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.Person> GetSiblings(
				object person)
			{
				return global::System.Linq.Enumerable.Select<global::Telvozo.MyFamilyTree.SiblingRelationship, global::Telvozo.MyFamilyTree.Person>(
					global::System.Linq.Enumerable.Where<global::Telvozo.MyFamilyTree.SiblingRelationship>(
						GetRelationships<global::Telvozo.MyFamilyTree.SiblingRelationship>(person), FactSelectors.SiblingIsLinked ?? (FactSelectors.SiblingIsLinked = new global::System.Func<global::Telvozo.MyFamilyTree.SiblingRelationship, bool>(FactSelectors.Instance.HasSiblingLink))), FactSelectors.SiblingPerson ?? (FactSelectors.SiblingPerson = new global::System.Func<global::Telvozo.MyFamilyTree.SiblingRelationship, global::Telvozo.MyFamilyTree.Person>(FactSelectors.Instance.SiblingPersonOf)));
			}

			/// <summary>
			/// Same pattern as GetSiblings over ChildRelationship, using the ChildIsLinked filter
			/// and the ChildPerson mapping.
			/// </summary>
			internal static global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.Person> GetChildren(
				object person)
			{
				return global::System.Linq.Enumerable.Select<global::Telvozo.MyFamilyTree.ChildRelationship, global::Telvozo.MyFamilyTree.Person>(
					global::System.Linq.Enumerable.Where<global::Telvozo.MyFamilyTree.ChildRelationship>(
						GetRelationships<global::Telvozo.MyFamilyTree.ChildRelationship>(person), FactSelectors.ChildIsLinked ?? (FactSelectors.ChildIsLinked = new global::System.Func<global::Telvozo.MyFamilyTree.ChildRelationship, bool>(FactSelectors.Instance.HasChildLinkAlt))), FactSelectors.ChildPerson ?? (FactSelectors.ChildPerson = new global::System.Func<global::Telvozo.MyFamilyTree.ChildRelationship, global::Telvozo.MyFamilyTree.Person>(FactSelectors.Instance.ChildPersonOf)));
			}

			/// <summary>
			/// Differs from GetSiblings only in its delegates. SiblingIsLinkedAlt and
			/// SiblingPersonAlt are separate cached fields, so the two methods may filter and map
			/// differently.
			/// </summary>
			internal static global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.Person> GetSiblingsFiltered(
				object person)
			{
				return global::System.Linq.Enumerable.Select<global::Telvozo.MyFamilyTree.SiblingRelationship, global::Telvozo.MyFamilyTree.Person>(
					global::System.Linq.Enumerable.Where<global::Telvozo.MyFamilyTree.SiblingRelationship>(
						GetRelationships<global::Telvozo.MyFamilyTree.SiblingRelationship>(person), FactSelectors.SiblingIsLinkedAlt ?? (FactSelectors.SiblingIsLinkedAlt = new global::System.Func<global::Telvozo.MyFamilyTree.SiblingRelationship, bool>(FactSelectors.Instance.HasSiblingLinkAlt))), FactSelectors.SiblingPersonAlt ?? (FactSelectors.SiblingPersonAlt = new global::System.Func<global::Telvozo.MyFamilyTree.SiblingRelationship, global::Telvozo.MyFamilyTree.Person>(FactSelectors.Instance.SiblingPersonAltOf)));
			}

			/// <summary>
			/// Parent counterpart: keeps ParentRelationship items that ParentIsLinked accepts and
			/// maps each to a Person through ParentPerson.
			/// </summary>
			internal static global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.Person> GetParents(
				object person)
			{
				return global::System.Linq.Enumerable.Select<global::Telvozo.MyFamilyTree.ParentRelationship, global::Telvozo.MyFamilyTree.Person>(
					global::System.Linq.Enumerable.Where<global::Telvozo.MyFamilyTree.ParentRelationship>(
						GetRelationships<global::Telvozo.MyFamilyTree.ParentRelationship>(person), FactSelectors.ParentIsLinked ?? (FactSelectors.ParentIsLinked = new global::System.Func<global::Telvozo.MyFamilyTree.ParentRelationship, bool>(FactSelectors.Instance.HasParentLink))), FactSelectors.ParentPerson ?? (FactSelectors.ParentPerson = new global::System.Func<global::Telvozo.MyFamilyTree.ParentRelationship, global::Telvozo.MyFamilyTree.Person>(FactSelectors.Instance.ParentPersonOf)));
			}

			/// <summary>
			/// Applies two filters before mapping, so a relationship yields a Person only when both
			/// predicates return true.
			/// </summary>
			internal static global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.Person> GetParentsFiltered(
				object person)
			{
				// The inner Where runs first, so ParentIsLinkedAltTwo is only asked about
				// relationships that already passed ParentIsLinkedAlt and can rely on that first
				// check. With 3 parent relationships, of which 2 pass the first filter and 1 also
				// passes the second, the sequence holds 1 person.
				return global::System.Linq.Enumerable.Select<global::Telvozo.MyFamilyTree.ParentRelationship, global::Telvozo.MyFamilyTree.Person>(
					global::System.Linq.Enumerable.Where<global::Telvozo.MyFamilyTree.ParentRelationship>(
						global::System.Linq.Enumerable.Where<global::Telvozo.MyFamilyTree.ParentRelationship>(
							GetRelationships<global::Telvozo.MyFamilyTree.ParentRelationship>(person), FactSelectors.ParentIsLinkedAlt ?? (FactSelectors.ParentIsLinkedAlt = new global::System.Func<global::Telvozo.MyFamilyTree.ParentRelationship, bool>(FactSelectors.Instance.HasParentLinkChain))), FactSelectors.ParentIsLinkedAltTwo ?? (FactSelectors.ParentIsLinkedAltTwo = new global::System.Func<global::Telvozo.MyFamilyTree.ParentRelationship, bool>(FactSelectors.Instance.HasParentLinkAlt))), FactSelectors.ParentPersonAlt ?? (FactSelectors.ParentPersonAlt = new global::System.Func<global::Telvozo.MyFamilyTree.ParentRelationship, global::Telvozo.MyFamilyTree.Person>(FactSelectors.Instance.ParentPersonAltOf)));
			}

			/// <summary>
			/// These four methods are typed shortcuts to GetRelationships with no further
			/// filtering. They return the relationships themselves rather than the related people.
			/// </summary>
			internal static global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.SpouseRelationship> GetSpouseRelationships(
				object person)
			{
				return GetRelationships<global::Telvozo.MyFamilyTree.SpouseRelationship>(person);
			}

			internal static global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.ParentRelationship> GetParentRelationships(
				object person)
			{
				return GetRelationships<global::Telvozo.MyFamilyTree.ParentRelationship>(person);
			}

			internal static global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.ChildRelationship> GetChildRelationships(
				object person)
			{
				return GetRelationships<global::Telvozo.MyFamilyTree.ChildRelationship>(person);
			}

			internal static global::System.Collections.Generic.IEnumerable<global::Telvozo.MyFamilyTree.SiblingRelationship> GetSiblingRelationships(
				object person)
			{
				return GetRelationships<global::Telvozo.MyFamilyTree.SiblingRelationship>(person);
			}

			/// <summary>
			/// Core lookup for every static helper here. The person argument is cast to Person and
			/// its ObsoleteRelationships are read when this method is called; only the filtering is
			/// deferred. A null person makes the property access throw NullReferenceException, and
			/// a non-Person object throws InvalidCastException.
			/// </summary>
			private static global::System.Collections.Generic.IEnumerable<TRelationship> GetRelationships<TRelationship>(
				object person)
				where TRelationship : global::Telvozo.MyFamilyTree.Relationship
			{
				// OfType skips null entries and any relationship that is not a TRelationship, so
				// the same relationship list serves all four relationship kinds.
				// RelationFilter<TRelationship> is generic, so each closed type, such as
				// RelationFilter<ParentRelationship>, has its own static RelationPredicate,
				// created once per relationship type and then reused.
				return global::System.Linq.Enumerable.Where<TRelationship>(
					global::System.Linq.Enumerable.OfType<TRelationship>(
						(global::System.Collections.IEnumerable)((global::Telvozo.MyFamilyTree.Person)person).ObsoleteRelationships), RelationFilter<TRelationship>.RelationPredicate ?? (RelationFilter<TRelationship>.RelationPredicate = new global::System.Func<TRelationship, bool>(RelationFilter<TRelationship>.Instance.HasRelationTo)));
			}
		}
	}
}
