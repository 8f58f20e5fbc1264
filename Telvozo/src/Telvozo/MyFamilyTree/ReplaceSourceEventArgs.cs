/*
 * Event data pairing the source to be replaced with its replacement.
 */
using System;

namespace Telvozo.MyFamilyTree {
	class ReplaceSourceEventArgs : EventArgs {
		public Source SourceToReplace { get; set; }

		public Source Source { get; set; }
	}
}
