using System;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// A person who took part in a fact without being its subject, with their role.
	/// </summary>
	[Serializable]
	public class FactWitness : ObjectBaseWithNote, INote
	{
		public string PersonId { get; set; }
		public string PersonName { get; set; }
		public FactWitnessType Type { get; set; }
		public Role Role { get; set; } = Role.Witness;
		public string CustomRole { get; set; }
		public CitationCollection Citations { get; set; } = new CitationCollection();

		// Fields of older file versions, moved into Role and CustomRole on load.
		public string ObsoleteType { get; set; }
		public string ObsoleteCustomType { get; set; }
	}
}
