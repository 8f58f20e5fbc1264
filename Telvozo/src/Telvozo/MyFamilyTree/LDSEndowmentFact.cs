using System;
using System.Xml.Serialization;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The LDS endowment (GEDCOM ENDL).
	/// </summary>
	[Serializable]
	public class LDSEndowmentFact : LDSFact
	{
		public LDSEndowmentDateStatus EndowmentDateStatus { get; set; } = LDSEndowmentDateStatus.Blank;

		[XmlIgnore]
		public LDSEndowmentDateStatus Status
		{
			get => EndowmentDateStatus;
			set => EndowmentDateStatus = value;
		}

		public LDSEndowmentFact()
			: base("ENDL", FactType.LDS)
		{
		}

		public LDSEndowmentFact(string tag)
			: base(tag, FactType.LDS)
		{
		}
	}
}
