/*
 * Supplies the small selector callbacks that the web report's queries use as projections, filters,
 * grouping keys and sort keys. Person facts are paired with their owner and turned into report
 * items that carry place, description, a displayable date and a numeric sort date. Persons also
 * yield name, date and place keys. The note methods form chains for each kind of owner: an
 * optional visibility check, expansion into facts, names, relationships or associations, pairing
 * each child with its parent, expansion into notes, a blank-text filter, and finally an entry of
 * note text, owner label and localized category. The methods read only their arguments and the
 * privacy, source, repository and data helpers, and keep no fields between calls.
 */
using Telvozo.MyFamilyTreeLocalization;
using LiteDB;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Telvozo.MyFamilyTree
{
	internal partial class WebReport
	{
		private sealed partial class QuerySelectors
		{
			/// <summary>
			/// Yields every individual fact of the person, and PairPersonFact builds the
			/// person–fact pair that ToReportDataItem takes as input.
			/// </summary>
			internal IEnumerable<Fact> PersonFacts(Person person)
			{
				return person.AllIndividualFacts;
			}

			internal bl<Person, Fact> PairPersonFact(Person person, Fact fact)
			{
				return new bl<Person, Fact>(person, fact);
			}

			/// <summary>
			/// Flattens a person–fact pair into one report row. FixedDate is the numeric sort key:
			/// when the display date has no first date it becomes double.MinValue, so in an
			/// ascending sort undated facts come before every dated one. Date keeps the displayable
			/// date itself.
			/// </summary>
			internal ReportDataItem ToReportDataItem(bl<Person, Fact> a)
			{
				ReportDataItem item = new ReportDataItem();
				item.Place = a.fact.PlaceDetails.Description;
				item.Person = a.person;
				item.Description = a.fact.LocalizedTag;
				double? firstDate = a.fact.FactDate.DisplayDate.FirstDate;
				item.FixedDate = firstDate ?? double.MinValue;
				item.Date = a.fact.FactDate.DisplayDate;
				return item;
			}

			internal object GroupKey(IGrouping<string, ReportDataItem> item)
			{
				return item.Key;
			}

			/// <summary>
			/// Counts the items by enumerating the group; like GroupKey, the result is boxed as
			/// object, so any caller comparing it must unbox it to int.
			/// </summary>
			internal object GroupCount(IGrouping<string, ReportDataItem> item)
			{
				return item.Count();
			}

			internal string ItemPlace(ReportDataItem item)
			{
				return item.Place;
			}

			/// <summary>
			/// Uses the primary name's full form, so a person with several names is always labelled
			/// by the primary one.
			/// </summary>
			internal string ItemPersonName(ReportDataItem item)
			{
				return item.Person.PrimaryName.FullNamesFullSurname;
			}

			internal double ItemFixedDate(ReportDataItem t)
			{
				return t.FixedDate;
			}

			internal object PersonFirstName(Person item)
			{
				return item.PrimaryName.FirstName;
			}

			internal object PersonSurname(Person item)
			{
				return item.PrimaryName.Surname;
			}

			internal object PersonFullName(Person item)
			{
				return item.PrimaryName.FullNamesFullSurname;
			}

			/// <summary>
			/// Birth sort key. A missing birth date and a display date with no first date both map
			/// to double.MaxValue. For example, first dates 5 and 3 plus one undated person sort
			/// ascending as 3, 5, then the undated person. The key is boxed as object.
			/// </summary>
			internal object PersonBirthSortDate(Person item)
			{
				CustomDate date = item.BirthDate;
				double? firstDate = date != null ? date.DisplayDate.FirstDate : null;
				return firstDate ?? double.MaxValue;
			}

			/// <summary>
			/// Same rule as the birth key, applied to DeathDate, so persons without a usable death
			/// date sort after everyone who has one.
			/// </summary>
			internal object PersonDeathSortDate(Person item)
			{
				CustomDate date = item.DeathDate;
				double? firstDate = date != null ? date.DisplayDate.FirstDate : null;
				return firstDate ?? double.MaxValue;
			}

			/// <summary>
			/// Reads the description straight from the Birth fact, and unlike the sort keys nothing
			/// checks for null, so Birth and its PlaceDetails are expected to be present; the same
			/// holds for Death below.
			/// </summary>
			internal object PersonBirthPlace(Person item)
			{
				return item.Birth.PlaceDetails.Description;
			}

			internal object PersonDeathPlace(Person item)
			{
				return item.Death.PlaceDetails.Description;
			}

			internal object PersonId(Person item)
			{
				return item.Id;
			}

			/// <summary>
			/// Marriage sort key: the primary marriage's first date, or double.MaxValue when it has
			/// none, so undated marriages come last in ascending order.
			/// </summary>
			internal double MarriageSortDate(SpouseRelationship srel)
			{
				return srel.PrimaryMarriage.FactDate.DisplayDate.FirstDate ?? double.MaxValue;
			}

			/// <summary>
			/// Rejects both null and empty surnames, so filtering with this before grouping by
			/// SurnameKey keeps nameless persons out of the surname groups.
			/// </summary>
			internal bool HasSurname(Person p)
			{
				return !string.IsNullOrEmpty(p.PrimaryName.Surname);
			}

			internal string SurnameKey(Person p)
			{
				return p.PrimaryName.Surname;
			}

			internal int SurnameGroupCount(IGrouping<string, Person> g)
			{
				return g.Count();
			}

			/// <summary>
			/// Compares exactly with Male here and with Female below, so any other Gender value
			/// matches neither check.
			/// </summary>
			internal bool IsMale(Person p)
			{
				return p.Biology.Gender == Gender.Male;
			}

			internal bool IsFemale(Person p)
			{
				return p.Biology.Gender == Gender.Female;
			}

			/// <summary>
			/// Unlike the sort keys, returns null when the birth date, its display date or its
			/// first date is missing, and leaves it to the caller to decide how undated persons are
			/// treated.
			/// </summary>
			internal double? BirthFirstDate(Person p)
			{
				return p.BirthDate?.DisplayDate?.FirstDate;
			}

			internal double? DeathFirstDate(Person p)
			{
				return p.DeathDate?.DisplayDate?.FirstDate;
			}

			/// <summary>
			/// Delegates to PrivacyHelper.IsPersonVisible; the other person-visibility methods
			/// below make the identical call, one for each note query.
			/// </summary>
			internal bool IsPersonVisible(Person p)
			{
				return PrivacyHelper.IsPersonVisible(p);
			}

			internal IEnumerable<Note> PersonNotes(Person p)
			{
				return p.Notes.Notes;
			}

			internal ai<Person, Note> PairPersonNote(Person p, Note n)
			{
				return new ai<Person, Note>(p, n);
			}

			/// <summary>
			/// Notes whose text is null, empty or only whitespace are dropped, so only notes with
			/// readable content become entries; every other HasText method below applies the same
			/// rule.
			/// </summary>
			internal bool PersonNoteHasText(ai<Person, Note> a)
			{
				return !string.IsNullOrWhiteSpace(a.n.Text);
			}

			/// <summary>
			/// Entry arguments keep a fixed order across all note kinds: note text, a label naming
			/// the owner, then the localized category.
			/// </summary>
			internal db<string, string, string> PersonNoteEntry(ai<Person, Note> a)
			{
				// This entry is labelled with the person category, because the note belongs to the
				// person itself.
				return new db<string, string, string>(a.n.Text, a.p.PrimaryName.FullNamesFullSurname, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Type_Person);
			}

			internal bool IsFactNotePersonVisible(Person p)
			{
				return PrivacyHelper.IsPersonVisible(p);
			}

			internal IEnumerable<Fact> FactNotePersonFacts(Person p)
			{
				return p.AllIndividualFacts;
			}

			internal aj<Person, Fact> PairFactNotePersonFact(Person p, Fact f)
			{
				return new aj<Person, Fact>(p, f);
			}

			/// <summary>
			/// Expands a person–fact pair into the fact's own notes; the pair is kept so that
			/// FactNoteEntry can still reach the owning person's name.
			/// </summary>
			internal IEnumerable<Note> FactNotes(aj<Person, Fact> a)
			{
				return a.f.Notes.Notes;
			}

			internal dc<aj<Person, Fact>, Note> PairFactNote(aj<Person, Fact> a, Note n)
			{
				return new dc<aj<Person, Fact>, Note>(a, n);
			}

			internal bool FactNoteHasText(dc<aj<Person, Fact>, Note> a)
			{
				return !string.IsNullOrWhiteSpace(a.n.Text);
			}

			/// <summary>
			/// Labelled with the owning person's name rather than anything from the fact, and
			/// categorised as a fact note.
			/// </summary>
			internal db<string, string, string> FactNoteEntry(dc<aj<Person, Fact>, Note> a)
			{
				return new db<string, string, string>(a.n.Text, a.aqd().p.PrimaryName.FullNamesFullSurname, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Type_Fact);
			}

			internal bool IsPlaceNotePersonVisible(Person p)
			{
				return PrivacyHelper.IsPersonVisible(p);
			}

			internal IEnumerable<Fact> PlaceNotePersonFacts(Person p)
			{
				return p.AllIndividualFacts;
			}

			internal aj<Person, Fact> PairPlaceNotePersonFact(Person p, Fact f)
			{
				return new aj<Person, Fact>(p, f);
			}

			/// <summary>
			/// Reads notes from the fact's PlaceDetails instead of the fact, so a fact can
			/// contribute place notes even when it has no notes of its own.
			/// </summary>
			internal IEnumerable<Note> PlaceNotes(aj<Person, Fact> a)
			{
				return a.f.PlaceDetails.Notes.Notes;
			}

			internal dc<aj<Person, Fact>, Note> PairPlaceNote(aj<Person, Fact> a, Note n)
			{
				return new dc<aj<Person, Fact>, Note>(a, n);
			}

			internal bool PlaceNoteHasText(dc<aj<Person, Fact>, Note> a)
			{
				return !string.IsNullOrWhiteSpace(a.n.Text);
			}

			internal db<string, string, string> PlaceNoteEntry(dc<aj<Person, Fact>, Note> a)
			{
				// Place notes are labelled with the person whose fact refers to the place, and
				// given the place category.
				return new db<string, string, string>(a.n.Text, a.aqd().p.PrimaryName.FullNamesFullSurname, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Type_Place);
			}

			internal bool IsBiologyNotePersonVisible(Person p)
			{
				return PrivacyHelper.IsPersonVisible(p);
			}

			internal IEnumerable<Note> BiologyNotes(Person p)
			{
				// Biology notes hang directly off the person, so this chain needs only one pairing
				// step, unlike facts or names.
				return p.Biology.Notes.Notes;
			}

			internal ai<Person, Note> PairBiologyNote(Person p, Note n)
			{
				return new ai<Person, Note>(p, n);
			}

			internal bool BiologyNoteHasText(ai<Person, Note> a)
			{
				return !string.IsNullOrWhiteSpace(a.n.Text);
			}

			internal db<string, string, string> BiologyNoteEntry(ai<Person, Note> a)
			{
				return new db<string, string, string>(a.n.Text, a.p.PrimaryName.FullNamesFullSurname, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Type_Biology);
			}

			internal bool IsNameNotePersonVisible(Person p)
			{
				return PrivacyHelper.IsPersonVisible(p);
			}

			internal IEnumerable<Name> PersonNames(Person p)
			{
				// Walks every name of the person, not only the primary one, yet NameNoteEntry
				// still labels each entry with the primary full name.
				return p.Names.Names;
			}

			internal bo<Person, Name> PairPersonName(Person p, Name nm)
			{
				return new bo<Person, Name>(p, nm);
			}

			internal IEnumerable<Note> NameNotes(bo<Person, Name> a)
			{
				return a.nm.Notes.Notes;
			}

			internal dc<bo<Person, Name>, Note> PairNameNote(bo<Person, Name> a, Note n)
			{
				return new dc<bo<Person, Name>, Note>(a, n);
			}

			internal bool NameNoteHasText(dc<bo<Person, Name>, Note> a)
			{
				return !string.IsNullOrWhiteSpace(a.n.Text);
			}

			internal db<string, string, string> NameNoteEntry(dc<bo<Person, Name>, Note> a)
			{
				return new db<string, string, string>(a.n.Text, a.aqd().p.PrimaryName.FullNamesFullSurname, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Type_Name);
			}

			internal bool IsRelationshipNotePersonVisible(Person p)
			{
				return PrivacyHelper.IsPersonVisible(p);
			}

			internal IEnumerable<Relationship> PersonRelationships(Person p)
			{
				return p.Relationships;
			}

			internal ak<Person, Relationship> PairPersonRelationship(Person p, Relationship r)
			{
				return new ak<Person, Relationship>(p, r);
			}

			internal bool IsVisibleNonSpouseRelationship(ak<Person, Relationship> a)
			{
				// A relationship passes only when it is not of Spouse type and the related person
				// is visible too; the owner's own visibility is checked separately by
				// IsRelationshipNotePersonVisible.
				return a.r.RelationshipType != RelationshipType.Spouse && PrivacyHelper.IsPersonVisible(a.r.RelationTo);
			}

			internal IEnumerable<Note> RelationshipNotes(ak<Person, Relationship> a)
			{
				return a.r.Notes.Notes;
			}

			internal dc<ak<Person, Relationship>, Note> PairRelationshipNote(ak<Person, Relationship> a, Note n)
			{
				return new dc<ak<Person, Relationship>, Note>(a, n);
			}

			internal bool RelationshipNoteHasText(dc<ak<Person, Relationship>, Note> a)
			{
				return !string.IsNullOrWhiteSpace(a.n.Text);
			}

			internal db<string, string, string> RelationshipNoteEntry(dc<ak<Person, Relationship>, Note> a)
			{
				// Both ends' full names are collected and sorted before joining, so a note gets
				// the same label whichever of the two persons owns the relationship. For example,
				// a note on B's relationship to A and one on A's relationship to B both list the
				// names in the same order.
				List<string> names = new List<string>
				{
					a.aqd().p.PrimaryName.FullNamesFullSurname,
					a.aqd().r.RelationTo.PrimaryName.FullNamesFullSurname
				};
				// The separator is read through the appo lookup, and the names are ordered by the
				// default string comparer, with Identity as the key selector.
				return new db<string, string, string>(a.n.Text, string.Join(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(22476), names.OrderBy(new Func<string, string>(Identity))), Telvozo.MyFamilyTreeLocalization.Properties.Resources.Type_Relationship);
			}

			/// <summary>
			/// Key selector that returns its argument unchanged, so OrderBy sorts the names by
			/// their own value.
			/// </summary>
			internal string Identity(string i)
			{
				return i;
			}

			internal IEnumerable<Note> CitationNotes(Citation c)
			{
				return c.Notes.Notes;
			}

			internal df<Citation, Note> PairCitationNote(Citation c, Note n)
			{
				return new df<Citation, Note>(c, n);
			}

			internal bool CitationNoteHasText(df<Citation, Note> a)
			{
				return !string.IsNullOrWhiteSpace(a.n.Text);
			}

			internal db<string, string, string> CitationNoteEntry(df<Citation, Note> a)
			{
				// Citation notes have no visibility check in this chain and are labelled with the
				// citation's DisplayTitle.
				return new db<string, string, string>(a.n.Text, a.c.DisplayTitle, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Type_Citation);
			}

			internal IEnumerable<Note> AuthorNotes(Author a)
			{
				return a.Notes.Notes;
			}

			internal dg<Author, Note> PairAuthorNote(Author a, Note n)
			{
				return new dg<Author, Note>(a, n);
			}

			internal bool AuthorNoteHasText(dg<Author, Note> a)
			{
				return !string.IsNullOrWhiteSpace(a.n.Text);
			}

			internal db<string, string, string> AuthorNoteEntry(dg<Author, Note> a)
			{
				// Author notes are labelled with the author's Name.
				return new db<string, string, string>(a.n.Text, a.a.Name, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Type_Author);
			}

			internal bool IsAssociationNotePersonVisible(Person p)
			{
				return PrivacyHelper.IsPersonVisible(p);
			}

			internal IEnumerable<Association> PersonAssociations(Person p)
			{
				return p.Associations;
			}

			internal ay<Person, Association> PairPersonAssociation(Person p, Association a)
			{
				return new ay<Person, Association>(p, a);
			}

			internal IEnumerable<Note> AssociationNotes(ay<Person, Association> a)
			{
				return a.a.Notes.Notes;
			}

			internal dc<ay<Person, Association>, Note> PairAssociationNote(ay<Person, Association> a, Note n)
			{
				return new dc<ay<Person, Association>, Note>(a, n);
			}

			internal bool AssociationNoteHasText(dc<ay<Person, Association>, Note> a)
			{
				return !string.IsNullOrWhiteSpace(a.n.Text);
			}

			internal db<string, string, string> AssociationNoteEntry(dc<ay<Person, Association>, Note> a)
			{
				return new db<string, string, string>(a.n.Text, a.aqd().p.PrimaryName.FullNamesFullSurname, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Type_Association);
			}

			internal IEnumerable<Note> SourceNotes(Source s)
			{
				return s.Notes.Notes;
			}

			internal dh<Source, Note> PairSourceNote(Source s, Note n)
			{
				return new dh<Source, Note>(s, n);
			}

			internal bool SourceNoteHasText(dh<Source, Note> a)
			{
				return !string.IsNullOrWhiteSpace(a.n.Text);
			}

			internal db<string, string, string> SourceNoteEntry(dh<Source, Note> a)
			{
				// Source notes are labelled with the title SourceHelper.DisplayTitle builds for
				// the source.
				return new db<string, string, string>(a.n.Text, SourceHelper.DisplayTitle(a.s), Telvozo.MyFamilyTreeLocalization.Properties.Resources.Type_Source);
			}

			/// <summary>
			/// DataNotes is a second note list on a source. Its entries get the same Type_Source
			/// category and title as ordinary source notes, so the output does not tell the two
			/// apart.
			/// </summary>
			internal IEnumerable<Note> SourceDataNotes(Source s)
			{
				return s.DataNotes.Notes;
			}

			internal dh<Source, Note> PairSourceDataNote(Source s, Note n)
			{
				return new dh<Source, Note>(s, n);
			}

			internal bool SourceDataNoteHasText(dh<Source, Note> a)
			{
				return !string.IsNullOrWhiteSpace(a.n.Text);
			}

			internal db<string, string, string> SourceDataNoteEntry(dh<Source, Note> a)
			{
				return new db<string, string, string>(a.n.Text, SourceHelper.DisplayTitle(a.s), Telvozo.MyFamilyTreeLocalization.Properties.Resources.Type_Source);
			}

			internal IEnumerable<SourceRepositoryCitation> SourceRepositories(Source s)
			{
				return s.Repositories;
			}

			internal bm<Source, SourceRepositoryCitation> PairSourceRepository(Source s, SourceRepositoryCitation r)
			{
				return new bm<Source, SourceRepositoryCitation>(s, r);
			}

			internal IEnumerable<Note> SourceRepositoryNotes(bm<Source, SourceRepositoryCitation> a)
			{
				return a.r.Notes.Notes;
			}

			internal dc<bm<Source, SourceRepositoryCitation>, Note> PairSourceRepositoryNote(bm<Source, SourceRepositoryCitation> a, Note n)
			{
				return new dc<bm<Source, SourceRepositoryCitation>, Note>(a, n);
			}

			internal bool SourceRepositoryNoteHasText(dc<bm<Source, SourceRepositoryCitation>, Note> a)
			{
				return !string.IsNullOrWhiteSpace(a.n.Text);
			}

			internal db<string, string, string> SourceRepositoryNoteEntry(dc<bm<Source, SourceRepositoryCitation>, Note> a)
			{
				// The citation's Repository member is resolved through
				// Data.Instance.Repositories.Find before the title is taken, whereas
				// RepositoryNoteEntry already has the repository object at hand.
				return new db<string, string, string>(a.n.Text, RepositoryHelper.DisplayTitle(Data.Instance.Repositories.Find(a.aqd().r.Repository, null)), Telvozo.MyFamilyTreeLocalization.Properties.Resources.Type_Repository);
			}

			internal IEnumerable<Note> RepositoryNotes(Repository r)
			{
				return r.Notes.Notes;
			}

			internal dj<Repository, Note> PairRepositoryNote(Repository r, Note n)
			{
				return new dj<Repository, Note>(r, n);
			}

			internal bool RepositoryNoteHasText(dj<Repository, Note> a)
			{
				return !string.IsNullOrWhiteSpace(a.n.Text);
			}

			internal db<string, string, string> RepositoryNoteEntry(dj<Repository, Note> a)
			{
				return new db<string, string, string>(a.n.Text, RepositoryHelper.DisplayTitle(a.r), Telvozo.MyFamilyTreeLocalization.Properties.Resources.Type_Repository);
			}

			internal bool IsMediaVisible(PackagedFile m)
			{
				// Media go through the file check PrivacyHelper.IsFileVisible, with false as its
				// second argument, instead of the person check.
				return PrivacyHelper.IsFileVisible(m, false);
			}

			internal IEnumerable<Note> MediaNotes(PackagedFile m)
			{
				return m.Notes.Notes;
			}

			internal dk<PackagedFile, Note> PairMediaNote(PackagedFile m, Note n)
			{
				return new dk<PackagedFile, Note>(m, n);
			}

			internal bool MediaNoteHasText(dk<PackagedFile, Note> a)
			{
				return !string.IsNullOrWhiteSpace(a.n.Text);
			}

			internal db<string, string, string> MediaNoteEntry(dk<PackagedFile, Note> a)
			{
				// Media notes are labelled with the file's FileName and the packaged-file
				// category.
				return new db<string, string, string>(a.n.Text, a.m.FileName, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Type_PackagedFile);
			}

			internal bool IsSpousePersonVisible(Person p)
			{
				return PrivacyHelper.IsPersonVisible(p);
			}

			/// <summary>
			/// Returns the spouse relationships, the kind IsVisibleNonSpouseRelationship excludes;
			/// SpouseRelationship is the type that MarriageSortDate takes as input.
			/// </summary>
			internal IEnumerable<SpouseRelationship> PersonSpouseRelationships(Person p)
			{
				return p.SpouseRelationships;
			}
		}
	}
}
