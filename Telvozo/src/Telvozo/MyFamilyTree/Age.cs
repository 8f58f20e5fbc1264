namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// A span of time in years, months and days, counted in one calendar.
	/// </summary>
	public class Age
	{
		public double Years { get; set; }
		public double Months { get; set; }
		public double Days { get; set; }
		public CalendarDescriptor Calendar { get; set; }
	}
}
