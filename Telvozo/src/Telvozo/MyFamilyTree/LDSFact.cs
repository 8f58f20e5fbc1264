using System;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// An LDS ordinance (baptism, endowment, sealing to parents or to a spouse), performed in the
	/// temple named by TempleCode. Each ordinance is its own subclass with its own status values.
	/// </summary>
	[Serializable]
	public abstract class LDSFact : Fact
	{
		public LDSTempleCode TempleCode { get; set; }

		public bool IsBaptismFact => this is LDSBaptismFact;
		public bool IsEndowmentFact => this is LDSEndowmentFact;
		public bool IsChildSealingFact => this is LDSChildSealingFact;
		public bool IsSpouseSealingFact => this is LDSSpouseSealingFact;

		protected LDSFact()
		{
			FactType = FactType.LDS;
		}

		protected LDSFact(string tag, FactType factType)
			: base(tag, factType)
		{
		}
	}
}
