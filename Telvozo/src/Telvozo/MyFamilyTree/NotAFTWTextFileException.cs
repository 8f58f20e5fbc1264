using System;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Raised when a file given to the FTW text import is not a text file written by Family Tree
	/// Maker. The File workflow then tries the file as plain GEDCOM.
	/// </summary>
	public class NotAFTWTextFileException : Exception
	{
	}
}
