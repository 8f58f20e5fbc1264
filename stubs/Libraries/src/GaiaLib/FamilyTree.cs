// Stand-in for GaiaLib.Model (FamilyTree), the model of the family-tree project files the import reads; not
// served here. Plain serializable classes with only the members the import uses.
using System.Collections.ObjectModel;

namespace GaiaLib.Model {
	public class FamilyTree {
		public Collection<Person> PeopleCollection { get; set; } = new Collection<Person>();
		public Collection<MediaContentItemBase> MediaContentCollection { get; set; } = new Collection<MediaContentItemBase>();
	}
}
