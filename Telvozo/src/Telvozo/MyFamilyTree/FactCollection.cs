using System;
using System.Linq;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The facts of one person.
	/// </summary>
	[Serializable]
	public class FactCollection : ObservableCollectionBase<Fact>
	{
		/// <summary>
		/// Adds a primary birth and a primary death fact where the collection has none, so that a
		/// new person always has both to fill in.
		/// </summary>
		public void AddDefaultFacts()
		{
			if (!this.Any(f => f.Tag == Person.BirthTag))
				Add(new Fact(Person.BirthTag, FactType.Individual) { IsPrimary = true });
			if (!this.Any(f => f.Tag == Person.DeathTag))
				Add(new Fact(Person.DeathTag, FactType.Individual) { IsPrimary = true });
		}
	}
}
