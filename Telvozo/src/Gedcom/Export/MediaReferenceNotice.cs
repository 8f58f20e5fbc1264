using System.Globalization;

using Genealogy3;

namespace Gedcom.Export
{
	/// <summary>
	/// Holds the translation of a file entry GedcomImporter is packaging, so the notice raised
	/// when the translation cannot be packaged can name its reference.
	/// </summary>
	internal sealed class MediaReferenceNotice
	{
		public GedcomFile.MediaReference MediaReference;

		/// <summary>Logs that the translation's file reference is not supported.</summary>
		internal void WriteNotice()
		{
			GedcomImporter.AddLogEntry(null, string.Format(CultureInfo.CurrentCulture, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Gedcom_FileReferenceNotSupported, MediaReference.LanguageRef));
		}
	}
}
