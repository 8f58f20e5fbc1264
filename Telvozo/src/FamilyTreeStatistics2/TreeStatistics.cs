/*
 * Computes summary counts for the open family tree and exposes each as a string formatted for the
 * current culture. RecalculateStatistics clears every static counter. It then walks the people,
 * spouse links, multimedia, sources, repositories, authors and tasks of
 * FamilyTreeContext.Instance, and finishes with the generation depth and the date range. The
 * counters are static, so the object returned by Instance only reads them. RecalculateStatistics
 * raises no change notification itself, so NotifyAllPropertyChanges must be called on Instance
 * afterwards for bound views to re-read the values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization.Properties;
using Core.Linq;
using DateConversion;
using DateDisplay;
using FamilyTree.Persistence;
using Localization3;
using RelationshipTagging;

namespace FamilyTreeStatistics2 {

/// <summary>
/// Getters only format the shared static counters, so every instance would show the same values.
/// </summary>
internal class TreeStatistics : PropertyChangedBase {

	private static int photosCount;

	private static int notesCount;

	/// <summary>
	/// Counters kept as double are cast to int in their getters, which drops any fractional part.
	/// </summary>
	private static double factsCount;

	private static int livingCount;

	private static int deceasedCount;

	private static double multimediaCount;

	private static double citationsCount;

	private static int sourcesCount;

	private static int repositoriesCount;

	private static double familiesCount;

	private static int malesCount;

	private static int femalesCount;

	private static int unknownSexCount;

	private static int peopleCount;

	private static double placesCount;

	private static double addressesCount;

	private static double tasksCount;

	private static int namesCount;

	private static int firstNamesCount;

	private static double relationshipCount;

	private static int maxGenerations;

	private static int surnamesCount;

	private static TreeStatistics instance;

	/// <summary>
	/// Holds the earliest and latest fixed fact dates found by CalculateYearRange, later passed to
	/// FormatJulianDay; null when no fact had a fixed date.
	/// </summary>
	private static double? minYear;

	private static double? maxYear;

	public string PhotosCount
	{
		get
		{
			return photosCount.ToString(CultureInfo.CurrentCulture);
		}
	}

	public string NotesCount
	{
		get
		{
			return notesCount.ToString(CultureInfo.CurrentCulture);
		}
	}

	public string FactsCount
	{
		get
		{
			return ((int)factsCount).ToString(CultureInfo.CurrentCulture);
		}
	}

	public string LivingCount
	{
		get
		{
			return livingCount.ToString(CultureInfo.CurrentCulture);
		}
	}

	public string DeceasedCount
	{
		get
		{
			return deceasedCount.ToString(CultureInfo.CurrentCulture);
		}
	}

	public string MultimediaCount
	{
		get
		{
			return ((int)multimediaCount).ToString(CultureInfo.CurrentCulture);
		}
	}

	public string CitationsCount
	{
		get
		{
			return ((int)citationsCount).ToString(CultureInfo.CurrentCulture);
		}
	}

	public string SourcesCount
	{
		get
		{
			return sourcesCount.ToString(CultureInfo.CurrentCulture);
		}
	}

	public string RepositoriesCount
	{
		get
		{
			return repositoriesCount.ToString(CultureInfo.CurrentCulture);
		}
	}

	public string SurnamesCount
	{
		get
		{
			return surnamesCount.ToString(CultureInfo.CurrentCulture);
		}
	}

	public string FactAndNameCount
	{
		get
		{
			// Adds the two counters before truncating, e.g. 12.0 facts and 5 known names give
			// "17".
			return ((int)(factsCount + namesCount)).ToString(CultureInfo.CurrentCulture);
		}
	}

	public string FamiliesCount
	{
		get
		{
			return ((int)familiesCount).ToString(CultureInfo.CurrentCulture);
		}
	}

	public string FirstNamesCount
	{
		get
		{
			return firstNamesCount.ToString(CultureInfo.CurrentCulture);
		}
	}

	public string MinYear
	{
		get
		{
			if (!minYear.HasValue)
			{
				// With no dated fact there is nothing to format, so a string from the table is
				// shown instead.
				return LookupString(22528);
			}
			CalendarDescriptor calendarDescriptor = DateFormatting2.GetCurrentCalendarDescriptor();
			return DateFormatting2.FormatJulianDay(minYear.Value, calendarDescriptor, false, true, false);
		}
	}

	public string MaxYear
	{
		get
		{
			if (!maxYear.HasValue)
			{
				return LookupString(22528);
			}
			CalendarDescriptor calendarDescriptor = DateFormatting2.GetCurrentCalendarDescriptor();
			return DateFormatting2.FormatJulianDay(maxYear.Value, calendarDescriptor, false, true, false);
		}
	}

	public string RelationshipCount
	{
		get
		{
			return ((int)relationshipCount).ToString(CultureInfo.CurrentCulture);
		}
	}

	public string MalesCount
	{
		get
		{
			return malesCount.ToString(CultureInfo.CurrentCulture);
		}
	}

	public string UnknownSexCount
	{
		get
		{
			return unknownSexCount.ToString(CultureInfo.CurrentCulture);
		}
	}

	public string FemalesCount
	{
		get
		{
			return femalesCount.ToString(CultureInfo.CurrentCulture);
		}
	}

	public string MaxGenerations
	{
		get
		{
			return maxGenerations.ToString(CultureInfo.CurrentCulture);
		}
	}

	public string PeopleCount
	{
		get
		{
			return peopleCount.ToString(CultureInfo.CurrentCulture);
		}
	}

	public string PlacesCount
	{
		get
		{
			return ((int)placesCount).ToString(CultureInfo.CurrentCulture);
		}
	}

	public string AddressesCount
	{
		get
		{
			return ((int)addressesCount).ToString(CultureInfo.CurrentCulture);
		}
	}

	public string TasksCount
	{
		get
		{
			return ((int)tasksCount).ToString(CultureInfo.CurrentCulture);
		}
	}

	/// <summary>
	/// Created on first access and reused on every later access.
	/// </summary>
	public static TreeStatistics Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new TreeStatistics();
			}
			return instance;
		}
	}

	internal void NotifyAllPropertyChanges()
	{
		// Raises a change notification for each of 19 names looked up from the string table, so
		// listeners re-read the formatted counters.
		OnPropertyChanged(LookupString(288054));
		OnPropertyChanged(LookupString(288080));
		OnPropertyChanged(LookupString(288112));
		OnPropertyChanged(LookupString(288136));
		OnPropertyChanged(LookupString(288164));
		OnPropertyChanged(LookupString(288194));
		OnPropertyChanged(LookupString(288228));
		OnPropertyChanged(LookupString(288258));
		OnPropertyChanged(LookupString(288284));
		OnPropertyChanged(LookupString(288308));
		OnPropertyChanged(LookupString(288342));
		OnPropertyChanged(LookupString(288368));
		OnPropertyChanged(LookupString(288400));
		OnPropertyChanged(LookupString(288432));
		OnPropertyChanged(LookupString(288460));
		OnPropertyChanged(LookupString(288498));
		OnPropertyChanged(LookupString(204720));
		OnPropertyChanged(LookupString(204770));
		OnPropertyChanged(LookupString(288522));
	}

	internal static void RecalculateStatistics()
	{
		// Every counter is reset first, otherwise a second run would add onto the previous totals.
		photosCount = 0;
		notesCount = 0;
		factsCount = 0.0;
		livingCount = 0;
		deceasedCount = 0;
		multimediaCount = 0.0;
		citationsCount = 0.0;
		sourcesCount = 0;
		repositoriesCount = 0;
		malesCount = 0;
		femalesCount = 0;
		unknownSexCount = 0;
		peopleCount = 0;
		placesCount = 0.0;
		addressesCount = 0.0;
		namesCount = 0;
		familiesCount = 0.0;
		relationshipCount = 0.0;
		maxGenerations = 0;
		minYear = null;
		maxYear = null;
		surnamesCount = 0;
		firstNamesCount = 0;

		// Counts distinct trimmed surnames of primary names, skipping blank ones; " Smith" and
		// "Smith" form one group, while "smith" forms a separate one.
		surnamesCount = (from p in FamilyTreeContext.Instance.People
			where !string.IsNullOrWhiteSpace(p.PrimaryName.Surname)
			group p by p.PrimaryName.Surname.Trim() into g
			select g).Count();

		firstNamesCount = (from p in FamilyTreeContext.Instance.People
			where !string.IsNullOrWhiteSpace(p.PrimaryName.FirstName)
			group p by p.PrimaryName.FirstName.Trim() into g
			select g).Count();

		foreach (Person person in FamilyTreeContext.Instance.People)
		{
			peopleCount++;
			Story story = person.Story;
			// A person adds a note only when a story object exists and reports that it has
			// content.
			notesCount += (story != null && story.HasStory) ? 1 : 0;
			// Extra facts are added here, and each entry of person.Facts is added again in the
			// loop below.
			factsCount += person.ExtraFacts.Count();
			livingCount += person.IsLiving ? 1 : 0;
			// Every person lands in exactly one of living or deceased, so the two always sum to
			// peopleCount.
			deceasedCount += person.IsLiving ? 0 : 1;
			foreach (Name name in person.Names.Names)
			{
				namesCount += IsKnownName(name) ? 1 : 0;
				// Citations are summed from names, person facts, the person, spouse-link facts and
				// spouse links.
				citationsCount += name.Citations.ValidCitationCount;
			}
			relationshipCount += person.RelationshipLinks.Count;
			malesCount += (person.Biology.Sex == Sex.Male) ? 1 : 0;
			femalesCount += (person.Biology.Sex == Sex.Female) ? 1 : 0;
			unknownSexCount += (person.Biology.Sex == Sex.Unknown) ? 1 : 0;
			foreach (Fact fact in person.Facts)
			{
				addressesCount += fact.Address.IsEmpty ? 0 : 1;
				placesCount += string.IsNullOrWhiteSpace(fact.PlaceDetails.Description) ? 0 : 1;
				factsCount += 1.0;
				citationsCount += fact.Citations.ValidCitationCount;
			}
			citationsCount += person.Citations.ValidCitationCount;
		}

		// Only spouse links whose status is set count as families, but facts and citations are
		// counted for every spouse link.
		foreach (SpouseLink spouseLink in FamilyTreeContext.Instance.Relationships.OfType<SpouseLink>())
		{
			familiesCount += SpouseRelationships2.IsStatusSet(spouseLink) ? 1 : 0;
			foreach (Fact fact in spouseLink.Facts)
			{
				factsCount += 1.0;
				addressesCount += fact.Address.IsEmpty ? 0 : 1;
				placesCount += string.IsNullOrWhiteSpace(fact.PlaceDetails.Description) ? 0 : 1;
				citationsCount += fact.Citations.ValidCitationCount;
			}
			citationsCount += ((CitationCollection)spouseLink.Citations).ValidCitationCount;
		}

		foreach (PackagedFile packagedFile in FamilyTreeContext.Instance.Multimedia)
		{
			// Every packaged file adds to multimediaCount; only those whose Type casts to 0 also
			// add to photosCount.
			photosCount += ((int)packagedFile.Type == 0) ? 1 : 0;
			multimediaCount += 1.0;
		}

		sourcesCount = FamilyTreeContext.Instance.Sources.Count;

		foreach (Repository repository in FamilyTreeContext.Instance.Repositories)
		{
			repositoriesCount++;
			// Addresses are gathered from person facts, spouse-link facts, repositories and
			// authors, each counted only when not empty.
			addressesCount += repository.Address.IsEmpty ? 0 : 1;
		}

		foreach (Author author in FamilyTreeContext.Instance.Family.AuthorCollection)
		{
			addressesCount += author.Address.IsEmpty ? 0 : 1;
		}

		tasksCount = FamilyTreeContext.Instance.Tasks.Count;

		// Both helpers write the static fields directly and run after the counting loops.
		CalculateMaxGenerations();
		CalculateYearRange();
	}

	private static void CalculateMaxGenerations()
	{
		object sync = new object();
		// People are split using three times the configured thread count so the chunks can be
		// scanned in parallel.
		List<IEnumerable<Person>> chunks = SequenceExtensions.Partition<Person>(FamilyTreeContext.Instance.People, ro.AppOptions.GetThreadCount() * 3).ToList();
		int deepest = 0;
		System.Threading.Tasks.Parallel.ForEach(chunks, chunk =>
		{
			int chunkDeepest = 0;
			foreach (Person person in chunk)
			{
				// int.MaxValue is passed as the limit, so no depth cap is imposed from here.
				int generations = RelationshipCalculator.GetMaxGenerations(person, int.MaxValue);
				if (generations > chunkDeepest)
				{
					chunkDeepest = generations;
				}
			}
			// Each chunk finds its own maximum without locking and takes the lock only once to
			// merge it, which keeps contention low.
			lock (sync)
			{
				if (chunkDeepest > deepest)
				{
					deepest = chunkDeepest;
				}
			}
		});
		// One is added to the deepest value found, so a tree where no person reports any depth,
		// including an empty tree, shows 1.
		maxGenerations = deepest + 1;
	}

	private static void CalculateYearRange()
	{
		// Takes every fact of every person whose display date is a fixed date.
		IEnumerable<Fact> datedFacts = from p in FamilyTreeContext.Instance.People
			from ev in p.AllFacts
			where DateHelper.IsFixedDate(ev.FactDate?.DisplayDate)
			select ev;
		// Duplicate fact ids are dropped so a fact reached through more than one person is used
		// once; each remaining fact yields its first fixed date.
		List<double?> years = SequenceExtensions.DistinctBy(datedFacts, e => (string)e.Id)
			.Select(i => DateHelper.GetFirstFixedDate(i.FactDate?.DisplayDate))
			.ToList();
		if (years.Any())
		{
			// Min and Max on nullable doubles skip null entries.
			minYear = years.Min();
			maxYear = years.Max();
		}
		else
		{
			minYear = null;
			maxYear = null;
		}
	}

	private static bool IsKnownName(Name name)
	{
		// A name equal to the localized "Unknown" text is rejected first; otherwise a non-empty
		// Names value or a non-empty Surname counts as known, e.g. empty Names with surname "Lee"
		// returns true.
		if (name.Names == Resources.Unknown)
		{
			return false;
		}
		if (!string.IsNullOrEmpty(name.Names))
		{
			return true;
		}
		return !string.IsNullOrEmpty(name.Surname);
	}

	private static string LookupString(int id)
	{
		return (string)StringTable.GetString(id);
	}
}
}
