/*
 * Scores how closely a new person resembles an existing one and wraps the result in a MergeMatch.
 * It first asks the shared default person comparer from ComparerRegistry whether the two people
 * are equal. Otherwise it adds weighted points for birth dates, for death dates when neither
 * person is living, and for primary-name agreement. It then turns the total into a rank from 0 to
 * 10, where lower means closer.
 */
using Telvozo.MyFamilyTree;
using Comparers2;
using FamilyTree.DateMatching;
using FamilyTree.NameMatching;
using Matching2;
using Similarity;

namespace Matching;

/// <summary>Used to compare two people to see how likely they are to be the same person.</summary>
internal class PersonMatcher : GenericComparerBase<Person>
{
	/// <summary>Used to determine if two people are similar enough to be considered parts of the same person.</summary>
	/// <param name="newPerson">The new person to compare.</param>
	/// <param name="existingPerson">The existing person to compare.</param>
	/// <returns>The match to see if they are similar enough to be added as duplicates or not.</returns>
	public MergeMatch IsSimilar(Person newPerson, Person existingPerson)
	{
		// Equal people return early with rank 0, the best possible score, yet still in the
		// Possible category.
		if (ComparerRegistry.GetPersonComparer().Equals(newPerson, existingPerson))
		{
			MergeMatch sameMatch = new();
			sameMatch.Rank = 0;
			sameMatch.NewItem = newPerson;
			sameMatch.ExistingItem = existingPerson;
			sameMatch.Category = MatchCategory.Possible;
			return sameMatch;
		}

		bool isDuplicateOfAllNameParts = NameMatcher.MatchesAllParts(newPerson.PrimaryName, existingPerson.PrimaryName);
		bool isDuplicateOfFilteredName = NameMatcher.MatchFilteredNames(newPerson.PrimaryName, existingPerson.PrimaryName);
		bool isDuplicateOfFirstNames = NameMatcher.MatchFirstNames(newPerson.PrimaryName, existingPerson.PrimaryName);
		bool isDuplicateOfSurname = NameMatcher.MatchSurnames(newPerson.PrimaryName, existingPerson.PrimaryName);
		bool isDuplicateOfFilteredFirstName = NameMatcher.MatchFilteredFirstName(newPerson.PrimaryName, existingPerson.PrimaryName);
		bool isDuplicateOfFilteredSurname = NameMatcher.MatchFilteredSurname(newPerson.PrimaryName, existingPerson.PrimaryName);
		bool isDuplicateOfFormattedName = NameMatcher.MatchFormattedNames(newPerson.PrimaryName, existingPerson.PrimaryName);

		// Tolerances 0 and 32 go to DateMatcher, and 0 and 1 go to DateSimilarityChecker; each
		// tier chain below uses only the first of these that holds.
		bool isDuplicateOfBirthDate = DateMatcher.IsSimilar(newPerson.Birth, existingPerson.Birth, 0);
		bool isDuplicateOfDeathDate = DateMatcher.IsSimilar(newPerson.Death, existingPerson.Death, 0);

		bool isDuplicateOfBirthEstimate = DateMatcher.IsSimilar(newPerson.Birth, existingPerson.Birth, 32);
		bool isDuplicateOfDeathEstimate = DateMatcher.IsSimilar(newPerson.Death, existingPerson.Death, 32);

		bool isDuplicateOfBirthRange = DateSimilarityChecker.IsSimilar(newPerson.Birth, existingPerson.Birth, 0);
		bool isDuplicateOfDeathRange = DateSimilarityChecker.IsSimilar(newPerson.Death, existingPerson.Death, 0);

		bool isDuplicateOfLifespanRange = DateSimilarityChecker.IsSimilar(newPerson.Birth, existingPerson.Birth, 1);
		bool isDuplicateOfDeathEstimateRange = DateSimilarityChecker.IsSimilar(newPerson.Death, existingPerson.Death, 1);

		// Death dates count only when neither person is living; this also raises the maximum rank
		// from 3 to 4.
		bool isNotLivingOrAlive = !newPerson.IsLiving && !existingPerson.IsLiving;

		double rank = 0.0;

		// Only the first true tier adds points, so birth contributes at most 1.0.
		if (isDuplicateOfBirthDate)
		{
			rank++;
		}
		else if (isDuplicateOfBirthEstimate)
		{
			rank += 0.6;
		}
		else if (isDuplicateOfBirthRange)
		{
			rank += 0.4;
		}
		else if (isDuplicateOfLifespanRange)
		{
			rank += 0.2;
		}

		if (isNotLivingOrAlive)
		{
			if (isDuplicateOfDeathDate)
			{
				rank++;
			}
			else if (isDuplicateOfDeathEstimate)
			{
				rank += 0.6;
			}
			else if (isDuplicateOfDeathRange)
			{
				rank += 0.4;
			}
			else if (isDuplicateOfDeathEstimateRange)
			{
				rank += 0.2;
			}
		}

		// Name tiers run from 2.0 when all parts match down to 0.5 when any single part matches.
		if (isDuplicateOfAllNameParts)
		{
			rank += 2.0;
		}
		else if (isDuplicateOfFilteredName)
		{
			rank += 1.8;
		}
		else if (isDuplicateOfFirstNames && isDuplicateOfSurname)
		{
			rank += 1.6;
		}
		else if ((isDuplicateOfFilteredFirstName && isDuplicateOfSurname) || (isDuplicateOfFilteredSurname && isDuplicateOfFirstNames))
		{
			rank += 1.4;
		}
		else if (isDuplicateOfFormattedName && isDuplicateOfSurname)
		{
			rank += 1.2;
		}
		else if (isDuplicateOfFilteredSurname || isDuplicateOfFirstNames || isDuplicateOfFilteredFirstName || isDuplicateOfSurname)
		{
			rank += 0.5;
		}

		// Normalises so a full match scores 0 and no agreement scores 10. Example: both dead,
		// exact birth (1), death within the estimate (0.6), and first names plus surname (1.6)
		// give rank 3.2 and score 10 - 32/4 = 2. A living person matching only on surname gets 10
		// - 5/3 = 8.33.
		double score = 10.0 - 10.0 * rank / (isNotLivingOrAlive ? 4 : 3);

		MergeMatch match = new();

		// The cast truncates toward zero, so 8.33 becomes 8 and any score below 1 becomes 0.
		match.Rank = (int)score;
		match.NewItem = newPerson;
		match.ExistingItem = existingPerson;

		// NoMatch only when the score is exactly 10, meaning no tier added anything; any points at
		// all yield Possible.
		match.Category = score == 10.0 ? MatchCategory.NoMatch : MatchCategory.Possible;

		return match;
	}
}
