// Stand-in for FamilyShowLib.Model (Relationship), the model of the archive files the family-archive import
// reads; not served here. Plain serializable classes with only the members the import uses.
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace FamilyShowLib.Model {
	[XmlInclude(typeof(SpouseRelationship))]
	[XmlInclude(typeof(ParentRelationship))]
	[XmlInclude(typeof(SiblingRelationship))]
	[KnownType(typeof(SpouseRelationship))]
	[KnownType(typeof(ParentRelationship))]
	[KnownType(typeof(SiblingRelationship))]
	public abstract class Relationship {
		// The id of the related person.
		public string PersonId { get; set; }
	}
}
