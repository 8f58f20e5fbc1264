using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Windows;
using System.Windows.Documents;

namespace Telvozo.MyFamilyTree;

partial class GedcomExport : IDisposable
{
	private void _WritePeople()
	{
		foreach (Person person in aeew.PeopleCollection)
		{
			string story;

			_WriteLine(0, aeel.Map(person.Id), "INDI");
			_WriteRecordIds(person);

			_WritePrivacy(person.Privacy, 1);
			_WriteName(person.PrimaryName, 1);

			foreach (Name name in person.Names.Names)
			{
				// The primary name was already written first. It is skipped here by reference
				// equality, so an equal but separate Name object would be written a second time.
				if (name == person.PrimaryName) continue;

				_WriteName(name, 1);
			}

			_WriteXrefs(person);
			_WriteMemberOfHome(person);
			_WriteEventAttribute(person);
			_WriteParents(person);
			_WriteOtherWebPages(person);
			_WriteFacts(person);
			_WriteAssociations(person);

			if (person.IsEndOfTree)
			{
				_WriteString(1, "_LIVING", "1", 255);
			}

			_WriteContactAddress(person.ContactAddress, 1, true);
			foreach (Association a in person.Associations)
			{
				_WriteXref(1, "_ASSO", aeel.Map(a.PersonId));
				_WriteString(2, "TYPE", a.Type, 25);
				_WriteNote(a.Notes, 2);
				_WriteCitation(a.Citations, 2);
			}

			if (aefd)
			{
				foreach (string id in person.Authors)
				{
					_WriteXref(1, "SUBM", aeeq.Map(id));
				}

				foreach (string id in person.AncestralInterests)
				{
					_WriteXref(1, "_AINT", aeeq.Map(id));
				}

				foreach (string id in person.DescendantInterests)
				{
					_WriteXref(1, "_DINT", aeeq.Map(id));
				}
			}

			if (aefe)
			{
				_WriteString(1, "AFN", person.AncestralFileNumber, 12);
				_WriteString(1, "RFN", person.RecordFileNumber, 90);
			}

			story = RichTextHelper.ExportXHTMLGedcom(person.Story);
			// Person.Story is written as a note only when no existing note has exactly the same
			// text. This keeps an import and re-export round trip from duplicating the story on
			// every pass.
			if (Enumerable.All(person.Notes.Notes, delegate (Note item)
			{
				return item.Text != story;
			}))
			{
				_WriteNote(story, 1);
			}

			_WriteNote(person.Notes, 1);

			// Besides the XHTML form written above, each line returned for the story is emitted as
			// its own level 1 NOTE, after the person's ordinary notes.
			foreach (string line in RichTextHelper.ExportGedcomNotes(person.Story))
			{
				_WriteNote(line, 1);
			}

			_WriteCitation(person.Citations, 1);
			_WriteObject(person, 1);
			_WriteLastSaved(person.LastSaved, 1);
		}
	}

	private void _WriteFamilies()
	{
		foreach (Fam f in aees.Values)
		{
			_WriteFamily(f);
		}
	}

	private void _WriteMultimediaRecords()
	{
		foreach (KeyValuePair<string, GedcomObje> pair in aeeu)
		{
			_WriteMultimediaRecord(pair.Value);
		}
	}

	private void _WriteNoteRecords()
	{
		foreach (KeyValuePair<string, string> pair in aeet)
		{
			_WriteObRef(0, pair.Key, "NOTE", pair.Value);
		}
	}

	private void _WriteSources()
	{
		foreach (Source source in aeew.SourceCollection)
		{
			_WriteLine(0, aeem.Map(source.Id), "SOUR");
			_WriteRecordIds(source);
			// DATA is always written, even when the source has no data events, agency or data
			// notes.
			_WriteLine(1, "DATA");

			foreach (SourceDataEvent dataEvent in source.DataEvents)
			{
				_WriteString(2, "EVEN", dataEvent.Descriptor.ToString(), 90, true);
				_WriteDatePeriod(dataEvent.DatePeriod, 3, false);
				_WriteString(3, "PLAC", dataEvent.Place, 120);
			}

			_WriteString(2, "AGNC", source.ResponsibleAgency, 120);
			_WriteNote(source.DataNotes, 2);
			_WriteString(1, "AUTH", source.Author, 255);
			_WriteString(1, "TITL", source.Title, 255);
			_WriteString(1, "ABBR", source.Abbreviation, 60);
			_WriteString(1, "PUBL", source.Publisher, 255);
			_WriteString(1, "TEXT", source.Text, 255);

			foreach (SourceRepositoryCitation citation in source.Repositories)
			{
				// Citations that point at a repository not in RepositoryCollection are dropped, so
				// no REPO pointer refers to a record this file never defines.
				if (aeew.RepositoryCollection.Find(citation.Repository, null) is null) continue;

				_WriteXref(1, "REPO", aeen.Map(citation.Repository));
				_WriteNote(citation.Notes, 2);

				foreach (CallNumber call in citation.CallNumbers)
				{
					// Blank call numbers are skipped together with their media type, because MEDI
					// sits under CALN and has no parent without it.
					if (string.IsNullOrWhiteSpace(call.Number)) continue;

					_WriteString(2, "CALN", call.Number, 120);

					if (call.MediaType != SourceMediaType.Blank)
					{
						_WriteString(3, "MEDI", call.MediaType.LocalizedValue(), 255);
					}
				}
			}

			foreach (CustomTag tag in source.CustomTags)
			{
				// Only custom tags named "_TAG" are carried over to a source. All other custom
				// tags are dropped.
				if (tag.Tag == "_TAG")
				{
					_WriteString(1, "_TAG", tag.Data, 255);
				}
			}

			_WriteObject(source, 1);
			_WriteNote(source.Notes, 1);
			_WriteLastSaved(source.LastSaved, 1);
		}
	}

	private void _WriteRepositories()
	{
		foreach (Repository repo in aeew.RepositoryCollection)
		{
			_WriteLine(0, aeen.Map(repo.Id), "REPO");
			_WriteRecordIds(repo);
			_WriteString(1, "NAME", string.IsNullOrWhiteSpace(repo.Title) ? Telvozo.MyFamilyTreeLocalization.Properties.Resources.Repositories_NoTitle : repo.Title, 90);

			_WriteContactAddress(repo.FullAddress, 1, false);

			_WriteNote(repo.Notes, 1);
			_WriteLastSaved(repo.LastSaved, 1);
		}
	}

	private void _WriteSubmission()
	{
		if (!aefd)
		{
			return;
		}

		// The submission record is written only when aefd is set. With no primary author, it
		// points at the placeholder "@SUBMITTER@" that _WriteAuthors defines when AuthorCollection
		// is empty.
		_WriteLine(0, "@TL1@", "SUBN");

		if (aeew.AuthorCollection.PrimaryAuthor is null)
		{
			_WriteXref(1, "SUBM", "@SUBMITTER@");
		}
		else
		{
			_WriteXref(1, "SUBM", aeeq.Map(aeew.AuthorCollection.PrimaryAuthor.Id));
		}

		_WriteString(1, "FAMF", Convert.ToString(aeex), 120, true);

		if (aefo && aeew.FamilyProperties.TempleCode != default)
		{
			_WriteString(1, "TEMP", aeew.FamilyProperties.TempleCode.ToString(), 255);
		}

		string homePid;

		// The home person falls back to the current person when no home person id is set. If
		// neither exists, homePid is null and Find gets a null id.
		if (!string.IsNullOrWhiteSpace(aeew.FamilyProperties.HomePersonId))
		{
			homePid = aeew.FamilyProperties.HomePersonId;
		}
		else
		{
			homePid = aeew.PeopleCollection.Current?.Id;
		}

		// int.MaxValue is passed as the limit, so the generation counts are not capped here.
		int generations = RelationshipCalculator.GetMaxAncestorGenerations(aeew.PeopleCollection.Find(homePid, null), int.MaxValue);
		int children = RelationshipCalculator.GetMaxGenerations(aeew.PeopleCollection.Find(homePid, null), int.MaxValue);

		// Counts are formatted with the invariant culture so the digits stay plain ASCII whatever
		// the user's locale is.
		_WriteString(1, "ANCE", generations.ToString(CultureInfo.InvariantCulture), 255);
		_WriteString(1, "DESC", children.ToString(CultureInfo.InvariantCulture), 255);

		if (aefo)
		{
			_WriteString(1, "ORDI", aeew.FamilyProperties.IsTempleReady ? "Y" : "N", 255);
		}

		_WriteString(1, "RIN", aeew.FamilyProperties.RecordIdentifier, 12);
		_WriteNote(aeew.FamilyProperties.Notes, 1);
		_WriteLastSaved(aeew.FamilyProperties.LastSaved, 1);
	}

	private void _WriteAuthors()
	{
		if (Enumerable.Any(aeew.AuthorCollection))
		{
			foreach (Author author in aeew.AuthorCollection)
			{
				string name = string.IsNullOrWhiteSpace(author.Name) ? Telvozo.MyFamilyTreeLocalization.Properties.Resources.Unknown : author.Name;
				_WriteLine(0, aeeq.Map(author.Id), "SUBM");
				_WriteString(1, "NAME", name, 60);

				_WriteContactAddress(author.FullAddress, 1, false);

				_WriteObject(author, 1);

				if (!string.IsNullOrWhiteSpace(author.LanguagePreference))
				{
					// Empty entries are removed before counting, so "en,,fr" yields two languages.
					// At most the first three are written.
					List<string> languages = author.LanguagePreference.Split(',').Where(delegate (string language)
					{
						return !string.IsNullOrWhiteSpace(language);
					}).ToList();

					// This is the number of languages to write, capped at three. For example, five
					// entries give 3 and two entries give 2.
					int remainder = languages.Count > 3 ? 3 : languages.Count;

					foreach (string language in languages.Take(remainder))
					{
						_WriteString(1, "LANG", _ConvertFromMyFamilyTreeLanguage(language), 90);
					}
				}

				if (aefe)
				{
					_WriteString(1, "RFN", author.RecordFileNumber, 30);
				}

				_WriteString(1, "RIN", author.RecordIdentifier, 12);
				_WriteNote(author.Notes, 1);
				_WriteLastSaved(author.LastSaved, 1);
			}
		}
		else
		{
			// This fallback submitter has the same id as the submission's fallback SUBM pointer,
			// so that reference always resolves.
			_WriteLine(0, "@SUBMITTER@", "SUBM");

			string name = Telvozo.MyFamilyTreeLocalization.Properties.Resources.Unknown;
			_WriteString(1, "NAME", name, 255);
		}
	}

	private void _WriteTasks()
	{
		if (Enumerable.Any(aeew.TaskCollection))
		{
			foreach (Task task in aeew.TaskCollection)
			{
				_WriteLine(0, aeer.Map(task.Id), "_TODO");
				_WriteRecordIds(task);
				_WriteString(1, "_DESCRIPTION", task.TaskDescription, 255);
				_WriteString(1, "_SUMMARY", task.TaskSummary, 255);
				// Dates use a fixed yyyy-MM-dd pattern. A null date gives a null string.
				_WriteString(1, "_STARTDATE", task.StartDate?.ToString("yyyy-MM-dd"), 255);
				_WriteString(1, "_COMPLETEDDATE", task.CompletedDate?.ToString("yyyy-MM-dd"), 255);
				_WriteString(1, "_STATUS", task.TaskStatus.ToString(), 255);
				_WriteString(1, "_PRIORITY", task.TaskPriority.ToString(), 255);
				_WriteLastSaved(task.LastSaved, 1);
			}
		}
	}

	private void _WriteTrailer() => _WriteLine(0, "TRLR");

	private void _WriteRecordIds(ObjectBase record)
	{
		// Every record carries RIN and _UID. The _UID is derived from record.Id, so it stays the
		// same across exports.
		_WriteString(1, "RIN", record.RecordIdentifier, 18);
		_WriteString(1, "_UID", GuidEncoder.Encode(record.Id, true), 255);

		foreach (CustomUniqueId customId in record.CustomIds)
		{
			// Custom ids with blank values are skipped along with their TYPE line.
			if (string.IsNullOrWhiteSpace(customId.Id)) continue;

			_WriteString(1, "REFN", customId.Id, 20);
			_WriteString(2, "TYPE", customId.Type, 40);
		}
	}

	// Hidden-string lookup: gives the placeholder "s" + id (no texts are decoded).
	internal static string aeii(int id)
	{
		return (string)btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(id);
	}
}
