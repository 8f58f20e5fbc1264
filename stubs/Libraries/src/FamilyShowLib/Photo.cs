// Stand-in for FamilyShowLib.Model (Photo), the model of the archive files the family-archive import
// reads; not served here. Plain serializable classes with only the members the import uses.
namespace FamilyShowLib.Model {
	public class Photo {
		public string FullyQualifiedPath { get; set; }
		public bool IsAvatar { get; set; }
	}
}
