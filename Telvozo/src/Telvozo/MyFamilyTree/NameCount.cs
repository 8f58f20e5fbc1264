namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// A tally of one name (or any label) in a statistic; Average, Min and Max describe the whole
	/// list it belongs to.
	/// </summary>
	public class NameCount
	{
		public string Name { get; set; }
		public int Count { get; set; }
		public double? Average { get; set; }
		public int? Min { get; set; }
		public int? Max { get; set; }
	}
}
