using System;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// A link from a record (a person, fact or couple) to another person who had a role in it:
	/// godparent, witness, friend...; Type is GEDCOM's free RELA text.
	/// </summary>
	[Serializable]
	public class Association : ObjectBaseWithNote, INote, ICitation
	{
		public string PersonId { get; set; }
		/// <summary>The name of the associated person, when no record of them is in the tree.</summary>
		public string PersonName { get; set; }
		public Role Role { get; set; } = Role.Blank;
		/// <summary>The label of an association whose Role is Custom.</summary>
		public string CustomRole { get; set; }
		public string Type { get; set; }
		public CitationCollection Citations { get; set; } = new CitationCollection();
	}
}
