using System;
using System.Xml.Serialization;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The LDS sealing of a child to its parents (GEDCOM SLGC).
	/// </summary>
	[Serializable]
	public class LDSChildSealingFact : LDSFact
	{
		public LDSChildSealingDateStatus ChildSealingDateStatus { get; set; } = LDSChildSealingDateStatus.Blank;

		[XmlIgnore]
		public LDSChildSealingDateStatus Status
		{
			get => ChildSealingDateStatus;
			set => ChildSealingDateStatus = value;
		}

		public LDSChildSealingFact()
			: base("SLGC", FactType.LDS)
		{
		}

		public LDSChildSealingFact(string tag)
			: base(tag, FactType.LDS)
		{
		}
	}
}
