/*
 * Imports a family tree from a binary file. LoadFile opens the file and reads fixed-offset author
 * contact fields from the 10240-byte header. It then builds byteIndex by reading 8192-byte chunks
 * after the header and storing each byte, in order, as a type code under a running key. For each
 * key it fills one shared buffer through WriteBlock and dispatches on the type code to a reader
 * that slices the buffer into fixed-size records and appends them to static lists, then ImportAll
 * runs. All state is static, so overlapping loads would share the same lists and stream, and the
 * finally block empties everything after each load.
 */
using System;
using System.Collections.Generic;
using System.IO;
using App.Binary;
using ErrorReporting;
using PackagedFileHelpers;
using Registry2 = Genealogy5.Registry2;

namespace App.Genealogy2
{
	internal partial class FamilyTreeImporter
	{
		/// <summary>
		/// Filled by ReadPersonFields from the header, then replaced with a fresh ContactInfo in
		/// LoadFile's finally block so the next load starts empty.
		/// </summary>
		private static object authorInfo;

		private static List<Registry2.Individual> individuals;

		private static List<Registry2.FamilyRecord> families;

		private static List<Registry2.RecordLink> recordLinks;

		/// <summary>
		/// Readonly and created once, so LoadFile only clears it, unlike the other collections,
		/// which it recreates on each load.
		/// </summary>
		private static readonly Dictionary<int, Registry2.TextFragment> textFragments = new Dictionary<int, Registry2.TextFragment>();

		private static List<Registry2.SpouseLink2> spouseLinks;

		private static List<Registry2.SourceCitation> citations;

		private static List<Registry2.EventFlags> linkRecords;

		private static List<Registry2.SourceRecord> sources;

		private static List<Registry2.RepositoryRecord> repositories;

		private static List<Registry2.EventRecord> events;

		private static List<Registry2.TitleRecord> titles;

		private static List<Registry2.SubmitterRecord> submitterRecords;

		private static List<Registry2.MediaFile> mediaFiles;

		private static List<Registry2.Association2> associations;

		private static List<Registry2.TaskRecord> tasks;

		private static List<Registry2.Classification> categoryRecords;

		/// <summary>
		/// Built by BuildBlockIndex: the key is a running position from 0 and the value is the byte
		/// at that position, which LoadFile treats as a block type code.
		/// </summary>
		private static Dictionary<int, int> byteIndex;

		private static Dictionary<int, string> pageTitles;

		private static Dictionary<int, string> RepositoryIds;

		private static Dictionary<int, string> PersonIds;

		private static Dictionary<int, string> MediaIds;

		private static object sourcePath;

		private static object TreeData;

		/// <summary>
		/// Held as object and cast to Stream at each use; disposed and set to null in LoadFile's
		/// finally block.
		/// </summary>
		private static object fileStream;

		/// <summary>
		/// Read once when the file is opened, used by BuildBlockIndex for the chunk count and
		/// bounds check, and reset to 0 after the load.
		/// </summary>
		private static long fileLength;

		private static readonly object syncLock = new object();

		private static IEnumerable<string> MediaPaths;

		private static object pendingResult;

		/// <summary>
		/// Returns true only when every block was dispatched and ImportAll finished, and false if
		/// any step threw. Either way the finally block drops the importer's reference to treeData,
		/// so only the caller's object holds the result.
		/// </summary>
		public static bool LoadFile(object path, object treeData)
		{
			try
			{
				FamilyTreeImporter.sourcePath = path;
				FamilyTreeImporter.TreeData = treeData;
				FamilyTreeImporter.MediaPaths = PackagedFileUtil.GetDirectoryCandidates(path, false);
				// FileShare.ReadWrite lets the file open even while another handle has it open for
				// writing.
				FamilyTreeImporter.fileStream = new FileStream((string)FamilyTreeImporter.sourcePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
				FamilyTreeImporter.fileLength = ((Stream)FamilyTreeImporter.fileStream).Length;
				// The header is read first; ReadPersonFields seeks back to 0 afterwards, and
				// BuildBlockIndex seeks to each chunk itself.
				FamilyTreeImporter.ReadPersonFields();
				FamilyTreeImporter.BuildBlockIndex();
				// These numbers are only initial capacities, and the lists grow as the readers
				// append.
				FamilyTreeImporter.individuals = new List<Registry2.Individual>(420);
				FamilyTreeImporter.families = new List<Registry2.FamilyRecord>(132);
				FamilyTreeImporter.recordLinks = new List<Registry2.RecordLink>(255);
				FamilyTreeImporter.spouseLinks = new List<Registry2.SpouseLink2>(56);
				FamilyTreeImporter.citations = new List<Registry2.SourceCitation>(64);
				FamilyTreeImporter.linkRecords = new List<Registry2.EventFlags>(40);
				FamilyTreeImporter.sources = new List<Registry2.SourceRecord>(128);
				FamilyTreeImporter.repositories = new List<Registry2.RepositoryRecord>(64);
				FamilyTreeImporter.events = new List<Registry2.EventRecord>(90);
				FamilyTreeImporter.titles = new List<Registry2.TitleRecord>(60);
				FamilyTreeImporter.submitterRecords = new List<Registry2.SubmitterRecord>(52);
				FamilyTreeImporter.mediaFiles = new List<Registry2.MediaFile>(64);
				FamilyTreeImporter.associations = new List<Registry2.Association2>(32);
				FamilyTreeImporter.categoryRecords = new List<Registry2.Classification>(16);
				FamilyTreeImporter.tasks = new List<Registry2.TaskRecord>(92);
				FamilyTreeImporter.pageTitles = new Dictionary<int, string>(128);
				FamilyTreeImporter.RepositoryIds = new Dictionary<int, string>(64);
				FamilyTreeImporter.PersonIds = new Dictionary<int, string>(420);
				FamilyTreeImporter.MediaIds = new Dictionary<int, string>(64);
				// One buffer is reused for every block, so each reader must be done with it before
				// the next key is handled.
				byte[] tempdata = new byte[8192];
				foreach (KeyValuePair<int, int> keyValuePair in FamilyTreeImporter.byteIndex)
				{
					FamilyTreeImporter.WriteBlock(keyValuePair.Key, tempdata);
					// Type codes not listed here, such as 0, 1, 9 or anything above 29, fall
					// through, and that block is skipped.
					switch (keyValuePair.Value)
					{
					case 2:
						FamilyTreeImporter.ReadPersons(tempdata);
						break;
					case 3:
						FamilyTreeImporter.ReadCitations(tempdata);
						break;
					case 4:
						FamilyTreeImporter.ReadPlaces(tempdata);
						break;
					case 5:
						FamilyTreeImporter.ReadFamilies(tempdata);
						break;
					case 6:
						FamilyTreeImporter.ReadSources(tempdata);
						break;
					case 7:
						FamilyTreeImporter.ReadNotes(tempdata);
						break;
					case 8:
						FamilyTreeImporter.ReadAddresses(tempdata);
						break;
					case 12:
						FamilyTreeImporter.ReadFacts(tempdata);
						break;
					case 13:
						FamilyTreeImporter.ReadTitleRecords(tempdata);
						break;
					case 15:
						FamilyTreeImporter.ReadSubmitterRecords(tempdata);
						break;
					case 16:
						FamilyTreeImporter.ReadLinkRecords(tempdata);
						break;
					case 17:
						FamilyTreeImporter.ReadMedia(tempdata);
						break;
					case 18:
					case 19:
					case 20:
					case 21:
					case 22:
					case 23:
					case 25:
						// Seven type codes share ReadPageIndex, which alone among the readers also
						// receives the block key.
						FamilyTreeImporter.ReadPageIndex(tempdata, keyValuePair.Key);
						break;
					case 27:
						FamilyTreeImporter.ReadFlaggedRecords(tempdata);
						break;
					case 28:
						FamilyTreeImporter.ReadCategoryRecords(tempdata);
						break;
					case 29:
						FamilyTreeImporter.ReadEventRecords(tempdata);
						break;
					}
				}
				// Runs only after every block has been parsed, so it sees the complete lists.
				FamilyTreeImporter.ImportAll();
				return true;
			}
			catch (Exception e)
			{
				// Any exception from opening, parsing or ImportAll ends up here; it is logged, and
				// the partly filled tree is reset before being dropped.
				ReportingService.SubmitLog(e, true, null, null, null, null);
				object obj = FamilyTreeImporter.TreeData;
				if (obj != null)
				{
					((Telvozo.MyFamilyTree.DataCollection)obj).Reset();
				}
				FamilyTreeImporter.TreeData = null;
				return false;
			}
			finally
			{
				// The finally block also runs after return true, so the collections are emptied
				// and the stream closed on success as well as failure.
				FamilyTreeImporter.pageTitles.Clear();
				FamilyTreeImporter.RepositoryIds.Clear();
				FamilyTreeImporter.PersonIds.Clear();
				FamilyTreeImporter.MediaIds.Clear();
				FamilyTreeImporter.byteIndex.Clear();
				FamilyTreeImporter.individuals.Clear();
				FamilyTreeImporter.families.Clear();
				FamilyTreeImporter.recordLinks.Clear();
				FamilyTreeImporter.spouseLinks.Clear();
				FamilyTreeImporter.citations.Clear();
				FamilyTreeImporter.linkRecords.Clear();
				FamilyTreeImporter.sources.Clear();
				FamilyTreeImporter.repositories.Clear();
				FamilyTreeImporter.events.Clear();
				FamilyTreeImporter.titles.Clear();
				FamilyTreeImporter.submitterRecords.Clear();
				FamilyTreeImporter.mediaFiles.Clear();
				FamilyTreeImporter.textFragments.Clear();
				FamilyTreeImporter.associations.Clear();
				FamilyTreeImporter.categoryRecords.Clear();
				FamilyTreeImporter.tasks.Clear();
				FamilyTreeImporter.TreeData = null;
				FamilyTreeImporter.sourcePath = null;
				// Gives ReadPersonFields a new object to fill on the next call.
				FamilyTreeImporter.authorInfo = new Registry2.ContactInfo();
				object stream = FamilyTreeImporter.fileStream;
				if (stream != null)
				{
					((Stream)stream).Dispose();
				}
				FamilyTreeImporter.fileStream = null;
				FamilyTreeImporter.fileLength = 0L;
				FamilyTreeImporter.ReleaseSyncLock(FamilyTreeImporter.syncLock);
				FamilyTreeImporter.MediaPaths = null;
			}
		}

		/// <summary>
		/// Each author field is a fixed-width UTF-8 slot at an absolute header offset. Five 61-byte
		/// slots run back to back from 524 to 828.
		/// </summary>
		private static void ReadPersonFields()
		{
			byte[] array = new byte[10240];
			((Stream)FamilyTreeImporter.fileStream).Seek(0L, SeekOrigin.Begin);
			((Stream)FamilyTreeImporter.fileStream).Read(array, 0, 10240);
			FamilyTreeImporter.SetAuthorName(FamilyTreeImporter.authorInfo, ByteOrderReader.ReadUtf8String(array, 524, 61, 0, 0));
			FamilyTreeImporter.SetAuthorCompany(FamilyTreeImporter.authorInfo, ByteOrderReader.ReadUtf8String(array, 585, 61, 0, 0));
			((Registry2.ContactInfo)FamilyTreeImporter.authorInfo).Address1 = (string)ByteOrderReader.ReadUtf8String(array, 646, 61, 0, 0);
			((Registry2.ContactInfo)FamilyTreeImporter.authorInfo).Address2 = (string)ByteOrderReader.ReadUtf8String(array, 707, 61, 0, 0);
			FamilyTreeImporter.SetAuthorCity(FamilyTreeImporter.authorInfo, ByteOrderReader.ReadUtf8String(array, 768, 61, 0, 0));
			((Registry2.ContactInfo)FamilyTreeImporter.authorInfo).SetPostalCode((string)ByteOrderReader.ReadUtf8String(array, 890, 61, 0, 0));
			// The phone slot is 26 bytes (951–976), followed by the 13-byte AFN slot (977–989) and
			// the 61-byte email slot from 990.
			FamilyTreeImporter.SetAuthorPhone(FamilyTreeImporter.authorInfo, ByteOrderReader.ReadUtf8String(array, 951, 26, 0, 0));
			((Registry2.ContactInfo)FamilyTreeImporter.authorInfo).AFN = ByteOrderReader.ReadUtf8String(array, 977, 13, 0, 0);
			FamilyTreeImporter.SetAuthorEmail(FamilyTreeImporter.authorInfo, ByteOrderReader.ReadUtf8String(array, 990, 61, 0, 0));
			ByteOrderReader.ReadUtf8String(array, 1053, 256, 0, 0);
			((Stream)FamilyTreeImporter.fileStream).Seek(0L, SeekOrigin.Begin);
		}

		/// <summary>
		/// The chunk count is (fileLength − 10240) / 67108864 + 1. A file with 100000 bytes after
		/// the header gives 0 + 1 = 1 chunk at 10240, producing keys 0–8191. A 5000-byte file gives
		/// −5240 / 67108864, which C# truncates to 0, so num is 1. The loop then breaks at once
		/// because 10240 ≥ 5000, byteIndex stays empty, and LoadFile dispatches nothing.
		/// </summary>
		private static void BuildBlockIndex()
		{
			int num = (int)((FamilyTreeImporter.fileLength - 10240L) / 67108864L) + 1;
			int key = 0;
			FamilyTreeImporter.byteIndex = new Dictionary<int, int>(num);
			byte[] array = new byte[8192];
			for (int i = 0; i < num; i++)
			{
				// Chunk i starts at 10240 + i × 8192, so the chunks lie back to back after the
				// header.
				int num2 = 10240 + i * 8192;
				if (num2 >= FamilyTreeImporter.fileLength)
				{
					break;
				}
				((Stream)FamilyTreeImporter.fileStream).Seek(num2, SeekOrigin.Begin);
				((Stream)FamilyTreeImporter.fileStream).Read(array, 0, 8192);
				byte[] array2 = array;
				int num3 = 0;
				while (num3 < array2.Length)
				{
					byte b = array2[num3];
					// Keys keep counting across chunks (the first byte of chunk 1 gets key 8192),
					// so Add never meets a duplicate key.
					FamilyTreeImporter.byteIndex.Add(key, (int)b);
					key++;
					num3++;
				}
			}
		}

		/// <summary>
		/// Fills tasks with TaskRecord objects from 92-byte records. An 8192-byte buffer yields 89
		/// records, and its last 4 bytes are ignored. Within each record, bytes 56–59 and 64–91 are
		/// not read.
		/// </summary>
		private static void ReadEventRecords(object a)
		{
			int num = ((byte[])a).Length / 92;
			for (int i = 0; i < num; i++)
			{
				Registry2.TaskRecord task = new Registry2.TaskRecord();
				task.Type = ByteOrderReader.ReadUtf8String((byte[])a, 0, 1, i, 92);
				// Flags at bytes 1 and 3 are true only when the byte is exactly 1; any other
				// value, 2 included, gives false.
				FamilyTreeImporter.SetTaskCompleted(task, ByteOrderReader.ReadByte((byte[])a, 1, i, 92) == 1);
				task.Priority = ByteOrderReader.ReadByte((byte[])a, 2, i, 92);
				FamilyTreeImporter.SetTaskPrivate(task, ByteOrderReader.ReadByte((byte[])a, 3, i, 92) == 1);
				FamilyTreeImporter.SetTaskId(task, ByteOrderReader.ReadInt32((byte[])a, 4, i, 92));
				FamilyTreeImporter.SetTaskPersonId(task, ByteOrderReader.ReadInt32((byte[])a, 8, i, 92));
				FamilyTreeImporter.SetTaskFamilyId(task, ByteOrderReader.ReadInt32((byte[])a, 12, i, 92));
				task.Item = ByteOrderReader.ReadInt32((byte[])a, 16, i, 92);
				task.Date = (Registry2.FuzzyDate)FamilyTreeImporter.ReadDate(a, 20, i, 92);
				// The three dates at 20, 26 and 32 are all read with ReadDate.
				FamilyTreeImporter.SetTaskDueDate(task, FamilyTreeImporter.ReadDate(a, 26, i, 92));
				FamilyTreeImporter.SetTaskDoneDate(task, FamilyTreeImporter.ReadDate(a, 32, i, 92));
				task.Category = ByteOrderReader.ReadInt32((byte[])a, 40, i, 92);
				FamilyTreeImporter.SetTaskOwnerId(task, ByteOrderReader.ReadInt32((byte[])a, 44, i, 92));
				FamilyTreeImporter.SetTaskCategoryId(task, ByteOrderReader.ReadInt32((byte[])a, 48, i, 92));
				FamilyTreeImporter.SetTaskNoteId(task, ByteOrderReader.ReadInt32((byte[])a, 52, i, 92));
				task.Location = ByteOrderReader.ReadInt32((byte[])a, 60, i, 92);
				FamilyTreeImporter.tasks.Add(task);
			}
		}

		/// <summary>
		/// Uses 16-byte records, so an 8192-byte buffer yields 512 of them. Only the Int32 at
		/// offset 8 is kept.
		/// </summary>
		private static void ReadCategoryRecords(object a)
		{
			int num = ((byte[])a).Length / 16;
			for (int i = 0; i < num; i++)
			{
				Registry2.Classification item = new Registry2.Classification();
				item.Category = ByteOrderReader.ReadInt32((byte[])a, 8, i, 16);
				FamilyTreeImporter.categoryRecords.Add(item);
			}
		}

		/// <summary>
		/// Builds Association2 items from 32-byte records, 256 per 8192-byte buffer. Byte 0 is read
		/// as a one-byte string, Int32 fields are read at 4, 8, 12 and 16, and bytes 20–31 are not
		/// read.
		/// </summary>
		private static void ReadFlaggedRecords(object a)
		{
			int num = ((byte[])a).Length / 32;
			for (int i = 0; i < num; i++)
			{
				Registry2.Association2 item = new Registry2.Association2();
				item.Type = ByteOrderReader.ReadUtf8String((byte[])a, 0, 1, i, 32);
				FamilyTreeImporter.SetAssociationFirstId(item, ByteOrderReader.ReadInt32((byte[])a, 4, i, 32));
				item.Flag2 = ByteOrderReader.ReadInt32((byte[])a, 8, i, 32);
				FamilyTreeImporter.SetAssociationSecondId(item, ByteOrderReader.ReadInt32((byte[])a, 12, i, 32));
				FamilyTreeImporter.SetAssociationKind(item, ByteOrderReader.ReadInt32((byte[])a, 16, i, 32));
				FamilyTreeImporter.associations.Add(item);
			}
		}

		/// <summary>
		/// Uses 40-byte records, so an 8192-byte buffer yields 204 of them, and its last 32 bytes
		/// are ignored. Nine Int32 fields are read at offsets 4 through 36 in steps of 4, and bytes
		/// 0–3 of each record are not read.
		/// </summary>
		private static void ReadLinkRecords(object a)
		{
			int num = ((byte[])a).Length / 40;
			for (int i = 0; i < num; i++)
			{
				Registry2.EventFlags value = new Registry2.EventFlags();
				FamilyTreeImporter.SetLinkOwnerId(value, ByteOrderReader.ReadInt32((byte[])a, 4, i, 40));
				FamilyTreeImporter.SetLinkTargetId(value, ByteOrderReader.ReadInt32((byte[])a, 8, i, 40));
				FamilyTreeImporter.SetLinkEventId(value, ByteOrderReader.ReadInt32((byte[])a, 12, i, 40));
				FamilyTreeImporter.SetLinkSourceId(value, ByteOrderReader.ReadInt32((byte[])a, 16, i, 40));
				FamilyTreeImporter.SetLinkPlaceId(value, ByteOrderReader.ReadInt32((byte[])a, 20, i, 40));
				FamilyTreeImporter.SetLinkDateId(value, ByteOrderReader.ReadInt32((byte[])a, 24, i, 40));
				FamilyTreeImporter.SetLinkRoleId(value, ByteOrderReader.ReadInt32((byte[])a, 28, i, 40));
				FamilyTreeImporter.SetLinkNoteId(value, ByteOrderReader.ReadInt32((byte[])a, 32, i, 40));
				FamilyTreeImporter.SetLinkOrder(value, ByteOrderReader.ReadInt32((byte[])a, 36, i, 40));
				FamilyTreeImporter.linkRecords.Add(value);
			}
		}
	}
}
