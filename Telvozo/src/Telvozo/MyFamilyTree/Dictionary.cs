using Telvozo.MyFamilyTreeLocalization;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The named texts the Chinese lunisolar calendar reads, from the user interface resources; a key the
	/// resources lack reads as the key itself.
	/// </summary>
	internal static class Dictionary
	{
		internal static string Calendar_Chinese => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese));
		internal static string Calendar_Chinese_01_01 => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_01_01));
		internal static string Calendar_Chinese_01_02 => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_01_02));
		internal static string Calendar_Chinese_01_03 => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_01_03));
		internal static string Calendar_Chinese_01_04 => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_01_04));
		internal static string Calendar_Chinese_01_05 => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_01_05));
		internal static string Calendar_Chinese_01_06 => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_01_06));
		internal static string Calendar_Chinese_01_07 => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_01_07));
		internal static string Calendar_Chinese_01_08 => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_01_08));
		internal static string Calendar_Chinese_01_09 => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_01_09));
		internal static string Calendar_Chinese_01_10 => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_01_10));
		internal static string Calendar_Chinese_01_11 => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_01_11));
		internal static string Calendar_Chinese_01_12 => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_01_12));
		internal static string Calendar_Chinese_01_13 => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_01_13));
		internal static string Calendar_Chinese_01_14 => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_01_14));
		internal static string Calendar_Chinese_01_15 => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_01_15));
		internal static string Calendar_Chinese_01_16 => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_01_16));
		internal static string Calendar_Chinese_01_17 => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_01_17));
		internal static string Calendar_Chinese_01_18 => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_01_18));
		internal static string Calendar_Chinese_01_19 => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_01_19));
		internal static string Calendar_Chinese_01_20 => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_01_20));
		internal static string Calendar_Chinese_01_21 => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_01_21));
		internal static string Calendar_Chinese_01_22 => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_01_22));
		internal static string Calendar_Chinese_01_23 => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_01_23));
		internal static string Calendar_Chinese_01_24 => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_01_24));
		internal static string Calendar_Chinese_01_25 => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_01_25));
		internal static string Calendar_Chinese_01_26 => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_01_26));
		internal static string Calendar_Chinese_01_27 => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_01_27));
		internal static string Calendar_Chinese_01_28 => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_01_28));
		internal static string Calendar_Chinese_01_29 => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_01_29));
		internal static string Calendar_Chinese_01_30 => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_01_30));
		internal static string Calendar_Chinese_Friday => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_Friday));
		internal static string Calendar_Chinese_Middle_01 => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_Middle_01));
		internal static string Calendar_Chinese_Middle_02 => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_Middle_02));
		internal static string Calendar_Chinese_Middle_03 => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_Middle_03));
		internal static string Calendar_Chinese_Middle_04 => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_Middle_04));
		internal static string Calendar_Chinese_Middle_05 => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_Middle_05));
		internal static string Calendar_Chinese_Middle_06 => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_Middle_06));
		internal static string Calendar_Chinese_Middle_07 => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_Middle_07));
		internal static string Calendar_Chinese_Middle_08 => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_Middle_08));
		internal static string Calendar_Chinese_Middle_09 => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_Middle_09));
		internal static string Calendar_Chinese_Middle_10 => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_Middle_10));
		internal static string Calendar_Chinese_Middle_11 => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_Middle_11));
		internal static string Calendar_Chinese_Middle_12 => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_Middle_12));
		internal static string Calendar_Chinese_Monday => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_Monday));
		internal static string Calendar_Chinese_Saturday => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_Saturday));
		internal static string Calendar_Chinese_Short_01 => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_Short_01));
		internal static string Calendar_Chinese_Short_02 => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_Short_02));
		internal static string Calendar_Chinese_Short_03 => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_Short_03));
		internal static string Calendar_Chinese_Short_04 => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_Short_04));
		internal static string Calendar_Chinese_Short_05 => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_Short_05));
		internal static string Calendar_Chinese_Short_06 => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_Short_06));
		internal static string Calendar_Chinese_Short_07 => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_Short_07));
		internal static string Calendar_Chinese_Short_08 => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_Short_08));
		internal static string Calendar_Chinese_Short_09 => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_Short_09));
		internal static string Calendar_Chinese_Short_10 => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_Short_10));
		internal static string Calendar_Chinese_Short_11 => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_Short_11));
		internal static string Calendar_Chinese_Short_12 => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_Short_12));
		internal static string Calendar_Chinese_Short_Friday => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_Short_Friday));
		internal static string Calendar_Chinese_Short_Monday => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_Short_Monday));
		internal static string Calendar_Chinese_Short_Saturday => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_Short_Saturday));
		internal static string Calendar_Chinese_Short_Sunday => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_Short_Sunday));
		internal static string Calendar_Chinese_Short_Thursday => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_Short_Thursday));
		internal static string Calendar_Chinese_Short_Tuesday => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_Short_Tuesday));
		internal static string Calendar_Chinese_Short_Wednesday => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_Short_Wednesday));
		internal static string Calendar_Chinese_Sunday => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_Sunday));
		internal static string Calendar_Chinese_Thursday => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_Thursday));
		internal static string Calendar_Chinese_Tuesday => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_Tuesday));
		internal static string Calendar_Chinese_Wednesday => LocalizationManager.GetStringWithFallBack(nameof(Calendar_Chinese_Wednesday));
		internal static string Calendar_EraNames_Chi_Cu => LocalizationManager.GetStringWithFallBack(nameof(Calendar_EraNames_Chi_Cu));
		internal static string Calendar_EraNames_Chi_Cu_cinese => LocalizationManager.GetStringWithFallBack(nameof(Calendar_EraNames_Chi_Cu_cinese));
	}
}
