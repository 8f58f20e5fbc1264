// Stand-in for FamilyShowLib.Model (SpouseRelationship), the model of the archive files the family-archive import
// reads; not served here. Plain serializable classes with only the members the import uses.
using System;

namespace FamilyShowLib.Model {
	public class SpouseRelationship : Relationship {
		public string SpouseModifier { get; set; }
		public DateTime? MarriageDate { get; set; }
		public DateTime? DivorceDate { get; set; }
	}
}
