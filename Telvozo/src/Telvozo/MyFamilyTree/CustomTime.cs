using System;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// A time of day on its own, as a GEDCOM time range gives its earliest or latest time; the
	/// time is held as ticks from midnight on the base date, the way a date's start and end times
	/// are held.
	/// </summary>
	internal class CustomTime
	{
		internal DateTime? Time { get; set; }
	}
}
