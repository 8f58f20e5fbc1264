using System;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Raised when a file given to the GEDCOM or FTW text import cannot be opened for reading. The
	/// File workflow shows the plain "cannot access" message for it.
	/// </summary>
	public class GedcomFileAccessException : Exception
	{
		public GedcomFileAccessException(string fileName)
			: base(fileName)
		{
		}
	}
}
