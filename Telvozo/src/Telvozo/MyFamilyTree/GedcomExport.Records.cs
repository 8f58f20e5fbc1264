/*
 * Writes the level-0 GEDCOM records of the export: individuals, families, multimedia objects,
 * notes, sources, repositories, the submission, submitters, to-do tasks and the trailer. Each
 * writer walks one collection and emits lines through shared Write helpers whose first argument is
 * the GEDCOM level, so the nesting follows from those numbers. Pointers come from id maps
 * (IndividualMap, FamilyMap, SourceMap, RepositoryMap, AuthorMap, TaskMap) that turn internal ids
 * into record ids, so a pointer matches the id its target record is written under. Family,
 * multimedia and note records are read from FamilyMap, UniqueObjeBuffer and UniqueNoteBuffer,
 * which must already be filled when those writers run.
 */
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
	/// <summary>
	/// Writes one INDI record per person in collection order; the order of the calls below is the
	/// order of the record's lines, with the primary name ahead of the other names.
	/// </summary>
	private void _WritePeople()
	{
		foreach (Person person in _Data.PeopleCollection)
		{
			string story;

			WriteRecord(0, IndividualMap.GetId(person.Id), "INDI");
			_WriteRecordIds(person);

			WritePrivacy(person.Privacy, 1);
			WriteName(person.PrimaryName, 1);

			foreach (Name name in person.Names.Names)
			{
				// The primary name was written just above, so it is skipped here and appears once.
				if (name == person.PrimaryName) continue;

				WriteName(name, 1);
			}

			WriteSpouseToFamilyLinks(person);
			ExportPerson(person);
			WriteBiology(person);
			WriteChildToFamilyLinks(person);
			WriteGender(person);
			WriteFacts(person);
			WriteLdsFacts(person);

			if (person.IsLiving)
			{
				WriteText(1, "_LIVING", "1", 255);
			}

			WriteAddress(person.ContactAddress, 1, true);
			foreach (Association a in person.Associations)
			{
				WriteReference(1, "_ASSO", IndividualMap.GetId(a.PersonId));
				WriteText(2, "TYPE", a.Type, 25);
				WriteNotes(a.Notes, 2);
				WriteCitations(a.Citations, 2);
			}

			// Submitter and interest pointers are written only with
			// GedcomExport_UseDepreciatedFeatures set; they take ids from AuthorMap, the same map
			// _WriteAuthors uses for SUBM records.
			if (GedcomExport_UseDepreciatedFeatures)
			{
				foreach (string id in person.Authors)
				{
					WriteReference(1, "SUBM", AuthorMap.GetId(id));
				}

				foreach (string id in person.AncestralInterests)
				{
					WriteReference(1, "_AINT", AuthorMap.GetId(id));
				}

				foreach (string id in person.DescendantInterests)
				{
					WriteReference(1, "_DINT", AuthorMap.GetId(id));
				}
			}

			if (GedcomExport_UseAncestralFileFeatures)
			{
				WriteText(1, "AFN", person.AncestralFileNumber, 12);
				WriteText(1, "RFN", person.RecordFileNumber, 90);
			}

			story = RichTextHelper.GetAllText(person.Story);
			// The story's plain text is written only when no note already has exactly that text,
			// so a story copied into a note isn't exported twice; with no notes, All returns true
			// and the story is written.
			if (Enumerable.All(person.Notes.Notes, delegate (Note item)
			{
				return item.Text != story;
			}))
			{
				WriteLongText(story, 1);
			}

			WriteNotes(person.Notes, 1);

			// Each annotation of the story becomes its own long text, after the notes.
			foreach (string line in RichTextHelper.GetAllAnnotations(person.Story))
			{
				WriteLongText(line, 1);
			}

			WriteCitations(person.Citations, 1);
			WriteMultimediaLinks(person, 1);
			WriteChangeDate(person.LastSaved, 1);
		}
	}

	private void _WriteFamilies()
	{
		foreach (Fam f in FamilyMap.Values)
		{
			ExportFam(f);
		}
	}

	private void _WriteMultimediaRecords()
	{
		foreach (KeyValuePair<string, GedcomObje> pair in UniqueObjeBuffer)
		{
			ExportMultimedia(pair.Value);
		}
	}

	private void _WriteNoteRecords()
	{
		foreach (KeyValuePair<string, string> pair in UniqueNoteBuffer)
		{
			// Each buffered note becomes a level-0 NOTE record, with the dictionary key as its
			// record id and the value as its text.
			WriteCompositeLine(0, pair.Key, "NOTE", pair.Value);
		}
	}

	private void _WriteSources()
	{
		foreach (Source source in _Data.SourceCollection)
		{
			WriteRecord(0, SourceMap.GetId(source.Id), "SOUR");
			_WriteRecordIds(source);
			// The level-2 EVEN, AGNC and data-note lines belong under this DATA tag, so they must
			// come before the level-1 AUTH line.
			WriteTag(1, "DATA");

			foreach (SourceDataEvent dataEvent in source.DataEvents)
			{
				WriteText(2, "EVEN", dataEvent.Descriptor.ToString(), 90, true);
				// Date and place are written at level 3 so they attach to the EVEN line just
				// written.
				WriteDate(dataEvent.DatePeriod, 3, false);
				WriteText(3, "PLAC", dataEvent.Place, 120);
			}

			WriteText(2, "AGNC", source.ResponsibleAgency, 120);
			WriteNotes(source.DataNotes, 2);
			WriteText(1, "AUTH", source.Author, 255);
			WriteText(1, "TITL", source.Title, 255);
			WriteText(1, "ABBR", source.Abbreviation, 60);
			WriteText(1, "PUBL", source.Publisher, 255);
			WriteText(1, "TEXT", source.Text, 255);

			foreach (SourceRepositoryCitation citation in source.Repositories)
			{
				// Citations of a repository missing from RepositoryCollection are skipped, so no
				// REPO pointer names a record _WriteRepositories never writes.
				if (_Data.RepositoryCollection.Find(citation.Repository, null) is null) continue;

				WriteReference(1, "REPO", RepositoryMap.GetId(citation.Repository));
				WriteNotes(citation.Notes, 2);

				foreach (CallNumber call in citation.CallNumbers)
				{
					// A blank call number is dropped along with its media type, since MEDI sits at
					// level 3 beneath its CALN line.
					if (string.IsNullOrWhiteSpace(call.Number)) continue;

					WriteText(2, "CALN", call.Number, 120);

					if (call.MediaType != SourceMediaType.Blank)
					{
						WriteText(3, "MEDI", call.MediaType.LocalizedValue(), 255);
					}
				}
			}

			foreach (CustomTag tag in source.CustomTags)
			{
				// Only custom tags named "_TAG" are exported; all others are left out.
				if (tag.Tag == "_TAG")
				{
					WriteText(1, "_TAG", tag.Data, 255);
				}
			}

			WriteMultimediaLinks(source, 1);
			WriteNotes(source.Notes, 1);
			WriteChangeDate(source.LastSaved, 1);
		}
	}

	private void _WriteRepositories()
	{
		foreach (Repository repo in _Data.RepositoryCollection)
		{
			WriteRecord(0, RepositoryMap.GetId(repo.Id), "REPO");
			_WriteRecordIds(repo);
			// A repository with a blank title gets a localized placeholder name.
			WriteText(1, "NAME", string.IsNullOrWhiteSpace(repo.Title) ? Telvozo.MyFamilyTreeLocalization.Properties.Resources.Repositories_NoTitle : repo.Title, 90);

			WriteAddress(repo.FullAddress, 1, false);

			WriteNotes(repo.Notes, 1);
			WriteChangeDate(repo.LastSaved, 1);
		}
	}

	private void _WriteSubmission()
	{
		if (!GedcomExport_UseDepreciatedFeatures)
		{
			return;
		}

		// The submission record is written only when GedcomExport_UseDepreciatedFeatures is set. With no primary author, it
		// points at the placeholder "@SUBMITTER@" that _WriteAuthors defines when AuthorCollection
		// is empty.
		WriteRecord(0, "@TL1@", "SUBN");

		if (_Data.AuthorCollection.PrimaryAuthor is null)
		{
			WriteReference(1, "SUBM", "SUBMITTER");
		}
		else
		{
			WriteReference(1, "SUBM", AuthorMap.GetId(_Data.AuthorCollection.PrimaryAuthor.Id));
		}

		WriteText(1, "FAMF", Convert.ToString(_CrestRLEFilename), 120, true);

		// The temple code is written only with LDS extensions on and a code other than its default
		// value.
		if (IncludeLDSEditorExtensions && _Data.FamilyProperties.TempleCode != default)
		{
			WriteText(1, "TEMP", _Data.FamilyProperties.TempleCode.ToString(), 255);
		}

		string homePid;

		// Without a home person, the currently selected person is used; that may also be null.
		if (!string.IsNullOrWhiteSpace(_Data.FamilyProperties.HomePersonId))
		{
			homePid = _Data.FamilyProperties.HomePersonId;
		}
		else
		{
			homePid = _Data.PeopleCollection.Current?.Id;
		}

		// Ancestor and descendant generation counts are taken from the home person with no limit,
		// and written in invariant culture so the digits don't depend on the user's locale.
		int generations = RelationshipCalculator.GetMaxAncestorGenerations(_Data.PeopleCollection.Find(homePid, null), int.MaxValue);
		int children = RelationshipCalculator.GetMaxGenerations(_Data.PeopleCollection.Find(homePid, null), int.MaxValue);

		WriteText(1, "ANCE", generations.ToString(CultureInfo.InvariantCulture), 255);
		WriteText(1, "DESC", children.ToString(CultureInfo.InvariantCulture), 255);

		if (IncludeLDSEditorExtensions)
		{
			WriteText(1, "ORDI", _Data.FamilyProperties.IsTempleReady ? "Y" : "N", 255);
		}

		WriteText(1, "RIN", _Data.FamilyProperties.RecordIdentifier, 12);
		WriteNotes(_Data.FamilyProperties.Notes, 1);
		WriteChangeDate(_Data.FamilyProperties.LastSaved, 1);
	}

	private void _WriteAuthors()
	{
		// With no authors, a single SUBM record under "@SUBMITTER@" with a localized unknown name
		// is written instead.
		if (Enumerable.Any(_Data.AuthorCollection))
		{
			foreach (Author author in _Data.AuthorCollection)
			{
				string name = string.IsNullOrWhiteSpace(author.Name) ? Telvozo.MyFamilyTreeLocalization.Properties.Resources.Unknown : author.Name;
				WriteRecord(0, AuthorMap.GetId(author.Id), "SUBM");
				WriteText(1, "NAME", name, 60);

				WriteAddress(author.FullAddress, 1, false);

				WriteMultimediaLinks(author, 1);

				if (!string.IsNullOrWhiteSpace(author.LanguagePreference))
				{
					List<string> languages = author.LanguagePreference.Split(',').Where(delegate (string language)
					{
						return !string.IsNullOrWhiteSpace(language);
					}).ToList();

					// At most three languages are written; for example "en-US, fr-FR,,de-DE,es-ES"
					// splits into five parts, the empty one is dropped, leaving four, and only
					// en-US, fr-FR and de-DE are exported.
					int remainder = languages.Count > 3 ? 3 : languages.Count;

					foreach (string language in languages.Take(remainder))
					{
						WriteText(1, "LANG", _ConvertFromMyFamilyTreeLanguage(language), 90);
					}
				}

				if (GedcomExport_UseAncestralFileFeatures)
				{
					WriteText(1, "RFN", author.RecordFileNumber, 30);
				}

				WriteText(1, "RIN", author.RecordIdentifier, 12);
				WriteNotes(author.Notes, 1);
				WriteChangeDate(author.LastSaved, 1);
			}
		}
		else
		{
			WriteRecord(0, "@SUBMITTER@", "SUBM");

			string name = Telvozo.MyFamilyTreeLocalization.Properties.Resources.Unknown;
			WriteText(1, "NAME", name, 255);
		}
	}

	private void _WriteTasks()
	{
		// Unlike authors, tasks get no placeholder record when the collection is empty.
		if (Enumerable.Any(_Data.TaskCollection))
		{
			foreach (Task task in _Data.TaskCollection)
			{
				WriteRecord(0, TaskMap.GetId(task.Id), "_TODO");
				_WriteRecordIds(task);
				WriteText(1, "_DESCRIPTION", task.TaskDescription, 255);
				WriteText(1, "_SUMMARY", task.TaskSummary, 255);
				// Dates use the yyyy-MM-dd form; an unset date passes null to WriteText.
				WriteText(1, "_STARTDATE", task.StartDate?.ToString("yyyy-MM-dd"), 255);
				WriteText(1, "_COMPLETEDDATE", task.CompletedDate?.ToString("yyyy-MM-dd"), 255);
				WriteText(1, "_STATUS", task.TaskStatus.ToString(), 255);
				WriteText(1, "_PRIORITY", task.TaskPriority.ToString(), 255);
				WriteChangeDate(task.LastSaved, 1);
			}
		}
	}

	private void _WriteTrailer() => WriteTag(0, "TRLR");

	/// <summary>
	/// Writes the identifier lines shared by individuals, sources, repositories and tasks: the
	/// record number, the id as a normalized GUID under _UID, and one REFN with its TYPE for each
	/// custom id.
	/// </summary>
	private void _WriteRecordIds(ObjectBase record)
	{
		WriteText(1, "RIN", record.RecordIdentifier, 18);
		WriteText(1, "_UID", GuidEncoder.GetGuidNormalizedStringFromBase64String(record.Id, true), 255);

		foreach (CustomUniqueId customId in record.CustomIds)
		{
			// Custom ids that are blank are skipped, so no empty REFN line is written.
			if (string.IsNullOrWhiteSpace(customId.Id)) continue;

			WriteText(1, "REFN", customId.Id, 20);
			WriteText(2, "TYPE", customId.Type, 40);
		}
	}

	// The author's language preference holds culture names; the LANG line takes the language's
	// English name. A name no culture has is written as it stands.
	private static string _ConvertFromMyFamilyTreeLanguage(string language)
	{
		try
		{
			// Trim removes the space left by splitting on commas, so " fr-FR" from "en-US, fr-FR"
			// is looked up as "fr-FR" and yields "French (France)".
			return new CultureInfo(language.Trim()).EnglishName;
		}
		catch (CultureNotFoundException)
		{
			return language;
		}
	}

	// Hidden-string lookup: gives the placeholder "s" + id (no texts are decoded).
	internal static string aeii(int id)
	{
		return (string)btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(id);
	}
}
