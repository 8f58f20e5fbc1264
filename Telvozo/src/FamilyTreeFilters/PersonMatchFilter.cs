/*
 * Decides whether a match item stays visible under the current filter, as the FilterCallback
 * override of FlagFilter. Non-match items are dropped, an empty filter keeps everything, and a hit
 * on the key's id keeps the item. Otherwise the key's runtime type picks which fields are tested.
 * Persons go through structured queries first, then free-text checks across ids, names, places,
 * dates, age and sex. Repositories, files, authors, sources and tasks each test a few fields, and
 * any other key type is rejected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telvozo.MyFamilyTree;
using SourceTitles;
using WPFMessageBoxOld = System.Windows.MessageBox;
namespace FamilyTreeFilters
{
	internal sealed class PersonMatchFilter : FlagFilter
	{
		public override bool FilterCallback(object item)
		{
			MatchViewModel match = item as MatchViewModel;
			if (match == null) { return false; }
			// Checked before the key is read, so an empty filter keeps an item even when its key
			// is null.
			if (IsEmpty) { return true; }
			if (match.Match.Key != null && MatchesGuid(match.Match.Key.Id)) { return true; }
			ObjectBase key = match.Match.Key;

			Person person = key as Person;
			if (person != null)
			{
				// Structured queries are tried in this order, and the first that holds decides the
				// result alone, so a gender query never falls through to the free-text checks.
				if (IsGenderQuery()) { return MatchesSex(person.Biology.Sex); }
				if (IsAgeQuery()) { return MatchesAge(person.Age); }
				if (IsBirthdayQuery()) { return MatchesBirthday(person.BirthDate != null ? person.BirthDate.DisplayDate : null); }
				if (IsSurnameQuery()) { return MatchesSurname(person.PrimaryName != null ? person.PrimaryName.Surname : null); }
				if (IsStatusQuery()) { return MatchesStatus(person.IsLiving); }
				// With no structured query and blank text, the person is kept rather than tested
				// field by field.
				if (string.IsNullOrWhiteSpace(FilterText)) { return true; }

				// Free-text checks follow, and any single hit keeps the person, so their order
				// only affects how early the method returns.
				using (IEnumerator<CustomUniqueId> ids = person.CustomIds.GetEnumerator())
				{
					while (ids.MoveNext())
					{
						CustomUniqueId customId = ids.Current;
						if (MatchesId(customId.Id)) { return true; }
					}
				}

				using (IEnumerator<Name> names = person.Names.Names.GetEnumerator())
				{
					while (names.MoveNext())
					{
						if (MatchesName(names.Current)) { return true; }
					}
				}

				if (MatchesPhonetic(person.Birth.PlaceDetails.Description)) { return true; }
				// The death place, and below it the death date, are only tried for persons not
				// marked living.
				if (!person.IsLiving && MatchesPhonetic(person.Death.PlaceDetails.Description)) { return true; }
				// The parsed first date is only compared when IsDateQuery() holds; the date's text
				// summary is tried regardless.
				if (IsDateQuery() && MatchesDate(person.BirthDate != null ? person.BirthDate.DisplayDate.FirstDate : null)) { return true; }
				if (MatchesSimple(person.BirthDate != null ? person.BirthDate.DisplayDate.TextSummary : null)) { return true; }
				if (IsDateQuery() && !person.IsLiving && MatchesDate(person.DeathDate != null ? person.DeathDate.DisplayDate.FirstDate : null)) { return true; }
				if (!person.IsLiving && MatchesSimple(person.DeathDate != null ? person.DeathDate.DisplayDate.TextSummary : null)) { return true; }
				// Age is matched as text only when it is known.
				if (person.Age.HasValue && MatchesInt(person.Age, StringComparison.CurrentCultureIgnoreCase)) { return true; }
				return MatchesEnum(person.Biology.Sex, StringComparison.CurrentCultureIgnoreCase);
			}

			Repository repository = key as Repository;
			if (repository != null)
			{
				return MatchesSpelling(repository.Title);
			}

			PackagedFile file = key as PackagedFile;
			if (file != null)
			{
				return MatchesSimple(file.FileName);
			}

			Author author = key as Author;
			if (author != null)
			{
				return MatchesPhonetic(author.Name);
			}

			Source source = key as Source;
			if (source != null)
			{
				if (MatchesSpelling(source.Title)) { return true; }
				// The resolved display title is a second chance when the stored title does not
				// match.
				return MatchesSpelling(SourceTitleResolver.DisplayTitle(source));
			}

			Task task = key as Task;
			if (task != null)
			{
				if (MatchesSpelling(task.Title)) { return true; }
				if (MatchesSimple(task.Description)) { return true; }
				if (MatchesSimple(task.Category)) { return true; }
				if (MatchesEnum(task.Status, StringComparison.CurrentCultureIgnoreCase)) { return true; }
				return MatchesEnum(task.Priority, StringComparison.CurrentCultureIgnoreCase);
			}

			// Reached by keys of any other type, and by a null key once the filter is non-empty,
			// since every cast above then yields null.
			return false;
		}

		/// <summary>
		/// Composed name forms, suffix and prefix use simple matching, while the first name,
		/// surname and nickname use phonetic matching, and the first hit wins.
		/// </summary>
		private bool MatchesName(Name name)
		{
			if (MatchesSimple(name.FullNamesFullSurname)) { return true; }
			if (MatchesSimple(name.FirstNameSurname)) { return true; }
			if (MatchesSimple(name.NamesSurname)) { return true; }
			if (MatchesSimple(name.Names)) { return true; }
			if (MatchesPhonetic(name.FirstName)) { return true; }
			if (MatchesPhonetic(name.Surname)) { return true; }
			if (MatchesSimple(name.Suffix)) { return true; }
			if (MatchesSimple(name.Prefix)) { return true; }
			return MatchesPhonetic(name.Nickname);
		}
	}
}
