using System;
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
		/// text-only date, and <paramref name="parsed"/> is then false.
		/// </summary>
		internal static CustomDate ParseDateText(string text, out bool parsed)
		{
			CustomDate date = GedcomDateHelper.GedcomToDate(text);
			parsed = date != null && date.DateDescriptor != DateDescriptor.TextOnly;
			return date;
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
