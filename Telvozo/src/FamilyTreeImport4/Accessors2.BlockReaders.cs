/*
 * Parses a binary file made of a 4096-byte header followed by 8192-byte pages. LoadHeader fills
 * the shared currentRecord from the header, and ReadBlock copies one page into a caller's buffer.
 * Each Read*Records method cuts such a byte array into fixed-size records, reads every field at a
 * constant offset inside the record, and appends the result to a static list. ReadIndexEntries
 * builds indexEntries, keyed by absolute file offset. GetText(int?), ComposeNames and GetName
 * resolve integer keys through it, so they only find entries from pages already indexed.
 */
using System;
using System.IO;
using App.Binary;
using ByteTools;
using Localization3;
using StringExtensions;

namespace FamilyTreeImport4
{
    internal partial class Accessors2
    {
        /// <summary>
        /// Builds one CitationRecord per 127-byte record; each read passes the field offset inside
        /// the record plus the record index, so the fields of record 2 begin at byte 254.
        /// </summary>
        private static void ReadEntryRecords(byte[] data)
        {
            int index = 0;
            // Integer division drops a trailing partial record: an 8192-byte page holds 64 records
            // (8128 bytes), and its last 64 bytes are never read.
            while (index < data.Length / 127)
            {
                CitationRecord record = new CitationRecord();
                // The one-byte string at offset 0 is compared with string table entry 38602;
                // because 38602 is an int literal, C# binds it to GetText(int) and not to the int?
                // overload that searches indexEntries.
                record.SetIsActive(AreStringsDifferent(ByteOrderReader.ReadUtf8String(data, 0, 1, index, 127), GetText(38602)));
                record.Text = ByteOrderReader.ReadInt32(data, 1, index, 127);
                record.SetText(ByteOrderReader.ReadUtf8String(data, 5, 91, index, 127));
                // The date fills bytes 97 to 102, matching the 6-byte layout decoded by
                // ReadDateRecord, and the next field starts at 103.
                record.Date = (DateValue)RunReadDateRecord(data, 97, index, 127);
                record.Comments = ByteOrderReader.ReadInt32(data, 103, index, 127);
                record.Multimedia = ByteOrderReader.ReadInt32(data, 107, index, 127);
                record.Source = ByteOrderReader.ReadInt32(data, 111, index, 127);
                record.SetRenewalCount(ByteOrderReader.ReadInt32(data, 115, index, 127));
                record.SetLoanCount(ByteOrderReader.ReadInt32(data, 119, index, 127));
                record.Person = ByteOrderReader.ReadInt32(data, 123, index, 127);
                citationRecords.Add(record);
                index++;
            }
        }

        /// <summary>
        /// Same scheme with 479-byte records appended to media; an 8192-byte page yields 17 records
        /// with 49 bytes left over.
        /// </summary>
        private static void ReadSectionRecords(byte[] data)
        {
            int index = 0;
            while (index < data.Length / 479)
            {
                SourceRecord record = new SourceRecord();
                // The string operator != compares contents, so the flag is true unless the first
                // byte's text equals entry 38602 exactly.
                record.SetIsAvailable((string)ByteOrderReader.ReadUtf8String(data, 0, 1, index, 479) != (string)GetText(38602));
                // Author and CallNumber are read as ASCII while Title and Subject are UTF-8; the
                // lengths are byte counts within the record.
                record.Author = ByteOrderReader.ReadAsciiString(data, 1, 121, index, 479);
                record.Title = ByteOrderReader.ReadUtf8String(data, 123, 121, index, 479);
                record.SetSubject(ByteOrderReader.ReadUtf8String(data, 245, 121, index, 479));
                record.CallNumber = ByteOrderReader.ReadAsciiString(data, 367, 91, index, 479);
                record.SetEdition(ByteOrderReader.ReadInt32(data, 459, index, 479));
                record.SetVolume(ByteOrderReader.ReadInt32(data, 471, index, 479));
                record.Repository = ByteOrderReader.ReadInt32(data, 475, index, 479);
                media.Add(record);
                index++;
            }
        }

        /// <summary>
        /// Reads 299-byte records into contacts, 27 per 8192-byte page; the Id at offset 287 is the
        /// last field read.
        /// </summary>
        private static void ReadContactRecords(byte[] data)
        {
            int index = 0;
            while (index < data.Length / 299)
            {
                RepositoryRecord record = new RepositoryRecord();
                record.SetIsPreferred(AreStringsDifferent(ByteOrderReader.ReadUtf8String(data, 0, 1, index, 299), GetText(38602)));
                record.Name = ByteOrderReader.ReadUtf8String(data, 1, 91, index, 299);
                record.Address1 = ByteOrderReader.ReadUtf8String(data, 93, 41, index, 299);
                record.Address2 = ByteOrderReader.ReadUtf8String(data, 135, 41, index, 299);
                record.SetEmail(ByteOrderReader.ReadAsciiString(data, 177, 41, index, 299));
                record.SetFax(ByteOrderReader.ReadUtf8String(data, 219, 41, index, 299));
                record.Phone = ByteOrderReader.ReadAsciiString(data, 261, 25, index, 299);
                record.Id = ByteOrderReader.ReadInt32(data, 287, index, 299);
                contacts.Add(record);
                index++;
            }
        }

        /// <summary>
        /// Reads 84-byte records into documents, 97 per 8192-byte page; Type and Private are
        /// one-byte strings, and both dates use the 6-byte layout, at 21 to 26 and 51 to 56.
        /// </summary>
        private static void ReadEventRecords(byte[] data)
        {
            int index = 0;
            while (index < data.Length / 84)
            {
                DocumentRecord record = new DocumentRecord();
                record.SetNumber(ByteOrderReader.ReadInt32(data, 0, index, 84));
                record.SetHoldCount(ByteOrderReader.ReadInt32(data, 4, index, 84));
                record.Id = ByteOrderReader.ReadInt32(data, 8, index, 84);
                record.Type = ByteOrderReader.ReadUtf8String(data, 12, 1, index, 84);
                record.Description = ByteOrderReader.ReadInt32(data, 13, index, 84);
                record.SetCopies(ByteOrderReader.ReadInt32(data, 17, index, 84));
                record.Date = (DateValue)RunReadDateRecord(data, 21, index, 84);
                record.SetDueDay(ByteOrderReader.ReadInt32(data, 27, index, 84));
                record.SetLateFee(ByteOrderReader.ReadInt32(data, 31, index, 84));
                record.SetPageCount(ByteOrderReader.ReadInt32(data, 35, index, 84));
                record.SetWeight(ByteOrderReader.ReadInt32(data, 39, index, 84));
                record.Citation = ByteOrderReader.ReadInt32(data, 47, index, 84);
                record.EndDate = (DateValue)RunReadDateRecord(data, 51, index, 84);
                record.Private = ByteOrderReader.ReadUtf8String(data, 65, 1, index, 84);
                documents.Add(record);
                index++;
            }
        }

        /// <summary>
        /// Reads 60-byte records into abbreviations, 136 per 8192-byte page; offsets 12 to 19 are
        /// skipped, and Year and the typed-value index are single bytes at 44 and 45.
        /// </summary>
        private static void ReadAbbreviationRecords(byte[] data)
        {
            int index = 0;
            while (index < data.Length / 60)
            {
                Abbreviation2 record = new Abbreviation2();
                record.Title = ByteOrderReader.ReadInt32(data, 0, index, 60);
                record.SetSequence(ByteOrderReader.ReadInt32(data, 4, index, 60));
                record.SetIssue(ByteOrderReader.ReadInt32(data, 8, index, 60));
                record.Id = ByteOrderReader.ReadInt32(data, 20, index, 60);
                record.ShortTitle = ByteOrderReader.ReadAsciiString(data, 24, 9, index, 60);
                record.Abbreviation = ByteOrderReader.ReadUtf8String(data, 34, 2, index, 60);
                record.SetPublisher(ByteOrderReader.ReadAsciiString(data, 37, 4, index, 60));
                record.SetYear(ByteOrderReader.ReadByte(data, 44, index, 60));
                SetTypedValueIndex(record, ByteOrderReader.ReadByte(data, 45, index, 60));
                SetTypedValueType(record, ByteOrderReader.ReadUtf8String(data, 46, 1, index, 60));
                abbreviations.Add(record);
                index++;
            }
        }

        /// <summary>
        /// Reads 96-byte records into addresses, 85 per 8192-byte page; the first field goes
        /// through CreateDateTime rather than ReadInt32, and the rest are 32-bit integers.
        /// </summary>
        private static void ReadMediaRecords(byte[] data, int page)
        {
            int index = 0;
            while (index < data.Length / 96)
            {
                EventRecord2 record = new EventRecord2();
                SetEventRecordDate(record, CreateDateTime(data, 0, index, 96));
                SetEventRecordEvent(record, ByteOrderReader.ReadInt32(data, 4, index, 96));
                record.Multimedia = ByteOrderReader.ReadInt32(data, 12, index, 96);
                record.SetSequence(ByteOrderReader.ReadInt32(data, 16, index, 96));
                SetEventRecordNickname(record, ByteOrderReader.ReadInt32(data, 20, index, 96));
                record.SetRank(ByteOrderReader.ReadInt32(data, 24, index, 96));
                record.SetLevel(ByteOrderReader.ReadInt32(data, 28, index, 96));
                SetEventRecordFlags(record, ByteOrderReader.ReadInt32(data, 32, index, 96));
                record.SetMask(ByteOrderReader.ReadInt32(data, 36, index, 96));
                SetEventRecordMode(record, ByteOrderReader.ReadInt32(data, 40, index, 96));
                SetEventRecordPriority(record, ByteOrderReader.ReadInt32(data, 52, index, 96));
                SetEventRecordStatus(record, ByteOrderReader.ReadInt32(data, 56, index, 96));
                SetEventRecordCount(record, ByteOrderReader.ReadInt32(data, 60, index, 96));
                SetEventRecordScore(record, ByteOrderReader.ReadInt32(data, 64, index, 96));
                addresses.Add(record);
                index++;
            }
        }

        /// <summary>
        /// Uses 52-byte records, 157 per 8192-byte page; bytes 0 to 3 of each record are not read.
        /// </summary>
        private static void ReadGroupRecords(byte[] data)
        {
            int index = 0;
            while (index < data.Length / 52)
            {
                AddressRecord record = new AddressRecord();
                SetAddressRecordGroupCode(record, ByteOrderReader.ReadInt32(data, 4, index, 52));
                SetAddressRecordSortKey(record, ByteOrderReader.ReadInt32(data, 8, index, 52));
                SetAddressRecordWeight(record, ByteOrderReader.ReadInt32(data, 12, index, 52));
                SetAddressRecordTier(record, ByteOrderReader.ReadInt32(data, 16, index, 52));
                record.SetSlot(ByteOrderReader.ReadInt32(data, 20, index, 52));
                SetAddressRecordBucket(record, ByteOrderReader.ReadInt32(data, 24, index, 52));
                record.SetRegion(ByteOrderReader.ReadInt32(data, 28, index, 52));
                SetAddressRecordPhone(record, ByteOrderReader.ReadInt32(data, 32, index, 52));
                SetAddressRecordEmail(record, ByteOrderReader.ReadInt32(data, 36, index, 52));
                SetAddressRecordMarker(record, ByteOrderReader.ReadInt32(data, 40, index, 52));
                // Records whose contact-info count is zero are dropped, so positions in
                // addressParts stop matching record indexes in the block: if record 3 is dropped,
                // record 4 takes its place.
                if (GetContactInfoCount(record) > 0)
                {
                    addressParts.Add(record);
                }
                index++;
            }
        }

        /// <summary>
        /// 64-byte records divide an 8192-byte page exactly into 128; bytes 0 to 27 hold 32-bit
        /// values, 28 to 30 single bytes, and 32 to 43 six 16-bit values.
        /// </summary>
        private static void ReadFileRecords(byte[] data)
        {
            int index = 0;
            while (index < data.Length / 64)
            {
                FileRecord record = new FileRecord();
                SetFileRecordAnchorX(record, ByteOrderReader.ReadInt32(data, 0, index, 64));
                SetFileRecordAnchorY(record, ByteOrderReader.ReadInt32(data, 4, index, 64));
                SetFileRecordOffsetX(record, ByteOrderReader.ReadInt32(data, 8, index, 64));
                record.FileName = ByteOrderReader.ReadInt32(data, 12, index, 64);
                SetFileRecordCaption(record, ByteOrderReader.ReadInt32(data, 16, index, 64));
                SetFileRecordDescription(record, ByteOrderReader.ReadInt32(data, 20, index, 64));
                SetFileRecordOffsetY(record, ByteOrderReader.ReadInt32(data, 24, index, 64));
                record.Type = ByteOrderReader.ReadUtf8String(data, 28, 1, index, 64);
                SetFileRecordLinkType(record, ByteOrderReader.ReadByte(data, 29, index, 64));
                byte flags = ByteOrderReader.ReadByte(data, 30, index, 64);
                // The rotation step is bits 5 and 6 of the flags byte, so it ranges from 0 to 3;
                // bit 7 is the primary marker. For example, 0xA8 gives step 1 with bit 3 set.
                SetFileRecordMarginLeft(record, (flags & 96) >> 5);
                // Bits 3 and 4 of the same flags byte give the locked and visible states; bits 0
                // to 2 are not consulted.
                record.SetIsLocked(ByteHelpers.TestBit(flags, 3));
                SetFileRecordIsVisible(record, TestByteFlag(flags, 4));
                SetFileRecordIsPrimary(record, TestByteFlag(flags, 7));
                SetFileRecordWidth(record, ByteOrderReader.ReadInt16(data, 32, index, 64));
                SetFileRecordHeight(record, ByteOrderReader.ReadInt16(data, 34, index, 64));
                SetFileRecordMarginTop(record, ByteOrderReader.ReadInt16(data, 36, index, 64));
                SetFileRecordPaddingTop(record, ByteOrderReader.ReadInt16(data, 38, index, 64));
                SetFileRecordPaddingLeft(record, ByteOrderReader.ReadInt16(data, 40, index, 64));
                SetFileRecordDepth(record, ByteOrderReader.ReadInt16(data, 42, index, 64));
                files.Add(record);
                index++;
            }
        }

        /// <summary>
        /// Reads the first 4096 bytes, which come before page 0 because ReadBlock starts pages at
        /// 4096, copies the root fields into currentRecord, and leaves the stream at position 0
        /// again.
        /// </summary>
        private static void LoadHeader()
        {
            byte[] header = new byte[4096];
            SeekStream(fileStream, 0L, SeekOrigin.Begin);
            ((Stream)fileStream).Read(header, 0, 4096);
            ((HeaderRecord)currentRecord).SetDependentCount(ByteOrderReader.ReadInt32(header, 14, 0, 1));
            // Integers pass index 0 with record size 1, so the offset given is the absolute header
            // position; strings pass 0 for both.
            SetRootMarriageCount(currentRecord, ByteOrderReader.ReadInt32(header, 30, 0, 1));
            SetRootHomePersonNumber(currentRecord, ByteOrderReader.ReadInt32(header, 268, 0, 1));
            // FirstName spans 416 to 475 and Surname starts at 477, so each 60-byte text slot is
            // followed by one byte before the next.
            SetRootFirstName(currentRecord, ByteOrderReader.ReadUtf8String(header, 416, 60, 0, 0));
            SetRootSurname(currentRecord, ByteOrderReader.ReadUtf8String(header, 477, 60, 0, 0));
            SetRootAddress1(currentRecord, ByteOrderReader.ReadAsciiString(header, 538, 60, 0, 0));
            SetRootAddress2(currentRecord, ByteOrderReader.ReadAsciiString(header, 599, 60, 0, 0));
            ((HeaderRecord)currentRecord).SetAddressLine3(ByteOrderReader.ReadUtf8String(header, 660, 60, 0, 0));
            SetRootCountry(currentRecord, ByteOrderReader.ReadUtf8String(header, 782, 60, 0, 0));
            SetRootPhone(currentRecord, ByteOrderReader.ReadUtf8String(header, 843, 25, 0, 0));
            SetRootAFN(currentRecord, ByteOrderReader.ReadAsciiString(header, 869, 12, 0, 0));
            SetRootEmail(currentRecord, ByteOrderReader.ReadUtf8String(header, 1600, 60, 0, 0));
            ((Stream)fileStream).Seek(0L, SeekOrigin.Begin);
        }

        /// <summary>
        /// Treats a page as a run of entries, each a 13-byte header followed by text ending in a
        /// zero byte, and stores those with non-empty text in indexEntries under their absolute
        /// file offset.
        /// </summary>
        private static void ReadIndexEntries(byte[] data, int page)
        {
            // Matches ReadBlock's page position, so page 2 gives 4096 + 16384 = 20480.
            int pageOffset = 4096 + page * 8192;
            int position = 0;
            // Stops once fewer than 14 bytes remain after the current position.
            while (position < data.Length - 13)
            {
                int start = position;
                position += 13;
                // Scans forward from the end of the header to the zero terminator.
                while (data[position] != 0)
                {
                    position++;
                }
                // Example: an entry at start 100 with 5 bytes of text has its terminator at 118,
                // so the length is 118 - 100 - 13 = 5.
                int length = position - start - 13;
                // A terminator right after the header gives length 0, which adds nothing, but the
                // scan still moves past it.
                if (length > 0)
                {
                    ExtraRecord entry = new ExtraRecord();
                    // With record size 1, these calls read 32-bit values at start, start + 4 and
                    // start + 8.
                    entry.SetLength(ByteOrderReader.ReadInt32(data, start, 0, 1));
                    SetExtraRecordEnd(entry, ByteOrderReader.ReadInt32(data, start, 4, 1));
                    entry.SetStart(ByteOrderReader.ReadInt32(data, start, 8, 1));
                    SetExtraRecordText(entry, ByteOrderReader.ReadUtf8String(data, start + 13, length, 0, 0));
                    // For the example above on page 2, the key is 100 + 20480 = 20580, the value
                    // GetText(int?) must receive to find this text.
                    indexEntries.Add(start + pageOffset, entry);
                }
                // Skips the terminator so the next entry begins at the following byte.
                position++;
            }
        }

        /// <summary>
        /// Page p lies at 4096 + p * 8192 in the file; the buffer must be a byte array of at least
        /// 8192 bytes for the cast and the read to succeed.
        /// </summary>
        private static void ReadBlock(int page, object buffer)
        {
            ((Stream)fileStream).Seek(4096 + page * 8192, SeekOrigin.Begin);
            ((Stream)fileStream).Read((byte[])buffer, 0, 8192);
        }

        /// <summary>
        /// Decodes a 6-byte packed date at offset + index * size, taking bit fields from bytes 0 to
        /// 5.
        /// </summary>
        private static DateValue ReadDateRecord(byte[] data, int offset, int size, int index)
        {
            int position = offset + index * size;
            byte[] bytes = data;
            DateValue date = new DateValue();
            // Bit 0 of the first byte sets this flag and also feeds bit 9 of the year below.
            SetDateValueIsText(date, (bytes[position] & 1) == 1);
            // Masking with 7 and then shifting by 2 leaves only bit 2 of the third byte.
            SetDateValueIsTextFlag(date, ((bytes[position + 2] & 7) >> 2) == 1);
            // When the date reports itself as textual, the four bytes from position + 2 are also
            // read as an integer, overlapping the month and day bytes decoded next.
            if (GetTextualDateIsText(date))
            {
                SetDateValueText(date, ByteOrderReader.ReadInt32(data, position + 2, 0, 0));
            }
            // The year adds bit 0 of byte 0 shifted to bit 9, byte 1 shifted left by 5, and the
            // top five bits of byte 0; bytes 248 and 62 give 0 + 62 * 32 + 31 = 2015.
            SetDateValueYear(date, ((bytes[position] & 1) << 9) + (bytes[position + 1] << 5) + ((bytes[position] & 248) >> 3));
            // Month and day are the top five bits of bytes 2 and 3, so each ranges from 0 to 31.
            SetDateValueMonth(date, (bytes[position + 2] & 248) >> 3);
            SetDateValueDay(date, (bytes[position + 3] & 248) >> 3);
            // Byte 4 holds the start era in its low three bits (0 to 7) and the start month in its
            // top five; byte 5 is used whole as the end era.
            SetDateValueStartEra(date, bytes[position + 4] & 7);
            SetDateValueStartMonth(date, (bytes[position + 4] & 248) >> 3);
            SetDateValueEndEra(date, bytes[position + 5]);
            return date;
        }

        /// <summary>
        /// A null id becomes -1, a key that ReadIndexEntries never stores for a non-negative page,
        /// and a missing key yields an empty string rather than null.
        /// </summary>
        private static string GetText(int? id)
        {
            ExtraRecord entry;
            indexEntries.TryGetValue(id ?? -1, out entry);
            return entry?.Text ?? string.Empty;
        }

        /// <summary>
        /// Each id is resolved through GetText(int?), so null or unknown ids supply empty strings;
        /// the separator is string table entry 39638.
        /// </summary>
        private static string ComposeNames(int? first, int? second, int? third, int? fourth)
        {
            return StringHelpers.JoinNonBlankValues(StringTable.GetString(39638), new string[] { GetText(first), GetText(second), GetText(third), GetText(fourth) });
        }

        /// <summary>
        /// Works like ComposeNames, but with three parts and string table entry 19724 as the
        /// separator.
        /// </summary>
        private static string GetName(int? part1, int? part2, int? part3)
        {
            return StringHelpers.JoinNonBlankValues(StringTable.GetString(19724), new string[] { GetText(part1), GetText(part2), GetText(part3) });
        }

        // Hidden-string lookup: gives the placeholder "s" + id (no texts are decoded).
        internal static string GetText(int id)
        {
            return Localization3.StringTable.GetString(id);
        }
    }
}
