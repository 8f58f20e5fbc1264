/*
 * Supplies the small per-step functions that export queries over a family tree use. They list a
 * person's spouse, child and parent relationships, pair each with its person, test whether the
 * related person holds a matching reverse entry, and turn each pair into a
 * person–person–relationship triple or a SpousePair/ChildPair. Other methods test for attached
 * multimedia, return their argument unchanged, pull addresses and dates out of various records,
 * resolve sibling and parent targets, and flatten a person's names into their citations. The
 * static delegate fields are typed to fit these steps, so they can be passed to LINQ operators
 * such as Where, Select and SelectMany. Instance is created when the type initializes, after
 * EnsureLoaded has run.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Telvozo.MyFamilyTree;
namespace FamilyTreeExport3 {
	internal abstract partial class FamilyTreeExporter {
		internal partial class FactSource {
			[Serializable]
			internal sealed partial class FactSelectors {
				/// <summary>
				/// Created by the static constructor once EnsureLoaded has returned, so readers see
				/// it only after that load step; the public constructor still allows further
				/// instances.
				/// </summary>
				public static readonly FactSelectors Instance;
				/// <summary>
				/// The four spouse fields are typed to fit one query chain: GetSpouseRelations
				/// lists, CreateSpousePair pairs, IsSpouseUnlinked filters and ToSpouseLink
				/// projects. For a person A with relationships to B and C, the chain yields pairs
				/// (A, A→B) and (A, A→C), keeps those the filter passes, and emits triples such as
				/// (A, B, A→B).
				/// </summary>
				public static Func<Person, IEnumerable<SpouseRelationship>> PersonSpouseRelations;
				public static Func<Person, SpouseRelationship, PersonRelationPair<Person, SpouseRelationship>> PersonSpousePair;
				public static Func<PersonRelationPair<Person, SpouseRelationship>, bool> SpousePairIsLinked;
				public static Func<PersonRelationPair<Person, SpouseRelationship>, RelationshipTriple<Person, Person, SpouseRelationship>> SpousePairToLink;
				/// <summary>
				/// Same chain shape for ChildRelationship; its filter step searches the related
				/// person's parent list rather than a child list.
				/// </summary>
				public static Func<Person, IEnumerable<ChildRelationship>> PersonChildRelations;
				public static Func<Person, ChildRelationship, PersonRelationPair<Person, ChildRelationship>> PersonChildPair;
				public static Func<PersonRelationPair<Person, ChildRelationship>, bool> ChildPairIsLinked;
				public static Func<PersonRelationPair<Person, ChildRelationship>, RelationshipTriple<Person, Person, ChildRelationship>> ChildPairToLink;
				/// <summary>
				/// Same chain shape for ParentRelationship; its filter step searches the related
				/// person's child list.
				/// </summary>
				public static Func<Person, IEnumerable<ParentRelationship>> PersonParents;
				public static Func<Person, ParentRelationship, PersonRelationPair<Person, ParentRelationship>> PersonParentPair;
				public static Func<PersonRelationPair<Person, ParentRelationship>, bool> ParentPairIsLinked;
				public static Func<PersonRelationPair<Person, ParentRelationship>, RelationshipTriple<Person, Person, ParentRelationship>> ParentPairToLink;
				public static Func<Fact, IEnumerable<FactWitness>> FactWitnesses;
				/// <summary>
				/// Predicates typed like the Has…Media methods, each true when the object's
				/// Multimedia collection has at least one item.
				/// </summary>
				public static Func<Source, bool> SourceHasMedia;
				public static Func<Person, bool> PersonHasMedia;
				public static Func<Fact, bool> FactHasMedia;
				public static Func<SpouseRelationship, bool> SpouseHasMedia;
				public static Func<Citation, bool> CitationHasMedia;
				public static Func<Author, bool> AuthorHasMedia;
				/// <summary>
				/// Identity selectors typed like the Return… methods, for operators that need a
				/// projection where the element itself is the result.
				/// </summary>
				public static Func<Source, Source> SourceIdentity;
				public static Func<Person, Person> PersonIdentity;
				public static Func<Fact, Fact> FactIdentity;
				public static Func<SpouseRelationship, SpouseRelationship> SpouseIdentity;
				public static Func<Citation, Citation> CitationIdentity;
				public static Func<Author, Author> AuthorIdentity;
				/// <summary>
				/// Second spouse chain, typed to fit GetSpouseRelationsAlt, CreateSpousePairAlt,
				/// HasSpouseLink and CreateSpouseSet; filtering out pairs with a null relationship
				/// comes before CreateSpouseSet, which dereferences it.
				/// </summary>
				public static Func<Person, IEnumerable<SpouseRelationship>> PersonSpouseList;
				public static Func<Person, SpouseRelationship, PersonRelationPair<Person, SpouseRelationship>> PersonSpousePairWithLink;
				public static Func<PersonRelationPair<Person, SpouseRelationship>, bool> SpousePairNotNull;
				public static Func<PersonRelationPair<Person, SpouseRelationship>, SpousePair> SpousePairToSpouseSet;
				/// <summary>
				/// Child counterpart of the chain above, ending in CreateChildSet.
				/// </summary>
				public static Func<Person, IEnumerable<ChildRelationship>> PersonChildList;
				public static Func<Person, ChildRelationship, PersonRelationPair<Person, ChildRelationship>> PersonChildPairWithLink;
				public static Func<PersonRelationPair<Person, ChildRelationship>, bool> ChildPairNotNull;
				public static Func<PersonRelationPair<Person, ChildRelationship>, ChildPair> ChildPairToChildSet;
				/// <summary>
				/// Address and date extractors; TaskDateList and SourceDates yield several dates
				/// per object, the others one.
				/// </summary>
				public static Func<Author, Address> AuthorAddress;
				public static Func<Fact, Address> FactAddress;
				public static Func<Repository, Address> RepositoryAddress;
				public static Func<Task, IEnumerable<CustomDate>> TaskDateList;
				public static Func<PackagedFile, CustomDate> PackagedFileDate;
				public static Func<Fact, CustomDate> FactDate;
				public static Func<Citation, CustomDate> CitationDate;
				public static Func<SourceDataEvent, CustomDate> DataEventDate;
				public static Func<Source, IEnumerable<CustomDate>> SourceDates;
				/// <summary>
				/// Filter and projection pairs for sibling, child and parent relationships: each
				/// bool field keeps relationships whose target resolves, and the Person field reads
				/// that target.
				/// </summary>
				public static Func<SiblingRelationship, bool> SiblingIsLinked;
				public static Func<SiblingRelationship, Person> SiblingPerson;
				public static Func<ChildRelationship, bool> ChildIsLinked;
				public static Func<ChildRelationship, Person> ChildPerson;
				public static Func<SiblingRelationship, bool> SiblingIsLinkedAlt;
				public static Func<SiblingRelationship, Person> SiblingPersonAlt;
				public static Func<ParentRelationship, bool> ParentIsLinked;
				public static Func<ParentRelationship, Person> ParentPerson;
				public static Func<ParentRelationship, bool> ParentIsLinkedAlt;
				public static Func<ParentRelationship, bool> ParentIsLinkedAltTwo;
				public static Func<ParentRelationship, Person> ParentPersonAlt;
				/// <summary>
				/// Types fit Enumerable.SelectMany with a result selector: PersonNames lists names,
				/// PersonNamePair keeps the person beside each name, NamePairCitations lists that
				/// name's citations, and NamePairCitationSelect keeps only the citation. A person
				/// with two names carrying 3 and 1 citations flattens to 4 citations.
				/// </summary>
				public static Func<Person, IEnumerable<Name>> PersonNames;
				public static Func<Person, Name, PersonNamePair<Person, Name>> PersonNamePair;
				public static Func<PersonNamePair<Person, Name>, IEnumerable<Citation>> NamePairCitations;
				public static Func<PersonNamePair<Person, Name>, Citation, Citation> NamePairCitationSelect;
				/// <summary>
				/// The fact, association, packaged-file, spouse-link and witness fields below
				/// repeat that collection-selector plus result-selector shape, each ending in
				/// Citation.
				/// </summary>
				public static Func<Fact, IEnumerable<Citation>> FactCitations;
				public static Func<Fact, Citation, Citation> FactCitationSelect;
				public static Func<Fact, IEnumerable<Association>> FactAssociations;
				public static Func<Fact, Association, FactAssociationPair2<Fact, Association>> FactAssociationPair;
				public static Func<FactAssociationPair2<Fact, Association>, IEnumerable<Citation>> FactAssociationCitations;
				public static Func<FactAssociationPair2<Fact, Association>, Citation, Citation> FactAssociationCitationSelect;
				public static Func<Person, IEnumerable<Association>> PersonAssociations;
				public static Func<Person, Association, PersonAssociationPair<Person, Association>> PersonAssociationEntry;
				public static Func<PersonAssociationPair<Person, Association>, IEnumerable<Citation>> PersonAssociationCitations;
				public static Func<PersonAssociationPair<Person, Association>, Citation, Citation> PersonAssociationCitationSelect;
				public static Func<Person, IEnumerable<Citation>> PersonCitations;
				public static Func<Person, Citation, Citation> PersonCitationSelect;
				public static Func<PackagedFile, IEnumerable<Citation>> PackagedFileCitations;
				public static Func<PackagedFile, Citation, Citation> PackagedFileCitationSelect;
				public static Func<SpouseLink, IEnumerable<Citation>> SpouseLinkCitations;
				public static Func<SpouseLink, Citation, Citation> SpouseLinkCitationSelect;
				public static Func<SpouseLink, IEnumerable<Association>> SpouseLinkAssociations;
				public static Func<SpouseLink, Association, SpouseAssociationPair<SpouseLink, Association>> SpouseLinkAssociationPair;
				public static Func<SpouseAssociationPair<SpouseLink, Association>, IEnumerable<Citation>> SpouseAssociationCitations;
				public static Func<SpouseAssociationPair<SpouseLink, Association>, Citation, Citation> SpouseAssociationCitationSelect;
				public static Func<SpouseRelationship, IEnumerable<Citation>> SpouseCitations;
				public static Func<SpouseRelationship, Citation, Citation> SpouseCitationSelect;
				public static Func<Fact, IEnumerable<FactWitness>> FactWitnessList;
				public static Func<Fact, FactWitness, FactWithWitness<Fact, FactWitness>> FactWitnessPair;
				public static Func<FactWithWitness<Fact, FactWitness>, IEnumerable<Citation>> FactWitnessCitations;
				public static Func<FactWithWitness<Fact, FactWitness>, Citation, Citation> FactWitnessCitationSelect;
				/// <summary>
				/// Same two-selector shape, flattening a person, spouse link or spouse relationship
				/// into spouse relationships or facts.
				/// </summary>
				public static Func<Person, IEnumerable<SpouseRelationship>> PersonSpouses;
				public static Func<Person, SpouseRelationship, SpouseRelationship> PersonSpouseSelect;
				public static Func<Person, IEnumerable<Fact>> PersonFacts;
				public static Func<Person, Fact, Fact> PersonFactSelect;
				public static Func<SpouseLink, IEnumerable<Fact>> SpouseLinkFacts;
				public static Func<SpouseLink, Fact, Fact> SpouseLinkFactSelect;
				public static Func<Fact, Fact> FactIdentityAlt;
				public static Func<SpouseRelationship, IEnumerable<Fact>> SpouseFacts;
				public static Func<SpouseRelationship, Fact, Fact> SpouseFactSelect;
				internal static FactSelectors SharedCache;

				/// <summary>
				/// Runs EnsureLoaded before building Instance, so during type initialization the
				/// instance constructor's own EnsureLoaded call comes second.
				/// </summary>
				static FactSelectors() {
					EnsureLoaded();
					Instance = new FactSelectors();
				}

				/// <summary>
				/// Calls EnsureLoaded on every construction, so an instance made outside the static
				/// constructor also triggers the load step first.
				/// </summary>
				public FactSelectors() {
					EnsureLoaded();
				}

				/// <summary>
				/// Passes FactSource's enumerable through as returned, so its laziness and null
				/// handling are FactSource's.
				/// </summary>
				internal IEnumerable<SpouseRelationship> GetSpouseRelations(Person p) {
					return FactSource.GetSpouseRelationships(p);
				}

				/// <summary>
				/// p is the person whose relationship list r came from; later steps read it back as
				/// a.p.
				/// </summary>
				internal PersonRelationPair<Person, SpouseRelationship> CreateSpousePair(Person p, SpouseRelationship r) {
					return new PersonRelationPair<Person, SpouseRelationship>(p, r);
				}

				/// <summary>
				/// Stores the pair on a SpouseFilter so MatchesSpouse can compare against it, then
				/// searches the spouse relationships of the related person (a.r.RelationTo).
				/// Returns true only when no entry passes MatchesSpouse; FirstOrDefault stops at
				/// the first match, so duplicate matches change nothing. A null a.r throws here.
				/// </summary>
				internal bool IsSpouseUnlinked(PersonRelationPair<Person, SpouseRelationship> a) {
					SpouseFilter filter = new SpouseFilter();
					filter.Source = a;
					return FactSource.GetSpouseRelationships(filter.Source.r.RelationTo)
						.FirstOrDefault(filter.MatchesSpouse) == null;
				}

				/// <summary>
				/// Orders the triple as (owner, related person, relationship); reading
				/// a.r.RelationTo requires a non-null relationship.
				/// </summary>
				internal RelationshipTriple<Person, Person, SpouseRelationship> ToSpouseLink(PersonRelationPair<Person, SpouseRelationship> a) {
					return new RelationshipTriple<Person, Person, SpouseRelationship>(a.p, a.r.RelationTo, a.r);
				}

				internal IEnumerable<ChildRelationship> GetChildRelations(Person p) {
					return FactSource.GetChildRelationships(p);
				}

				internal PersonRelationPair<Person, ChildRelationship> CreateChildPair(Person p, ChildRelationship r) {
					return new PersonRelationPair<Person, ChildRelationship>(p, r);
				}

				/// <summary>
				/// Mirror of IsSpouseUnlinked for children: searches the child's parent
				/// relationships through ParentFilter.MatchesParent and is true when none matches.
				/// </summary>
				internal bool IsChildUnlinked(PersonRelationPair<Person, ChildRelationship> a) {
					ParentFilter filter = new ParentFilter();
					filter.Source = a;
					return FactSource.GetParentRelationships(filter.Source.r.RelationTo)
						.FirstOrDefault(filter.MatchesParent) == null;
				}

				internal RelationshipTriple<Person, Person, ChildRelationship> ToChildLink(PersonRelationPair<Person, ChildRelationship> a) {
					return new RelationshipTriple<Person, Person, ChildRelationship>(a.p, a.r.RelationTo, a.r);
				}

				internal IEnumerable<ParentRelationship> GetParentRelations(Person p) {
					return FactSource.GetParentRelationships(p);
				}

				internal PersonRelationPair<Person, ParentRelationship> CreateParentPair(Person p, ParentRelationship r) {
					return new PersonRelationPair<Person, ParentRelationship>(p, r);
				}

				/// <summary>
				/// Mirror for parents: searches the parent's child relationships through
				/// ChildFilter.MatchesChild.
				/// </summary>
				internal bool IsParentUnlinked(PersonRelationPair<Person, ParentRelationship> a) {
					ChildFilter filter = new ChildFilter();
					filter.Source = a;
					return FactSource.GetChildRelationships(filter.Source.r.RelationTo)
						.FirstOrDefault(filter.MatchesChild) == null;
				}

				internal RelationshipTriple<Person, Person, ParentRelationship> ToParentLink(PersonRelationPair<Person, ParentRelationship> a) {
					return new RelationshipTriple<Person, Person, ParentRelationship>(a.p, a.r.RelationTo, a.r);
				}

				/// <summary>
				/// Returns the fact's ObsoleteWitnesses collection itself.
				/// </summary>
				internal IEnumerable<FactWitness> GetFactWitnesses(Fact f) {
					return f.ObsoleteWitnesses;
				}

				/// <summary>
				/// Enumerable.Any returns at the first element, so a large collection is not
				/// walked; it throws ArgumentNullException if Multimedia is null. The other
				/// Has…Media methods work the same way.
				/// </summary>
				internal bool HasSourceMedia(Source s) {
					return s.Multimedia.Any();
				}

				internal bool HasPersonMedia(Person p) {
					return p.Multimedia.Any();
				}

				internal bool HasFactMedia(Fact f) {
					return f.Multimedia.Any();
				}

				internal bool HasSpouseMedia(SpouseRelationship r) {
					return r.Multimedia.Any();
				}

				internal bool HasCitationMedia(Citation c) {
					return c.Multimedia.Any();
				}

				internal bool HasAuthorMedia(Author a) {
					return a.Multimedia.Any();
				}

				/// <summary>
				/// Returns its argument unchanged, as do the following Return… methods.
				/// </summary>
				internal Source ReturnSource(Source s) {
					return s;
				}

				internal Person ReturnPerson(Person p) {
					return p;
				}

				internal Fact ReturnFact(Fact f) {
					return f;
				}

				internal SpouseRelationship ReturnSpouse(SpouseRelationship r) {
					return r;
				}

				internal Citation ReturnCitation(Citation c) {
					return c;
				}

				internal Author ReturnAuthor(Author a) {
					return a;
				}

				/// <summary>
				/// Same lookup as GetSpouseRelations, typed to fit PersonSpouseList.
				/// </summary>
				internal IEnumerable<SpouseRelationship> GetSpouseRelationsAlt(Person p) {
					return FactSource.GetSpouseRelationships(p);
				}

				internal PersonRelationPair<Person, SpouseRelationship> CreateSpousePairAlt(Person p, SpouseRelationship r) {
					return new PersonRelationPair<Person, SpouseRelationship>(p, r);
				}

				/// <summary>
				/// This null check has to run before CreateSpouseSet, which reads a.r.RelationTo.
				/// </summary>
				internal bool HasSpouseLink(PersonRelationPair<Person, SpouseRelationship> a) {
					return a.r != null;
				}

				/// <summary>
				/// Builds a SpousePair from the owner and the related person, with a.r as the
				/// husband relationship. The wife relationship is the first entry of the related
				/// person's spouse list that SpouseLinkBuilder.MatchesSpouse accepts; when none
				/// does, the ?? falls back to a.r, so the wife slot is filled even without a
				/// reverse entry.
				/// </summary>
				internal SpousePair CreateSpouseSet(PersonRelationPair<Person, SpouseRelationship> a) {
					SpouseLinkBuilder builder = new SpouseLinkBuilder();
					builder.SpouseLinks = a;
					SpousePair pair = new SpousePair(builder.SpouseLinks.p, builder.SpouseLinks.r.RelationTo);
					pair.SetHusbandRelationship(builder.SpouseLinks.r);
					pair.SetWifeRelationship(FactSource.GetSpouseRelationships(builder.SpouseLinks.r.RelationTo)
						.FirstOrDefault(builder.MatchesSpouse) ?? builder.SpouseLinks.r);
					return pair;
				}

				internal IEnumerable<ChildRelationship> GetChildRelationsAlt(Person p) {
					return FactSource.GetChildRelationships(p);
				}

				internal PersonRelationPair<Person, ChildRelationship> CreateChildPairAlt(Person p, ChildRelationship r) {
					return new PersonRelationPair<Person, ChildRelationship>(p, r);
				}

				/// <summary>
				/// This null check has to run before CreateChildSet, which reads a.r.RelationTo.
				/// </summary>
				internal bool HasChildLink(PersonRelationPair<Person, ChildRelationship> a) {
					return a.r != null;
				}

				/// <summary>
				/// Builds a ChildPair with a.r as the child relationship and, as the parent
				/// relationship, the first of the related person's parent relationships that
				/// ChildLinkBuilder.MatchesParent accepts. Unlike CreateSpouseSet there is no
				/// fallback, so SetParentRelationship receives null when nothing matches.
				/// </summary>
				internal ChildPair CreateChildSet(PersonRelationPair<Person, ChildRelationship> a) {
					ChildLinkBuilder builder = new ChildLinkBuilder();
					builder.ChildLinks = a;
					ChildPair pair = new ChildPair(builder.ChildLinks.p, builder.ChildLinks.r.RelationTo);
					pair.SetChildRelationship(builder.ChildLinks.r);
					pair.SetParentRelationship(FactSource.GetParentRelationships(builder.ChildLinks.r.RelationTo)
						.FirstOrDefault(builder.MatchesParent));
					return pair;
				}

				internal Address AuthorAddress2(Author f) {
					// Explicit cast of GetAuthorAddress's result, which throws
					// InvalidCastException for an object of another type; FactAddress2 follows the
					// same pattern.
					return (Address)GetAuthorAddress(f);
				}

				internal Address FactAddress2(Fact f) {
					return (Address)GetFactAddress(f);
				}

				/// <summary>
				/// Reads the property directly, without a cast.
				/// </summary>
				internal Address RepositoryAddress2(Repository f) {
					return f.Address;
				}

				/// <summary>
				/// Always three elements, in the order closed, review, open, whether or not each
				/// date is filled in; consumers that skip empty dates must do so themselves.
				/// </summary>
				internal IEnumerable<CustomDate> TaskDates(Task f) {
					return new [] {
					   f.ClosedDate,
					   f.ReviewDate,
					   f.OpenDate };
				}

				internal CustomDate PackagedFileDate2(PackagedFile f) {
					// Casts the properties object to PackagedFileProperties before reading Date,
					// so a properties object of another type throws.
					return ((PackagedFileProperties)GetPackagedProperties(f)).Date;
				}

				internal CustomDate FactDate2(Fact f) {
					// Cast of GetFactDate's result; CitationDate2 does the same with
					// GetCitationDate.
					return (CustomDate)GetFactDate(f);
				}

				internal CustomDate CitationDate2(Citation f) {
					return (CustomDate)GetCitationDate(f);
				}

				internal IEnumerable<CustomDate> SourceDates2(Source s) {
					// Select is deferred: GetEventDatePeriod runs once per event each time the
					// sequence is enumerated and sees DataEvents as it is then. Each element
					// equals what SourceEventDate returns for that event.
					return s.DataEvents.Select(d => (CustomDate)DelegateCache.GetEventDatePeriod(d));
				}

				internal CustomDate SourceEventDate(SourceDataEvent d) {
					return (CustomDate)DelegateCache.GetEventDatePeriod(d);
				}

				/// <summary>
				/// True when GetRelationshipRelationTo yields a target; SiblingPersonOf casts that
				/// same value, so filtering with this first keeps the projection from returning
				/// null.
				/// </summary>
				internal bool HasSiblingLink(SiblingRelationship r) {
					return GetRelationshipRelationTo(r) != null;
				}

				internal Person SiblingPersonOf(SiblingRelationship r) {
					return (Person)GetRelationshipRelationTo(r);
				}

				/// <summary>
				/// Tests through GetRelationshipRelationTo, while ChildPersonOf reads r.RelationTo
				/// directly.
				/// </summary>
				internal bool HasChildLinkAlt(ChildRelationship r) {
					return GetRelationshipRelationTo(r) != null;
				}

				internal Person ChildPersonOf(ChildRelationship r) {
					return r.RelationTo;
				}

				/// <summary>
				/// Same test and projection as HasSiblingLink and SiblingPersonOf.
				/// </summary>
				internal bool HasSiblingLinkAlt(SiblingRelationship r) {
					return GetRelationshipRelationTo(r) != null;
				}

				internal Person SiblingPersonAltOf(SiblingRelationship r) {
					return (Person)GetRelationshipRelationTo(r);
				}

				/// <summary>
				/// Reads RelationTo directly, matching ParentPersonOf.
				/// </summary>
				internal bool HasParentLink(ParentRelationship r) {
					return r.RelationTo != null;
				}

				internal Person ParentPersonOf(ParentRelationship r) {
					return r.RelationTo;
				}

				/// <summary>
				/// Unlike the other parent predicates, this one decides from the relationship's
				/// parent-child modifier via IsParentChildModifierValid, not from whether a target
				/// is present.
				/// </summary>
				internal bool HasParentLinkChain(ParentRelationship r) {
					return IsParentChildModifierValid(GetParentRelationshipModifier(r));
				}

				/// <summary>
				/// Resolves the target the same way as HasSiblingLink, and ParentPersonAltOf casts
				/// that same value.
				/// </summary>
				internal bool HasParentLinkAlt(ParentRelationship r) {
					return GetRelationshipRelationTo(r) != null;
				}

				internal Person ParentPersonAltOf(ParentRelationship r) {
					return (Person)GetRelationshipRelationTo(r);
				}

				/// <summary>
				/// Returns the inner Names collection of the person's Names container.
				/// </summary>
				internal IEnumerable<Name> GetPersonNames(Person p) {
					return p.Names.Names;
				}

				internal PersonNamePair<Person, Name> CreateNamePair(Person p, Name n) {
					return new PersonNamePair<Person, Name>(p, n);
				}

				/// <summary>
				/// Reads citations from the name half of the pair; the person half is carried only
				/// for the result selector.
				/// </summary>
				internal IEnumerable<Citation> GetNameCitations(PersonNamePair<Person, Name> a) {
					return a.n.Citations.Citations;
				}

				/// <summary>
				/// Result selector that drops the pair and yields the citation, so the flattened
				/// sequence holds citations only.
				/// </summary>
				internal Citation SelectNameCitation(PersonNamePair<Person, Name> a, Citation c) {
					return c;
				}
			}
		}
	}
}
