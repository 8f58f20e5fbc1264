namespace Telvozo.MyFamilyTree
{
	public class SpouseSet
	{
		public Person Spouse { get; set; }
	}
}
