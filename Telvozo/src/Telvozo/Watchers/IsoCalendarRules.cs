using Telvozo.Authentication;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization;
using MyFamilyTree.Classes;
using MyFamilyTree.Messages;
using MyFamilyTree.Workers;
using System;
using System.Globalization;
using System.Linq;

namespace Telvozo.Watchers
{
	/// <summary>
	/// Calendar that expresses dates as year, week of year and day of week.
	/// </summary>
	class IsoCalendarRules : CalendarConverterBase
	{
		static readonly CalendarDefinition s_Definition;

		static readonly CalendarNameTables m_DefaultNames;

		static CalendarNameTables _CurrentNames;
		static readonly CalendarConverterBase _Gregorian;

		static IsoCalendarRules()
		{
			Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();

			var definition = new CalendarDefinition();
			definition.Abbreviation = ResourceText(27698);
			definition.SetEpoch(1);
			definition.SetFirstMonthOfYear(1);
			definition.SetFirstDayOfWeek(1);
			definition.SetDaysInWeek(7);
			definition.SetMonthsInYear(52);
			definition.SetMonthsInLeapYear(53);
			definition.SetNamedMonthsInYear(53);
			s_Definition = definition;

			var names = new CalendarNameTables();
			names.SetDayNames(new[] { ResourceText(27708), ResourceText(27724), ResourceText(27740), ResourceText(27758), ResourceText(27780), ResourceText(27800), ResourceText(27816) });
			names.SetAbbreviatedDayNames(new[] { ResourceText(27836), ResourceText(27846), ResourceText(27856), ResourceText(27866), ResourceText(27876), ResourceText(27886), ResourceText(27896) });
			names.SetMonthNames(WeekNames());
			names.SetAbbreviatedMonthNames(WeekNames());
			names.SetupBridge(WeekNames());
			names.ComputeParam(WeekNames());
			names.SetEraNames(new[] { ResourceText(24258), ResourceText(24268) });
			m_DefaultNames = names;

			_CurrentNames = m_DefaultNames;
			_Gregorian = new GregorianCalendarConverter();
		}

		/// <summary>
		/// Initializes a new instance of the calendar.
		/// </summary>
		public IsoCalendarRules()
		{
			Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
		}

		static string ResourceText(int id) => (string)CustomerCustomer.DeleteGenericInitializer(id);

		/// <summary>
		/// Builds the list of week names; index 0 is empty, weeks 1 to 53 follow.
		/// </summary>
		static string[] WeekNames()
		{
			// There are 54 slots so that a week number from 1 to 53 can index the array directly,
			// without subtracting one.
			var weeks = new string[54];
			weeks[0] = string.Empty;
			for (int week = 1; week < weeks.Length; week++)
				weeks[week] = ResourceText(27906 + (week - 1) * 10);
			return weeks;
		}

		/// <summary>
		/// Returns the definition of this calendar.
		/// </summary>
		internal override CalendarDefinition GetCalendarDefinition() => s_Definition;

		/// <summary>
		/// Returns the names currently used by this calendar.
		/// </summary>
		internal override CalendarNameTables FillGenericPublisher() => _CurrentNames;

		/// <summary>
		/// Returns the names currently used by this calendar.
		/// </summary>
		internal override CalendarNameTables RemoveGenericPublisher() => _CurrentNames;

		#region Calendar code implementation

		/// <summary>
		/// Returns the day number of the n-th given weekday counted from the specified Gregorian date.
		/// </summary>
		double NthDayOfWeek(double week, int dayOfWeek, Date date)
		{
			if (week > 0)
				return (7 * week) + PostBroadcaster(dayOfWeek, _Gregorian.GetDayNumber(date));
			else if (week < 0)
				return (7 * week) + ReflectBroadcaster(dayOfWeek, _Gregorian.GetDayNumber(date));

			// A week count of zero has no defined day. NaN is returned instead of throwing and
			// carries through any arithmetic that follows.
			return double.NaN;
		}

		/// <summary>
		/// Determines whether the specified year has 53 weeks.
		/// </summary>
		internal override bool IsLeapYear(double info)
		{
			// The year is long when it starts or ends on a Thursday.
			double C = PrintGenericCode(_Gregorian.GetFirstDayOfYear(info)),
				D = PrintGenericCode(_Gregorian.GetLastDayOfYear(info));

			// The year has 53 weeks when either of the two values taken from the Gregorian
			// calendar equals 4.
			return C == 4 || D == 4;
		}

		/// <summary>
		/// Converts the specified date to a day number.
		/// </summary>
		internal override double GetDayNumber(Date item)
		{
			// Each year's week 1 is found by counting from 28 December of the year before, and the
			// day is then added on top. A week field of 0 makes NthDayOfWeek return NaN, so the
			// result is NaN too.
			return NthDayOfWeek(item.Month, 0, new Date(item.Year - 1, 12, 28)) + item.Day;
		}

		/// <summary>
		/// Converts the specified day number to a date.
		/// </summary>
		internal override Date GetDateOfDayNumber(double res)
		{
			double A,
				Y,
				M,
				D;

			// This is a first guess at the year, using the mean Gregorian year length of 365.2425
			// days. It can be one year short, which the next step corrects.
			A = Math.Floor((res - 4) / 365.2425) + 1;

			// The day belongs to the following year once it reaches that year's week 1, day 1.
			Y = res < GetDayNumber(new(A + 1, 1, 1)) ? A : A + 1;

			// This counts whole weeks since week 1, day 1 of the year Y, starting from 1. For
			// example, 10 days in gives week 2.
			M = Math.Floor((1.0 / 7) * (res - GetDayNumber(new(Y, 1, 1)))) + 1;

			// The weekday runs from 1 to 7.
			D = CalendarMath.Modulo_Ruby(res - 0.0, 7);

			return new(Y, M, D);
		}

		/// <summary>
		/// Returns the number of weeks in the specified year.
		/// </summary>
		internal override int GetMonthsInYear(int previous_ident)
		{
			return IsLeapYear(previous_ident) ? SearchBroadcaster() : PublishBroadcaster();
		}

		/// <summary>
		/// Returns the value taken from the calendar definition.
		/// </summary>
		internal override int GetDaysInMonth(int remove_SETUPAt, int token_low, bool isstate)
		{
			return GetCalendarDefinition().GetDaysInWeek();
		}

		/// <summary>
		/// Adds the specified number of years, weeks and days to a date.
		/// </summary>
		internal override Date Add(int years, int months, int days, Date date)
		{
			// Each unit in months is scaled by DefineBroadcaster() and then added to days, which
			// gives a single day offset.
			int v = months * DefineBroadcaster() + days;

			// Years are added to the year field before converting, so the week and day are kept as
			// they are. Weeks and days are added afterwards as a plain day count.
			double Z = GetDayNumber(new(date.Year + years, date.Month, date.Day)) + v;

			return GetDateOfDayNumber(Z);
		}
		#endregion Calendar code implementation

		#region Culture code implementation

		/// <summary>
		/// Switches the names used by this calendar to the specified culture.
		/// </summary>
		internal override void EnableGenericPublisher(CultureInfo param)
		{
			if (param == null)
				return;

			CultureInfo current = CustomizeBroadcaster();
			// When the culture has not changed, the current names are kept and nothing is rebuilt.
			if (param.Name == current?.Name)
				return;

			VerifyBroadcaster(param);

			// A culture without a localized Gregorian calendar falls back to copies of the default
			// names.
			if (param.OptionalCalendars.FirstOrDefault(calendar => calendar is GregorianCalendar gregorian && gregorian.CalendarType == GregorianCalendarTypes.Localized) == null)
			{
				var names = new CalendarNameTables();
				names.SetAbbreviatedMonthNames(m_DefaultNames.GetAbbreviatedMonthNames());
				names.SetMonthNames(m_DefaultNames.GetMonthNames());
				names.SetupBridge(m_DefaultNames.OrderBridge());
				names.ComputeParam(m_DefaultNames.CountParam());
				names.SetAbbreviatedDayNames(m_DefaultNames.GetAbbreviatedDayNames());
				names.SetDayNames(m_DefaultNames.GetDayNames());
				names.SetEraNames(m_DefaultNames.GetEraNames());
				_CurrentNames = names;
				return;
			}

			var localized = new CalendarNameTables();
			localized.SetAbbreviatedMonthNames(m_DefaultNames.GetAbbreviatedMonthNames());
			localized.SetMonthNames(m_DefaultNames.GetMonthNames());
			localized.SetupBridge(m_DefaultNames.OrderBridge());
			localized.ComputeParam(m_DefaultNames.CountParam());
			localized.SetAbbreviatedDayNames(new string[DefineBroadcaster()]);
			localized.SetDayNames(new string[DefineBroadcaster()]);
			localized.SetEraNames(m_DefaultNames.GetEraNames());
			// The new set is published before its weekday arrays are filled. Those arrays are
			// replaced just below.
			_CurrentNames = localized;

			// Take the weekday names from the culture's Gregorian calendar
			CultureInfo ident = new(param.Name);
			// The Gregorian calendar is forced here so that the weekday names come from it, even
			// when the culture's default calendar is different.
			ident.DateTimeFormat.Calendar = new GregorianCalendar();

			// Blank entries are dropped, so the array can end up with fewer entries than the slots
			// reserved above.
			localized.SetAbbreviatedDayNames(ident.DateTimeFormat.AbbreviatedDayNames.Where(name => !string.IsNullOrWhiteSpace(name)).ToArray());
			localized.SetDayNames(ident.DateTimeFormat.DayNames.Where(name => !string.IsNullOrWhiteSpace(name)).ToArray());
		}
		#endregion Culture code implementation

		/// <summary>
		/// Returns the week name of the specified date in the requested format.
		/// </summary>
		internal override string ListGenericPublisher(Date def, string cont, CalendarDateFormatter.ListOrderDispatcher template)
		{
			// The culture is checked again on every call, so the names follow changes to the UI
			// culture.
			EnableGenericPublisher(LocalizationManager.CurrentUICulture);

			UIDate map = UpdateGenericPublisher(def);
			CalendarNameTables names = FillGenericPublisher();

			if (cont == ResourceText(25446))
				return names.CountParam()[(int)map.Month];
			if (cont == ResourceText(25452))
				return names.OrderBridge()[(int)map.Month];
			if (cont == ResourceText(25460))
				return names.GetAbbreviatedMonthNames()[(int)map.Month];
			if (cont == ResourceText(25470))
				return names.GetMonthNames()[(int)map.Month];

			return string.Empty;
		}

		#region Culture localization implementation

		/// <summary>
		/// Moves a day number into the specified year, keeping a date in the last week in the last week.
		/// </summary>
		internal override double CompareGenericPublisher(double def, double map)
		{
			Date orgDate = GetDateOfDayNumber(def);
			int map1 = GetMonthsInYear((int)map);

			// A date that falls in the last week of its year is placed in the last week of the
			// target year, whether that year has 52 or 53 weeks.
			if (orgDate.Month == GetMonthsInYear((int)orgDate.Year))
				return GetDayNumber(new(map, map1, orgDate.Day));

			return base.CompareGenericPublisher(def, map);
		}
		#endregion Culture localization implementation
	}
}
