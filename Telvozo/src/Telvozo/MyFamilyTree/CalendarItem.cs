namespace Telvozo.MyFamilyTree
{
	internal partial class WebReport
	{
		/// <summary>
		/// One entry of the birthday and anniversary calendar: a birth (Tag "Birthday") of Person,
		/// or a marriage (Tag "Wedding") of Person and Spouse, on Date.
		/// </summary>
		internal sealed class CalendarItem
		{
			internal CalendarItem(Person person, CustomDate date, string tag)
				: this(person, null, date, tag)
			{
			}

			internal CalendarItem(Person person, Person spouse, CustomDate date, string tag)
			{
				Person = person;
				Spouse = spouse;
				Date = date;
				Tag = tag;
			}

			internal Person Person { get; private set; }

			internal Person Spouse { get; private set; }

			internal CustomDate Date { get; private set; }

			internal string Tag { get; private set; }

			/// <summary>
			/// The fixed day number the years of a birthday or anniversary count from: the first
			/// day of the event's date. Throws when the date has no such day.
			/// </summary>
			internal double CalculateYearOffset()
			{
				return Date.FirstDate.Value;
			}
		}
	}
}
