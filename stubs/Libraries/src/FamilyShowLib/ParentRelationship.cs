// Stand-in for FamilyShowLib.Model (ParentRelationship), the model of the archive files the family-archive import
// reads; not served here. Plain serializable classes with only the members the import uses.
namespace FamilyShowLib.Model {
	public class ParentRelationship : Relationship {
		public string ParentChildModifier { get; set; }
	}
}
