namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The age groups the statistics count people in. Error, the default, is a person whose age
	/// the dates do not tell; the statistics leave it out.
	/// </summary>
	public enum AgeGroup
	{
		Error,
		Youth,
		Adult,
		MiddleAge,
		Senior,
		Elderly,
		Centenarian
	}
}
