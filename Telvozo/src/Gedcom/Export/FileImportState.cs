using System.Globalization;

using Genealogy3;

namespace Gedcom.Export
{
	/// <summary>
	/// Holds the file entry GedcomImporter is packaging, so the warning raised when the file
	/// cannot be packaged can name its reference.
	/// </summary>
	internal sealed class FileImportState
	{
		public GedcomFile.MediaFile FileReference;

		/// <summary>Logs that the file reference is not supported.</summary>
		internal void WriteWarning()
		{
			GedcomImporter.AddLogEntry(null, string.Format(CultureInfo.CurrentCulture, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Gedcom_FileReferenceNotSupported, FileReference.Id));
		}
	}
}
