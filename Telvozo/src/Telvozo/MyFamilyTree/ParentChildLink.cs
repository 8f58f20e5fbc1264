using System;
using System.Xml.Serialization;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// A parent and a child, kept once: Person1 is the parent and Person2 the child.
	/// </summary>
	[Serializable]
	public class ParentChildLink : RelationshipLink
	{
		public ParentChildModifier ParentChildModifier { get; set; }
		/// <summary>The label of a link whose modifier is Custom.</summary>
		public string CustomParentChildModifier { get; set; }

		public ParentChildModifier PedigreeType => ParentChildModifier;

		[XmlIgnore]
		public Person Parent
		{
			get => Person1;
			set => Person1 = value;
		}

		[XmlIgnore]
		public Person Child
		{
			get => Person2;
			set => Person2 = value;
		}

		public bool IsParent(Person person) => person != null && Person1 == person;
		public bool IsChild(Person person) => person != null && Person2 == person;

		public ParentChildLink()
		{
		}

		public ParentChildLink(Person parent, Person child, ParentChildModifier modifier, string customModifier)
		{
			Person1 = parent;
			Person2 = child;
			ParentChildModifier = modifier;
			CustomParentChildModifier = customModifier;
		}
	}
}
