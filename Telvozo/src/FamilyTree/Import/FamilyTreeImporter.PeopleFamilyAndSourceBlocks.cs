/*
 * Decodes flat byte tables into the importer's shared static collections: individuals, change-log
 * entries, families, links, child-link events, citations, sources, and text lines keyed by
 * absolute offset. Each fixed-width parser works out its record count by integer division of the
 * array length and ignores any trailing partial record. For each record it reads fields at fixed
 * offsets through ByteOrderReader, passing the record index and record width with each offset.
 * Every call adds to its collection rather than replacing it, and the adds follow file order.
 */
using System;
using App.Binary;
using Genealogy7;

namespace FamilyTree.Import
{
	internal partial class FamilyTreeImporter
	{
		/// <summary>
		/// Individual records are 542 bytes wide. For example, a 1,100-byte array yields 1100 / 542
		/// = 2 records, and its last 16 bytes are never read. Offsets that no call touches, such as
		/// 44–49, are skipped.
		/// </summary>
		private static void ParseIndividualRecords(byte[] data)
		{
			int num = 0;
			while (num < data.Length / 542)
			{
				GedcomFile.Individual individual = new GedcomFile.Individual();
				SetIndividualText0(individual, ByteOrderReader.ReadUtf8String(data, 0, 1, num, 542));
				// This is true only when the byte equals exactly 1; any other value, including 2
				// or 255, gives false.
				SetIndividualFlag1(individual, ByteOrderReader.ReadByte(data, 1, num, 542) == 1);
				individual.SetGeneration(ByteOrderReader.ReadByte(data, 2, num, 542));
				SetIndividualValue4(individual, ByteOrderReader.ReadInt32(data, 4, num, 542));
				SetIndividualValue8(individual, ByteOrderReader.ReadInt32(data, 8, num, 542));
				individual.SetOffset(ByteOrderReader.ReadInt32(data, 12, num, 542));
				SetIndividualValue16(individual, ByteOrderReader.ReadInt32(data, 16, num, 542));
				SetIndividualValue20(individual, ByteOrderReader.ReadInt32(data, 20, num, 542));
				// Fields read with ReadDate sit six bytes before the next field (24→30, 94→100,
				// 164→170), so each date spans six bytes of the record.
				SetIndividualDate24(individual, ReadDate(data, 24, num, 542));
				SetIndividualValue30(individual, ByteOrderReader.ReadInt32(data, 30, num, 542));
				SetIndividualValue34(individual, ByteOrderReader.ReadInt32(data, 34, num, 542));
				SetIndividualValue38(individual, ByteOrderReader.ReadInt32(data, 38, num, 542));
				SetIndividualValue42(individual, ByteOrderReader.ReadInt32(data, 42, num, 542));
				SetIndividualValue50(individual, ByteOrderReader.ReadInt32(data, 50, num, 542));
				SetIndividualDate94(individual, ReadDate(data, 94, num, 542));
				individual.SetOrdinal(ByteOrderReader.ReadInt32(data, 100, num, 542));
				individual.SetReserved(ByteOrderReader.ReadInt32(data, 104, num, 542));
				SetIndividualValue108(individual, ByteOrderReader.ReadInt32(data, 108, num, 542));
				SetIndividualValue112(individual, ByteOrderReader.ReadInt32(data, 112, num, 542));
				SetIndividualValue120(individual, ByteOrderReader.ReadInt32(data, 120, num, 542));
				SetIndividualDate164(individual, ReadDate(data, 164, num, 542));
				SetIndividualValue170(individual, ByteOrderReader.ReadInt32(data, 170, num, 542));
				SetIndividualValue174(individual, ByteOrderReader.ReadInt32(data, 174, num, 542));
				SetIndividualValue178(individual, ByteOrderReader.ReadInt32(data, 178, num, 542));
				SetIndividualValue182(individual, ByteOrderReader.ReadInt32(data, 182, num, 542));
				SetIndividualValue190(individual, ByteOrderReader.ReadInt32(data, 190, num, 542));
				individual.SetUpdateDate(ReadDate(data, 234, num, 542));
				SetIndividualValue240(individual, ByteOrderReader.ReadInt32(data, 240, num, 542));
				SetIndividualValue244(individual, ByteOrderReader.ReadInt32(data, 244, num, 542));
				SetIndividualValue248(individual, ByteOrderReader.ReadInt32(data, 248, num, 542));
				SetIndividualValue252(individual, ByteOrderReader.ReadInt32(data, 252, num, 542));
				individual.SetPivot(ByteOrderReader.ReadInt32(data, 260, num, 542));
				SetIndividualDate304(individual, ReadDate(data, 304, num, 542));
				SetIndividualValue310(individual, ByteOrderReader.ReadInt32(data, 310, num, 542));
				SetIndividualValue314(individual, ByteOrderReader.ReadInt32(data, 314, num, 542));
				individual.SetLastSeen(ReadDate(data, 336, num, 542));
				SetIndividualValue342(individual, ByteOrderReader.ReadInt32(data, 342, num, 542));
				SetIndividualValue346(individual, ByteOrderReader.ReadInt32(data, 346, num, 542));
				SetIndividualValue384(individual, ByteOrderReader.ReadInt32(data, 384, num, 542));
				SetIndividualValue388(individual, ByteOrderReader.ReadInt32(data, 388, num, 542));
				SetIndividualValue392(individual, ByteOrderReader.ReadInt32(data, 392, num, 542));
				SetIndividualValue396(individual, ByteOrderReader.ReadInt32(data, 396, num, 542));
				SetIndividualValue400(individual, ByteOrderReader.ReadInt32(data, 400, num, 542));
				// ReadDateTime fields here are only four bytes apart (416 and 420), unlike the
				// six-byte ReadDate fields.
				individual.CreatedDate = ByteOrderReader.ReadDateTime(data, 416, num, 542);
				SetIndividualTimestamp420(individual, ByteOrderReader.ReadDateTime(data, 420, num, 542));
				SetIndividualValue432(individual, ByteOrderReader.ReadInt32(data, 432, num, 542));
				SetIndividualValue436(individual, ByteOrderReader.ReadInt32(data, 436, num, 542));
				SetIndividualValue440(individual, ByteOrderReader.ReadInt32(data, 440, num, 542));
				SetIndividualValue444(individual, ByteOrderReader.ReadInt32(data, 444, num, 542));
				individual.SetLimit(ByteOrderReader.ReadInt32(data, 448, num, 542));
				SetIndividualValue452(individual, ByteOrderReader.ReadInt32(data, 452, num, 542));
				SetIndividualValue456(individual, ByteOrderReader.ReadInt32(data, 456, num, 542));
				individual.SetLength(ByteOrderReader.ReadInt32(data, 460, num, 542));
				individual.SetPosition(ByteOrderReader.ReadInt32(data, 464, num, 542));
				SetIndividualValue472(individual, ByteOrderReader.ReadInt32(data, 472, num, 542));
				individual.SetScale(ByteOrderReader.ReadInt32(data, 484, num, 542));
				SetIndividualText488(individual, ByteOrderReader.ReadUtf8String(data, 488, 12, num, 542));
				// Only bits 0 and 1 of this byte are used. They become two separate booleans, and
				// the remaining bits are ignored.
				byte flags = ByteOrderReader.ReadByte(data, 493, num, 542);
				SetIndividualBit0(individual, IsBitSet(flags, 0));
				SetIndividualBit1(individual, IsBitSet(flags, 1));
				SetIndividualValue523(individual, ByteOrderReader.ReadInt32(data, 523, num, 542));
				individual.SetKind(ByteOrderReader.ReadInt32(data, 527, num, 542));
				// Because records are added in file order, an individual's position among those
				// added by this call equals its record index.
				individuals.Add(individual);
				num++;
			}
		}

		/// <summary>
		/// Change-log records are 860 bytes wide and go into dnaRecords. Each record contributes 64
		/// (int, short) pairs and 96 ints to the lists its object returns.
		/// </summary>
		private static void ParseDnaRecords(byte[] data)
		{
			int num = 0;
			while (num < data.Length / 860)
			{
				GedcomFile.ChangeLog changeLog = new GedcomFile.ChangeLog();
				SetChangeLogValue0(changeLog, ByteOrderReader.ReadInt32(data, 0, num, 860));
				SetChangeLogValue16(changeLog, ByteOrderReader.ReadInt32(data, 16, num, 860));
				SetChangeLogValue20(changeLog, ByteOrderReader.ReadInt32(data, 20, num, 860));
				SetChangeLogTimestamp24(changeLog, ByteOrderReader.ReadDateTime(data, 24, num, 860));
				changeLog.SetCeiling(ByteOrderReader.ReadInt32(data, 28, num, 860));
				// The pairs come from two parallel arrays: ints at 32..287 and shorts at 288..415.
				// Pair j takes the j-th element of each; for j = 3 that is the int at 44 and the
				// short at 294.
				int j = 0;
				while (j < 64)
				{
					int item = ByteOrderReader.ReadInt32(data, 32 + j * 4, num, 860);
					short item2 = ByteOrderReader.ReadInt16(data, 288 + j * 2, num, 860);
					changeLog.GetPairs().Add(Tuple.Create<int, short>(item, item2));
					j++;
				}
				// Offset 416 is the first byte after the short array ends at 415.
				SetChangeLogValue416(changeLog, ByteOrderReader.ReadInt32(data, 416, num, 860));
				SetChangeLogValue446(changeLog, ByteOrderReader.ReadInt32(data, 446, num, 860));
				SetChangeLogValue450(changeLog, ByteOrderReader.ReadInt32(data, 450, num, 860));
				changeLog.SetLastUpdated(ByteOrderReader.ReadDateTime(data, 454, num, 860));
				SetChangeLogValue458(changeLog, ByteOrderReader.ReadInt32(data, 458, num, 860));
				// The 96 ints occupy 462..845: the last one, k = 95, starts at 462 + 380 = 842, so
				// it ends just before the field at 846. For k = 10 the read is at 502.
				int k = 0;
				while (k < 96)
				{
					int item3 = ByteOrderReader.ReadInt32(data, 462 + k * 4, num, 860);
					changeLog.GetNumbers().Add(item3);
					k++;
				}
				SetChangeLogValue846(changeLog, ByteOrderReader.ReadInt32(data, 846, num, 860));
				dnaRecords.Add(changeLog);
				num++;
			}
		}

		private static void ParseFamilyRecords(byte[] data)
		{
			int num = 0;
			// Each entry is 166 bytes.
			while (num < data.Length / 166)
			{
				GedcomFile.Family2 family = new GedcomFile.Family2();
				SetFamilyText0(family, ByteOrderReader.ReadUtf8String(data, 0, 1, num, 166));
				// Byte 2 is a bit field. Bit 0 sets the archived state on its own, and bits 1, 2
				// and 3 collapse into one flag that is true if any of them is set. For example,
				// 0b0100 gives archived false and flag true.
				byte flags = ByteOrderReader.ReadByte(data, 2, num, 166);
				family.SetIsArchived(IsBitSet(flags, 0));
				bool flag = IsBitSet(flags, 1) || IsBitSet(flags, 2) || IsBitSet(flags, 3);
				SetFamilyFlag(family, flag);
				SetFamilyValue4(family, ByteOrderReader.ReadInt32(data, 4, num, 166));
				family.Wife = ByteOrderReader.ReadInt32(data, 8, num, 166);
				SetFamilyValue12(family, ByteOrderReader.ReadInt32(data, 12, num, 166));
				SetFamilyDate16(family, ReadDate(data, 16, num, 166));
				SetFamilyValue22(family, ByteOrderReader.ReadInt32(data, 22, num, 166));
				SetFamilyValue26(family, ByteOrderReader.ReadInt32(data, 26, num, 166));
				SetFamilyValue30(family, ByteOrderReader.ReadInt32(data, 30, num, 166));
				SetFamilyValue34(family, ByteOrderReader.ReadInt32(data, 34, num, 166));
				SetFamilyValue42(family, ByteOrderReader.ReadInt32(data, 42, num, 166));
				SetFamilyDate86(family, ReadDate(data, 86, num, 166));
				family.SetTally(ByteOrderReader.ReadInt32(data, 92, num, 166));
				SetFamilyValue96(family, ByteOrderReader.ReadInt32(data, 96, num, 166));
				SetFamilyValue126(family, ByteOrderReader.ReadInt32(data, 126, num, 166));
				SetFamilyValue130(family, ByteOrderReader.ReadInt32(data, 130, num, 166));
				family.Citation = ByteOrderReader.ReadInt32(data, 134, num, 166);
				SetFamilyTimestamp142(family, ByteOrderReader.ReadDateTime(data, 142, num, 166));
				familyRecords.Add(family);
				num++;
			}
		}

		/// <summary>
		/// Link records are 255 bytes wide. The 238-character text starting at offset 17 runs
		/// through byte 254, the record's last byte.
		/// </summary>
		private static void ParseLinkRecords(byte[] data)
		{
			int num = 0;
			while (num < data.Length / 255)
			{
				GedcomFile.LinkRecord link = new GedcomFile.LinkRecord();
				link.Tag = ByteOrderReader.ReadUtf8String(data, 0, 4, num, 255);
				link.SetLinkId(ByteOrderReader.ReadInt32(data, 4, num, 255));
				SetLinkValue8(link, ByteOrderReader.ReadInt32(data, 8, num, 255));
				link.Link = ByteOrderReader.ReadInt32(data, 12, num, 255);
				link.LinkType = ByteOrderReader.ReadUtf8String(data, 16, 1, num, 255);
				SetLinkText17(link, ByteOrderReader.ReadUtf8String(data, 17, 238, num, 255));
				linkRecords.Add(link);
				num++;
			}
		}

		/// <summary>
		/// This scans a variable-length block rather than fixed records. Each entry has a 19-byte
		/// header that is not read, followed by text up to the next zero byte. A data value that is
		/// not a byte[] fails at the casts.
		/// </summary>
		private static void ParseDataBlocks(object data, int blockIndex)
		{
			// This is the base added to each entry's start to form its key. For blockIndex 1 the
			// base is 10240 + 8192 = 18432, so an entry starting at byte 40 is keyed 18472.
			int num = 10240 + blockIndex * 8192;
			int i = 0;
			// The loop runs only while at least 20 bytes remain from i, enough for a header plus
			// one byte. An array of 19 bytes or fewer produces nothing.
			while (i < ((Array)data).Length - 19)
			{
				int start = i;
				i += 19;
				// The scan stops at a zero byte or at the end of the array, so text without a
				// terminator is still taken up to the end.
				while (i < ((Array)data).Length && ((byte[])data)[i] > 0)
				{
					i++;
				}
				// Worked example: an entry at 0 with nonzero bytes 19..23 and a zero at 24 leaves
				// i = 24, so length = 24 − 0 − 19 = 5.
				int length = i - start - 19;
				// An entry whose terminator follows the header directly has length 0. It is not
				// stored, but its bytes are still consumed.
				if (length > 0)
				{
					GedcomFile.TextLine line = new GedcomFile.TextLine();
					SetLineText(line, ByteOrderReader.ReadUtf8String((byte[])data, start + 19, length, 0, 0));
					blocksByOffset.Add(start + num, line);
				}
				// This step passes over the zero terminator, so the next entry's header starts
				// right after it.
				i++;
			}
		}

		/// <summary>
		/// Child-link records are 60 bytes wide and become FamilyEvent objects in childLinks. Bytes
		/// 0, 1 and 2 are each read as one-character strings.
		/// </summary>
		private static void ParseChildLinkRecords(byte[] data)
		{
			int num = 0;
			while (num < data.Length / 60)
			{
				GedcomFile.FamilyEvent familyEvent = new GedcomFile.FamilyEvent();
				familyEvent.SetPlace(ByteOrderReader.ReadUtf8String(data, 0, 1, num, 60));
				SetEventText1(familyEvent, ByteOrderReader.ReadUtf8String(data, 1, 1, num, 60));
				SetEventText2(familyEvent, ByteOrderReader.ReadUtf8String(data, 2, 1, num, 60));
				byte flags = ByteOrderReader.ReadByte(data, 3, num, 60);
				SetEventBit0(familyEvent, IsBitSet(flags, 0));
				SetEventBit1(familyEvent, IsBitSet(flags, 1));
				SetEventValue4(familyEvent, ByteOrderReader.ReadInt32(data, 4, num, 60));
				SetEventValue8(familyEvent, ByteOrderReader.ReadInt32(data, 8, num, 60));
				SetEventValue12(familyEvent, ByteOrderReader.ReadInt32(data, 12, num, 60));
				SetEventValue16(familyEvent, ByteOrderReader.ReadInt32(data, 16, num, 60));
				familyEvent.SetEventDate(ReadDate(data, 20, num, 60));
				SetEventValue26(familyEvent, ByteOrderReader.ReadInt32(data, 26, num, 60));
				SetEventValue30(familyEvent, ByteOrderReader.ReadInt32(data, 30, num, 60));
				// This flag is computed last, from the event's own getters, after all fields have
				// been set. It is true when the event number is zero, or when the event text
				// matches constant text 40406.
				bool flag = GetEventNumber(familyEvent) == 0 || TextEquals(GetEventText(familyEvent), GetConstantText(40406));
				SetEventFlag(familyEvent, flag);
				childLinks.Add(familyEvent);
				num++;
			}
		}

		/// <summary>
		/// Citation records are 64 bytes wide. Byte 0 is never read.
		/// </summary>
		private static void ParseCitationRecords(byte[] data)
		{
			int num = 0;
			while (num < data.Length / 64)
			{
				GedcomFile.CitationRecord citation = new GedcomFile.CitationRecord();
				// Byte 1 is read twice: once as a one-character string compared with constant text
				// 38602, where the flag is true when they differ, and once as a raw byte on the
				// next line.
				SetCitationFlag(citation, TextNotEquals(ByteOrderReader.ReadUtf8String(data, 1, 1, num, 64), GetConstantText(38602)));
				SetCitationByte1(citation, ByteOrderReader.ReadByte(data, 1, num, 64));
				SetCitationValue4(citation, ByteOrderReader.ReadInt32(data, 4, num, 64));
				SetCitationValue12(citation, ByteOrderReader.ReadInt32(data, 12, num, 64));
				citation.SetPage(ByteOrderReader.ReadInt32(data, 20, num, 64));
				SetCitationValue24(citation, ByteOrderReader.ReadInt32(data, 24, num, 64));
				SetCitationValue28(citation, ByteOrderReader.ReadInt32(data, 28, num, 64));
				citation.Comments = ByteOrderReader.ReadInt32(data, 32, num, 64);
				SetCitationValue36(citation, ByteOrderReader.ReadInt32(data, 36, num, 64));
				SetCitationDate40(citation, ReadDate(data, 40, num, 64));
				citationRecords.Add(citation);
				num++;
			}
		}

		/// <summary>
		/// Source records are 128 bytes wide, and their title, author and similar fields are stored
		/// as int32 values. Apart from byte 105, nothing past offset 63 is read.
		/// </summary>
		private static void ParseSourceRecords(byte[] data)
		{
			int num = 0;
			while (num < data.Length / 128)
			{
				GedcomFile.SourceRecord source = new GedcomFile.SourceRecord();
				SetSourceShortTitle(source, ByteOrderReader.ReadInt32(data, 0, num, 128));
				SetSourceRepository(source, ByteOrderReader.ReadInt32(data, 8, num, 128));
				SetSourceCallNumber(source, ByteOrderReader.ReadInt32(data, 12, num, 128));
				source.Author = ByteOrderReader.ReadInt32(data, 16, num, 128);
				SetSourceTitle(source, ByteOrderReader.ReadInt32(data, 20, num, 128));
				source.Publisher = ByteOrderReader.ReadInt32(data, 24, num, 128);
				SetSourceActualText(source, ByteOrderReader.ReadInt32(data, 28, num, 128));
				SetSourceComments(source, ByteOrderReader.ReadInt32(data, 32, num, 128));
				SetSourceMultimedia(source, ByteOrderReader.ReadInt32(data, 36, num, 128));
				source.SetPage(ByteOrderReader.ReadInt32(data, 56, num, 128));
				SetSourceSetting(source, ByteOrderReader.ReadInt32(data, 60, num, 128));
				// This completeness test compares byte 105 with the same constant text 38602 used
				// for the citation flag, and is true when they differ.
				source.SetIsComplete(TextNotEquals(ByteOrderReader.ReadUtf8String(data, 105, 1, num, 128), GetConstantText(38602)));
				Sources.Add(source);
				num++;
			}
		}
	}
}
