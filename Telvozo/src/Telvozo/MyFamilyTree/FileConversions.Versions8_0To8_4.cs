/*
 * Upgrades an older family tree file in place: each step casts its arguments to the data
 * collection or converter and returns at once when the saved format version already reaches its
 * threshold (8.0, 8.1, 8.3 or 8.4). The steps give each person a primary name, clear a family
 * display-name link to a missing person, convert old dates, and load story texts from a LiteDB
 * store beside the old file.
 */
using LiteDB;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Telvozo.MyFamilyTree
{
	public abstract partial class FileConversions
	{
		// Attempt to convert a Person object lacking a Name into one containing a Name.
		private static void UpConvertNullNames (object dataCollection, double formatVersion)
		{
			// A file saved at 8.4 or later is left alone; for example, 8.3 runs the loop and 8.4
			// returns at once.
			if (formatVersion >= 8.4D)
				return;

			foreach (Person person in ((DataCollection) dataCollection).PeopleCollection)
			{
				// A person with no names gets an empty primary birth name, which also passes the
				// primary check below.
				if (!person.Names.Names.Any())
					person.Names.Names.Add (new Name { Names = string.Empty, NameType = NameType.Birth, IsPrimary = true });

				// When names exist but none is primary, the first one becomes primary, so every
				// person ends with a primary name.
				if (person.Names.Names.All (name => name.IsPrimary == false))
					person.Names.Names.First().IsPrimary = true;
			}
		}

		// Clear a family display name that refers to a deleted person
		private static void UpConvertDeletedFamilyProperties (object dataCollection, double formatVersion)
		{
			if (formatVersion >= 8.3D)
				return;

			DataCollection dc = (DataCollection) dataCollection;
			// The id is kept only if Find locates a person with it; otherwise it is set to null.
			if (dc.PeopleCollection.Find (dc.FamilyProperties.FamilyDisplayNamePersonId, null) == null)
				dc.FamilyProperties.FamilyDisplayNamePersonId = null;
		}

		private static void UpConvertAddFactsAndCitationsToSmartDates (object dataCollection, object database, double formatVersion)
		{
			// Only files older than 8.1 are converted, and fact, citation and source-event dates
			// each get the same two steps in the same order.
			if (formatVersion >= 8.1D)
				return;

			// Facts
			foreach (CustomDate smartDate in ((IMyConverter) database).GetAllFactsEnumerable().Select (fact => fact.Date))
			{
				// Each date gets the new Icelandic month numbers, then its BC flags become eras
				// (as the exporter's 8.1 step does).
				ConvertIcelandicDate (smartDate);
				ConvertBCFlags (smartDate);
			}

			// Citations
			foreach (CustomDate smartDate in ((IMyConverter) database).GetAllSourcesEnumerable().Select (citation => citation.Date))
			{
				ConvertIcelandicDate (smartDate);
				ConvertBCFlags (smartDate);
			}

			// Source events
			foreach (CustomDate smartDate in ((DataCollection) dataCollection).SourceCollection.SelectMany (source =>
				source.DataEvents.Select (dataEvent => dataEvent.DatePeriod)))
			{
				ConvertIcelandicDate (smartDate);
				ConvertBCFlags (smartDate);
			}
		}

		private static void UpgradeToMissingPackageFileExtensions (object dataCollection, double formatVersion, object database, object oldFullyQualifiedPath)
		{
			if (formatVersion >= 8.0D)
				return;

			foreach (PackagedFile packagedFile in ((DataCollection) dataCollection).PackagedFileCollection)
			{
				bool pre = File.Exists (packagedFile.FullyQualifiedPath);
				bool post = File.Exists (packagedFile.OriginalFullyQualifiedPath);
				// Files found at both paths are skipped; every other file has its relative path
				// set again.
				if (pre && post)
					continue;

				packagedFile.RelativePath = packagedFile.RelativePath;
			}

			// Story texts come from MyFamilyTree.inf.lite in the folder of the old file path,
			// opened with a direct connection.
			string dbPath = Path.Combine (Path.GetDirectoryName ((string) oldFullyQualifiedPath), "MyFamilyTree.inf.lite");
			using (LiteDatabase db = new LiteDatabase (string.Format ("Filename=\"{0}\"; Connection=Direct", dbPath), null))
			{
				Dictionary<string, Story> StoriesAbsolutePathDictionary = new Dictionary<string, Story>();
				Dictionary<string, Story> StoriesRelativePathDictionary = new Dictionary<string, Story>();
				foreach (Person person in ((DataCollection) dataCollection).PeopleCollection)
				{
					if (string.IsNullOrEmpty (person.Story.FullyQualifiedPath))
						continue;

					StoriesAbsolutePathDictionary.Add (person.Story.FullyQualifiedPath, person.Story);
					StoriesRelativePathDictionary.Add (person.Story.ObsoleteRelativePath, person.Story);
				}

				// Each stored file id is matched first against absolute story paths, then against
				// obsolete relative paths; files matching neither are ignored, and a null stream
				// sets the story text to null.
				foreach (LiteFileInfo fileInfo in db.Storage.FindAll())
				{
					Story story;
					if (StoriesAbsolutePathDictionary.TryGetValue (fileInfo.Id, out story))
						using (LiteFileStream liteStream = fileInfo.OpenRead())
							story.DecryptedText = liteStream != null ? App.FromStream (liteStream) : null;
					else
					if (StoriesRelativePathDictionary.TryGetValue (fileInfo.Id, out story))
						using (LiteFileStream liteStream = fileInfo.OpenRead())
							story.DecryptedText = liteStream != null ? App.FromStream (liteStream) : null;
				}
			}
		}
	}
}
