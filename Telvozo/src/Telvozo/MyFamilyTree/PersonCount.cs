namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// One person picked out by a statistic (the oldest, the one with most children...), with up
	/// to three lines of text to show with them.
	/// </summary>
	public class PersonCount
	{
		public Person Person { get; set; }
		public string Label1 { get; set; }
		public string Label2 { get; set; }
		public string Label3 { get; set; }
	}
}
