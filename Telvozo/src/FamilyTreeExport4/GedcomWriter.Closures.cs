/*
 * Small closure classes for the GEDCOM writer: each holds captured values (a fact, person, spouse
 * link or the owning writer) in public fields and offers instance methods used as predicates or
 * selectors in LINQ calls. FactGroup pairs child entries with a fact, keeping only entries whose
 * family appears in the owner's family index (through FamilyMatcher) and building pairs with
 * FactPairFactory. FactContext and FactStatusEvaluator decide whether a fact has any content to
 * export by OR-ing many checks, and the writer's cjun flag widens the date, privacy and
 * association tests. The fields must be set before any method is called.
 */
using AccessControl;
using Telvozo.MyFamilyTree;
using DistanceCalculators;
using FamilyTreeDates;
using Localization3;
using RelationshipTagging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DateFormatter = FamilyTreeDates.DateFormatter;

namespace FamilyTreeExport4 {
	partial class GedcomWriter : IDisposable {
		private sealed partial class DelegateCache {
			/// <summary>
			/// The builder starts with room for 256 characters and grows past that as text is
			/// appended.
			/// </summary>
			internal StringBuilder CreateBuilder() {
				return new StringBuilder(256);
			}
		}

		/// <summary>
		/// Filters out the facts that the spouse link grants access to.
		/// </summary>
		private sealed class SpouseFilter {
			public SpouseLink Spouse;

			/// <summary>
			/// Returns true when the access check refuses the fact, so a Where with this predicate
			/// keeps only the facts the spouse link does not grant.
			/// </summary>
			internal bool IsNotSpouse(Fact fact) {
				return !RecordPermissions.CanAccessSpouseRecord(Spouse, fact);
			}
		}

		/// <summary>
		/// Age of a fact relative to the person's death date.
		/// </summary>
		private sealed class DeathAgeFilter {
			public Person person;
			public Func<Fact, double> AgeSelector;

			/// <summary>
			/// The age is measured against the captured person's DeathDate, so person must be set
			/// first.
			/// </summary>
			internal double CalculateDeathAge(Fact f) {
				return FactValidator.CalculateAge(f, person.DeathDate);
			}
		}

		/// <summary>
		/// Multimedia files referenced by a fact.
		/// </summary>
		private sealed class MultimediaFilter {
			public ObservableHashSet<string> multimedia;

			/// <summary>
			/// Membership is tested by the file's Id, not by the file object.
			/// </summary>
			internal bool HasMultimedia(PackagedFile f) {
				return multimedia.Contains(f.Id);
			}
		}

		/// <summary>
		/// Matches the person's primary image.
		/// </summary>
		private sealed class PersonContext {
			public Person person;

			internal bool HasPrimaryImage(PackagedFile f) {
				return f.Id == person.PrimaryImageId;
			}
		}

		/// <summary>
		/// Matches the person's family crest.
		/// </summary>
		private sealed class CrestContext {
			public Person person;

			internal bool HasFamilyCrest(PackagedFile f) {
				return f.Id == person.FamilyCrestId;
			}
		}

		/// <summary>
		/// Pairs the entries that belong to an exported family with a fact.
		/// </summary>
		private sealed class FactGroup {
			public List<ChildEntry> Entries;
			public GedcomWriter Owner;
			public Func<ChildEntry, bool> FamilyFilter;

			/// <summary>
			/// FamilyFilter falls back to MatchesFamily on the first call and is stored for later
			/// calls. Each call captures its fact in a new factory, and the query is deferred, so
			/// Entries is read only when the result is enumerated.
			/// </summary>
			internal IEnumerable<FactFamilyPair<ChildEntry, Fact>> SelectFamilyPairs(Fact aFact) {
				FactPairFactory factory = new FactPairFactory();
				factory.Fact = aFact;
				return Entries.Where(FamilyFilter ?? (FamilyFilter = MatchesFamily)).Select<ChildEntry, FactFamilyPair<ChildEntry, Fact>>(factory.CreatePair);
			}

			/// <summary>
			/// True when any link in the owner's family index has a relationship Id equal to the
			/// entry's Family. The cast requires familyIndex to be a Dictionary&lt;string,
			/// FamilyLink&gt;.
			/// </summary>
			internal bool MatchesFamily(ChildEntry aFam) {
				FamilyMatcher matcher = new FamilyMatcher();
				matcher.Family3 = aFam;
				return ((Dictionary<string, FamilyLink>)Owner.familyIndex).Values.Any(matcher.IsRelatedToFamily);
			}
		}

		private sealed class FactPairFactory {
			public Fact Fact;

			internal FactFamilyPair<ChildEntry, Fact> CreatePair(ChildEntry d) {
				return new FactFamilyPair<ChildEntry, Fact>(d, Fact);
			}
		}

		private sealed class FamilyMatcher {
			public ChildEntry Family3;

			internal bool IsRelatedToFamily(FamilyLink i) {
				// A null link or relationship gives null, which never equals a non-null Family, so
				// such links are skipped.
				return i?.Relationship?.Id == Family3.Family;
			}
		}

		/// <summary>
		/// Decides whether a fact holds anything worth writing out.
		/// </summary>
		private sealed class FactContext {
			public Fact Fact;
			public GedcomWriter Owner;
			public bool ShowAll;
			public Person person;
			public Person OtherPerson;

			/// <summary>
			/// The non-short-circuit | means every check runs even after one is true. For example,
			/// a fact whose only field is a whitespace Details, with ShowAll off, returns false.
			/// </summary>
			internal bool NeedsAttention() {
				bool dateFlag;
				// FormatCustomDate returns text and sets a flag. The date counts when the text is
				// not blank, or when the flag is set and the owner's cjun is on.
				bool hasDate = !string.IsNullOrWhiteSpace(DateFormatter.FormatCustomDate(Fact.FactDate, out dateFlag)) || (dateFlag && Owner.cjun);
				bool hasPlace = !string.IsNullOrWhiteSpace(Fact.PlaceDetails.Description)
					|| !string.IsNullOrWhiteSpace(Fact.PlaceDetails.Longitude)
					|| !string.IsNullOrWhiteSpace(Fact.PlaceDetails.Latitude);
				bool hasDetails = !string.IsNullOrWhiteSpace(Fact.Details) || Fact.NumberDetails.HasValue;
				bool hasTag = !string.IsNullOrWhiteSpace(Fact.TagType) || SpouseRelationships2.IsDivorceTagVisible(Fact);
				bool hasAgency = !string.IsNullOrWhiteSpace(Fact.ResponsibleAgency);
				bool hasReligion = !string.IsNullOrWhiteSpace(Fact.ReligiousAffiliation);
				bool hasCause = !string.IsNullOrWhiteSpace(Fact.Cause);
				bool hasNotes = Fact.Notes.Notes.Any(DelegateCache.DelegateHost.IsNoteNonBlank);
				bool hasSources = Fact.Citations.Citations.Any(HasMatchingSource);
				bool hasAddress = !Fact.Address.IsEmpty;
				bool hasPrivacy = Owner.cjun && (Fact.Privacy.IsPrivate || Fact.Privacy.IsReadOnly);
				bool hasAssociations = Owner.cjun && Fact.Associations.Any();
				bool hasMultimedia = Fact.Multimedia.Any();

				bool hasFamily;
				// ShowAll makes hasFamily true, and that alone makes the method return true.
				if (ShowAll) {
					hasFamily = true;
				} else {
					string tag = Fact.Tag;
					// The tag must equal one of two string-table entries, and a family link must
					// share the fact's FamilyId.
					hasFamily = (tag == (string)StringTable.GetString(37236) || tag == (string)StringTable.GetString(39526))
						&& ((Dictionary<string, FamilyLink>)Owner.familyIndex).Values.Any(HasMatchingRelationship);
				}

				bool hasAge = false;
				// Non-family facts use their single age. Family facts search Ages for the person
				// and the other person, and a non-default kind for either one counts.
				if (!Fact.IsFamily) {
					hasAge = Fact.AgeAtEvent.Kind != default(AgeAtEventKind);
				} else {
					AgeAtEvent personAge = Fact.Ages.FirstOrDefault(IsSamePerson);
					if (personAge != null && personAge.Kind != default(AgeAtEventKind)) {
						hasAge = true;
					}
					AgeAtEvent otherAge = Fact.Ages.FirstOrDefault(IsSameOtherPerson);
					if (otherAge != null && otherAge.Kind != default(AgeAtEventKind)) {
						hasAge = true;
					}
				}

				return hasFamily | hasDate | hasPlace | hasDetails | hasTag | hasAgency | hasReligion | hasAge | hasCause | hasNotes | hasSources | hasAddress | hasPrivacy | hasAssociations | hasMultimedia;
			}

			/// <summary>
			/// A blank source id is rejected before lookup. Otherwise the source must exist in the
			/// owner's source collection.
			/// </summary>
			internal bool HasMatchingSource(Citation c) {
				if (string.IsNullOrWhiteSpace(c.Source)) {
					return false;
				}
				return ((DataCollection)Owner.dataCollection).SourceCollection.Find(c.Source, null) != null;
			}

			internal bool HasMatchingRelationship(FamilyLink r) {
				if (r.Relationship == null) {
					return false;
				}
				return r.Relationship.Id == Fact.FamilyId;
			}

			/// <summary>
			/// If person is null, this matches ages whose PersonId is null.
			/// </summary>
			internal bool IsSamePerson(AgeAtEvent a) {
				return a.PersonId == person?.Id;
			}

			internal bool IsSameOtherPerson(AgeAtEvent a) {
				return a.PersonId == OtherPerson?.Id;
			}

			/// <summary>
			/// Same test as HasMatchingRelationship.
			/// </summary>
			internal bool IsFamilyRelationship(FamilyLink r) {
				if (r.Relationship == null) {
					return false;
				}
				return r.Relationship.Id == Fact.FamilyId;
			}

			/// <summary>
			/// Same test as IsSamePerson. MatchesOtherPerson below likewise repeats
			/// IsSameOtherPerson.
			/// </summary>
			internal bool MatchesPerson(AgeAtEvent a) {
				return a.PersonId == person?.Id;
			}

			internal bool MatchesOtherPerson(AgeAtEvent a) {
				return a.PersonId == OtherPerson?.Id;
			}
		}

		/// <summary>
		/// Decides whether an ordinance fact holds anything worth writing out.
		/// </summary>
		private sealed partial class FactStatusEvaluator {
			public Fact Fact;
			public GedcomWriter Owner;

			/// <summary>
			/// This variant counts a place only by its description, adds temple and date-status
			/// checks, and has no age, privacy, association or multimedia checks.
			/// </summary>
			internal bool HasMatchingDetails() {
				bool dateFlag;
				bool hasDate = !string.IsNullOrWhiteSpace(DateFormatter.FormatCustomDate(Fact.FactDate, out dateFlag)) || (dateFlag && Owner.cjun);
				bool hasPlace = !string.IsNullOrWhiteSpace(Fact.PlaceDetails.Description);
				bool hasTemple = !string.IsNullOrWhiteSpace(Fact.Temple);
				bool hasStatus = Fact.DateStatus != LDSDateStatus.Blank;
				bool hasTag = !string.IsNullOrWhiteSpace(Fact.TagType) || SpouseRelationships2.IsDivorceTagVisible(Fact);
				bool hasNotes = Fact.Notes.Notes.Any(DelegateCache.DelegateHost.IsNoteFilled);
				bool hasSources = Fact.Citations.Citations.Any(HasMatchingSource);

				bool hasFamily = Fact.Tag == (string)StringTable.GetString(43582)
					&& ((Dictionary<string, FamilyLink>)Owner.familyIndex).Values.Any(HasMatchingRelationship);

				return hasFamily | hasDate | hasPlace | hasTag | hasTemple | hasStatus | hasNotes | hasSources;
			}

			internal bool HasMatchingSource(Citation c) {
				if (string.IsNullOrWhiteSpace((string)SelectCitationSource(c))) {
					return false;
				}
				return ((DataCollection)Owner.dataCollection).SourceCollection.Find((string)SelectCitationSource(c), null) != null;
			}

			internal bool HasMatchingRelationship(FamilyLink r) {
				// A null link or relationship matches only when the fact's FamilyId is also null.
				return r?.Relationship?.Id == (string)SelectFactFamilyId(Fact);
			}

			internal bool IsFamilyMatch(FamilyLink r) {
				// Unlike HasMatchingRelationship, this needs a non-null link with a non-null
				// relationship.
				return (string)SelectObjectId(SelectRelationship(r)) == Fact.FamilyId;
			}

			/// <summary>
			/// These object-typed selectors cast their argument, so a value of the wrong type
			/// throws InvalidCastException.
			/// </summary>
			internal static object SelectCitationSource(object a) { return ((Citation)a).Source; }
			internal static object SelectFactFamilyId(object a) { return ((Fact)a).FamilyId; }
			internal static object SelectObjectId(object a) { return ((ObjectBase)a).Id; }
			internal static object SelectRelationship(object a) { return ((FamilyLink)a).Relationship; }
		}
	}
}
