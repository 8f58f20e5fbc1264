/*
 * Upgrades family-tree data that was saved at an older progress level, with each step gated on the
 * primaryProgress value it receives. PruneFacts removes a set of four matching facts from a
 * person, ReuploadFileStorage copies stored files from one LiteDB database into a second one, and
 * BuildSpouseAges gives spouse links that lack a tagged primary marriage a new marriage fact. The
 * methods share no state and do not call each other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvozo.MyFamilyTree;
using Database;
using LiteDB;

namespace FamilyTreeExport3
{
	internal abstract partial class FamilyTreeExporter
	{
		private static void PruneFacts(object dc, object info, double primaryProgress)
		{
			// Runs only for these four exact double values; any other value, including one in
			// between them, returns without changes.
			if (primaryProgress != 11.5 && primaryProgress != 11.6 && primaryProgress != 11.7 && primaryProgress != 11.8)
			{
				return;
			}
			foreach (Person person in ((DataCollection)dc).PeopleCollection)
			{
				Fact amberEyeFact = person.Facts.FirstOrDefault(DelegateCache.Selectors.HasAmberEyeColor);
				Fact amberEyeMatchFact = person.Facts.FirstOrDefault(DelegateCache.Selectors.MatchesAmberEyeColor);
				Fact auburnHairFact = person.Facts.FirstOrDefault(DelegateCache.Selectors.HasAuburnHairColor);
				Fact bloodGroupFact = ((IEnumerable<Fact>)GetPersonFacts(person)).FirstOrDefault(DelegateCache.Selectors.HasAPositiveBloodGroup);
				// A person is changed only when all four selectors match; if any fact is missing,
				// every fact on that person stays.
				if (amberEyeFact is null || amberEyeMatchFact is null || auburnHairFact is null || bloodGroupFact is null)
				{
					continue;
				}
				((ObservableCollectionBase<Fact>)GetPersonFacts(person)).Remove(amberEyeFact);
				((ObservableCollectionBase<Fact>)GetPersonFacts(person)).Remove(amberEyeMatchFact);
				person.Facts.Remove(auburnHairFact);
				((ObservableCollectionBase<Fact>)GetPersonFacts(person)).Remove(bloodGroupFact);
			}
		}

		private static void ReuploadFileStorage(object dc, object cts, double primaryProgress, object o)
		{
			// This copy runs only for progress values below 11.8.
			if (primaryProgress >= 11.8)
			{
				return;
			}
			// A missing family id, or one shorter than 88 characters, is replaced before any
			// database is opened.
			if (GetFamilyId(dc) == null || ((string)GetFamilyId(dc)).Length < 88)
			{
				((DataCollection)dc).FamilyId = (string)CreateDefaultInstance();
			}
			// The target path is the source path with a localized suffix appended; both databases
			// open with the same second argument and mode 2.
			using (LiteDatabase targetDb = DatabaseOpener.OpenLiteDatabase((string)ConcatStrings(LoadFileContent(o), GetLocalizedText(273610)), (string)GetLocalizedText(35278), 2))
			{
				using (LiteDatabase sourceDb = DatabaseOpener.OpenLiteDatabase((string)LoadFileContent(o), (string)GetLocalizedText(35278), 2))
				{
					SetRepairMode(sourceDb.FileStorage, true);
					// Sorting by descending length puts the longest entry for each id first, so
					// that entry is the one copied.
					List<LiteFileInfo> uploadFileInfos = ((LiteStorage)GetFileStorage(sourceDb))
						.FindAll()
						.Where(DelegateCache.Selectors.HasFileLength)
						.OrderByDescending(DelegateCache.Selectors.GetFileLength)
						.ToList();
					((LiteStorage)GetFileStorage(targetDb)).StartBulkUpload();
					((LiteStorage)GetFileStorage(targetDb)).UploadBulk(uploadFileInfos
						.Select(DelegateCache.Selectors.GetFileId)
						.Distinct());
					HashSet<string> uploadedFileIds = new HashSet<string>((IEqualityComparer<string>)GetOrdinalComparer());
					foreach (var fileInfo in uploadFileInfos)
					{
						// With the ordinal comparer, ids that differ only in case count as
						// distinct. For example, entries "a" (10 bytes) and "a" (5 bytes) upload
						// only the 10-byte one.
						if (!uploadedFileIds.Add((string)GetFileId(fileInfo)))
						{
							continue;
						}
						using (var fileStream = (LiteFileStream)OpenFileForRead(fileInfo))
						{
							UploadFile(GetFileStorage(targetDb), GetFileId(fileInfo), GetFileId(fileInfo), fileStream);
						}
					}
					// The bulk upload is ended before repair mode is turned off on the source.
					EndBulkUpload3(targetDb.FileStorage);
					SetRepairMode(sourceDb.FileStorage, false);
				}
			}
			// These calls run only after both databases have been disposed.
			ReleaseResource(LoadFileContent(o));
			CompareItems(ConcatStrings(LoadFileContent(o), GetLocalizedText(273610)), LoadFileContent(o));
		}

		private static void BuildSpouseAges(object dc, object info, double primaryProgress)
		{
			if (primaryProgress >= 11.6)
			{
				return;
			}
			var spouseLinks = ((DataCollection)dc).RelationshipCollection.OfType<SpouseLink>().ToList();
			foreach (var spouseLink in spouseLinks)
			{
				// A link whose PrimaryMarriage is null also counts as untagged here.
				if (!String.IsNullOrWhiteSpace(spouseLink.PrimaryMarriage?.Tag))
				{
					continue;
				}
				// The new fact is marked primary and holds one age entry for each of the link's
				// two persons.
				var marriageFact = new Fact { Tag = (string)GetLocalizedText(39118) };
				SetFactLegacyType(marriageFact, GetLocalizedText(96948));
				SetFactPrimary(marriageFact, true);
				var firstAge = new AgeAtEvent();
				SetAgePersonId(firstAge, GetLinkPerson1Id(spouseLink));
				marriageFact.Ages.Add(firstAge);
				var secondAge = new AgeAtEvent();
				SetAgePersonId(secondAge, spouseLink.Person2Id);
				marriageFact.Ages.Add(secondAge);
				spouseLink.Facts.Add(marriageFact);
			}
		}
	}
}
