/*
 * Decodes byte arrays of fixed-size records into genealogy objects and appends each object to a
 * static collection held by the class. Each Parse method divides the array length by its record
 * size and builds one object per record. It reads every field by passing the field offset, the
 * record index and the record size to ByteOrderReader or to the class's aago, aaio and ReadDate
 * helpers, then hands the value to a setter on the object or to one of the class's own helper
 * methods. ParseBlocks instead scans variable-length, zero-terminated text entries and keys each
 * one by a computed position. The methods only add to their collections and do not clear them, so
 * parsing the same data twice leaves two copies.
 */
using System;
using System.Windows;
using App.Binary;
using ByteTools;
using Genealogy6;

namespace App.Archive
{
    /// <summary>
    /// Parses fixed-size binary record arrays.
    /// </summary>
    internal partial class ArchiveLoader
    {
        /// <summary>
        /// Reads 680-byte records. Integer division drops a trailing partial record, so 2100 bytes
        /// yield three records (2040 bytes) and the last 60 bytes are ignored. data must be a
        /// byte[]: any other type throws InvalidCastException at the casts, and null throws before
        /// the loop starts.
        /// </summary>
        private static void ParseItems(object data)
        {
            for (int i = 0; i < ((Array)data).Length / 680; i++)
            {
                // One new object per record, filled field by field and appended to aabs at the end
                // of the iteration.
                GedcomFile.Individual person = new GedcomFile.Individual();
                aagy(person, ByteOrderReader.ReadUtf8String((byte[])data, 0, 1, i, 680));
                person.SetIsLiving(ByteOrderReader.ReadByte((byte[])data, 1, i, 680) == 1);
                person.SetPrivacyLevel(ByteOrderReader.ReadByte((byte[])data, 2, i, 680));
                aagz(person, ByteOrderReader.ReadInt32((byte[])data, 4, i, 680));
                aaha(person, ByteOrderReader.ReadInt32((byte[])data, 8, i, 680));
                aahb(person, ByteOrderReader.ReadInt32((byte[])data, 12, i, 680));
                aahc(person, ByteOrderReader.ReadInt32((byte[])data, 16, i, 680));
                aahd(person, ByteOrderReader.ReadInt32((byte[])data, 20, i, 680));
                // Values read through aago take six bytes here, because the next field starts at
                // 30. The same six-byte gap follows offsets 98, 172, 246, 356, 392 and 428.
                aahe(person, aago(data, 24, i, 680));
                aahf(person, ByteOrderReader.ReadInt32((byte[])data, 30, i, 680));
                aahg(person, ByteOrderReader.ReadInt32((byte[])data, 34, i, 680));
                person.SetChildCount(ByteOrderReader.ReadInt32((byte[])data, 38, i, 680));
                aahh(person, ByteOrderReader.ReadInt32((byte[])data, 42, i, 680));
                aahi(person, ByteOrderReader.ReadInt32((byte[])data, 46, i, 680));
                aahj(person, ByteOrderReader.ReadInt32((byte[])data, 48, i, 680));
                aahk(person, aago(data, 98, i, 680));
                aahl(person, ByteOrderReader.ReadInt32((byte[])data, 104, i, 680));
                aahm(person, ByteOrderReader.ReadInt32((byte[])data, 108, i, 680));
                aahn(person, ByteOrderReader.ReadInt32((byte[])data, 112, i, 680));
                aaho(person, ByteOrderReader.ReadInt32((byte[])data, 116, i, 680));
                aahp(person, ByteOrderReader.ReadInt32((byte[])data, 120, i, 680));
                aahq(person, ByteOrderReader.ReadInt32((byte[])data, 124, i, 680));
                aahr(person, aago(data, 172, i, 680));
                aahs(person, ByteOrderReader.ReadInt32((byte[])data, 178, i, 680));
                person.SetDeathOrder(ByteOrderReader.ReadInt32((byte[])data, 182, i, 680));
                aaht(person, ByteOrderReader.ReadInt32((byte[])data, 186, i, 680));
                aahu(person, ByteOrderReader.ReadInt32((byte[])data, 190, i, 680));
                aahv(person, ByteOrderReader.ReadInt32((byte[])data, 194, i, 680));
                aahw(person, ByteOrderReader.ReadInt32((byte[])data, 198, i, 680));
                aahx(person, aago(data, 246, i, 680));
                aahy(person, ByteOrderReader.ReadInt32((byte[])data, 252, i, 680));
                person.SetInitiatoryYear(ByteOrderReader.ReadInt32((byte[])data, 256, i, 680));
                person.SetCleanseYear(ByteOrderReader.ReadInt32((byte[])data, 260, i, 680));
                person.SetImmigrationYear(ByteOrderReader.ReadInt32((byte[])data, 264, i, 680));
                aahz(person, ByteOrderReader.ReadInt32((byte[])data, 268, i, 680));
                aaia(person, ByteOrderReader.ReadInt32((byte[])data, 272, i, 680));
                // ReadDate also spans six bytes, with the next field at 326.
                aaib(person, ReadDate(data, 320, i, 680));
                aaic(person, ByteOrderReader.ReadInt32((byte[])data, 326, i, 680));
                aaid(person, ByteOrderReader.ReadInt32((byte[])data, 330, i, 680));
                aaie(person, aago(data, 356, i, 680));
                person.SetSpouseOrder2(ByteOrderReader.ReadInt32((byte[])data, 362, i, 680));
                aaif(person, ByteOrderReader.ReadInt32((byte[])data, 366, i, 680));
                person.SetParentRef((GedcomFile.GedcomDate)aago(data, 392, i, 680));
                aaig(person, ByteOrderReader.ReadInt32((byte[])data, 398, i, 680));
                aaih(person, ByteOrderReader.ReadInt32((byte[])data, 402, i, 680));
                aaii(person, aago(data, 428, i, 680));
                aaij(person, ByteOrderReader.ReadInt32((byte[])data, 434, i, 680));
                person.SetCitationOrder(ByteOrderReader.ReadInt32((byte[])data, 438, i, 680));
                aaik(person, ByteOrderReader.ReadInt32((byte[])data, 512, i, 680));
                aail(person, ByteOrderReader.ReadInt32((byte[])data, 516, i, 680));
                aaim(person, ByteOrderReader.ReadInt32((byte[])data, 520, i, 680));
                person.Event = ByteOrderReader.ReadInt32((byte[])data, 524, i, 680);
                aain(person, ByteOrderReader.ReadInt32((byte[])data, 528, i, 680));
                // aaio values take four bytes: 544 is followed by 548, and 548 by 552.
                person.CreatedDate = aaio(data, 544, i, 680);
                aaip(person, aaio(data, 548, i, 680));
                aaiq(person, ByteOrderReader.ReadInt32((byte[])data, 552, i, 680));
                aair(person, ByteOrderReader.ReadInt32((byte[])data, 556, i, 680));
                aais(person, ByteOrderReader.ReadInt32((byte[])data, 560, i, 680));
                aait(person, ByteOrderReader.ReadInt32((byte[])data, 564, i, 680));
                aaiu(person, ByteOrderReader.ReadInt32((byte[])data, 568, i, 680));
                aaiv(person, ByteOrderReader.ReadInt32((byte[])data, 572, i, 680));
                person.SetRetirementYear(ByteOrderReader.ReadInt32((byte[])data, 576, i, 680));
                person.SetOccupationYear(ByteOrderReader.ReadInt32((byte[])data, 580, i, 680));
                aaiw(person, ByteOrderReader.ReadInt32((byte[])data, 584, i, 680));
                aaix(person, ByteOrderReader.ReadInt32((byte[])data, 592, i, 680));
                person.SetEventOrder2(ByteOrderReader.ReadInt32((byte[])data, 604, i, 680));
                aaiy(person, ByteOrderReader.ReadUtf8String((byte[])data, 608, 12, i, 680));
                // A single byte of bit flags. Bit 0 is tested through aaiz and bit 1 through
                // ByteHelpers.TestBit, and each result goes to its own setter.
                byte flags = ByteOrderReader.ReadByte((byte[])data, 613, i, 680);
                aaja(person, aaiz(flags, 0));
                aajb(person, ByteHelpers.TestBit(flags, 1));
                aajc(person, ByteOrderReader.ReadInt32((byte[])data, 630, i, 680));
                aajd(person, ByteOrderReader.ReadInt32((byte[])data, 634, i, 680));
                aabs.Add(person);
            }
        }

        /// <summary>
        /// Reads 908-byte records into index objects appended to aace. Between the scalar fields
        /// sit two fixed arrays, 64 key/value pairs and 96 integers, and each is expanded into a
        /// list on the object.
        /// </summary>
        private static void ParseDetails(object data)
        {
            for (int i = 0; i < ((Array)data).Length / 908; i++)
            {
                GedcomFile.IndexData index = new GedcomFile.IndexData();
                aaje(index, ByteOrderReader.ReadInt32((byte[])data, 0, i, 908));
                index.SetOrder(ByteOrderReader.ReadInt32((byte[])data, 16, i, 908));
                aajf(index, ByteOrderReader.ReadInt32((byte[])data, 20, i, 908));
                aajg(index, ByteOrderReader.ReadDateTime((byte[])data, 24, i, 908));
                index.SetOrder3(ByteOrderReader.ReadInt32((byte[])data, 28, i, 908));
                // Keys and values are stored in separate parallel blocks. Pair n takes its key
                // from 32 + 4n and its value from 288 + 2n, so the 64 keys fill bytes 32 to 287
                // and the 64 values fill 288 to 415, ending just before the field at 416. Every
                // record adds all 64 pairs, whatever their contents.
                for (int pair = 0; pair < 64; pair++)
                {
                    int key = ByteOrderReader.ReadInt32((byte[])data, 32 + pair * 4, i, 908);
                    short value = ByteOrderReader.ReadInt16((byte[])data, 288 + pair * 2, i, 908);
                    index.GetPairs().Add(Tuple.Create<int, short>(key, value));
                }
                aajh(index, ByteOrderReader.ReadInt32((byte[])data, 416, i, 908));
                index.SetOrder4(ByteOrderReader.ReadInt32((byte[])data, 470, i, 908));
                aaji(index, ByteOrderReader.ReadInt32((byte[])data, 474, i, 908));
                index.SetTimestamp2(aaio(data, 478, i, 908));
                aajj(index, ByteOrderReader.ReadInt32((byte[])data, 482, i, 908));
                // The 96 integers run from 486 + 4 * 0 = 486 to 486 + 4 * 95 = 866 and end at byte
                // 869, just before the field read at 870. All 96 are added whatever their values.
                for (int entry = 0; entry < 96; entry++)
                {
                    int value = ByteOrderReader.ReadInt32((byte[])data, 486 + entry * 4, i, 908);
                    index.GetIndexes().Add(value);
                }
                aajk(index, ByteOrderReader.ReadInt32((byte[])data, 870, i, 908));
                aace.Add(index);
            }
        }

        /// <summary>
        /// Reads 174-byte records into family objects appended to groups.
        /// </summary>
        private static void ParseGroups(object data)
        {
            for (int i = 0; i < ((Array)data).Length / 174; i++)
            {
                GedcomFile.Family2 family = new GedcomFile.Family2();
                aajl(family, ByteOrderReader.ReadUtf8String((byte[])data, 0, 1, i, 174));
                byte flags = ByteOrderReader.ReadByte((byte[])data, 2, i, 174);
                aajm(family, aaiz(flags, 0));
                // True when bit 1 is set or when aaiz reports bit 2 or bit 3. || stops at the
                // first true test, so aaiz is not called for later bits once an earlier test
                // succeeds.
                bool flagged = ByteHelpers.TestBit(flags, 1) || aaiz(flags, 2) || aaiz(flags, 3);
                aajn(family, flagged);
                aajo(family, ByteOrderReader.ReadInt32((byte[])data, 4, i, 174));
                aajp(family, ByteOrderReader.ReadInt32((byte[])data, 8, i, 174));
                aajq(family, ByteOrderReader.ReadInt32((byte[])data, 12, i, 174));
                // Six bytes again: the next field starts at 22, and likewise 90 is followed by 96.
                aajr(family, aago(data, 16, i, 174));
                aajs(family, ByteOrderReader.ReadInt32((byte[])data, 22, i, 174));
                aajt(family, ByteOrderReader.ReadInt32((byte[])data, 26, i, 174));
                family.SetSealingOrder(ByteOrderReader.ReadInt32((byte[])data, 30, i, 174));
                aaju(family, ByteOrderReader.ReadInt32((byte[])data, 34, i, 174));
                family.SetSourceOrder(ByteOrderReader.ReadInt32((byte[])data, 38, i, 174));
                aajv(family, ByteOrderReader.ReadInt32((byte[])data, 42, i, 174));
                aajw(family, aago(data, 90, i, 174));
                aajx(family, ByteOrderReader.ReadInt32((byte[])data, 96, i, 174));
                aajy(family, ByteOrderReader.ReadInt32((byte[])data, 100, i, 174));
                family.Event = ByteOrderReader.ReadInt32((byte[])data, 134, i, 174);
                aajz(family, ByteOrderReader.ReadInt32((byte[])data, 138, i, 174));
                aaka(family, ByteOrderReader.ReadInt32((byte[])data, 142, i, 174));
                aakb(family, aaio(data, 150, i, 174));
                groups.Add(family);
            }
        }

        /// <summary>
        /// Reads 255-byte records. The last string starts at 17 with length 238, so it ends exactly
        /// at the record's final byte (17 + 238 = 255).
        /// </summary>
        private static void ParseTags(object data)
        {
            for (int i = 0; i < ((Array)data).Length / 255; i++)
            {
                GedcomFile.WebLink link = new GedcomFile.WebLink();
                // A four-byte string at offset 0, followed by three integers at 4, 8 and 12.
                link.Tag = (string)ByteOrderReader.ReadUtf8String((byte[])data, 0, 4, i, 255);
                aakc(link, ByteOrderReader.ReadInt32((byte[])data, 4, i, 255));
                aakd(link, ByteOrderReader.ReadInt32((byte[])data, 8, i, 255));
                aake(link, ByteOrderReader.ReadInt32((byte[])data, 12, i, 255));
                aakf(link, ByteOrderReader.ReadUtf8String((byte[])data, 16, 1, i, 255));
                link.SetLinkTarget((string)ByteOrderReader.ReadUtf8String((byte[])data, 17, 238, i, 255));
                tagEntries.Add(link);
            }
        }

        /// <summary>
        /// Walks a buffer of variable-length entries instead of fixed records. Each entry is a
        /// 19-byte header followed by text up to a zero byte, and the text of each non-empty entry
        /// is stored in blocks under its start position plus baseOffset.
        /// </summary>
        private static void ParseBlocks(object data, int blockIndex)
        {
            // Maps positions in this buffer into one shared key space. Block 0 starts at 10240 and
            // each later block lies 8192 further on, so with blockIndex 2 the base is 26624 and an
            // entry starting at position 100 is keyed 26724.
            int baseOffset = 10240 + blockIndex * 8192;
            int pos = 0;
            // A new entry is attempted only while at least 20 bytes remain from pos, so a tail
            // shorter than a header plus one byte is never read.
            while (pos < ((Array)data).Length - 19)
            {
                int start = pos;
                pos += 19;
                // Skips the header, then scans text until a zero byte or the end of the array. The
                // Length check keeps the scan inside the array when the final text has no
                // terminator.
                while (pos < ((Array)data).Length && ((byte[])data)[pos] > 0)
                {
                    pos++;
                }
                // For example, an entry at 0 whose text fills bytes 19 to 23, with a zero at 24,
                // gives length 24 - 0 - 19 = 5.
                int length = pos - start - 19;
                // A header followed directly by a zero byte gives length 0 and adds nothing, but
                // the loop still moves past it.
                if (length > 0)
                {
                    GedcomFile.TextFragment fragment = new GedcomFile.TextFragment();
                    // Record index and size are passed as zero here, unlike in the fixed-record
                    // readers, because start + 19 is already the text's position in the buffer.
                    aakg(fragment, ByteOrderReader.ReadUtf8String((byte[])data, start + 19, length, 0, 0));
                    blocks.Add(start + baseOffset, fragment);
                }
                // Steps over the zero terminator so the next header begins right after it. After
                // the example above, the next entry starts at 25.
                pos++;
            }
        }

        /// <summary>
        /// Reads 64-byte records: three one-byte strings at 0, 1 and 2, then a flag byte at 3 whose
        /// bits 0 and 1 are read separately.
        /// </summary>
        private static void ParseStatuses(object data)
        {
            for (int i = 0; i < ((Array)data).Length / 64; i++)
            {
                GedcomFile.LifeEvent lifeEvent = new GedcomFile.LifeEvent();
                lifeEvent.SetPlace((string)ByteOrderReader.ReadUtf8String((byte[])data, 0, 1, i, 64));
                lifeEvent.SetCause((string)ByteOrderReader.ReadUtf8String((byte[])data, 1, 1, i, 64));
                lifeEvent.Status = (string)ByteOrderReader.ReadUtf8String((byte[])data, 2, 1, i, 64);
                byte flags = ByteOrderReader.ReadByte((byte[])data, 3, i, 64);
                lifeEvent.SetIsPrimary(ByteHelpers.TestBit(flags, 0));
                aakh(lifeEvent, aaiz(flags, 1));
                aaki(lifeEvent, ByteOrderReader.ReadInt32((byte[])data, 4, i, 64));
                aakj(lifeEvent, ByteOrderReader.ReadInt32((byte[])data, 8, i, 64));
                aakk(lifeEvent, ByteOrderReader.ReadInt32((byte[])data, 12, i, 64));
                aakl(lifeEvent, ByteOrderReader.ReadInt32((byte[])data, 16, i, 64));
                aakm(lifeEvent, ReadDate(data, 20, i, 64));
                aakn(lifeEvent, ByteOrderReader.ReadInt32((byte[])data, 26, i, 64));
                aako(lifeEvent, ByteOrderReader.ReadInt32((byte[])data, 30, i, 64));
                // This value is derived rather than read. It comes from what aakp and aakq return
                // for lifeEvent after the record's fields are applied. When aakp returns 0 the
                // string comparison is skipped, and the string cast makes == compare contents
                // against the localized text for id 40406.
                aakr(lifeEvent, aakp(lifeEvent) == 0 || (string)aakq(lifeEvent) == Localization3.StringTable.cwao(40406));
                fileEntries.Add(lifeEvent);
            }
        }

        /// <summary>
        /// Reads 70-byte records into citation objects appended to dates.
        /// </summary>
        private static void ParseDates(object data)
        {
            for (int i = 0; i < ((Array)data).Length / 70; i++)
            {
                GedcomFile.SourceCitation citation = new GedcomFile.SourceCitation();
                // The one-byte string at offset 1 is compared through aakt with resource text
                // 38602. The same byte is read again as a raw byte for aaku on the next line.
                citation.SetIsLinked(aakt(ByteOrderReader.ReadUtf8String((byte[])data, 1, 1, i, 70), GetResourceString(38602)));
                aaku(citation, ByteOrderReader.ReadByte((byte[])data, 1, i, 70));
                citation.Source = ByteOrderReader.ReadInt32((byte[])data, 4, i, 70);
                aakv(citation, ByteOrderReader.ReadInt32((byte[])data, 12, i, 70));
                aakw(citation, ByteOrderReader.ReadInt32((byte[])data, 20, i, 70));
                citation.Reference = ByteOrderReader.ReadInt32((byte[])data, 28, i, 70);
                aakx(citation, ByteOrderReader.ReadInt32((byte[])data, 32, i, 70));
                aaky(citation, ByteOrderReader.ReadInt32((byte[])data, 36, i, 70));
                aakz(citation, ByteOrderReader.ReadInt32((byte[])data, 40, i, 70));
                // The aago result is cast to GedcomDate, and a value of any other type throws
                // InvalidCastException here.
                citation.Date = (GedcomFile.GedcomDate)aago(data, 44, i, 70);
                dates.Add(citation);
            }
        }

        /// <summary>
        /// Reads 142-byte records into source objects appended to aaby.
        /// </summary>
        private static void ParseAuthors(object data)
        {
            for (int i = 0; i < ((Array)data).Length / 142; i++)
            {
                GedcomFile.SourceRecord source = new GedcomFile.SourceRecord();
                aala(source, ByteOrderReader.ReadInt32((byte[])data, 0, i, 142));
                aalb(source, ByteOrderReader.ReadInt32((byte[])data, 8, i, 142));
                aalc(source, ByteOrderReader.ReadInt32((byte[])data, 12, i, 142));
                source.Author = ByteOrderReader.ReadInt32((byte[])data, 16, i, 142);
                aald(source, ByteOrderReader.ReadInt32((byte[])data, 20, i, 142));
                aale(source, ByteOrderReader.ReadInt32((byte[])data, 24, i, 142));
                aalf(source, ByteOrderReader.ReadInt32((byte[])data, 28, i, 142));
                source.Comments = ByteOrderReader.ReadInt32((byte[])data, 32, i, 142);
                aalg(source, ByteOrderReader.ReadInt32((byte[])data, 36, i, 142));
                source.SetSequence(ByteOrderReader.ReadInt32((byte[])data, 64, i, 142));
                aalh(source, ByteOrderReader.ReadInt32((byte[])data, 68, i, 142));
                // The private flag comes from a one-byte string at 113, compared through aakt with
                // text id 38602. ParseDates passes the same id to GetResourceString, but here the
                // text is fetched with Localization3.StringTable.cwao.
                source.SetIsPrivate(aakt(ByteOrderReader.ReadUtf8String((byte[])data, 113, 1, i, 142), Localization3.StringTable.cwao(38602)));
                aaby.Add(source);
            }
        }
    }
}
