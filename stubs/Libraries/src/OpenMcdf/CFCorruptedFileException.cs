// Stand-in for OpenMcdf 2's CFCorruptedFileException: thrown when the compound file's structure
// is damaged (OpenMcdf 3 throws FileFormatException there).
using System;

namespace OpenMcdf {
	public class CFCorruptedFileException : Exception {
		public CFCorruptedFileException(string message, Exception innerException) : base(message, innerException) {
		}
	}
}
