using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Telvozo.MyFamilyTree
{
	public abstract partial class FileConversions
	{
		// Files older than version 2.1 get new IDs for all their records
		private static void SetDataVersion(DataCollection dataCollection, double oldDataVersion, string familyFolder)
		{
			if (oldDataVersion < 2.1)
			{
				// One map shared by every record type, so a reference mapped twice resolves to the
				// same new ID.
				Dictionary<string, string> idMap = new Dictionary<string, string>();

				dataCollection.Settings.CurrentPersonId = MapId(dataCollection.Settings.CurrentPersonId, idMap);
				dataCollection.FamilyProperties.StartPersonId = MapId(dataCollection.Settings.StartPersonId, idMap);

				// Stories folder is listed once; a missing folder skips all story handling.
				string storiesPath = Path.Combine(familyFolder, StoriesFolderName);
				string[] filesInStoriesPath;
				if (Directory.Exists(storiesPath))
					filesInStoriesPath = Directory.GetFiles(storiesPath);
				else
					filesInStoriesPath = null;

				// Indexes are cleared before IDs change and rebuilt after, so lookups never see a
				// stale key.
				dataCollection.RepositoryCollection.ClearIndex();
				foreach (Repository c in dataCollection.RepositoryCollection)
					c.Id = MapId(c.Id, idMap);
				dataCollection.RepositoryCollection.Reindex();

				dataCollection.SourceCollection.ClearIndex();
				foreach (Source sou in dataCollection.SourceCollection)
				{
					sou.Id = MapId(sou.Id, idMap);
					// The repository reference is read from the obsolete field and mapped through
					// the same map as repository IDs above.
					sou.RepositoryId = MapId(sou.ObsoleteRepository, idMap);
				}
				dataCollection.SourceCollection.Reindex();

				dataCollection.PeopleCollection.ClearIndex();
				foreach (Person c in dataCollection.PeopleCollection)
				{
					string oldId = c.Id;
					c.Id = MapId(c.Id, idMap);
					foreach (Relationship d in c.Relationships)
					{
						d.PersonId = MapId(d.PersonId, idMap);
						// A relationship takes the mapped ID of the person it points to as its own
						// ID.
						d.Id = d.PersonId;
					}
					foreach (Fact f in c.Events)
					{
						f.Id = MapId(f.Id, idMap);
						ReplaceCitationIds(f.Citations, idMap);
						ReplaceAddressIds(f.FullAddress, idMap);
					}
					foreach (Fact f in c.Facts)
					{
						f.Id = MapId(f.Id, idMap);
						ReplaceCitationIds(f.Citations, idMap);
						ReplaceAddressIds(f.FullAddress, idMap);
					}
					foreach (SpouseRelationship d in c.SpouseRelationships)
					{
						foreach (Fact f in d.Events)
						{
							f.Id = MapId(f.Id, idMap);
							ReplaceCitationIds(f.Citations, idMap);
							ReplaceAddressIds(f.FullAddress, idMap);
						}
						foreach (Fact f in d.Facts)
						{
							f.Id = MapId(f.Id, idMap);
							ReplaceCitationIds(f.Citations, idMap);
							ReplaceAddressIds(f.FullAddress, idMap);
						}
					}
					foreach (Name d in c.Names.Names)
					{
						d.Id = MapId(d.Id, idMap);
						ReplaceCitationIds(d.Citations, idMap);
					}

					Story story = c.Story;
					string relativePath = story != null ? story.ObsoleteRelativePath : null;
					string oldStoryPath;
					if (String.IsNullOrEmpty(relativePath))
						oldStoryPath = null;
					else
						oldStoryPath = Path.Combine(FileCaching.AppStorage.PrimaryStorageSubPath, c.Story?.ObsoleteRelativePath);
					if (filesInStoriesPath == null)
						continue;
					if (String.IsNullOrEmpty(oldStoryPath))
						continue;
					// The story file is the one named after the person's old id.
					string destName = filesInStoriesPath.FirstOrDefault(o => string.Equals(Path.GetFileNameWithoutExtension(o), oldId, StringComparison.OrdinalIgnoreCase));
					if (!File.Exists(destName))
						continue;
					string newRelativePath = RemoveMatchedSeparators(c.Id + GetResourceString(197866));
					string destPath = Path.Combine(storiesPath, newRelativePath);
					// The story path is updated before the null check below, so a person whose
					// file is not copied still points at the new name.
					c.Story.ObsoleteRelativePath = Path.Combine(StoriesFolderName, newRelativePath);
					if (destName == null)
						continue;
					// Unless it already sits there, the old file is copied over any existing
					// destination and then deleted.
					if (!FileIo.FileHelpers.IsSamePath(destName, destPath))
					{
						File.Copy(destName, destPath, true);
						FileIo.FileHelpers.DeleteFileIfNotBlank(destName);
					}
				}
				dataCollection.PeopleCollection.Reindex();

				dataCollection.TaskCollection.ClearIndex();
				foreach (Task c in dataCollection.TaskCollection)
					c.Id = MapId(c.Id, idMap);
				dataCollection.TaskCollection.Reindex();

				// The map is only needed during this pass and is cleared when it ends.
				idMap.Clear();
			}
		}

		/// <summary>The name of the stories folder of a tree (a hidden string).</summary>
		private static string StoriesFolderName => GetResourceString(273250);

		/// <summary>
		/// The new id of an old one through the pass's map: the same old id always gives the same
		/// new id.
		/// </summary>
		private static string MapId(string id, Dictionary<string, string> idMap)
		{
			IdMap map = new IdMap { NewIdsByOldId = idMap };
			return ConvertId(id, ref map);
		}

		/// <summary>Gives each citation, and the source it names, its new id.</summary>
		private static void ReplaceCitationIds(CitationCollection citations, Dictionary<string, string> idMap)
		{
			foreach (Citation citation in citations.Citations)
			{
				citation.Id = MapId(citation.Id, idMap);
				citation.Source = MapId(citation.Source, idMap);
			}
		}

		/// <summary>Gives an address its new id; a fact without an address is left as it is.</summary>
		private static void ReplaceAddressIds(Address address, Dictionary<string, string> idMap)
		{
			if (address != null)
				address.Id = MapId(address.Id, idMap);
		}
	}
}
