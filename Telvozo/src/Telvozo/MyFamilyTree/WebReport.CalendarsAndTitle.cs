namespace Telvozo.MyFamilyTree
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Runtime.CompilerServices;
	using System.Xml.Linq;

	using MyFamilyTreeLocalization;
	using Properties;
	using static Extensions;

	using Resources = MyFamilyTreeLocalization.Properties.Resources;

	#region WebReport
	internal partial class WebReport
	{
		/// <summary>
		/// Returns null when the selected person fails the privacy check or their story has no
		/// visible text, so the caller can leave the section out; otherwise the story text is
		/// wrapped in an "html" element.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private XElement CreateMainElement()
		{
			Person person;
			string html;

			person = this._options.SelectedPerson;

			// The privacy check comes before the story is read, so a hidden person's text is never
			// fetched or emitted.
			if (!PrivacyHelper.IsPersonVisible(person))
				return null;

			html = RichTextHelper.GetAllText(person.Story);

			if (string.IsNullOrWhiteSpace(html))
				return null;

			return HTMLOutput("html", html, false);
		}

		/// <summary>
		/// Always returns a div, even an empty one; each part is added only when its builder
		/// returned non-null, headed by an h2 made of a resource string and the selected person's
		/// full name.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private XElement CreateWitnessesElement()
		{
			var witnesses = this.CreateWitnessesToEventsElement();
			var events = this.CreateWitnessedEventsElement();
			var content = HTMLOutput("div", "", false);

			if (witnesses != null)
			{
				var subtitle = HTMLOutput("h2", string.Format("{0} {1}", Resources.Reports_WitnessesToEventsInvolving, this._options.SelectedPerson.PrimaryName.FullNamesFullSurname), false);

				content.Add(subtitle);
				content.Add(HTMLLineBreak());
				content.Add(witnesses);
				content.Add(HTMLLineBreak());
			}

			if (events != null)
			{
				var subtitle = HTMLOutput("h2", string.Format("{0} {1}", Resources.Reports_EventsWitnessedBy, this._options.SelectedPerson.PrimaryName.FullNamesFullSurname), false);

				content.Add(subtitle);
				content.Add(HTMLLineBreak());
				content.Add(events);
				content.Add(HTMLLineBreak());
			}

			return content;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private XElement CreateBirthdaysAndAnniversariesElement()
		{
			var people = new List<WebReport.CalendarItem>();
			var hideLivingPeople = Settings.Default.Reports_HideLivingPeople;
			var calendar = CalendarHelper.GetCalendar(this._options.CalendarDescriptor);
			// The year comes from the Reports_CalendarYear setting, and the date is built as month
			// 1, day 1 in the calendar's current era; its Year then picks which months are listed.
			var firstDayOfYear = calendar.ToDate(Settings.Default.Reports_CalendarYear, 1d, 1, calendar.CurrentEra, false, false);
			var firstDaysOfMonths = DateHelpers.FirstDaysOfMonths(this._options.CalendarDescriptor, (int)firstDayOfYear.Year).ToList();
			var firstDateOfCalendar = DateHelpers.GetFixedDate(this._options.CalendarDescriptor, firstDaysOfMonths.First());

			// With Reports_HideLivingPeople on, neither births nor marriages are collected, so
			// every month still renders but with no entries.
			if (Settings.Default.Reports_BirthdayCalendarShowBirthdays && !hideLivingPeople)
			{
				// Only people with a primary name and a birth whose date has a FirstDate are kept;
				// the "Birthday" tag must match the string CreateCalendarCell compares against.
				var births = from person in Data.Instance.People
							 where person.PrimaryName != null && person.Birth != null
							 let customDate = person.Birth.Date
							 where customDate != null && customDate.FirstDate != null
							 select new WebReport.CalendarItem(person, customDate, "Birthday");

				people.AddRange(births);
			}

			if (Settings.Default.Reports_BirthdayCalendarShowMarriages && !hideLivingPeople)
			{
				// A family qualifies only when it has both spouses and a primary marriage with a
				// dated FirstDate; each marriage becomes one "Wedding" item holding husband and
				// wife.
				var marriages = from family in Data.Instance.Family.AllFamilies
								let male = family.Husband
								let female = family.Wife
								let relationship = family.SpouseRelationship
								let marriage = relationship != null ? relationship.PrimaryMarriage : null
								where marriage != null && male != null && female != null
								let customDate = marriage.Date
								where customDate != null && customDate.FirstDate != null
								select new WebReport.CalendarItem(male, female, customDate, "Wedding");

				people.AddRange(marriages);
			}

			// The query is deferred, so CreateCalendar runs for each month only as the foreach
			// below enumerates it, and each call receives the full people list.
			var firstDaysOfMonthsWithLists = from firstDayOfMonth in firstDaysOfMonths
											 let calendarTable = this.CreateCalendar(people, this._options.CalendarDescriptor, firstDayOfMonth)
											 select new
											 {
												 FirstDayOfMonth = firstDayOfMonth,
												 Data = calendarTable
											 };

			var report = HTMLOutput("div", "", false);
			report.Add(HTMLLineBreak());

			foreach (var firstDayOfMonthWithList in firstDaysOfMonthsWithLists)
			{
				var monthClass = new WebReport.HTMLAttribute("class", "container-fluid report");
				var monthHeader = HTMLOutput("div", null, false, monthClass);

				if (Data.Instance.Family.FamilyProperties.HasFamilyCrest && Settings.Default.Reports_ShowFamilyCrest)
				{
					monthHeader.Add(InsertImage(Data.Instance.Family.FamilyProperties.FamilyCrest.FullyQualifiedPath, "image-responsive image-fluid family-crest float-end d-none d-sm-inline img-fluid", "Family Crest", ""));
				}

				// The month heading is rebuilt from the month's year, month, era and leap-month
				// flag with the day forced to 1, then converted to a fixed date for FormatEpoch.
				var monthStart = DateHelpers.GetFixedDate(this._options.CalendarDescriptor, new Date(firstDayOfMonthWithList.FirstDayOfMonth.Year, firstDayOfMonthWithList.FirstDayOfMonth.Month, 1d, firstDayOfMonthWithList.FirstDayOfMonth.Era, firstDayOfMonthWithList.FirstDayOfMonth.IsLeapMonth, null));

				monthHeader.Add(HTMLOutput("h1", DateFormatter.FormatEpoch(monthStart, this._options.CalendarDescriptor, false, true, 1), false));

				report.Add(monthHeader);
				report.Add(HTMLLineBreak());
				report.Add(HTMLLineBreak());
				report.Add(firstDayOfMonthWithList.Data);
				report.Add(HTMLLineBreak());
			}

			return report;
		}

		/// <summary>
		/// Builds one month as a table of weeks. The leading blanks are (dayOfWeekFirst -
		/// firstDayOfWeek) mod daysInWeek, and the trailing blanks are (daysInWeek - dayOfWeekLast
		/// + firstDayOfWeek - 1) mod daysInWeek. For example, take a 7-day week that starts on day
		/// 0 and a 31-day month that begins on weekday 3 and ends on weekday 5. That gives 3
		/// leading and 1 trailing blank, so 35 cells, which is five full rows.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private XElement CreateCalendar(IEnumerable<WebReport.CalendarItem> items, CalendarDescriptor descriptor, Date date)
		{
			var firstDayOfWeek = DateHelpers.GetFirstDayOfWeek(descriptor);
			var daysInWeek = DateHelpers.GetDaysInWeek(descriptor, (int)date.Month, (int)date.Year);
			var daysInDisplayMonth = DateHelpers.GetDaysInMonth(descriptor, date).ToList();
			var firstDisplayed = DateHelpers.GetFixedDate(descriptor, daysInDisplayMonth.First());
			var lastDisplayed = DateHelpers.GetFixedDate(descriptor, daysInDisplayMonth.Last());
			var dayOfWeekFirst = DateHelpers.GetDayOfWeek(descriptor, firstDisplayed.Value);
			var dayOfWeekLast = DateHelpers.GetDayOfWeek(descriptor, lastDisplayed.Value);
			var previousMonthCells = Enumerable
				.Range(0, (int)MathExtensions.Modulo(dayOfWeekFirst - firstDayOfWeek, daysInWeek))
				.Select(index => new XElement("td", string.Empty));
			var daysInMonth = daysInDisplayMonth
				.Select(day => this.CreateCalendarDayCell(day, descriptor, items));
			var nextMonthCells = Enumerable
				.Range(0, (int)MathExtensions.Modulo(daysInWeek - dayOfWeekLast + firstDayOfWeek - 1, daysInWeek))
				.Select(index => new XElement("td", string.Empty));
			var daysToDisplay = previousMonthCells.Concat(daysInMonth).Concat(nextMonthCells);
			// Rotates the weekday names to begin at the calendar's first day. With firstDayOfWeek
			// 1 and 7 days, the indices run 1,2,3,4,5,6,0.
			var header = Enumerable
				.Range(0, daysInWeek)
				.Select(index => new
				{
					Index = index,
					DayOfWeek = (firstDayOfWeek + index) % daysInWeek
				})
				.Select(a => DateHelpers.GetDayOfWeekName(descriptor, a.DayOfWeek));
			var tr1 = new XElement("thead", new XElement("tr", header.Select(a => new XElement("th", a))));
			// Batch splits the padded cell sequence into groups of daysInWeek, and each group
			// becomes one tr.
			var tr2 = new XElement("tbody", CollectionExtensions.Batch(daysToDisplay, daysInWeek).Select(week => new XElement("tr", week)));

			return new XElement("table",
				new XAttribute("class", "table border"),
				tr1,
				tr2);
		}

		/// <summary>
		/// Formats a birthday as "name - N years" or a wedding as "husband &amp; wife - N years". N
		/// is the Years part of the age from the item's year offset to the given date. Any other
		/// tag leaves a cell holding only a space.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private XElement CreateCalendarCell(WebReport.CalendarItem item, double date)
		{
			string personSpouse = string.Empty;
			string years = string.Empty;
			string icon = string.Empty;
			string siteRoot;
			string imageFolder;
			XElement cell;

			if (item.Tag == "Birthday")
			{
				years = string.Format("- {0} years", AgeCalculator.CalculateAgeBetweenDates(this._options.CalendarDescriptor, item.CalculateYearOffset(), date).Years);
				personSpouse = item.Person.PrimaryName.FirstNameSurname;
				icon = "Images/Icons/Birthday.png";
			}
			else if (item.Tag == "Wedding")
			{
				years = string.Format("- {0} years", AgeCalculator.CalculateAgeBetweenDates(this._options.CalendarDescriptor, item.CalculateYearOffset(), date).Years);
				personSpouse = string.Format("{0} & {1}", item.Person.PrimaryName.FirstNameSurname, item.Spouse.PrimaryName.FirstNameSurname);
				icon = "Images/Icons/Wedding.png";
			}

			cell = new XElement("td", string.Format("{0} {1}", personSpouse, years));

			siteRoot = this._options.GetImageLocation().Root;
			imageFolder = this._options.GetImageLocation().Folder;

			// The icon is added only when both the image root and the folder are present;
			// otherwise the cell is returned as text alone.
			if (string.IsNullOrWhiteSpace(siteRoot))
				return cell;

			if (string.IsNullOrEmpty(imageFolder))
				return cell;

			// The icon URL is the root, then the folder, then the relative icon path, joined with
			// no separator added, so root and folder must carry their own slashes.
			icon = string.Concat(string.Concat(siteRoot, imageFolder), icon);
			cell.Add(InsertImage(icon, "calendar-icon", string.Empty, ""));

			return cell;
		}

		/// <summary>
		/// Assembles the header div in a fixed order: optional family crest, the h1 title, the
		/// optional current-date span, the h3 heading, then a line break.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private XElement CreateTitle()
		{
			string reportTitle;
			WebReport.HTMLAttribute mainClass;
			WebReport.HTMLAttribute subtitleClass;
			XElement main;
			XElement title;
			XElement subtitle;
			double currentDaysSinceEpoch;

			reportTitle = this._options.ReportTitle;

			// A title longer than 500 characters is cut by Remove(501), so a 600-character title
			// keeps its first 501 characters.
			if (!string.IsNullOrEmpty(reportTitle) && reportTitle.Length > 500)
				reportTitle = reportTitle.Remove(501);

			mainClass = new WebReport.HTMLAttribute("class", "container-fluid report");
			main = HTMLOutput("div", null, false, mainClass);

			if (Data.Instance.Family.FamilyProperties.HasFamilyCrest && Settings.Default.Reports_ShowFamilyCrest)
			{
				main.Add(InsertImage(Data.Instance.Family.FamilyProperties.FamilyCrest.FullyQualifiedPath, "image-responsive image-fluid family-crest float-end d-none d-sm-inline img-fluid", "Family Crest", ""));
			}

			title = HTMLOutput("h1", reportTitle, false);
			subtitle = HTMLOutput("h3", this._options.ReportHeading, false);

			main.Add(title);

			if (Settings.Default.Reports_ShowDate)
			{
				subtitleClass = new WebReport.HTMLAttribute("class", "subtitle text-muted");
				// NowAsDouble gives the current moment as a day count, which FormatEpoch renders
				// in the report's selected calendar.
				currentDaysSinceEpoch = DateHelpers.NowAsDouble();

				main.Add(HTMLOutput("span",
					DateFormatter.FormatEpoch(currentDaysSinceEpoch, this._options.CalendarDescriptor, false, false, 1),
					false,
					subtitleClass));
			}

			main.Add(subtitle);
			main.Add(HTMLLineBreak());

			return main;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static XElement CreateCopyright()
		{
			WebReport.HTMLAttribute copyrightClass;
			XElement main;

			copyrightClass = new WebReport.HTMLAttribute("class", "container copyright text-muted");
			main = HTMLOutput("span", null, false, copyrightClass);

			main.Add(HTMLLineBreak());
			main.Add(Resources.Printing_Footer);
			main.Add(HTMLLineBreak());
			main.Add(string.Format(LocalizationManager.CurrentUICulture, Resources.Printing_Copyright, DateTime.Now.Year));

			return main;
		}
	}
	#endregion
}
