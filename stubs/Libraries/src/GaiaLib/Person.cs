// Stand-in for GaiaLib.Model (Person), the model of the family-tree project files the import reads; not
// served here. Plain serializable classes with only the members the import uses.
using System.Collections.ObjectModel;

namespace GaiaLib.Model {
	public class Person {
		public string Id { get; set; }
		public string FirstName { get; set; }
		public string MiddleName { get; set; }
		public string LastName { get; set; }
		public string Suffix { get; set; }
		public string Gender { get; set; }
		public bool? IsLiving { get; set; }
		public int? BirthYear { get; set; }
		public int? BirthMonth { get; set; }
		public int? BirthDay { get; set; }
		public string BirthPlace { get; set; }
		public int? DeathYear { get; set; }
		public int? DeathMonth { get; set; }
		public int? DeathDay { get; set; }
		public string DeathPlace { get; set; }
		public Collection<Relationship> Relationships { get; set; } = new Collection<Relationship>();
		public Collection<Photo> Photos { get; set; } = new Collection<Photo>();
		public Collection<MediaContentItemBase> MediaContentCollection { get; set; } = new Collection<MediaContentItemBase>();
	}
}
