/*
 * Computes birth statistics over FamilyTreeContext.Instance.People and publishes them through one
 * shared instance for data binding. RecalculateAll clears the static results, then runs seven
 * update methods in parallel, each writing its own static field. Afterwards,
 * RaiseStatisticsChanged must be called on Instance so that bound views read the new values.
 * Decade, century, month and star-sign counts come from ILookup groupings, and a missing key
 * yields a count of zero. The earliest and most recent births per sex pass privacy filters before
 * two display labels are built.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization.Properties;
using DateConversion;
using DateDisplay;
using Conversion;
using FamilyTree.Persistence;


namespace FamilyTreeStatistics
{
	/// <summary>
	/// All results live in static fields, so every caller shares them; the instance exists only to
	/// raise property-change notifications.
	/// </summary>
	class DemographicStatistics : PropertyChangedBase
	{
		/// <summary>
		/// Set only by UpdateBirthsByCentury, which runs only when the decade list has more than 25
		/// entries.
		/// </summary>
		static IEnumerable<NameCount> birthsByCentury;
		static IEnumerable<NameCount> birthsByMonth;
		static IEnumerable<NameCount> birthsByDecade;
		static IEnumerable<NameCount> starSignCount;
		static PersonCount earliestMaleBirth;
		static PersonCount earliestFemaleBirth;
		static PersonCount mostRecentMaleBirth;
		static PersonCount mostRecentFemaleBirth;
		static DemographicStatistics instance;

		public IEnumerable<NameCount> BirthsByDecade
		{
			// Falls back to centuries when there are more than 25 decades. For example, 31 decades
			// returns birthsByCentury. Count() re-runs the deferred Select, including
			// FormatDateFields, each time the getter is read.
			get { return !(birthsByDecade is null) && birthsByDecade.Count() <= 25 ? birthsByDecade : birthsByCentury; }
		}

		public IEnumerable<NameCount> BirthsByMonth
		{
			get { return birthsByMonth; }
		}

		public IEnumerable<NameCount> StarSignCount
		{
			get { return starSignCount; }
		}

		public Telvozo.MyFamilyTree.PersonCount EarliestMaleBirth
		{
			get { return earliestMaleBirth; }
		}

		public Telvozo.MyFamilyTree.PersonCount EarliestFemaleBirth
		{
			get { return earliestFemaleBirth; }
		}

		public Telvozo.MyFamilyTree.PersonCount MostRecentMaleBirth
		{
			get { return mostRecentMaleBirth; }
		}

		public Telvozo.MyFamilyTree.PersonCount MostRecentFemaleBirth
		{
			get { return mostRecentFemaleBirth; }
		}

		public static DemographicStatistics Instance
		{
			// Created on first access; later reads return the same object.
			get { return instance ?? (instance = new DemographicStatistics()); }
		}

		internal
		void
		RaiseStatisticsChanged()
		{
			// Notifies all seven bound properties; call this only after RecalculateAll returns, or
			// views may read fields that are still being written.
			OnPropertyChanged(nameof(BirthsByDecade));
			OnPropertyChanged(nameof(BirthsByMonth));
			OnPropertyChanged(nameof(StarSignCount));
			OnPropertyChanged(nameof(EarliestMaleBirth));
			OnPropertyChanged(nameof(EarliestFemaleBirth));
			OnPropertyChanged(nameof(MostRecentMaleBirth));
			OnPropertyChanged(nameof(MostRecentFemaleBirth));
		}

		internal static
		void
		RecalculateAll()
		{
			// Resetting first matters because the update methods return early when nothing is
			// dated, so the results become empty lists or default values rather than keeping
			// figures from an earlier tree.
			birthsByCentury = new List<NameCount>();
			birthsByMonth = new List<NameCount>();
			birthsByDecade = new List<NameCount>();
			starSignCount = new List<NameCount>();
			earliestMaleBirth = default(PersonCount);
			earliestFemaleBirth = default(PersonCount);
			mostRecentMaleBirth = default(PersonCount);
			mostRecentFemaleBirth = default(PersonCount);
			// Parallel.Invoke blocks until all seven delegates finish. Each delegate writes a
			// different field, apart from UpdateBirthsByDecade, which may also write
			// birthsByCentury.
			Parallel.Invoke
			(
				() => UpdateBirthsByDecade(),
				() => UpdateBirthsByMonth(),
				() => UpdateStarSignCount(),
				() => UpdateEarliestMaleBirth(),
				() => UpdateEarliestFemaleBirth(),
				() => UpdateMostRecentMaleBirth(),
				() => UpdateMostRecentFemaleBirth()
			);
		}

		static
		void
		UpdateBirthsByCentury()
		{
			// The calendar is read once so that grouping and label formatting use the same
			// calendar.
			var calendar = DateFormatting2.GetCurrentCalendarDescriptor();
			// Sorting by Item1 then Item3 before ToLookup matters because lookup groups keep the
			// order in which keys first appear, so First() and Last() give the lowest and highest
			// centuries.
			var list = FamilyTreeContext.Instance.People.Select(p => new {p, date = p.BirthDate?.DisplayDate}).Where(a => !(a.date is null))
			                            .Select(a => new {a, century = DateHelpers.Century(calendar, a.date)}).Where(a => !(a.century is null))
			                            .OrderBy(a => a.century.Item1).ThenBy(a => a.century.Item3)
			                            .Select(dtw => new {p = dtw.a.p, century = dtw.century}).ToLookup(i => i.century);
			// With no dated births, the empty list set by RecalculateAll stays in place.
			if(list.Count == 0) return;
			// Every century that GetCenturies yields between the two ends gets an entry, even when
			// it has no births, because list[c] then returns an empty sequence. A null formatted
			// name becomes an empty string.
			birthsByCentury = DateHelpers.GetCenturies(calendar, list.First().Key, list.Last().Key)
			                            .Select(c => new NameCount { Name = DateFormatting2.FormatDateFields(0, 0, c.Item2, c.Item1, false, false, false, calendar, true) ?? string.Empty, Count = list[c].Count() });
		}

		static
		void
		UpdateBirthsByDecade()
		{
			var calendar = DateFormatting2.GetCurrentCalendarDescriptor();
			// Same pipeline as the century version, but keyed by decade tuples. The sort makes
			// First() the earliest decade and Last() the latest.
			var list = FamilyTreeContext.Instance.People.Select(p => new { p, date = p.BirthDate?.DisplayDate }).Where(a => !(a.date is null))
			                            .Select(a => new { a, decade = DateHelpers.Decade(calendar, a.date) }).Where(a => !(a.decade is null))
			                            .OrderBy(a => a.decade.Item1).ThenBy(a => a.decade.Item3)
			                            .Select(duh => new { p = duh.a.p, decade = duh.decade }).ToLookup(i => i.decade);
			if(list.Count == 0) return;
			birthsByDecade = DateHelpers.GetDecades(calendar, list.First().Key, list.Last().Key)
			                           .Select(d => new NameCount { Name = DateFormatting2.FormatDateFields(0, 0, d.Item2, d.Item1, false, false, false, calendar, true) ?? string.Empty, Count = list[d].Count() });
			// When there are 25 or fewer decades, the decade list is what the getter shows, so
			// centuries are not needed.
			if(birthsByDecade.Count() <= 25) return;
			UpdateBirthsByCentury();
		}

		static
		void
		UpdateBirthsByMonth()
		{
			var calendar = DateFormatting2.GetCurrentCalendarDescriptor();
			// The calendar's month names define the output rows and their order.
			IEnumerable<string> months = DateFormatting2.GetCalendarParts(calendar);
			// Dates for which HasNoSingleMonth is true are skipped. The month label of FirstDate
			// becomes the lookup key, so it must match a calendar part exactly to be counted.
			var list = FamilyTreeContext.Instance.People.Select(p => new { p, date = p.BirthDate?.DisplayDate })
			                           .Where(a => !(a.date is null)).Where(a => !DateHelpers.HasNoSingleMonth(calendar, a.date))
			                           .Select(a => new { a, month = DateFormatting2.FormatCalendarDateAt(calendar, a.date.FirstDate, DateFormatting2.FormatStyle.Month) })
			                           .Where(a => !(a.month is null)).Select(dus => new { p = dus.a.p, month = dus.month }).ToLookup(i => i.month);
			// Blank calendar parts are dropped, and months with no births get a count of zero.
			birthsByMonth = months.Where(m => !string.IsNullOrWhiteSpace(m))
			                    .Select(m => new NameCount {Name = m, Count = list[m].Count()});
		}

		static
		void
		UpdateStarSignCount()
		{
			// Indices 0 to 11 must match the numbers returned by StarSignMonth, starting with
			// Aquarius at 0.
			var labels = new [] { "♒"+Resources.Aquarius, "♓"+Resources.Pisces, "♈"+Resources.Aries, "♉"+Resources.Taurus, "♊"+Resources.Gemini, "♋"+Resources.Cancer,
			                      "♌"+Resources.Leo, "♍"+Resources.Virgo, "♎"+Resources.Libra, "♏"+Resources.Scorpio, "🏹"+Resources.Sagittarius, "♑"+Resources.Capricorn };
			// People whose sign can't be determined are grouped under -1, a key that the 0 to 11
			// range below never reads.
			var list = FamilyTreeContext.Instance.People.Select(p => new { p, date = p.BirthDate?.DisplayDate }).Where(a => !(a.date is null))
			                            .Select(a => new { a, starSign = StarSign(a.date) }).Select(dvd => new { p = dvd.a.p, starSign = dvd.starSign }).ToLookup(i => i.starSign);
			// One row per sign, in label order; signs with no births count zero.
			starSignCount = Enumerable.Range(0, 12).Select(m => new NameCount
			{
				Name = labels[m],
				Count = list[m].Count()
			});
		}

		static
		void
		UpdateEarliestMaleBirth()
		{
			var count = new PersonCount();
			string label1;
			string label2;
			// Only people who pass IsPersonVisible and IsBirthInformationVisible are candidates. The
			// extra IsValidDate filter lets GetFirstFixedDate rely on BirthDate being non-null.
			var earliestMale = FamilyTreeContext.Instance.People.Where(p => p.Biology.Sex == Sex.Male && PersonVisibility.PrivacyFilter.IsPersonVisible(p) && PersonVisibility.PrivacyFilter.IsBirthInformationVisible(p, false))
			                                    .Where(p => DateHelper.IsValidDate(p.BirthDate?.DisplayDate))
			                                    .OrderBy(p => DateHelper.GetFirstFixedDate(p.BirthDate.DisplayDate)).FirstOrDefault();
			if(earliestMale is null)
			{
				label1 = Resources.QuestionMark;
			}
			else
			{
				// The null-conditional operators here never short-circuit, because earliestMale is
				// known to be non-null in this branch.
				label1 = string.Format(CultureInfo.CurrentCulture, Resources.Person4, RelationshipPhrases.GetPersonSexPhrase(earliestMale, false, false), DateFormatting2.FormatDateValue(earliestMale?.BirthDate?.DisplayDate, false));
			}
			// When no person is found, null goes to IsNameVisible and the label can end up null.
			// Label1 already shows the question mark for that case.
			label2 = !PersonVisibility.PrivacyFilter.IsNameVisible(earliestMale) ? Resources.PrivateRecord : earliestMale?.PrimaryName.NamesSurname;
			// A new PersonCount is built and then assigned as a whole, so the field never points
			// at a half-filled object.
			count.Label1 = label1;
			count.Label2 = label2;
			earliestMaleBirth = count;
		}

		static
		void
		UpdateEarliestFemaleBirth()
		{
			var count = new PersonCount();
			// Same selection as the male version, filtering on Sex.Female.
			var earliestFemale = FamilyTreeContext.Instance.People.Where(p => p.Biology.Sex == Sex.Female && PersonVisibility.PrivacyFilter.IsPersonVisible(p) && PersonVisibility.PrivacyFilter.IsBirthInformationVisible(p, false))
			                                      .Where(p => DateHelper.IsValidDate(p.BirthDate?.DisplayDate))
			                                      .OrderBy(p => DateHelper.GetFirstFixedDate(p.BirthDate.DisplayDate)).FirstOrDefault();
			string label1;
			string label2;
			if(earliestFemale is null)
			{
				label1 = Resources.QuestionMark;
			}
			else
			{
				label1 = string.Format(CultureInfo.CurrentCulture, Resources.Person4, RelationshipPhrases.GetPersonSexPhrase(earliestFemale, false, false), DateFormatting2.FormatDateValue(earliestFemale?.BirthDate?.DisplayDate, false));
			}
			// Private names are replaced by the PrivateRecord text.
			label2 = !PersonVisibility.PrivacyFilter.IsNameVisible(earliestFemale) ? Resources.PrivateRecord : earliestFemale?.PrimaryName.NamesSurname;
			count.Label1 = label1;
			count.Label2 = label2;
			earliestFemaleBirth = count;
		}

		static
		void
		UpdateMostRecentMaleBirth()
		{
			var count = new PersonCount();
			string label1;
			string label2;
			// OrderByDescending makes FirstOrDefault pick the latest first fixed date. Otherwise
			// the steps match UpdateEarliestMaleBirth.
			var mostRecentMale = FamilyTreeContext.Instance.People.Where(p => p.Biology.Sex == Sex.Male && PersonVisibility.PrivacyFilter.IsPersonVisible(p) && PersonVisibility.PrivacyFilter.IsBirthInformationVisible(p, false))
			                                      .Where(p => DateHelper.IsValidDate(p.BirthDate?.DisplayDate))
			                                      .OrderByDescending(p => DateHelper.GetFirstFixedDate(p.BirthDate.DisplayDate)).FirstOrDefault();
			if(mostRecentMale is null)
			{
				label1 = Resources.QuestionMark;
			}
			else
			{
				label1 = string.Format(CultureInfo.CurrentCulture, Resources.Person4, RelationshipPhrases.GetPersonSexPhrase(mostRecentMale, false, false), DateFormatting2.FormatDateValue(mostRecentMale?.BirthDate?.DisplayDate, false));
			}
			label2 = !PersonVisibility.PrivacyFilter.IsNameVisible(mostRecentMale) ? Resources.PrivateRecord : mostRecentMale?.PrimaryName.NamesSurname;
			count.Label1 = label1;
			count.Label2 = label2;
			mostRecentMaleBirth = count;
		}

		static
		void
		UpdateMostRecentFemaleBirth()
		{
			var count = new PersonCount();
			string label1;
			string label2;
			// Same as UpdateMostRecentMaleBirth, filtering on Sex.Female.
			var mostRecentFemale = FamilyTreeContext.Instance.People.Where(p => p.Biology.Sex == Sex.Female && PersonVisibility.PrivacyFilter.IsPersonVisible(p) && PersonVisibility.PrivacyFilter.IsBirthInformationVisible(p, false))
			                                        .Where(p => DateHelper.IsValidDate(p.BirthDate?.DisplayDate))
			                                        .OrderByDescending(p => DateHelper.GetFirstFixedDate(p.BirthDate.DisplayDate)).FirstOrDefault();
			if(mostRecentFemale is null)
			{
				label1 = Resources.QuestionMark;
			}
			else
			{
				label1 = string.Format(CultureInfo.CurrentCulture, Resources.Person4, RelationshipPhrases.GetPersonSexPhrase(mostRecentFemale, false, false), DateFormatting2.FormatDateValue(mostRecentFemale?.BirthDate?.DisplayDate, false));
			}
			label2 = !PersonVisibility.PrivacyFilter.IsNameVisible(mostRecentFemale) ? Resources.PrivateRecord : mostRecentFemale?.PrimaryName.NamesSurname;
			count.Label1 = label1;
			count.Label2 = label2;
			mostRecentFemaleBirth = count;
		}

		static
		int
		StarSign(CustomDate a)
		{
			// A sign is given only when both ends of the date's range exist and fall under one
			// sign.
			double? earliestDate = DateHelper.GetPrimaryFixedDate(a);
			double? latestDate = DateHelper.GetSecondFixedDate(a);
			if(latestDate is null) return -1;
			if(earliestDate is null) return -1;
			double latestDay = 31;
			// Ranges whose fixed-date values are more than 31 apart are rejected before any
			// conversion.
			if(latestDate > earliestDate + latestDay) return -1;
			// Both ends are converted to Gregorian, since the sign boundaries are Gregorian month
			// and day values. For example, a range from 10 March to 25 March gives Pisces at one
			// end and Aries at the other, so the result is -1.
			int starSign = StarSign(DateHelper.ToCalendarDate(CalendarDescriptor.GregorianCalendar, earliestDate.Value));
			if(starSign != StarSign(DateHelper.ToCalendarDate(CalendarDescriptor.GregorianCalendar, latestDate.Value))) return -1;
			return starSign;

			// A failed calendar conversion gives -1, which also makes the comparison above return
			// -1.
			int StarSign(CalendarDate? calendarDate) => calendarDate is null ? -1 : StarSignMonth(calendarDate.Month, calendarDate.Day);
		}

		static
		int
		StarSignMonth(int month, int day)
		{
			// Each sign covers the end of one month and the start of the next, so 19 February maps
			// to 1 (Pisces). Only the month is checked against real values, so month 1 with day 40
			// still returns 0, while a month outside 1 to 12 returns -1.
			if(month == 1 && day >= 20  ||  month == 2 && day <= 18) return 0;       // Aquarius ♒
			if(month == 2 && day >= 19  ||  month == 3 && day <= 20) return 1;       // Pisces   ♓
			if(month == 3 && day >= 21  ||  month == 4 && day <= 19) return 2;       // Aries    ♈
			if(month == 4 && day >= 20  ||  month == 5 && day <= 20) return 3;       // Taurus   ♉
			if(month == 5 && day >= 21  ||  month == 6 && day <= 21) return 4;       // Gemini   ♊
			if(month == 6 && day >= 22  ||  month == 7 && day <= 22) return 5;       // Cancer   ♋
			if(month == 7 && day >= 23  ||  month == 8 && day <= 22) return 6;       // Leo      ♌
			if(month == 8 && day >= 23  ||  month == 9 && day <= 22) return 7;       // Virgo    ♍
			if(month == 9 && day >= 23  ||  month ==10 && day <= 22) return 8;       // Libra    ♎
			if(month ==10 && day >= 23  ||  month ==11 && day <= 21) return 9;       // Scorpio  ♏
			if(month ==11 && day >= 22  ||  month ==12 && day <= 21) return 10;      // Sagittarius  🏹
			if(month ==12 && day >= 22  ||  month == 1 && day <= 19) return 11;      // Capricorn    ♑
			return -1;
		}
	}
}
