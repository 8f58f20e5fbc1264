using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Telvozo.MyFamilyTree;
using Core.Contexts;
using StringExtensions;


namespace FamilyTreeExport
{
	internal partial class RecordReader : Core.GedcomImporter<SpacedTextParser>
	{
		/// <summary>
		/// Reads the header and the handled record link and writes the corresponding family properties to the data collection.
		/// </summary>
		static void ReadFamilyProperties()
		{
			string headerNotes = StringHelpers.JoinNonBlank((string)CreateFromIndex(20128), ((Gedcom2.Gedcom5.Header2)currentContext).Notes);
			string recordNotes = StringHelpers.JoinNonBlank((string)CreateFromIndex(20128), Enumerable.Select<Gedcom2.Gedcom5.Note, string>((IEnumerable<Gedcom2.Gedcom5.Note>)((Gedcom2.Gedcom5.RecordLink)archive).Notes, CachedDelegates.NoteTextSelector ?? (CachedDelegates.NoteTextSelector = new Func<Gedcom2.Gedcom5.Note, string>(CachedDelegates.Instance.GetNoteText))));
			// Header notes and record notes are joined first within each group, then the two
			// results are joined with the same separator; a group with no non-blank text is left
			// out.
			string comment = StringHelpers.JoinNonBlankValues((string)CreateFromIndex(20128), new string[] { headerNotes, recordNotes });

			((FlatNote)GetFamilyComment(GetFamilyProperties(dataCollection))).Text = comment;
			// The note format is derived from the final joined comment, so it is set only after
			// the text is assembled.
			SetFlatNoteFormat(GetFamilyComment(GetFamilyProperties(dataCollection)), ResolveNoteFormat(comment));
			((FamilyProperties)GetFamilyProperties(dataCollection)).Copyright = ((Gedcom2.Gedcom5.Header2)currentContext).Copyright;
			((FamilyProperties)GetFamilyProperties(dataCollection)).Language = (string)GetSourceLanguage(currentContext);
			SetFamilyTitle(GetFamilyProperties(dataCollection), GetSourceTitle(currentContext));
			SetFamilyPlaceFormat(GetFamilyProperties(dataCollection), GetSourceAuthorLine(currentContext));

			object fileProperties = GetFileProperties(dataCollection);
			DateTime? createdDate = ConvertChangeDate(GetHeaderDate(currentContext));
			// A missing or unconvertible header date is stored as default(DateTime), never as
			// null, so the file always gets a created date.
			SetFileCreatedDate(fileProperties, createdDate.GetValueOrDefault());

			// Custom ids are taken from the record link's object links and written into the family
			// properties' own CustomIds collection.
			ConvertUniqueIds(((Gedcom2.Gedcom5.RecordLink)archive).GetObjectLinks(), ((DataCollection)dataCollection).FamilyProperties.CustomIds);
			ApplyRecordDate(GetRecordReferenceText(archive), GetFamilyProperties(dataCollection), null);

			// The home person id is resolved against personIdMap, so it depends on state built
			// before this method runs; an id that does not resolve is stored as null.
			string homePersonId = ResolveIdOrNull(GetSourceSummary(currentContext), personIdMap);
			SetHomePersonId((DataCollection)dataCollection, homePersonId);
		}

		/// <summary>
		/// Reads the research tasks and adds them as <see cref="Telvozo.MyFamilyTree.Task"/> instances to the data collection.
		/// </summary>
		static void ReadTasks()
		{
			// Records are added in the enumeration order of the dictionary's Values, which the
			// code does not sort.
			foreach (Gedcom2.Gedcom5.ResearchTask record in tasksById.Values)
			{
				Telvozo.MyFamilyTree.Task task = (Telvozo.MyFamilyTree.Task)RunConvertToTask(record);
				((DataCollection)dataCollection).TaskCollection.Add(task);
			}
		}

		/// <summary>
		/// Reads the submitters and adds them as <see cref="Author"/> instances to the data collection.
		/// </summary>
		static void ReadAuthors()
		{
			foreach (Gedcom2.Gedcom5.Submitter record in submittersById.Values)
			{
				Author author = (Author)RunConvertToAuthor(record);
				((Collection<Author>)GetAuthorCollection(dataCollection)).Add(author);
			}
		}

		/// <summary>
		/// Reads the multimedia records and adds them as <see cref="PackagedFile"/> instances to the data collection.
		/// </summary>
		static void ReadPackagedFiles()
		{
			// A multimedia record may yield several packaged files, or none; each one is added
			// separately.
			foreach (Gedcom2.Gedcom5.MultimediaRecord record in multimediaById.Values)
			{
				foreach (PackagedFile packagedFile in ConvertToPackagedFiles(record))
				{
					((DataCollection)dataCollection).PackagedFileCollection.Add(packagedFile);
				}
			}
		}

		/// <summary>
		/// Reads the repositories and adds them as <see cref="Repository"/> instances to the data collection.
		/// </summary>
		static void ReadRepositories()
		{
			foreach (Gedcom2.Gedcom5.Repository2 record in repositoriesById.Values)
			{
				Repository repository = (Repository)RunMapRepository(record);
				((DataCollection)dataCollection).RepositoryCollection.Add(repository);
			}
		}

		/// <summary>
		/// Reads the sources and adds them as <see cref="Source"/> instances to the data collection.
		/// </summary>
		static void ReadSources()
		{
			foreach (Gedcom2.Gedcom5.Source2 record in sourcesById.Values)
			{
				Source source = MapSource(record);
				((DataCollection)dataCollection).SourceCollection.Add(source);
			}
		}
	}
}
