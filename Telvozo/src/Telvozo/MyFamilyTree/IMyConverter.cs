using System.Collections.Generic;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The records of an older tree that a file conversion walks through to bring them up to the
	/// current version.
	/// </summary>
	internal interface IMyConverter
	{
		IEnumerable<ObjectWithMultimediaItemBase> GetAllMultimediaOwnersEnumerable();

		IEnumerable<ObjectWithMultimediaItemBase> GetAllTaggableItemsEnumerable();

		IEnumerable<Citation> GetAllSourcesEnumerable();

		IEnumerable<Fact> GetAllFactsEnumerable();
	}
}
