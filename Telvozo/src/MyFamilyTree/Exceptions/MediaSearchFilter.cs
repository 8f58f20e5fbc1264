/*
 * Decides whether a multimedia item stays in a filtered list. An empty filter keeps every item.
 * Otherwise the item matches on its file name, its date taken, or the text of the person,
 * citation, source or fact it is linked to, and the first match wins. Objects of any other type
 * are dropped once the filter has text.
 */
using Telvozo.MyFamilyTree;
using Telvozo.Shared;
using System;
using System.Collections.Generic;

namespace MyFamilyTree.Exceptions
{
	internal sealed class MediaSearchFilter : Telvozo.MyFamilyTree.Filter
	{
		public override bool FilterCallback(object setup)
		{
			if (IsEmpty) {
				return true;
			}
			MultimediaItemViewModel item = setup as MultimediaItemViewModel;
			PackagedFile pFile = null;
			if (item != null) {
				pFile = item.PackagedFile;
			}
			if (pFile != null) {
				if (Matches(item.PackagedFile.FileName)) {
					return true;
				}
				//Date Taken
				DateTime? dt = item.PackagedFile.Properties.DateTaken;
				// The date is compared in the current culture's short date format, and a missing
				// date is passed to Matches as null.
				if (Matches(dt == null ? null : dt.GetValueOrDefault().ToShortDateString())) {
					return true;
				}
			}
			ObjectBase itsItem = null;
			if (item != null) {
				itsItem = item.Item;
			}
			Person person = itsItem as Person;
			if (person != null) {
				// Each of the person's names is tried only in its full-names-and-full-surname
				// form.
				foreach (Name name in person.Names.Names) {
					if (Matches(name.FullNamesFullSurname)) {
						return true;
					}
				}
			}
			itsItem = null;
			if (item != null) {
				itsItem = item.Item;
			}
			Citation citation = itsItem as Citation;
			if (citation != null) {
				if (Matches(citation.DisplayTitle)) {
					return true;
				}
			}
			itsItem = null;
			if (item != null) {
				itsItem = item.Item;
			}
			Source source = itsItem as Source;
			if (source != null) {
				if (Matches((string)SourceTitleFormatter.DisplayTitle(source))) {
					return true;
				}
			}
			itsItem = null;
			if (item != null) {
				itsItem = item.Item;
			}
			Fact fact = itsItem as Fact;
			if (fact != null) {
				if (Matches(fact.FactDateAndPlace)) {
					return true;
				}
			}

			return false;
		}
	}
}
