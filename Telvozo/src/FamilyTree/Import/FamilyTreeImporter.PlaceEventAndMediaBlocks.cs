/*
 * Decodes fixed-size binary records from byte arrays into genealogy record objects and appends
 * each one to a shared static collection: repositories, events, event types, contacts and media.
 * Every loader walks its array one record at a time and reads each field at a fixed byte offset
 * inside the current record. Helpers read 8192-byte blocks from the shared dataStream, decode
 * packed six-byte dates for the event loader, look up note text in blocksByOffset, join name parts
 * and map quality codes. LoadAll runs the import steps in a fixed order.
 */
using App.Binary;
using Telvozo.MyFamilyTree;
using Genealogy7;
using Localization3;
using StringExtensions;
using System;
using System.IO;

namespace FamilyTree.Import
{
    internal partial class FamilyTreeImporter
    {
        /// <summary>
        /// Decodes back-to-back 64-byte records into place records appended to Repositories. The
        /// record count uses integer division, so a trailing partial record is ignored: 200 bytes
        /// gives 3 records and the last 8 bytes are skipped. Existing entries in Repositories are
        /// kept.
        /// </summary>
        static void LoadRepositories(byte[] data)
        {
            // The loop variable is the record index, not a byte offset. Each read passes the field
            // offset, this index and the record size as separate arguments.
            for (int offset = 0; offset < data.Length / 64; offset++)
            {
                GedcomFile.PlaceRecord item = new GedcomFile.PlaceRecord();
                item.Name = ByteOrderReader.ReadInt32(data, 0, offset, 64);
                SetAddressLine1(item, ByteOrderReader.ReadInt32(data, 4, offset, 64));
                SetAddressLine2(item, ByteOrderReader.ReadInt32(data, 8, offset, 64));
                SetAddressValue(item, ByteOrderReader.ReadInt32(data, 12, offset, 64));
                item.SetRegion(ByteOrderReader.ReadInt32(data, 16, offset, 64));
                item.Phone = ByteOrderReader.ReadInt32(data, 20, offset, 64);
                SetAddressNote(item, ByteOrderReader.ReadInt32(data, 24, offset, 64));
                // The flag is true when the one-character string at byte 46 differs from constant
                // text 38602; a match gives false.
                SetAddressFlag(item, ByteOrderReader.ReadUtf8String(data, 46, 1, offset, 64) != (string)GetConstantText(38602));
                Repositories.Add(item);
            }
        }

        /// <summary>
        /// Decodes 188-byte event records into eventRecords. Each date takes six bytes, which
        /// explains the gaps in the offsets: the date at 28 covers bytes 28 to 33, so the next
        /// field starts at 34, and the date at 98 is followed by a field at 104.
        /// </summary>
        static void LoadEvents(byte[] data)
        {
            for (int offset = 0; offset < data.Length / 188; offset++)
            {
                GedcomFile.EventRecord item = new GedcomFile.EventRecord();
                SetCitationField1(item, ByteOrderReader.ReadInt32(data, 0, offset, 188));
                SetCitationField2(item, ByteOrderReader.ReadInt32(data, 4, offset, 188));
                SetCitationField3(item, ByteOrderReader.ReadInt32(data, 8, offset, 188));
                item.EventType = ByteOrderReader.ReadInt32(data, 12, offset, 188);
                SetCitationField4(item, ByteOrderReader.ReadInt32(data, 16, offset, 188));
                SetCitationField5(item, ByteOrderReader.ReadInt32(data, 20, offset, 188));
                SetCitationField6(item, ByteOrderReader.ReadInt32(data, 24, offset, 188));
                item.Date1 = ReadDate(data, 28, offset, 188);
                SetCitationField7(item, ByteOrderReader.ReadInt32(data, 34, offset, 188));
                SetCitationField8(item, ByteOrderReader.ReadInt32(data, 38, offset, 188));
                item.SetBound(ByteOrderReader.ReadInt32(data, 42, offset, 188));
                SetCitationField9(item, ByteOrderReader.ReadInt32(data, 46, offset, 188));
                SetCitationText(item, ByteOrderReader.ReadInt32(data, 54, offset, 188));
                // The second date at byte 98 is read the same way as the first.
                item.Date2 = ReadDate(data, 98, offset, 188);
                SetCitationField10(item, ByteOrderReader.ReadInt32(data, 104, offset, 188));
                SetCitationField11(item, ByteOrderReader.ReadInt32(data, 108, offset, 188));
                SetCitationField12(item, ByteOrderReader.ReadInt32(data, 112, offset, 188));
                item.SetWeight(ByteOrderReader.ReadInt32(data, 116, offset, 188));
                // Bytes 168 and 169 are read as one-character strings, not as numbers.
                item.Type = ByteOrderReader.ReadUtf8String(data, 168, 1, offset, 188);
                item.Private = ByteOrderReader.ReadUtf8String(data, 169, 1, offset, 188);
                eventRecords.Add(item);
            }
        }

        /// <summary>
        /// Decodes 54-byte event type records into eventTypes. The 32-bit fields fill bytes 0 to
        /// 31, followed by single-byte reads from 36 to 39 and two 16-bit values at 40 and 42.
        /// </summary>
        static void LoadEventTypes(byte[] data)
        {
            for (int offset = 0; offset < data.Length / 54; offset++)
            {
                GedcomFile.HeaderRecord item = new GedcomFile.HeaderRecord();
                SetEventTitle(item, ByteOrderReader.ReadInt32(data, 0, offset, 54));
                SetEventField1(item, ByteOrderReader.ReadInt32(data, 4, offset, 54));
                SetEventFlag1(item, ByteOrderReader.ReadInt32(data, 8, offset, 54));
                SetEventFlag2(item, ByteOrderReader.ReadInt32(data, 12, offset, 54));
                SetEventFlag3(item, ByteOrderReader.ReadInt32(data, 16, offset, 54));
                item.ShortTitle = ByteOrderReader.ReadInt32(data, 20, offset, 54);
                SetEventAbbreviation(item, ByteOrderReader.ReadInt32(data, 24, offset, 54));
                item.SetSerial(ByteOrderReader.ReadInt32(data, 28, offset, 54));
                SetEventPrivacy(item, ByteOrderReader.ReadByte(data, 37, offset, 54));
                SetEventDate(item, ByteOrderReader.ReadByte(data, 37, offset, 54));
                SetEventPlaces(item, ByteOrderReader.ReadByte(data, 37, offset, 54));
                SetEventField2(item, ByteOrderReader.ReadByte(data, 37, offset, 54));
                SetEventType(item, ByteOrderReader.ReadUtf8String(data, 36, 1, offset, 54));
                SetEventFlag5(item, ByteOrderReader.ReadByte(data, 37, offset, 54));
                SetEventFlag6(item, ByteOrderReader.ReadByte(data, 38, offset, 54));
                SetEventFlag7(item, ByteOrderReader.ReadByte(data, 39, offset, 54));
                SetEventId(item, ByteOrderReader.ReadInt16(data, 40, offset, 54));
                SetEventFlag9(item, ByteOrderReader.ReadInt16(data, 42, offset, 54));
                eventTypes.Add(item);
            }
        }

        /// <summary>
        /// Decodes 52-byte contact records into addressRecords as eleven 32-bit values at bytes 0
        /// to 40, four bytes apart.
        /// </summary>
        static void LoadAddresses(byte[] data)
        {
            for (int offset = 0; offset < data.Length / 52; offset++)
            {
                GedcomFile.ContactRecord item = new GedcomFile.ContactRecord();
                SetContactId(item, ByteOrderReader.ReadInt32(data, 0, offset, 52));
                SetContactField1(item, ByteOrderReader.ReadInt32(data, 4, offset, 52));
                SetContactField2(item, ByteOrderReader.ReadInt32(data, 8, offset, 52));
                SetContactField3(item, ByteOrderReader.ReadInt32(data, 12, offset, 52));
                SetContactField4(item, ByteOrderReader.ReadInt32(data, 16, offset, 52));
                SetContactField5(item, ByteOrderReader.ReadInt32(data, 20, offset, 52));
                SetContactField6(item, ByteOrderReader.ReadInt32(data, 24, offset, 52));
                SetContactField7(item, ByteOrderReader.ReadInt32(data, 28, offset, 52));
                SetContactPhone(item, ByteOrderReader.ReadInt32(data, 32, offset, 52));
                SetContactEmail(item, ByteOrderReader.ReadInt32(data, 36, offset, 52));
                SetContactField8(item, ByteOrderReader.ReadInt32(data, 40, offset, 52));
                addressRecords.Add(item);
            }
        }

        /// <summary>
        /// Decodes 64-byte media records into PackagedFiles. It reads 32-bit values at 0 to 24, a
        /// one-character type at 28, a byte at 29, the packed flag byte at 30 and six 16-bit values
        /// from 32 to 42.
        /// </summary>
        static void LoadMedia(byte[] data)
        {
            for (int offset = 0; offset < data.Length / 64; offset++)
            {
                GedcomFile.MediaFile item = new GedcomFile.MediaFile();
                SetMediaFileField1(item, ByteOrderReader.ReadInt32(data, 0, offset, 64));
                SetMediaFileField2(item, ByteOrderReader.ReadInt32(data, 4, offset, 64));
                SetMediaFileField3(item, ByteOrderReader.ReadInt32(data, 8, offset, 64));
                item.FileName = ByteOrderReader.ReadInt32(data, 12, offset, 64);
                item.Caption = ByteOrderReader.ReadInt32(data, 16, offset, 64);
                SetMediaFileDescription(item, ByteOrderReader.ReadInt32(data, 20, offset, 64));
                item.SetSort(ByteOrderReader.ReadInt32(data, 24, offset, 64));
                item.MultimediaType = ByteOrderReader.ReadUtf8String(data, 28, 1, offset, 64);
                SetMediaFileLinkType(item, ByteOrderReader.ReadByte(data, 29, offset, 64));
                // Byte 30 packs several values: bits 5 and 6 as the rotation step, bits 3 and 4 as
                // flags, and bit 7 as the primary marker.
                byte flags = ByteOrderReader.ReadByte(data, 30, offset, 64);
                // Mask 96 keeps bits 5 and 6; shifting by 5 gives 0 to 3, e.g. 0xA0 gives 1.
                SetMediaFileField4(item, (flags & 96) >> 5);
                SetMediaFileFlag1(item, IsBitSet(flags, 3));
                SetMediaFileFlag2(item, IsBitSet(flags, 4));
                item.IsPrimary = IsBitSet(flags, 7);
                SetMediaFileWidth(item, ByteOrderReader.ReadInt16(data, 32, offset, 64));
                SetMediaFileHeight(item, ByteOrderReader.ReadInt16(data, 34, offset, 64));
                SetMediaFileField5(item, ByteOrderReader.ReadInt16(data, 36, offset, 64));
                SetMediaFileField6(item, ByteOrderReader.ReadInt16(data, 38, offset, 64));
                SetMediaFileField7(item, ByteOrderReader.ReadInt16(data, 40, offset, 64));
                SetMediaFileField8(item, ByteOrderReader.ReadInt16(data, 42, offset, 64));
                PackagedFiles.Add(item);
            }
        }

        /// <summary>
        /// Block n starts at 10240 + n * 8192 bytes, e.g. block 2 at 26624. It
        /// reads 8192 bytes into the buffer. The product is int arithmetic, so very large block
        /// numbers overflow.
        /// </summary>
        static void ReadBlock(int block, object buffer)
        {
            // This moves the shared dataStream, so the stream must be open before the call. Each
            // call overwrites the buffer with the block it just read.
            SeekStream(dataStream, 10240 + block * 8192, SeekOrigin.Begin);
            ReadStream(dataStream, buffer, 0, 8192);
        }

        /// <summary>
        /// Decodes the six-byte date at a field offset of the given record. The leading 16-bit
        /// value picks the date's form and, in the general case, also holds the year.
        /// </summary>
        static GedcomFile.GedcomDate ReadDate(byte[] data, int offset, int index, int recordSize)
        {
            // The absolute position is computed once here. Later reads pass it with a record size
            // of 1, so their third argument steps through the date byte by byte, using the same
            // offset plus index times size arithmetic.
            int position = offset + recordSize * index;
            GedcomFile.GedcomDate date = new GedcomFile.GedcomDate();
            short kind = ByteOrderReader.ReadInt16(data, position, 0, 1);
            // In form 0, only the byte at position plus 2 is stored and the rest of the date is
            // left unset.
            if (kind == 0)
            {
                SetDateField1(date, ByteOrderReader.ReadByte(data, position, 2, 1));
                return date;
            }
            // Form 1 is a text date. Its 32-bit value in bytes 2 to 5 is stored in place of year,
            // month and day.
            if (kind == 1)
            {
                SetDateIsText(date, true);
                SetDateField2(date, ByteOrderReader.ReadInt32(data, position, 2, 1));
                return date;
            }
            // Any other leading value is the year times eight. Dividing by 8 is exact in a double,
            // so the fraction test below is reliable: 15964 gives 1995.5, which is year 1995
            // marked approximate, while 15960 gives exactly 1995, not approximate.
            double year = ByteOrderReader.ReadInt16(data, position, 0, 1) / 8d;
            SetDateYear(date, (int)FloorValue(year));
            date.SetIsApproximate(!(year - (int)FloorValue(year) == 0d));
            // Month and day are also stored times eight, and integer division drops the low three
            // bits, so a raw 50 gives month 6.
            SetDateMonth(date, ByteOrderReader.ReadByte(data, position, 2, 1) / 8);
            date.Day = ByteOrderReader.ReadByte(data, position, 3, 1) / 8;
            SetDateType(date, ByteOrderReader.ReadByte(data, position, 4, 1));
            SetDateField3(date, ByteOrderReader.ReadByte(data, position, 5, 1));
            // A positive value from GetDateField4 replaces the type read from byte 4 with 7. This
            // check comes after both setters, so the override wins.
            if (GetDateField4(date) > 0)
            {
                SetDateType(date, 7);
            }
            return date;
        }

        /// <summary>
        /// Returns the text stored in blocksByOffset under the key. A missing key, a null entry or
        /// null text each give the empty string, so callers never receive null. On a miss,
        /// TryGetValue leaves line null, which the next line handles.
        /// </summary>
        static string GetNoteText(int key)
        {
            GedcomFile.TextLine line;
            blocksByOffset.TryGetValue(key, out line);
            string text = line == null ? null : line.Text;
            return text ?? string.Empty;
        }

        /// <summary>
        /// Joins the three parts and the note text through JoinNonBlankValues, using text 39638 as
        /// the separator. The note comes from GetNoteText, so a missing note contributes an empty
        /// string, not null.
        /// </summary>
        static string FormatPlaceWithNote(int part1, int part2, int part3, int noteKey)
        {
            return StringHelpers.JoinNonBlankValues(StringTable.GetText(39638), new string[] { (string)BoxIntValue(part1), (string)BoxIntValue(part2), (string)BoxIntValue(part3), GetNoteText(noteKey) });
        }

        /// <summary>
        /// Works like FormatPlaceWithNote, but takes its separator from GetConstantText(19724) and
        /// adds no note.
        /// </summary>
        private static string GetName(int part1, int part2, int part3)
        {
            return StringHelpers.JoinNonBlankValues((string)GetConstantText(19724), new string[] { (string)BoxIntValue(part1), (string)BoxIntValue(part2), (string)BoxIntValue(part3) });
        }

        /// <summary>
        /// Codes 0 to 3 map in rising order from Weak to Excellent. Any other value, such as 4 or
        /// -1, gives Blank instead of throwing.
        /// </summary>
        static Quality ToQuality(int value)
        {
            switch (value)
            {
                case 0:
                    return Quality.Weak;
                case 1:
                    return Quality.Satisfactory;
                case 2:
                    return Quality.Good;
                case 3:
                    return Quality.Excellent;
                default:
                    return Quality.Blank;
            }
        }

        /// <summary>
        /// Runs the import steps one after another in this fixed order. None of them takes
        /// arguments or returns a value, so they share results only through the class's static
        /// state.
        /// </summary>
        static void LoadAll()
        {
            RunImportAuthors();
            RunImportPackagedFiles();
            ImportRepositories();
            RunImportSources();
            RunImportPeople();
            ImportFamilies();
            RunImportTasks();
        }
    }
}
