/*
 * Implements Hebrew calendar arithmetic on top of CalendarConverterBase and supplies the month,
 * day and era names it displays. The static constructor builds one shared CalendarDefinition and
 * two shared name tables before any instance exists. Conversions run through a chain of helpers:
 * mean-conjunction time, then elapsed days to the new year, then the postponement delay, then the
 * first day of the year, then year and month lengths, and finally day numbers and dates. Months
 * run from 7 to the last month of the year and then 1 to 6. EnableGenericPublisher swaps the
 * static consumerParam table, so a culture change made through one instance is seen by every
 * instance.
 */
using Telvozo.Authentication;
using static Telvozo.Authentication.CalendarDateFormatter;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization;
using Telvozo.Stubs;
using MyFamilyTree.Messages;
using MyFamilyTree.Workers;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace MyFamilyTree.Configurations
{
	/// <summary>
	/// Hebrew calendar support: date conversions, leap years, month lengths and localized names.
	/// </summary>
	class HebrewCalendarConverter : CalendarConverterBase
	{
		/// <summary>
		/// Runs once per type before first use. It fills the calendar definition: epoch, year
		/// starting at month 7, a seven-day week starting at index 0, 12 months in a common year
		/// and 13 in a leap year.
		/// </summary>
		static HebrewCalendarConverter()
		{
			VisitSupportedField();
			var messages = new CalendarDefinition();
			// TestSupportedField returns an object by numeric id, and each result is cast to
			// string here and below.
			GetSupportedField(messages, TestSupportedField(47026));
			SearchSupportedField(messages, -1373427);
			SetupSupportedField(messages, 7);
			ComputeSupportedField(messages, 0);
			PushSupportedField(messages, 7);
			RunSupportedField(messages, 12);
			FillSupportedField(messages, 13);
			PrintSupportedField(messages, 13);
			_VisitorParam = messages;

			// Builds the default name tables. Month arrays hold 14 entries with an empty slot 0,
			// so month numbers 1 to 13 index them directly.
			var publisher = new CalendarNameTables();
			MoveSupportedField(publisher, new string[]
			{
				(string)TestSupportedField(47034), (string)TestSupportedField(47056), (string)TestSupportedField(47074), (string)TestSupportedField(47096),
				(string)TestSupportedField(47118), (string)TestSupportedField(47140), (string)TestSupportedField(47160)
			});
			AwakeSupportedField(publisher, new string[]
			{
				(string)TestSupportedField(47178), (string)TestSupportedField(47194), (string)TestSupportedField(47210), (string)TestSupportedField(47226),
				(string)TestSupportedField(47242), (string)TestSupportedField(47258), (string)TestSupportedField(47274)
			});
			RestartSupportedField(publisher, new string[]
			{
				string.Empty, (string)TestSupportedField(47284), (string)TestSupportedField(47296), (string)TestSupportedField(47310), (string)TestSupportedField(47322),
				(string)TestSupportedField(47332), (string)TestSupportedField(47342), (string)TestSupportedField(47352), (string)TestSupportedField(47368),
				(string)TestSupportedField(47380), (string)TestSupportedField(47392), (string)TestSupportedField(47406), (string)TestSupportedField(47418),
				(string)TestSupportedField(47426)
			});
			EnableSupportedField(publisher, new string[]
			{
				string.Empty, (string)TestSupportedField(47284), (string)TestSupportedField(47438), (string)TestSupportedField(47310), (string)TestSupportedField(47322),
				(string)TestSupportedField(47332), (string)TestSupportedField(47342), (string)TestSupportedField(47450), (string)TestSupportedField(47368),
				(string)TestSupportedField(47380), (string)TestSupportedField(47466), (string)TestSupportedField(47406), (string)TestSupportedField(47418),
				(string)TestSupportedField(47426)
			});
			DestroySupportedField(publisher, new string[] { (string)TestSupportedField(47478), (string)TestSupportedField(47490) });
			m_PropertyParam = publisher;

			// Builds a second table set that is used whatever the culture. It reuses the same ids
			// for full and abbreviated names and the same era ids as the default set.
			publisher = new CalendarNameTables();
			MoveSupportedField(publisher, new string[]
			{
				(string)TestSupportedField(47498), (string)TestSupportedField(47522), (string)TestSupportedField(47544), (string)TestSupportedField(47570),
				(string)TestSupportedField(47594), (string)TestSupportedField(47622), (string)TestSupportedField(47646)
			});
			AwakeSupportedField(publisher, new string[]
			{
				(string)TestSupportedField(47498), (string)TestSupportedField(47522), (string)TestSupportedField(47544), (string)TestSupportedField(47570),
				(string)TestSupportedField(47594), (string)TestSupportedField(47622), (string)TestSupportedField(47646)
			});
			RestartSupportedField(publisher, new string[]
			{
				string.Empty, (string)TestSupportedField(47672), (string)TestSupportedField(47688), (string)TestSupportedField(47712), (string)TestSupportedField(47728),
				(string)TestSupportedField(47742), (string)TestSupportedField(47756), (string)TestSupportedField(47768), (string)TestSupportedField(47786),
				(string)TestSupportedField(47800), (string)TestSupportedField(47814), (string)TestSupportedField(47828), (string)TestSupportedField(47844),
				(string)TestSupportedField(47852)
			});
			EnableSupportedField(publisher, new string[]
			{
				string.Empty, (string)TestSupportedField(47672), (string)TestSupportedField(47688), (string)TestSupportedField(47712), (string)TestSupportedField(47728),
				(string)TestSupportedField(47742), (string)TestSupportedField(47756), (string)TestSupportedField(47768), (string)TestSupportedField(47786),
				(string)TestSupportedField(47800), (string)TestSupportedField(47814), (string)TestSupportedField(47828), (string)TestSupportedField(47844),
				(string)TestSupportedField(47852)
			});
			DestroySupportedField(publisher, new string[] { (string)TestSupportedField(47478), (string)TestSupportedField(47490) });
			m_MessageParam = publisher;
			// Until EnableGenericPublisher loads a culture, lookups for the current culture fall
			// back to the default tables.
			consumerParam = m_PropertyParam;
		}

		public HebrewCalendarConverter()
		{
			VisitSupportedField();
		}

		static readonly CalendarDefinition _VisitorParam;
		static object m_PropertyParam;
		static readonly object m_MessageParam;
		/// <summary>
		/// Shared by every instance and replaced on each culture change, so it always holds the
		/// tables of the most recently loaded culture.
		/// </summary>
		static object consumerParam;

		/// <summary>
		/// Returns the strings for those in CalendarDefinition instance
		/// </summary>
		/// <returns></returns>
		internal override CalendarDefinition GetCalendarDefinition()
		{
			return _VisitorParam;
		}

		/// <summary>
		/// Returns the names used for the current culture.
		/// </summary>
		/// <returns></returns>
		internal override CalendarNameTables FillGenericPublisher()
		{
			return (CalendarNameTables)consumerParam;
		}

		/// <summary>
		/// Returns the fixed names that do not depend on the culture.
		/// </summary>
		/// <returns></returns>
		internal override CalendarNameTables RemoveGenericPublisher()
		{
			return (CalendarNameTables)m_MessageParam;
		}

		/// <summary>
		/// Checks if the year is a complete year (355 or 385 days).
		/// </summary>
		/// <param name="setup"></param>
		/// <returns></returns>
		bool CancelBroadcaster(double setup)
		{
			// Year length comes from the gap between two consecutive new-year day numbers. A
			// complete year gives 355 days, or 385 days when it is a leap year.
			var remainder = IncludeBroadcaster(setup);
			return remainder == 355 || remainder == 385;
		}

		/// <summary>
		/// Checks if the year is a deficient year (353 or 383 days).
		/// </summary>
		/// <param name="task"></param>
		/// <returns></returns>
		bool CalculateBroadcaster(double task)
		{
			// A deficient year is one day shorter than a regular year: 353 days, or 383 days when
			// it is a leap year.
			var remainder = IncludeBroadcaster(task);
			return remainder == 353 || remainder == 383;
		}

		/// <summary>
		/// How many months are there in this year.
		/// </summary>
		/// <param name="info"></param>
		/// <returns></returns>
		internal double CollectBroadcaster(double info)
		{
			// The result is a month count, so it also equals the number of the last month: 13 when
			// IsLeapYear holds and 12 otherwise.
			return CallSupportedField(this, info) ? 13 : 12;
		}

		/// <summary>
		/// Returns the moment of the mean conjunction of the given month in the given year.
		/// </summary>
		/// <param name="param"></param>
		/// <param name="ord"></param>
		/// <returns></returns>
		double ReadBroadcaster(double param, double ord)
		{
			// Months 1 to 6 fall after month 7 in a year, so the cycle arithmetic counts them
			// against the following year.
			var begDay = param < 7 ? ord + 1 : ord;
			// 0.0526... is 1/19, so the floor term gives the months elapsed before the given year
			// in the 235-months-per-19-years cycle. For example, year 2 gives floor(236/19) = 12
			// and year 4 gives floor(706/19) = 37. Adding param - 7 offsets that count from month
			// 7.
			var positiveLeapDay = param - 7 + CreateSupportedField(0.05263157894736842 * (235 * begDay - 234));
			// Scales the elapsed months by the mean month length in days and places the result
			// relative to the epoch.
			return RestartBroadcaster() - 0.033796296296296297 + positiveLeapDay * 29.53059413580247;
		}

		/// <summary>
		/// Returns the number of days elapsed from the epoch to the new year of the given year.
		/// </summary>
		/// <param name="task"></param>
		/// <returns></returns>
		double InstantiateBroadcaster(double task)
		{
			// Adding 0.5 before taking the floor turns the fractional conjunction moment into a
			// whole count of days since the epoch.
			var stringMonthBeg = CreateSupportedField(ReadBroadcaster(7, task) - RestartBroadcaster() + 0.5);
			// When (3 * (days + 1)) mod 7 is 0, 1 or 2, the new year moves one day later.
			if (InterruptSupportedField(3 * (stringMonthBeg + 1), 7) < 3)
				stringMonthBeg++;
			return stringMonthBeg;
		}

		/// <summary>
		/// Returns the delay of the new year in days (0, 1 or 2) that keeps the year length valid.
		/// </summary>
		/// <param name="res"></param>
		/// <returns></returns>
		double InterruptBroadcaster(double res)
		{
			// The delay looks at the neighbouring years because the first-stage new years alone
			// can produce year lengths the calendar does not allow.
			var curr = InstantiateBroadcaster(res - 1);
			var next = InstantiateBroadcaster(res);
			// If the next year would come out at 356 days, this year's start moves two days later.
			if (InstantiateBroadcaster(res + 1) - next == 356)
				return 2;
			// A 382-day year is lengthened by starting it one day later.
			if (next - curr == 382)
				return 1;
			return 0;
		}

		/// <summary>
		/// Returns the number of days in the given month of the given year.
		/// </summary>
		/// <param name="task"></param>
		/// <param name="selection"></param>
		/// <returns></returns>
		double CheckBroadcaster(double task, double selection)
		{
			// These months always have 29 days, whatever kind of year it is.
			if (selection == 2 || selection == 4 || selection == 6 || selection == 10 || selection == 13)
				return 29;
			// Month 12 has 30 days only in a leap year.
			if (selection == 12 && !CallSupportedField(this, task))
				return 29;
			// Month 8 gains its 30th day only in a complete year, as detected by
			// CancelBroadcaster.
			if (selection == 8 && !CancelBroadcaster(task))
				return 29;
			// Month 9 loses its 30th day only in a deficient year, so the three year lengths
			// differ just in months 8 and 9.
			if (selection == 9 && CalculateBroadcaster(task))
				return 29;
			return 30;
		}

		/// <summary>
		/// Returns the number of days in the given year.
		/// </summary>
		/// <param name="spec"></param>
		/// <returns></returns>
		double IncludeBroadcaster(double spec)
		{
			// GetFirstDayOfYear already includes the delay, so this length always reflects the
			// postponed new years.
			return PublishSupportedField(this, spec + 1) - PublishSupportedField(this, spec);
		}

		/// <summary>
		/// Checks if the year is a leap year.
		/// </summary>
		/// <param name="def"></param>
		/// <returns></returns>
		internal override bool IsLeapYear(double def)
		{
			// Marks 7 of every 19 years as leap years. For example, year 5784 gives 40489 mod 19 =
			// 0, so it is a leap year, and 5785 gives 7, so it is not.
			return InterruptSupportedField(7 * def + 1, 19) < 7;
		}

		internal override int GetMonthsInYear(int length_info)
		{
			// Picks one of two base-class counts depending on whether the year is a leap year.
			return CallSupportedField(this, length_info) ? SearchBroadcaster() : PublishBroadcaster();
		}

		internal override int GetDaysInMonth(int param_ID, int numpred, bool haveproc)
		{
			// The month length is the distance from the first day of this month to the first day
			// of the next one, so only the next month's position has to be worked out.
			int year1st = param_ID, month = numpred, monthEnd = numpred + 1, yearEnd = param_ID;
			// Month 6 is the last month of the year, so the month after it is month 7 of the
			// following year.
			if (month == 6)
				yearEnd++;
			// Past the last month (12, or 13 in a leap year), the numbering wraps to month 1 of
			// the same year.
			if (monthEnd > AddSupportedField(this, year1st))
				monthEnd = 1;
			return (int)SetBroadcaster(new Date(year1st, month, 1), new Date(yearEnd, monthEnd, 1));
		}

		/// <summary>
		/// Returns the day number of the first day of the given year.
		/// </summary>
		/// <param name="task"></param>
		/// <returns></returns>
		internal override double GetFirstDayOfYear(double task)
		{
			// The first day of the year is epoch plus elapsed days plus the 0, 1 or 2 day delay,
			// which puts it on the same scale as GetDayNumber.
			return RestartBroadcaster() + InstantiateBroadcaster(task) + InterruptBroadcaster(task);
		}

		/// <summary>
		/// Returns the day number of the given date.
		/// </summary>
		/// <returns></returns>
		internal override double GetDayNumber(Date item)
		{
			var thisDayMonthTotal = 0d;
			// Months 1 to 6 come late in the year, so they need all months from 7 to the year's
			// last month counted first.
			if (item.Month < 7)
			{
				// Adds up the month lengths from month 7 through the year's last month, which
				// takes in month 13 in a leap year.
				thisDayMonthTotal += MyFamilyTree.Workers.CalendarMath.Summation(7,
					month => month <= CollectBroadcaster(item.Year),
					month => CheckBroadcaster(item.Year, month));
				// Then adds the months of the second run that come before the given month.
				thisDayMonthTotal += MyFamilyTree.Workers.CalendarMath.Summation(1,
					month => month < item.Month,
					month => CheckBroadcaster(item.Year, month));
			}
			else
				thisDayMonthTotal += MyFamilyTree.Workers.CalendarMath.Summation(7,
					month => month < item.Month,
					month => CheckBroadcaster(item.Year, month));
			// Example: day 5 of month 8 adds the 30 days of month 7 to the year's first day, plus
			// 4.
			return PublishSupportedField(this, item.Year) + item.Day - 1 + thisDayMonthTotal;
		}

		/// <summary>
		/// Gets the Date from a day number.
		/// </summary>
		/// <param name="reference"></param>
		/// <returns></returns>
		internal override Date GetDateOfDayNumber(double reference)
		{
			// Multiplying the day offset by about 1/365.25 gives a year estimate. Starting the
			// search one year below it keeps it from overshooting.
			var approx = CreateSupportedField(0.0027378746075333634 * (reference - RestartBroadcaster())) + 1;
			// Takes the latest year whose first day does not come after the reference day.
			var year = MyFamilyTree.Workers.CalendarMath.Max(approx - 1, y => PublishSupportedField(this, y) <= reference);
			// A day before month 1 of that year lies in the first run of months, so the month
			// search starts at 7. Otherwise it starts at 1.
			var start = reference < InsertSupportedField(this, new Date(year, 1, 1)) ? 7 : 1;
			// Takes the first month whose last day is on or after the reference day.
			var eqMonth = MyFamilyTree.Workers.CalendarMath.Min(start, m => reference <= InsertSupportedField(this, new Date(year, m, CheckBroadcaster(year, m))));
			// The day of the month is the offset from that month's first day, counted from 1.
			var remDay = reference - InsertSupportedField(this, new Date(year, eqMonth, 1)) + 1;
			return new Date(year, eqMonth, remDay);
		}

		/// <summary>
		/// Returns the first day of the given month.
		/// </summary>
		/// <param name="value_Low"></param>
		/// <param name="idx_pred"></param>
		/// <returns></returns>
		internal override Date InterruptGenericPublisher(int value_Low, int idx_pred)
		{
			// Shifts the given month position by PrintBroadcaster() - 1 and wraps it by the year's
			// month count to get a stored month number.
			return new Date(value_Low, CalcSupportedField(idx_pred + PrintBroadcaster() - 1, CallSupportedField(this, value_Low) ? SearchBroadcaster() : PublishBroadcaster()), 1);
		}

		internal override int CheckGenericPublisher(Date i)
		{
			// Reverses that shift. It uses the leap-year month count only for months before
			// PrintBroadcaster() in a leap year.
			return (int)CalcSupportedField(i.Month + PrintBroadcaster() - 1, i.Month < PrintBroadcaster() && CallSupportedField(this, i.Year) ? SearchBroadcaster() : PublishBroadcaster());
		}

		internal override Date IncludeGenericPublisher(double? init, double vis, double? dic, int no_visitor2, bool canvis3, bool isreg4)
		{
			// If the year or day is missing, or the month is zero or negative, the result is an
			// empty default Date.
			if (init == null || dic == null || vis <= 0)
				return default(Date);
			var date = new Date(init.Value, vis, dic.Value, no_visitor2, canvis3, isreg4);

			// In era 0 the year becomes 1 - year, so year 1 maps to 0 and year 2 maps to -1.
			// UpdateGenericPublisher undoes this.
			if (no_visitor2 == 0)
			{
				date.Year *= -1;
				date.Year++;
			}

			// Converts the month from display order to stored numbering, wrapping by the leap-year
			// month count.
			date.Month = MyFamilyTree.Workers.CalendarMath.Modulo_Ruby(date.Month + PrintBroadcaster() - 1, SearchBroadcaster());
			return date;
		}

		/// <summary>
		/// Returns the UIDate from the Date.
		/// </summary>
		/// <param name="instance"></param>
		/// <returns></returns>
		internal override UIDate UpdateGenericPublisher(Date instance)
		{
			var resultYear = instance.Year;
			// Years at or below zero go back to positive counting through 1 - year. For example, 0
			// becomes 1 and -1 becomes 2.
			if (resultYear <= 0)
			{
				resultYear--;
				resultYear *= -1;
			}
			// Shifts the stored month back to display numbering.
			var month = CalcSupportedField(instance.Month + PrintBroadcaster(), SearchBroadcaster());
			return new UIDate(resultYear, month, instance.Day, instance.Era, instance.IsLeapMonth, instance.IsLeapDay);
		}

		/// <summary>
		/// Loads the month, day and era names for the given culture.
		/// </summary>
		/// <param name="def"></param>
		internal override void EnableGenericPublisher(CultureInfo def)
		{
			// A null culture leaves the current tables as they are.
			if (def == null)
				return;
			// If the culture name matches the one loaded last time, the tables are not rebuilt.
			var prior = CustomizeBroadcaster();
			if (CancelSupportedField(OrderSupportedField(def), prior == null ? null : OrderSupportedField(prior)))
				return;

			VerifyBroadcaster(def);
			// Setting a calendar that is not in OptionalCalendars makes .NET throw, so cultures
			// without HebrewCalendar get copies of the default tables instead.
			if (CloneSupportedField(def).FirstOrDefault(calendar => calendar is HebrewCalendar) == null)
			{
				var provider = new CalendarNameTables();
				EnableSupportedField(provider, ViewSupportedField(m_PropertyParam));
				RestartSupportedField(provider, UpdateSupportedField(m_PropertyParam));
				AwakeSupportedField(provider, ResetSupportedField(m_PropertyParam));
				MoveSupportedField(provider, IncludeSupportedField(m_PropertyParam));
				DestroySupportedField(provider, ListSupportedField(m_PropertyParam));
				consumerParam = provider;
				return;
			}

			var outlog = new CalendarNameTables();
			// Month arrays get one spare slot for the empty index 0, matching the layout built in
			// the static constructor.
			EnableSupportedField(outlog, new string[ManageBroadcaster() + 1]);
			RestartSupportedField(outlog, new string[ManageBroadcaster() + 1]);
			AwakeSupportedField(outlog, new string[DefineBroadcaster()]);
			MoveSupportedField(outlog, new string[DefineBroadcaster()]);
			// Era names always come from the default tables, because the culture data does not
			// supply them here.
			DestroySupportedField(outlog, ListSupportedField(m_PropertyParam));
			consumerParam = outlog;

			// Works on a fresh CultureInfo created from the name, so changing its calendar leaves
			// the caller's culture untouched.
			var source = new CultureInfo(OrderSupportedField(def));
			// With HebrewCalendar set, the DateTimeFormat name arrays return the culture's Hebrew
			// month names.
			ExcludeSupportedField(PopSupportedField(source), new HebrewCalendar());
			// Blank entries are dropped, then the names are copied into slots 1 onward.
			// List.CopyTo throws ArgumentException if fewer than ManageBroadcaster() names remain.
			InitSupportedField(CustomizeSupportedField(PopSupportedField(source)).Where(name => !string.IsNullOrWhiteSpace(name)).ToList(), 0, ViewSupportedField(consumerParam), 1, ManageBroadcaster());
			InitSupportedField(FindSupportedField(PopSupportedField(source)).Where(name => !string.IsNullOrWhiteSpace(name)).ToList(), 0, UpdateSupportedField(consumerParam), 1, ManageBroadcaster());
			// The day-name arrays are replaced outright by the filtered culture arrays rather than
			// copied into the sized ones.
			AwakeSupportedField(consumerParam, ValidateSupportedField(PopSupportedField(source)).Where(name => !string.IsNullOrWhiteSpace(name)).ToArray());
			MoveSupportedField(consumerParam, ReflectSupportedField(PopSupportedField(source)).Where(name => !string.IsNullOrWhiteSpace(name)).ToArray());
		}

		/// <summary>
		/// Returns the era name of the given date.
		/// </summary>
		/// <param name="task"></param>
		/// <param name="cust"></param>
		/// <returns></returns>
		internal override string PatchGenericPublisher(Date task, ListOrderDispatcher cust)
		{
			var uidate = QuerySupportedField(this, task);
			// Looks up the era name in the current culture's table, indexed by the display date's
			// era.
			return (string)((object[])ListSupportedField(ConnectSupportedField(this)))[uidate.Era];
		}

		internal override string ListGenericPublisher(Date spec, string b, ListOrderDispatcher c)
		{
			var uidate = QuerySupportedField(this, spec);
			// In a leap year, display month 6 gets a fixed name chosen by c rather than an entry
			// from the tables.
			if (uidate.Month == 6 && CallSupportedField(this, spec.Year))
				return (string)TestSupportedField(c == (ListOrderDispatcher)1 ? 46994 : 47010);

			// Reloads the tables for the current UI culture first, so the lookup below matches
			// that culture.
			CollectSupportedField(this, DisableSupportedField());
			// When c is 1, the current-culture tables are used. Any other value uses the fixed
			// tables.
			var names = c == (ListOrderDispatcher)1 ? ConnectSupportedField(this) : FlushSupportedField(this);
			// Abbreviated names are chosen when b equals one of three format strings. The
			// comparison is an ordinal string comparison.
			var useShortNames = CancelSupportedField(b, TestSupportedField(25446))
								|| CancelSupportedField(b, TestSupportedField(25452))
								|| CancelSupportedField(b, TestSupportedField(25460));
			// Display months index the 14-entry arrays directly, so slot 0 is never used.
			return (string)((object[])(useShortNames ? ViewSupportedField(names) : UpdateSupportedField(names)))[(int)uidate.Month];
		}

		/// <summary>
		/// Returns the position of the month in the year, counted modulo 12.
		/// The leap month 13 returns 6.5.
		/// </summary>
		/// <param name="instance"></param>
		/// <returns></returns>
		internal override double CallGenericPublisher(Date instance)
		{
			// Month 13 returns 6.5, which falls between the positions of its neighbouring months.
			return instance.Month != 13 ? CalcSupportedField(instance.Month + PrintBroadcaster() - 1, 12) : 6.5;
		}

		/// <summary>
		/// Returns the day number of the same date in another year, keeping the last month of the year as the last month.
		/// </summary>
		/// <param name="var1"></param>
		/// <param name="ord"></param>
		/// <returns></returns>
		internal override double CompareGenericPublisher(double var1, double ord)
		{
			var assetDate = SortSupportedField(this, var1);
			var qty = CollectBroadcaster(ord);
			// A date in the last month of its year maps to the last month of the target year. For
			// example, a day in month 13 of a leap year lands in month 12 of a common year.
			if (assetDate.Month == CollectBroadcaster(assetDate.Year))
				return InsertSupportedField(this, new Date(ord, qty, assetDate.Day));
			// All other dates keep their month, using the base behaviour.
			return base.CompareGenericPublisher(var1, ord);
		}

		internal static bool CallSupportedField(CalendarConverterBase calendar, double year)
		{
			// Calls through the base type, so an override of IsLeapYear is respected.
			return calendar.IsLeapYear(year);
		}

		internal static double CreateSupportedField(double value)
		{
			return Math.Floor(value);
		}

		internal static double InterruptSupportedField(double value, double divisor)
		{
			return MyFamilyTree.Workers.CalendarMath.Modulo(value, divisor);
		}

		internal static double PublishSupportedField(CalendarConverterBase calendar, double year)
		{
			return calendar.GetFirstDayOfYear(year);
		}

		internal static int AddSupportedField(CalendarConverterBase calendar, int year)
		{
			return calendar.GetMonthsInYear(year);
		}

		internal static double InsertSupportedField(CalendarConverterBase calendar, Date date)
		{
			return calendar.GetDayNumber(date);
		}

		internal static double CalcSupportedField(double value, double divisor)
		{
			// This wrapping helper is used for the month shifts. InterruptSupportedField uses a
			// different modulo helper.
			return MyFamilyTree.Workers.CalendarMath.Modulo_Ruby(value, divisor);
		}

		internal static string OrderSupportedField(CultureInfo culture)
		{
			return culture.Name;
		}

		internal static bool CancelSupportedField(object first, object second)
		{
			// Both arguments are cast to string, so non-string objects throw InvalidCastException.
			// Two null values compare as equal.
			return (string)first == (string)second;
		}

		internal static System.Globalization.Calendar[] CloneSupportedField(CultureInfo culture)
		{
			return culture.OptionalCalendars;
		}

		internal static void EnableSupportedField(object publisher, object names)
		{
			((CalendarNameTables)publisher).SetAbbreviatedMonthNames((string[])names);
		}

		internal static void RestartSupportedField(object publisher, object names)
		{
			((CalendarNameTables)publisher).SetMonthNames((string[])names);
		}

		internal static void AwakeSupportedField(object publisher, object names)
		{
			((CalendarNameTables)publisher).SetAbbreviatedDayNames((string[])names);
		}

		internal static void MoveSupportedField(object publisher, object names)
		{
			((CalendarNameTables)publisher).SetDayNames((string[])names);
		}

		internal static object ListSupportedField(object publisher)
		{
			return ((CalendarNameTables)publisher).GetEraNames();
		}

		internal static void DestroySupportedField(object publisher, object names)
		{
			((CalendarNameTables)publisher).SetEraNames((string[])names);
		}

		internal static DateTimeFormatInfo PopSupportedField(CultureInfo culture)
		{
			return culture.DateTimeFormat;
		}

		internal static void ExcludeSupportedField(DateTimeFormatInfo format, System.Globalization.Calendar calendar)
		{
			format.Calendar = calendar;
		}

		internal static string[] CustomizeSupportedField(DateTimeFormatInfo format)
		{
			return format.AbbreviatedMonthNames;
		}

		internal static object ViewSupportedField(object publisher)
		{
			return ((CalendarNameTables)publisher).GetAbbreviatedMonthNames();
		}

		internal static void InitSupportedField(List<string> names, int index, object target, int targetIndex, int count)
		{
			// Copies count names from the list into the target array starting at targetIndex. The
			// target must be a string array.
			names.CopyTo(index, (string[])target, targetIndex, count);
		}

		internal static string[] FindSupportedField(DateTimeFormatInfo format)
		{
			return format.MonthNames;
		}

		internal static object UpdateSupportedField(object publisher)
		{
			return ((CalendarNameTables)publisher).GetMonthNames();
		}

		internal static string[] ValidateSupportedField(DateTimeFormatInfo format)
		{
			return format.AbbreviatedDayNames;
		}

		internal static string[] ReflectSupportedField(DateTimeFormatInfo format)
		{
			return format.DayNames;
		}

		internal static object ResetSupportedField(object publisher)
		{
			return ((CalendarNameTables)publisher).GetAbbreviatedDayNames();
		}

		internal static object IncludeSupportedField(object publisher)
		{
			return ((CalendarNameTables)publisher).GetDayNames();
		}

		internal static UIDate QuerySupportedField(CalendarConverterBase calendar, Date date)
		{
			return calendar.UpdateGenericPublisher(date);
		}

		internal static object ConnectSupportedField(CalendarConverterBase calendar)
		{
			return calendar.FillGenericPublisher();
		}

		internal static object TestSupportedField(int id)
		{
			return MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(id);
		}

		internal static object DisableSupportedField()
		{
			return LocalizationManager.CurrentUICulture;
		}

		internal static void CollectSupportedField(CalendarConverterBase calendar, object culture)
		{
			// The object must be a CultureInfo. A null value reaches EnableGenericPublisher, which
			// then returns without changes.
			calendar.EnableGenericPublisher((CultureInfo)culture);
		}

		internal static object FlushSupportedField(CalendarConverterBase calendar)
		{
			return calendar.RemoveGenericPublisher();
		}

		internal static Date SortSupportedField(CalendarConverterBase calendar, double days)
		{
			return calendar.GetDateOfDayNumber(days);
		}

		internal static void VisitSupportedField()
		{
			ContextPublisherStub.VerifyFailureUtils();
		}

		internal static void GetSupportedField(CalendarDefinition messages, object abbreviation)
		{
			messages.Abbreviation = (string)abbreviation;
		}

		internal static void SearchSupportedField(CalendarDefinition messages, int value)
		{
			messages.SetEpoch(value);
		}

		internal static void SetupSupportedField(CalendarDefinition messages, int value)
		{
			messages.SetFirstMonthOfYear(value);
		}

		internal static void ComputeSupportedField(CalendarDefinition messages, int value)
		{
			messages.SetFirstDayOfWeek(value);
		}

		internal static void PushSupportedField(CalendarDefinition messages, int value)
		{
			messages.SetDaysInWeek(value);
		}

		internal static void RunSupportedField(CalendarDefinition messages, int value)
		{
			messages.SetMonthsInYear(value);
		}

		internal static void FillSupportedField(CalendarDefinition messages, int value)
		{
			messages.SetMonthsInLeapYear(value);
		}

		internal static void PrintSupportedField(CalendarDefinition messages, int value)
		{
			messages.SetNamedMonthsInYear(value);
		}
	}
}
