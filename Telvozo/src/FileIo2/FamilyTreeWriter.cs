/*
 * Records in a DataCollection the couples, parent-child links and sibling ties that an import has
 * read. DeriveSpouseStatus first works out a couple's status. BuildAndAddCouple copies the
 * couple's parts into a new SpouseLink and hands it to AddCouple, which sets the partners and
 * status, puts the link into RelationshipCollection and gives each non-null partner a
 * FamilySpouseLink to it. AddChildOfCouple links the child to each parent, then finds the couple
 * by id among the SpouseLinks already in the collection, so a couple must be added before its
 * children for the child's link to point at it. Siblings are tied on the people themselves, not in
 * the collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvozo.MyFamilyTree;

namespace FileIo2
{
	/// <summary>
	/// Writes the couples and parent-child links an import has read into a DataCollection: each
	/// link goes once into RelationshipCollection and is listed on the people it joins. The
	/// importers of the several file versions call the same steps under several names.
	/// </summary>
	internal static class FamilyTreeWriter
	{
		/// <summary>
		/// Works out a couple's status: a status name that spells a SpouseRelationshipStatus wins;
		/// otherwise the divorced flag or a divorce fact that happened gives Divorced; otherwise
		/// Current. notMarried does not change the status (the couple's kind is set by its facts).
		/// </summary>
		internal static void DeriveSpouseStatus(IEnumerable<Fact> facts, bool notMarried, bool divorced, object statusName, out SpouseRelationshipStatus status)
		{
			// statusName is typed object, so a value that is not a string, such as a boxed number,
			// gives null here and drops through to the flag and fact checks below.
			string name = statusName as string;
			// Enum.TryParse also accepts numeric text, so "3" would yield a value without naming
			// anything; the int check rules that out so that only names count. Spaces are removed
			// and case is ignored, so "A B" and "ab" are both tried as "AB". When parsing fails,
			// TryParse still writes status, but the lines below overwrite it.
			if (!string.IsNullOrWhiteSpace(name) && !int.TryParse(name, out _) && Enum.TryParse(name.Replace(" ", string.Empty), true, out status))
				return;
			// The flag is checked before the facts. Null facts and null entries are allowed. A
			// divorce fact marked DidNotHappen does not count, so divorced=false with only such a
			// fact gives Current.
			if (divorced || (facts != null && facts.Any(f => f != null && f.Tag == SpouseRelationship.DivorceTag && !f.DidNotHappen)))
				status = SpouseRelationshipStatus.Divorced;
			else
				status = SpouseRelationshipStatus.Current;
		}

		/// <summary>Adds a couple whose link the caller has filled (facts, sources, notes); the two notes lists are each partner's notes on the couple.</summary>
		internal static void AddCouple(object dataCollection, Person person1, Person person2, SpouseRelationshipStatus status, SpouseLink spouseLink, IEnumerable<Note> person1Notes, IEnumerable<Note> person2Notes)
		{
			// Any partners or status already on the link are overwritten, so the status argument
			// always wins. A null person still leaves the link in the collection and only skips
			// that partner's FamilySpouseLink.
			spouseLink.Person1 = person1;
			spouseLink.Person2 = person2;
			// This is the single place where a couple's status is stored; DeriveSpouseStatus only
			// computes it.
			spouseLink.SpouseRelationshipStatus = status;
			((DataCollection)dataCollection).RelationshipCollection.Add(spouseLink);
			// Each partner's notes go on that partner's own FamilySpouseLink, not on the shared
			// SpouseLink, so the two partners can hold different notes on one couple.
			AddFamilySpouseLink(person1, spouseLink, person1Notes);
			AddFamilySpouseLink(person2, spouseLink, person2Notes);
		}

		/// <summary>Builds a couple's link from its parts and adds it as AddCouple does; the link is returned.</summary>
		internal static SpouseLink BuildAndAddCouple(object dataCollection, Person person1, Person person2, SpouseRelationshipStatus status, IEnumerable<Fact> facts, IEnumerable<string> multimedia, IEnumerable<Note> notes, IEnumerable<Citation> citations, IEnumerable<Note> person1Notes, IEnumerable<Note> person2Notes, Privacy privacy, DateTime? created, string customId, DateTime? lastSaved, string recordIdentifier, IEnumerable<string> authors, IEnumerable<Association> associations, IEnumerable<CustomUniqueId> customIds)
		{
			// Each part below is copied only when it is given, so a null argument leaves the
			// link's default in place.
			SpouseLink spouseLink = new SpouseLink();
			if (facts != null)
				foreach (Fact fact in facts)
					spouseLink.Facts.Add(fact);
			if (multimedia != null)
				foreach (string item in multimedia)
					spouseLink.Multimedia.Add(item);
			if (notes != null)
				foreach (Note note in notes.Where(n => n != null))
					spouseLink.Notes.Notes.Add(note);
			if (citations != null)
				spouseLink.Citations.AddRange(citations);
			if (privacy != null)
				spouseLink.Privacy = privacy;
			// Created and LastSaved change only when a value is present; an absent date keeps
			// whatever the new link starts with.
			if (created.HasValue)
				spouseLink.Created = created.Value;
			if (lastSaved.HasValue)
				spouseLink.LastSaved = lastSaved.Value;
			// An empty string is not null, so it replaces the default CustomId; the same holds for
			// RecordIdentifier.
			if (customId != null)
				spouseLink.CustomId = customId;
			if (recordIdentifier != null)
				spouseLink.RecordIdentifier = recordIdentifier;
			if (authors != null)
				foreach (string author in authors)
					spouseLink.Authors.Add(author);
			if (associations != null)
				foreach (Association association in associations)
					spouseLink.Associations.Add(association);
			if (customIds != null)
				foreach (CustomUniqueId id in customIds)
					spouseLink.CustomIds.Add(id);
			// AddCouple runs last, so the link is fully filled before it joins the collection and
			// the partners' lists. The returned link lets the caller reach the couple it just
			// added.
			AddCouple(dataCollection, person1, person2, status, spouseLink, person1Notes, person2Notes);
			return spouseLink;
		}

		/// <summary>Links a child to one parent.</summary>
		internal static ParentChildLink LinkChildToParent(object dataCollection, Person parent, Person child, ParentChildModifier modifier, string customModifier, DateTime? created, DateTime? lastSaved)
		{
			// If either person is missing, nothing is recorded and null is returned. This is how
			// AddChildOfCouple copes with a child who has only one known parent.
			if (parent == null || child == null)
				return null;
			// This one link object is then held in three places: the collection, the parent's
			// ChildLinks and the child's ParentLinks. Removing it means touching all three.
			ParentChildLink link = new ParentChildLink(parent, child, modifier, customModifier);
			if (created.HasValue)
				link.Created = created.Value;
			if (lastSaved.HasValue)
				link.LastSaved = lastSaved.Value;
			((DataCollection)dataCollection).RelationshipCollection.Add(link);
			// Both ends get the same object, so a change made through the parent is seen through
			// the child.
			parent.ChildLinks.Add(link);
			child.ParentLinks.Add(link);
			return link;
		}

		/// <summary>
		/// Links a child to both partners of a couple, each with its own modifier, and lists the
		/// child in the couple (familyId) with its status and notes.
		/// </summary>
		internal static void AddChildOfCouple(object dataCollection, string familyId, Person father, Person mother, Person child, ParentChildModifier fatherModifier, ParentChildModifier motherModifier, string fatherCustomModifier, string motherCustomModifier, DateTime? created, DateTime? lastSaved, FamilyChildStatus status, string customStatus, IEnumerable<Note> notes)
		{
			// The returned links are not used. A null father or mother simply yields no link for
			// that side, and both sides get the same dates.
			LinkChildToParent(dataCollection, father, child, fatherModifier, fatherCustomModifier, created, lastSaved);
			LinkChildToParent(dataCollection, mother, child, motherModifier, motherCustomModifier, created, lastSaved);
			// This scans every relationship for each child. The first SpouseLink whose Id equals
			// familyId is taken, by ordinal string equality, so a couple added later or an id
			// differing in case is not found.
			SpouseLink family = ((DataCollection)dataCollection).RelationshipCollection.OfType<SpouseLink>().FirstOrDefault(l => l.Id == familyId);
			FamilyChildLink familyChildLink = new FamilyChildLink { Child = child, Family = family, Status = status, CustomStatus = customStatus };
			// When no couple matches, the raw id is kept on the child's link so that it is not
			// lost. When a couple is found, only Family is set.
			if (family == null)
				familyChildLink.FamilyId = familyId;
			if (notes != null)
				foreach (Note note in notes.Where(n => n != null))
					familyChildLink.Notes.Notes.Add(note);
			// The family-child link is stored only on the child, not on the couple or in
			// RelationshipCollection.
			child.FamilyChildLinks.Add(familyChildLink);
		}

		/// <summary>Makes each of the siblings a sibling of the given person, and the person one of each of theirs.</summary>
		internal static void AddSiblings(object dataCollection, Person sibling, IEnumerable<Person> siblings)
		{
			// Null entries and the person itself are skipped; siblings itself is enumerated and
			// must not be null. Example: person A with [A, B, null] ties A to B only.
			foreach (Person other in siblings.Where(p => p != null && p != sibling))
			{
				// Each direction is checked on its own, so calling again, or meeting a pair
				// already tied one way, adds no duplicate and fills in a missing direction.
				if (!sibling.Relationships.OfType<SiblingRelationship>().Any(r => r.RelationTo == other))
					sibling.Relationships.Add(new SiblingRelationship(other));
				if (!other.Relationships.OfType<SiblingRelationship>().Any(r => r.RelationTo == sibling))
					other.Relationships.Add(new SiblingRelationship(sibling));
			}
		}

		/// <summary>
		/// Gives one partner a FamilySpouseLink that points at the shared SpouseLink and holds that
		/// partner's own notes on the couple.
		/// </summary>
		private static void AddFamilySpouseLink(Person spouse, SpouseLink family, IEnumerable<Note> notes)
		{
			// A missing partner gets no entry, but the couple stays in the collection with the
			// other partner.
			if (spouse == null)
				return;
			FamilySpouseLink link = new FamilySpouseLink { Spouse = spouse, Family = family };
			if (notes != null)
				foreach (Note note in notes.Where(n => n != null))
					link.Notes.Notes.Add(note);
			spouse.FamilySpouseLinks.Add(link);
		}

		// The same steps under the names the importers of other file versions call them by.
		internal static void GetSpouseStatus(IEnumerable<Fact> facts, bool notMarried, bool divorced, object statusName, out SpouseRelationshipStatus status) => DeriveSpouseStatus(facts, notMarried, divorced, statusName, out status);
		internal static void DetermineStatus(IEnumerable<Fact> facts, bool notMarried, bool divorced, object statusName, out SpouseRelationshipStatus status) => DeriveSpouseStatus(facts, notMarried, divorced, statusName, out status);
		internal static void ResolveSpouseStatus(IEnumerable<Fact> facts, bool notMarried, bool divorced, object statusName, out SpouseRelationshipStatus status) => DeriveSpouseStatus(facts, notMarried, divorced, statusName, out status);
		internal static void GetSpouseRelationshipStatus(IEnumerable<Fact> facts, bool notMarried, bool divorced, object statusName, out SpouseRelationshipStatus status) => DeriveSpouseStatus(facts, notMarried, divorced, statusName, out status);
		internal static void CalcRelationshipStatus(IEnumerable<Fact> facts, bool notMarried, bool divorced, object statusName, out SpouseRelationshipStatus status) => DeriveSpouseStatus(facts, notMarried, divorced, statusName, out status);
		internal static void GetRelationshipStatus(IEnumerable<Fact> facts, bool notMarried, bool divorced, object statusName, out SpouseRelationshipStatus status) => DeriveSpouseStatus(facts, notMarried, divorced, statusName, out status);
		/// <summary>
		/// Despite the name, this only computes a status; it adds no facts to anything.
		/// </summary>
		internal static void ImportFacts(IEnumerable<Fact> facts, bool notMarried, bool divorced, object statusName, out SpouseRelationshipStatus status) => DeriveSpouseStatus(facts, notMarried, divorced, statusName, out status);

		/// <summary>
		/// These take a link the caller has already filled, unlike the aliases below, which build
		/// one.
		/// </summary>
		internal static void AddSpouseLink(object dataCollection, Person person1, Person person2, SpouseRelationshipStatus status, SpouseLink spouseLink, IEnumerable<Note> person1Notes, IEnumerable<Note> person2Notes) => AddCouple(dataCollection, person1, person2, status, spouseLink, person1Notes, person2Notes);
		internal static void AddSpouses(object dataCollection, Person person1, Person person2, SpouseRelationshipStatus status, SpouseLink spouseLink, IEnumerable<Note> person1Notes, IEnumerable<Note> person2Notes) => AddCouple(dataCollection, person1, person2, status, spouseLink, person1Notes, person2Notes);

		/// <summary>
		/// These build a new link from its parts and return it, exactly as BuildAndAddCouple does.
		/// </summary>
		internal static SpouseLink AddRelationship(object dataCollection, Person person1, Person person2, SpouseRelationshipStatus status, IEnumerable<Fact> facts, IEnumerable<string> multimedia, IEnumerable<Note> notes, IEnumerable<Citation> citations, IEnumerable<Note> person1Notes, IEnumerable<Note> person2Notes, Privacy privacy, DateTime? created, string customId, DateTime? lastSaved, string recordIdentifier, IEnumerable<string> authors, IEnumerable<Association> associations, IEnumerable<CustomUniqueId> customIds) => BuildAndAddCouple(dataCollection, person1, person2, status, facts, multimedia, notes, citations, person1Notes, person2Notes, privacy, created, customId, lastSaved, recordIdentifier, authors, associations, customIds);
		internal static SpouseLink AddFamily(object dataCollection, Person person1, Person person2, SpouseRelationshipStatus status, IEnumerable<Fact> facts, IEnumerable<string> multimedia, IEnumerable<Note> notes, IEnumerable<Citation> citations, IEnumerable<Note> person1Notes, IEnumerable<Note> person2Notes, Privacy privacy, DateTime? created, string customId, DateTime? lastSaved, string recordIdentifier, IEnumerable<string> authors, IEnumerable<Association> associations, IEnumerable<CustomUniqueId> customIds) => BuildAndAddCouple(dataCollection, person1, person2, status, facts, multimedia, notes, citations, person1Notes, person2Notes, privacy, created, customId, lastSaved, recordIdentifier, authors, associations, customIds);
		internal static SpouseLink AddSpouseRelationship(object dataCollection, Person person1, Person person2, SpouseRelationshipStatus status, IEnumerable<Fact> facts, IEnumerable<string> multimedia, IEnumerable<Note> notes, IEnumerable<Citation> citations, IEnumerable<Note> person1Notes, IEnumerable<Note> person2Notes, Privacy privacy, DateTime? created, string customId, DateTime? lastSaved, string recordIdentifier, IEnumerable<string> authors, IEnumerable<Association> associations, IEnumerable<CustomUniqueId> customIds) => BuildAndAddCouple(dataCollection, person1, person2, status, facts, multimedia, notes, citations, person1Notes, person2Notes, privacy, created, customId, lastSaved, recordIdentifier, authors, associations, customIds);
		internal static SpouseLink AddMarriage(object dataCollection, Person person1, Person person2, SpouseRelationshipStatus status, IEnumerable<Fact> facts, IEnumerable<string> multimedia, IEnumerable<Note> notes, IEnumerable<Citation> citations, IEnumerable<Note> person1Notes, IEnumerable<Note> person2Notes, Privacy privacy, DateTime? created, string customId, DateTime? lastSaved, string recordIdentifier, IEnumerable<string> authors, IEnumerable<Association> associations, IEnumerable<CustomUniqueId> customIds) => BuildAndAddCouple(dataCollection, person1, person2, status, facts, multimedia, notes, citations, person1Notes, person2Notes, privacy, created, customId, lastSaved, recordIdentifier, authors, associations, customIds);
		internal static SpouseLink AddPartnership(object dataCollection, Person person1, Person person2, SpouseRelationshipStatus status, IEnumerable<Fact> facts, IEnumerable<string> multimedia, IEnumerable<Note> notes, IEnumerable<Citation> citations, IEnumerable<Note> person1Notes, IEnumerable<Note> person2Notes, Privacy privacy, DateTime? created, string customId, DateTime? lastSaved, string recordIdentifier, IEnumerable<string> authors, IEnumerable<Association> associations, IEnumerable<CustomUniqueId> customIds) => BuildAndAddCouple(dataCollection, person1, person2, status, facts, multimedia, notes, citations, person1Notes, person2Notes, privacy, created, customId, lastSaved, recordIdentifier, authors, associations, customIds);
		internal static SpouseLink AddRelationshipSpouse(object dataCollection, Person person1, Person person2, SpouseRelationshipStatus status, IEnumerable<Fact> facts, IEnumerable<string> multimedia, IEnumerable<Note> notes, IEnumerable<Citation> citations, IEnumerable<Note> person1Notes, IEnumerable<Note> person2Notes, Privacy privacy, DateTime? created, string customId, DateTime? lastSaved, string recordIdentifier, IEnumerable<string> authors, IEnumerable<Association> associations, IEnumerable<CustomUniqueId> customIds) => BuildAndAddCouple(dataCollection, person1, person2, status, facts, multimedia, notes, citations, person1Notes, person2Notes, privacy, created, customId, lastSaved, recordIdentifier, authors, associations, customIds);

		/// <summary>
		/// These link one parent and return null when either person is missing.
		/// </summary>
		internal static ParentChildLink AddChild(object dataCollection, Person parent, Person child, ParentChildModifier modifier, string customModifier, DateTime? created, DateTime? lastSaved) => LinkChildToParent(dataCollection, parent, child, modifier, customModifier, created, lastSaved);
		internal static ParentChildLink AddChildToParent(object dataCollection, Person parent, Person child, ParentChildModifier modifier, string customModifier, DateTime? created, DateTime? lastSaved) => LinkChildToParent(dataCollection, parent, child, modifier, customModifier, created, lastSaved);
		internal static ParentChildLink AddParentChild(object dataCollection, Person parent, Person child, ParentChildModifier modifier, string customModifier, DateTime? created, DateTime? lastSaved) => LinkChildToParent(dataCollection, parent, child, modifier, customModifier, created, lastSaved);
		internal static ParentChildLink AddParentChildLink(object dataCollection, Person parent, Person child, ParentChildModifier modifier, string customModifier, DateTime? created, DateTime? lastSaved) => LinkChildToParent(dataCollection, parent, child, modifier, customModifier, created, lastSaved);
		internal static ParentChildLink AddParentChildRelationship(object dataCollection, Person parent, Person child, ParentChildModifier modifier, string customModifier, DateTime? created, DateTime? lastSaved) => LinkChildToParent(dataCollection, parent, child, modifier, customModifier, created, lastSaved);

		/// <summary>
		/// This AddChild overload is told apart from the one-parent AddChild above only by its
		/// parameter list, which adds the family id, both parents and the child's status.
		/// </summary>
		internal static void AddChild(object dataCollection, string familyId, Person father, Person mother, Person child, ParentChildModifier fatherModifier, ParentChildModifier motherModifier, string fatherCustomModifier, string motherCustomModifier, DateTime? created, DateTime? lastSaved, FamilyChildStatus status, string customStatus, IEnumerable<Note> notes) => AddChildOfCouple(dataCollection, familyId, father, mother, child, fatherModifier, motherModifier, fatherCustomModifier, motherCustomModifier, created, lastSaved, status, customStatus, notes);
		internal static void AddChildLink(object dataCollection, string familyId, Person father, Person mother, Person child, ParentChildModifier fatherModifier, ParentChildModifier motherModifier, string fatherCustomModifier, string motherCustomModifier, DateTime? created, DateTime? lastSaved, FamilyChildStatus status, string customStatus, IEnumerable<Note> notes) => AddChildOfCouple(dataCollection, familyId, father, mother, child, fatherModifier, motherModifier, fatherCustomModifier, motherCustomModifier, created, lastSaved, status, customStatus, notes);
		internal static void AddChildToCouple(object dataCollection, string familyId, Person father, Person mother, Person child, ParentChildModifier fatherModifier, ParentChildModifier motherModifier, string fatherCustomModifier, string motherCustomModifier, DateTime? created, DateTime? lastSaved, FamilyChildStatus status, string customStatus, IEnumerable<Note> notes) => AddChildOfCouple(dataCollection, familyId, father, mother, child, fatherModifier, motherModifier, fatherCustomModifier, motherCustomModifier, created, lastSaved, status, customStatus, notes);
		internal static void AddChildToParents(object dataCollection, string familyId, Person father, Person mother, Person child, ParentChildModifier fatherModifier, ParentChildModifier motherModifier, string fatherCustomModifier, string motherCustomModifier, DateTime? created, DateTime? lastSaved, FamilyChildStatus status, string customStatus, IEnumerable<Note> notes) => AddChildOfCouple(dataCollection, familyId, father, mother, child, fatherModifier, motherModifier, fatherCustomModifier, motherCustomModifier, created, lastSaved, status, customStatus, notes);

		/// <summary>
		/// The dataCollection argument is passed on unchanged; sibling ties are stored on the
		/// people, not in the collection.
		/// </summary>
		internal static void AddRelationshipSibling(object dataCollection, Person sibling, IEnumerable<Person> siblings) => AddSiblings(dataCollection, sibling, siblings);
	}
}
