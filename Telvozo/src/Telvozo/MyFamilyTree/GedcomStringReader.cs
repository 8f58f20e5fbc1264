using System.IO;
using System.Text;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Reads a GEDCOM file line by line as text in the file's encoding, keeping the byte
	/// position of the byte reader so each line's span in the file is known.
	/// </summary>
	public class GedcomStringReader : GedcomByteReader
	{
		public GedcomStringReader(Stream stream, Encoding encoding, bool detectEncodingFromByteOrderMarks)
			: base(stream, encoding, detectEncodingFromByteOrderMarks)
		{
		}

		/// <summary>
		/// The next line without its line end, or null at the end of the file.
		/// </summary>
		public string ReadLine()
		{
			byte[] line = ReadLineBytes();
			return line == null ? null : Encoding.GetString(line);
		}
	}
}
