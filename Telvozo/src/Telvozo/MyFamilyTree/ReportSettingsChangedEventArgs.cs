/*
 * Carries one settable Category string as event data.
 */
using System;

namespace Telvozo.MyFamilyTree
{
	class ReportSettingsChangedEventArgs : EventArgs
	{
		string category;
		public string Category
		{
			get
			{
				return category;
			}
			set
			{
				category = value;
			}
		}
	}
}
