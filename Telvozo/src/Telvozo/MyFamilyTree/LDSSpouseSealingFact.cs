using System;
using System.Xml.Serialization;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The LDS sealing of a couple (GEDCOM SLGS).
	/// </summary>
	[Serializable]
	public class LDSSpouseSealingFact : LDSFact
	{
		public LDSSpouseSealingDateStatus SpouseSealingDateStatus { get; set; } = LDSSpouseSealingDateStatus.Blank;

		[XmlIgnore]
		public LDSSpouseSealingDateStatus Status
		{
			get => SpouseSealingDateStatus;
			set => SpouseSealingDateStatus = value;
		}

		public LDSSpouseSealingFact()
			: base("SLGS", FactType.FamilyLDS)
		{
		}

		public LDSSpouseSealingFact(string tag)
			: base(tag, FactType.FamilyLDS)
		{
		}
	}
}
