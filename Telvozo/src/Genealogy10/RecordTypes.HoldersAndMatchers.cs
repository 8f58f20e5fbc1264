/*
 * Small helper types serve as delegate targets over genealogy records. DelegateCache holds static
 * accessors that cast an object to one record type and return a single field, plus string-split
 * and blank-test helpers. Each sealed matcher class has public fields that the caller sets, and
 * its instance method then tests one record against those fields. DnaRecordBuilder turns an
 * already split name/value pair into a Y-DNA STR, autosomal SNP or autosomal STR object,
 * translating the prefixed name through AliasesByName. Each class has a static cachedInstance with
 * an emptiness check and a getter, and its constructor calls Bootstrapper.cwdq() before any field
 * can be assigned.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Linq;
using System.Runtime.InteropServices;

using Telvozo.MyFamilyTree;
using Startup;

namespace Genealogy10
{
  partial class RecordTypes
  {


    /// <summary>
    /// Wraps a single connection reference in a value type; LayoutKind.Auto lets the runtime choose
    /// the field layout, so the struct is not meant for interop marshalling.
    /// </summary>
    [StructLayout(LayoutKind.Auto)]
    struct ConnectionHolder
    {
      public OleDbConnection Connection;
    }

    /// <summary>
    /// Wraps a single list reference; copying the struct copies the reference, so all copies share
    /// one list.
    /// </summary>
    [StructLayout(LayoutKind.Auto)]
    struct LineHolder
    {
      public List<string> Lines;
    }

    sealed partial class DelegateCache
    {
      /// <summary>
      /// Shared instance read through IsCacheEmpty and GetCache; it stays null until something
      /// assigns it.
      /// </summary>
      internal static DelegateCache cachedInstance;

      internal IEnumerable<MtDNASNP> SplitSnps(string s)
      {
        return s.Split(new char[] { '@' }, StringSplitOptions.RemoveEmptyEntries).Select(SnpParser ?? (SnpParser = FuncParsers.ParseSnp));
      }

      /// <summary>
      /// Builds an SNP whose only value set here is Difference, which takes the raw text piece
      /// unchanged.
      /// </summary>
      internal MtDNASNP ParseSnp(string v)
      {
        MtDNASNP a = new MtDNASNP();
        SetDifference(a, v);
        return a;
      }

      /// <summary>
      /// Splits on every '=', so "A=1=2" gives three parts, and text without '=' gives a single
      /// element. Callers that read index 1 then get IndexOutOfRangeException.
      /// </summary>
      internal string[] SplitMarkerPairs(string marker)
      {
        return marker.Split(new char[] { '=' });
      }

      internal string[] SplitMarkerValues(string marker)
      {
        return marker.Split(new char[] { '=' });
      }

      /// <summary>
      /// A note counts as present when its text is non-null and has at least one non-whitespace
      /// character.
      /// </summary>
      internal bool IsNotBlankNote(Note t)
      {
        return !IsBlank(t.Text);
      }

      internal bool IsNotBlankText(string t)
      {
        return !IsBlank(t);
      }

      internal static bool IsCacheEmpty()
      {
        return cachedInstance == null;
      }

      internal static DelegateCache GetCache()
      {
        return cachedInstance;
      }

      internal static void EnsureInitialized()
      {
        Bootstrapper.cwdq();
      }

      /// <summary>
      /// Each static Read* accessor below casts its argument to one record type and returns one
      /// field. A wrong type throws InvalidCastException, and null throws NullReferenceException.
      /// </summary>
      internal static int ReadFamilyRecordATb(object a)
      {
        return ((AddressRecord)a).Id;
      }

      internal static int ReadFamilyRecordBTl(object a)
      {
        return ((ImagePathRecord)a).Id;
      }

      internal static int ReadFileRecordTo(object a)
      {
        return ((PictureRelationRecord)a).Id;
      }

      internal static int ReadFamilyRecordCTm(object a)
      {
        return ((PersonCategoryRecord)a).Id;
      }

      internal static int ReadTypeRecordTy(object a)
      {
        return ((EventEntry)a).IDCR;
      }

      internal static int ReadFamilyRecordDTw(object a)
      {
        return ((ChildRecord)a).IDCS;
      }

      internal static int ReadSnpRecordSw(object a)
      {
        return ((CodeRecord)a).Id;
      }

      internal static int ReadSnpRecordBTa(object a)
      {
        return ((EffectRecord)a).Id;
      }

      internal static int ReadRangeRecordUz(object a)
      {
        return ((NameRecord2)a).IDEX;
      }

      internal static object ReadItemHolderItem(object a)
      {
        return ((ClassRecord)a).Item;
      }

      internal static int ReadPageRecordPg(object a)
      {
        return ((PersonRecord)a).IndividualRef;
      }

      internal static int ReadIdRecordId(object a)
      {
        return ((EventRecord)a).ID;
      }

      internal static int ReadClassRecordRs(object a)
      {
        return ((PlaceRecord)a).PlaceId;
      }

      internal static int ReadTypeRecordBRj(object a)
      {
        return ((FamilyRecord)a).MarriageRecordId;
      }

      internal static int ReadRecordCUi(object a)
      {
        return ((SurnameRecord)a).IDNR;
      }

      internal static int ReadEntryRecordUl(object a)
      {
        return ((NameRecord)a).IDNX;
      }

      internal static int ReadRecordDRu(object a)
      {
        return ((SourceRecord)a).SourceId;
      }

      internal static int ReadTypeCodeRecordSe(object a)
      {
        return ((CitationRecord)a).DetailId;
      }

      internal static int ReadRecordERur(object a)
      {
        return ((CategoryRecord)a).IDTC;
      }

      internal static int ReadRecordFSj(object a)
      {
        return ((ToDoRecord)a).ToDoId;
      }

      internal static int ReadRecordGSt(object a)
      {
        return ((LocalityRecord)a).LinkId;
      }

      internal static int ReadRecordHSv(object a)
      {
        return ((Address3)a).TempleId;
      }

      internal static int ReadRecordIUs(object a)
      {
        return ((Contact)a).IDWS;
      }

      internal static int ReadRecordJVi(object a)
      {
        return ((MaritalStatusRecord)a).IDMS;
      }

      internal static int ReadRecordKUj(object a)
      {
        return ((GivenNameRecord)a).IDGR;
      }

      internal static int ReadRecordLRt(object a)
      {
        return ((RoleRecord)a).ParticipantId;
      }

      internal static int ReadKindRecordUw(object a)
      {
        return ((AreaRecord)a).IDWX;
      }

      /// <summary>
      /// SourceRecord has two readers: this one returns ArchiveId, and ReadRecordDRu returns SourceId.
      /// </summary>
      internal static int ReadRecordDSa(object a)
      {
        return ((SourceRecord)a).ArchiveId;
      }

      internal static int ReadRecordFSr(object a)
      {
        return ((ToDoRecord)a).ArchiveRefId;
      }

      /// <summary>
      /// Returns the order as a short, unlike the int identifiers read by the other accessors.
      /// </summary>
      internal static short ReadEntryRecordUp(object a)
      {
        return ((NameRecord)a).Order;
      }

      internal static object ReadFileName(object a)
      {
        return ((PictureRelationRecord)a).FileName;
      }

      /// <summary>
      /// Casts before testing, so a non-string argument throws InvalidCastException. Null, empty
      /// and whitespace-only strings all count as blank.
      /// </summary>
      internal static bool IsBlank(object a)
      {
        return string.IsNullOrWhiteSpace((string) a);
      }

      internal static object ReadFileRecordTs(object a)
      {
        return ((PictureRelationRecord)a).SoundName;
      }

      internal static bool ReadIsFamily(object a)
      {
        return ((Fact)a).IsFamily;
      }

      /// <summary>
      /// The count caps the array length, and the last element keeps the unsplit remainder: "a,b,c"
      /// split on ',' with a count of 2 gives "a" and "b,c".
      /// </summary>
      internal static object SplitWithCount(object a, object b, int c)
      {
        return ((string)a).Split((char[])b, c);
      }

      internal static object SplitByChars(object a, object b)
      {
        return ((string)a).Split((char[])b);
      }

      /// <summary>
      /// Stores the text as the SNP's Difference; ParseSnp relies on this for every SNP it creates.
      /// </summary>
      internal static void SetDifference(object a, object b)
      {
        ((MtDNASNP)a).Difference = (string)b;
      }
    }

    /// <summary>
    /// Predicate holder that compares a name record against the person set in Source.
    /// </summary>
    sealed class RecordEntry
    {
      public PersonRecord Source;
      internal static RecordEntry cachedInstance;
      public RecordEntry() {
        EnsureSourceInitialized();
      }
      /// <summary>
      /// True when the name record's IDIR equals Source.IndividualRef. Source must be set first, or
      /// the read throws NullReferenceException.
      /// </summary>
      internal bool MatchesEntry(NameRecord e)
      {
        return e.IDIR == ReadPageCount(Source);
      }

      internal static void EnsureSourceInitialized()
      {
        Bootstrapper.cwdq();
      }

      internal static bool IsSourceCacheEmpty()
      {
        return cachedInstance == null;
      }

      internal static RecordEntry GetSourceCache()
      {
        return cachedInstance;
      }

      internal static int ReadPageCount(object a)
      {
        return ((PersonRecord)a).IndividualRef;
      }
    }

    /// <summary>
    /// Predicate holder that compares event entries against the family record set in Citation.
    /// </summary>
    sealed class ImportState
    {
      public FamilyRecord Citation;
      internal static ImportState cachedInstance;
      public ImportState() {
        Bootstrapper.cwdq();
      }
      /// <summary>
      /// Compares the entry's IDMR with Citation.MarriageRecordId; Citation must be assigned before
      /// use.
      /// </summary>
      internal bool MatchesTypeRecord(EventEntry c)
      {
        return ReadTypeRecordTz(c) == Citation.MarriageRecordId;
      }

      internal static bool IsTypeCacheEmpty()
      {
        return cachedInstance == null;
      }

      internal static ImportState GetTypeCache()
      {
        return cachedInstance;
      }

      internal static int ReadTypeRecordTz(object a)
      {
        return ((EventEntry)a).IDMR;
      }
    }

    sealed class EntryIdMatcher
    {
      public int Id;
      internal static EntryIdMatcher cachedInstance;
      public EntryIdMatcher() {
        EnsureEntryIdInitialized();
      }
      /// <summary>
      /// True when the name record's IDIR equals Id, so one instance with Id 7 selects every name
      /// record whose IDIR is 7.
      /// </summary>
      internal bool MatchesEntryId(NameRecord e)
      {
        return ReadEntryRecordUn(e) == Id;
      }

      internal static void EnsureEntryIdInitialized()
      {
        Bootstrapper.cwdq();
      }

      internal static bool IsEntryIdCacheEmpty()
      {
        return cachedInstance == null;
      }

      internal static EntryIdMatcher GetEntryIdCache()
      {
        return cachedInstance;
      }

      internal static int ReadEntryRecordUn(object a)
      {
        return ((NameRecord)a).IDIR;
      }
    }

    /// <summary>
    /// Builds DNA value objects from two-element arrays, where element 0 is a marker name and
    /// element 1 is its value. Prefix2 is prepended to the name before the alias lookup.
    /// </summary>
    sealed class DnaRecordBuilder
    {
      public string Prefix2;
      internal static DnaRecordBuilder cachedInstance;
      public DnaRecordBuilder() {
        EnsureBuilderInitialized();
      }
      /// <summary>
      /// With Prefix2 "P" and s {"M1", "12"}, the alias stored under "PM1" becomes Marker and "12"
      /// becomes Repeats. Elements past index 1 are ignored, and an array shorter than two throws
      /// IndexOutOfRangeException.
      /// </summary>
      internal YDNASTR BuildYDnaStr(string[] s)
      {
        YDNASTR a = new YDNASTR();
        SetYDnaMarker(a, AliasesByName[(string)ConcatMarker(Prefix2, s[0])]);
        SetYDnaRepeats(a, s[1]);
        return a;
      }

      internal AtDNASNP BuildAtDnaSnp(string[] s)
      {
        AtDNASNP a = new AtDNASNP();
        // Forms the same prefixed key by plain concatenation rather than ConcatMarker; the alias
        // becomes Position and s[1] becomes Genotype.
        SetAtDnaSnpPosition(a, AliasesByName[Prefix2 + s[0]]);
        SetAtDnaSnpGenotype(a, s[1]);
        return a;
      }

      internal AtDNASTR BuildAtDnaStr(string[] s)
      {
        AtDNASTR a = new AtDNASTR();
        // Same steps as BuildYDnaStr, but targeting an autosomal STR.
        SetAtDnaStrMarker(a, AliasesByName[(string)ConcatMarker(Prefix2, s[0])]);
        SetAtDnaStrRepeats(a, s[1]);
        return a;
      }

      internal static void EnsureBuilderInitialized()
      {
        Bootstrapper.cwdq();
      }

      internal static bool IsBuilderCacheEmpty()
      {
        return cachedInstance == null;
      }

      internal static DnaRecordBuilder GetBuilderCache()
      {
        return cachedInstance;
      }

      /// <summary>
      /// Casting both arguments to string before joining means a null operand joins as empty text,
      /// while a non-string operand throws InvalidCastException.
      /// </summary>
      internal static object ConcatMarker(object a, object b)
      {
        return (string)a + (string)b;
      }

      internal static void SetYDnaMarker(object a, object b)
      {
        ((YDNASTR)a).Marker = (string)b;
      }

      internal static void SetYDnaRepeats(object a, object b)
      {
        ((YDNASTR)a).Repeats = (string)b;
      }

      internal static void SetAtDnaSnpPosition(object a, object b)
      {
        ((AtDNASNP)a).Position = (string)b;
      }

      internal static void SetAtDnaSnpGenotype(object a, object b)
      {
        ((AtDNASNP)a).Genotype = (string)b;
      }

      internal static void SetAtDnaStrMarker(object a, object b)
      {
        ((AtDNASTR)a).Marker = (string)b;
      }

      internal static void SetAtDnaStrRepeats(object a, object b)
      {
        ((AtDNASTR)a).Repeats = (string)b;
      }
    }

    sealed class KindMatcher
    {
      public int Kind2;
      private static KindMatcher cachedInstance;
      public KindMatcher() {
        EnsureKindInitialized();
      }
      /// <summary>
      /// Matches area records whose IndiID equals Kind2.
      /// </summary>
      internal bool MatchesKind(AreaRecord e)
      {
        return ReadKindRecordUy(e) == Kind2;
      }

      internal static void EnsureKindInitialized()
      {
        Bootstrapper.cwdq();
      }

      internal static bool IsKindCacheEmpty()
      {
        return cachedInstance == null;
      }

      internal static KindMatcher GetKindCache()
      {
        return cachedInstance;
      }

      internal static int ReadKindRecordUy(object a)
      {
        return ((AreaRecord)a).IndiID;
      }
    }

    sealed class PositionMatcher
    {
      public int Position;
      public int Genotype;
      internal static PositionMatcher cachedInstance;
      public PositionMatcher() {
        EnsurePositionInitialized();
      }
      /// <summary>
      /// Both conditions must hold. The byte TypeCode is widened to int for the comparison, so
      /// Genotype values outside 0 to 255 never match.
      /// </summary>
      internal bool MatchesPosition(CodeRecord e)
      {
        return ReadSnpRecordSy(e) == Position && ReadSnpRecordSx(e) == Genotype;
      }

      internal static void EnsurePositionInitialized()
      {
        Bootstrapper.cwdq();
      }

      internal static bool IsPositionCacheEmpty()
      {
        return cachedInstance == null;
      }

      internal static PositionMatcher GetPositionCache()
      {
        return cachedInstance;
      }

      internal static int ReadSnpRecordSy(object a)
      {
        return ((CodeRecord)a).OwnerId;
      }

      internal static byte ReadSnpRecordSx(object a)
      {
        return ((CodeRecord)a).TypeCode;
      }
    }

    sealed class RangeMatcher
    {
      public int Marker;
      public int Repeats;
      public int Kind3;
      internal static RangeMatcher cachedInstance;
      public RangeMatcher() {
        EnsureRangeInitialized();
      }
      /// <summary>
      /// Requires IDER equal to Marker, IDType equal to 0 and IDERType equal to Repeats. The last
      /// test is an inequality: records whose IDIR equals Kind3 are excluded. With Marker 5,
      /// Repeats 2 and Kind3 9, a record with IDER 5, IDType 0, IDERType 2 and IDIR 9 is rejected.
      /// </summary>
      internal bool MatchesRange(NameRecord2 e)
      {
        return e.IDER == Marker && e.IDType == 0 && e.IDERType == Repeats && ReadRangeRecordVb(e) != Kind3;
      }

      internal static void EnsureRangeInitialized()
      {
        Bootstrapper.cwdq();
      }

      internal static bool IsRangeCacheEmpty()
      {
        return cachedInstance == null;
      }

      internal static RangeMatcher GetRangeCache()
      {
        return cachedInstance;
      }

      internal static int ReadRangeRecordVb(object a)
      {
        return ((NameRecord2)a).IDIR;
      }
    }

    sealed class TypeCodeMatcher
    {
      public int Marker;
      public int TypeCode;
      internal static TypeCodeMatcher cachedInstance;
      public TypeCodeMatcher() {
        EnsureTypeCodeInitialized();
      }
      /// <summary>
      /// Matches citation records whose ImeId equals Marker and whose Type equals TypeCode.
      /// </summary>
      internal bool MatchesTypeCode(CitationRecord e)
      {
        return e.ImeId == Marker && e.Type == TypeCode;
      }

      internal static void EnsureTypeCodeInitialized()
      {
        Bootstrapper.cwdq();
      }

      internal static bool IsTypeCodeCacheEmpty()
      {
        return cachedInstance == null;
      }

      internal static TypeCodeMatcher GetTypeCodeCache()
      {
        return cachedInstance;
      }
    }

    sealed class GenotypeMatcher
    {
      public int Position;
      public int Genotype;
      internal static GenotypeMatcher cachedInstance;
      public GenotypeMatcher() {
        EnsureGenotypeInitialized();
      }
      /// <summary>
      /// Same pair test as PositionMatcher, but applied to picture relation records through their
      /// OwnerId and byte TypeCode.
      /// </summary>
      internal bool MatchesGenotype(PictureRelationRecord r)
      {
        return ReadFileRecordTp(r) == Position && ReadFileRecordTq(r) == Genotype;
      }

      internal static void EnsureGenotypeInitialized()
      {
        Bootstrapper.cwdq();
      }

      internal static bool IsGenotypeCacheEmpty()
      {
        return cachedInstance == null;
      }

      internal static GenotypeMatcher GetGenotypeCache()
      {
        return cachedInstance;
      }

      internal static int ReadFileRecordTp(object a)
      {
        return ((PictureRelationRecord)a).OwnerId;
      }

      internal static byte ReadFileRecordTq(object a)
      {
        return ((PictureRelationRecord)a).TypeCode;
      }
    }
  }
}
