// Stand-in for GaiaLib.Model (SpouseRelationship), the model of the family-tree project files the import reads; not
// served here. Plain serializable classes with only the members the import uses.
namespace GaiaLib.Model {
	public class SpouseRelationship : Relationship {
		public string SpouseType { get; set; }
		public int? MarriageYear { get; set; }
		public int? MarriageMonth { get; set; }
		public int? MarriageDay { get; set; }
		public string MarriagePlace { get; set; }
		public int? DivorceYear { get; set; }
		public int? DivorceMonth { get; set; }
		public int? DivorceDay { get; set; }
		public string DivorcePlace { get; set; }
	}
}
