/*
 * Decides whether a multimedia list entry passes a text search. An empty filter accepts
 * everything. Otherwise the entry is accepted when the search matches its file name, its date
 * taken, or text from the record it is linked to.
 */
namespace Telvozo.MyFamilyTree
{
	using System;

	public sealed class MultimediaFilter : Filter
	{
		public override bool FilterCallback(object item)
		{
			var myItem = item as MultimediaItemViewModel;
			// The empty check comes before any type test, so with no search text even a null or
			// non-multimedia item is accepted.
			if (this.IsEmpty)
			{
				return true;
			}

			if (myItem != null && myItem.PackagedFile != null)
			{
				if (this.Matches(myItem.PackagedFile.FileName))
				{
					return true;
				}

				DateTime? dateTaken = myItem.PackagedFile.Properties.DateTaken;
				// The date is turned into the current culture's short date form, so the matched
				// text follows that culture's format.
				string dateTakenText = dateTaken.HasValue ? dateTaken.Value.ToShortDateString() : null;
				if (this.Matches(dateTakenText))
				{
					return true;
				}
			}

			ObjectBase multimediaItem;
			if (myItem == null)
			{
				multimediaItem = null;
			}
			else
			{
				multimediaItem = myItem.Item;
			}

			// A linked person passes if the full name of any of their names matches; the loop
			// stops at the first hit.
			if (multimediaItem is Person)
			{
				Person person = (Person) multimediaItem;
				foreach (var name in person.Names.Names)
				{
					if (this.Matches(name.FullNamesFullSurname))
					{
						return true;
					}
				}
			}

			if (multimediaItem is Citation)
			{
				var citation = (Citation)multimediaItem;
				if (this.Matches(citation.DisplayTitle))
				{
					return true;
				}
			}

			if (multimediaItem is Source)
			{
				var source = (Source) multimediaItem;
				if (this.Matches(SourceHelper.DisplayTitle(source)))
				{
					return true;
				}
			}

			if (multimediaItem is Fact)
			{
				var fact = (Fact) multimediaItem;
				// Fact is the last linked type checked, so its match result is returned directly.
				return this.Matches(fact.FactDateAndPlace);
			}

			return false;
		}

		public MultimediaFilter()
		{
			this.FilterProperties = new[]
			{
				Property<MultimediaItemViewModel>(m => m.ObjectReference),
				Property<MultimediaItemViewModel>(m => m.OwnerName),
				Property<MultimediaItemViewModel>(m => m.PackagedFile.FileName),
				Property<MultimediaItemViewModel>(m => m.PackagedFile.Properties.Title),
				Property<MultimediaItemViewModel>(m => m.PackagedFile.Properties.DateTaken)
			};
		}
	}
}
