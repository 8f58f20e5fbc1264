using System.Collections.ObjectModel;

namespace Telvozo.MyFamilyTree
{
	public class ParentSetCollection : ObservableCollection<ParentSet>
	{
	}
}
