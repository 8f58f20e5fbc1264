namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// A tag in a tag list: it points at a person, a name or a relationship (TagType says which
	/// kind), shows DisplayText, and carries the id of the item it links to.
	/// </summary>
	public class TagViewModel : ObjectBase
	{
		private TagType tagType;
		private Person person;
		private Name name;
		private Relationship relationship;
		private string displayText;
		private object linkedItemId;
		private bool isReadOnly;

		public TagType TagType
		{
			get { return this.tagType; }
			set { this.tagType = value; OnPropertyChanged(nameof(TagType)); }
		}

		public Person Person
		{
			get { return this.person; }
			set { this.person = value; OnPropertyChanged(nameof(Person)); }
		}

		public Name Name
		{
			get { return this.name; }
			set { this.name = value; OnPropertyChanged(nameof(Name)); }
		}

		public Relationship Relationship
		{
			get { return this.relationship; }
			set { this.relationship = value; OnPropertyChanged(nameof(Relationship)); }
		}

		public string DisplayText
		{
			get { return this.displayText; }
			set { this.displayText = value; OnPropertyChanged(nameof(DisplayText)); }
		}

		public object LinkedItemId
		{
			get { return this.linkedItemId; }
			set { this.linkedItemId = value; OnPropertyChanged(nameof(LinkedItemId)); }
		}

		public bool IsReadOnly
		{
			get { return this.isReadOnly; }
			set { this.isReadOnly = value; OnPropertyChanged(nameof(IsReadOnly)); }
		}
	}
}
