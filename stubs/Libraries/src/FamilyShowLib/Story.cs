// Stand-in for FamilyShowLib.Model (Story), the model of the archive files the family-archive import
// reads; not served here. Plain serializable classes with only the members the import uses.
namespace FamilyShowLib.Model {
	public class Story {
		public string AbsolutePath { get; set; }
	}
}
