namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Asks before a Zedcom file is imported, and with which encoding it is read, with a preview of
	/// the file in that encoding (<see cref="ImportZedViewModel"/>).
	/// </summary>
	internal class ImportZedDialog : ImportFileDialog
	{
		public ImportZedDialog(string fileName)
			: this(fileName, new ImportZedViewModel(fileName))
		{
		}

		private ImportZedDialog(string fileName, ImportZedViewModel viewModel)
			: base(fileName, viewModel, viewModel.Import, viewModel.Close)
		{
		}
	}
}
