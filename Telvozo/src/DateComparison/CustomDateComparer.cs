/*
 * Decides whether two CustomDate values stand for the same date, and computes hash codes that
 * agree with that decision so the values can be used as keys in hashed collections. Both Equals
 * and GetHashCode first use the id and the descriptor. The descriptor then picks which fields
 * count: start parts for single-point descriptors, start and end parts for two-ended ones, start
 * plus interpreted text, or text alone. Leap and dual-year flags count only when the calendar
 * registered for that side uses them, and the hash helpers put zero in place of any ignored flag
 * so that equal values hash alike.
 */
using System;
using Telvozo.MyFamilyTree;
using App.Calendars;
using App.Hashing;
using CalendarConversion2;

namespace DateComparison
{
	internal class CustomDateComparer : ObjectBaseComparer<CustomDate>
	{
		public override bool Equals(CustomDate a, CustomDate b)
		{
			// Returns false if either argument is null, so two nulls are also unequal.
			if (a == null || b == null)
			{
				return false;
			}

			bool sameKind = IsIdEqual(a, b) && a.DateDescriptor == b.DateDescriptor;
			CalendarConverter startCalendar = CalendarRegistry.GetCalendarSystem(a.StartCalendar);
			CalendarConverter endCalendar = CalendarRegistry.GetCalendarSystem(a.EndCalendar);
			if (!sameKind)
			{
				return false;
			}

			switch (a.DateDescriptor)
			{
				case DateDescriptor.Exact:
				case DateDescriptor.About:
				case DateDescriptor.Estimated:
				case DateDescriptor.Calculated:
				case DateDescriptor.ToOnly:
				case DateDescriptor.FromOnly:
				case DateDescriptor.Before:
				case DateDescriptor.After:
					// StartEquals checks flags against a's start calendar only. The extra
					// StartCalendar match means that b uses that same calendar whenever the result
					// is true.
					return StartEquals(a, b, startCalendar)
						&& a.StartCalendar == b.StartCalendar;
				case DateDescriptor.Span:
				case DateDescriptor.Range:
				case DateDescriptor.EitherOr:
					return StartEquals(a, b, startCalendar)
						&& EndEquals(a, b, endCalendar)
						&& a.StartCalendar == b.StartCalendar
						&& a.EndCalendar == b.EndCalendar;
				case DateDescriptor.Interpreted:
					return StartEquals(a, b, startCalendar)
						&& a.StartCalendar == b.StartCalendar
						&& GetStringComparer().Equals(a.InterpretedText, b.InterpretedText);
				// Only the raw text is compared here, after the id and descriptor test; the start
				// and end parts are ignored.
				case DateDescriptor.TextOnly:
					return GetStringComparer().Equals(a.Text, b.Text);
				// An unrecognised descriptor never compares equal, not even a value with itself.
				default:
					return false;
			}
		}

		public override int GetHashCode(CustomDate a)
		{
			CalendarConverter startCalendar = CalendarRegistry.GetCalendarSystem(a.StartCalendar);
			CalendarConverter endCalendar = CalendarRegistry.GetCalendarSystem(a.EndCalendar);
			int hash = GetIdHashCode(a);
			// The id and descriptor are combined first, matching the sameKind test in Equals.
			Fnv1aHasher.Combine(ref hash, a.DateDescriptor.GetHashCode());

			switch (a.DateDescriptor)
			{
				case DateDescriptor.Exact:
				case DateDescriptor.About:
				case DateDescriptor.Estimated:
				case DateDescriptor.Calculated:
				case DateDescriptor.ToOnly:
				case DateDescriptor.FromOnly:
				case DateDescriptor.Before:
				case DateDescriptor.After:
					CombineStart(ref hash, a, startCalendar);
					Fnv1aHasher.Combine(ref hash, a.StartCalendar.GetHashCode());
					break;
				case DateDescriptor.Span:
				case DateDescriptor.Range:
				case DateDescriptor.EitherOr:
					CombineStart(ref hash, a, startCalendar);
					Fnv1aHasher.Combine(ref hash, a.StartTime.GetHashCode());
					Fnv1aHasher.Combine(ref hash, a.StartCalendar.GetHashCode());
					CombineEnd(ref hash, a, endCalendar);
					Fnv1aHasher.Combine(ref hash, a.EndCalendar.GetHashCode());
					break;
				case DateDescriptor.Interpreted:
					CombineStart(ref hash, a, startCalendar);
					Fnv1aHasher.Combine(ref hash, a.StartCalendar.GetHashCode());
					Fnv1aHasher.Combine(ref hash, GetStringComparer().GetHashCode(a.InterpretedText));
					break;
				case DateDescriptor.TextOnly:
					Fnv1aHasher.Combine(ref hash, GetStringComparer().GetHashCode(a.Text));
					// For an unrecognised descriptor, the hash comes from the id and descriptor
					// alone.
					break;
			}

			return hash;
		}

		/// <summary>
		/// Compares start parts one field at a time and returns at the first difference. Each flag
		/// is compared only if the calendar uses it. For example, under a calendar whose IsSolar()
		/// is false, two dates that differ only in IsStartDayLeap still match.
		/// </summary>
		private static bool StartEquals(CustomDate a, CustomDate b, CalendarConverter calendar)
		{
			if (a.StartEra != b.StartEra)
				return false;
			if (a.StartDay != b.StartDay)
				return false;
			if (calendar.IsSolar() && a.IsStartDayLeap != b.IsStartDayLeap)
				return false;
			if (a.StartMonth != b.StartMonth)
				return false;
			if (calendar.SupportsLeapDays() && a.IsStartMonthLeap != b.IsStartMonthLeap)
				return false;
			if (calendar.SupportsLeapMonths() && a.IsStartYearDual != b.IsStartYearDual)
				return false;
			if (a.StartYear != b.StartYear)
				return false;
			return a.StartTime == b.StartTime;
		}

		/// <summary>
		/// Runs the same checks as StartEquals on the end parts, using the end calendar to decide
		/// which flags count.
		/// </summary>
		private static bool EndEquals(CustomDate a, CustomDate b, CalendarConverter calendar)
		{
			if (a.EndEra != b.EndEra)
				return false;
			if (a.EndDay != b.EndDay)
				return false;
			if (calendar.IsSolar() && a.IsEndDayLeap != b.IsEndDayLeap)
				return false;
			if (a.EndMonth != b.EndMonth)
				return false;
			if (calendar.SupportsLeapDays() && a.IsEndMonthLeap != b.IsEndMonthLeap)
				return false;
			if (calendar.SupportsLeapMonths() && a.IsEndYearDual != b.IsEndYearDual)
				return false;
			if (a.EndYear != b.EndYear)
				return false;
			return a.EndTime == b.EndTime;
		}

		private static void CombineStart(ref int hash, CustomDate date, CalendarConverter calendar)
		{
			Fnv1aHasher.Combine(ref hash, date.StartEra.GetHashCode());
			Fnv1aHasher.Combine(ref hash, date.StartDay.GetHashCode());
			// An ignored flag adds a constant 0 instead of being skipped, so the order of combine
			// steps never changes. As a result, two dates that StartEquals accepts despite
			// different flags get the same hash.
			Fnv1aHasher.Combine(ref hash, calendar.IsSolar() ? date.IsStartDayLeap.GetHashCode() : 0);
			Fnv1aHasher.Combine(ref hash, date.StartMonth.GetHashCode());
			Fnv1aHasher.Combine(ref hash, calendar.SupportsLeapDays() ? date.IsStartMonthLeap.GetHashCode() : 0);
			Fnv1aHasher.Combine(ref hash, calendar.SupportsLeapMonths() ? date.IsStartYearDual.GetHashCode() : 0);
			Fnv1aHasher.Combine(ref hash, date.StartYear.GetHashCode());
			Fnv1aHasher.Combine(ref hash, date.StartTime.GetHashCode());
		}

		/// <summary>
		/// Mirrors CombineStart for the end parts, zeroing flags the same way EndEquals ignores
		/// them.
		/// </summary>
		private static void CombineEnd(ref int hash, CustomDate date, CalendarConverter calendar)
		{
			Fnv1aHasher.Combine(ref hash, date.EndEra.GetHashCode());
			Fnv1aHasher.Combine(ref hash, date.EndDay.GetHashCode());
			Fnv1aHasher.Combine(ref hash, calendar.IsSolar() ? date.IsEndDayLeap.GetHashCode() : 0);
			Fnv1aHasher.Combine(ref hash, date.EndMonth.GetHashCode());
			Fnv1aHasher.Combine(ref hash, calendar.SupportsLeapDays() ? date.IsEndMonthLeap.GetHashCode() : 0);
			Fnv1aHasher.Combine(ref hash, calendar.SupportsLeapMonths() ? date.IsEndYearDual.GetHashCode() : 0);
			Fnv1aHasher.Combine(ref hash, date.EndYear.GetHashCode());
			Fnv1aHasher.Combine(ref hash, date.EndTime.GetHashCode());
		}

		/// <summary>
		/// Equals and GetHashCode both take their text comparer from here, so string equality and
		/// string hashing follow the same ordinal rules.
		/// </summary>
		private static OrdinalStringComparer GetStringComparer()
		{
			return (OrdinalStringComparer)StringComparers.GetOrdinal();
		}
	}
}
