/*
 * Event data naming the child, spouse and person a family event concerns.
 */
using System;

namespace Telvozo.MyFamilyTree {
	internal class FamilyEventArgs : EventArgs {
		public Person Child { get; set; }
		public Person Spouse { get; set; }
		public Person Person { get; set; }
	}
}
