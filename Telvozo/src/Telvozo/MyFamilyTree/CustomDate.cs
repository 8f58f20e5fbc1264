/*
 * Gives two date-related types value equality and matching hash codes. CustomDateComparer first
 * requires equal ids and an equal DateDescriptor. It then compares only the fields that descriptor
 * uses: a start point, a start and an end point, the interpreted text as well, or the free text
 * alone. Leap-day and leap-month flags count only when the calendar helper for the first date's
 * CalendarType reports them. GetHashCode applies the same filters, so dates that compare equal
 * hash alike. AgeAtEventComparer compares the id plus the type, prefix and year, month and day
 * counts.
 */
using System;
using System.Collections.Generic;

namespace Telvozo.MyFamilyTree
{
	internal class CustomDateComparer : ObjectBaseComparer<CustomDate>
	{
		public override bool Equals(CustomDate a, CustomDate b)
		{
			if (a == null)
				return false;

			if (b == null)
				return false;

			// Ids must match before any date field is looked at, and GetHashCode mixes the id in
			// first to agree with this.
			if (!IsIdEqual(a, b))
				return false;

			// Once the descriptors are equal, switching on a's descriptor picks the case b would
			// pick, so each case can read fields from both objects.
			if (a.DateDescriptor != b.DateDescriptor)
				return false;

			// The helper comes from a.CalendarType only. A pair with different calendar types
			// still fails the CalendarType check in every dated case, so the choice of helper
			// cannot make an unequal pair equal.
			CalendarBase helper = CalendarHelper.GetCalendarHelper(a.CalendarType);

			switch (a.DateDescriptor)
			{
				// A descriptor without a case here makes Equals return false, so a new
				// DateDescriptor value needs its own case here and in GetHashCode.
				default:
					return false;

				// Interpreted dates compare like the single-start descriptors, and they also need
				// the same InterpretedText.
				case DateDescriptor.Interpreted:
					if (a.StartEra != b.StartEra)
						return false;

					if (a.StartDay != b.StartDay)
						return false;

					// Example: two Exact dates that differ only in IsStartDayLeap are equal when
					// the helper reports no leap day. GetHashCode then adds 0 for the flag, so
					// their hashes match too.
					if (helper.HasLeapDay())
					{
						if (a.IsStartDayLeap != b.IsStartDayLeap)
							return false;
					}

					if (a.StartMonth != b.StartMonth)
						return false;

					if (helper.HasLeapMonth())
					{
						if (a.IsStartMonthLeap != b.IsStartMonthLeap)
							return false;
					}

					if (a.StartYear != b.StartYear)
						return false;

					if (a.StartTime != b.StartTime)
						return false;

					if (a.NewYear != b.NewYear)
						return false;

					if (a.CalendarType != b.CalendarType)
						return false;

					return StringExtensions.StringCompare(a.InterpretedText, b.InterpretedText, false);

				// These descriptors use only the start fields, NewYear and CalendarType, and any
				// end fields are ignored.
				case DateDescriptor.Exact:
				case DateDescriptor.About:
				case DateDescriptor.Before:
				case DateDescriptor.After:
				case DateDescriptor.Estimated:
				case DateDescriptor.Calculated:
				case DateDescriptor.ToOnly:
				case DateDescriptor.FromOnly:

					if (a.StartEra != b.StartEra)
						return false;

					if (a.StartDay != b.StartDay)
						return false;

					if (helper.HasLeapDay())
					{
						if (a.IsStartDayLeap != b.IsStartDayLeap)
							return false;
					}

					if (a.StartMonth != b.StartMonth)
						return false;

					if (helper.HasLeapMonth())
					{
						if (a.IsStartMonthLeap != b.IsStartMonthLeap)
							return false;
					}

					if (a.StartYear != b.StartYear)
						return false;

					if (a.StartTime != b.StartTime)
						return false;

					if (a.NewYear != b.NewYear)
						return false;

					return a.CalendarType == b.CalendarType;

				// Span and Range compare the start point and then the end point, and check NewYear
				// and CalendarType once after both.
				case DateDescriptor.Span:
				case DateDescriptor.Range:

					if (a.StartEra != b.StartEra)
						return false;

					if (a.StartDay != b.StartDay)
						return false;

					if (helper.HasLeapDay())
					{
						if (a.IsStartDayLeap != b.IsStartDayLeap)
							return false;
					}

					if (a.StartMonth != b.StartMonth)
						return false;

					if (helper.HasLeapMonth())
					{
						if (a.IsStartMonthLeap != b.IsStartMonthLeap)
							return false;
					}

					if (a.StartYear != b.StartYear)
						return false;

					if (a.StartTime != b.StartTime)
						return false;

					if (a.EndEra != b.EndEra)
						return false;

					if (a.EndDay != b.EndDay)
						return false;

					if (helper.HasLeapDay())
					{
						if (a.IsEndDayLeap != b.IsEndDayLeap)
							return false;
					}

					if (a.EndMonth != b.EndMonth)
						return false;

					if (helper.HasLeapMonth())
					{
						if (a.IsEndMonthLeap != b.IsEndMonthLeap)
							return false;
					}

					if (a.EndYear != b.EndYear)
						return false;

					if (a.EndTime != b.EndTime)
						return false;

					if (a.NewYear != b.NewYear)
						return false;

					return a.CalendarType == b.CalendarType;

				// Only Text counts here; calendar, date parts and NewYear are ignored.
				case DateDescriptor.TextOnly:
					return StringExtensions.StringCompare(a.Text, b.Text, false);
			}
		}

		/// <summary>
		/// The descriptor is mixed in right after the id, so dates whose fields agree but whose
		/// descriptors differ usually hash apart.
		/// </summary>
		public override int GetHashCode(CustomDate a)
		{
			CalendarBase helper = CalendarHelper.GetCalendarHelper(a.CalendarType);

			int nResult;
			nResult = FNVHash.Offset;
			GetIdHashCode(a, ref nResult);

			FNVHash.HashCombine(ref nResult, a.DateDescriptor.GetHashCode());

			switch (a.DateDescriptor)
			{
				// Unlisted descriptors hash by id and descriptor only.
				default:
					break;

				case DateDescriptor.Interpreted:
					int interpretedHC = string.IsNullOrEmpty(a.InterpretedText) ? 0 : a.InterpretedText.GetHashCode();
					FNVHash.HashCombine(ref nResult, a.StartEra.GetHashCode());
					// A null part adds 0, so null and a value whose own hash is 0 collide. Equals
					// still separates them, because the lifted != treats null as unequal to any
					// value.
					FNVHash.HashCombine(ref nResult, a.StartDay.HasValue ? a.StartDay.GetValueOrDefault().GetHashCode() : 0);
					// Leap flags add 0 when the calendar lacks them, mirroring the conditional
					// checks in Equals.
					FNVHash.HashCombine(ref nResult, helper.HasLeapDay() ? a.IsStartDayLeap.GetHashCode() : 0);
					FNVHash.HashCombine(ref nResult, a.StartMonth.GetHashCode());
					FNVHash.HashCombine(ref nResult, helper.HasLeapMonth() ? a.IsStartMonthLeap.GetHashCode() : 0);
					FNVHash.HashCombine(ref nResult, a.StartYear.HasValue ? a.StartYear.GetValueOrDefault().GetHashCode() : 0);
					FNVHash.HashCombine(ref nResult, a.StartTime.HasValue ? a.StartTime.GetValueOrDefault().GetHashCode() : 0);
					FNVHash.HashCombine(ref nResult, a.NewYear.GetHashCode());
					FNVHash.HashCombine(ref nResult, a.CalendarType.GetHashCode());
					FNVHash.HashCombine(ref nResult, interpretedHC);
					break;

				case DateDescriptor.Exact:
				case DateDescriptor.About:
				case DateDescriptor.Before:
				case DateDescriptor.After:
				case DateDescriptor.Estimated:
				case DateDescriptor.Calculated:
				case DateDescriptor.ToOnly:
				case DateDescriptor.FromOnly:
					FNVHash.HashCombine(ref nResult, a.StartEra.GetHashCode());
					FNVHash.HashCombine(ref nResult, a.StartDay.HasValue ? a.StartDay.GetValueOrDefault().GetHashCode() : 0);
					FNVHash.HashCombine(ref nResult, helper.HasLeapDay() ? a.IsStartDayLeap.GetHashCode() : 0);
					FNVHash.HashCombine(ref nResult, a.StartMonth.GetHashCode());
					FNVHash.HashCombine(ref nResult, helper.HasLeapMonth() ? a.IsStartMonthLeap.GetHashCode() : 0);
					FNVHash.HashCombine(ref nResult, a.StartYear.HasValue ? a.StartYear.GetValueOrDefault().GetHashCode() : 0);
					FNVHash.HashCombine(ref nResult, a.StartTime.HasValue ? a.StartTime.GetValueOrDefault().GetHashCode() : 0);
					FNVHash.HashCombine(ref nResult, a.NewYear.GetHashCode());
					FNVHash.HashCombine(ref nResult, a.CalendarType.GetHashCode());
					break;

				case DateDescriptor.Span:
				case DateDescriptor.Range:
					FNVHash.HashCombine(ref nResult, a.StartEra.GetHashCode());
					FNVHash.HashCombine(ref nResult, a.StartDay.HasValue ? a.StartDay.GetValueOrDefault().GetHashCode() : 0);
					FNVHash.HashCombine(ref nResult, helper.HasLeapDay() ? a.IsStartDayLeap.GetHashCode() : 0);
					FNVHash.HashCombine(ref nResult, a.StartMonth.GetHashCode());
					FNVHash.HashCombine(ref nResult, helper.HasLeapMonth() ? a.IsStartMonthLeap.GetHashCode() : 0);
					FNVHash.HashCombine(ref nResult, a.StartYear.HasValue ? a.StartYear.GetValueOrDefault().GetHashCode() : 0);
					FNVHash.HashCombine(ref nResult, a.StartTime.HasValue ? a.StartTime.GetValueOrDefault().GetHashCode() : 0);
					FNVHash.HashCombine(ref nResult, a.StartTime.HasValue ? a.StartTime.GetValueOrDefault().GetHashCode() : 0);

					FNVHash.HashCombine(ref nResult, a.EndEra.GetHashCode());
					FNVHash.HashCombine(ref nResult, a.EndDay.HasValue ? a.EndDay.GetValueOrDefault().GetHashCode() : 0);
					FNVHash.HashCombine(ref nResult, helper.HasLeapDay() ? a.IsEndDayLeap.GetHashCode() : 0);
					FNVHash.HashCombine(ref nResult, a.EndMonth.GetHashCode());
					FNVHash.HashCombine(ref nResult, helper.HasLeapMonth() ? a.IsEndMonthLeap.GetHashCode() : 0);
					FNVHash.HashCombine(ref nResult, a.EndYear.HasValue ? a.EndYear.GetValueOrDefault().GetHashCode() : 0);
					FNVHash.HashCombine(ref nResult, a.EndTime.HasValue ? a.EndTime.GetValueOrDefault().GetHashCode() : 0);
					FNVHash.HashCombine(ref nResult, a.NewYear.GetHashCode());
					FNVHash.HashCombine(ref nResult, a.CalendarType.GetHashCode());
					break;

				case DateDescriptor.TextOnly:
					// Null and empty Text both add 0.
					FNVHash.HashCombine(ref nResult, string.IsNullOrEmpty(a.Text) ? 0 : a.Text.GetHashCode());
					break;
			}

			return nResult;
		}
	}


	internal class AgeAtEventComparer : ObjectBaseComparer<AgeAtEvent>
	{
		public override bool Equals(AgeAtEvent a, AgeAtEvent b)
		{
			if (a == null)
				return false;

			if (b == null)
				return false;

			// Ids must match, then all five fields must be equal, with no calendar-based
			// filtering.
			if (!IsIdEqual(a, b))
				return false;

            if (a.Type != b.Type)
                return false;

            if (a.Prefix != b.Prefix)
                return false;

            if (a.Years != b.Years)
                return false;

            if (a.Months != b.Months)
                return false;

            if (a.Days != b.Days)
                return false;

            return true;
		}

		public override int GetHashCode(AgeAtEvent a)
		{
			// The fields are mixed in a different order from Equals, which is harmless because
			// only equal inputs must yield equal hashes. The same id and five fields are covered.
			int nResult;
			nResult = FNVHash.Offset;
			GetIdHashCode(a, ref nResult);
			FNVHash.HashCombine(ref nResult, a.Prefix.GetHashCode());
			FNVHash.HashCombine(ref nResult, a.Days.GetHashCode());
			FNVHash.HashCombine(ref nResult, a.Months.GetHashCode());
			FNVHash.HashCombine(ref nResult, a.Years.GetHashCode());
			FNVHash.HashCombine(ref nResult, a.Type.GetHashCode());
			return nResult;
		}
	}
}
