using System;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// A link between two siblings (RelationTo is the other sibling).
	/// </summary>
	[Serializable]
	public class SiblingRelationship : Relationship
	{
		public SiblingRelationship()
			: base(RelationshipType.Sibling, null)
		{
		}

		public SiblingRelationship(Person sibling)
			: base(RelationshipType.Sibling, sibling)
		{
		}
	}
}
