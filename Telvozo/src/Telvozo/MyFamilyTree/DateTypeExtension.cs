namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Date patterns of the GEDCOM export's DATE lines (day, month abbreviation, four-digit
	/// year); the time of day goes on its own TIME line.
	/// </summary>
	internal static class DateTypeExtension
	{
		internal const string FORMAT_FILE_DATE = "dd MMM yyyy";

		internal const string FORMAT_FILE_FULL_DATE_AND_TIME = "dd MMM yyyy";
	}
}
