/*
 * Decodes the blocks of a genealogy file into the loader's shared static lists and dictionaries.
 * ReadBlock copies one 8192-byte block, which starts at 4096 plus (block + 1) times 8192 bytes,
 * into a buffer that the Read methods then parse. Most readers cut a block into fixed-size
 * records, build one record object per slot through the class's setters, and append it to a list.
 * The variable-length readers walk the block entry by entry instead and key each entry by its file
 * position, using the same block formula as ReadBlock. ReadEventDetail unpacks the packed date
 * field that several record types contain.
 */
using System;
using System.IO;

using App.Binary;

namespace Genealogy11
{
   /// <summary>Liest die Datensätze einer Stammbaum-Datei aus den Datenblöcken
   /// in die Listen und Verzeichnisse des Laders ein.</summary>
   internal partial class FamilyTreeLoader2
   {
      /// <summary>Liest die Änderungs-Datensätze (je 256 Bytes).</summary>
      /// <param name="data">Datenblock</param>
      private static void ReadChangeRecords(byte[] data)
      {
         // Integer division drops any trailing partial record; an 8192-byte block holds exactly 32
         // records of 256 bytes.
         for (int index = 0; index < data.Length / 256; index++)
         {
            ChangeRecord record = new ChangeRecord();
            SetLinkRank(record, ByteOrderReader.ReadInt32(data, 0, index, 256));
            SetLinkOrder(record, ByteOrderReader.ReadInt32(data, 4, index, 256));
            SetLinkTarget(record, ByteOrderReader.ReadInt32(data, 8, index, 256));
            SetLinkType(record, MakeDate(data, 12, 1, index, 256));
            // The 243-byte field at 13 ends exactly at byte 256, so every byte of the record is
            // covered.
            SetLinkName(record, MakeDate(data, 13, 243, index, 256));
            Changes.Add(record);
         }
      }

      /// <summary>Liest die Einträge variabler Länge eines Blocks; Schlüssel ist die Dateiposition.</summary>
      /// <param name="data">Datenblock</param>
      /// <param name="block">Blocknummer</param>
      private static void ReadMediaRefs(byte[] data, int block)
      {
         // This is the same start that ReadBlock uses for the block, so the dictionary keys below
         // are absolute file positions: block 0 starts at 12288 and block 2 at 28672.
         int blockOffset = 4096 + (block + 1) * 8192;
         int position = 0;
         // The loop stops once fewer than 16 bytes remain, so the 15-byte header and at least one
         // more byte fit.
         while (position < data.Length - 15)
         {
            FactEntry entry = new FactEntry();
            SetPersonTextOrder(entry, ByteOrderReader.ReadInt32(data, position, 0, 1));
            SetPersonTextIndex(entry, ByteOrderReader.ReadInt32(data, position, 4, 1));
            SetPersonRef(entry, ByteOrderReader.ReadInt32(data, position, 8, 1));
            entry.Type = ByteOrderReader.ReadByte(data, position, 12, 1);
            SetPersonTextCount(entry, ByteOrderReader.ReadInt16(data, position, 13, 1));
            // The text length is read back from the entry only after all header fields have been
            // set.
            int textLength = GetPersonTextValue(entry);
            // A negative length, or one that runs past the block end, stops parsing of the rest of
            // the block and keeps the entries found so far.
            if (textLength < 0 || textLength > data.Length - position - 15)
            {
               break;
            }
            SetPersonText(entry, MakeDate(data, position + 15, textLength, 0, 0));
            // For example, an entry at position 30 of block 0 gets key 12318.
            MediaRefs.Add(position + blockOffset, entry);
            // Together with the next line the cursor moves 17 bytes plus the text length, so a
            // 10-byte text at 0 moves it to 27.
            position += 15 + textLength + 1;
            position++;
         }
      }

      /// <summary>Liest die mit 0 abgeschlossenen Notiztexte eines Blocks.</summary>
      /// <param name="data">Datenblock</param>
      /// <param name="block">Blocknummer</param>
      private static void ReadAddresses(object data, int block)
      {
         // The block arrives as object and is cast, so a buffer of any other type throws
         // InvalidCastException.
         byte[] bytes = (byte[])data;
         int blockOffset = 4096 + (block + 1) * 8192;
         int position = 0;
         // Each entry is a 13-byte header followed by a zero-terminated text, and at least 14
         // bytes must remain for another entry.
         while (position < bytes.Length - 13)
         {
            int start = position;
            // The header bytes are skipped unread; only the text after them is kept.
            position += 13;
            while (position < bytes.Length && bytes[position] != 0) position++;
            // For example, an entry at 0 whose text fills bytes 13 to 17 ends on a zero at 18,
            // which gives length 5 and the next entry at 19.
            int length = position - start - 13;
            // An empty text stores nothing, but the cursor still moves past its terminator.
            if (length > 0)
            {
               AddressRecord record = new AddressRecord();
               SetNoteText(record, MakeDate(data, start + 13, length, 0, 0));
               // The key is the entry's start in the file, not the start of its text.
               Addresses.Add(start + blockOffset, record);
            }
            // This steps over the zero; if the block ended without one, it pushes position past
            // the end and the loop exits.
            position++;
         }
      }

      /// <summary>Liest die mit 0 abgeschlossenen Texte mit Typkennung eines Blocks.</summary>
      /// <param name="data">Datenblock</param>
      /// <param name="block">Blocknummer</param>
      private static void ReadEvents(byte[] data, int block)
      {
         byte[] bytes = data;
         int blockOffset = 4096 + (block + 1) * 8192;
         int position = 0;
         // The layout matches ReadAddresses, except that byte 12 of the header is kept as the
         // text's type.
         while (position < bytes.Length - 13)
         {
            int start = position;
            position += 13;
            while (position < bytes.Length && bytes[position] != 0) position++;
            int length = position - start - 13;
            if (length > 0)
            {
               EventRecord2 record = new EventRecord2();
               SetTypedTextType(record, ByteOrderReader.ReadByte(data, start + 12, 0, 1));
               SetTypedText(record, MakeDate(data, start + 13, length, 0, 0));
               Events.Add(start + blockOffset, record);
            }
            position++;
         }
      }

      /// <summary>Liest die Orte (je 16 Bytes); leere Einträge werden übersprungen.</summary>
      /// <param name="data">Datenblock</param>
      private static void ReadPlaces(byte[] data)
      {
         // An 8192-byte block gives 512 slots of 16 bytes.
         for (int index = 0; index < data.Length / 16; index++)
         {
            // Only the 4-byte value at 12 is used; the other 12 bytes of each slot are not read.
            int offset = ByteOrderReader.ReadInt32(data, 12, index, 16);
            // Zero or negative values mark unused slots and are skipped, so list positions don't
            // match slot numbers.
            if (offset > 0)
            {
               NameRecord record = new NameRecord();
               SetOffset(record, offset);
               Places.Add(record);
            }
         }
      }

      /// <summary>Liest die Personen (je 46 Bytes).</summary>
      /// <param name="data">Datenblock</param>
      private static void ReadIndividuals(byte[] data)
      {
         // An 8192-byte block holds 178 records, and its last 4 bytes are ignored.
         for (int index = 0; index < data.Length / 46; index++)
         {
            ChildRecord record = new ChildRecord();
            record.Marriage = ByteOrderReader.ReadInt32(data, 0, index, 46);
            SetChildRef(record, ByteOrderReader.ReadInt32(data, 12, index, 46));
            // The 12 bytes at 16 hold a packed date, which ReadEventDetail decodes.
            SetChildDateValue(record, ReadEventDetail(data, 16, index, 46));
            SetChildIndex(record, ByteOrderReader.ReadInt32(data, 28, index, 46));
            record.SetRank(ByteOrderReader.ReadInt32(data, 32, index, 46));
            SetChildName(record, MakeDate(data, 37, 1, index, 46));
            // Both sides are cast to string, so == compares text rather than references; the flag
            // is also set when the reference is 0.
            SetChildFlag(record, GetChildRef(record) == 0 || (string)GetChildObject(record) == (string)GetCalendarItem(40406));
            Individuals.Add(record);
         }
      }

      /// <summary>Liest die Quellenangaben (je 145 Bytes).</summary>
      /// <param name="data">Datenblock</param>
      private static void ReadFamilies(byte[] data)
      {
         // An 8192-byte block holds 56 records, with 72 bytes left over.
         for (int index = 0; index < data.Length / 145; index++)
         {
            CitationRecord record = new CitationRecord();
            SetSourceActualText(record, ByteOrderReader.ReadInt32(data, 0, index, 145));
            record.SetReference(ByteOrderReader.ReadUtf8String(data, 4, 91, index, 145));
            SetSourceDate(record, RunReadEventDetail(data, 97, index, 145));
            SetSourceComments(record, ByteOrderReader.ReadInt32(data, 108, index, 145));
            SetSourceMultimedia(record, ByteOrderReader.ReadInt32(data, 112, index, 145));
            SetSourceRef(record, ByteOrderReader.ReadInt32(data, 116, index, 145));
            SetSourceIndex(record, ByteOrderReader.ReadInt32(data, 120, index, 145));
            SetSourceCount(record, ByteOrderReader.ReadInt32(data, 124, index, 145));
            // The flag is set only when GetSourceRef yields 0.
            SetSourceFlag(record, GetSourceRef(record) == 0);
            CitationRecords.Add(record);
         }
      }

      /// <summary>Liest die Quellen (je 507 Bytes).</summary>
      /// <param name="data">Datenblock</param>
      private static void ReadSources(byte[] data)
      {
         // 16 records of 507 bytes fit in 8192 bytes, leaving 80.
         for (int index = 0; index < data.Length / 507; index++)
         {
            SourceRecord record = new SourceRecord();
            SetSourceAuthor(record, MakeDate(data, 0, 121, index, 507));
            SetSourceTitle(record, MakeDate(data, 124, 121, index, 507));
            record.SetSubject(ByteOrderReader.ReadUtf8String(data, 248, 121, index, 507));
            SetSourceCallNumber(record, MakeDate(data, 372, 91, index, 507));
            SetSourceCommentCount(record, ByteOrderReader.ReadInt32(data, 464, index, 507));
            SetSourceRepository(record, ByteOrderReader.ReadInt32(data, 480, index, 507));
            SetSourceMultimediaCount(record, ByteOrderReader.ReadInt32(data, 484, index, 507));
            SetSourceActualCount(record, ByteOrderReader.ReadInt32(data, 488, index, 507));
            // The flag is set when the one-byte field at 492 matches the item for 40406, or when
            // the title is empty.
            SetSourceFlagValue(record, AreStringsEqual(ByteOrderReader.ReadUtf8String(data, 492, 1, index, 507), GetCalendarItem(40406)) || IsStringNullOrEmpty(record.Title));
            Sources.Add(record);
         }
      }

      /// <summary>Liest die Archive (je 497 Bytes).</summary>
      /// <param name="data">Datenblock</param>
      private static void ReadRepositories(byte[] data)
      {
         // 16 records of 497 bytes fit in 8192 bytes, leaving 240.
         for (int index = 0; index < data.Length / 497; index++)
         {
            RepositoryRecord record = new RepositoryRecord();
            SetRepositoryName(record, MakeDate(data, 0, 84, index, 497));
            SetRepositoryAddress1(record, MakeDate(data, 84, 84, index, 497));
            SetRepositoryAddress2(record, MakeDate(data, 168, 84, index, 497));
            SetRepositoryAddressLine(record, MakeDate(data, 252, 84, index, 497));
            SetRepositoryAddressCode(record, ByteOrderReader.ReadUtf8String(data, 336, 84, index, 497));
            SetRepositoryPhone(record, MakeDate(data, 420, 64, index, 497));
            // The flag is set when the one-byte field at 484 differs from the item for 38602.
            SetRepositoryFlag(record, AreStringsDifferent(MakeDate(data, 484, 1, index, 497), GetCalendarItem(38602)));
            Repositories.Add(record);
         }
      }

      /// <summary>Liest die Ereignisse (je 59 Bytes).</summary>
      /// <param name="data">Datenblock</param>
      private static void ReadCitations(byte[] data)
      {
         // 138 records of 59 bytes fit in 8192 bytes, and the last 50 bytes are ignored.
         for (int index = 0; index < data.Length / 59; index++)
         {
            EventRecord3 record = new EventRecord3();
            SetEventCount(record, ByteOrderReader.ReadInt32(data, 0, index, 59));
            SetEventIndex2(record, ByteOrderReader.ReadInt32(data, 4, index, 59));
            SetEventId(record, ByteOrderReader.ReadInt32(data, 8, index, 59));
            SetEventDescription(record, ByteOrderReader.ReadInt32(data, 12, index, 59));
            SetEventOrder(record, ByteOrderReader.ReadInt32(data, 16, index, 59));
            // Bytes 20 to 31 of the record hold a packed date.
            SetEventDate(record, ReadEventDetail(data, 20, index, 59));
            SetEventPlace(record, ByteOrderReader.ReadInt32(data, 32, index, 59));
            record.Citation = ByteOrderReader.ReadInt32(data, 40, index, 59);
            SetEventType(record, MakeDate(data, 44, 1, index, 59));
            SetEventPrivate(record, MakeDate(data, 45, 1, index, 59));
            Citations.Add(record);
         }
      }

      /// <summary>Liest die Ereignistypen (je 143 Bytes).</summary>
      /// <param name="data">Datenblock</param>
      private static void ReadSubmitters(byte[] data)
      {
         // 57 records fit in 8192 bytes, and only parts of each are read: bytes 0 to 3, 12 to 15,
         // and text fields from 64 to 97.
         for (int index = 0; index < data.Length / 143; index++)
         {
            AttributeRecord record = new AttributeRecord();
            SetTitleValue(record, ByteOrderReader.ReadInt32(data, 0, index, 143));
            SetTitleId(record, ByteOrderReader.ReadInt32(data, 12, index, 143));
            SetTitleShort(record, MakeDate(data, 64, 9, index, 143));
            record.Type = ByteOrderReader.ReadUtf8String(data, 84, 1, index, 143);
            SetTitleAbbreviation(record, MakeDate(data, 85, 2, index, 143));
            SetTitleCode(record, ByteOrderReader.ReadUtf8String(data, 94, 4, index, 143));
            FactTypeRecords.Add(record);
         }
      }

      /// <summary>Liest die Kontakte (je 57 Bytes).</summary>
      /// <param name="data">Datenblock</param>
      private static void ReadContacts(byte[] data)
      {
         // 143 records of 57 bytes fit in 8192 bytes, and bytes 0 to 3 of each record are skipped.
         for (int index = 0; index < data.Length / 57; index++)
         {
            AddressRecord2 record = new AddressRecord2();
            SetEmailOrder(record, ByteOrderReader.ReadInt32(data, 4, index, 57));
            SetEmailIndex(record, ByteOrderReader.ReadInt32(data, 8, index, 57));
            SetEmailCount(record, ByteOrderReader.ReadInt32(data, 12, index, 57));
            SetEmailRef(record, ByteOrderReader.ReadInt32(data, 16, index, 57));
            SetEmailSlot(record, ByteOrderReader.ReadInt32(data, 20, index, 57));
            record.Region = ByteOrderReader.ReadInt32(data, 24, index, 57);
            SetEmailValue(record, ByteOrderReader.ReadInt32(data, 28, index, 57));
            record.Phone = ByteOrderReader.ReadInt32(data, 32, index, 57);
            SetEmail(record, ByteOrderReader.ReadInt32(data, 36, index, 57));
            SetEmailLength(record, ByteOrderReader.ReadInt32(data, 40, index, 57));
            // The flag is set when the one-byte field at 44 differs from the item for 38602.
            SetEmailFlag(record, AreStringsDifferent(MakeDate(data, 44, 1, index, 57), GetCalendarItem(38602)));
            Contacts.Add(record);
         }
      }

      /// <summary>Liest die Multimedia-Einträge (je 62 Bytes).</summary>
      /// <param name="data">Datenblock</param>
      private static void ReadMultimedia(byte[] data)
      {
         // 132 records of 62 bytes fit in 8192 bytes.
         for (int index = 0; index < data.Length / 62; index++)
         {
            MediaRecord record = new MediaRecord();
            SetMediaOrder(record, ByteOrderReader.ReadInt32(data, 0, index, 62));
            SetMediaIndex(record, ByteOrderReader.ReadInt32(data, 4, index, 62));
            SetMediaCount(record, ByteOrderReader.ReadInt32(data, 8, index, 62));
            SetMediaFileName(record, ByteOrderReader.ReadInt32(data, 12, index, 62));
            SetMediaCaption(record, ByteOrderReader.ReadInt32(data, 16, index, 62));
            record.Description = ByteOrderReader.ReadInt32(data, 20, index, 62);
            SetMediaRef(record, ByteOrderReader.ReadInt32(data, 24, index, 62));
            record.MultimediaType = (string)MakeDate(data, 28, 1, index, 62);
            record.LinkType = ByteOrderReader.ReadByte(data, 29, index, 62);
            // The flags byte packs several fields. Bits 5 and 6 form the rotation step from 0 to
            // 3; for example, 0xA0 gives 1. Bits 3, 4 and 7 are read as single flags.
            byte flags = ByteOrderReader.ReadByte(data, 30, index, 62);
            record.Version = (flags & 96) >> 5;
            record.Hidden = IsBitSet(flags, 3);
            SetMediaPrimary(record, IsBitSet(flags, 4));
            record.IsPrimary = IsBitSet(flags, 7);
            // The six 16-bit values fill bytes 32 to 43, and the rest of the 62 bytes is not read.
            record.Width = ByteOrderReader.ReadInt16(data, 32, index, 62);
            SetMediaHeight(record, ByteOrderReader.ReadInt16(data, 34, index, 62));
            SetMediaSlot(record, ByteOrderReader.ReadInt16(data, 36, index, 62));
            SetMediaWidth(record, ByteOrderReader.ReadInt16(data, 38, index, 62));
            SetMediaLength(record, ByteOrderReader.ReadInt16(data, 40, index, 62));
            record.Opacity = ByteOrderReader.ReadInt16(data, 42, index, 62);
            MediaRecords.Add(record);
         }
      }

      /// <summary>Liest einen Datenblock von 8 kByte aus der Datei.</summary>
      /// <param name="block">Blocknummer</param>
      /// <param name="buffer">Puffer für den Block</param>
      private static void ReadBlock(int block, object buffer)
      {
         // Block 0 begins at 12288, so the first 12288 bytes of the file are never read through
         // this method, and each block begins 8192 bytes after the one before.
         SeekStream(fileStream, 4096 + (block + 1) * 8192, SeekOrigin.Begin);
         // This requests 8192 bytes into the buffer, starting at its index 0.
         ReadStream(fileStream, buffer, 0, 8192);
      }

      /// <summary>Liest eine codierte Datumsangabe.</summary>
      /// <param name="data">Datenblock</param>
      /// <param name="offset">Position im Datensatz</param>
      /// <param name="index">Nummer des Datensatzes</param>
      /// <param name="recordSize">Länge eines Datensatzes</param>
      /// <returns>Datumsangabe</returns>
      private static DateValue ReadEventDetail(byte[] data, int offset, int index, int recordSize)
      {
         byte[] bytes = data;
         // The field starts at offset plus recordSize times index; offset 16 of record 2 in
         // 46-byte records is byte 108.
         int position = offset + recordSize * index;
         DateValue date = new DateValue();
         // The field spans 12 bytes, from position to position + 11.
         date.Type = bytes[position];
         SetDateValueType(date, bytes[position + 1]);
         date.SetFlagged(IsBitSet(bytes[position + 3], 3));
         SetDateStartCalendar(date, bytes[position + 2]);
         // Mask 224 keeps the top three bits of byte 3, which gives 0 to 7; bit 3 of the same byte
         // was read above as the flag.
         SetDateEndType(date, (bytes[position + 3] & 224) >> 5);
         // Bytes 4 to 6 form a 24-bit little-endian number, so 0x10, 0x27 and 0x00 give 0x002710,
         // which is 10000.
         date.StartDate = (bytes[position + 6] << 16) + (bytes[position + 5] << 8) + bytes[position + 4];
         SetDateEndCalendar(date, bytes[position + 7]);
         // Byte 8 also packs a value from 0 to 7 in its top three bits.
         date.SetStartDay((bytes[position + 8] & 224) >> 5);
         // Bytes 9 to 11 form the second 24-bit value, in the same byte order.
         SetDateEndDate(date, (bytes[position + 11] << 16) + (bytes[position + 10] << 8) + bytes[position + 9]);
         // For type 34, bytes 2 to 5 of the field are read again as one 32-bit value, overlapping
         // the fields decoded above.
         if (date.Type == 34)
         {
            date.Text = ByteOrderReader.ReadInt32(data, offset + 2, index, recordSize);
         }
         return date;
      }
   }
}
