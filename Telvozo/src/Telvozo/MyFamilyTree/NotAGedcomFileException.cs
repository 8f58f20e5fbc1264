using System;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Raised when a file given to the GEDCOM import is not a GEDCOM file. The import and the
	/// error report catch it apart from other errors, to show a plain import message.
	/// </summary>
	public class NotAGedcomFileException : Exception
	{
	}
}
