// Stand-in for FamilyShowLib.Model (Family), the model of the archive files the family-archive import
// reads; not served here. Plain serializable classes with only the members the import uses.
using System.Collections.ObjectModel;

namespace FamilyShowLib.Model {
	public class Family {
		public Collection<Person> PeopleCollection { get; set; } = new Collection<Person>();
	}
}
