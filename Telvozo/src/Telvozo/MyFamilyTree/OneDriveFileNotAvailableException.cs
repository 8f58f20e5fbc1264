using System;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Raised when a file kept in OneDrive is online only and cannot be fetched. The import stores
	/// it as its last error, and the File workflow then shows no import error.
	/// </summary>
	public class OneDriveFileNotAvailableException : Exception
	{
	}
}
