using System;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The link from a parent to one of its children (RelationTo is the child).
	/// </summary>
	[Serializable]
	public class ChildRelationship : Relationship
	{
		public ParentChildModifier ParentChildModifier { get; set; }
		public FamilyChildStatus Status { get; set; }

		public ChildRelationship()
			: base(RelationshipType.Child, null)
		{
		}

		public ChildRelationship(Person child, ParentChildModifier modifier)
			: base(RelationshipType.Child, child)
		{
			ParentChildModifier = modifier;
		}

		/// <summary>The child side of a pair whose parent side is given: both share the link's details.</summary>
		public ChildRelationship(Person child, ParentRelationship other)
			: this(child, other.ParentChildModifier)
		{
			Status = other.Status;
			LinkNotes = other.LinkNotes;
		}

		/// <summary>A copy of a child link pointing at another person (as when merging).</summary>
		public ChildRelationship(Person child, ChildRelationship other)
			: this(child, other.ParentChildModifier)
		{
			Status = other.Status;
			LinkNotes = other.LinkNotes;
		}
	}
}
