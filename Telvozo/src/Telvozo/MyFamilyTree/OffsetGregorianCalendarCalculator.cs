/*
 * Maps Gregorian-based dates to era-relative years for calendars that only shift the year number.
 * Subclasses supply threshold-keyed tables of year offsets and era numbers. The base Gregorian
 * logic does the day arithmetic, and this layer subtracts the offset on input and adds it back for
 * display.
 */
using System.Collections.Generic;
using System.Linq;

namespace Telvozo.MyFamilyTree
{
	abstract class OffsetGregorianCalendarCalculator : GregorianCalendarCalculator
	{
		internal virtual Dictionary<double, int> _eraYearOffsets { get { return GetEraYearOffsets(); } }
		internal virtual Dictionary<double, int> GetEraYearOffsets() { return null; }
		internal virtual Dictionary<double, int> _eraStarts { get { return GetEraNumbers(); } }
		internal virtual Dictionary<double, int> GetEraNumbers() { return null; }
		internal virtual int _eraFromAbsolute(double date)
		{
			// Uses the last threshold, in enumeration order, that the date reaches, so the keys
			// need to be in ascending order.
			return _eraStarts[_eraYearOffsets.LastOrDefault(k => date >= k.Key).Key];
		}
		internal virtual double _absoluteYear(double date)
		{
			var y = _eraYearOffsets.LastOrDefault(k => date >= k.Key).Value;
			return y;
		}
		internal virtual double _fromEraToAbsolute(Date date)
		{
			return _eraYearOffsets.ToArray()[date.Era].Value;
		}
		internal override Date GetDateFromDateTimeParams(double? year, double month, double? day, int era, bool isLeapMonth, bool isLeapDay)
		{
			if (!year.HasValue || !day.HasValue || month <= 0d) return default(Date);
			// Era 0 counts backwards, so year 1 becomes 0. An offset of -1911 then makes it 1911,
			// while era 1 year 1 becomes 1912.
			if (era == 0) year = year * -1 + 1;
			var date = new Date((int)year.Value, month, (int)day.Value, era, isLeapMonth, isLeapDay);
			var offset = _fromEraToAbsolute(date);
			date.Year -= offset;
			return date;
		}
		internal override UIDate GetUIDateFromDate(Date date)
		{
			var year = date.Year;
			if (date.Era == 0)
			{
				// Undoes the era-0 flip: with offset -1911, year 1911 goes to 0, then -1, then 1,
				// then 1912, and the addition below brings it back to 1.
				year += _fromEraToAbsolute(date);
				year--;
				year *= -1;
				year -= _fromEraToAbsolute(date);
			}
			var uiDate = new UIDate(year, date.Month, date.Day, date.Era, date.IsLeapMonth, date.IsLeapDay);
			uiDate.Year += (int)_fromEraToAbsolute(date);
			return uiDate;
		}
		internal override Date GetDateFromJulianDayNumber(double date)
		{
			Date d = base.GetDateFromJulianDayNumber(date);
			d.Era = _eraFromAbsolute(date);
			return d;
		}
		internal override int _maxDay
		{
			get { return _eraStarts[_eraYearOffsets.LastOrDefault(k => DateHelpers.Today() >= k.Key).Key]; }
		}
		protected OffsetGregorianCalendarCalculator()
			: base()
		{
		}
	}
}
