/*
 * Loads fixed-width binary record files into static dictionaries keyed by a nullable int id.
 * LoadRecords reads a two-byte header whose second byte picks one of two layouts, skips the rest
 * of the header block, then slices 108- or 152-byte records into ResidenceRecords or
 * AddressRecords. LoadExtendedRecords starts at byte 50 and reads 50-byte records whose first byte
 * is a tag choosing which dictionary receives the decoded record. Both use the static TextEncoding
 * for the reader and for every text field, and both replace the dictionaries they fill, so the
 * last call to fill a dictionary decides its contents.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace FamilyTree.Import2
{
    partial class DatabaseFileReader
    {
        /// <summary>
        /// The path argument is cast to string when the stream is opened, so a non-string argument
        /// throws InvalidCastException before anything is read.
        /// </summary>
        private static void LoadRecords(object path)
        {
            // FileShare.ReadWrite lets the file be opened even while another process holds it open
            // for reading or writing.
            FileStream stream = new FileStream((string)path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            try
            {
                // The reader decodes with the same TextEncoding used for the text fields below;
                // the finally blocks release it and the stream even when a decode or a dictionary
                // Add throws.
                BinaryReader reader = new BinaryReader(stream, (Encoding)TextEncoding);
                try
                {
                    // Only header[1] is used: 0 selects the 108-byte layout, 1 the 152-byte
                    // layout, and any other value reads no records and leaves both dictionaries as
                    // they were.
                    byte[] header = reader.ReadBytes(2);
                    // This length is both the loop bound and the basis of the dictionary capacity.
                    long length = GetStreamLength(stream);
                    byte type = header[1];
                    if (type == 0)
                    {
                        // The 2 header bytes plus these 106 make a 108-byte header block, so the
                        // first record starts at offset 108, aligned with the record size.
                        ReadBytesFrom(reader, 106);
                        // Capacity is four times the file size counted in records: a 10,800-byte
                        // file gives 10800 * 4 / 108 = 400 slots for at most 99 records after the
                        // header. Assigning a new dictionary drops anything loaded earlier.
                        ResidenceRecords = new Dictionary<int?, ResidenceRecord>((int)(length * 4L / 108L));
                        while (stream.Position < length)
                        {
                            byte[] data = (byte[])ReadBytesFrom(reader, 108);
                            // Records for which IsBlankBytes returns true are skipped before any
                            // field is decoded, so they add no entry.
                            if (IsBlankBytes(data))
                                continue;
                            ResidenceRecord record = new ResidenceRecord();
                            // Numeric fields sit at fixed offsets 1, 4, 6 and 8, dates at 10 and
                            // 14, and further numbers at 18, 20 and 22.
                            SetRecordId(record, ReadUInt16At(data, 1));
                            SetRecordLink(record, ReadUInt16(data, 4));
                            SetRecordPacked(record, ReadUInt16At(data, 6));
                            SetRecordComment(record, ReadUInt16At(data, 8));
                            SetRecordStart(record, ReadDateAt(data, 10));
                            record.EndDate = (DateValue)ReadDateAt(data, 14);
                            SetRecordPackedB(record, ReadUInt16At(data, 18));
                            record.SetPriority(ReadUInt16At(data, 20));
                            record.SetWeight(ReadUInt16(data, 22));
                            // Text fields run back to back from offset 24: 24+30=54, 54+30=84,
                            // 84+15=99, 99+4=103 and 103+5=108, so the last ends exactly at the
                            // record's end. string.Trim with new char[1] strips leading and
                            // trailing '\0' characters; TrimChars is given the same one-element
                            // '\0' array.
                            SetRecordAddress1(record, TrimChars(TrimText(DecodeText(TextEncoding, data, 24, 30)), new char[1]));
                            SetRecordAddress2(record, ((string)TrimText(((Encoding)TextEncoding).GetString(data, 54, 30))).Trim(new char[1]));
                            SetRecordTextA(record, TrimChars(TrimText(DecodeText(TextEncoding, data, 84, 15)), new char[1]));
                            SetRecordTextB(record, ((string)TrimText(DecodeText(TextEncoding, data, 99, 4))).Trim(new char[1]));
                            SetRecordTextC(record, ((string)TrimText(((Encoding)TextEncoding).GetString(data, 103, 5))).Trim(new char[1]));
                            // Dictionary.Add throws ArgumentException on a repeated id, which ends
                            // the load after the finally blocks dispose the reader and stream.
                            ResidenceRecords.Add(GetRecordId(record), record);
                        }
                    }
                    else if (type == 1)
                    {
                        // 2 + 150 = 152 header bytes, matching this layout's record size, so
                        // records stay aligned.
                        ReadBytesFrom(reader, 150);
                        // Same formula as the other layout: a 15,200-byte file gives 15200 * 4 /
                        // 152 = 400 slots.
                        AddressRecords = new Dictionary<int?, AddressRecord>((int)(length * 4L / 152L));
                        while (GetStreamPosition(stream) < length)
                        {
                            byte[] data = (byte[])ReadBytesFrom(reader, 152);
                            if (IsBlankBytes(data))
                                continue;
                            AddressRecord address = new AddressRecord();
                            SetSpanId(address, ReadUInt16At(data, 1));
                            SetSpanLink(address, ReadUInt16(data, 4));
                            SetSpanPacked(address, ReadUInt16(data, 6));
                            SetSpanComment(address, ReadUInt16(data, 8));
                            SetSpanStart(address, ReadDateAt(data, 10));
                            SetSpanEnd(address, ReadDateAt(data, 14));
                            // Phone uses string.Trim() with no arguments, which strips whitespace,
                            // instead of TrimText before the '\0' trim.
                            address.Phone = (string)TrimChars(((string)DecodeText(TextEncoding, data, 18, 14)).Trim(), new char[1]);
                            address.Address1 = (string)TrimChars(TrimText(DecodeText(TextEncoding, data, 32, 30)), new char[1]);
                            SetSpanAddress2(address, ((string)TrimText(((Encoding)TextEncoding).GetString(data, 62, 30))).Trim(new char[1]));
                            // This 15-byte field ends at 107; bytes 107 to 111 are not read, and
                            // decoding resumes at 112.
                            SetSpanTextA(address, TrimChars(TrimText(DecodeText(TextEncoding, data, 92, 15)), new char[1]));
                            // The remaining fields follow on: 112+12=124, 124+12=136 and
                            // 136+16=152, the record's end.
                            address.SetPostalCode((string)TrimChars(TrimText(((Encoding)TextEncoding).GetString(data, 112, 12)), new char[1]));
                            // As with Phone, whitespace is stripped by string.Trim() rather than
                            // TrimText.
                            address.SetCountryName((string)TrimChars(((string)DecodeText(TextEncoding, data, 124, 12)).Trim(), new char[1]));
                            SetSpanTextB(address, TrimChars(TrimText(((Encoding)TextEncoding).GetString(data, 136, 16)), new char[1]));
                            // A repeated id throws ArgumentException here, as in the other layout.
                            AddressRecords.Add(GetSpanId(address), address);
                        }
                    }
                }
                finally
                {
                    if (reader != null)
                        DisposeObject(reader);
                }
            }
            finally
            {
                if (stream != null)
                    DisposeObject(stream);
            }
        }

        /// <summary>
        /// No header byte is inspected here: the first 50 bytes are skipped and each 50-byte record
        /// carries its own tag in byte 0.
        /// </summary>
        private static void LoadExtendedRecords(object path)
        {
            FileStream stream = new FileStream((string)path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            try
            {
                BinaryReader reader = new BinaryReader(stream, (Encoding)TextEncoding);
                try
                {
                    // Skipping 50 bytes puts the first record on a 50-byte boundary, matching the
                    // record size.
                    stream.Seek(50L, SeekOrigin.Begin);
                    long length = GetStreamLength(stream);
                    // One capacity serves every dictionary: a 5,000-byte file gives 5000 * 4 / 50
                    // = 400 for each, though its 99 records are split among them.
                    int capacity = (int)(length * 4L / 50L);
                    LinkRecords = new Dictionary<int?, LinkRecord>(capacity);
                    FamiliesById = new Dictionary<int?, FamilyRecord>(capacity);
                    // ResidenceRecords and AddressRecords are replaced with empty dictionaries and
                    // no case below adds to them, so calling this after LoadRecords leaves them
                    // empty.
                    ResidenceRecords = new Dictionary<int?, ResidenceRecord>(capacity);
                    AddressRecords = new Dictionary<int?, AddressRecord>(capacity);
                    LinksById = new Dictionary<int?, CitationRecord>(capacity);
                    ReferencesById = new Dictionary<int?, EventRecord>(capacity);
                    DatedEventsById = new Dictionary<int?, DatedEventRecord>(capacity);
                    ResidencesById = new Dictionary<int?, ErrorBuffer>(capacity);
                    TitlesById = new Dictionary<int?, TitleRecord>(capacity);
                    MilitaryById = new Dictionary<int?, MilitaryRecord>(capacity);
                    MedicalById = new Dictionary<int?, DiagnosisPeriod>(capacity);
                    while (GetStreamPosition(stream) < length)
                    {
                        // No blank check is made before the switch; byte 0 alone decides where the
                        // record goes.
                        byte[] data = (byte[])ReadBytesFrom(reader, 50);
                        byte type = data[0];
                        // Each record kind has two tag values that share one decoding (3/51, 4/52,
                        // 7/55, 8/56, 9/57, 10/65), 5 has three (5/53/70), while 6 and 12 have one. A tag with no
                        // case, including a blank record with tag 0, is skipped without error.
                        switch (type)
                        {
                            case 3:
                            case 51:
                                {
                                    FamilyRecord family = new FamilyRecord();
                                    // Numbers occupy offsets 1 to 24 and the two texts follow:
                                    // 26+12=38 and 38+12=50.
                                    SetFamilyId(family, ReadUInt16At(data, 1));
                                    SetFamilyWife(family, ReadUInt16(data, 4));
                                    SetFamilyPacked(family, ReadUInt16(data, 6));
                                    SetFamilyAddress(family, ReadUInt16At(data, 8));
                                    SetFamilyComment(family, ReadUInt16(data, 10));
                                    SetFamilyMarriage(family, ReadDateAt(data, 12));
                                    SetFamilyDivorce(family, ReadDateAt(data, 16));
                                    SetFamilyPlace(family, ReadUInt16At(data, 20));
                                    SetFamilyHusband(family, ReadUInt16At(data, 22));
                                    family.SetFamilyRoleId(ReadUInt16(data, 24));
                                    family.SetNoteText((string)TrimChars(TrimText(DecodeText(TextEncoding, data, 26, 12)), new char[1]));
                                    SetFamilyText(family, TrimChars(TrimText(DecodeText(TextEncoding, data, 38, 12)), new char[1]));
                                    FamiliesById.Add(GetFamilyId(family), family);
                                    break;
                                }
                            case 4:
                            case 52:
                                {
                                    CitationRecord citation = new CitationRecord();
                                    SetLinkId(citation, ReadUInt16At(data, 1));
                                    SetLinkLink(citation, ReadUInt16At(data, 4));
                                    // The two citation texts split the tail evenly: 6+22=28 and
                                    // 28+22=50.
                                    citation.SetSourceText(((string)TrimText(DecodeText(TextEncoding, data, 6, 22))).Trim(new char[1]));
                                    citation.SetCitationText((string)TrimChars(TrimText(((Encoding)TextEncoding).GetString(data, 28, 22)), new char[1]));
                                    LinksById.Add(citation.Id, citation);
                                    break;
                                }
                            case 5:
                            case 53:
                            case 70:
                                {
                                    LinkRecord link = new LinkRecord();
                                    // Bytes 10 and 11 are not read; the comment text spans
                                    // 12+38=50.
                                    SetNoteId(link, ReadUInt16(data, 1));
                                    link.Link = ReadUInt16At(data, 4);
                                    link.SetSequenceNumber(ReadUInt16At(data, 6));
                                    link.SetRank(ReadUInt16At(data, 8));
                                    SetNoteComment(link, TrimChars(TrimText(DecodeText(TextEncoding, data, 12, 38)), new char[1]));
                                    LinkRecords.Add(link.Id, link);
                                    break;
                                }
                            case 6:
                                {
                                    DatedEventRecord dated = new DatedEventRecord();
                                    SetAddressId(dated, ReadUInt16(data, 1));
                                    SetAddressLink(dated, ReadUInt16At(data, 4));
                                    dated.SetCode(ReadUInt16At(data, 6));
                                    SetAddressAddress(dated, ReadUInt16At(data, 8));
                                    SetAddressComment(dated, ReadUInt16At(data, 10));
                                    SetDatedPacked(dated, ReadUInt16(data, 12));
                                    // Importance is a single raw byte at 14, which moves the date
                                    // to 15 and the one-byte status to 19; the texts then take 20
                                    // to 28 and 28 to 50.
                                    dated.Importance = data[14];
                                    SetDatedDate(dated, ReadDateAt(data, 15));
                                    SetDatedStatus(dated, TrimChars(TrimText(((Encoding)TextEncoding).GetString(data, 19, 1)), new char[1]));
                                    SetDatedText(dated, ((string)TrimText(DecodeText(TextEncoding, data, 20, 8))).Trim(new char[1]));
                                    SetDatedPlace(dated, ((string)TrimText(((Encoding)TextEncoding).GetString(data, 28, 22))).Trim(new char[1]));
                                    // Each kind goes into its own dictionary, so equal ids in
                                    // different kinds do not collide; a repeated id within one
                                    // kind throws ArgumentException.
                                    DatedEventsById.Add(GetAddressIdValue(dated), dated);
                                    break;
                                }
                            case 7:
                            case 55:
                                {
                                    ErrorBuffer residence = new ErrorBuffer();
                                    SetAddressId(residence, ReadUInt16(data, 1));
                                    SetAddressLink(residence, ReadUInt16At(data, 4));
                                    SetAddressPacked(residence, ReadUInt16At(data, 6));
                                    SetAddressAddress(residence, ReadUInt16At(data, 8));
                                    residence.Comment = ReadUInt16(data, 10);
                                    SetResidenceStart(residence, ReadDateAt(data, 12));
                                    SetResidenceEnd(residence, ReadDateAt(data, 16));
                                    // The four texts fill the tail exactly: 20+8=28, 28+9=37,
                                    // 37+9=46 and 46+4=50.
                                    residence.Level = ((string)TrimText(DecodeText(TextEncoding, data, 20, 8))).Trim(new char[1]);
                                    residence.SetTag((string)TrimChars(TrimText(((Encoding)TextEncoding).GetString(data, 28, 9)), new char[1]));
                                    SetResidenceText(residence, ((string)TrimText(DecodeText(TextEncoding, data, 37, 9))).Trim(new char[1]));
                                    SetResidenceTextC(residence, TrimChars(((string)DecodeText(TextEncoding, data, 46, 4)).Trim(), new char[1]));
                                    ResidencesById.Add(GetAddressIdValue(residence), residence);
                                    break;
                                }
                            case 8:
                            case 56:
                                {
                                    TitleRecord title = new TitleRecord();
                                    title.Id = ReadUInt16At(data, 1);
                                    SetAddressLink(title, ReadUInt16At(data, 4));
                                    SetAddressPacked(title, ReadUInt16At(data, 6));
                                    SetAddressAddress(title, ReadUInt16(data, 8));
                                    title.Comment = ReadUInt16At(data, 10);
                                    // Dates for this kind are read with ReadDate rather than
                                    // ReadDateAt.
                                    SetTitleStart(title, ReadDate(data, 12));
                                    SetTitleEnd(title, ReadDate(data, 16));
                                    // The title text fills the whole tail, 20+30=50.
                                    title.Title = ((string)TrimText(((Encoding)TextEncoding).GetString(data, 20, 30))).Trim(new char[1]);
                                    TitlesById.Add(GetAddressIdValue(title), title);
                                    break;
                                }
                            case 9:
                            case 57:
                                {
                                    MilitaryRecord military = new MilitaryRecord();
                                    SetAddressId(military, ReadUInt16(data, 1));
                                    SetAddressLink(military, ReadUInt16At(data, 4));
                                    SetAddressPacked(military, ReadUInt16At(data, 6));
                                    SetAddressAddress(military, ReadUInt16At(data, 8));
                                    SetAddressComment(military, ReadUInt16At(data, 10));
                                    SetEnrollmentStart(military, ReadDateAt(data, 12));
                                    SetEnrollmentEnd(military, ReadDateAt(data, 16));
                                    // 20+22=42 and 42+8=50 bring the two texts to the record's
                                    // end.
                                    SetEnrollmentRank(military, TrimChars(TrimText(DecodeText(TextEncoding, data, 20, 22)), new char[1]));
                                    SetEnrollmentStatus(military, TrimChars(((string)DecodeText(TextEncoding, data, 42, 8)).Trim(), new char[1]));
                                    MilitaryById.Add(GetAddressIdValue(military), military);
                                    break;
                                }
                            case 10:
                            case 65:
                                {
                                    DiagnosisPeriod medical = new DiagnosisPeriod();
                                    SetAddressId(medical, ReadUInt16At(data, 1));
                                    SetAddressLink(medical, ReadUInt16At(data, 4));
                                    SetAddressPacked(medical, ReadUInt16At(data, 6));
                                    SetAddressAddress(medical, ReadUInt16At(data, 8));
                                    SetAddressComment(medical, ReadUInt16At(data, 10));
                                    // Same offsets as the tag 9/57 layout, decoded into a
                                    // different record type and dictionary.
                                    SetTreatmentStart(medical, ReadDateAt(data, 12));
                                    SetTreatmentEnd(medical, ReadDateAt(data, 16));
                                    SetTreatmentDiagnosis(medical, TrimChars(TrimText(DecodeText(TextEncoding, data, 20, 22)), new char[1]));
                                    medical.Status = ((string)TrimText(DecodeText(TextEncoding, data, 42, 8))).Trim(new char[1]);
                                    MedicalById.Add(GetAddressIdValue(medical), medical);
                                    break;
                                }
                            case 12:
                                {
                                    EventRecord visit = new EventRecord();
                                    SetVisitId(visit, ReadUInt16At(data, 1));
                                    SetVisitLink(visit, ReadUInt16At(data, 4));
                                    SetVisitCode(visit, ReadUInt16At(data, 6));
                                    // Byte 8 is not read; the place text takes the 41 bytes from 9
                                    // to the record's end at 50.
                                    SetVisitPlace(visit, TrimChars(TrimText(DecodeText(TextEncoding, data, 9, 41)), new char[1]));
                                    ReferencesById.Add(GetVisitId(visit), visit);
                                    break;
                                }
                        }
                    }
                }
                finally
                {
                    // The reader is disposed before the stream, whose own finally block runs next.
                    if (reader != null)
                        DisposeObject(reader);
                }
            }
            finally
            {
                if (stream != null)
                    DisposeObject(stream);
            }
        }
    }
}
