using System.Globalization;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The members the calculators override that the other part of the base leaves out: the
	/// conversions between a date and its day number, the leap-year test, and the data
	/// accessors under the names the calculators override them.
	/// </summary>
	internal abstract partial class CalendarBase
	{
		/// <summary>Day number of a date.</summary>
		internal abstract double GetJulianDayNumberFrom(Date date);

		/// <summary>Date of a day number.</summary>
		internal abstract Date GetDateFromJulianDayNumber(double jdn);

		/// <summary>True for a leap year; no year is one unless the calendar says so.</summary>
		internal virtual bool IsLeapYear(double year)
		{
			return false;
		}

		internal virtual CalendarData __n917e01dc3a9014bbfdc6725f()
		{
			return _Dta;
		}

		internal virtual CalendarLocalizationData __n83af0399163eb50827ae5159()
		{
			return _LocDta;
		}

		internal virtual CalendarLocalizationData __n30de448ea4fd81f00516026b()
		{
			return _LocDtaBad;
		}
	}
}
