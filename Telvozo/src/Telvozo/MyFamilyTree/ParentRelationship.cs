using System;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The link from a child to one of its parents (RelationTo is the parent).
	/// </summary>
	[Serializable]
	public class ParentRelationship : Relationship
	{
		public ParentChildModifier ParentChildModifier { get; set; }
		public FamilyChildStatus Status { get; set; }

		public ParentRelationship()
			: base(RelationshipType.Parent, null)
		{
		}

		public ParentRelationship(Person parent, ParentChildModifier modifier)
			: base(RelationshipType.Parent, parent)
		{
			ParentChildModifier = modifier;
		}

		/// <summary>The parent side of a pair whose child side is given: both share the link's details.</summary>
		public ParentRelationship(Person parent, ChildRelationship other)
			: this(parent, other.ParentChildModifier)
		{
			Status = other.Status;
			LinkNotes = other.LinkNotes;
		}

		/// <summary>A copy of a parent link pointing at another person (as when merging).</summary>
		public ParentRelationship(Person parent, ParentRelationship other)
			: this(parent, other.ParentChildModifier)
		{
			Status = other.Status;
			LinkNotes = other.LinkNotes;
		}
	}
}
