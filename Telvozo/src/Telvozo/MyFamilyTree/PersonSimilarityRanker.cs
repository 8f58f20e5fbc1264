/*
 * Scores how closely two Person records resemble each other for merging and returns a MergeMatch
 * whose Rank comes from the first rule in a fixed cascade that holds. GetMatchRank gathers
 * evidence about names, full dates, years and the names of relatives. It uses comparers that the
 * constructor builds once and keeps in fields. It then tests conditions in order, from rank 0 (the
 * person comparer calls the two equal) to rank 10 (no rule fits). The private helpers turn a
 * person's spouses, parents, children and siblings into sequences of names for the relationship
 * checks.
 */
using System.Collections.Generic;
using System.Linq;
using Comparers.Person;

namespace Telvozo.MyFamilyTree
{
    internal class PersonSimilarityRanker : ISimilarity<Person>
    {
        private NameSimilarityComparer nameComparer;
        private DateSimilarityComparer dateComparer;
        private YearSimilarityComparer yearComparer;
        /// <summary>
        /// Used both for the equivalence checks and for the intersections of relatives' names.
        /// </summary>
        private readonly RelationshipNameSimilarityComparer relationshipNameComparer;
        private FilterStringComparer stringComparer;
        private ObjectBaseComparer<Person> personComparer;

        /// <summary>
        /// Always puts a as NewItem and b as ExistingItem. Rank comes from the first branch whose
        /// test holds, so the order of the branches decides the result for pairs that meet several
        /// tests.
        /// </summary>
        public MergeMatch GetMatchRank(Person a, Person b)
        {
            // When the person comparer reports equality, the method returns rank 0 at once and
            // skips all the other comparisons.
            if (personComparer.Equals(a, b))
            {
                return new MergeMatch()
                {
                    Rank = 0,
                    NewItem = a,
                    ExistingItem = b
                };
            }

            // The same name comparer is called with its flag off and then on. Rules down to rank 4
            // use the first result, and the later rules use the second.
            bool namesSimilar = nameComparer.Compare(a.PrimaryName, b.PrimaryName, false);
            bool namesSimilarStrict = nameComparer.Compare(a.PrimaryName, b.PrimaryName, true);
            bool birthSimilar = dateComparer.Compare(a.Birth.FactDate, b.Birth.FactDate);
            bool deathSimilar = dateComparer.Compare(a.Death.FactDate, b.Death.FactDate);
            // datesSimilar is true only when both birth and death compare as similar.
            bool datesSimilar = birthSimilar & deathSimilar;

            // True only when a has no relationship links and both people have a first date for
            // both birth and death. It then counts as strong evidence, just like a matching list
            // of relatives.
            bool unrelatedWithAllDates = a.RelationshipLinks.Count == 0
                && a.Birth.FactDate.DisplayDate.FirstDate.HasValue
                && b.Birth.FactDate.DisplayDate.FirstDate.HasValue
                && a.Death.FactDate.DisplayDate.FirstDate.HasValue
                && b.Death.FactDate.DisplayDate.FirstDate.HasValue;

            // The lists are built once because they are read twice: by the equivalence checks and
            // later by the intersections.
            List<Name> spousesA = GetSpouseNames(a).ToList();
            List<Name> parentsA = GetParentNames(a).ToList();
            List<Name> childrenA = GetChildNames(a).ToList();
            List<Name> siblingsA = GetSiblingNames(a).ToList();
            List<Name> spousesB = GetSpouseNames(b).ToList();
            List<Name> parentsB = GetParentNames(b).ToList();
            List<Name> childrenB = GetChildNames(b).ToList();
            List<Name> siblingsB = GetSiblingNames(b).ToList();

            // Each match also needs a non-empty list on a's side, so two people who both have no
            // spouses (or parents, children or siblings) get no strong match from that relation.
            bool spousesMatch = spousesA.Count > 0 && LinqExtensions.IsEquivalentTo<Name>(spousesA, spousesB, relationshipNameComparer);
            bool parentsMatch = parentsA.Count > 0 && LinqExtensions.IsEquivalentTo<Name>(parentsA, parentsB, relationshipNameComparer);
            bool childrenMatch = childrenA.Count > 0 && LinqExtensions.IsEquivalentTo<Name>(childrenA, childrenB, relationshipNameComparer);
            bool siblingsMatch = siblingsA.Count > 0 && LinqExtensions.IsEquivalentTo<Name>(siblingsA, siblingsB, relationshipNameComparer);

            bool allNamesEqual = stringComparer.Equals(a.PrimaryName.Names, b.PrimaryName.Names);
            bool firstNameEqual = stringComparer.Equals(a.PrimaryName.FirstName, b.PrimaryName.FirstName);
            bool surnameEqual = stringComparer.Equals(a.PrimaryName.Surname, b.PrimaryName.Surname);
            bool birthYearSimilar = yearComparer.AreSimilar(a.Birth.FactDate, b.Birth.FactDate);
            bool deathYearSimilar = yearComparer.AreSimilar(a.Death.FactDate, b.Death.FactDate);

            // Any single one of these signals makes the match strong.
            bool strongMatch = unrelatedWithAllDates || parentsMatch || siblingsMatch || spousesMatch || childrenMatch;

            if (namesSimilar && (strongMatch || datesSimilar))
            {
                return new MergeMatch()
                {
                    Rank = 1,
                    NewItem = a,
                    ExistingItem = b
                };
            }

            // Because && binds tighter than ||, this reads as datesSimilar && ((allNamesEqual &&
            // surnameEqual) || strongMatch).
            if (datesSimilar && (allNamesEqual && surnameEqual || strongMatch))
            {
                return new MergeMatch()
                {
                    Rank = 1,
                    NewItem = a,
                    ExistingItem = b
                };
            }

            if (datesSimilar && firstNameEqual && surnameEqual)
            {
                return new MergeMatch()
                {
                    Rank = 2,
                    NewItem = a,
                    ExistingItem = b
                };
            }

            // Example: names are similar, full dates are not, but birth and death years are both
            // similar, which gives rank 3. With only the birth year similar, the next branch gives
            // rank 4.
            if (namesSimilar && deathYearSimilar && birthYearSimilar)
            {
                return new MergeMatch()
                {
                    Rank = 3,
                    NewItem = a,
                    ExistingItem = b
                };
            }

            if (namesSimilar && (deathYearSimilar || birthYearSimilar))
            {
                return new MergeMatch()
                {
                    Rank = 4,
                    NewItem = a,
                    ExistingItem = b
                };
            }

            // Strict-name rules 5 to 7 only decide pairs that the loose-name rules above have not
            // already ranked.
            if (namesSimilarStrict && (strongMatch || datesSimilar))
            {
                return new MergeMatch()
                {
                    Rank = 5,
                    NewItem = a,
                    ExistingItem = b
                };
            }

            if (namesSimilarStrict && deathYearSimilar && birthYearSimilar)
            {
                return new MergeMatch()
                {
                    Rank = 6,
                    NewItem = a,
                    ExistingItem = b
                };
            }

            if (namesSimilarStrict && (deathYearSimilar || birthYearSimilar))
            {
                return new MergeMatch()
                {
                    Rank = 7,
                    NewItem = a,
                    ExistingItem = b
                };
            }

            // The intersections are computed only after every earlier rule has failed. One shared
            // relative name, as judged by the relationship comparer, is enough here, so full list
            // equivalence is not needed.
            bool sharedSpouse = spousesA.Intersect(spousesB, relationshipNameComparer).Any();
            bool sharedParent = parentsA.Intersect(parentsB, relationshipNameComparer).Any();
            bool sharedChild = childrenA.Intersect(childrenB, relationshipNameComparer).Any();
            bool sharedSibling = siblingsA.Intersect(siblingsB, relationshipNameComparer).Any();

            // Gives rank 5, the same rank as the strict-name strong-or-dates rule, even though it
            // is tested after ranks 6 and 7.
            if (namesSimilarStrict && (sharedSpouse || sharedParent || sharedChild || sharedSibling))
            {
                return new MergeMatch()
                {
                    Rank = 5,
                    NewItem = a,
                    ExistingItem = b
                };
            }

            // Rank 10 is returned when no rule matched.
            return new MergeMatch()
            {
                Rank = 10,
                NewItem = a,
                ExistingItem = b
            };
        }

        ///<summary>Returns the names of all spouses for whom a <see cref="Person"/> has been specified.</summary>
        private static IEnumerable<Name> GetSpouseNames(object a) => ((Person)a).Spouses.Select(rel => rel.PrimaryName);
        ///<summary>Returns the names of all children for whom a <see cref="Person"/> has been specified.</summary>
        private static IEnumerable<Name> GetChildNames(object a) => ((Person)a).Children.Select(rel => rel.PrimaryName);
        ///<summary>Returns the names of all parents for whom a <see cref="Person"/> has been specified.</summary>
        private static IEnumerable<Name> GetParentNames(object a) => ((Person)a).Parents.Select(rel => rel.PrimaryName);

        ///<summary>Returns the names of the other children of the parents for whom a <see cref="Person"/> has been specified.</summary>
        private static IEnumerable<Name> GetSiblingNames(object a)
        {
            // Collects every child of every parent except the person itself, compared by
            // reference. A child who is listed under two parents appears once for each parent.
            Person person = (Person)a;
            IEnumerable<Person> parents = person.Parents;
            return parents.SelectMany(p => p.Children, (p, c) => new { p, c }).Where(pair => pair.c != person).Select(pair => pair.c.PrimaryName);
        }

        /// <summary>Initializes the similarity ranker with its name, date, year, relationship, string and person comparers.</summary>
        public PersonSimilarityRanker()
        {
            // Every comparer field is set only here, so GetMatchRank depends on this constructor
            // having run.
            nameComparer = new NameSimilarityComparer();
            dateComparer = new DateSimilarityComparer();
            yearComparer = new YearSimilarityComparer();
            relationshipNameComparer = new RelationshipNameSimilarityComparer();
            stringComparer = new FilterStringComparer();
            personComparer = new PersonComparer(false);
        }
    }
}
