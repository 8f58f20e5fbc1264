using LocalizedResources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Shows what the header of a GEDCOM file tells (its version and the encoding found, with a
	/// warning when the encoding had to be guessed) and asks with which encoding it is imported.
	/// </summary>
	internal class ImportGedcomDialog : ImportFileDialog
	{
		public ImportGedcomDialog(string fileName, DatabaseFileType fileType, GedcomFileInfo fileInfo)
			: base(fileName, fileType, fileInfo.Encoding)
		{
			Title = LocalizedResources.Gedcom_ImportGedcom;
			AddLine(LocalizedResources.Gedcom_Version);
			AddLine(fileInfo.Version);
			if (fileInfo.IsEncodingUncertain)
			{
				AddLine(LocalizedResources.Gedcom_UnableToDetectEncoding);
			}
		}
	}
}
