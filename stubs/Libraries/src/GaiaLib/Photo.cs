// Stand-in for GaiaLib.Model (Photo), the model of the family-tree project files the import reads; not
// served here. Plain serializable classes with only the members the import uses.
namespace GaiaLib.Model {
	public class Photo : MediaContentItemBase {
		public bool IsAvatar { get; set; }
	}
}
