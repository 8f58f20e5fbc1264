namespace Telvozo.MyFamilyTree
{
	internal static class Global
	{
		/// <summary>The Badí' year that today falls in.</summary>
		internal static int CurrentHHBadiYear()
		{
			return (int)CalendarHelper.Get(CalendarDescriptor.BahaiCalendar).GetDate(DateHelpers.Today()).Year;
		}
	}
}
