using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization.Properties;
using DateDisplay;
using FamilyTree.Persistence;
using Localization3;
using Model;
using PersonVisibility;

namespace Reports
{
	internal partial class ReportBuilder
	{
		/// <summary>
		/// Up to ten world-history events that fall within the selected person's life, in date
		/// order; null when the person, the birth or death side is hidden, or no date is known.
		/// An open end of the life is taken from today (living) or the life expectancy.
		/// </summary>
		private XElement BuildOnThisDayElement()
		{
			Person person = (Person)GetSelectedPerson(reportContext);
			if (!IsNotEmpty(person) || !PrivacyFilter.IsPersonVisible(person))
			{
				return null;
			}
			if (!PrivacyFilter.IsBirthInformationVisible(person, false) || !PrivacyFilter.IsDeathInformationVisible(person, false))
			{
				return null;
			}
			DateRange range = new DateRange();
			range.MinDays = person.BirthDate?.DisplayDate?.FirstDate;
			range.MaxDays = person.DeathDate?.DisplayDate?.FirstDate;
			if (!range.MinDays.HasValue && !range.MaxDays.HasValue)
			{
				return null;
			}
			int lifeExpectancy = GetLifeExpectancySetting(GetSettings());
			if (range.MinDays.HasValue && !range.MaxDays.HasValue)
			{
				if (person.IsLiving)
				{
					range.MaxDays = CalendarConversion2.CalendarConverter.GetCurrentJulianDay();
				}
				else if (person.Age > lifeExpectancy)
				{
					range.MaxDays = range.MinDays + lifeExpectancy * 365.2524;
				}
			}
			else if (!range.MinDays.HasValue)
			{
				range.MinDays = range.MaxDays - lifeExpectancy * 365.2524;
			}

			XElement events = CreateElement(GetReportText(18218), "", false, Array.Empty<ReportAttribute>());
			IEnumerable<OnThisDayEvent> selected = ((OnThisDayData.OnThisDayCache)GetCalendarInstance()).Events
				.Where(range.IsWithinDayRange)
				.OrderBy(DelegateCache.SortKeySelectors.SelectEventGuid)
				.Take(10)
				.OrderBy(DelegateCache.SortKeySelectors.SelectEventSortKey);
			foreach (OnThisDayEvent item in selected)
			{
				XElement entry = CreateElement(GetReportText(18108), "", false, Array.Empty<ReportAttribute>());
				AddChildElement(entry, DateFormatting2.FormatJulianDay(new double?(GetOnThisDayDays(item)), GetCalendarDescriptorOf(reportContext), false, false, false));
				AddChildElement(entry, BuildEmptyElement());
				AddChildElement(entry, GetOnThisDayDescription(item));
				AddChildElement(events, entry);
			}
			return events.HasElements ? events : null;
		}

		/// <summary>
		/// The story of the selected family: the notes of its spouse relationship, or null when
		/// there is no visible relationship or it has no text.
		/// </summary>
		private XElement BuildNotesElement()
		{
			Family family = (Family)GetSelectedFamily(reportContext);
			SpouseLink marriage = family?.SpouseRelationship;
			if (marriage == null || !PrivacyFilter.IsSpouseLinkVisible(marriage))
			{
				return null;
			}
			string story = (string)ResolveValue(marriage.Notes, GetReportText(19960));
			if (IsNullOrEmptyString(story))
			{
				return null;
			}
			return (XElement)ToElement(story);
		}

		/// <summary>
		/// The pictures linked to any of the given people, each once; null when there are none.
		/// </summary>
		private XElement BuildMultimediaElement(IEnumerable<Person> people)
		{
			PeopleSource source = new PeopleSource();
			source.people = people;
			List<PackagedFile> files = ((FamilyTreeContext)GetDataInstance()).Multimedia
				.Where(DelegateCache.SortKeySelectors.FileNeedsAttention)
				.SelectMany(source.GetPeople, DelegateCache.SortKeySelectors.PairFileWithPerson)
				.Where(DelegateCache.SortKeySelectors.IsPersonMediaLinked)
				.Select(DelegateCache.SortKeySelectors.SelectPairFile)
				.Distinct()
				.ToList();
			XElement element = CreateElement(GetReportText(18218), "", false, Array.Empty<ReportAttribute>());
			foreach (PackagedFile file in files)
			{
				XElement picture = BuildFileElement((string)GetFullPath(file), "", (string)GetPackagedPropertiesTitle(GetPackagedFileProperties(file)), (string)GetPackagedPropertiesDescription(GetPackagedFileProperties(file)));
				if (picture != null)
				{
					AddChildElement(element, picture);
				}
			}
			return element.HasElements ? element : null;
		}

		/// <summary>
		/// The multimedia list: one row per visible file with its preview, name, title,
		/// description, type, place, date, size and dimensions.
		/// </summary>
		internal XElement BuildMultimediaReport()
		{
			List<PackagedFile> files = ((FamilyTreeContext)GetDataInstance()).Multimedia
				.Where(DelegateCache.SortKeySelectors.IsFileNeedingCitations)
				.ToList();
			if (!files.Any())
			{
				return null;
			}
			string[] headers =
			{
				(string)GetPreviewResource(),
				(string)GetFileNameResource(),
				Resources.Reports_Title,
				(string)GetDescriptionResource(),
				(string)GetTypeResource(),
				Resources.Reports_Place,
				Resources.Reports_Date,
				Resources.Reports_Size,
				(string)GetDimensionsResource()
			};
			XElement table = CreateElement(StringTable.GetString(9844), "", false, Array.Empty<ReportAttribute>());
			AddChildElement(table, BuildStringListElement(headers, null));
			foreach (PackagedFile file in files)
			{
				object properties = GetPackagedFileProperties(file);
				// The preview is only built for a located file of a primary picture kind; size
				// and dimensions mean nothing for a file that was not found.
				object preview = IsPackagedFileResolved(file) && IsValidValue(DelegateCache.GetPackagedFileName(file))
					? (object)BuildFileElement((string)GetFullPath(file), "", "", "")
					: string.Empty;
				object place = GetPackagedPropertiesPlaceDetails(properties);
				object date = GetPackagedPropertiesDate(properties);
				object[] row =
				{
					preview ?? string.Empty,
					DelegateCache.GetPackagedFileName(file) ?? string.Empty,
					GetPackagedPropertiesTitle(properties) ?? string.Empty,
					GetPackagedPropertiesDescription(properties) ?? string.Empty,
					GetEnumLabel((Enum)(object)GetPackagedFileType(file), null, null, null) ?? string.Empty,
					place == null ? string.Empty : GetPlaceDescription(place) ?? string.Empty,
					date == null ? string.Empty : GetCustomDateSummary(date) ?? string.Empty,
					IsPackagedFileResolved(file) ? Convert.ToString(GetPackagedFileSize(file), (IFormatProvider)GetCurrentCulture()) : string.Empty,
					IsPackagedFileResolved(file) ? Convert.ToString(GetPackagedFileDimensions(file), (IFormatProvider)GetCurrentCulture()) : string.Empty
				};
				AddChildElement(table, BuildListElement(row, null, null, false));
			}
			return table;
		}

		/// <summary>
		/// All notes of the tree (of people, facts, associations, places and the rest) with the
		/// name of what they belong to and its type.
		/// </summary>
		internal XElement BuildNotesReport()
		{
			List<NoteReportViewModel> notes = ((FamilyLinks.FamilyDataQueries)GetFamilyView(GetDataInstance())).PersonNotesReport.ToList();
			if (!notes.Any())
			{
				return null;
			}
			string[] headers = { Resources.Reports_Name, (string)GetTypeResource(), (string)GetNotesResource() };
			XElement table = CreateElement(StringTable.GetString(9844), "", false, Array.Empty<ReportAttribute>());
			AddChildElement(table, BuildStringListElement(headers, null));
			foreach (NoteReportViewModel note in notes)
			{
				XElement text = BuildFormattedTextElement(GetNoteText(note));
				if (text == null)
				{
					continue;
				}
				object[] row = { DelegateCache.GetNoteReportName(note) ?? string.Empty, GetNoteType(note) ?? string.Empty, text };
				AddChildElement(table, BuildListElement(row, null, null, false));
			}
			return table;
		}

		/// <summary>
		/// The contact address list: every person with an address, by name, with the address,
		/// phone, fax, e-mail and web site.
		/// </summary>
		private XElement BuildPeopleReport2()
		{
			List<Person> people = ((FamilyTreeContext)GetDataInstance()).People
				.Where(DelegateCache.SortKeySelectors.HasNonEmptyAddress)
				.OrderBy(p => GetFormattedName(p, NameTypeOption.Sort))
				.ToList();
			if (!people.Any())
			{
				return null;
			}
			string[] headers =
			{
				Resources.Reports_Name,
				(string)GetAddressResource(),
				Resources.Reports_Phone,
				(string)GetFaxResource(),
				(string)GetEmailResource(),
				(string)GetWebResource()
			};
			XElement table = CreateElement(StringTable.GetString(9844), "", false, Array.Empty<ReportAttribute>());
			AddChildElement(table, BuildStringListElement(headers, null));
			foreach (Person person in people)
			{
				Address address = (Address)GetPersonAddress(person);
				object[] row =
				{
					BuildPersonDetails(person, false, false),
					GetAddressTextSummary(address) ?? string.Empty,
					address.Phone ?? string.Empty,
					address.Fax ?? string.Empty,
					address.Email ?? string.Empty,
					address.Website ?? string.Empty
				};
				AddChildElement(table, BuildListElement(row, null, null, false));
			}
			return table;
		}

		/// <summary>
		/// The relatives of the selected person with their relationship to the person and,
		/// as the settings ask, birth and death dates and places; null when there are none.
		/// </summary>
		private XElement BuildRelativesElement()
		{
			Person selected = (Person)GetSelectedPerson(reportContext);
			if (!IsNotEmpty(selected))
			{
				return null;
			}
			List<Tuple<Person, string>> relatives = GetRelatives(selected);
			if (!relatives.Any())
			{
				return null;
			}
			bool[] columns =
			{
				true,
				true,
				GetRelativesShowBirthDate(GetSettings()),
				GetRelativesShowBirthPlace(GetSettings()),
				GetRelativesShowDeathDate(GetSettings()),
				GetRelativesShowDeathPlace(GetSettings())
			};
			string[] headers =
			{
				Resources.Reports_Name,
				(string)GetRelationshipToCurrentPersonText(),
				Resources.Reports_BirthDate,
				Resources.Reports_BirthPlace,
				Resources.Reports_DeathDate,
				Resources.Reports_DeathPlace
			};
			XElement table = CreateElement(StringTable.GetString(9844), "", false, Array.Empty<ReportAttribute>());
			AddChildElement(table, BuildStringListElement(headers, columns));
			foreach (Tuple<Person, string> relative in relatives)
			{
				Person person = relative.Item1;
				// A hidden value still takes its cell, so the columns stay aligned.
				object[] row =
				{
					BuildPersonDetails(person, false, false),
					relative.Item2,
					PrivacyFilter.IsBirthInformationVisible(person, true) ? person.BirthDate?.TextSummary ?? string.Empty : string.Empty,
					PrivacyFilter.HasVisibleEvent(person, person.Birth) ? person.Birth.PlaceDetails.Description ?? string.Empty : string.Empty,
					PrivacyFilter.IsDeathInformationVisible(person, true) ? person.DeathDate?.TextSummary ?? string.Empty : string.Empty,
					PrivacyFilter.HasVisibleEvent(person, person.Death) ? person.Death.PlaceDetails.Description ?? string.Empty : string.Empty
				};
				AddChildElement(table, BuildListElement(row, columns, null, false));
			}
			return table;
		}

		internal XElement BuildRelativesReport()
		{
			return BuildRelativesElement();
		}

		/// <summary>
		/// The marriage list: every visible spouse relationship with its marriage date and place,
		/// type, status and, when the settings ask, the couple's children; ordered by marriage
		/// date, newest first when the settings say so.
		/// </summary>
		internal XElement BuildMarriageListReport()
		{
			List<Tuple<SpouseLink, IEnumerable<Person>, double, string>> rows = ((FamilyTreeContext)GetDataInstance()).Relationships
				.OfType<SpouseLink>()
				.Where(PrivacyFilter.IsSpouseLinkVisible)
				.Select(CreateMarriageRow)
				.ToList();
			if (!rows.Any())
			{
				return null;
			}
			Func<Tuple<SpouseLink, IEnumerable<Person>, double, string>, object> sortKey = DelegateCache.SortKeySelectors.SelectSpouseRowSortKey;
			IEnumerable<Tuple<SpouseLink, IEnumerable<Person>, double, string>> sorted = IsMarriageListSortDescending(GetSettings())
				? rows.OrderByDescending(sortKey)
				: rows.OrderBy(sortKey);
			bool swap = IsMarriageListSwapOrder(GetSettings());
			bool showChildren = ShowMarriageListChildren(GetSettings());
			bool[] columns = { true, true, true, true, true, true, showChildren };
			string[] headers =
			{
				(string)GetReportsPersonResource(),
				(string)GetSpousePartnerResource(),
				(string)GetMarriageDateText(),
				(string)GetMarriagePlaceResource(),
				(string)GetTypeResource(),
				(string)GetStatusResource(),
				Resources.Reports_Children
			};
			XElement table = CreateElement(StringTable.GetString(9844), "", false, Array.Empty<ReportAttribute>());
			AddChildElement(table, BuildStringListElement(headers, columns));
			foreach (Tuple<SpouseLink, IEnumerable<Person>, double, string> row in sorted)
			{
				Person first = swap ? row.Item1.Spouse : row.Item1.Person;
				Person second = swap ? row.Item1.Person : row.Item1.Spouse;
				XElement children = CreateElement(GetReportText(18218), "", false, Array.Empty<ReportAttribute>());
				if (showChildren)
				{
					foreach (Person child in row.Item2)
					{
						AddChildElement(children, BuildPersonDetails(child, false, false));
						AddChildElement(children, BuildEmptyElement());
					}
				}
				Fact marriage = row.Item1.PrimaryMarriage;
				object[] cells =
				{
					BuildPersonDetails(first, false, false),
					BuildPersonDetails(second, false, false),
					marriage != null && PrivacyFilter.IsSpouseFactVisible(row.Item1, marriage) ? ((CustomDate)marriage.FactDate).TextSummary ?? string.Empty : string.Empty,
					marriage != null && PrivacyFilter.IsSpouseFactVisible(row.Item1, marriage) ? row.Item4 ?? string.Empty : string.Empty,
					DelegateCache.SortKeySelectors.SelectPrimaryMarriageType(row) ?? string.Empty,
					DelegateCache.SortKeySelectors.SelectSpouseRelationshipStatus(row) ?? string.Empty,
					children
				};
				AddChildElement(table, BuildListElement(cells, columns, null, false));
			}
			return table;
		}

		/// <summary>
		/// One marriage-list row: the relationship, the couple's children, the marriage date as a
		/// sort value (undated marriages first) and the marriage place.
		/// </summary>
		private static Tuple<SpouseLink, IEnumerable<Person>, double, string> CreateMarriageRow(SpouseLink link)
		{
			IEnumerable<Person> children = link.Person == null || link.Spouse == null
				? Enumerable.Empty<Person>()
				: Telvozo.FamilyTreeQueries.RelationshipQueries.GetChildrenOfOtherParent(link.Person, link.Spouse, true);
			Fact marriage = link.PrimaryMarriage;
			double date = marriage?.FactDate?.DisplayDate?.FirstDate ?? double.MinValue;
			string place = marriage?.PlaceDetails?.Description;
			return Tuple.Create(link, children, date, place);
		}

		/// <summary>
		/// The places report: the events of every person that have a place, kept by whether the
		/// place has coordinates as the settings ask, grouped by place (or by person) and the
		/// groups ordered by name (or by size), each group's events in date order.
		/// </summary>
		private XElement BuildPlacesReport()
		{
			PlaceFilter filter = new PlaceFilter();
			filter.includeWithCoordinates = IsPlacesResolved(GetSettings());
			filter.includeWithoutCoordinates = IsPlacesUnresolved(GetSettings());
			List<ReportDataItem> items = ((FamilyTreeContext)GetDataInstance()).People
				.Where(DelegateCache.SortKeySelectors.IsPersonEligibleForEvents)
				.SelectMany(DelegateCache.SortKeySelectors.SelectPersonFactsForEvents, DelegateCache.SortKeySelectors.PairPersonWithFactForEvents)
				.Where(filter.HasPlaceFilter)
				.Select(DelegateCache.SortKeySelectors.CreateReportDataItem)
				.ToList();
			if (!items.Any())
			{
				return null;
			}
			Func<IGrouping<string, ReportDataItem>, object> groupSort = ((Telvozo.MyFamilyTree.Properties.Settings)GetSettings()).Reports_PlacesSortOrder != default(PlacesColumnSort)
				? (Func<IGrouping<string, ReportDataItem>, object>)DelegateCache.SortKeySelectors.CountGroupItems
				: DelegateCache.SortKeySelectors.SelectGroupKey;
			bool byPerson = GetPlacesGroup(GetSettings()) != default(PlacesGroup);
			Func<ReportDataItem, string> groupKey = byPerson
				? (Func<ReportDataItem, string>)DelegateCache.SortKeySelectors.SelectItemPersonName
				: DelegateCache.SortKeySelectors.SelectItemPlace;
			IEnumerable<IGrouping<string, ReportDataItem>> groups = items.GroupBy(groupKey);
			groups = IsPlacesSortDescending(GetSettings()) ? groups.OrderByDescending(groupSort) : groups.OrderBy(groupSort);

			XElement report = CreateElement(GetReportText(18218), "", false, Array.Empty<ReportAttribute>());
			foreach (IGrouping<string, ReportDataItem> group in groups)
			{
				AddChildElement(report, CreateElement(GetReportText(29572), group.Key ?? string.Empty, false, Array.Empty<ReportAttribute>()));
				foreach (ReportDataItem item in group.Distinct().OrderBy(DelegateCache.SortKeySelectors.SelectItemFixedDate))
				{
					XElement element = CreateElement(GetReportText(18108), "", false, new ReportAttribute[] { (ReportAttribute)DetailStyle });
					element.Add(string.Format(System.Globalization.CultureInfo.CurrentCulture, StringTable.cwao(148962), item.Date?.TextSummary ?? string.Empty));
					element.Add(BuildPersonDetails(item.Person, false, false));
					element.Add(string.Format(System.Globalization.CultureInfo.CurrentCulture, StringTable.cwao(56196), Conversion.RelationshipPhrases.GetLocalizedTag(item.Description)));
					// Grouped by person, the place is not in the heading, so each line names it.
					if (byPerson)
					{
						element.Add(string.Format(System.Globalization.CultureInfo.CurrentCulture, StringTable.cwao(56196), Conversion.RelationshipPhrases.GetInPlaceText(item.Place)));
					}
					element.Add(BuildEmptyElement());
					AddChildElement(report, element);
				}
			}
			return report;
		}

		/// <summary>
		/// One month of the anniversaries calendar as a grid: a row of weekday names from the
		/// calendar's first day of the week, then rows of one week each, with the end days of
		/// the month before and the first days of the month after filling the first and last
		/// rows.
		/// </summary>
		private XElement BuildCalendarElement(IEnumerable<CalendarEntry> entries, CalendarDescriptor descriptor, CalendarDate month)
		{
			CalendarBuilder builder = new CalendarBuilder();
			builder.owner = this;
			builder.calendar = descriptor;
			builder.items = entries;
			builder.referenceDate = month;
			CalendarConversion2.CalendarConverter converter = (CalendarConversion2.CalendarConverter)GetCalendarDescriptorName(descriptor);
			builder.dayOffset = converter.GetMonthsPerYear();
			builder.cycleLength = converter.GetMonthLength();

			double monthStart = converter.GetMonthStartDay(month.Year, month.Month, month.IsLeapMonth);
			int daysInMonth = converter.GetDaysInMonth2(month.Year, month.Month, month.IsLeapMonth);
			// Blank days before the first: from the week's first day to the month's first day,
			// e.g. a week starting on day 0 and a month starting on day 3 gives 3 cells.
			int before = (int)App.MathUtilities.MathHelpers.Modulo(converter.GetRemainderDay(monthStart) - builder.dayOffset, builder.cycleLength);
			int after = (int)App.MathUtilities.MathHelpers.Modulo(builder.cycleLength - converter.GetRemainderDay(monthStart + daysInMonth - 1) + builder.dayOffset - 1, builder.cycleLength);
			int lastDayBefore = converter.FromJulianDay(monthStart - 1).Day;

			IEnumerable<XElement> cells = Enumerable.Range(lastDayBefore - before + 1, before).Select(builder.BuildDayNode)
				.Concat(Enumerable.Range(0, daysInMonth)
					.Select(offset => converter.FromJulianDay(monthStart + offset))
					.Select(builder.ToDayValue)
					.Select(builder.ToDayItem)
					.Select(builder.BuildMonthElement))
				.Concat(Enumerable.Range(1, after).Select(builder.BuildDayElement));

			XElement table = CreateElement(StringTable.GetString(9844), "", false, Array.Empty<ReportAttribute>());
			AddChildElement(table, DelegateCache.SortKeySelectors.CreateWeekElement(Enumerable.Range(0, builder.cycleLength)
				.Select(builder.ToDayOfWeek)
				.Select(builder.FormatDayOfWeek)
				.Select(DelegateCache.SortKeySelectors.CreateDayElement)
				.ToList()));
			foreach (IGrouping<int, XElement> week in cells.Select((cell, index) => Tuple.Create(index / builder.cycleLength, cell)).GroupBy(t => t.Item1, t => t.Item2))
			{
				AddChildElement(table, DelegateCache.SortKeySelectors.CreateWeekElement(week.ToList()));
			}
			return table;
		}

		/// <summary>
		/// One entry in a calendar day: the person (and spouse for a marriage), what happened and
		/// the years since it happened on that day.
		/// </summary>
		private object BuildTimelineEntry(CalendarEntry entry, double day)
		{
			XElement element = CreateElement(GetReportText(18108), "", false, Array.Empty<ReportAttribute>());
			AddChildElement(element, BuildPersonDetails((Person)GetCalendarPerson(entry), false, false));
			if (IsNotEmpty(GetCalendarSpouse(entry)))
			{
				AddChildElement(element, BuildEmptyElement());
				AddChildElement(element, BuildPersonDetails((Person)GetCalendarSpouse(entry), false, false));
			}
			AddChildElement(element, BuildEmptyElement());
			AddChildElement(element, entry.Description ?? string.Empty);
			double years = GetAgeYears(Calculations.AgeCalculator.CalculateAgeBetween(GetCalendarDescriptor2(entry), GetCalendarFixedDate(entry), day));
			AddChildElement(element, BuildEmptyElement());
			AddChildElement(element, FormatMessage3(GetCurrentCulture(), GetYearsSinceEventResource(), years));
			return element;
		}

		/// <summary>
		/// The anniversaries list: the birthdays of the living, the death days of the deceased,
		/// the birthdays of the deceased and the wedding days of current couples, as the
		/// calendar settings ask, in the order of the year (month, then day), each with the years
		/// since it happened.
		/// </summary>
		internal XElement BuildAnniversariesReport()
		{
			List<CalendarEntry> entries = new List<CalendarEntry>();
			if (ShowBirthdayCalendarDeaths(GetSettings()))
			{
				entries.AddRange(((FamilyTreeContext)GetDataInstance()).People
					.Where(DelegateCache.SortKeySelectors.IsPersonDeceasedInRange)
					.Select(DelegateCache.SortKeySelectors.PairPersonWithDeathDate)
					.Select(DelegateCache.SortKeySelectors.CreateDeathDateRow));
			}
			if (((Telvozo.MyFamilyTree.Properties.Settings)GetSettings()).Reports_BirthdayCalendarShowBirthdays)
			{
				entries.AddRange(((FamilyTreeContext)GetDataInstance()).People
					.Where(DelegateCache.SortKeySelectors.IsPersonDeathInRange)
					.Select(DelegateCache.SortKeySelectors.PairPersonWithBirthDate)
					.Select(DelegateCache.SortKeySelectors.CreateBirthDateRow));
			}
			if (ShowBirthdayCalendarBirthdays(GetSettings()))
			{
				entries.AddRange(((FamilyTreeContext)GetDataInstance()).People
					.Where(DelegateCache.SortKeySelectors.IsPersonBornInRange)
					.Select(DelegateCache.SortKeySelectors.PairPersonWithBirthDateForRange)
					.Select(DelegateCache.SortKeySelectors.CreateBirthDateRangeRow));
			}
			if (ShowBirthdayCalendarMarriages(GetSettings()))
			{
				entries.AddRange(((FamilyTreeContext)GetDataInstance()).Relationships
					.OfType<SpouseLink>()
					.Select(DelegateCache.SortKeySelectors.PairSpouseLinkWithPerson)
					.Select(DelegateCache.SortKeySelectors.CreateSpouseLinkSelection)
					.Select(DelegateCache.SortKeySelectors.CreateMarriageSelection)
					.Where(DelegateCache.SortKeySelectors.IsCurrentLivingCouple)
					.Select(DelegateCache.SortKeySelectors.CreateMarriageDateSelection)
					.Select(DelegateCache.SortKeySelectors.BuildHusbandWifeEvent));
			}
			// Only dates that can be placed in the year are listed.
			List<CalendarEntry> dated = entries
				.Where(entry => CalendarSection.IsDisplayable(entry.Date))
				.OrderBy(entry => entry.Month)
				.ThenBy(entry => entry.Day)
				.ToList();
			if (!dated.Any())
			{
				return null;
			}
			string[] headers = { Resources.Reports_Date, Resources.Reports_Name, (string)GetEventsResource(), (string)GetYearsSinceEventResource() };
			XElement table = CreateElement(StringTable.GetString(9844), "", false, Array.Empty<ReportAttribute>());
			AddChildElement(table, BuildStringListElement(headers, null));
			double today = CalendarConversion2.CalendarConverter.GetCurrentJulianDay();
			foreach (CalendarEntry entry in dated)
			{
				XElement names = CreateElement(GetReportText(18218), "", false, Array.Empty<ReportAttribute>());
				AddChildElement(names, BuildPersonDetails((Person)GetCalendarPerson(entry), false, false));
				if (IsNotEmpty(GetCalendarSpouse(entry)))
				{
					AddChildElement(names, BuildEmptyElement());
					AddChildElement(names, BuildPersonDetails((Person)GetCalendarSpouse(entry), false, false));
				}
				double years = GetAgeYears(Calculations.AgeCalculator.CalculateAgeBetween(GetCalendarDescriptor2(entry), GetCalendarFixedDate(entry), today));
				object[] row =
				{
					entry.Date.TextSummary ?? string.Empty,
					names,
					entry.Description ?? string.Empty,
					years.ToString((IFormatProvider)GetCurrentCulture())
				};
				AddChildElement(table, BuildListElement(row, null, null, false));
			}
			return table;
		}

		/// <summary>
		/// The sources report: for each source, by title, its details, the events it records,
		/// the repositories that hold it and every citation of it in the tree (of people, facts,
		/// associations, names, relationships and files) with what it is attached to.
		/// </summary>
		internal XElement BuildSourcesReport()
		{
			List<Source> sources = ((FamilyTreeContext)GetDataInstance()).Sources
				.OrderBy(source => (string)GetSourceDisplayTitle(source))
				.ToList();
			if (!sources.Any())
			{
				return null;
			}
			List<ReportRow> citations = BuildCitationRows();
			XElement report = CreateElement(GetReportText(18218), "", false, Array.Empty<ReportAttribute>());
			foreach (Source source in sources)
			{
				AddChildElement(report, CreateElement(GetReportText(29572), (string)GetSourceDisplayTitle(source) ?? string.Empty, false, Array.Empty<ReportAttribute>()));

				// Details: one label and value row per filled field.
				XElement details = CreateElement(StringTable.GetString(9844), "", false, Array.Empty<ReportAttribute>());
				AddChildElement(details, BuildStringListElement(new[] { (string)GetSourceDetailsResource(), string.Empty }, null));
				AddSourceDetail(details, Resources.Reports_Author, GetSourceAuthor(source));
				AddSourceDetail(details, Resources.Reports_PublicationFacts, GetSourcePublisher(source));
				AddSourceDetail(details, (string)GetResponsibleAgencyResource(), GetSourceResponsibleAgency(source));
				AddSourceDetail(details, (string)GetTextResource(), source.Text);
				foreach (SourceDataEvent dataEvent in source.DataEvents ?? Enumerable.Empty<SourceDataEvent>())
				{
					object date = GetSourceEventDatePeriod(dataEvent);
					object place = GetSourceEventPlaceDetails(dataEvent);
					string[] parts =
					{
						date == null ? null : (string)GetCustomDateSummary(date),
						place == null ? null : (string)GetPlaceDescription(place)
					};
					AddSourceDetail(details, GetEnumLabel(GetSourceEventDescriptor(dataEvent), null, null, null), string.Join(StringTable.GetString(20150), parts.Where(part => !string.IsNullOrWhiteSpace(part))));
				}
				if (details.Elements().Count() > 1)
				{
					AddChildElement(report, details);
				}

				// Repositories.
				if (source.Repositories != null && source.Repositories.Any())
				{
					AddChildElement(report, CreateElement(GetReportText(18108), (string)GetSourceRepositoriesResource(), false, Array.Empty<ReportAttribute>()));
					XElement repositories = CreateElement(StringTable.GetString(9844), "", false, Array.Empty<ReportAttribute>());
					AddChildElement(repositories, BuildStringListElement(new[] { Resources.Reports_Repository, (string)GetCallNumberResource(), (string)GetTypeResource() }, null));
					foreach (SourceRepositoryCitation holding in source.Repositories)
					{
						Repository repository = ((FamilyTreeContext)GetDataInstance()).Repositories.Find((string)GetCitationRepository(holding));
						object[] row =
						{
							repository == null ? string.Empty : GetRepositoryDisplayTitle(repository) ?? string.Empty,
							GetCitationCallNumber(holding) ?? string.Empty,
							GetEnumLabel(holding.MultimediaType, (string)GetCitationCustomMultimediaType(holding), MultimediaType.Custom, null) ?? string.Empty
						};
						AddChildElement(repositories, BuildListElement(row, null, null, false));
					}
					AddChildElement(report, repositories);
				}

				// Citations of this source.
				SourceFilter filter = new SourceFilter();
				filter.source = source;
				List<ReportRow> cited = citations.Where(filter.HasSourceCitation).ToList();
				if (cited.Any())
				{
					AddChildElement(report, CreateElement(GetReportText(18108), (string)GetCitationsResource(), false, Array.Empty<ReportAttribute>()));
					XElement table = CreateElement(StringTable.GetString(9844), "", false, Array.Empty<ReportAttribute>());
					AddChildElement(table, BuildStringListElement(new[] { (string)GetTypeResource(), Resources.Reports_Name, Resources.Reports_Details }, null));
					foreach (ReportRow row in cited)
					{
						Person person = (row.MarriedAt ?? row.DiedAt ?? row.BornAt) as Person;
						object[] cells =
						{
							GetRowType(row) ?? string.Empty,
							person != null ? (object)BuildPersonDetails(person, false, false) : ReportRow.GetItemName(row.BornAt),
							((Citation)row.Item).Page ?? string.Empty
						};
						AddChildElement(table, BuildListElement(cells, null, null, false));
					}
					AddChildElement(report, table);
				}
				AddChildElement(report, BuildEmptyElement());
			}
			return report;
		}

		private static void AddSourceDetail(XElement details, string label, object value)
		{
			if (IsBlank(value))
			{
				return;
			}
			AddChildElement(details, BuildListElement(new object[] { label ?? string.Empty, value }, null, null, false));
		}

		/// <summary>
		/// Every citation in the tree as a row: the citation is the item, what carries it is
		/// attached, and the type names the kind of carrier.
		/// </summary>
		private List<ReportRow> BuildCitationRows()
		{
			FamilyTreeContext data = (FamilyTreeContext)GetDataInstance();
			List<ReportRow> rows = new List<ReportRow>();
			rows.AddRange(data.People
				.Where(DelegateCache.SortKeySelectors.IsPersonEligibleForCitations)
				.SelectMany(DelegateCache.SortKeySelectors.SelectPersonCitations, DelegateCache.SortKeySelectors.CreatePersonCitationRow));
			rows.AddRange(data.People
				.Where(DelegateCache.SortKeySelectors.IsPersonEligibleForFactCitations)
				.SelectMany(DelegateCache.SortKeySelectors.SelectPersonFactsForCitations, DelegateCache.SortKeySelectors.PairPersonWithFactForCitations)
				.SelectMany(DelegateCache.SortKeySelectors.SelectFactCitations, DelegateCache.SortKeySelectors.CreateFactCitationRow));
			rows.AddRange(data.People
				.Where(DelegateCache.SortKeySelectors.IsPersonIncludedForFacts)
				.SelectMany(DelegateCache.SortKeySelectors.SelectPersonFactsForRows, DelegateCache.SortKeySelectors.PairPersonWithFactForRows)
				.SelectMany(DelegateCache.SortKeySelectors.SelectFactAssociations, DelegateCache.SortKeySelectors.PairFactWithAssociation)
				.SelectMany(DelegateCache.SortKeySelectors.SelectAssociationCitations, DelegateCache.SortKeySelectors.CreateAssociationCitationRow));
			rows.AddRange(data.People
				.Where(DelegateCache.SortKeySelectors.IsPersonEligibleForNameRows)
				.SelectMany(DelegateCache.SortKeySelectors.SelectPersonNames, DelegateCache.SortKeySelectors.PairPersonWithName)
				.SelectMany(DelegateCache.SortKeySelectors.SelectNameCitations, DelegateCache.SortKeySelectors.CreateNameCitationRow));
			rows.AddRange(data.Relationships
				.OfType<SpouseLink>()
				.Select(DelegateCache.SortKeySelectors.SelectSpouseLinkForCitations)
				.Where(DelegateCache.SortKeySelectors.IsSpouseLinkEligible)
				.SelectMany(DelegateCache.SortKeySelectors.SelectSpouseLinkCitations, DelegateCache.SortKeySelectors.CreateSpouseCitationRow));
			rows.AddRange(data.People
				.Where(DelegateCache.SortKeySelectors.IsPersonEligibleForAssociations)
				.SelectMany(DelegateCache.SortKeySelectors.SelectPersonAssociations, DelegateCache.SortKeySelectors.PairPersonWithAssociation)
				.SelectMany(DelegateCache.SortKeySelectors.SelectPersonAssociationCitations, DelegateCache.SortKeySelectors.CreatePersonAssociationCitationRow));
			rows.AddRange(data.Multimedia
				.Where(DelegateCache.SortKeySelectors.IsFileNeedingCitations)
				.SelectMany(DelegateCache.SortKeySelectors.SelectFileCitations, DelegateCache.SortKeySelectors.CreateFileCitationRow));
			return rows;
		}

		/// <summary>
		/// The DNA report of the selected person: each Y-chromosome, mitochondrial and autosomal
		/// test with its name and description, haplogroup, and its SNP, STR and region tables;
		/// null when the person has no test.
		/// </summary>
		internal XElement BuildDnaReport()
		{
			Person person = (Person)GetSelectedPerson(reportContext);
			if (!IsNotEmpty(person) || !PrivacyFilter.IsPersonVisible(person))
			{
				return null;
			}
			Biology biology = (Biology)GetPersonBiology(person);
			XElement report = CreateElement(GetReportText(18218), "", false, Array.Empty<ReportAttribute>());
			foreach (YDNA test in biology.YDNA)
			{
				AddChildElement(report, CreateElement(GetReportText(29572), (string)GetYChromosomeDnaText(), false, Array.Empty<ReportAttribute>()));
				AddChildElement(report, BuildDnaTestDetails(test, GetYDnaHaplogroup(test)));
				AddDnaTable(report, (string)GetSnpsText(), new[] { (string)GetRsidText(), (string)GetChromosomeText(), (string)GetPositionText(), (string)GetGenotypeText() },
					test.SNPs.Select(snp => new object[] { GetYDnaSnpRsid(snp), GetYDnaSnpChromosome(snp), snp.Position, snp.Genotype }));
				AddDnaTable(report, (string)GetShortTandemRepeatsText(), new[] { (string)GetMarkerText(), (string)GetRepeatsText() },
					test.STRs.Select(str => new object[] { GetYDnaStrMarker(str), str.Repeats }));
			}
			foreach (MtDNA test in biology.MtDNA)
			{
				AddChildElement(report, CreateElement(GetReportText(29572), (string)GetMitochondrialDnaText(), false, Array.Empty<ReportAttribute>()));
				XElement details = BuildDnaTestDetails(test, GetMtDnaHaplogroup(test));
				AddSourceDetail(details, (string)GetDifferencesFromText(), GetReferenceSample(test));
				AddSourceDetail(details, (string)GetFullSequenceText(), GetFullSequence(test));
				AddChildElement(report, details);
				// The differences are listed by region: the two hypervariable regions, then the
				// coding region.
				AddDnaTable(report, (string)GetHvr1Text(), new[] { (string)GetRegionText() },
					test.SNPs.Where(DelegateCache.SortKeySelectors.IsRegionMatch).Select(snp => new object[] { DelegateCache.SortKeySelectors.GetSnpDifference(snp) }));
				AddDnaTable(report, (string)GetHvr2Text(), new[] { (string)GetRegionText() },
					test.SNPs.Where(DelegateCache.SortKeySelectors.IsMutationMatch).Select(snp => new object[] { DelegateCache.SortKeySelectors.GetSnpDifferenceText(snp) }));
				AddDnaTable(report, (string)GetCodingRegionText(), new[] { (string)GetRegionText() },
					test.SNPs.Where(DelegateCache.SortKeySelectors.IsDifferenceMatch).Select(snp => new object[] { DelegateCache.SortKeySelectors.GetDifferenceValue(snp) }));
			}
			foreach (AtDNA test in biology.AtDNA)
			{
				AddChildElement(report, CreateElement(GetReportText(29572), Resources.Reports_AutosomalDNA, false, Array.Empty<ReportAttribute>()));
				AddChildElement(report, BuildDnaTestDetails(test, null));
				AddDnaTable(report, (string)GetSnpsText(), new[] { (string)GetRsidText(), (string)GetChromosomeText(), (string)GetPositionText(), (string)GetGenotypeText() },
					test.SNPs.Select(snp => new object[] { GetAtDnaSnpRsid(snp), GetAtDnaSnpChromosome(snp), GetAtDnaSnpPosition(snp), snp.Genotype }));
				AddDnaTable(report, (string)GetShortTandemRepeatsText(), new[] { (string)GetMarkerText(), (string)GetRepeatsText() },
					test.STRs.Select(str => new object[] { GetAtDnaStrMarker(str), str.Repeats }));
			}
			return report.HasElements ? report : null;
		}

		/// <summary>
		/// A label and value table of a DNA test's name, description, haplogroup and notes.
		/// </summary>
		private static XElement BuildDnaTestDetails(DNATest test, object haplogroup)
		{
			XElement details = CreateElement(StringTable.GetString(9844), "", false, Array.Empty<ReportAttribute>());
			AddSourceDetail(details, (string)GetTestNameText(), GetDnaTestName(test));
			AddSourceDetail(details, (string)GetTestDescriptionText(), GetDnaTestDescription(test));
			AddSourceDetail(details, (string)GetHaplogroupText(), haplogroup);
			XElement notes = BuildFormattedTextList(((NoteCollection)GetDnaTestNotes(test))?.Notes ?? Enumerable.Empty<IFormattedText>());
			if (notes != null)
			{
				AddChildElement(details, BuildListElement(new object[] { (string)GetNotesResource(), notes }, null, null, false));
			}
			return details;
		}

		/// <summary>
		/// A caption and a table of the given rows, left out when there are no rows.
		/// </summary>
		private static void AddDnaTable(XElement report, string caption, string[] headers, IEnumerable<object[]> rows)
		{
			List<object[]> list = rows.ToList();
			if (!list.Any())
			{
				return;
			}
			AddChildElement(report, CreateElement(GetReportText(18108), caption, false, Array.Empty<ReportAttribute>()));
			XElement table = CreateElement(StringTable.GetString(9844), "", false, Array.Empty<ReportAttribute>());
			AddChildElement(table, BuildStringListElement(headers, null));
			foreach (object[] row in list)
			{
				AddChildElement(table, BuildListElement(row.Select(cell => cell ?? string.Empty), null, null, false));
			}
			AddChildElement(report, table);
		}

		/// <summary>
		/// The phonetic surname list: each surname of the tree with the number of people who
		/// bear it and its Soundex and Metaphone keys, so names that sound alike can be found by
		/// their equal keys. Keys of different encoders are not comparable with each other.
		/// </summary>
		internal XElement BuildPhoneticSurnameReport()
		{
			List<IGrouping<string, Person>> surnames = ((FamilyTreeContext)GetDataInstance()).People
				.Where(DelegateCache.SortKeySelectors.HasNonEmptyName)
				.GroupBy(person => (string)TrimString(DelegateCache.SortKeySelectors.GetNameString(person)))
				.OrderBy(group => group.Key)
				.ToList();
			if (!surnames.Any())
			{
				return null;
			}
			string[] headers = { Resources.Reports_Name, (string)GetCountResource(), Resources.Reports_Soundex, (string)GetMetaphoneResource() };
			XElement table = CreateElement(StringTable.GetString(9844), "", false, Array.Empty<ReportAttribute>());
			AddChildElement(table, BuildStringListElement(headers, null));
			foreach (IGrouping<string, Person> surname in surnames)
			{
				object[] row =
				{
					surname.Key,
					surname.Count().ToString((IFormatProvider)GetCurrentCulture()),
					GetSerializedForm(surname.Key) ?? string.Empty,
					GenerateMetaphone(surname.Key) ?? string.Empty
				};
				AddChildElement(table, BuildListElement(row, null, null, false));
			}
			return table;
		}

		/// <summary>
		/// The relationship of person to relative as a sentence, from five paths between them:
		/// by blood (natural parents), by marriage (lines and spouses), step (all parent links),
		/// other (primary child links) and step by marriage (none is walked for it). A path is
		/// empty when the two are not related along it.
		/// </summary>
		private static string GetRelationshipText(Person person, Person relative)
		{
			return (string)CalculateRelationshipFromFive(
				GetRelationshipPath(person, relative, RelationshipCalculationMode.Consanguinity),
				GetRelationshipPath(person, relative, RelationshipCalculationMode.LineageAndSpouses),
				GetRelationshipPath(person, relative, RelationshipCalculationMode.FullLineage),
				GetRelationshipPath(person, relative, RelationshipCalculationMode.Lineage),
				default(Gating.GuardState),
				person,
				relative);
		}

		/// <summary>
		/// The path between two people along one kind of link: the generations between them
		/// (removal), how far it goes sideways (the nearer person's generation from the common
		/// ancestor) and whether the first person is on the descending side.
		/// </summary>
		private static Gating.GuardState GetRelationshipPath(Person person, Person relative, RelationshipCalculationMode mode)
		{
			CRResult result = RelationshipCalculationHelper.GetCRResult(person, relative, mode);
			if (!result.IsRelated || !result.ShouldBeMeasured)
			{
				return default(Gating.GuardState);
			}
			return new Gating.GuardState(result.R, result.C, result.Shortened());
		}

		/// <summary>
		/// The kinship list: every visible person related to the selected person, with the
		/// relationship, by sort name (reversed when the settings say so).
		/// </summary>
		internal XElement BuildKinshipReport()
		{
			Person selected = (Person)GetSelectedPerson(reportContext);
			if (!IsNotEmpty(selected))
			{
				return null;
			}
			List<Tuple<Person, string>> rows = ((FamilyTreeContext)GetDataInstance()).People
				.Where(PrivacyFilter.IsPersonVisible)
				.Where(person => person.Id != selected.Id)
				.Select(person => Tuple.Create(person, GetRelationshipText(person, selected)))
				.Where(row => !string.IsNullOrWhiteSpace(row.Item2) && !StringEquals(row.Item2, GetNotRelatedText()))
				.OrderBy(row => GetFormattedName(row.Item1, NameTypeOption.Sort))
				.ToList();
			if (GetKinshipSortDescending(GetSettings()))
			{
				rows.Reverse();
			}
			if (!rows.Any())
			{
				return null;
			}
			XElement table = CreateElement(StringTable.GetString(9844), "", false, Array.Empty<ReportAttribute>());
			AddChildElement(table, BuildStringListElement(new[] { Resources.Reports_Name, (string)GetRelationshipToCurrentPersonText() }, null));
			foreach (Tuple<Person, string> row in rows)
			{
				AddChildElement(table, BuildListElement(new object[] { BuildPersonDetails(row.Item1, false, false), row.Item2 }, null, null, false));
			}
			return table;
		}
	}
}
