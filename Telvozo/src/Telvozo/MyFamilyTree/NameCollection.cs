using System;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The names of one person; the primary one is marked by Name.IsPrimary.
	/// </summary>
	[Serializable]
	public class NameCollection
	{
		public ObservableCollectionBase<Name> Names { get; set; } = new ObservableCollectionBase<Name>();

		public void Add(Name name)
		{
			Names.Add(name);
		}
	}
}
