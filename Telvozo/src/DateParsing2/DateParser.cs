using System;
using System.Globalization;
using Telvozo.MyFamilyTree;

namespace DateParsing2
{
	/// <summary>
	/// Reads date text in the GEDCOM form through <see cref="GedcomDateHelper"/>.
	/// </summary>
	internal static class DateParser
	{
		/// <summary>
		/// The date the text holds; text that no calendar's form accepts comes back as a
		/// text-only date, and <paramref name="parsed"/> is then false. A missing or blank text
		/// (a record with no change stamp, an event with no date) is an empty date, as the GEDCOM 7
		/// reader's DateParsing.DateParser takes it.
		/// </summary>
		internal static CustomDate ParseDateText(string text, out bool parsed)
		{
			CustomDate date = string.IsNullOrWhiteSpace(text) ? new CustomDate() : GedcomDateHelper.GedcomToDate(text);
			parsed = date != null && date.DateDescriptor != DateDescriptor.TextOnly;
			return date;
		}

		/// <summary>
		/// The moment a GEDCOM 5 time stamp names: its exact day plus its time of day (h:mm,
		/// h:mm:ss or h:mm:ss.fff). <paramref name="parsedDate"/> is false, and null returned, when
		/// the date is no exact day; <paramref name="parsedTime"/> is false when a time is given
		/// but cannot be read, and the day alone is then returned.
		/// </summary>
		internal static DateTime? ParseDateTime(object stamp, out bool parsedDate, out bool parsedTime)
		{
			var timeStamp = (Gedcom2.Gedcom5.TimeStamp)stamp;
			DateTime? day = ParseExactDate(timeStamp.Date);
			parsedDate = day.HasValue;
			parsedTime = string.IsNullOrWhiteSpace(timeStamp.Time);
			if (!day.HasValue || parsedTime)
				return day;

			TimeSpan time;
			parsedTime = TimeSpan.TryParseExact(timeStamp.Time.Trim(), new[] { @"h\:mm", @"h\:mm\:ss", @"h\:mm\:ss\.FFFFFFF" }, CultureInfo.InvariantCulture, out time);
			return parsedTime ? day.Value + time : day;
		}

		/// <summary>
		/// The day an exact, whole Gregorian date names, or null for any other text.
		/// </summary>
		internal static DateTime? ParseExactDate(string text)
		{
			bool parsed;
			CustomDate date = ParseDateText(text, out parsed);
			if (!parsed || date.DateDescriptor != DateDescriptor.Exact || date.CalendarType != CalendarDescriptor.GregorianCalendar)
				return null;
			if (!date.StartYear.HasValue || !date.StartDay.HasValue || date.StartMonth <= 0 || date.StartEra == 0)
				return null;
			try
			{
				return new DateTime(date.StartYear.Value, date.StartMonth, date.StartDay.Value);
			}
			catch (ArgumentOutOfRangeException)
			{
				return null;
			}
		}
	}
}
