using System.Collections.Generic;
using System.Linq;
using Telvozo.MyFamilyTree;

namespace FamilyLinks
{
	internal partial class FamilyDataQueries
	{
		/// <summary>
		/// Every item of the tree a citation can be linked to, without a citation: each person, name,
		/// fact and association of the people, each couple with its facts and associations, and each
		/// file; ordered by link type and then by the text of the link.
		/// </summary>
		internal IEnumerable<LinkViewModel> AvailableLinks()
		{
			DataCollection family = (DataCollection)dataCollection;
			DelegateCache cache = DelegateCache.Instance;
			IEnumerable<SpouseLink> couples = family.RelationshipCollection.OfType<SpouseLink>();
			var links = new List<LinkViewModel>();
			links.AddRange(family.PeopleCollection.Select(cache.PersonLinkViewModelB));
			links.AddRange(family.PeopleCollection.SelectMany(cache.PersonNameList, cache.PersonNameLinkViewModel));
			links.AddRange(family.PeopleCollection.SelectMany(cache.PersonFactsList, cache.PersonFactLinkViewModel));
			links.AddRange(family.PeopleCollection.SelectMany(cache.PersonFactsOnly, cache.PairPersonFactB).SelectMany(cache.PairFactAssociationsB, cache.PersonFactAssociationLinkViewModel));
			links.AddRange(family.PeopleCollection.SelectMany(cache.PersonAssociationsB, cache.PersonAssociationLinkViewModelB));
			links.AddRange(couples.Select(cache.SpouseLinkLinkViewModelB));
			links.AddRange(couples.SelectMany(cache.SpouseLinkFactsB, cache.SpouseFactLinkViewModelB));
			links.AddRange(couples.SelectMany(cache.SpouseLinkFactsC, cache.PairSpouseFactC).SelectMany(cache.PairSpouseFactAssociationsB, cache.SpouseFactAssociationLinkViewModel));
			links.AddRange(couples.SelectMany(cache.SpouseLinkAssociationsB, cache.SpouseAssociationLinkViewModelB));
			links.AddRange(family.PackagedFileCollection.Select(cache.PackagedFileLinkViewModelB));
			return links.OrderBy(cache.LinkTypeOrNull).ThenBy(cache.LinkViewModelTextB);
		}
	}
}
