using System;
using System.Xml.Serialization;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The LDS baptism (GEDCOM BAPL).
	/// </summary>
	[Serializable]
	public class LDSBaptismFact : LDSFact
	{
		public LDSBaptismDateStatus BaptismDateStatus { get; set; } = LDSBaptismDateStatus.Blank;

		[XmlIgnore]
		public LDSBaptismDateStatus Status
		{
			get => BaptismDateStatus;
			set => BaptismDateStatus = value;
		}

		public LDSBaptismFact()
			: base("BAPL", FactType.LDS)
		{
		}

		public LDSBaptismFact(string tag)
			: base(tag, FactType.LDS)
		{
		}
	}
}
