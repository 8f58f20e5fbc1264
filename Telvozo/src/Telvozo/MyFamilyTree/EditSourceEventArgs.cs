using System;

namespace Telvozo.MyFamilyTree {
	/// <summary>
	/// Carries the source the user asked to edit.
	/// </summary>
	class EditSourceEventArgs : EventArgs {
		public Source Source { get; set; }
	}
}
