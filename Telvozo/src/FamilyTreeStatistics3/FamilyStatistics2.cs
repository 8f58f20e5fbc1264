/*
 * Builds death statistics from FamilyTreeContext.Instance.People for display: deaths per decade or
 * century, deaths per month, living and deceased counts per sex, and the earliest and most recent
 * male and female deaths. All results live in static fields, so every instance, including the
 * lazily created Instance, exposes the same data through its read-only properties.
 * ComputeStatistics clears those fields and then runs eight computations in parallel, each writing
 * only its own field. RaiseStatisticsChanged does no computing, so it should be called after
 * ComputeStatistics for bound views to re-read fresh values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization.Properties;
using Conversion;
using DateConversion;
using DateDisplay;
using FamilyTree.Persistence;
using Localization3;
using PersonVisibility;

namespace FamilyTreeStatistics3
{
	internal class FamilyStatistics2 : PropertyChangedBase
	{
		/// <summary>
		/// Filled by ComputeDeathsByDecade, and only when there are more than 25 decades; otherwise
		/// it stays the empty list set by ComputeStatistics.
		/// </summary>
		private static IEnumerable<NameCount> deathsByCentury;

		private static IEnumerable<NameCount> deathsByDecade;

		private static IEnumerable<NameCount> deathsByMonth;

		private static IEnumerable<NameCount> livingDeceasedMale;

		private static IEnumerable<NameCount> livingDeceasedFemale;

		private static PersonCount mostRecentMaleDeath;

		private static PersonCount mostRecentFemaleDeath;

		private static PersonCount earliestFemaleDeath;

		private static PersonCount earliestMaleDeath;

		private static FamilyStatistics2 instance;

		public IEnumerable<NameCount> DeathsByDecade
		{
			get
			{
				// A null decade field makes the lifted comparison false, so centuries are returned
				// then too. For example, deaths spanning 30 decades exceed 25, so the century rows
				// are shown instead.
				return
					deathsByDecade?.Count() <= 25
					? deathsByDecade
					: deathsByCentury;
			}
		}

		public IEnumerable<NameCount> DeathsByMonth
		{
			get
			{
				return deathsByMonth;
			}
		}

		public PersonCount MostRecentMaleDeath
		{
			get
			{
				return mostRecentMaleDeath;
			}
		}

		public PersonCount MostRecentFemaleDeath
		{
			get
			{
				return mostRecentFemaleDeath;
			}
		}

		public PersonCount EarliestFemaleDeath
		{
			get
			{
				return earliestFemaleDeath;
			}
		}

		public PersonCount EarliestMaleDeath
		{
			get
			{
				return earliestMaleDeath;
			}
		}

		public IEnumerable<IEnumerable<NameCount>> LivingDeceased
		{
			get
			{
				// Male counts come first and female counts second; each inner list holds the
				// Living row and then the Deceased row.
				return
					new List<IEnumerable<NameCount>>
					{
						livingDeceasedMale,
						livingDeceasedFemale
					};
			}
		}

		public static FamilyStatistics2 Instance
		{
			get
			{
				// Creates the object on first access and returns that same object afterwards.
				return
					(instance = instance ?? new FamilyStatistics2());
			}
		}

		public FamilyStatistics2()
		{
		}

		internal void RaiseStatisticsChanged()
		{
			// Sends seven change notifications whose property names come from StringTable.
			OnPropertyChanged(StringTable.cwao(288546));
			OnPropertyChanged(StringTable.cwao(288578));
			OnPropertyChanged(StringTable.cwao(288608));
			OnPropertyChanged(StringTable.cwao(288650));
			OnPropertyChanged(StringTable.cwao(288688));
			OnPropertyChanged(StringTable.cwao(288734));
			OnPropertyChanged(StringTable.cwao(288776));
		}

		internal static void ComputeStatistics()
		{
			// Resetting first means a computation that returns early, such as one with no dated
			// deaths, leaves an empty list rather than results from an earlier run.
			deathsByCentury = new List<NameCount>();
			deathsByDecade = new List<NameCount>();
			deathsByMonth = new List<NameCount>();
			livingDeceasedMale = new List<NameCount>();
			livingDeceasedFemale = new List<NameCount>();

			mostRecentMaleDeath = default(PersonCount);
			mostRecentFemaleDeath = default(PersonCount);
			earliestFemaleDeath = default(PersonCount);
			earliestMaleDeath = default(PersonCount);

			// Parallel.Invoke returns only after every action has finished. Century counts are not
			// listed here because ComputeDeathsByDecade computes them when needed.
			Parallel.Invoke
			(
				new Action[]
				{
					new Action(ComputeDeathsByDecade),
					new Action(ComputeDeathsByMonth),
					new Action(ComputeMostRecentMaleDeath),
					new Action(ComputeMostRecentFemaleDeath),
					new Action(ComputeEarliestFemaleDeath),
					new Action(ComputeEarliestMaleDeath),
					new Action(CountMaleLivingDeceased),
					new Action(CountFemaleLivingDeceased)
				}
			);
		}

		/// <summary>
		/// Each count is a separate pass over People. A person whose sex is neither value is left
		/// out of both rows.
		/// </summary>
		private static void CountFemaleLivingDeceased()
		{
			NameCount item;

			var list = new List<NameCount>();

			item = default(NameCount);
			item.Name = Resources.Living;
			item.Count =
				FamilyTreeContext.Instance.People
					.Count
					(
						p =>
						p.IsLiving
						&& p.Biology.Sex == Sex.Female
					);

			list.Add(item);

			item = default(NameCount);
			item.Name = Resources.Deceased;
			item.Count =
				FamilyTreeContext.Instance.People
					.Count
					(
						p =>
						!p.IsLiving
						&& p.Biology.Sex == Sex.Female
					);

			list.Add(item);

			livingDeceasedFemale = list;
		}

		/// <summary>
		/// Mirrors CountFemaleLivingDeceased but filters on Sex.Male.
		/// </summary>
		private static void CountMaleLivingDeceased()
		{
			NameCount item;

			var list = new List<NameCount>();

			item = default(NameCount);
			item.Name = Resources.Living;
			item.Count =
				FamilyTreeContext.Instance.People
					.Count
					(
						p =>
						p.IsLiving
						&& p.Biology.Sex == Sex.Male
					);

			list.Add(item);

			item = default(NameCount);
			item.Name = Resources.Deceased;
			item.Count =
				FamilyTreeContext.Instance.People
					.Count
					(
						p =>
						!p.IsLiving
						&& p.Biology.Sex == Sex.Male
					);

			list.Add(item);

			livingDeceasedMale = list;
		}

		private static void ComputeDeathsByCentury()
		{
			CalendarDescriptor calendar = DateFormatting2.GetCurrentCalendarDescriptor();

			// Keeps people with a display death date and a non-null century tuple, sorts by Item1
			// and then Item3, and groups by the tuple. A lookup keeps keys in first-seen order, so
			// First and Last are the lowest and highest centuries.
			var list =
				FamilyTreeContext.Instance.People
					.Select(p => new PersonDate<Person, CustomDate>(p, p.DeathDate?.DisplayDate))
					.Where(a => a.date != null)
					.Select(a => new CenturyDatePair<PersonDate<Person, CustomDate>, Tuple<int, int?, int>>(a, DateHelpers.Century(calendar, a.date)))
					.Where(a => a.century != null)
					.OrderBy(a => a.century.Item1)
					.ThenBy(a => a.century.Item3)
						.Select(a => new CenturyPerson<Person, Tuple<int, int?, int>>(a.dtw().p, a.century))
						.ToLookup
						(
							i => i.century
						);

			if (list.Count == 0)
				return;

			// Walks every century from the first key to the last. A century with no deaths gets a
			// row with count 0, because a lookup returns an empty sequence for a missing key. For
			// example, deaths only in the 1700s and 1900s still yield a zero row for the 1800s.
			deathsByCentury =
				DateHelpers.GetCenturies
				(
					calendar,
					list.First().Key,
					list.Last().Key
				)
					.Select
					(
						c =>
						new NameCount
						{
							Name =
								DateFormatting2.FormatDateFields
								(
									0,
									0,
									c.Item2,
									c.Item1,
									false,
									false,
									false,
									calendar,
									true
								)
								?? string.Empty,

							Count = list[c].Count()
						}
					);
		}

		private static void ComputeDeathsByDecade()
		{
			CalendarDescriptor calendar = DateFormatting2.GetCurrentCalendarDescriptor();

			// Same pipeline as ComputeDeathsByCentury, but it groups on DateHelpers.Decade tuples.
			var list =
				FamilyTreeContext.Instance.People
					.Select(p => new PersonDate<Person, CustomDate>(p, p.DeathDate?.DisplayDate))
					.Where(a => a.date != null)
					.Select(a => new DecadeDatePair<PersonDate<Person, CustomDate>, Tuple<int, int?, int>>(a, DateHelpers.Decade(calendar, a.date)))
					.Where(a => a.decade != null)
					.OrderBy(a => a.decade.Item1)
					.ThenBy(a => a.decade.Item3)
						.Select(a => new DecadePerson<Person, Tuple<int, int?, int>>(a.duh().p, a.decade))
						.ToLookup
						(
							i => i.decade
						);

			if (list.Count == 0)
				return;

			// The Select is deferred, so each Count() or enumeration of this field re-runs the
			// decade walk and the lookup counts.
			deathsByDecade =
				DateHelpers.GetDecades
				(
					calendar,
					list.First().Key,
					list.Last().Key
				)
					.Select
					(
						d =>
						new NameCount
						{
							Name =
								DateFormatting2.FormatDateFields
								(
									0,
									0,
									d.Item2,
									d.Item1,
									false,
									false,
									false,
									calendar,
									true
								) ?? string.Empty,

							Count = list[d].Count()
						}
					);

			// Uses the same 25-row limit as the DeathsByDecade getter, so century rows are
			// computed only when the getter will return them.
			if (deathsByDecade.Count() <= 25)
				return;

			ComputeDeathsByCentury();
		}

		private static void ComputeDeathsByMonth()
		{
			CalendarDescriptor calendar = DateFormatting2.GetCurrentCalendarDescriptor();

			// These are the calendar's month names. Blank entries are skipped below, and the
			// remaining order sets the row order.
			var months = (IEnumerable<string>)DateFormatting2.GetCalendarParts(calendar);

			// Dates that do not fall in one single month are dropped. Each remaining death is
			// keyed by the month name formatted from its FirstDate.
			var list =
				FamilyTreeContext.Instance.People
					.Select(p => new PersonDate<Person, CustomDate>(p, p.DeathDate?.DisplayDate))
					.Where(a => a.date != null)
					.Where(a => !DateHelpers.HasNoSingleMonth(calendar, a.date))
					.Select(a => new MonthDatePair<PersonDate<Person, CustomDate>, string>(a, DateFormatting2.FormatCalendarDateAt(calendar, a.date.FirstDate, DateFormatting2.FormatStyle.Month)))
					.Where(a => a.month != null)
					.Select(a => new MonthPerson<Person, string>(a.dus().p, a.month))
					.ToLookup(i => i.month);

			// Rows are matched to deaths by month name, so every month appears even with count 0.
			// A formatted name that is not among the calendar parts is not counted.
			deathsByMonth =
				months
					.Where(m => !string.IsNullOrWhiteSpace(m))
					.Select(m => new NameCount
					{
						Name = m,
						Count = list[m].Count()
					});
		}

		private static void ComputeMostRecentMaleDeath()
		{
			// Considers only males whose record and death information are both visible and whose
			// death date is valid. The latest first fixed date wins; on ties, OrderByDescending
			// keeps People order, so the earlier entry is chosen.
			var person =
				FamilyTreeContext.Instance.People
					.Where(p => p.Biology.Sex == Sex.Male && PrivacyFilter.IsPersonVisible(p) && PrivacyFilter.IsDeathInformationVisible(p, false))
					.Where(p => DateHelper.IsValidDate(p.DeathDate?.DisplayDate))
					.OrderByDescending(p => DateHelper.GetFirstFixedDate(p.DeathDate.DisplayDate))
					.FirstOrDefault();

			// When no one qualifies, the label is just a question mark. Otherwise the StringTable
			// format string combines the person's sex label with the formatted death date.
			string date =
				person == null
					? Resources.QuestionMark
					: string
						.Format
						(
							CultureInfo.CurrentCulture,
							StringTable.cwao(13630),
							RelationshipPhrases.GetPersonSexLabel(person, false, false),
							DateFormatting2.FormatDateValue(person.DeathDate?.DisplayDate, false)
						);

			// A person is named only when IsNameVisible returns true for them. Otherwise,
			// including when no person was found, the private-record text is shown.
			string name =
				!PrivacyFilter.IsNameVisible(person)
					? Resources.PrivateRecord
					: person?.PrimaryName.NamesSurname;

			// The struct is filled locally and stored in one assignment at the end.
			PersonCount pc = default(PersonCount);

			pc.Label1 = date;
			pc.Label2 = name;

			mostRecentMaleDeath = pc;
		}

		private static void ComputeMostRecentFemaleDeath()
		{
			// Same selection as ComputeMostRecentMaleDeath, but it filters on Sex.Female.
			var person =
				FamilyTreeContext.Instance.People
					.Where(p => p.Biology.Sex == Sex.Female && PrivacyFilter.IsPersonVisible(p) && PrivacyFilter.IsDeathInformationVisible(p, false))
					.Where(p => DateHelper.IsValidDate(p.DeathDate?.DisplayDate))
					.OrderByDescending(p => DateHelper.GetFirstFixedDate(p.DeathDate.DisplayDate))
					.FirstOrDefault();

			string date =
				person == null
					? Resources.QuestionMark
					: string
						.Format
						(
							CultureInfo.CurrentCulture,
							StringTable.cwao(13630),
							RelationshipPhrases.GetPersonSexLabel(person, false, false),
							DateFormatting2.FormatDateValue(person.DeathDate?.DisplayDate, false)
						);

			// Follows the same name rule as the male method: a hidden or missing person shows the
			// private-record text.
			string name =
				!PrivacyFilter.IsNameVisible(person)
					? Resources.PrivateRecord
					: person?.PrimaryName.NamesSurname;

			PersonCount pc = default(PersonCount);

			pc.Label1 = date;
			pc.Label2 = name;

			mostRecentFemaleDeath = pc;
		}

		private static void ComputeEarliestFemaleDeath()
		{
			// Orders ascending, so the earliest first fixed death date among visible females is
			// chosen; on ties, the earlier entry in People wins.
			var person =
				FamilyTreeContext.Instance.People
					.Where(p => p.Biology.Sex == Sex.Female && PrivacyFilter.IsPersonVisible(p) && PrivacyFilter.IsDeathInformationVisible(p, false))
					.Where(p => DateHelper.IsValidDate(p.DeathDate?.DisplayDate))
					.OrderBy(p => DateHelper.GetFirstFixedDate(p.DeathDate.DisplayDate))
					.FirstOrDefault();

			string date =
				person == null
					? Resources.QuestionMark
					: string
						.Format
						(
							CultureInfo.CurrentCulture,
							StringTable.cwao(13630),
							RelationshipPhrases.GetPersonSexLabel(person, false, false),
							DateFormatting2.FormatDateValue(person.DeathDate?.DisplayDate, false)
						);

			string name =
				!PrivacyFilter.IsNameVisible(person)
					? Resources.PrivateRecord
					: person?.PrimaryName.NamesSurname;

			PersonCount pc = default(PersonCount);

			pc.Label1 = date;
			pc.Label2 = name;

			earliestFemaleDeath = pc;
		}

		private static void ComputeEarliestMaleDeath()
		{
			// Ascending order picks the earliest visible male death, and the labels are built
			// exactly as in the other three methods.
			var person =
				FamilyTreeContext.Instance.People
					.Where(p => p.Biology.Sex == Sex.Male && PrivacyFilter.IsPersonVisible(p) && PrivacyFilter.IsDeathInformationVisible(p, false))
					.Where(p => DateHelper.IsValidDate(p.DeathDate?.DisplayDate))
					.OrderBy(p => DateHelper.GetFirstFixedDate(p.DeathDate.DisplayDate))
					.FirstOrDefault();

			string date =
				person == null
					? Resources.QuestionMark
					: string
						.Format
						(
							CultureInfo.CurrentCulture,
							StringTable.cwao(13630),
							RelationshipPhrases.GetPersonSexLabel(person, false, false),
							DateFormatting2.FormatDateValue(person.DeathDate?.DisplayDate, false)
						);

			// The name is shown only when IsNameVisible returns true; otherwise the private-record
			// text is shown.
			string name =
				!PrivacyFilter.IsNameVisible(person)
					? Resources.PrivateRecord
					: person?.PrimaryName.NamesSurname;

			PersonCount pc = default(PersonCount);

			pc.Label1 = date;
			pc.Label2 = name;

			earliestMaleDeath = pc;
		}
	}
}
