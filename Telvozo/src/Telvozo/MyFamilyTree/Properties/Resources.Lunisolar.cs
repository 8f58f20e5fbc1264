using System;
using System.Globalization;

namespace Telvozo.MyFamilyTree.Properties
{
	/// <summary>
	/// The lunisolar year tables the calendar converters read. Each year takes four 16-bit entries,
	/// in machine byte order: the month the leap month follows (0 when the year has none), the
	/// Gregorian month and day of the lunar new year, and the month lengths as bits, bit 12 for the
	/// first month of the year and one bit lower for each later month (a leap month counts as a
	/// month of its own), a set bit for 30 days and a clear one for 29. The tables start at the
	/// year their readers count from and hold one row past their last year.
	///
	/// The rows are derived from the framework's own lunisolar calendars, so they hold data only
	/// for the years those calendars cover (Chinese 1901-2100, Korean 918-2050, Japanese
	/// 1960-2049, Taiwan 1912-2050); every other row is 0. The framework has no Vietnamese
	/// calendar: that table takes the Chinese rows.
	/// </summary>
	internal partial class Resources
	{
		static readonly object tableLock = new object();
		static byte[] chineseYearInfo, koreanYearInfo, vietnameseYearInfo, koreanFrom1501, japaneseFrom1501, chineseFromYear0, taiwanFromYear0, vietnameseFromYear0;

		internal static byte[] ChineseLunisolarYearInfo
		{
			get { return Table(ref chineseYearInfo, new ChineseLunisolarCalendar(), -9999, 9999); }
		}

		internal static byte[] KoreanLunisolarYearInfo
		{
			get { return Table(ref koreanYearInfo, new KoreanLunisolarCalendar(), -9999, 9999); }
		}

		internal static byte[] VietnameseLunisolarYearInfo
		{
			get { return Table(ref vietnameseYearInfo, new ChineseLunisolarCalendar(), -9999, 9999); }
		}

		internal static byte[] LY1501_2400_KOR
		{
			get { return Table(ref koreanFrom1501, new KoreanLunisolarCalendar(), 1501, 2400); }
		}

		internal static byte[] LY1501_2400_JPN
		{
			get { return Table(ref japaneseFrom1501, new JapaneseLunisolarCalendar(), 1501, 2400); }
		}

		/// <summary>Chinese table from year 0.</summary>
		internal static byte[] chineseLunisolarCalendar()
		{
			return Table(ref chineseFromYear0, new ChineseLunisolarCalendar(), 0, 9999);
		}

		/// <summary>Taiwan table from year 0.</summary>
		internal static byte[] apkv()
		{
			return Table(ref taiwanFromYear0, new TaiwanLunisolarCalendar(), 0, 9999);
		}

		/// <summary>Vietnamese table from year 0 (the Chinese rows).</summary>
		internal static byte[] apky()
		{
			return Table(ref vietnameseFromYear0, new ChineseLunisolarCalendar(), 0, 9999);
		}

		static byte[] Table(ref byte[] table, EastAsianLunisolarCalendar calendar, int firstYear, int lastYear)
		{
			lock (tableLock)
			{
				if (table == null)
				{
					ushort[] rows = new ushort[(lastYear - firstYear + 2) * 4];
					for (int year = Math.Max(firstYear, calendar.MinSupportedDateTime.Year); year <= Math.Min(lastYear + 1, calendar.MaxSupportedDateTime.Year); year++)
						FillRow(calendar, year, rows, (year - firstYear) * 4);
					table = new byte[rows.Length * 2];
					Buffer.BlockCopy(rows, 0, table, 0, table.Length);
				}
				return table;
			}
		}

		/// <summary>
		/// Fills the row of the lunar year that begins in the given Gregorian year. The framework
		/// counts that year in its own eras (Japanese and Taiwan years), so the era and era year
		/// are read from a day in June, always past the lunar new year.
		/// </summary>
		static void FillRow(EastAsianLunisolarCalendar calendar, int gregorianYear, ushort[] rows, int index)
		{
			DateTime june = new DateTime(gregorianYear, 6, 1);
			if (june < calendar.MinSupportedDateTime || june > calendar.MaxSupportedDateTime)
				return;
			int era = calendar.GetEra(june);
			int year = calendar.GetYear(june);
			DateTime newYear;
			int months;
			try
			{
				newYear = calendar.ToDateTime(year, 1, 1, 0, 0, 0, 0, era);
				months = calendar.GetMonthsInYear(year, era);
			}
			catch (ArgumentOutOfRangeException)
			{
				return;
			}
			int leapMonth = calendar.GetLeapMonth(year, era);
			int lengths = 0;
			for (int month = 1; month <= months; month++)
			{
				if (calendar.GetDaysInMonth(year, month, era) == 30)
					lengths |= 4096 >> (month - 1);
			}
			// The framework numbers the leap month by its place in the year; the table keeps the
			// month it follows.
			rows[index] = (ushort)(leapMonth > 0 ? leapMonth - 1 : 0);
			rows[index + 1] = (ushort)newYear.Month;
			rows[index + 2] = (ushort)newYear.Day;
			rows[index + 3] = (ushort)lengths;
		}
	}
}
