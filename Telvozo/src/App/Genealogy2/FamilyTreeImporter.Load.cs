/*
 * Turns the importer's binary input into objects. Byte arrays are cut into fixed-size records and
 * decoded into registry objects, which go into shared static lists such as titles,
 * submitterRecords and mediaFiles. Registry data for tasks, sources and the author is then turned
 * into family tree objects and added to TreeData. All of this works through static state: text ids
 * resolve through textFragments, and cross-references go through the RepositoryIds, PersonIds and
 * pageTitles maps. ReadSources fills pageTitles and ReadTasks reads it, so task source links only
 * appear when sources are read first.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using App.Binary;
using Genealogy5;
using Localization3;
using StringExtensions;

namespace App.Genealogy2
{
	internal partial class FamilyTreeImporter
	{
		#region Static

		#region Load

		/// <summary>
		/// Reads 60-byte title records. Integer division drops a trailing partial record, and an
		/// empty array yields none. A non-byte[] argument throws InvalidCastException at the casts.
		/// Each field sits at offset plus n times 60, the addressing ReadDate spells out; bytes 49
		/// to 59 are not read.
		/// </summary>
		private static void ReadTitleRecords(object data)
		{
			for (
				int n = 0;
				n < ((Array)data).Length / 60;
				n++)
			{
				Registry2.TitleRecord message = new Registry2.TitleRecord();
				SetTitleSlotA(message, ByteOrderReader.ReadInt32((byte[])data, 0, n, 60));
				SetTitleSlotB(message, ByteOrderReader.ReadInt32((byte[])data, 4, n, 60));
				SetTitleSlotC(message, ByteOrderReader.ReadInt32((byte[])data, 8, n, 60));
				message.Flag1 = ByteOrderReader.ReadInt32((byte[])data, 12, n, 60);
				SetTitleSlotD(message, ByteOrderReader.ReadInt32((byte[])data, 16, n, 60));
				SetTitleSlotE(message, ByteOrderReader.ReadInt32((byte[])data, 20, n, 60));
				SetTitleText(message, ByteOrderReader.ReadUtf8String((byte[])data, 24, 9, n, 60));
				SetTitleShortText(message, ByteOrderReader.ReadUtf8String((byte[])data, 24, 2, n, 60));
				message.SetTitleNote(ByteOrderReader.ReadUtf8String((byte[])data, 24, 6, n, 60));
				SetTitleKind(message, ByteOrderReader.ReadByte((byte[])data, 44, n, 60));
				// FlagA and FlagB are true only for a byte of exactly 1, so a value such as 2
				// reads as false.
				SetTitleFlagA(message, ByteOrderReader.ReadByte((byte[])data, 45, n, 60) == 1);
				SetTitleCode(message, ByteOrderReader.ReadUtf8String((byte[])data, 46, 1, n, 60));
				SetTitleFlagB(message, ByteOrderReader.ReadByte((byte[])data, 47, n, 60) == 1);
				// FlagC has the opposite sense: it is true only when its byte is zero.
				SetTitleFlagC(message, ByteOrderReader.ReadByte((byte[])data, 48, n, 60) == 0);
				titles.Add(message);
			}
		}

		/// <summary>
		/// Reads 52-byte submitter records: eleven 32-bit fields at offsets 0 through 40. Bytes 44
		/// to 51 of each record are not read.
		/// </summary>
		private static void ReadSubmitterRecords(object data)
		{
			for (int n = 0; n < ((Array)data).Length / 52; n++)
			{
				Registry2.SubmitterRecord message = new Registry2.SubmitterRecord();
				message.Id = ByteOrderReader.ReadInt32((byte[])data, 0, n, 52);
				message.SetOrdinal(ByteOrderReader.ReadInt32((byte[])data, 4, n, 52));
				SetContactSlotF(message, ByteOrderReader.ReadInt32((byte[])data, 8, n, 52));
				SetContactSlotA(message, ByteOrderReader.ReadInt32((byte[])data, 12, n, 52));
				SetContactSlotB(message, ByteOrderReader.ReadInt32((byte[])data, 16, n, 52));
				SetContactSlotC(message, ByteOrderReader.ReadInt32((byte[])data, 20, n, 52));
				SetContactSlotD(message, ByteOrderReader.ReadInt32((byte[])data, 24, n, 52));
				message.SetCitation(ByteOrderReader.ReadInt32((byte[])data, 28, n, 52));
				SetContactPhone(message, ByteOrderReader.ReadInt32((byte[])data, 32, n, 52));
				message.Email = ByteOrderReader.ReadInt32((byte[])data, 36, n, 52);
				SetContactSlotE(message, ByteOrderReader.ReadInt32((byte[])data, 40, n, 52));
				submitterRecords.Add(message);
			}
		}

		/// <summary>
		/// Reads 64-byte media records: six 32-bit fields, a one-byte type string at 28, a link
		/// byte, a packed flag byte, then six 16-bit values at 32 to 42.
		/// </summary>
		private static void ReadMedia(object data)
		{
			for (int n = 0; n < ((Array)data).Length / 64; n++)
			{
				Registry2.MediaFile message = new Registry2.MediaFile();
				SetMediaSlotA(message, ByteOrderReader.ReadInt32((byte[])data, 0, n, 64));
				SetMediaSlotB(message, ByteOrderReader.ReadInt32((byte[])data, 4, n, 64));
				SetMediaSlotC(message, ByteOrderReader.ReadInt32((byte[])data, 8, n, 64));
				message.FileName = ByteOrderReader.ReadInt32((byte[])data, 12, n, 64);
				SetMediaCaption(message, ByteOrderReader.ReadInt32((byte[])data, 16, n, 64));
				SetMediaDescription(message, ByteOrderReader.ReadInt32((byte[])data, 20, n, 64));
				message.SetDescriptionOrdinal(ByteOrderReader.ReadInt32((byte[])data, 24, n, 64));
				SetMediaMultimediaType(message, ByteOrderReader.ReadUtf8String((byte[])data, 28, 1, n, 64));
				message.LinkType = ByteOrderReader.ReadByte((byte[])data, 29, n, 64);
				byte b = ByteOrderReader.ReadByte((byte[])data, 30, n, 64);
				// Bits 5 and 6 of the flag byte hold the rotation step from 0 to 3; bits 3, 4 and 7
				// are separate flags, so the rank mask must not overlap them.
				message.SetRank((b & 0x60) >> 5);
				// Example: a flag byte of 0x98 gives rank 0, since bits 5 and 6 are clear, and
				// sets the flags tested at bits 3, 4 and 7.
				SetMediaFlagA(message, IsBitSet(b, 3));
				SetMediaFlagB(message, IsBitSet(b, 4));
				SetMediaIsPrimary(message, IsBitSet(b, 7));
				SetMediaWidth(message, ByteOrderReader.ReadInt16((byte[])data, 32, n, 64));
				message.Height = ByteOrderReader.ReadInt16((byte[])data, 34, n, 64);
				SetMediaSlotD(message, ByteOrderReader.ReadInt16((byte[])data, 36, n, 64));
				SetMediaSlotE(message, ByteOrderReader.ReadInt16((byte[])data, 38, n, 64));
				SetMediaSlotF(message, ByteOrderReader.ReadInt16((byte[])data, 40, n, 64));
				SetMediaSlotG(message, ByteOrderReader.ReadInt16((byte[])data, 42, n, 64));
				mediaFiles.Add(message);
			}
		}

		/// <summary>
		/// Writes a fixed 8192-byte block after a 10240-byte leading area. For example, block 2
		/// lands at 10240 + 16384 = 26624. The int offset only fits for block indexes up to 262142.
		/// The write count is always 8192, whatever the buffer's length.
		/// </summary>
		private static void WriteBlock(int blockIndex, object buffer)
		{
			SeekStream(fileStream, 10240 + blockIndex * 8192, SeekOrigin.Begin);
			WriteStream(fileStream, buffer, 0, 8192);
		}

		/// <summary>
		/// Runs the import steps in a fixed order, with RunStepFive before RunStepFour. ReadSources
		/// consults RepositoryIds, so it comes after ImportRepositories.
		/// </summary>
		private static void ImportAll()
		{
			RunStepOne();
			RunStepTwo();
			ImportRepositories();
			ReadSources();
			RunStepThree();
			RunStepFive();
			RunStepFour();
		}

		/// <summary>
		/// Converts each task record into a Task and adds it to TreeData's task collection. Records
		/// with an id of zero or less are skipped.
		/// </summary>
		private static void ReadTasks()
		{
			foreach (Registry2.TaskRecord rawTaskData in tasks)
			{
				FilterState filter = new FilterState();
				// Tasks with a zero or negative id have no association row and are skipped before
				// associations is indexed.
				if (GetTaskId(rawTaskData) <= 0)
					continue;

				Telvozo.MyFamilyTree.Task message = new Telvozo.MyFamilyTree.Task();
				SetTaskTitle(message, LookupText(GetTaskItem(rawTaskData)));
				SetTaskOpenDate(message, ConvertDate(rawTaskData.Date));
				message.ReviewDate = (Telvozo.MyFamilyTree.CustomDate)ConvertDateToObject(rawTaskData.GetDueDate());
				SetTaskClosedDate(message, ConvertDateToObject(GetTaskDetails(rawTaskData)));
				SetTaskDescription(message, ConvertNote(GetTaskNote(rawTaskData)));
				SetTaskResults(message, BuildNoteText(GetTaskComment(rawTaskData)));
				SetTaskLocation(message, LookupText(rawTaskData.Location));

				// A unique id is attached only when its looked-up text is not blank.
				string uniqueId = LookupText(GetTaskSlotI(rawTaskData));
				if (!string.IsNullOrWhiteSpace(uniqueId))
				{
					Telvozo.MyFamilyTree.CustomUniqueId customId = new Telvozo.MyFamilyTree.CustomUniqueId();
					SetUniqueIdValue(customId, uniqueId);
					SetUniqueIdType(customId, GetString(78834));
					message.CustomIds.Add(customId);
				}

				SetTaskStatus(message, GetTaskIsCompleted(rawTaskData)
					? Telvozo.MyFamilyTree.TaskStatus.Completed
					: Telvozo.MyFamilyTree.TaskStatus.Open);
				// Priority is always stored as Custom, with the raw code as invariant-culture
				// text; for example, code 3 becomes "3".
				SetTaskPriority(message, Telvozo.MyFamilyTree.TaskPriority.Custom);
				SetTaskCustomPriority(message, GetTaskPriorityCode(rawTaskData).ToString(CultureInfo.InvariantCulture));
				if (GetTaskCategoryCode(rawTaskData) > 0)
					SetTaskCategory(message, LookupText(categoryRecords[rawTaskData.Category - 1].Category));

				// The task id is one-based into associations; the association at that position supplies
				// the item count, and every association with the same count is linked to this
				// task.
				filter.Target = GetItemCount(associations[GetTaskId(rawTaskData) - 1]);
				foreach (Registry2.Association2 reference in associations.Where(filter.MatchesItemCount))
					if (PersonIds.TryGetValue(reference.PersonId, out string personId))
						message.People.Add(personId);

				if (RepositoryIds.TryGetValue(GetTaskRepository(rawTaskData), out string repositoryId))
					SetTaskRepositoryId(message, repositoryId);

				// pageTitles is keyed by one-based source position, so a task has no source link
				// unless ReadSources has run first.
				if (pageTitles.TryGetValue(rawTaskData.Source, out string sourceId))
					SetTaskSourceId(message, sourceId);

				((Telvozo.MyFamilyTree.DataCollection)TreeData).TaskCollection.Add(message);
			}
		}

		/// <summary>
		/// Builds one Author, marked primary, from authorInfo and adds it to TreeData's author
		/// collection.
		/// </summary>
		private static void ReadAuthor()
		{
			Telvozo.MyFamilyTree.Author Author = new Telvozo.MyFamilyTree.Author();
			SetAuthorIsPrimary(Author, true);
			// Trim strips whitespace from both ends of the joined name.
			Author.Name = ((string)JoinStrings(GetString(19724), new string[] { (string)GetAuthorSlotG(authorInfo), (string)GetAuthorSurname(authorInfo) })).Trim();
			SetAddressDetails(GetAuthorAddress(Author), StringHelpers.JoinNonBlankValues(StringTable.GetString(20150), new string[] { (string)GetAuthorAddress1(authorInfo), (string)GetAuthorAddress2(authorInfo), ((Registry2.ContactInfo)authorInfo).GetCity(), (string)GetAuthorSlotQ(authorInfo) }));
			SetAddressPhone(Author.Address, GetAuthorPhone(authorInfo));
			SetAddressEmail(GetAuthorAddress(Author), ((Registry2.ContactInfo)authorInfo).Email);
			// An ancestral file number id is added only when that field is not blank.
			if (!string.IsNullOrWhiteSpace((string)GetAuthorAfn(authorInfo)))
			{
				Telvozo.MyFamilyTree.CustomUniqueId customId = new Telvozo.MyFamilyTree.CustomUniqueId();
				SetUniqueIdValue(customId, GetAuthorAfn(authorInfo));
				SetUniqueIdType(customId, StringTable.GetString(39072));
				SetUniqueIdKind(customId, Telvozo.MyFamilyTree.IdKind.AncestralFileNumber);
				Author.CustomIds.Add(customId);
			}
			((Collection<Telvozo.MyFamilyTree.Author>)GetAuthorCollection(TreeData)).Add(Author);
		}

		/// <summary>
		/// Converts non-extended source records into Source objects added to TreeData.
		/// </summary>
		private static void ReadSources()
		{
			int count = 0;

			foreach (Registry2.SourceRecord rawSourceData in sources)
			{
				count++;
				// The counter is bumped before extended records are skipped, so keys in pageTitles
				// stay equal to the record's one-based position in sources, the same numbering tasks
				// use to refer to a source.
				if (rawSourceData.GetIsExtended()) continue;

				Telvozo.MyFamilyTree.Source source = new Telvozo.MyFamilyTree.Source();
				// The new Source's base id is recorded before its fields are set, so tasks can
				// refer to it by position.
				pageTitles.Add(count, (string)GetObjectBaseId(source));
				SetSourceAuthor(source, LookupText(rawSourceData.Author));
				SetSourceTitle(source, LookupText(GetSourceTitleCode(rawSourceData)));
				SetSourcePublisher(source, LookupText(GetSourcePublisherCode(rawSourceData)));
				source.Abbreviation = LookupText(GetSourceShortTitle(rawSourceData));
				SetSourceActualText(source, BuildFlatNote(GetSourceActualTextCode(rawSourceData)));
				((Telvozo.MyFamilyTree.NoteCollection)GetSourceNotes(source)).Add(CreateNote(GetSourceComments(rawSourceData)));

				// A repository citation is added only when the repository code resolves in
				// RepositoryIds.
				if (RepositoryIds.TryGetValue(GetSourceRepository(rawSourceData), out string repositoryReference))
				{
					Telvozo.MyFamilyTree.SourceRepositoryCitation repository = new Telvozo.MyFamilyTree.SourceRepositoryCitation();
					SetCitationRepository(repository, repositoryReference);
					repository.CallNumber = LookupText(GetSourceCallNumber(rawSourceData));
					source.Repositories.Add(repository);
				}

				AttachMediaTo(GetSourceMultimedia(rawSourceData), source);
				((Telvozo.MyFamilyTree.DataCollection)TreeData).SourceCollection.Add(source);
			}
		}

		#endregion

		#endregion

		#region Private

		/// <summary>
		/// Decodes a packed date at offset plus size times index. A leading 16-bit value of 0 or 1
		/// is a marker: 0 reads a count byte at +2, and 1 reads a 32-bit text reference at +2. Any
		/// other value is taken as year times eight.
		/// </summary>
		private static Registry2.FuzzyDate ReadDate(object data, int offset, int index, int size)
		{
			int position = offset + size * index;
			Registry2.FuzzyDate item = new Registry2.FuzzyDate();
			short kind = ByteOrderReader.ReadInt16((byte[])data, position, 0, 1);
			if (kind == 0)
			{
				item.SetCount(ByteOrderReader.ReadByte((byte[])data, position, 2, 1));
				return item;
			}
			if (kind == 1)
			{
				SetDateIsText(item, true);
				SetDateSlotA(item, ByteOrderReader.ReadInt32((byte[])data, position, 2, 1));
				return item;
			}

			// Example: a raw value of 15973 gives 1996.625, so the year is 1996 and the flag is
			// set; 15968 gives exactly 1996, so the flag stays clear.
			double exp = ByteOrderReader.ReadInt16((byte[])data, position, 0, 1) / 8d;
			item.Year = (int)FloorValue(exp);
			SetDateFlag(item, exp - (int)FloorValue(exp) != 0d);
			// Month and day bytes are also stored times eight; integer division turns 40 into
			// month 5.
			SetDateMonth(item, ByteOrderReader.ReadByte((byte[])data, position, 2, 1) / 8);
			item.Day = ByteOrderReader.ReadByte((byte[])data, position, 3, 1) / 8;
			SetDateType(item, ByteOrderReader.ReadByte((byte[])data, position, 4, 1));
			SetDateSlotB(item, ByteOrderReader.ReadByte((byte[])data, position, 5, 1));
			// When slot C is positive, the date type read from +4 is overridden with 7.
			if (GetDateSlotC(item) > 0)
				SetDateType(item, 7);
			return item;
		}

		/// <summary>
		/// Resolves a text id through textFragments. A missing id, a null fragment or null text all
		/// give an empty string, never null.
		/// </summary>
		private static string LookupText(int index)
		{
			textFragments.TryGetValue(index, out Registry2.TextFragment fragment);
			return fragment?.Text ?? string.Empty;
		}

		/// <summary>
		/// Resolves four text ids and joins them with JoinNonBlankValues, using the separator
		/// string 39638.
		/// </summary>
		private static string FormatKey(int part1, int part2, int part3, int part4)
		{
			return StringHelpers.JoinNonBlankValues(StringTable.GetString(39638), new string[] { (string)LookupText(part1), (string)LookupText(part2), (string)LookupText(part3), (string)LookupText(part4) });
		}

		/// <summary>
		/// Joins three resolved name parts with the same separator the author's name uses.
		/// </summary>
		private static string GetName(int part1, int part2, int part3)
		{
			return StringHelpers.JoinNonBlankValues(GetString(19724), new string[] { (string)LookupText(part1), (string)LookupText(part2), (string)LookupText(part3) });
		}

		/// <summary>
		/// Maps quality codes 0 to 3 onto Weak through Excellent; any other value, negative ones
		/// included, gives Blank.
		/// </summary>
		private static Telvozo.MyFamilyTree.Quality ToQuality(int quality)
		{
			switch (quality)
			{
				case 0x00:
					return Telvozo.MyFamilyTree.Quality.Weak;
				case 0x01:
					return Telvozo.MyFamilyTree.Quality.Satisfactory;
				case 0x02:
					return Telvozo.MyFamilyTree.Quality.Good;
				case 0x03:
					return Telvozo.MyFamilyTree.Quality.Excellent;
				default:
					return Telvozo.MyFamilyTree.Quality.Blank;
			}
		}

		#endregion
	}
}
