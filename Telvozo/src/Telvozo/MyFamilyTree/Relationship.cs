using System;
using System.Xml.Serialization;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// One side of a link between two people, held by one of them and pointing at the other
	/// through RelationTo. Each link is stored twice, once on each person, as a matching pair
	/// (a child link on the parent and a parent link on the child, a spouse link on both).
	/// </summary>
	[Serializable]
	[XmlInclude(typeof(ChildRelationship))]
	[XmlInclude(typeof(ParentRelationship))]
	[XmlInclude(typeof(SpouseRelationship))]
	[XmlInclude(typeof(SiblingRelationship))]
	public abstract class Relationship : ObjectWithMultimediaItemBase, INote
	{
		private Person relationTo;
		private string personId;

		/// <summary>The other person of the link.</summary>
		[XmlIgnore]
		public Person RelationTo
		{
			get => this.relationTo;
			set { this.relationTo = value; this.personId = value?.Id; OnPropertyChanged(nameof(RelationTo)); }
		}

		/// <summary>Id of the other person; kept with RelationTo, and read alone while loading.</summary>
		[XmlAttribute]
		public string PersonId
		{
			get => this.relationTo?.Id ?? this.personId;
			set { this.personId = value; }
		}

		public Person Person => RelationTo;

		public RelationshipType RelationshipType { get; set; }
		public RelationshipType Type => RelationshipType;

		/// <summary>Notes on the link itself, shared by both sides of the pair.</summary>
		public NoteCollection LinkNotes { get; set; } = new NoteCollection();

		/// <summary>The person at the other end of the relationship from the person who holds it.</summary>
		public Person GetOtherNode(Person person) => RelationTo;

		/// <summary>
		/// Relinks a relationship of an older file to its person, so the stored person id is
		/// taken again from that person.
		/// </summary>
		public void ObolsoleteUpdateName(Person person) => RelationTo = person;

		protected Relationship()
		{
		}

		protected Relationship(RelationshipType type, Person relationTo)
		{
			RelationshipType = type;
			RelationTo = relationTo;
		}
	}
}
