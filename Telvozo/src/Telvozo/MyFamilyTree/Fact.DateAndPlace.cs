namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The fact's date and place as text, through the date formatter.
	/// </summary>
	public partial class Fact
	{
		public string FactDateAndPlace => Person.JoinDateAndPlace(FactDate == null ? null : DateFormatter.FormatDate(FactDate), PlaceDetails?.Description);
		public string FactTypeDateAndPlace => Person.JoinDateAndPlace(LocalizedTag, FactDateAndPlace);
	}
}
