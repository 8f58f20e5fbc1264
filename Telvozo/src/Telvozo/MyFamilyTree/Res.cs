using Telvozo.MyFamilyTreeLocalization;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The named texts the Hindu lunisolar calendar reads, from the user interface resources; a key the
	/// resources lack reads as the key itself.
	/// </summary>
	internal static class Res
	{
		internal static string AdityavarName => LocalizationManager.GetStringWithFallBack(nameof(AdityavarName));
		internal static string AgrahayanaHinduMonthName => LocalizationManager.GetStringWithFallBack(nameof(AgrahayanaHinduMonthName));
		internal static string AshadhMonthName => LocalizationManager.GetStringWithFallBack(nameof(AshadhMonthName));
		internal static string AshadhaHinduMonthName => LocalizationManager.GetStringWithFallBack(nameof(AshadhaHinduMonthName));
		internal static string AshwinHinduMonthName => LocalizationManager.GetStringWithFallBack(nameof(AshwinHinduMonthName));
		internal static string BCE_Title => LocalizationManager.GetStringWithFallBack(nameof(BCE_Title));
		internal static string BhadraHinduMonthName => LocalizationManager.GetStringWithFallBack(nameof(BhadraHinduMonthName));
		internal static string BudhavarName => LocalizationManager.GetStringWithFallBack(nameof(BudhavarName));
		internal static string CE_Title => LocalizationManager.GetStringWithFallBack(nameof(CE_Title));
		internal static string ChaitraHinduMonthName => LocalizationManager.GetStringWithFallBack(nameof(ChaitraHinduMonthName));
		internal static string FridayName => LocalizationManager.GetStringWithFallBack(nameof(FridayName));
		internal static string GuruvarName => LocalizationManager.GetStringWithFallBack(nameof(GuruvarName));
		internal static string JyshtaHinduMonthName => LocalizationManager.GetStringWithFallBack(nameof(JyshtaHinduMonthName));
		internal static string KartikaHinduMonthName => LocalizationManager.GetStringWithFallBack(nameof(KartikaHinduMonthName));
		internal static string MaghaHinduMonthName => LocalizationManager.GetStringWithFallBack(nameof(MaghaHinduMonthName));
		internal static string MangalvarName => LocalizationManager.GetStringWithFallBack(nameof(MangalvarName));
		internal static string MondayName => LocalizationManager.GetStringWithFallBack(nameof(MondayName));
		internal static string PaushaHinduMonthName => LocalizationManager.GetStringWithFallBack(nameof(PaushaHinduMonthName));
		internal static string PhalgunaHinduMonthName => LocalizationManager.GetStringWithFallBack(nameof(PhalgunaHinduMonthName));
		internal static string SaturdayName => LocalizationManager.GetStringWithFallBack(nameof(SaturdayName));
		internal static string ShanivarName => LocalizationManager.GetStringWithFallBack(nameof(ShanivarName));
		internal static string ShukravarName => LocalizationManager.GetStringWithFallBack(nameof(ShukravarName));
		internal static string SomavarName => LocalizationManager.GetStringWithFallBack(nameof(SomavarName));
		internal static string SravanaHinduMonthName => LocalizationManager.GetStringWithFallBack(nameof(SravanaHinduMonthName));
		internal static string SundayName => LocalizationManager.GetStringWithFallBack(nameof(SundayName));
		internal static string ThursdayName => LocalizationManager.GetStringWithFallBack(nameof(ThursdayName));
		internal static string TuesdayName => LocalizationManager.GetStringWithFallBack(nameof(TuesdayName));
		internal static string VaishakhaHinduMonthName => LocalizationManager.GetStringWithFallBack(nameof(VaishakhaHinduMonthName));
		internal static string WednesdayName => LocalizationManager.GetStringWithFallBack(nameof(WednesdayName));
	}
}
