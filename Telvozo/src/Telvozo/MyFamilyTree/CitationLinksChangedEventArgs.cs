using System;

namespace Telvozo.MyFamilyTree {
	/// <summary>
	/// Carries the citation whose links changed.
	/// </summary>
	class CitationLinksChangedEventArgs : EventArgs {
		public Citation Citation { get; set; }
	}
}
