using Telvozo.MyFamilyTreeLocalization;

namespace Languages
{
	/// <summary>
	/// The named texts the age formatting reads (fact tags, prefixes and format patterns), from the
	/// user interface resources; a key the resources lack reads as the key itself.
	/// </summary>
	internal static class ReferenceCatalog
	{
		internal static string BirthFactTag => LocalizationManager.GetStringWithFallBack(nameof(BirthFactTag));
		internal static string DeathFactTag => LocalizationManager.GetStringWithFallBack(nameof(DeathFactTag));
		internal static string LessThan => LocalizationManager.GetStringWithFallBack(nameof(LessThan));
		internal static string GreaterThan => LocalizationManager.GetStringWithFallBack(nameof(GreaterThan));
		internal static string Format_BriefAge => LocalizationManager.GetStringWithFallBack(nameof(Format_BriefAge));
		internal static string Format_FullAge => LocalizationManager.GetStringWithFallBack(nameof(Format_FullAge));
		internal static string Format_NoTimeSegment => LocalizationManager.GetStringWithFallBack(nameof(Format_NoTimeSegment));
		internal static string Format_TimeSegment => LocalizationManager.GetStringWithFallBack(nameof(Format_TimeSegment));
		internal static string Format_ZeroTimeSegment => LocalizationManager.GetStringWithFallBack(nameof(Format_ZeroTimeSegment));
	}
}
