/*
 * Ranks how closely a new Person matches an existing one for a merge, where a lower Rank means a
 * stronger match. GetMatchRank first asks the object comparer whether the two people are equal and
 * returns rank 0 if so. Otherwise it works out a set of flags: name matches, exact and same-year
 * date matches, whether the relatives' names match, and string equality of name parts. It then
 * tests ordered tiers and returns the first that holds, falling back to rank 10. The small static
 * helpers cast their object arguments and read one property each, and the comparer fields are
 * built once in the constructor.
 */
namespace MyFamilyTree.Filter
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    using Telvozo.MyFamilyTree;
    using Telvozo.States;
    using Telvozo.Watchers;
    using MyFamilyTree.Identifiers;
    using MyFamilyTree.Licensing;
    using Telvozo.Records;
    using Telvozo.Listeners;
    using Telvozo.Stubs;

    /// <summary>
    /// checker for person merges, comparing names, dates and relatives.
    /// </summary>
    internal partial class PersonMergeMatcher : IMergeMatcher<Person>
    {
        /// <summary>
        /// Called with false and with true to produce the two name flags, nameMatch and
        /// alternateNameMatch.
        /// </summary>
        private NamePartsComparer testsPrototype;
        private FirstDateMatcher _ExceptionPrototype;
        private SameYearDateMatcher m_TaskPrototype;
        /// <summary>
        /// Used both for the whole-list relative comparisons and for the single-relative Intersect
        /// checks, so both judge names by the same rule.
        /// </summary>
        private readonly IEqualityComparer<Name> _RepositoryPrototype;
        private FilterStringComparer m_ObjectPrototype;
        /// <summary>
        /// Declared as ObjectBaseComparer&lt;Person&gt; but built as an OrderSystemListener; its
        /// Equals alone decides rank 0.
        /// </summary>
        private ObjectBaseComparer<Person> procPrototype;

        /// <summary>
        /// InitSupportedStatus runs before any comparer is built, and FindSupportedStatus runs
        /// after all of them. That second call has an empty body.
        /// </summary>
        public PersonMergeMatcher()
        {
            InitSupportedStatus();
            testsPrototype = new NamePartsComparer();
            _ExceptionPrototype = new FirstDateMatcher();
            m_TaskPrototype = new SameYearDateMatcher();
            _RepositoryPrototype = new NamePartsEqualityComparer();
            m_ObjectPrototype = new FilterStringComparer();
            procPrototype = new OrderSystemListener(false);
            FindSupportedStatus(this);
        }

        internal static void FindSupportedStatus(object instance)
        {
        }

        #region Public Methods

        /// <summary>
        /// Verify how well the new item matches the existing item
        /// </summary>
        /// <param name="key">new item to merge</param>
        /// <param name="pred">existing item</param>
        /// <returns>MergeMatch object</returns>
        public MergeMatch GetMatchRank(Person key, Person pred)
        {
            // On equality the method returns at once, and none of the name, date or relative
            // comparisons below are evaluated.
            if (procPrototype.Equals(key, pred))
            {
                return new MergeMatch
                {
                    Rank = 0,
                    NewItem = key,
                    ExistingItem = pred
                };
            }

            bool nameMatch = testsPrototype.Compare((Name)CancelSupportedStatus(key), (Name)CancelSupportedStatus(pred), false);
            bool alternateNameMatch = testsPrototype.Compare((Name)CancelSupportedStatus(key), (Name)CancelSupportedStatus(pred), true);
            // Birth and death each need HaveSameFirstDate on the Fact's FactDate. datesMatch holds
            // only when both agree, so a matching birth with a differing death gives false.
            bool birthMatch = RestartSupportedStatus(_ExceptionPrototype, EnableSupportedStatus(CloneSupportedStatus(key)), EnableSupportedStatus(CloneSupportedStatus(pred)));
            bool deathMatch = RestartSupportedStatus(_ExceptionPrototype, EnableSupportedStatus(AwakeSupportedStatus(key)), EnableSupportedStatus(AwakeSupportedStatus(pred)));
            bool datesMatch = birthMatch & deathMatch;

            // Only the new person's RelationshipLinks count is checked, not the existing person's.
            // All four birth and death DisplayDate values must have a FirstDate. For example, a
            // key with no links, where both people carry birth and death first dates, gives true
            // even when those dates differ.
            bool unrelatedWithDates = MoveSupportedStatus(key.RelationshipLinks) == 0
                && ((CustomDate)ListSupportedStatus(EnableSupportedStatus(CloneSupportedStatus(key)))).FirstDate.HasValue
                && ((CustomDate)ListSupportedStatus(EnableSupportedStatus(CloneSupportedStatus(pred)))).FirstDate.HasValue
                && ((CustomDate)ListSupportedStatus(EnableSupportedStatus(AwakeSupportedStatus(key)))).FirstDate.HasValue
                && ((CustomDate)ListSupportedStatus(EnableSupportedStatus(AwakeSupportedStatus(pred)))).FirstDate.HasValue;

            // The relative name lists are materialized once because each is read twice: by the
            // whole-list comparisons and again by the Intersect checks near the end.
            List<Name> keySpouses = InitIssuer(key).ToList();
            List<Name> keyParents = RunIssuer(key).ToList();
            List<Name> keyChildren = AwakeIssuer(key).ToList();
            List<Name> keySiblings = ReflectIssuer(key).ToList();
            List<Name> existingSpouses = InitIssuer(pred).ToList();
            List<Name> existingParents = RunIssuer(pred).ToList();
            List<Name> existingChildren = AwakeIssuer(pred).ToList();
            List<Name> existingSiblings = ReflectIssuer(pred).ToList();

            // Each relative group is compared as a whole through MultisetEquals under
            // _RepositoryPrototype.
            bool spousesMatch = EnumerableExtensions.MultisetEquals<Name>(keySpouses, existingSpouses, _RepositoryPrototype);
            bool parentsMatch = EnumerableExtensions.MultisetEquals<Name>(keyParents, existingParents, _RepositoryPrototype);
            bool childrenMatch = EnumerableExtensions.MultisetEquals<Name>(keyChildren, existingChildren, _RepositoryPrototype);
            bool siblingsMatch = EnumerableExtensions.MultisetEquals<Name>(keySiblings, existingSiblings, _RepositoryPrototype);

            // Exact string checks on the full name, first name and surname, all through the
            // FilterStringComparer.
            bool fullNamesEqual = PopSupportedStatus(m_ObjectPrototype, DestroySupportedStatus(CancelSupportedStatus(key)), DestroySupportedStatus(CancelSupportedStatus(pred)));
            bool firstNamesEqual = PopSupportedStatus(m_ObjectPrototype, ExcludeSupportedStatus(CancelSupportedStatus(key)), ExcludeSupportedStatus(CancelSupportedStatus(pred)));
            bool surnamesEqual = PopSupportedStatus(m_ObjectPrototype, CustomizeSupportedStatus(CancelSupportedStatus(key)), CustomizeSupportedStatus(CancelSupportedStatus(pred)));
            // A looser test than birthMatch and deathMatch: only whether the dates fall in the
            // same year, as judged by SameYearDateMatcher.
            bool birthDatesClose = ViewSupportedStatus(m_TaskPrototype, EnableSupportedStatus(CloneSupportedStatus(key)), EnableSupportedStatus(CloneSupportedStatus(pred)));
            bool deathDatesClose = ViewSupportedStatus(m_TaskPrototype, EnableSupportedStatus(AwakeSupportedStatus(key)), EnableSupportedStatus(AwakeSupportedStatus(pred)));

            // Tiers are tested in order and the first true one wins. For example, a name match
            // plus matching spouse lists returns 1 here. A name match with only the birth years
            // agreeing falls through to rank 4.
            if (nameMatch && (unrelatedWithDates | datesMatch | parentsMatch | siblingsMatch | spousesMatch | childrenMatch))
            {
                return new MergeMatch
                {
                    Rank = 1,
                    NewItem = key,
                    ExistingItem = pred
                };
            }
            // Rank 1 is also reached without a name match, provided the exact dates agree and
            // there is some other support: full name and surname, unrelatedWithDates, or a
            // relative group.
            if (datesMatch && ((fullNamesEqual & surnamesEqual) | unrelatedWithDates | parentsMatch | siblingsMatch | spousesMatch | childrenMatch))
            {
                return new MergeMatch
                {
                    Rank = 1,
                    NewItem = key,
                    ExistingItem = pred
                };
            }
            // Reached only when the rank-1 tests failed, such as matching dates with equal first
            // names and surnames but unequal full-name strings.
            if (datesMatch & firstNamesEqual & surnamesEqual)
            {
                return new MergeMatch
                {
                    Rank = 2,
                    NewItem = key,
                    ExistingItem = pred
                };
            }
            // Same-year birth and death together with a name match.
            if (nameMatch & deathDatesClose & birthDatesClose)
            {
                return new MergeMatch
                {
                    Rank = 3,
                    NewItem = key,
                    ExistingItem = pred
                };
            }
            // A name match with only one of the same-year date checks is enough here.
            if (nameMatch && (deathDatesClose | birthDatesClose))
            {
                return new MergeMatch
                {
                    Rank = 4,
                    NewItem = key,
                    ExistingItem = pred
                };
            }
            // The tiers from 5 to 7 repeat the name-based tests from ranks 1, 3 and 4, but use
            // alternateNameMatch.
            if (alternateNameMatch && (unrelatedWithDates | datesMatch | parentsMatch | siblingsMatch | spousesMatch | childrenMatch))
            {
                return new MergeMatch
                {
                    Rank = 5,
                    NewItem = key,
                    ExistingItem = pred
                };
            }
            if (alternateNameMatch & deathDatesClose & birthDatesClose)
            {
                return new MergeMatch
                {
                    Rank = 6,
                    NewItem = key,
                    ExistingItem = pred
                };
            }
            if (alternateNameMatch && (deathDatesClose | birthDatesClose))
            {
                return new MergeMatch
                {
                    Rank = 7,
                    NewItem = key,
                    ExistingItem = pred
                };
            }

            // This is a last chance before the fallback. Any single relative whose name matches
            // under the same comparer gives rank 5, the same rank as the alternate-name test
            // above.
            bool sharedSpouse = keySpouses.Intersect(existingSpouses, _RepositoryPrototype).Any();
            // Unlike the whole-group comparisons, one common name in any group is enough here.
            // Take spouses [A, B] against [A]: MultisetEquals fails, but the Intersect is
            // non-empty.
            bool sharedParent = keyParents.Intersect(existingParents, _RepositoryPrototype).Any();
            bool sharedChild = keyChildren.Intersect(existingChildren, _RepositoryPrototype).Any();
            bool sharedSibling = keySiblings.Intersect(existingSiblings, _RepositoryPrototype).Any();
            if (alternateNameMatch && (sharedSpouse | sharedParent | sharedChild | sharedSibling))
            {
                return new MergeMatch
                {
                    Rank = 5,
                    NewItem = key,
                    ExistingItem = pred
                };
            }

            // The fallback when no tier matched.
            return new MergeMatch
            {
                Rank = 10,
                NewItem = key,
                ExistingItem = pred
            };
        }

        #endregion

        /// <summary>
        /// Returns null when the Spouses list is null. Otherwise it returns a lazy projection of
        /// each spouse's PrimaryName, which GetMatchRank then materializes with ToList.
        /// </summary>
        private static IEnumerable<Name> InitIssuer(object spec)
        {
            List<Person> relationships = ((Person)spec).Spouses;
            if (relationships == null)
            {
                return null;
            }
            return relationships.Select(relation => relation.PrimaryName);
        }

        /// <summary>
        /// Same shape as InitIssuer, but over Children.
        /// </summary>
        private static IEnumerable<Name> AwakeIssuer(object spec)
        {
            List<Person> relationships = ((Person)spec).Children;
            if (relationships == null)
            {
                return null;
            }
            return relationships.Select(relation => relation.PrimaryName);
        }

        /// <summary>
        /// Same shape as InitIssuer, but over Parents.
        /// </summary>
        private static IEnumerable<Name> RunIssuer(object item)
        {
            List<Person> relationships = ((Person)item).Parents;
            if (relationships == null)
            {
                return null;
            }
            return relationships.Select(relation => relation.PrimaryName);
        }

        /// <summary>
        /// Siblings are derived through the parents rather than read from a property.
        /// </summary>
        private static IEnumerable<Name> ReflectIssuer(object def)
        {
            Person person = (Person)def;
            List<Person> relationships = person.Parents;
            IEnumerable<Person> parents = relationships == null
                ? null
                : relationships;

            // The person is excluded by reference, not by name. A child reachable through two
            // parents appears once per parent. For example, two shared parents with one other
            // child yield that child's name twice.
            return from parent in parents
                   from child in parent.Children
                   where !ReferenceEquals(child, person)
                   select child.PrimaryName;
        }

        /// <summary>
        /// The helpers below each cast an object argument to a known type and return a single
        /// property or comparer result. A wrong argument type raises InvalidCastException at the
        /// cast.
        /// </summary>
        internal static object CancelSupportedStatus(object a)
        {
            return ((Person)a).PrimaryName;
        }

        internal static object CloneSupportedStatus(object a)
        {
            return ((Person)a).Birth;
        }

        internal static object EnableSupportedStatus(object a)
        {
            return ((Fact)a).FactDate;
        }

        /// <summary>
        /// Casts a to FirstDateMatcher and b and c to CustomDate before asking whether they have
        /// the same first date.
        /// </summary>
        internal static bool RestartSupportedStatus(object a, object b, object c)
        {
            return ((FirstDateMatcher)a).HaveSameFirstDate((CustomDate)b, (CustomDate)c);
        }

        internal static object AwakeSupportedStatus(object a)
        {
            return ((Person)a).Death;
        }

        /// <summary>
        /// Casts to Collection&lt;RelationshipLink&gt;, so the RelationshipLinks value passed in
        /// must be of that type or derive from it.
        /// </summary>
        internal static int MoveSupportedStatus(object a)
        {
            return ((Collection<RelationshipLink>)a).Count;
        }

        internal static object ListSupportedStatus(object a)
        {
            return ((CustomDate)a).DisplayDate;
        }

        internal static object DestroySupportedStatus(object a)
        {
            return ((Name)a).Names;
        }

        /// <summary>
        /// Compares the strings with the FilterStringComparer's Equals. It is used for the full
        /// names, first names and surnames.
        /// </summary>
        internal static bool PopSupportedStatus(object a, object b, object c)
        {
            return ((FilterStringComparer)a).Equals((string)b, (string)c);
        }

        internal static object ExcludeSupportedStatus(object a)
        {
            return ((Name)a).FirstName;
        }

        internal static object CustomizeSupportedStatus(object a)
        {
            return ((Name)a).Surname;
        }

        /// <summary>
        /// Casts a to SameYearDateMatcher and returns its IsSameYear result for the two dates.
        /// </summary>
        internal static bool ViewSupportedStatus(object a, object b, object c)
        {
            return ((SameYearDateMatcher)a).IsSameYear((CustomDate)b, (CustomDate)c);
        }

        /// <summary>
        /// Called first in the constructor, before any comparer is built.
        /// </summary>
        internal static void InitSupportedStatus()
        {
            ContextPublisherStub.VerifyFailureUtils();
        }
    }
}
