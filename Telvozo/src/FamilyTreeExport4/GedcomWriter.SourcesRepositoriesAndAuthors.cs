/*
 * Writes the source, repository and author records of a family-tree export as level-numbered
 * lines, reading from the shared dataCollection. Object ids are turned into cross-reference ids
 * through sourceXrefs, repositoryXrefs and authorXrefs. Each record opens with a level-0 line,
 * then its custom ids, then nested level-1 to level-3 entries whose tags come from GetResource. A
 * source's repository citations point at ids from the same repositoryXrefs mapping that
 * WriteRepositories uses for its records, so the two sets of references line up.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Linq;
using Localization3;
using CP = Telvozo.MyFamilyTree;

namespace FamilyTreeExport4
{
	internal partial class GedcomWriter : IDisposable
	{
		private void WriteSources()
		{
			foreach (CP.Source source in dataCollection.SourceCollection)
			{
				AppendLine(0, (string)Translate(sourceXrefs, GetObjectId(source)), (string)GetResource(45892));
				WriteCustomIds(0, source.CustomIds, (string)GetObjectId(source), true);
				// The data header is written only when events, an agency or data notes exist, so a
				// source without any of them gets no empty header.
				if (source.DataEvents.Any() || !IsBlankText(GetSourceResponsibleAgency(source)) || source.DataNotes.Notes.Any())
				{
					WriteEntry(1, (string)GetResource(46186));
					// Each data event writes its descriptor at level 2, with its date period and
					// place nested under it at level 3.
					using (IEnumerator<CP.SourceDataEvent> dataEvents = source.DataEvents.GetEnumerator())
						while (MoveNextItem(dataEvents))
						{
							CP.SourceDataEvent dataEvent = dataEvents.Current;
							WriteWrappedBlock(2, (string)GetResource(38572), FormatEnumName((Enum)GetSourceDataEventDescriptor(dataEvent),
								"", null, null, true, false), 90, true);
							WriteCustomDatePeriod(3, (CP.CustomDate)GetSourceDataEventDatePeriod(dataEvent), false);
							WriteWrappedBlock(3, (string)GetResource(46430), (string)GetPlaceDescription(GetSourceDataEventPlaceDetails(dataEvent)), 120, false);
						}
					WriteWrappedBlock(2, (string)GetResource(46972), (string)GetSourceResponsibleAgency(source), 120, false);
					WriteNoteCollection(2, source.DataNotes);
				}
				WriteWrapped(1, (string)GetResource(46126), (string)GetSourceAuthor(source), 32767, false);
				WriteWrapped(1, (string)GetResource(39646), (string)GetSourceTitle(source), 32767, false);
				WriteWrappedBlock(1, (string)GetResource(46138), (string)GetSourceAbbreviation(source), 60, false);
				WriteWrapped(1, (string)GetResource(46162), (string)GetSourcePublisher(source), 32767, false);
				string actualText = GetNoteText((CP.IFormattedText)GetSourceActualText(source));
				WriteWrapped(1, (string)GetResource(46174), actualText, 32767, false);
				// Citations are grouped by repository id, so a repository cited several times by
				// one source gets a single reference line carrying all those citations.
				foreach (IGrouping<string, CP.SourceRepositoryCitation> citations in source.Repositories.GroupBy(citation => citation.RepositoryId))
				{
					// A citation whose repository is not in RepositoryCollection is skipped, so no
					// reference is written to a repository record that is never output.
					if (dataCollection.RepositoryCollection.Find(citations.Key, null) == null)
						continue;
					WriteFormatted(1, (string)GetResource(45904), (string)Translate(repositoryXrefs, citations.Key));
					// Notes from every citation in the group are gathered here and reduced by note
					// id further down. For example, citations carrying notes {A, B} and {B}
					// produce A and B once each.
					List<CP.Note> notes = new List<CP.Note>();
					using (IEnumerator<CP.SourceRepositoryCitation> citationEnumerator = citations.GetEnumerator())
						while (MoveNextItem(citationEnumerator))
						{
							CP.SourceRepositoryCitation citation = citationEnumerator.Current;
							notes.AddRange(((CP.NoteCollection)GetSourceRepositoryCitationNotes(citation)).Notes);
							// A citation with a blank call number adds only its notes. Its media
							// type is skipped too, because that entry is written at level 3
							// beneath the call number.
							if (IsBlankText(citation.CallNumber))
								continue;
							WriteWrappedBlock(2, (string)GetResource(46150), (string)GetSourceRepositoryCitationCallNumber(citation), 120, false);
							string mediaType = FormatEnumName((Enum)GetSourceRepositoryCitationMultimediaType(citation), (string)GetSourceRepositoryCitationCustomMultimediaType(citation),
								CP.MultimediaType.Custom, CP.MultimediaType.Blank, false, true);
							WriteWrappedBlock(3, (string)GetResource(53502), mediaType, 15, false);
						}
					CP.NoteCollection noteCollection = new CP.NoteCollection();
					noteCollection.AddRange(notes.DistinctBy(note => note.Id));
					WriteNoteCollection(2, noteCollection);
				}
				// Custom tags are written only when cjun is set, and then only tags equal to one
				// of the two compared names; all other tags are dropped.
				if (cjun)
				{
					foreach (CP.CustomTag customTag in source.CustomTags)
					{
						string tag = (string)GetCustomTagTag(customTag);
						if (!AreStringsEqual(tag, StringTable.cwao(101706)) && !AreStringsEqual(tag, GetResource(46796)))
							continue;
						WriteWrappedBlock(1, (string)GetCustomTagTag(customTag), (string)GetCustomTagData(customTag), 255, false);
					}
				}
				WriteNoteCollection(1, source.Notes);
				WriteMultimediaLinks(1, source.Multimedia);
				WriteChangeDate(1, source.LastSaved, (CP.NoteCollection)GetSourceLastSavedNotes(source));
			}
		}

		private void WriteRepositories()
		{
			foreach (CP.Repository repository in dataCollection.RepositoryCollection)
			{
				AppendLine(0, (string)Translate(repositoryXrefs, GetObjectId(repository)), (string)GetResource(45904));
				WriteCustomIds(0, repository.CustomIds, (string)GetObjectId(repository), true);
				// A blank title is replaced by a localized placeholder, so every repository record
				// still gets a title line.
				if (IsBlankText(GetRepositoryTitle(repository)))
					WriteWrappedBlock(1, (string)GetResource(46008), Telvozo.MyFamilyTreeLocalization.Properties.Resources.Repositories_NoTitle, 90, false);
				else
					WriteWrappedBlock(1, (string)GetResource(46008), (string)GetRepositoryTitle(repository), 90, false);
				WriteAddress(1, repository.Address);
				WriteNoteCollection(1, (CP.NoteCollection)GetRepositoryNotes(repository));
				WriteChangeDate(1, GetObjectBaseLastSaved(repository), repository.LastSavedNotes);
			}
		}

		private void WriteAuthors()
		{
			// With no authors at all, one placeholder author record with an unknown name is
			// written. Its level-0 line uses a resource string where an xref would normally go,
			// and the method returns before the loop.
			if (!((IEnumerable<CP.Author>)GetAuthorCollection(dataCollection)).Any())
			{
				AppendLine(0, (string)GetResource(37230), (string)GetResource(45974));
				WriteWrappedBlock(1, (string)GetResource(46008), (string)GetUnknownResource(), 255, false);
				return;
			}
			foreach (CP.Author author in (Collection<CP.Author>)GetAuthorCollection(dataCollection))
			{
				// A blank author name falls back to the unknown-name resource, which is the same
				// text used by the placeholder record above.
				string name = IsBlankText(GetAuthorName(author)) ? (string)GetUnknownResource() : (string)GetAuthorName(author);
				AppendLine(0, (string)Translate(authorXrefs, GetObjectId(author)), (string)GetResource(45974));
				WriteCustomIds(0, author.CustomIds, author.Id, true);
				WriteWrappedBlock(1, (string)GetResource(46008), name, 60, false);
				WriteAddress(1, (CP.Address)GetAuthorAddress(author));
				// Only languages that pass IsExcludedName are written, and at most the first three
				// of those, each on its own level-1 line.
				using (IEnumerator<string> languages = author.Languages.Where(IsExcludedName).Take(3).GetEnumerator())
					while (MoveNextItem(languages))
						WriteWrappedBlock(1, (string)GetResource(46280), languages.Current, 60, false);
				WriteNoteCollection(1, (CP.NoteCollection)GetAuthorNotes(author));
				WriteMultimediaLinks(1, author.Multimedia);
				WriteChangeDate(1, author.LastSaved, (CP.NoteCollection)GetAuthorLastSavedNotes(author));
			}
		}
	}
}
