namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Asks before a Family Tree Maker file is imported, and with which encoding it is read, with
	/// a preview of the file in that encoding (<see cref="ImportFTWViewModel"/>).
	/// </summary>
	internal class ImportFTWDialog : ImportFileDialog
	{
		public ImportFTWDialog(string fileName)
			: this(fileName, new ImportFTWViewModel(fileName))
		{
		}

		private ImportFTWDialog(string fileName, ImportFTWViewModel viewModel)
			: base(fileName, viewModel, viewModel.Import, viewModel.Close)
		{
		}
	}
}
