/*
 * Reads a binary family-tree file, built from 8 KiB blocks, into a DataCollection. ReadFile opens
 * the file with a Latin-1 reader and builds a map from each block index to a type byte read from
 * tables starting at offset 0x1000. It then loads the header, reads each block into a pooled
 * buffer and sends it, by type, to a parser that cuts it into fixed-size records and adds them to
 * static lists. ConvertData runs once every block is parsed. Every field is static, so the parsers
 * only work inside ReadFile, and its finally block must clear the lists, dictionaries, reader and
 * stream before the next call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Runtime.CompilerServices;

namespace Telvozo.MyFamilyTree
{
  internal partial class Paf4
  {
    #region Fields
    /// <summary>
    /// Replaced with a fresh instance at the end of every ReadFile call, whether it succeeded or
    /// failed.
    /// </summary>
    private static HeaderRecord mpiRecord;
    private static List<IndividualRecord> mpiIndividuals;
    private static List<MarriageRecord> mpiMarriages;
    private static List<NoteRecord> mpiNotes;
    private static List<ChildFamilyLink> mpiChildLinks;
    private static List<CitationRecord> mpiCitations;
    private static List<SourceRecord> mpiSources;
    private static List<RepositoryRecord> mpiRepositories;
    private static List<OtherEventRecord> mpiOtherEvents;
    private static List<FactRecord> mpiFacts;
    private static List<IndividualDataRecord> mpiIndividualData;
    private static List<ContactRecord> mpiContacts;
    private static List<MultimediaRecord> mpiMultimedias;
    /// <summary>
    /// Maps each block index to its type byte; filled by buildPafFileListTermaster and read both
    /// for list capacity estimates and for the per-block dispatch.
    /// </summary>
    private static Dictionary<int, int> mpiTermasters;
    private static Dictionary<int, string> mpiPfs;
    private static Dictionary<int, string> mpiPfm;
    private static Dictionary<int, string> mpiPfx;
    private static Dictionary<int, string> mpiPfp;
    private static Dictionary<string, string> mpiPfe;
    private static string mpiPath;
    private static DataCollection mpiData;
    private static Encoding mpiEncoding;
    private static FileStream mpiStream;
    private static BinaryReader mpiReader;
    private static long mpiLength;
    private static object mpiCacheA;
    private static object mpiCacheB;
    /// <summary>
    /// Hands out the 0x2000-byte buffer for each block; ReadFile returns it to the pool after that
    /// block's parser finishes.
    /// </summary>
    private static readonly ArrayPool<byte> mpiBufferPool;
    private static object mpiState;
    private static readonly object mpiSyncRoot;
    private static readonly object mpiSyncRoot2;
    #endregion

    #region Methods
    #region public static bool ReadFile(string path, DataCollection data)
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool ReadFile(string path, DataCollection data)
    {
      try
      {
        // If the path pre-check helper reports failure, ReadFile returns false before opening the
        // file; the finally block still runs.
        if (!OneDriveFilesOnDemandHelper.TryRemoveOneDriveFilesOnDemandAttribute(path)) { return false; }
        mpiPath = path;
        mpiData = data;
        // ISO-8859-1 maps each byte to exactly one character, so string fields keep their fixed
        // byte widths and offsets.
        mpiEncoding = Encoding.GetEncoding("ISO-8859-1");
        mpiStream = new FileStream(mpiPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
        mpiLength = mpiStream.Length;
        mpiReader = new BinaryReader(mpiStream, mpiEncoding);
        // buildIndex;
        {
          // The block map must be built before the capacity estimates and the block loop below;
          // the table scan seeks back to offset 0 so the header is read from the start.
          buildPafFileListTermaster();
          LoadHeader();
        }
        // Capacity is blocks of that type times records per block, e.g. 3 type-2 blocks give 3 *
        // 8192 / 298 = 82 individuals.
        mpiIndividuals = new List<IndividualRecord>(
          mpiTermasters.Count(i => i.Value == 2) * 0x2000 / 298);
        mpiMarriages = new List<MarriageRecord>(
          mpiTermasters.Count(i => i.Value == 3) * 0x2000 / 110);
        mpiNotes = new List<NoteRecord>(
          mpiTermasters.Count(i => i.Value == 4) * 0x2000 / 256);
        mpiChildLinks = new List<ChildFamilyLink>(
          mpiTermasters.Count(i => i.Value == 5) * 0x2000 / 39);
        mpiCitations = new List<CitationRecord>(
          mpiTermasters.Count(i => i.Value == 6) * 0x2000 / 127);
        mpiSources = new List<SourceRecord>(
          mpiTermasters.Count(i => i.Value == 7) * 0x2000 / 479);
        mpiRepositories = new List<RepositoryRecord>(
          mpiTermasters.Count(i => i.Value == 8) * 0x2000 / 299);
        mpiOtherEvents = new List<OtherEventRecord>(
          mpiTermasters.Count(i => i.Value == 12) * 0x2000 / 84);
        mpiIndividualData = new List<IndividualDataRecord>(
          mpiTermasters.Count(i => i.Value == 13) * 0x2000 / 96);
        mpiFacts = new List<FactRecord>(
          mpiTermasters.Count(i => i.Value == 15) * 0x2000 / 60);
        mpiContacts = new List<ContactRecord>(
          mpiTermasters.Count(i => i.Value == 17) * 0x2000 / 52);
        mpiMultimedias = new List<MultimediaRecord>(
          mpiTermasters.Count(i => i.Value == 20) * 0x2000 / 64);

        // Blocks are visited one at a time, so only one pooled buffer is in use at any moment.
        foreach (var mplChunk in mpiTermasters)
        {
          var mplBuf = mpiBufferPool.Allocate(0x2000);
          LoadBlock(mplChunk.Key, mplBuf);
          // Block types not listed here are still read from disk, but they add no records.
          switch (mplChunk.Value)
          {
          case 0x02: parseIndividualRecods(mplBuf); break;
          case 0x03: parseMarriageRecords(mplBuf); break;
          case 0x04: readNote(mplBuf); break;
          case 0x05: readPersonFamilyRecord(mplBuf); break;
          case 0x06: readCitation(mplBuf); break;
          case 0x07: LoadSource(mplBuf); break;
          case 0x08: LoadRepository(mplBuf); break;
          case 0x0C: LoadOtherEvent(mplBuf); break;
          case 0x0D: LoadIndividualData(mplBuf); break;
          case 0x0F: LoadFact(mplBuf); break;
          case 0x11: LoadContact(mplBuf); break;
          case 0x14: LoadMultimedia(mplBuf); break;
          }
          mpiBufferPool.Free(mplBuf);
        }

        // Runs only after every block has been parsed, so all record lists are complete when it
        // starts.
        ConvertData();
      }
      catch (Exception e)
      {
        // On any exception the partly filled collection is reset and false is returned; the
        // finally block below still clears the static state.
        Logger.Log(e, true);
        mpiData.Reset();
        mpiData = null;
        return false;
      }
      finally
      {
        // Clearing the shared static lists and maps here keeps records from one file out of the
        // next ReadFile call.
        mpiTermasters.Clear();
        mpiPfs.Clear();
        mpiPfm.Clear();
        mpiPfx.Clear();
        mpiPfp.Clear();
        mpiPfe.Clear();
        mpiIndividuals.Clear();
        mpiMarriages.Clear();
        mpiNotes.Clear();
        mpiChildLinks.Clear();
        mpiCitations.Clear();
        mpiSources.Clear();
        mpiRepositories.Clear();
        mpiOtherEvents.Clear();
        mpiFacts.Clear();
        mpiIndividualData.Clear();
        mpiContacts.Clear();
        mpiMultimedias.Clear();

        mpiData = null;
        mpiPath = null;
        mpiRecord = new HeaderRecord();
        // The reader is closed before its underlying stream; both are set to null so a later call
        // creates new ones.
        if (mpiReader != null)
        { mpiReader.Close(); mpiReader = null; }
        if (mpiStream != null)
        { mpiStream.Close(); mpiStream = null; }
        mpiLength = 0;
        ClearBuilder(mpiCacheA);
        ClearBuilder(mpiCacheB);
      }
      return true;
    }
    #endregion

    #region buildPafFileListTermaster
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void buildPafFileListTermaster()
    {
      // Each type table covers 8192 blocks of 8192 bytes, which is 0x4000000 bytes; for a file of
      // 0x1000 + 100 KiB this gives 0, so one table is read.
      long mplPages = (mpiLength - 0x1000L) / 0x4000000L;
      int mplChunk = 0;
      // Room for every block index the loop below adds, (pages + 1) * 8192 keys, times four.
      mpiTermasters = new Dictionary<int, int>((int)(mplPages + 1L) * 0x2000 * 4);
      for (int i = 0; i <= mplPages; i++)
      {
        // Table i sits at 0x1000 + i * 0x2000; the seek is skipped when that offset lies past the
        // end of the file.
        if (0x1000 + i * 0x2000 < mpiLength)
          mpiStream.Seek(0x1000 + i * 0x2000, SeekOrigin.Begin);
        for (int j = 0; j < 0x2000; j++)
        {
          byte mplType = mpiReader.ReadByte();
          // Keys run on across tables, so table i describes blocks i * 8192 through i * 8192 +
          // 8191.
          mpiTermasters.Add(mplChunk, mplType);
          mplChunk++;
        }
      }
      // Puts the stream back at the start for the reads that follow.
      mpiStream.Seek(0L, SeekOrigin.Begin);
    }
    #endregion

    #region readIndividualRecord
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void parseIndividualRecods(object buffer)
    {
      // An 8192-byte buffer holds 27 records of 298 bytes (8046 bytes); the trailing 146 bytes are
      // ignored.
      for (int i = 0, j = (((Array)buffer).Length / 298); i < j; i++)
      {
        var mplRecord = new IndividualRecord();
        // The string helper takes an offset inside the record, the record index and the record
        // size; the overload with an extra argument gives the field width.
        mplRecord.SetFlags(GetStringFromArray((Array)buffer, 0, 1, i, 298));
        mplRecord.Surname = GetStringFromArray((Array)buffer, 1, i, 298);
        mplRecord.SetGivenName(GetStringFromArray((Array)buffer, 5, i, 298));
        mplRecord.SetTitle(GetStringFromArray((Array)buffer, 17, i, 298));
        // The date helper takes an absolute buffer offset, so the record start 298 * i is added
        // here before the 6-byte field is read.
        mplRecord.BirthDate = GetDateFromArray((Array)buffer, 22 + 298 * i, 6);
        mplRecord.BirthPlace = GetStringFromArray((Array)buffer, 28, i, 298);
        mplRecord.SetBirthSource(GetIntFromArray((Array)buffer, 48, i, 298));
        mplRecord.SetChristeningDate(GetDateFromArray((Array)buffer, 60 + 298 * i, 6));
        mplRecord.SetChristeningPlace(GetStringFromArray((Array)buffer, 66, i, 298));
        mplRecord.SetChristeningSource(GetIntFromArray((Array)buffer, 86, i, 298));
        mplRecord.DeathDate = GetDateFromArray((Array)buffer, 98 + 298 * i, 6);
        mplRecord.DeathPlace = GetStringFromArray((Array)buffer, 104, i, 298);
        mplRecord.SetDeathSource(GetIntFromArray((Array)buffer, 124, i, 298));
        mplRecord.SetBurialDate(GetDateFromArray((Array)buffer, 136 + 298 * i, 6));
        mplRecord.SetBurialPlace(GetStringFromArray((Array)buffer, 142, i, 298));
        mplRecord.SetBurialSource(GetIntFromArray((Array)buffer, 162, i, 298));
        mplRecord.SetBaptismDate(GetDateFromArray((Array)buffer, 174 + 298 * i, 6));
        mplRecord.SetBaptismPlace(GetStringFromArray((Array)buffer, 180, i, 298));
        mplRecord.SetBaptismSource(GetIntFromArray((Array)buffer, 184, i, 298));
        mplRecord.SetEndowmentDate(GetDateFromArray((Array)buffer, 196 + 298 * i, 6));
        mplRecord.SetEndowmentPlace(GetStringFromArray((Array)buffer, 202, i, 298));
        mplRecord.SetEndowmentSource(GetIntFromArray((Array)buffer, 206, i, 298));
        mplRecord.SetParentFamily(GetIntFromArray((Array)buffer, 218, i, 298));
        mplRecord.SetSpouseFamily(GetIntFromArray((Array)buffer, 222, i, 298));
        mplRecord.Note = GetIntFromArray((Array)buffer, 226, i, 298);
        mplRecord.SetRecordNumber(GetIntFromArray((Array)buffer, 234, i, 298));
        // Created and changed times are stored as second counts added to a base time that the
        // record itself supplies.
        mplRecord.SetCreated(mplRecord.GetCreatedBase().AddSeconds(GetIntFromArray((Array)buffer, 254, i, 298)));
        mplRecord.SetChanged(mplRecord.GetChangedBase().AddSeconds(GetIntFromArray((Array)buffer, 258, i, 298)));
        // Fixed 10-byte and 12-byte text fields near the end of the 298-byte record.
        mplRecord.CustomId = GetStringFromArray((Array)buffer, 271, 10, i, 298);
        mplRecord.SetAncestralFileNumber(GetStringFromArray((Array)buffer, 281, 12, i, 298));
        mpiIndividuals.Add(mplRecord);
      }
    }
    #endregion

    #region readMarriageRecord
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void parseMarriageRecords(object buffer)
    {
      // 8192 / 110 gives 74 marriage records per block (8140 bytes), and the last 52 bytes are
      // unused.
      for (int i = 0, j = (((Array)buffer).Length / 110); i < j; i++)
      {
        var mplRecord = new MarriageRecord();
        mplRecord.Type = GetStringFromArray((Array)buffer, 0, 1, i, 110);
        mplRecord.Spouse1Number = GetIntFromArray((Array)buffer, 5, i, 110);
        mplRecord.Spouse2Number = GetIntFromArray((Array)buffer, 9, i, 110);
        mplRecord.SetChildLink(GetIntFromArray((Array)buffer, 13, i, 110));
        // Date fields take an absolute offset, while the other helpers take offsets relative to
        // the record.
        mplRecord.MarriageDate = GetDateFromArray((Array)buffer, 17 + 110 * i, 6);
        mplRecord.MarriagePlace = GetStringFromArray((Array)buffer, 23, i, 110);
        mplRecord.MarriageCitation = GetIntFromArray((Array)buffer, 43, i, 110);
        mplRecord.LDSSealingTemple = GetStringFromArray((Array)buffer, 55, i, 110);
        mplRecord.LDSSealingDate = GetDateFromArray((Array)buffer, 61 + 110 * i, 6);
        mplRecord.LDSSealingCitation = GetIntFromArray((Array)buffer, 65, i, 110);
        mplRecord.Note = GetIntFromArray((Array)buffer, 89, i, 110);
        mplRecord.Citation = GetIntFromArray((Array)buffer, 93, i, 110);
        mpiMarriages.Add(mplRecord);
      }
    }
    #endregion

    #region readNote
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void readNote(object buffer)
    {
      // Notes are 256 bytes, so a block holds exactly 32 with nothing left over.
      for (int i = 0, j = (((Array)buffer).Length / 256); i < j; i++)
      {
        var mplRecord = new NoteRecord();
        mplRecord.SetId(GetIntFromArray((Array)buffer, 0, i, 256));
        mplRecord.LastPart = GetIntFromArray((Array)buffer, 4, i, 256);
        mplRecord.PersonId = GetIntFromArray((Array)buffer, 8, i, 256);
        // The text field runs from offset 12 to the end of the 256-byte record (12 + 244 = 256).
        mplRecord.SetText(GetStringFromArray((Array)buffer, 12, 244, i, 256));
        mpiNotes.Add(mplRecord);
      }
    }
    #endregion

    #region readPersonFamilyRecord
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void readPersonFamilyRecord(object buffer)
    {
      // 8192 / 39 gives 210 child links per block (8190 bytes), leaving 2 bytes unused.
      for (int i = 0, j = (((Array)buffer).Length / 39); i < j; i++)
      {
        var mplRecord = new ChildFamilyLink();
        // Reading starts at offset 1, so byte 0 of each link record is not read.
        mplRecord.ChildNumber = GetIntFromArray((Array)buffer, 1, i, 39);
        mplRecord.FamilyNumber = GetIntFromArray((Array)buffer, 13, i, 39);
        mplRecord.SealedToParentsDate = GetDateFromArray((Array)buffer, 17 + 39 * i, 6);
        mplRecord.SealedToParentsTemple = GetStringFromArray((Array)buffer, 23, i, 39);
        mplRecord.SealedToParentsCitation = GetIntFromArray((Array)buffer, 27, i, 39);
        mpiChildLinks.Add(mplRecord);
      }
    }
    #endregion

    #region readCitation
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void readCitation(object buffer)
    {
      // 8192 / 127 gives 64 citations per block (8128 bytes), leaving 64 bytes unused.
      for (int i = 0, j = (((Array)buffer).Length / 127); i < j; i++)
      {
        var mplRecord = new CitationRecord();
        // The kind comes from comparing the one-byte field at offset 0 with a string returned by
        // nai for that constant.
        mplRecord.SetKind(NotEqual(GetStringFromArray((Array)buffer, 0, 1, i, 127), nai(52130)));
        mplRecord.Text = GetStringFromArray((Array)buffer, 1, i, 127);
        // A 91-byte detail field starts at offset 5, and the 6-byte date follows at offset 97.
        mplRecord.SetDetail(GetStringFromArray((Array)buffer, 5, 91, i, 127));
        mplRecord.Date = GetDateFromArray((Array)buffer, 97 + 127 * i, 6);
        mplRecord.SetQuality(GetStringFromArray((Array)buffer, 103, i, 127));
        mplRecord.Multimedia = GetIntFromArray((Array)buffer, 107, i, 127);
        mplRecord.Source = GetIntFromArray((Array)buffer, 111, i, 127);
        mplRecord.SetNoteId(GetIntFromArray((Array)buffer, 115, i, 127));
        mplRecord.SetFactId(GetIntFromArray((Array)buffer, 119, i, 127));
        mplRecord.Person = GetIntFromArray((Array)buffer, 123, i, 127);
        mpiCitations.Add(mplRecord);
      }
    }
    #endregion
    #endregion
  }
}
