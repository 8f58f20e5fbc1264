/*
 * Decides whether a tag shows in a filtered list. Ids in the exclusion list are always hidden, and
 * an empty filter shows the rest. Otherwise the search text is tried in turn against the tagged
 * person's names, the tag name, the related person's names, the display text and the localized tag
 * type.
 */
using System.Collections.Generic;
using System.Linq;

namespace Telvozo.MyFamilyTree
{
	public class TagFilter : Filter
	{
		/// <summary>
		/// Ids listed here are hidden even when the filter is empty, because they are checked
		/// before the empty test.
		/// </summary>
		private readonly List<string> excludedIds = new List<string>();

		internal List<string> ExcludedIds => this.excludedIds;

		public override bool FilterCallback(object item)
		{
			// A direct cast is used, so only null or a tag view model may be passed; null is
			// rejected.
			var myItem = (TagViewModel) item;

			if (myItem == null)
			{
				return false;
			}

			if (this.ExcludedIds.Contains(myItem.Id))
			{
				return false;
			}

			if (this.IsEmpty)
			{
				return true;
			}

			if (myItem.Person != null)
			{
				foreach (var name in myItem.Person.Names.Names)
				{
					if (this.Matches(name))
					{
						return true;
					}
				}
			}

			if (myItem.Name != null && this.Matches(myItem.Name))
			{
				return true;
			}

			if (myItem.Relationship != null)
			{
				foreach (var name in myItem.Relationship.RelationTo.Names.Names)
				{
					if (this.Matches(name))
					{
						return true;
					}
				}
			}

			if (this.Matches(myItem.DisplayText))
			{
				return true;
			}

			if (this.Matches(myItem.TagType.LocalizedValue()))
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Several name forms are tried in turn, and the first one that matches ends the check.
		/// </summary>
		private bool Matches(Name name)
		{
			if (
				this.Matches(name.FullNamesFullSurname)
				|| this.Matches(name.FirstNameSurname)
				|| this.Matches(name.NamesSurname)
				|| this.Matches(name.Surname)
				|| this.Matches(name.Names)
				)
			{
				return true;
			}

			if (!string.IsNullOrWhiteSpace(name.Nickname))
			{
				// The copy puts the nickname in place of the given names, so the name forms are
				// checked again with the nickname.
				Name nameWithNicknameAsNames = new Name
				{
					Prefix = name.Prefix,
					Names = name.Nickname,
					Surname = name.Surname,
					SurnamePrefix = name.SurnamePrefix,
					Suffix = name.Suffix
				};
				if (this.Matches(nameWithNicknameAsNames))
				{
					return true;
				}
			}

			return false;
		}
	}
}
