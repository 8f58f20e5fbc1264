/*
 * Upgrades family tree data loaded from older file versions, in place. Below 8.1, every fact,
 * citation and source event date gets its start and end parts normalized, then its flag pair
 * toggled. Below 8, stories are indexed by their stored file ids and each matching file in the
 * embedded LiteDB store is hashed onto its story.
 */
using System.Collections.Generic;
using System.Linq;
using Telvozo.MyFamilyTree;

namespace FamilyTreeExport3
{
	internal abstract partial class FamilyTreeExporter
	{
		private static void UpConvertAddFactsAndCitationsToSmartDates(object dataCollection, object factSource, double version)
		{
			// A file at version 8.0 is converted; one at 8.1 or later is left unchanged.
			if (version >= 8.1)
				return;

			var source = (FactSource)factSource;

			foreach (CustomDate date in source.GetFacts().Select(fact => DelegateCache.Selectors.GetFactDate(fact)))
			{
				RunNormalizeStartAndEndParts(date);
				RunToggleFlagPair(date);
			}

			foreach (CustomDate date in source.GetCitations().Select(citation => DelegateCache.Selectors.GetCitationDate(citation)))
			{
				RunNormalizeStartAndEndParts(date);
				RunToggleFlagPair(date);
			}

			// Event dates from all sources are flattened into one sequence.
			foreach (CustomDate date in ((DataCollection)dataCollection).SourceCollection.SelectMany(item => DelegateCache.Selectors.GetSourceEventDates(item)))
			{
				NormalizeStartAndEndParts(date);
				RunToggleFlagPair(date);
			}
		}

		private static void LoadStories(object dataCollection, double version, object fileLoader)
		{
			if (version >= 8d)
				return;

			using (LiteDB.LiteDatabase database = Database.DatabaseOpener.OpenLiteDatabase(((FileLoader)fileLoader).bsdo(), Localization3.StringTable.cwao(35278), 2))
			{
				var stories = new Dictionary<string, Story>();
				var annotations = new Dictionary<string, Story>();

				foreach (Person person in ((DataCollection)dataCollection).PeopleCollection)
				{
					// People whose story has a blank file id are skipped, and Add throws if two
					// people share an id.
					if (IsBlankString(GetStoryFileId(person.Story)))
						continue;

					stories.Add((string)GetStoryFileId(GetPersonStory(person)), person.Story);
					annotations.Add((string)GetStoryAnnotationsFileId(GetPersonStory(person)), (Story)GetPersonStory(person));
				}

				foreach (LiteDB.LiteFileInfo<string> file in database.FileStorage.FindAll())
				{
					Story story;

					// Story ids are checked before annotation ids, and a file matching neither is
					// ignored.
					if (stories.TryGetValue((string)GetFileId(file), out story))
					{
						using (LiteDB.LiteFileStream<string> stream = file.OpenRead())
						{
							// A null stream records a null hash.
							SetStoryHash(story, stream == null ? null : FileHashing.PathResolver.ComputeFileHash(stream));
						}
					}
					else if (annotations.TryGetValue((string)GetFileId(file), out story))
					{
						using (var stream = (LiteDB.LiteFileStream<string>)OpenFileForRead(file))
						{
							SetStoryAnnotationsHash(story, stream == null ? null : ComputeStoryHash(stream));
						}
					}
				}
			}
		}
	}
}
