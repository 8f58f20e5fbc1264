using System;

namespace Telvozo.MyFamilyTree {
	/// <summary>
	/// Carries the repository being replaced and the repository that takes its place.
	/// </summary>
	class ReplaceRepositoryEventArgs : EventArgs {
		public Repository RepositoryToReplace { get; set; }

		public Repository Repository { get; set; }
	}
}
