using System;
using Telvozo.MyFamilyTree;

namespace App.Filters
{
	/// <summary>
	/// File filter
	/// </summary>
	internal sealed class MultimediaFilter : Filter
	{
		/// <summary>
		/// IMultimedia to check for if the filter is Multimedia-style.
		/// </summary>
		internal IMultimedia Item
		{
			get; set;
		}

		/// <summary>
		/// Filter function
		/// </summary>
		/// <param name="item">The object to check</param>
		/// <returns>True if the file shall be included.</returns>
		public override bool FilterCallback(object item)
		{
			// An empty filter lets every item through, including ones that are not packaged files.
			if (IsEmpty)
			{
				return true;
			}

			var pf = item as PackagedFile;

			if (pf == null)
			{
				return false;
			}

			// With no selected item, nothing can be checked against its links, so every file is
			// excluded.
			if (Item is null)
			{
				return false;
			}

			// Files already linked to the selected item are left out, so each file is offered
			// once.
			if (Item.Multimedia.Contains(pf.Id))
			{
				return false;
			}

			if (!MatchesSimple(pf.FileName))
			{
				return false;
			}

			return true;
		}
	}
}
