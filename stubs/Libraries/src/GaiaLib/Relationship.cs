// Stand-in for GaiaLib.Model (Relationship), the model of the family-tree project files the import reads; not
// served here. Plain serializable classes with only the members the import uses.
using System.Xml.Serialization;

namespace GaiaLib.Model {
	[XmlInclude(typeof(SpouseRelationship))]
	[XmlInclude(typeof(ParentRelationship))]
	[XmlInclude(typeof(SiblingRelationship))]
	public abstract class Relationship {
		// The id of the related person.
		public string PersonId { get; set; }
		public string RelationshipType { get; set; }
	}
}
