namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// One row of the citation and link lists: the item a citation (or a link without one) hangs
	/// on. LinkType says which item it is; Person or Relationship names its owner, and a fact's
	/// association link keeps the fact too.
	/// </summary>
	public class LinkViewModel
	{
		public LinkType LinkType { get; set; }

		public Citation Citation { get; set; }

		public Person Person { get; set; }

		public SpouseLink Relationship { get; set; }

		public Name Name { get; set; }

		public Fact Fact { get; set; }

		public Association Association { get; set; }

		public PackagedFile PackagedFile { get; set; }
	}
}
