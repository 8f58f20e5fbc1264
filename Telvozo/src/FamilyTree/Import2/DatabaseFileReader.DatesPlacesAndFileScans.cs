using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Telvozo.MyFamilyTree;

namespace FamilyTree.Import2
{
    internal partial class DatabaseFileReader
    {
        /// <summary>
        /// Returns the first (index 0) or second (any other index) place of a place record. A long
        /// place (tag 12) holds one place; its second place is the long place its sequence points
        /// to. A short place (tag 4/52) holds both. An id with no place record gives an empty Place.
        /// </summary>
        private static Place GetPlace(int? id, int index = 0)
        {
            CitationRecord shortPlace;
            LinksById.TryGetValue(id ?? -1, out shortPlace);
            EventRecord longPlace;
            ReferencesById.TryGetValue(id ?? -1, out longPlace);
            EventRecord secondPlace;
            ReferencesById.TryGetValue(longPlace?.GetSequence() ?? -1, out secondPlace);
            if (longPlace != null)
            {
                return new Place { Description = index != 0 ? secondPlace?.Place : longPlace.Place };
            }
            if (shortPlace != null)
            {
                return new Place { Description = index == 0 ? shortPlace.GetSourceText() : shortPlace.GetCitationText() };
            }
            return new Place();
        }

        /// <summary>
        /// Years of 0 or below, or 9999 and above, are unknown and stored as null, and so is day 0.
        /// The month is copied as it is, including 0.
        /// </summary>
        private static CustomDate ToCustomDate(object date)
        {
            DateValue value = (DateValue)date;
            CustomDate result = new CustomDate();
            result.StartYear = value.Year <= 0 || value.Year >= 9999 ? null : new int?(value.Year);
            result.StartDay = value.Day <= 0 ? null : new int?(value.Day);
            result.StartMonth = value.Month;
            return result;
        }

        /// <summary>
        /// A date from start to end, with the same year and day rules as ToCustomDate.
        /// </summary>
        private static CustomDate FormatDateRange(object start, object end)
        {
            DateValue first = (DateValue)start;
            DateValue last = (DateValue)end;
            CustomDate result = ToCustomDate(first);
            result.EndYear = last.Year <= 0 || last.Year >= 9999 ? null : new int?(last.Year);
            result.EndDay = last.Day <= 0 ? null : new int?(last.Day);
            result.EndMonth = last.Month;
            return result;
        }

        /// <summary>
        /// An unrecognized or empty descriptor is treated as Exact.
        /// </summary>
        private static DateDescriptor ToDateDescriptor(object descriptor)
        {
            string text = (string)descriptor;
            if (text == (string)LookupText(44314))
            {
                return DateDescriptor.Estimated;
            }
            if (text == (string)LookupText(28616))
            {
                return DateDescriptor.Exact;
            }
            if (text == (string)LookupText(46954))
            {
                return DateDescriptor.About;
            }
            if (text == (string)LookupText(46960))
            {
                return DateDescriptor.Before;
            }
            if (text == (string)LookupText(46966))
            {
                return DateDescriptor.After;
            }
            return DateDescriptor.Exact;
        }

        /// <summary>
        /// The packed word of a date's place slot holds the time of day: the primary code is the
        /// hour and the secondary code the minute. An hour above 23 or a minute above 59 throws.
        /// </summary>
        private static DateTime ToDateTime(object time)
        {
            Location2 value = (Location2)time;
            return new DateTime(1, 1, 1, value.GetPrimaryCode(), value.GetSecondaryCode(), 0);
        }

        /// <summary>
        /// Groups people by their father and mother ids.
        /// </summary>
        private sealed class KeySelectorCache
        {
            public static readonly KeySelectorCache Default = new KeySelectorCache();

            public ParentKey<int, int> CreatePair(PersonRecord record)
            {
                return new ParentKey<int, int>(record.GetFatherId(), record.GetMotherId());
            }
        }

        /// <summary>
        /// Adds the surname and given names of every person record of the person file to the
        /// preview lines, decoded with the chosen encoding.
        /// </summary>
        private static void ScanRecordsFile(object path)
        {
            using (FileStream stream = new FileStream((string)path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (BinaryReader reader = new BinaryReader(stream, (Encoding)TextEncoding))
            {
                stream.Seek(100L, SeekOrigin.Begin);
                while (stream.Position < stream.Length)
                {
                    byte[] record = reader.ReadBytes(100);
                    if (IsBlankBytes(record))
                    {
                        continue;
                    }
                    AddPreviewText(record, 50, 20);
                    AddPreviewText(record, 70, 30);
                }
            }
        }

        /// <summary>
        /// Adds the text fields of the address file to the preview lines: short (108-byte) or long
        /// (152-byte) records, chosen by the second header byte as LoadRecords does.
        /// </summary>
        private static void ScanSectionsFile(object path)
        {
            using (FileStream stream = new FileStream((string)path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (BinaryReader reader = new BinaryReader(stream, (Encoding)TextEncoding))
            {
                byte[] header = reader.ReadBytes(2);
                if (header.Length < 2 || (header[1] != 0 && header[1] != 1))
                {
                    return;
                }
                int size = header[1] == 0 ? 108 : 152;
                int[] fields = header[1] == 0
                    ? new[] { 24, 30, 54, 30, 84, 15, 99, 4, 103, 5 }
                    : new[] { 18, 14, 32, 30, 62, 30, 92, 15, 112, 12, 124, 12, 136, 16 };
                reader.ReadBytes(size - 2);
                while (stream.Position < stream.Length)
                {
                    byte[] record = reader.ReadBytes(size);
                    if (IsBlankBytes(record))
                    {
                        continue;
                    }
                    for (int i = 0; i < fields.Length; i += 2)
                    {
                        AddPreviewText(record, fields[i], fields[i + 1]);
                    }
                }
            }
        }

        /// <summary>
        /// Adds the text fields of every tagged 50-byte record of the data file to the preview
        /// lines, at the offsets LoadExtendedRecords decodes them from.
        /// </summary>
        private static void ScanDataFile(object path)
        {
            using (FileStream stream = new FileStream((string)path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (BinaryReader reader = new BinaryReader(stream, (Encoding)TextEncoding))
            {
                stream.Seek(50L, SeekOrigin.Begin);
                while (stream.Position < stream.Length)
                {
                    byte[] record = reader.ReadBytes(50);
                    int[] fields;
                    switch (record[0])
                    {
                        case 3:
                        case 51:
                            fields = new[] { 26, 12, 38, 12 };
                            break;
                        case 4:
                        case 52:
                            fields = new[] { 6, 22, 28, 22 };
                            break;
                        case 5:
                        case 53:
                        case 70:
                            fields = new[] { 12, 38 };
                            break;
                        case 6:
                            fields = new[] { 20, 8, 28, 22 };
                            break;
                        case 7:
                        case 55:
                            fields = new[] { 20, 8, 28, 9, 37, 9, 46, 4 };
                            break;
                        case 8:
                        case 56:
                            fields = new[] { 20, 30 };
                            break;
                        case 9:
                        case 57:
                        case 10:
                        case 65:
                            fields = new[] { 20, 22, 42, 8 };
                            break;
                        case 12:
                            fields = new[] { 9, 41 };
                            break;
                        default:
                            continue;
                    }
                    for (int i = 0; i < fields.Length; i += 2)
                    {
                        AddPreviewText(record, fields[i], fields[i + 1]);
                    }
                }
            }
        }

        /// <summary>
        /// Decodes one fixed-width text field, trims blanks and NUL padding, and adds it to the
        /// preview lines when anything is left. A record cut short by the end of the file adds
        /// nothing past its end.
        /// </summary>
        private static void AddPreviewText(byte[] record, int offset, int count)
        {
            if (offset + count > record.Length)
            {
                return;
            }
            string text = ((string)DecodeText(TextEncoding, record, offset, count)).Trim().Trim(new char[1]);
            if (text.Length > 0)
            {
                pendingPaths.Add(text);
            }
        }
    }
}
