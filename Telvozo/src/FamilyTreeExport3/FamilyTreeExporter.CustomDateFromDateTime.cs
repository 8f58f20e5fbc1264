/*
 * Converts an optional DateTime into an exact Gregorian CustomDate holding its year, month and
 * day.
 */
namespace FamilyTreeExport3
{
	internal abstract partial class FamilyTreeExporter
	{
		internal static Telvozo.MyFamilyTree.CustomDate ToCustomDate(System.DateTime? date)
		{
			// A null date yields a null year and day but a month of 0.
			Telvozo.MyFamilyTree.CustomDate customDate = new Telvozo.MyFamilyTree.CustomDate { DateDescriptor = Telvozo.MyFamilyTree.DateDescriptor.Exact, ObsoleteCalendarType = Telvozo.MyFamilyTree.CalendarDescriptor.GregorianCalendar, StartYear = date?.Year, StartMonth = date?.Month ?? 0, StartDay = date?.Day };

			return customDate;
		}
	}
}
