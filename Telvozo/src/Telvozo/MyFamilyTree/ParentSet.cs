namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Two parents of a child, as a pair to choose from; SecondParent may be null.
	/// </summary>
	public class ParentSet
	{
		public Person FirstParent { get; set; }
		public Person SecondParent { get; set; }

		public ParentSet(Person firstParent, Person secondParent)
		{
			FirstParent = firstParent;
			SecondParent = secondParent;
		}
	}
}
