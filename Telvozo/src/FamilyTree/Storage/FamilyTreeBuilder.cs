/*
 * Reads a genealogy database stored as a compound file into static lookup tables and, on a full
 * load, into a data collection. Both entry points open the file and then read, in order, the block
 * table, the header (version flags, text encoding and, for older versions, labels) and the record
 * table, before running their own later passes. All methods share the static fields, so the reads
 * must run in this order and overlapping loads would share the same tables. Each entry point
 * resets its flags and tables and closes the file in its finally block, and reports any failure as
 * a false return after logging it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using OpenMcdf;
using App.Genealogy;
using ErrorReporting;

namespace FamilyTree.Storage
{
    internal partial class FamilyTreeBuilder
    {
        /// <summary>
        /// Record-table entries keyed by their 1-based position in the record stream; filled by
        /// ReadRecordTable for use by the later passes.
        /// </summary>
        private static readonly Dictionary<uint, FamilyTree2.Repository2> IndividualsByAddress;
        /// <summary>
        /// Block-table entries keyed by 1-based position; key 1 is the second 64-byte block,
        /// because the first block is skipped.
        /// </summary>
        private static readonly Dictionary<uint, FamilyTree2.Submitter> FamilyByAddress;
        /// <summary>
        /// Label texts keyed by slot number; ReadLabels fills them only for legacy-format headers.
        /// </summary>
        private static readonly Dictionary<int, string> Labels;
        private static readonly Dictionary<uint, string> NotesByAddress;
        private static readonly Dictionary<uint, string> TitlesByAddress;
        private static readonly Dictionary<string, string> MediaPaths;
        /// <summary>
        /// Version flags set by ReadLabels from the header's version number and reset in both
        /// finally blocks, so a new load never sees the flags of the previous file.
        /// </summary>
        private static bool isVersion38;
        private static bool isVersion37;
        private static bool attachmentsUnsupported;
        private static bool isLegacyFormat;
        /// <summary>
        /// Collection that receives loaded data during LoadFamilyTree; it is set back to null once
        /// the load ends.
        /// </summary>
        private static object DataCollection;
        private static object CompoundFile;
        /// <summary>
        /// The caller's message list, held only while ImportTree runs.
        /// </summary>
        private static List<string> importMessages;
        /// <summary>
        /// Encoding for stored text; it starts as the caller's encoding or AnsiEncoding, and
        /// ReadLabels replaces it when the header marks the file as Unicode.
        /// </summary>
        private static object textEncoding;
        private static readonly object AnsiEncoding;
        internal static object CurrentImporter;

        /// <summary>
        /// Full load: the three table reads, then sources, names, persons and family facts. On any
        /// exception it logs the error, resets the collection so it is not left partly filled, and
        /// returns false. The finally block always empties the lookup tables, clears the flags and
        /// closes the file.
        /// </summary>
        public static bool LoadFamilyTree(object path, object dataCollection, Encoding encoding = null)
        {
            try
            {
                DataCollection = dataCollection;
                // This is set before the header is read because ReadLabels may override it for
                // Unicode files.
                textEncoding = encoding ?? AnsiEncoding;
                CompoundFile = new OpenMcdf.CompoundFile((string)path);
                ReadBlockTable();
                ReadLabels();
                ReadRecordTable();
                // The later passes run only after the three table reads have filled the shared
                // tables.
                RunLoadSources();
                RunLoadNames();
                LoadPersons();
                BuildFamilyFacts();
                return true;
            }
            catch (Exception ex)
            {
                ReportingService.SubmitLog(ex, true, null, null, null, null);
                if (DataCollection != null)
                {
                    ((Telvozo.MyFamilyTree.DataCollection)DataCollection).Reset();
                }
                DataCollection = null;
                return false;
            }
            finally
            {
                ClearTitles(NotesByAddress);
                ClearTitles(TitlesByAddress);
                ClearMediaPaths(MediaPaths);
                ClearEntities(IndividualsByAddress);
                ClearFamilies(FamilyByAddress);
                ClearTagTypes(Labels);
                isVersion38 = false;
                isVersion37 = false;
                attachmentsUnsupported = false;
                isLegacyFormat = false;
                DataCollection = null;
                // The file is copied to a local and null-checked, so the finally block still works
                // when opening the file threw.
                object compoundFile = CompoundFile;
                if (compoundFile != null)
                {
                    CloseCompoundFile(compoundFile);
                }
            }
        }

        /// <summary>
        /// Lighter import: the same three table reads, then only person names, with messages going
        /// to the caller's list. The finally block resets the flags, clears the three main tables,
        /// detaches the message list and closes the file.
        /// </summary>
        public static bool ImportTree(object path, List<string> messages, Encoding encoding = null)
        {
            try
            {
                textEncoding = encoding ?? AnsiEncoding;
                // Stored so that later passes can add messages; it is cleared again in both the
                // catch and finally blocks.
                importMessages = messages;
                CompoundFile = new OpenMcdf.CompoundFile((string)path);
                ReadBlockTable();
                ReadLabels();
                ReadRecordTable();
                LoadPersonNames();
                return true;
            }
            catch (Exception ex)
            {
                ReportingService.SubmitLog(ex, true, null, null, null, null);
                importMessages = null;
                return false;
            }
            finally
            {
                isVersion38 = false;
                isVersion37 = false;
                attachmentsUnsupported = false;
                isLegacyFormat = false;
                IndividualsByAddress.Clear();
                FamilyByAddress.Clear();
                Labels.Clear();
                importMessages = null;
                ((OpenMcdf.CompoundFile)CompoundFile)?.Close();
            }
        }

        /// <summary>
        /// Parses the header stream. It skips 8 bytes, reads a 16-bit version, skips 602 bytes,
        /// then reads a Unicode flag and a byte-order flag, and for legacy versions goes on to read
        /// label references from further in.
        /// </summary>
        private static void ReadLabels()
        {
            byte[] data = ((CFStream)GetStorageStream(((OpenMcdf.CompoundFile)CompoundFile).RootStorage, LookupString(85938))).GetData();
            // A header shorter than this is rejected with InvalidDataException before any field is
            // read.
            if (data.Length < 614)
            {
                throw new InvalidDataException((string)LookupString(85962));
            }
            BinaryReader reader = new BinaryReader(new MemoryStream(data));
            try
            {
                ReadBytes2(reader, 8);
                ushort version = reader.ReadUInt16();
                ReadBytes2(reader, 602);
                bool isUnicode = ReadUInt16Value(reader) == 1;
                bool isBigEndian = ReadUInt16Value(reader) == 1;
                // With the Unicode flag set, UTF-16 is chosen and the second flag picks
                // big-endian; otherwise the encoding chosen by the caller stays.
                if (isUnicode)
                {
                    textEncoding = isBigEndian ? Encoding.BigEndianUnicode : GetUnicodeEncoding();
                }
                // Example: version 30 sets neither of the exact-version flags, sets
                // attachmentsUnsupported (30 <= 33) and leaves isLegacyFormat false (30 > 28), so
                // the method returns here. Version 28 sets both range flags and goes on to read
                // labels.
                isVersion38 = (version == 38);
                isVersion37 = (version == 37);
                attachmentsUnsupported = (version <= 33);
                isLegacyFormat = (version <= 28);
                if (!isLegacyFormat)
                {
                    return;
                }
                // The legacy label block lies further into the header, so a longer stream is
                // required.
                if (data.Length < 4676)
                {
                    throw new InvalidDataException((string)LookupString(85962));
                }
                ReadBytes2(reader, 3978);
                // Each label slot (10 to 22 and 88) takes a 32-bit reference passed to
                // Deserialize; when that returns null, a built-in default text from the string
                // table is used instead.
                Labels[10] = (string)((string)Deserialize<string>(new uint?(reader.ReadUInt32())) ?? LookupString(86020));
                Labels[11] = (string)((string)Deserialize<string>(new uint?(reader.ReadUInt32())) ?? LookupString(86036));
                Labels[12] = (string)((string)Deserialize<string>(new uint?(reader.ReadUInt32())) ?? LookupString(86052));
                Labels[13] = (string)Deserialize<string>(new uint?(ReadUInt32Value(reader))) ?? Localization3.StringTable.cwao(86068);
                Labels[14] = (string)((string)Deserialize<string>(new uint?(ReadUInt32Value(reader))) ?? LookupString(86084));
                Labels[15] = (string)((string)Deserialize<string>(new uint?(ReadUInt32Value(reader))) ?? LookupString(86100));
                Labels[16] = (string)((string)Deserialize<string>(new uint?(ReadUInt32Value(reader))) ?? LookupString(86116));
                Labels[17] = (string)((string)Deserialize<string>(new uint?(ReadUInt32Value(reader))) ?? LookupString(86132));
                Labels[18] = (string)((string)Deserialize<string>(new uint?(ReadUInt32Value(reader))) ?? LookupString(86148));
                Labels[19] = (string)((string)Deserialize<string>(new uint?(ReadUInt32Value(reader))) ?? LookupString(86164));
                Labels[20] = (string)((string)Deserialize<string>(new uint?(reader.ReadUInt32())) ?? LookupString(86182));
                Labels[21] = (string)((string)Deserialize<string>(new uint?(ReadUInt32Value(reader))) ?? LookupString(86200));
                Labels[22] = (string)Deserialize<string>(new uint?(ReadUInt32Value(reader))) ?? Localization3.StringTable.cwao(86218);
                Labels[88] = (string)((string)Deserialize<string>(new uint?(reader.ReadUInt32())) ?? LookupString(86236));
                // These seven references are deserialized but their results are discarded; the
                // reads still advance the reader past them.
                Deserialize<string>(new uint?(ReadUInt32Value(reader)));
                Deserialize<string>(new uint?(ReadUInt32Value(reader)));
                Deserialize<string>(new uint?(reader.ReadUInt32()));
                Deserialize<string>(new uint?(ReadUInt32Value(reader)));
                Deserialize<string>(new uint?(ReadUInt32Value(reader)));
                Deserialize<string>(new uint?(ReadUInt32Value(reader)));
                Deserialize<string>(new uint?(ReadUInt32Value(reader)));
            }
            finally
            {
                if (reader != null)
                {
                    ((IDisposable)reader).Dispose();
                }
            }
        }

        /// <summary>
        /// Splits the block stream into 64-byte blocks and skips the first one. Each remaining
        /// block becomes an entry of 59 data bytes, one byte field and a 32-bit number (59 + 1 + 4
        /// = 64). Example: a 640-byte stream has 10 blocks, giving keys 1 to 9. Integer division
        /// drops any trailing partial block.
        /// </summary>
        private static void ReadBlockTable()
        {
            byte[] array = (byte[])GetStreamData(((CFStorage)GetRootStorage(CompoundFile)).GetStream(Localization3.StringTable.cwao(86266)));
            BinaryReader reader = new BinaryReader(new MemoryStream(array));
            try
            {
                ReadBytes2(reader, 64);
                uint number = 1u;
                while (number < array.Length / 64)
                {
                    FamilyTree2.Submitter family = new FamilyTree2.Submitter();
                    family.Data = reader.ReadBytes(59);
                    family.SetField2(reader.ReadByte());
                    SetFamilyNumber(family, reader.ReadUInt32());
                    FamilyByAddress.Add(number, family);
                    number++;
                }
            }
            finally
            {
                if (reader != null)
                {
                    DisposeObject(reader);
                }
            }
        }

        /// <summary>
        /// Splits the record stream into 128-byte records and skips the first one. The field widths
        /// add to 128: twenty 32-bit values, one 16-bit count and a 46-byte name block. Integer
        /// division drops any trailing partial record.
        /// </summary>
        private static void ReadRecordTable()
        {
            byte[] array = (byte[])GetStreamData(GetStorageStream(GetRootStorage(CompoundFile), Localization3.StringTable.cwao(86282)));
            BinaryReader reader = new BinaryReader(new MemoryStream(array));
            try
            {
                ReadBytes2(reader, 128);
                uint number = 1u;
                while (number < array.Length / 128)
                {
                    FamilyTree2.Repository2 individual = new FamilyTree2.Repository2();
                    individual.SetField1(ReadUInt32Value(reader));
                    SetIndividualNumber(individual, ReadUInt32Value(reader));
                    individual.SetField3(reader.ReadUInt32());
                    individual.SetField4(reader.ReadUInt32());
                    SetIndividualAddress(individual, ReadUInt32Value(reader));
                    individual.Attachments = reader.ReadUInt32();
                    SetIndividualOrder(individual, reader.ReadUInt32());
                    individual.SetField8(reader.ReadUInt32());
                    individual.SetField9(reader.ReadUInt32());
                    individual.SetField10(ReadUInt32Value(reader));
                    SetIndividualBirth(individual, ReadUInt32Value(reader));
                    SetIndividualDeath(individual, ReadUInt32Value(reader));
                    SetIndividualMarriage(individual, ReadUInt32Value(reader));
                    SetIndividualUpdate(individual, ReadUInt32Value(reader));
                    // Elements 0 to 3 of the stamp array are filled in place, one 32-bit value
                    // each.
                    individual.Field16()[0] = ReadUInt32Value(reader);
                    ((int[])GetIndividualStamp(individual))[1] = (int)ReadUInt32Value(reader);
                    ((int[])GetIndividualStamp(individual))[2] = (int)reader.ReadUInt32();
                    ((int[])GetIndividualStamp(individual))[3] = (int)ReadUInt32Value(reader);
                    SetIndividualFlags(individual, ReadUInt32Value(reader));
                    SetIndividualCount(individual, ReadUInt16Value(reader));
                    SetIndividualName(individual, ReadBytes2(reader, 46));
                    SetIndividualParent(individual, ReadUInt32Value(reader));
                    // Keyed by record position, the same scheme the block table uses, so position
                    // references from other records can be looked up directly.
                    IndividualsByAddress.Add(number, individual);
                    number = number + 1u;
                }
            }
            finally
            {
                if (reader != null)
                {
                    ((IDisposable)reader).Dispose();
                }
            }
        }
    }
}
