// Stand-in for GaiaLib.Model (FamilyTreeProject), the model of the family-tree project files the import reads; not
// served here. Plain serializable classes with only the members the import uses.
using System.Collections.ObjectModel;

namespace GaiaLib.Model {
	public class FamilyTreeProject {
		public Collection<FamilyTree> FamilyTrees { get; set; } = new Collection<FamilyTree>();
	}
}
