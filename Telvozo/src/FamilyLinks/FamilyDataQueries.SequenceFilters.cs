/*
 * Wraps associations, citations and facts in DeferredSequence objects, each holding one item plus
 * read-only, private and hidden flags taken from the record that owns it. Association and citation
 * filters take these flags from a parent. From a wrapped fact they copy its flags, including
 * hidden via ReadHidden. From a person, spouse link or packaged file they compute them through
 * privacy checks and always write hidden as false. The fact filters read a source person or spouse
 * link from a public field, which must be set before FilterFact is called, and return the
 * DeferredSequence<Fact> type that the fact-based filters read from.
 */
using Telvozo.MyFamilyTree;
namespace FamilyLinks
{
	internal partial class FamilyDataQueries
	{
		private sealed partial class DelegateCache
		{
			/// <summary>
			/// Takes and returns object so it fits an object-to-object delegate; a
			/// non-SourceDataEvent argument throws InvalidCastException, and null throws
			/// NullReferenceException when DatePeriod is read.
			/// </summary>
			internal static object GetDatePeriod(object sourceEvent)
			{
				return ((SourceDataEvent)sourceEvent).DatePeriod;
			}
		}

		private sealed class AssociationFilters
		{
			/// <summary>
			/// When true, every method in this class returns a wrapper with only Item set and none
			/// of the three flags written.
			/// </summary>
			public bool SkipFiltering;

			/// <summary>
			/// The association inherits all three flags of its fact, so an association under a
			/// hidden or private fact is hidden or private too.
			/// </summary>
			internal DeferredSequence<Association> FilterAssociationByFact(DeferredSequence<Fact> fact, Association association)
			{
				if (!SkipFiltering)
				{
					DeferredSequence<Association> result = new DeferredSequence<Association> { Item = association, IsReadOnly = fact.IsReadOnly, IsPrivate = fact.IsPrivate };
					result.WriteHidden(fact.ReadHidden());
					return result;
				}
				return new DeferredSequence<Association> { Item = association };
			}

			/// <summary>
			/// Read-only follows the person's privacy setting and private means the person is not
			/// visible; a person as parent never makes the association hidden.
			/// </summary>
			internal DeferredSequence<Association> FilterAssociationByPerson(Person person, Association association)
			{
				if (!SkipFiltering)
				{
					DeferredSequence<Association> result = new DeferredSequence<Association> { Item = association, IsReadOnly = person.Privacy.IsReadOnly, IsPrivate = !PersonVisibility.PrivacyFilter.IsPersonVisible(person) };
					result.WriteHidden(false);
					return result;
				}
				return new DeferredSequence<Association> { Item = association };
			}

			internal DeferredSequence<Association> FilterAssociationBySpouse(SpouseLink spouseLink, Association association)
			{
				if (!SkipFiltering)
				{
					DeferredSequence<Association> result = new DeferredSequence<Association> { Item = association };
					// Read-only if any one of the three privacy records is read-only; for example,
					// editable person, read-only spouse and editable link gives true.
					result.IsReadOnly = spouseLink.Person.Privacy.IsReadOnly || spouseLink.Spouse.Privacy.IsReadOnly || spouseLink.Privacy.IsReadOnly;
					result.IsPrivate = !PersonVisibility.PrivacyFilter.IsSpouseLinkVisible(spouseLink);
					result.WriteHidden(false);
					return result;
				}
				return new DeferredSequence<Association> { Item = association };
			}
		}

		private sealed class CitationFilters
		{
			public bool SkipFiltering;

			/// <summary>
			/// Only the person in the pair decides the flags; the name part of the pair is not
			/// consulted.
			/// </summary>
			internal DeferredSequence<Citation> FilterCitationByPersonName(PersonNamePair<Person, Name> pair, Citation citation)
			{
				if (!SkipFiltering)
				{
					DeferredSequence<Citation> result = new DeferredSequence<Citation> { Item = citation, IsReadOnly = pair.p.Privacy.IsReadOnly, IsPrivate = !PersonVisibility.PrivacyFilter.IsPersonVisible(pair.p) };
					result.WriteHidden(false);
					return result;
				}
				return new DeferredSequence<Citation> { Item = citation };
			}

			internal DeferredSequence<Citation> FilterCitationByFact(DeferredSequence<Fact> fact, Citation citation)
			{
				if (!SkipFiltering)
				{
					DeferredSequence<Citation> result = new DeferredSequence<Citation> { Item = citation, IsReadOnly = fact.IsReadOnly, IsPrivate = fact.IsPrivate };
					result.WriteHidden(fact.ReadHidden());
					return result;
				}
				return new DeferredSequence<Citation> { Item = citation };
			}

			/// <summary>
			/// Only the wrapped fact in the pair sets the flags; the association in the pair has no
			/// effect on them.
			/// </summary>
			internal DeferredSequence<Citation> FilterCitationByFactAssociation(FactAssociationPair2<DeferredSequence<Fact>, Association> pair, Citation citation)
			{
				if (!SkipFiltering)
				{
					DeferredSequence<Citation> result = new DeferredSequence<Citation> { Item = citation, IsReadOnly = pair.f.IsReadOnly, IsPrivate = pair.f.IsPrivate };
					result.WriteHidden(pair.f.ReadHidden());
					return result;
				}
				return new DeferredSequence<Citation> { Item = citation };
			}

			internal DeferredSequence<Citation> FilterCitationByPersonAssociation(PersonAssociationPair<Person, Association> pair, Citation citation)
			{
				if (!SkipFiltering)
				{
					DeferredSequence<Citation> result = new DeferredSequence<Citation> { Item = citation, IsReadOnly = pair.p.Privacy.IsReadOnly, IsPrivate = !PersonVisibility.PrivacyFilter.IsPersonVisible(pair.p) };
					result.WriteHidden(false);
					return result;
				}
				return new DeferredSequence<Citation> { Item = citation };
			}

			/// <summary>
			/// The pair's spouse link is treated exactly as in FilterCitationBySpouse: read-only if
			/// any of person, spouse or link is read-only.
			/// </summary>
			internal DeferredSequence<Citation> FilterCitationBySpouseAssociation(SpouseAssociationPair<SpouseLink, Association> pair, Citation citation)
			{
				if (!SkipFiltering)
				{
					DeferredSequence<Citation> result = new DeferredSequence<Citation> { Item = citation };
					result.IsReadOnly = pair.r.Person.Privacy.IsReadOnly || pair.r.Spouse.Privacy.IsReadOnly || pair.r.Privacy.IsReadOnly;
					result.IsPrivate = !PersonVisibility.PrivacyFilter.IsSpouseLinkVisible(pair.r);
					result.WriteHidden(false);
					return result;
				}
				return new DeferredSequence<Citation> { Item = citation };
			}

			internal DeferredSequence<Citation> FilterCitationByPerson(Person person, Citation citation)
			{
				if (!SkipFiltering)
				{
					DeferredSequence<Citation> result = new DeferredSequence<Citation> { Item = citation, IsReadOnly = person.Privacy.IsReadOnly, IsPrivate = !PersonVisibility.PrivacyFilter.IsPersonVisible(person) };
					result.WriteHidden(false);
					return result;
				}
				return new DeferredSequence<Citation> { Item = citation };
			}

			internal DeferredSequence<Citation> FilterCitationBySpouse(SpouseLink spouseLink, Citation citation)
			{
				if (!SkipFiltering)
				{
					DeferredSequence<Citation> result = new DeferredSequence<Citation> { Item = citation };
					result.IsReadOnly = spouseLink.Person.Privacy.IsReadOnly || spouseLink.Spouse.Privacy.IsReadOnly || spouseLink.Privacy.IsReadOnly;
					result.IsPrivate = !PersonVisibility.PrivacyFilter.IsSpouseLinkVisible(spouseLink);
					result.WriteHidden(false);
					return result;
				}
				return new DeferredSequence<Citation> { Item = citation };
			}

			/// <summary>
			/// Read-only comes from the file's own privacy record rather than from any person.
			/// </summary>
			internal DeferredSequence<Citation> FilterCitationByFile(PackagedFile file, Citation citation)
			{
				if (!SkipFiltering)
				{
					// False is passed as the second argument of IsPackagedFileVisible, and its
					// inverse is used as the private flag, not as hidden.
					DeferredSequence<Citation> result = new DeferredSequence<Citation> { Item = citation, IsReadOnly = file.Privacy.IsReadOnly, IsPrivate = !PersonVisibility.PrivacyFilter.IsPackagedFileVisible(file, false) };
					result.WriteHidden(false);
					return result;
				}
				return new DeferredSequence<Citation> { Item = citation };
			}
		}

		private sealed class SpouseFactFilter
		{
			/// <summary>
			/// Must be assigned before FilterFact runs, since FilterFact dereferences it with no
			/// null check; this class has no SkipFiltering switch, so flags are always computed.
			/// </summary>
			public SpouseLink SourceLink;

			internal DeferredSequence<Fact> FilterFact(Fact fact)
			{
				DeferredSequence<Fact> result = new DeferredSequence<Fact> { Item = fact, IsReadOnly = PrivacyControl.PrivacyRules.IsSpouseFactReadOnly(SourceLink, fact), IsPrivate = !PersonVisibility.PrivacyFilter.IsSpouseFactVisible(SourceLink, fact) };
				// Hidden is written from the spouse-record access check for this link and fact.
				result.WriteHidden(AccessControl.RecordPermissions.CanAccessSpouseRecord(SourceLink, fact));
				return result;
			}
		}

		private sealed class PersonFactFilter
		{
			/// <summary>
			/// Must be assigned before FilterFact runs; every flag is computed against this person.
			/// </summary>
			public Person SourcePerson;

			internal DeferredSequence<Fact> FilterFact(Fact fact)
			{
				// Private when the person has no visible event for this fact; read-only comes from
				// the privacy rules for this person and fact.
				DeferredSequence<Fact> result = new DeferredSequence<Fact> { Item = fact, IsReadOnly = PrivacyControl.PrivacyRules.IsFactReadOnly(SourcePerson, fact), IsPrivate = !PersonVisibility.PrivacyFilter.HasVisibleEvent(SourcePerson, fact) };
				// Hidden is written from the living-status check for this person and fact.
				result.WriteHidden(AccessControl.RecordPermissions.IsLivingStatusMismatch(SourcePerson, fact));
				return result;
			}
		}
	}
}
