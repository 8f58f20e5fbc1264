using System;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// How a date is qualified. The default value is an exact date.
	/// </summary>
	[Serializable]
	public enum DateDescriptor
	{
		Exact,
		About,
		Before,
		After,
		Estimated,
		Calculated,
		Span,
		Range,
		FromOnly,
		ToOnly,
		EitherOr,
		Interpreted,
		TextOnly
	}
}
