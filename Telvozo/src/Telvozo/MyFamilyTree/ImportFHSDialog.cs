using System.Text;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Asks before a Family History System file is imported, and with which encoding it is read.
	/// </summary>
	internal class ImportFHSDialog : ImportFileDialog
	{
		public ImportFHSDialog(string fileName)
			: base(fileName, DatabaseFileType.Fhs, Encoding.Default)
		{
		}
	}
}
