namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Asks before a Family Tree Maker file is imported.
	/// </summary>
	internal class ImportFTWDialog : ImportFileDialog
	{
		public ImportFTWDialog(string fileName)
			: base(fileName, DatabaseFileType.FTW, null)
		{
		}
	}
}
