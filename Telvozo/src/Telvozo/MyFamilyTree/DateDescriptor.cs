using System;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// How a date is qualified, numbered as the date text store writes them. The default value
	/// is an exact date.
	/// </summary>
	[Serializable]
	public enum DateDescriptor
	{
		Exact = 0,
		About = 1,
		Before = 2,
		After = 3,
		Estimated = 4,
		Calculated = 5,
		Interpreted = 6,
		ToOnly = 7,
		FromOnly = 8,
		Span = 9,
		Range = 10,
		TextOnly = 11,
		EitherOr = 12
	}
}
