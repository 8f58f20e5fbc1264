/*
 * Parses fixed-size binary records from byte buffers into typed genealogy objects and appends them
 * to static collections shared by the partial class. Each record reader divides the buffer length
 * by its record size and builds one object per whole record. It reads each field at a fixed offset
 * through ByteOrderReader, passing the record index and record size alongside that offset. Values
 * go either to properties and Set methods on the object or to static setters named after their
 * byte offset. ReadPageIndex instead scans variable-length, zero-terminated text entries and keys
 * each by its start plus a page-based base offset. Nothing here clears the collections, so each
 * call adds to what earlier calls stored.
 */
using System;
using App.Binary;
using static Genealogy5.Registry2;

namespace App.Genealogy2;

internal partial class FamilyTreeImporter
{
    /// <summary>
    /// Builds one Individual per 420-byte record and appends it to individuals; data must be a
    /// byte[], since every read casts it and any other type throws an InvalidCastException.
    /// </summary>
    private static void ReadPersons(object data)
    {
        var index = 0;
        while (true)
        {
            // The record count uses integer division, so a trailing partial record is ignored: a
            // 900-byte buffer gives 900 / 420 = 2 records, and the last 60 bytes are never read.
            if (index >= ((Array)data).Length / 420)
            {
                break;
            }
            var person = new Individual();
            // A one-byte string taken from the record's first byte.
            SetIndividualAt0(person, ByteOrderReader.ReadUtf8String((byte[])data, 0, 1, index, 420));
            // Only a byte value of exactly 1 gives true; 0, 2 or any other value gives false.
            person.SetSurnameIsText(ByteOrderReader.ReadByte((byte[])data, 1, index, 420) == 1);
            SetIndividualAt2(person, ByteOrderReader.ReadByte((byte[])data, 2, index, 420));
            person.Surname = ByteOrderReader.ReadInt32((byte[])data, 4, index, 420);
            person.SetModifiedOrdinal(ByteOrderReader.ReadInt32((byte[])data, 8, index, 420));
            SetIndividualAt12(person, ByteOrderReader.ReadInt32((byte[])data, 12, index, 420));
            SetIndividualAt16(person, ByteOrderReader.ReadInt32((byte[])data, 16, index, 420));
            SetIndividualAt20(person, ByteOrderReader.ReadInt32((byte[])data, 20, index, 420));
            // ReadDate fields take six bytes here, since the next field starts at offset 30; the
            // same six-byte gap follows the dates at 68, 112, 156, 200 and 228.
            SetIndividualAt24(person, ReadDate(data, 24, index, 420));
            SetIndividualAt30(person, ByteOrderReader.ReadInt32((byte[])data, 30, index, 420));
            SetIndividualAt34(person, ByteOrderReader.ReadInt32((byte[])data, 34, index, 420));
            SetIndividualAt38(person, ByteOrderReader.ReadInt32((byte[])data, 38, index, 420));
            SetIndividualAt42(person, ByteOrderReader.ReadInt32((byte[])data, 42, index, 420));
            SetIndividualAt50(person, ByteOrderReader.ReadInt32((byte[])data, 50, index, 420));
            SetIndividualAt68(person, ReadDate(data, 68, index, 420));
            SetIndividualAt74(person, ByteOrderReader.ReadInt32((byte[])data, 74, index, 420));
            person.SetDeathOrdinal(ByteOrderReader.ReadInt32((byte[])data, 78, index, 420));
            person.SetDeathFormat(ByteOrderReader.ReadInt32((byte[])data, 82, index, 420));
            SetIndividualAt86(person, ByteOrderReader.ReadInt32((byte[])data, 86, index, 420));
            SetIndividualAt94(person, ByteOrderReader.ReadInt32((byte[])data, 94, index, 420));
            person.DeathDate = ReadDate(data, 112, index, 420);
            person.SetDeathRange(ByteOrderReader.ReadInt32((byte[])data, 118, index, 420));
            person.SetDeathCount(ByteOrderReader.ReadInt32((byte[])data, 122, index, 420));
            SetIndividualAt126(person, ByteOrderReader.ReadInt32((byte[])data, 126, index, 420));
            SetIndividualAt130(person, ByteOrderReader.ReadInt32((byte[])data, 130, index, 420));
            SetIndividualAt138(person, ByteOrderReader.ReadInt32((byte[])data, 138, index, 420));
            SetIndividualAt156(person, ReadDate(data, 156, index, 420));
            SetIndividualAt162(person, ByteOrderReader.ReadInt32((byte[])data, 162, index, 420));
            SetIndividualAt166(person, ByteOrderReader.ReadInt32((byte[])data, 166, index, 420));
            person.SetDeathFormatAlt(ByteOrderReader.ReadInt32((byte[])data, 170, index, 420));
            SetIndividualAt174(person, ByteOrderReader.ReadInt32((byte[])data, 174, index, 420));
            SetIndividualAt182(person, ByteOrderReader.ReadInt32((byte[])data, 182, index, 420));
            SetIndividualAt200(person, ReadDate(data, 200, index, 420));
            person.SetSurnameCount(ByteOrderReader.ReadInt32((byte[])data, 206, index, 420));
            SetIndividualAt210(person, ByteOrderReader.ReadInt32((byte[])data, 210, index, 420));
            SetIndividualAt228(person, ReadDate(data, 228, index, 420));
            person.SetSurnameNote(ByteOrderReader.ReadInt32((byte[])data, 234, index, 420));
            SetIndividualAt238(person, ByteOrderReader.ReadInt32((byte[])data, 238, index, 420));
            SetIndividualAt272(person, ByteOrderReader.ReadInt32((byte[])data, 272, index, 420));
            SetIndividualAt276(person, ByteOrderReader.ReadInt32((byte[])data, 276, index, 420));
            person.Note = ByteOrderReader.ReadInt32((byte[])data, 280, index, 420);
            person.Event = ByteOrderReader.ReadInt32((byte[])data, 284, index, 420);
            SetIndividualAt288(person, ByteOrderReader.ReadInt32((byte[])data, 288, index, 420));
            // ReadDateTime values are four bytes wide in this layout: the next one starts at 308.
            person.CreatedDate = ByteOrderReader.ReadDateTime((byte[])data, 304, index, 420);
            SetIndividualAt308(person, ByteOrderReader.ReadDateTime((byte[])data, 308, index, 420));
            person.SetSurnameOrdinal(ByteOrderReader.ReadInt32((byte[])data, 320, index, 420));
            SetIndividualAt324(person, ByteOrderReader.ReadInt32((byte[])data, 324, index, 420));
            SetIndividualAt328(person, ByteOrderReader.ReadInt32((byte[])data, 328, index, 420));
            person.Nickname = ByteOrderReader.ReadInt32((byte[])data, 332, index, 420);
            SetIndividualAt336(person, ByteOrderReader.ReadInt32((byte[])data, 336, index, 420));
            SetIndividualAt340(person, ByteOrderReader.ReadInt32((byte[])data, 340, index, 420));
            person.SetSuffixNote(ByteOrderReader.ReadInt32((byte[])data, 344, index, 420));
            SetIndividualAt348(person, ByteOrderReader.ReadInt32((byte[])data, 348, index, 420));
            SetIndividualAt352(person, ByteOrderReader.ReadInt32((byte[])data, 352, index, 420));
            SetIndividualAt360(person, ByteOrderReader.ReadInt32((byte[])data, 360, index, 420));
            person.SetEventCount(ByteOrderReader.ReadInt32((byte[])data, 372, index, 420));
            // The 12-byte string spans offsets 376 to 387.
            person.AFN = ByteOrderReader.ReadUtf8String((byte[])data, 376, 12, index, 420);
            // Offset 393 holds a bit-flag byte, and only bit 0 is used, passed to the setter as a
            // boolean.
            var flags = ByteOrderReader.ReadByte((byte[])data, 393, index, 420);
            SetIndividualAt393(person, IsBitSet(flags, 0));
            // The object is added only after every field is set, so a read that throws part way
            // through adds nothing for that record.
            individuals.Add(person);
            index++;
        }
    }

    /// <summary>
    /// Reads 132-byte records into FamilyRecord objects and adds them to families.
    /// </summary>
    private static void ReadCitations(object data)
    {
        var index = 0;
        while (true)
        {
            // Same whole-record count as the other readers: a 300-byte buffer yields 300 / 132 = 2
            // records.
            if (index >= ((Array)data).Length / 132)
            {
                break;
            }
            var family = new FamilyRecord();
            SetFamilyAt0(family, ByteOrderReader.ReadUtf8String((byte[])data, 0, 1, index, 132));
            SetFamilyAt4(family, ByteOrderReader.ReadInt32((byte[])data, 4, index, 132));
            SetFamilyAt8(family, ByteOrderReader.ReadInt32((byte[])data, 8, index, 132));
            family.SetCitationQuality(ByteOrderReader.ReadInt32((byte[])data, 12, index, 132));
            SetFamilyAt16(family, ReadDate(data, 16, index, 132));
            SetFamilyAt22(family, ByteOrderReader.ReadInt32((byte[])data, 22, index, 132));
            SetFamilyAt26(family, ByteOrderReader.ReadInt32((byte[])data, 26, index, 132));
            SetFamilyAt30(family, ByteOrderReader.ReadInt32((byte[])data, 30, index, 132));
            SetFamilyAt34(family, ByteOrderReader.ReadInt32((byte[])data, 34, index, 132));
            SetFamilyAt42(family, ByteOrderReader.ReadInt32((byte[])data, 42, index, 132));
            SetFamilyAt86(family, ReadDate(data, 86, index, 132));
            SetFamilyAt92(family, ByteOrderReader.ReadInt32((byte[])data, 92, index, 132));
            family.SetMarriageCitation(ByteOrderReader.ReadInt32((byte[])data, 96, index, 132));
            SetFamilyAt96(family, ByteOrderReader.ReadInt32((byte[])data, 96, index, 132));
            SetFamilyAt100(family, ByteOrderReader.ReadInt32((byte[])data, 100, index, 132));
            family.Citation = ByteOrderReader.ReadInt32((byte[])data, 104, index, 132);
            family.SetRecordDate(ByteOrderReader.ReadDateTime((byte[])data, 112, index, 132));
            families.Add(family);
            index++;
        }
    }

    /// <summary>
    /// Builds one RecordLink per 255-byte record and appends it to recordLinks. The layout is a
    /// 4-byte string at 0, Int32 values at 4, 8 and 12, a 1-byte string at 16, and a 238-byte
    /// string at 17, which runs exactly to the record end (17 + 238 = 255).
    /// </summary>
    private static void ReadPlaces(object data)
    {
        var index = 0;
        while (true)
        {
            if (index >= ((Array)data).Length / 255)
            {
                break;
            }
            var link = new RecordLink();
            SetLinkAt0(link, ByteOrderReader.ReadUtf8String((byte[])data, 0, 4, index, 255));
            SetLinkAt4(link, ByteOrderReader.ReadInt32((byte[])data, 4, index, 255));
            SetLinkAt8(link, ByteOrderReader.ReadInt32((byte[])data, 8, index, 255));
            SetLinkAt12(link, ByteOrderReader.ReadInt32((byte[])data, 12, index, 255));
            SetLinkAt16(link, ByteOrderReader.ReadUtf8String((byte[])data, 16, 1, index, 255));
            SetLinkAt17(link, ByteOrderReader.ReadUtf8String((byte[])data, 17, 238, index, 255));
            recordLinks.Add(link);
            index++;
        }
    }

    /// <summary>
    /// Splits a page buffer into entries, each an 18-byte header followed by text ending at a zero
    /// byte, and stores each non-empty text as a TextFragment in textFragments. The header bytes
    /// themselves are skipped, not parsed.
    /// </summary>
    private static void ReadPageIndex(object data, int page)
    {
        var bytes = (byte[])data;
        // The key base places page 0 at 10240 and each later page 8192 further on; page 2 gives
        // 10240 + 2 * 8192 = 26624.
        var baseOffset = 10240 + page * 8192;
        var position = 0;
        // An entry is started only while a header plus at least one more byte fits; with a
        // 100-byte buffer the loop stops once position reaches 82.
        while (position < bytes.Length - 18)
        {
            var start = position;
            position += 18;
            // Scans the text up to the next zero byte or the buffer end; a byte above zero
            // continues the text.
            while (position < bytes.Length && bytes[position] > 0)
            {
                position++;
            }

            // Text length excludes the header; an entry starting at 40 whose zero byte sits at 63
            // gives 63 - 40 - 18 = 5 bytes of text.
            var length = position - start - 18;
            // A header followed at once by a zero byte yields length 0 and stores nothing.
            if (length > 0)
            {
                var fragment = new TextFragment();
                // Zeros are passed for the record index and size, so the offset start + 18 is the
                // text's own position in the buffer rather than a field offset within a record.
                SetFragmentText(fragment, ByteOrderReader.ReadUtf8String((byte[])data, start + 18, length, 0, 0));
                // The key is the entry's header start plus the page base, so the entry at 40 on
                // page 2 is stored under 26664.
                textFragments.Add(start + baseOffset, fragment);
            }

            // Steps over the zero terminator so the next entry's header begins on the following
            // byte.
            position++;
        }
    }

    /// <summary>
    /// Reads 56-byte SpouseLink2 records into spouseLinks.
    /// </summary>
    private static void ReadFamilies(object data)
    {
        // Builds one SpouseLink2 per 56-byte record and appends it to spouseLinks; the last field
        // read is at offset 30.
        var index = 0;
        while (true)
        {
            if (index >= ((Array)data).Length / 56)
            {
                break;
            }
            var spouseLink = new SpouseLink2();
            // The bytes at offsets 0, 1 and 2 are each read as a separate one-character string.
            SetSpouseLinkAt0(spouseLink, ByteOrderReader.ReadUtf8String((byte[])data, 0, 1, index, 56));
            SetSpouseLinkAt1(spouseLink, ByteOrderReader.ReadUtf8String((byte[])data, 1, 1, index, 56));
            spouseLink.Status = ByteOrderReader.ReadUtf8String((byte[])data, 2, 1, index, 56);
            spouseLink.Marriage = ByteOrderReader.ReadInt32((byte[])data, 4, index, 56);
            SetSpouseLinkAt8(spouseLink, ByteOrderReader.ReadInt32((byte[])data, 8, index, 56));
            SetSpouseLinkAt12(spouseLink, ByteOrderReader.ReadInt32((byte[])data, 12, index, 56));
            spouseLink.Child = ByteOrderReader.ReadInt32((byte[])data, 16, index, 56);
            SetSpouseLinkAt20(spouseLink, ReadDate(data, 20, index, 56));
            SetSpouseLinkAt26(spouseLink, ByteOrderReader.ReadInt32((byte[])data, 26, index, 56));
            SetSpouseLinkAt30(spouseLink, ByteOrderReader.ReadInt32((byte[])data, 30, index, 56));
            // The flag is derived from values set just above, so this must stay after those
            // setters. It is true when the kind is 0 or the text equals string table entry 40406.
            var flag = GetSpouseLinkKind(spouseLink) == 0
                || GetSpouseLinkText(spouseLink) == GetString(40406);
            SetSpouseLinkFlag(spouseLink, flag);
            spouseLinks.Add(spouseLink);
            index++;
        }
    }

    /// <summary>
    /// Reads 64-byte SourceCitation records into citations.
    /// </summary>
    private static void ReadSources(object data)
    {
        var index = 0;
        while (true)
        {
            if (index >= ((Array)data).Length / 64)
            {
                break;
            }
            var citation = new SourceCitation();
            // The boolean comes from comparing the one-byte string at offset 1 with string table
            // entry 38602; the byte at the same offset is also stored separately on the next line.
            citation.SetSourceIsRange(CompareText(ByteOrderReader.ReadUtf8String((byte[])data, 1, 1, index, 64), GetString(38602)));
            SetCitationAt1(citation, ByteOrderReader.ReadByte((byte[])data, 1, index, 64));
            // Int32 fields are read at offsets 4, 12, 20, 24, 28, 32 and 36 of the 64-byte record;
            // the bytes between them are not read.
            citation.Source = ByteOrderReader.ReadInt32((byte[])data, 4, index, 64);
            SetCitationAt12(citation, ByteOrderReader.ReadInt32((byte[])data, 12, index, 64));
            SetCitationAt20(citation, ByteOrderReader.ReadInt32((byte[])data, 20, index, 64));
            citation.Reference = ByteOrderReader.ReadInt32((byte[])data, 24, index, 64);
            SetCitationAt28(citation, ByteOrderReader.ReadInt32((byte[])data, 28, index, 64));
            citation.Comments = ByteOrderReader.ReadInt32((byte[])data, 32, index, 64);
            SetCitationAt36(citation, ByteOrderReader.ReadInt32((byte[])data, 36, index, 64));
            citations.Add(citation);
            index++;
        }
    }

    /// <summary>
    /// Reads 128-byte SourceRecord records into sources. The loop runs while whole records remain, the
    /// same as the other readers.
    /// </summary>
    private static void ReadNotes(object data)
    {
        var index = 0;
        while (true)
        {
            // The test is written the other way round from the other readers, but it gives the
            // same whole-record count: a record is read only while index is below Length / 128,
            // and the loop breaks otherwise.
            if (index < ((Array)data).Length / 128)
            {
                var source = new SourceRecord();
                SetSourceAt0(source, ByteOrderReader.ReadInt32((byte[])data, 0, index, 128));
                SetSourceAt8(source, ByteOrderReader.ReadInt32((byte[])data, 8, index, 128));
                SetSourceAt12(source, ByteOrderReader.ReadInt32((byte[])data, 12, index, 128));
                source.Author = ByteOrderReader.ReadInt32((byte[])data, 16, index, 128);
                SetSourceAt20(source, ByteOrderReader.ReadInt32((byte[])data, 20, index, 128));
                SetSourceAt24(source, ByteOrderReader.ReadInt32((byte[])data, 24, index, 128));
                SetSourceAt28(source, ByteOrderReader.ReadInt32((byte[])data, 28, index, 128));
                source.Comments = ByteOrderReader.ReadInt32((byte[])data, 32, index, 128);
                SetSourceAt36(source, ByteOrderReader.ReadInt32((byte[])data, 36, index, 128));
                SetSourceAt56(source, ByteOrderReader.ReadInt32((byte[])data, 56, index, 128));
                source.SetTitleOrdinal(ByteOrderReader.ReadInt32((byte[])data, 60, index, 128));
                // IsExtended is true whenever the one-character string at offset 105 differs from
                // string table entry 38602, including when that byte is empty or unexpected.
                source.SetIsExtended(ByteOrderReader.ReadUtf8String((byte[])data, 105, 1, index, 128) != GetString(38602));
                sources.Add(source);
                index++;
                // Returns to the bound check for the next record; without it the loop would fall
                // through to the break after the first record.
                continue;
            }

            break;
        }
    }

    /// <summary>
    /// Reads 64-byte RepositoryRecord records into repositories.
    /// </summary>
    private static void ReadAddresses(object data)
    {
        var index = 0;
        while (true)
        {
            if (index >= ((Array)data).Length / 64)
            {
                break;
            }
            var repository = new RepositoryRecord();
            SetRepositoryAt0(repository, ByteOrderReader.ReadInt32((byte[])data, 0, index, 64));
            SetRepositoryAt4(repository, ByteOrderReader.ReadInt32((byte[])data, 4, index, 64));
            SetRepositoryAt8(repository, ByteOrderReader.ReadInt32((byte[])data, 8, index, 64));
            SetRepositoryAt12(repository, ByteOrderReader.ReadInt32((byte[])data, 12, index, 64));
            SetRepositoryAt16(repository, ByteOrderReader.ReadInt32((byte[])data, 16, index, 64));
            SetRepositoryAt20(repository, ByteOrderReader.ReadInt32((byte[])data, 20, index, 64));
            SetRepositoryAt24(repository, ByteOrderReader.ReadInt32((byte[])data, 24, index, 64));
            // The one-character string at offset 46 becomes a boolean that is true unless it
            // matches string table entry 38602, the same test ReadNotes applies at offset 105.
            SetRepositoryAt46(repository, ByteOrderReader.ReadUtf8String((byte[])data, 46, 1, index, 64) != GetString(38602));
            repositories.Add(repository);
            index++;
        }
    }

    /// <summary>
    /// Reads 90-byte EventRecord records into events. Offsets 70 and 71 are single-character text
    /// fields.
    /// </summary>
    private static void ReadFacts(object data)
    {
        var index = 0;
        while (true)
        {
            if (index >= ((Array)data).Length / 90)
            {
                break;
            }
            // Each 90-byte EventRecord has Int32 fields up to offset 46, dates at 20 and 64, and
            // text at 70 and 71, so bytes 72 to 89 are not read.
            var record = new EventRecord();
            SetEventAt0(record, ByteOrderReader.ReadInt32((byte[])data, 0, index, 90));
            record.SetFormat(ByteOrderReader.ReadInt32((byte[])data, 4, index, 90));
            record.SetCount(ByteOrderReader.ReadInt32((byte[])data, 8, index, 90));
            SetEventAt12(record, ByteOrderReader.ReadInt32((byte[])data, 12, index, 90));
            SetEventAt16(record, ByteOrderReader.ReadInt32((byte[])data, 16, index, 90));
            // The six-byte date at 20 ends where the Int32 at 26 begins, matching the date width
            // used by the other record layouts.
            SetEventAt20(record, ReadDate(data, 20, index, 90));
            SetEventAt26(record, ByteOrderReader.ReadInt32((byte[])data, 26, index, 90));
            SetEventAt30(record, ByteOrderReader.ReadInt32((byte[])data, 30, index, 90));
            SetEventAt34(record, ByteOrderReader.ReadInt32((byte[])data, 34, index, 90));
            SetEventAt38(record, ByteOrderReader.ReadInt32((byte[])data, 38, index, 90));
            SetEventAt46(record, ByteOrderReader.ReadInt32((byte[])data, 46, index, 90));
            SetEventAt64(record, ReadDate(data, 64, index, 90));
            record.Type = ByteOrderReader.ReadUtf8String((byte[])data, 70, 1, index, 90);
            SetEventAt71(record, ByteOrderReader.ReadUtf8String((byte[])data, 71, 1, index, 90));
            events.Add(record);
            index++;
        }
    }

    // Hidden-string lookup: gives the placeholder "s" + id (no texts are decoded).
    internal static string GetString(int id)
    {
        // Delegates to Localization3.StringTable. ReadFamilies, ReadSources, ReadNotes and
        // ReadAddresses compare record text against its results, so what it returns for ids 40406
        // and 38602 decides the flags those readers set.
        return Localization3.StringTable.GetString(id);
    }
}
