using System;

namespace Telvozo.MyFamilyTree {
	/// <summary>
	/// Carries the source a citation now points at.
	/// </summary>
	class CitationSourceChangedEventArgs : EventArgs {
		public Source Source { get; set; }
	}
}
