/*
 * Parses the fixed-size binary records held in mpiStream into the static record lists and then
 * converts them into the shared data collection. Each Load method that takes an array walks it in
 * fixed strides and appends one record per stride to its static list. Each field is a 4-byte
 * integer, fixed-width text decoded in place, or a 4-byte stream position whose NUL-terminated
 * text is read from mpiStream. LoadHeader fills mpiRecord from the first 4096 bytes, and LoadBlock
 * reads the 8192-byte blocks that follow it. Pointer strings move mpiStream's position, so every
 * block or header read seeks first.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.IO;
using System.Buffers;

namespace Telvozo.MyFamilyTree
{
    internal partial class Paf4
    {
        /// <summary>
        /// Builds one SourceRecord per 479-byte record. The integer division drops a trailing
        /// partial record, so an array shorter than 479 bytes adds nothing. Text fields are read in
        /// place with fixed widths; for example, record 2's Author is the 121 bytes starting at 2 *
        /// 479 + 1 = 959.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void LoadSource(Array by)
        {
            for (int i = 0; i < by.Length / 479; i++)
            {
                SourceRecord sr = new SourceRecord();
                {
                    // Archived is true whenever the single byte at offset 0 decodes to anything
                    // other than nai(52130).
                    sr.Archived = NotEqual(GetStringFromArray(by, 0, 1, i, 479), nai(52130));
                    sr.Author = GetStringFromArray(by, 1, 121, i, 479);
                    sr.Title = GetStringFromArray(by, 123, 121, i, 479);
                    sr.Publishing = GetStringFromArray(by, 245, 121, i, 479);
                    sr.CallNumber = GetStringFromArray(by, 367, 91, i, 479);
                    sr.nmk(GetIntFromArray(by, 459, i, 479));
                    sr.nmm(GetIntFromArray(by, 471, i, 479));
                    sr.Repository = GetIntFromArray(by, 475, i, 479);
                }
                mpiSources.Add(sr);
            }
        }

        /// <summary>
        /// Builds one RepositoryRecord per 299-byte record, reading only inline fixed-width text
        /// and the Id integer at offset 287, so it never moves mpiStream.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void LoadRepository(Array by)
        {
            for (int i = 0; i < by.Length / 299; i++)
            {
                RepositoryRecord rr = new RepositoryRecord();
                {
                    rr.Archived = NotEqual(GetStringFromArray(by, 0, 1, i, 299), nai(52130));
                    rr.Name = GetStringFromArray(by, 1, 91, i, 299);
                    rr.Line1 = GetStringFromArray(by, 93, 41, i, 299);
                    rr.Line2 = GetStringFromArray(by, 135, 41, i, 299);
                    rr.Line3 = GetStringFromArray(by, 177, 41, i, 299);
                    rr.City = GetStringFromArray(by, 219, 41, i, 299);
                    rr.Phone = GetStringFromArray(by, 261, 25, i, 299);
                    rr.Id = GetIntFromArray(by, 287, i, 299);
                }
                mpiRepositories.Add(rr);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void LoadOtherEvent(Array by)
        {
            // Builds one OtherEventRecord per 84-byte record. Bytes 0 to 7 of each record are not
            // read.
            for (int i = 0; i < by.Length / 84; i++)
            {
                OtherEventRecord oer = new OtherEventRecord();
                {
                    oer.Id = GetIntFromArray(by, 8, i, 84);
                    oer.Type = GetStringFromArray(by, 12, 1, i, 84);
                    // Description and Place use the four-argument overload, so their 4 bytes are a
                    // stream position and each read seeks mpiStream.
                    oer.Description = GetStringFromArray(by, 13, i, 84);
                    oer.Number = GetIntFromArray(by, 17, i, 84);
                    // GetDateFromArray takes an absolute offset, so the record base is added here;
                    // for record 1, Date starts at 21 + 84 = 105 and EndDate at 135.
                    oer.Date = GetDateFromArray(by, 21 + 84 * i, 6);
                    oer.Place = GetStringFromArray(by, 27, i, 84);
                    oer.Citation = GetIntFromArray(by, 47, i, 84);
                    oer.EndDate = GetDateFromArray(by, 51 + 84 * i, 6);
                    oer.DateModifier = GetStringFromArray(by, 65, 1, i, 84);
                }
                // Slots whose Id is zero are read but not kept, so mpiOtherEvents can be shorter
                // than the record count.
                if (oer.Id != 0)
                    mpiOtherEvents.Add(oer);
            }
        }

        /// <summary>
        /// Builds one FactRecord per 60-byte record, mixing pointer strings at offsets 0 to 8,
        /// inline text at offsets 24 to 46, and two raw bytes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void LoadFact(Array by)
        {
            for (int i = 0; i < by.Length / 60; i++)
            {
                FactRecord fr = new FactRecord();
                {
                    fr.Title = GetStringFromArray(by, 0, i, 60);
                    fr.npt(GetStringFromArray(by, 4, i, 60));
                    fr.npv(GetStringFromArray(by, 8, i, 60));
                    fr.Id = GetIntFromArray(by, 20, i, 60);
                    fr.npz(GetStringFromArray(by, 24, 9, i, 60));
                    fr.Abbreviation = GetStringFromArray(by, 34, 2, i, 60);
                    fr.nqb(GetStringFromArray(by, 37, 4, i, 60));
                    // The byte casts require the array to be a byte[]; any other array type throws
                    // InvalidCastException here. For record i, these are bytes 44 + 60i and 45 +
                    // 60i, passed through unconverted.
                    fr.nqd(((byte[])by)[44 + 60 * i]);
                    fr.nqf(((byte[])by)[45 + 60 * i]);
                    fr.Type = GetStringFromArray(by, 46, 1, i, 60);
                }
                mpiFacts.Add(fr);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void LoadIndividualData(Array by)
        {
            for (int i = 0; i < by.Length / 96; i++)
            {
                IndividualDataRecord idr = new IndividualDataRecord();
                {
                    // The 32-bit count at offset 0 is added as seconds to whatever DateModified
                    // holds on a new record.
                    idr.DateModified = idr.DateModified.AddSeconds(GetIntFromArray(by, 0, i, 96));
                    idr.Multimedia = GetIntFromArray(by, 12, i, 96);
                    idr.Contact = GetIntFromArray(by, 16, i, 96);
                    idr.Nickname = GetStringFromArray(by, 20, i, 96);
                    idr.Aka = GetStringFromArray(by, 24, i, 96);
                    idr.TitlePrefix = GetStringFromArray(by, 28, i, 96);
                    idr.CauseOfDeath = GetStringFromArray(by, 32, i, 96);
                    idr.MarriedName = GetStringFromArray(by, 36, i, 96);
                    idr.PhysicalDescription = GetStringFromArray(by, 40, i, 96);
                    idr.BaptismPlace = GetStringFromArray(by, 52, i, 96);
                }
                mpiIndividualData.Add(idr);
            }
        }

        /// <summary>
        /// Builds one ContactRecord per 52-byte record. Offset 0 is skipped, and every field from 4
        /// to 40 is a pointer string, so this loop seeks mpiStream ten times per record.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void LoadContact(Array by)
        {
            for (int i = 0; i < by.Length / 52; i++)
            {
                ContactRecord cr = new ContactRecord();
                {
                    cr.ContactName = GetStringFromArray(by, 4, i, 52);
                    cr.nrn(GetStringFromArray(by, 8, i, 52));
                    cr.nrp(GetStringFromArray(by, 12, i, 52));
                    cr.City = GetStringFromArray(by, 16, i, 52);
                    cr.State = GetStringFromArray(by, 20, i, 52);
                    cr.PostalCode = GetStringFromArray(by, 24, i, 52);
                    cr.Country = GetStringFromArray(by, 28, i, 52);
                    cr.Phone = GetStringFromArray(by, 32, i, 52);
                    cr.Email = GetStringFromArray(by, 36, i, 52);
                    cr.nsd(GetStringFromArray(by, 40, i, 52));
                }
                mpiContacts.Add(cr);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void LoadMultimedia(Array by)
        {
            for (int i = 0; i < by.Length / 64; i++)
            {
                MultimediaRecord mrt = new MultimediaRecord();
                {
                    // The offsets are written relative to 28 and resolve to 0, 4, 8 and so on up
                    // to 24. The one-byte Type sits at 28 itself.
                    mrt.Link = GetIntFromArray(by, 28 - 28, i, 64);
                    mrt.nsu(GetIntFromArray(by, 28 - 24, i, 64));
                    mrt.nsw(GetIntFromArray(by, 28 - 20, i, 64));
                    mrt.FileName = GetStringFromArray(by, 28 - 16, i, 64);
                    mrt.Caption = GetStringFromArray(by, 28 - 12, i, 64);
                    mrt.Description = GetStringFromArray(by, 28 - 8, i, 64);
                    mrt.nte(GetStringFromArray(by, 28 - 4, i, 64));
                    mrt.Type = GetStringFromArray(by, 28, 1, i, 64);
                    // The flag is true only when byte 29 of the record equals exactly 100.
                    mrt.nti(((byte[])by)[29 + 64 * i] == 100);
                }
                mpiMultimedias.Add(mrt);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void LoadHeader()
        {
            // The 4096-byte buffer is handed back to the pool mpiBufferPool at the end of the method, so no
            // reference to it may be kept after that.
            byte[] by = mpiBufferPool.Allocate(4096);
            SeekStream(mpiStream, 0L, SeekOrigin.Begin);
            ReadStream(mpiStream, by, 0, 4096);
            HeaderRecord header = (HeaderRecord)mpiRecord;
            // Index 0 and stride 0 make each offset absolute within the 4096-byte header.
            header.NextIDNumber = GetIntFromArray(by, 268, 0, 0);
            header.Given = GetStringFromArray(by, 416, 60, 0, 0);
            header.Surname = GetStringFromArray(by, 477, 60, 0, 0);
            header.AddressLine1 = GetStringFromArray(by, 538, 60, 0, 0);
            header.AddressLine2 = GetStringFromArray(by, 599, 60, 0, 0);
            header.AddressLine3 = GetStringFromArray(by, 660, 60, 0, 0);
            header.Country = GetStringFromArray(by, 782, 60, 0, 0);
            header.Phone = GetStringFromArray(by, 843, 25, 0, 0);
            header.AFN = GetStringFromArray(by, 869, 12, 0, 0);
            header.Email = GetStringFromArray(by, 1600, 60, 0, 0);
            // Reading the header left the stream at 4096, so it is rewound to 0 for whatever reads
            // next.
            SeekStream(mpiStream, 0L, SeekOrigin.Begin);
            mpiBufferPool.Free(by);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void LoadBlock(Int32 ByIndex, Array by)
        {
            // Block n starts after the 4096-byte header, so block 2 is read from 4096 + 2 * 8192 =
            // 20480. The offset is computed in Int32, which keeps it in range only for ByIndex up
            // to 262143.
            SeekStream(mpiStream, 4096 + ByIndex * 8192, SeekOrigin.Begin);
            ReadStream(mpiStream, by, 0, 8192);
        }

        /// <summary>
        /// Reads the 4-byte value at offset + strideLength * index as a stream position, then reads
        /// the text found there. The string comes from the stream, not from the array, and the
        /// stream is left just past the text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static String GetStringFromArray(Array by, Int32 offset, Int32 index, Int32 strideLength)
        {
            Int32 position = GetIntFromArray(by, offset, index, strideLength);
            // The text starts 13 bytes after the stored position; a stored value of 100 starts
            // reading at byte 113.
            SeekStream(mpiStream, position + 13, SeekOrigin.Begin);
            ClearBuilder(mpiCacheA);
            // Characters are appended until a zero byte or until the stream position passes mpiLength,
            // so an unterminated string stops at that bound instead of running to the end of the
            // file.
            while (GetPosition(mpiStream) <= mpiLength)
            {
                if (PeekChar(mpiReader) == 0)
                    break;
                AppendChar(mpiCacheA, ReadChar(mpiReader));
            }
            // Splitting on the single NUL character of new char[1] keeps only the text before any
            // NUL.
            return ((string[])SplitString(mpiCacheA.ToString(), new char[1]))[0];
        }

        /// <summary>
        /// Combines the four bytes at offset + strideLength * index into an Int32. A top byte of
        /// 128 or more gives a negative result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static Int32 GetIntFromArray(Array by, Int32 offset, Int32 index, Int32 strideLength)
        {
            Int32 position = offset + strideLength * index;
            byte[] bytes = (byte[])by;
            if (BitConverter.IsLittleEndian)
            {
                // Low byte first: the bytes 0x10, 0x00, 0x00, 0x00 give 16.
                return (bytes[position + 3] << 24) + (bytes[position + 2] << 16) + (bytes[position + 1] << 8) + bytes[position];
            }
            else
            {
                return (bytes[position] << 24) + (bytes[position + 1] << 16) + (bytes[position + 2] << 8) + bytes[position + 3];
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static String GetStringFromArray(Array by, Int32 offset, Int32 length, Int32 index, Int32 strideLength)
        {
            // Decodes exactly length bytes with mpiEncoding and keeps the text before the first
            // NUL, so shorter values padded with zeros come back without the padding.
            return ((string[])SplitString(DecodeBytes(mpiEncoding, by, offset + strideLength * index, length), new char[1]))[0];
        }

        /// <summary>
        /// Unpacks a 6-byte packed date starting at the absolute offset. When IsText is set, bytes
        /// 2 to 5 are read both as the text's stream position and as the month, day and qualifier
        /// fields.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static DateRecord GetDateFromArray(Array by, Int32 offset, Int32 length)
        {
            byte[] bytes = (byte[])by;
            DateRecord dr = new DateRecord();
            dr.IsText = (bytes[offset] & 1) == 1;
            if (dr.IsText)
                dr.Text = GetStringFromArray(by, offset + 2, 0, 0);
            // The year takes bit 0 of byte 0 as bit 9, byte 1 as bits 5 to 12, and the top five
            // bits of byte 0 as bits 0 to 4. For example, byte 0 = 16 and byte 1 = 62 give 0 +
            // 1984 + 2 = 1986. Bit 0 also marks text, so a text date adds 512.
            dr.Year = ((bytes[offset] & 1) << 9) + (bytes[offset + 1] << 5) + ((bytes[offset] & 248) >> 3);
            // Month and Day are the top five bits of their bytes; 48 gives 6.
            dr.Month = (bytes[offset + 2] & 248) >> 3;
            dr.Day = (bytes[offset + 3] & 248) >> 3;
            dr.QualYear = bytes[offset + 4] & 7;
            dr.QualMonth = (bytes[offset + 4] & 248) >> 3;
            dr.QualDay = bytes[offset + 5];
            return dr;
        }

        /// <summary>
        /// LoadFacts, LoadIndividuals and LoadFamilies share one facts list, so LoadFacts fills it
        /// before the other two receive it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void ConvertData()
        {
            AddAuthor();
            LoadMultimedia();
            LoadRepositories();
            LoadSources();
            // The list's initial capacity comes from CountOtherEvents over the loaded other
            // events.
            List<Fact> facts = new List<Fact>(CountOtherEvents(mpiOtherEvents));
            LoadFacts(facts);
            LoadIndividuals(facts);
            LoadFamilies(facts);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void AddAuthor()
        {
            HeaderRecord header = (HeaderRecord)mpiRecord;
            Author author = new Author();
            author.IsPrimary = true;
            // Given comes before Surname, joined by the nai(28424) separator and passed through
            // TrimString.
            author.Name = (string)TrimString(JoinStrings(nai(28424), new string[] { header.Given, header.Surname }));
            author.FullAddress.Line1 = header.AddressLine1;
            author.FullAddress.Line2 = header.AddressLine2;
            author.FullAddress.Line3 = header.AddressLine3;
            author.FullAddress.Country = header.Country;
            author.FullAddress.Phone = header.Phone;
            author.FullAddress.Email = header.Email;
            ((DataCollection)mpiData).AuthorCollection.Add(author);
        }

        // Hidden-string lookup: gives the placeholder "s" + id (no texts are decoded).
        internal static string nai(int id)
        {
            return (string)btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(id);
        }
    }
}
