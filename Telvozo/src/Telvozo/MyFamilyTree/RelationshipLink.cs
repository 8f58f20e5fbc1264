using System;
using System.Xml.Serialization;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// A link between two people kept once, in the tree's list of relationships, and listed in
	/// the Relationships of both. The ids let the people be found again after loading.
	/// </summary>
	[Serializable]
	[XmlInclude(typeof(SpouseLink))]
	[XmlInclude(typeof(ParentChildLink))]
	public abstract class RelationshipLink : ObjectWithMultimediaItemBase, INote
	{
		private Person person1, person2;
		private string person1Id, person2Id;

		[XmlIgnore]
		public Person Person1
		{
			get => this.person1;
			set { this.person1 = value; this.person1Id = value?.Id ?? this.person1Id; OnPropertyChanged(nameof(Person1)); }
		}

		[XmlIgnore]
		public Person Person2
		{
			get => this.person2;
			set { this.person2 = value; this.person2Id = value?.Id ?? this.person2Id; OnPropertyChanged(nameof(Person2)); }
		}

		[XmlAttribute]
		public string Person1Id
		{
			get => this.person1?.Id ?? this.person1Id;
			set { this.person1Id = value; }
		}

		[XmlAttribute]
		public string Person2Id
		{
			get => this.person2?.Id ?? this.person2Id;
			set { this.person2Id = value; }
		}

		public bool InvolvesPerson(Person person)
		{
			return person != null && (this.person1 == person || this.person2 == person);
		}

		/// <summary>The person at the other end of the link from the given one; null when the given one is not on it.</summary>
		public Person GetOtherPerson(Person person)
		{
			if (person == null)
				return null;
			if (this.person1 == person)
				return this.person2;
			if (this.person2 == person)
				return this.person1;
			return null;
		}

		public Person GetPartner(Person person) => GetOtherPerson(person);
	}
}
