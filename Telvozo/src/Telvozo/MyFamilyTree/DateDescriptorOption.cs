namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Which date descriptors a date editor offers: all of them, only periods, all but periods, or
	/// all but ranges.
	/// </summary>
	public enum DateDescriptorOption
	{
		All,
		PeriodOnly,
		DisallowPeriod,
		DisallowRange
	}
}
