// Stand-in for OpenMcdf 2's CFItemNotFound: thrown when a storage or stream of a compound file
// does not exist (OpenMcdf 3 throws FileNotFoundException or DirectoryNotFoundException there).
using System;

namespace OpenMcdf {
	public class CFItemNotFound : Exception {
		public CFItemNotFound(string message) : base(message) {
		}
	}
}
