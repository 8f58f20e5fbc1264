using System;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// What every DNA test record has: its name, a description and notes.
	/// </summary>
	[Serializable]
	public abstract class DNATest : ObjectBaseWithNote, INote
	{
		public string Name { get; set; }
		public string Description { get; set; }

		public string TestName => Name;
		public string TestDescription => Description;
	}
}
