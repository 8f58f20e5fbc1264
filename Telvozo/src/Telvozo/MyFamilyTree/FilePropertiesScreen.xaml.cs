using System.Windows.Controls;
using FamilyTree.Persistence;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The open tree's properties: the family crest of the current person
	/// (<see cref="FamilyCrestViewModel"/>), the file's name and protection as the loader knows
	/// them, when the file was created and last saved (<see cref="FileProperties"/>), and its
	/// title, description, copyright, languages and place format (<see cref="FamilyProperties"/>).
	/// </summary>
	public partial class FilePropertiesScreen : UserControl
	{
		public FilePropertiesScreen()
		{
			InitializeComponent();
			DataContext = FamilyTreeContext.Instance.Family;
			FileFacts.DataContext = FamilyTreeContext.Instance.FileLoader;
			FamilyCrestViewModel crest = new FamilyCrestViewModel();
			CrestImage.DataContext = crest;
			Unloaded += (sender, e) => crest.Detach();
		}
	}
}
