using System;

namespace Telvozo.MyFamilyTree {
	/// <summary>
	/// Carries the citation whose page changed.
	/// </summary>
	class CitationPageChangedEventArgs : EventArgs {
		public Citation Citation { get; set; }
	}
}
