namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Asks before a Zedcom file is imported.
	/// </summary>
	internal class ImportZedDialog : ImportFileDialog
	{
		public ImportZedDialog(string fileName)
			: base(fileName, DatabaseFileType.Zedcom, null)
		{
		}
	}
}
