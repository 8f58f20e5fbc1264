namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// An event placed on a timeline, from its first to its last day (the same day for a dated
	/// event, a span for a period): a fact and the person it is shown with.
	/// </summary>
	public class TimelineEvent
	{
		public double Start { get; set; }
		public double End { get; set; }
		public Person Person { get; set; }
		public Fact Fact { get; set; }

		/// <summary>Whether any part of the event falls within the days from..to.</summary>
		public bool InRange(double from, double to)
		{
			return Start <= to && End >= from;
		}
	}
}
