/*
 * Date, privacy and association helpers for ReportBuilder's queries. Each small class holds the
 * state a query needs in public fields and exposes one method shaped for use as a predicate or
 * projection delegate. DateRangeFilter combines date checks with PrivacyFilter visibility to
 * decide which people and marriages qualify. The remaining classes turn Association records on
 * facts or spouse links into report rows, with a display label from GetEnumLabel. The selector
 * classes create a projector for each fact or link and return deferred sequences, so their fields
 * must be set before those sequences are enumerated.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using Telvozo.MyFamilyTree;
using System.Linq;
using DateConversion;
using FamilyTree.Persistence;
using PersonVisibility;

namespace Reports {
    internal partial class ReportBuilder : Object {

        private sealed partial class DateRangeFilter {

            /// <summary>
            /// True only when the display date passes DateHelper.IsValidDate and its FirstDate is
            /// earlier than CachedFirstDate; a null FirstDate makes the lifted &lt; comparison
            /// false.
            /// </summary>
            internal bool IsDisplayDateOrdered(CustomDate cd) => IsKnownDate(cd?.DisplayDate) && null != cd && cd.DisplayDate?.FirstDate < CachedFirstDate;

            internal bool IsDeathDateValid(Person person) => IsWithinSpan(person?.DeathDate);

            internal bool IsBirthDateValid(Person person) => IsDisplayDateOrdered(person?.BirthDate);

            /// <summary>
            /// Combines the death-date and birth-date checks, and both must hold.
            /// </summary>
            internal bool IsPersonDateValid(Person person) => IsWithinSpan(person?.DeathDate) && IsDisplayDateOrdered(person?.BirthDate);

            /// <summary>
            /// The relationship null check comes first so that &amp;&amp; short-circuiting guards
            /// every later dereference of it. Both spouses must be visible and living, the status
            /// must be Current, and the marriage fact must exist, be visible and have an ordered
            /// date.
            /// </summary>
            internal bool IsCurrentLivingMarriage(MarriageFactSelection<PersonSpouseLinkWithSpouse<SpouseLinkWithPerson<SpouseLink, Person>, Person>, Fact> a)
                => null != a.couple().link().relationship
                && PrivacyFilter.IsSpouseLinkVisible(a.couple().link().relationship)
                && SpouseRelationshipStatus.Current == a.couple().link().relationship.SpouseRelationshipStatus
                && PrivacyFilter.IsPersonVisible(a.couple().wife)
                && a.couple().wife.IsLiving
                && PrivacyFilter.IsPersonVisible(a.couple().link().husband)
                && a.couple().link().husband.IsLiving
                && null != a.marriage
                && PrivacyFilter.IsSpouseFactVisible(a.couple().link().relationship, a.marriage)
                && IsDisplayDateOrdered(a.marriage.FactDate);

            /// <summary>
            /// Unlike IsCurrentLivingMarriage, a Deceased status also qualifies, and instead of
            /// both spouses living it needs at least one spouse's death date to pass IsWithinSpan.
            /// Here the wife is read through link() and the husband from couple(), matching this
            /// overload's nested type.
            /// </summary>
            internal bool IsMarriageEndedByDeath(MarriageFactSelection<SpouseLinkWithSpouse<SpouseLinkPairing<SpouseLink, Person>, Person>, Fact> a)
                => null != a.couple().link().relationship
                && PrivacyFilter.IsSpouseLinkVisible(a.couple().link().relationship)
                && (SpouseRelationshipStatus.Current == a.couple().link().relationship.SpouseRelationshipStatus
                    || SpouseRelationshipStatus.Deceased == a.couple().link().relationship.SpouseRelationshipStatus)
                && (IsWithinSpan(a.couple().link().wife.DeathDate) || IsWithinSpan(a.couple().husband.DeathDate))
                && PrivacyFilter.IsPersonVisible(a.couple().link().wife)
                && PrivacyFilter.IsPersonVisible(a.couple().husband)
                && null != a.marriage
                && PrivacyFilter.IsSpouseFactVisible(a.couple().link().relationship, a.marriage)
                && IsDisplayDateOrdered(a.marriage.FactDate);

            /// <summary>
            /// The argument must be null or a CustomDate, because the explicit cast throws
            /// InvalidCastException for any other type.
            /// </summary>
            internal static bool IsKnownDate(object a) => DateHelper.IsValidDate((CustomDate)a);
        }

        private sealed class MediaFilter {
            public PackagedFile MediaFile;
            public Func<IMultimedia, bool> Matcher;

            /// <summary>
            /// MediaFile must be assigned before this is called. The Id lookup runs before the type
            /// test, so items that are not Person are still searched.
            /// </summary>
            internal bool IsPersonLinkedToMedia(IMultimedia m) => m.Multimedia.Contains(MediaFile.Id) && m is Person;
        }

        private sealed class FactAssociationScope {
            public Fact OwnerFact;

            /// <summary>
            /// Null-conditional access lets a null association still produce a row with null
            /// inputs; the linked Person is looked up by PersonId in
            /// FamilyTreeContext.Instance.People.
            /// </summary>
            internal FactReportRow<Fact, string, string, Person, Role?> ProjectRole(Association a) => new FactReportRow<Fact, string, string, Person, Role?>(
                OwnerFact,
                GetEnumLabel(a?.Role, a?.CustomRole, Role.Custom, Role.Blank),
                a?.PersonName,
                FamilyTreeContext.Instance.People.Find(a?.PersonId),
                a?.Role
            );
        }

        private sealed class FactParticipantSelector {
            public Person Subject;
            public ReportBuilder Builder;

            /// <summary>
            /// Builder must be set, since the filter uses its IsAssociatedWithSubject. Because
            /// Where and Select are deferred, the projector reads Subject only when the result is
            /// enumerated. A null f throws as soon as Associations is read.
            /// </summary>
            internal IEnumerable<FactEntry<Fact, Person, Role, string>> SelectFactParticipants(Fact f) {
                var projector = new FactAssociationProjector { Selector = this, OwnerFact = f };
                return projector.OwnerFact.Associations.Where(Builder.IsAssociatedWithSubject).Select(projector.ProjectAssociation);
            }
        }

        private sealed class FactAssociationProjector {
            public Fact OwnerFact;
            public FactParticipantSelector Selector;

            /// <summary>
            /// Every entry pairs the fact with the selector's Subject, not with the association's
            /// own person.
            /// </summary>
            internal FactEntry<Fact, Person, Role, string> ProjectAssociation(Association i) => new FactEntry<Fact, Person, Role, string>(
                OwnerFact,
                Selector.Subject,
                i.Role,
                GetEnumLabel(i.Role, i.CustomRole, Role.Custom, Role.Blank)
            );
        }

        private sealed class PersonClosure {
            public Person RolePerson;

            /// <summary>
            /// There is no null-conditional access here, so a null association throws
            /// NullReferenceException.
            /// </summary>
            internal PersonRoleEntry<Person, Role, string> ProjectRole(Association i) => new PersonRoleEntry<Person, Role, string>(
                RolePerson,
                i.Role,
                GetEnumLabel(i.Role, i.CustomRole, Role.Custom, Role.Blank)
            );
        }

        private sealed class SpouseAssociationScope {
            public SpouseLink Link;

            /// <summary>
            /// Mirrors FactAssociationScope.ProjectRole, with the spouse link as the owning record.
            /// </summary>
            internal SpouseEntry<SpouseLink, string, string, Person, Role?> ProjectRole(Association a) => new SpouseEntry<SpouseLink, string, string, Person, Role?>(
                Link,
                GetEnumLabel(a?.Role, a?.CustomRole, Role.Custom, Role.Blank),
                a?.PersonName,
                FamilyTreeContext.Instance.People.Find(a?.PersonId),
                a?.Role
            );
        }

        private sealed class SpouseClosure {
            public Person OwnerPerson;
            public ReportBuilder Parent;

            /// <summary>
            /// Uses the same deferred pattern as SelectFactParticipants: associations are filtered
            /// by Parent.MatchesSelectedSpouse, and OwnerPerson is read only at enumeration time.
            /// </summary>
            internal IEnumerable<SpouseRoleEntry<SpouseLink, Person, Role, string>> SelectSpouseParticipants(SpouseLink r) {
                var projector = new SpouseAssociationProjector { Selector = this, Link = r };
                return projector.Link.Associations.Where(Parent.MatchesSelectedSpouse).Select(projector.ProjectAssociation);
            }
        }

        private sealed class SpouseAssociationProjector {
            public SpouseLink Link;
            public SpouseClosure Selector;

            internal SpouseRoleEntry<SpouseLink, Person, Role, string> ProjectAssociation(Association i) => new SpouseRoleEntry<SpouseLink, Person, Role, string>(
                Link,
                Selector.OwnerPerson,
                i.Role,
                GetEnumLabel(i.Role, i.CustomRole, Role.Custom, Role.Blank)
            );
        }
    }
}
