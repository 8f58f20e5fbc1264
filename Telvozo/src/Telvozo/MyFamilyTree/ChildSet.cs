namespace Telvozo.MyFamilyTree
{
	public class ChildSet
	{
		public Person Child { get; set; }
	}
}
