namespace Reports
{
	/// <summary>
	/// A date paired with its day number, as the calendar report walks the days of a month.
	/// </summary>
	internal sealed class DatedValue<TDate, TDay>
	{
		public TDate d;
		public TDay day;

		public DatedValue(TDate d, TDay day)
		{
			this.d = d;
			this.day = day;
		}
	}
}
