using System.Text;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The header of a GEDCOM text file written by Family Tree Maker, which the FTW text import
	/// reads in place of the GEDCOM import.
	/// </summary>
	public class FTWTextFileInfo : GedcomFileInfo
	{
		/// <summary>
		/// Reads the header of an FTW text file; any other file raises NotAFTWTextFileException.
		/// With no encoding given, the encoding is detected from the file.
		/// </summary>
		public static new FTWTextFileInfo Read(string path, Encoding encoding)
		{
			DatabaseFileType type = DetectType(path);
			if (type != DatabaseFileType.FTWText && type != DatabaseFileType.FTWTextIncomplete)
			{
				throw new NotAFTWTextFileException();
			}

			FTWTextFileInfo info = new FTWTextFileInfo();
			info.ReadHeader(path, type, encoding);
			return info;
		}
	}
}
