// Stand-in for GaiaLib.Model (MediaContentItemBase), the model of the family-tree project files the import reads; not
// served here. Plain serializable classes with only the members the import uses.
using System.Xml.Serialization;

namespace GaiaLib.Model {
	[XmlInclude(typeof(Photo))]
	public class MediaContentItemBase {
		public string FullyQualifiedPath { get; set; }
	}
}
