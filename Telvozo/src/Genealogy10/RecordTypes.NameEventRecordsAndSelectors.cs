using App.Values;
using Telvozo.MyFamilyTree;

namespace Genealogy10
{
    internal partial class RecordTypes
    {
        /// <summary>
        /// Imported name row. Given, Surname and Notes use TextValue rather than string. The key
        /// used for grouping comes from ReadRangeRecordUz, not from a field read directly here.
        /// </summary>
        private class NameRecord2
        {
            /// <summary>
            /// DbField names match the source column names exactly. Renaming a property is safe,
            /// but changing the attribute text breaks the column mapping.
            /// </summary>
            [DbField("IDEX")]
            public int IDEX
            {
                get;
                set;
            }

            [DbField("IDType")]
            public byte IDType
            {
                get;
                set;
            }

            [DbField("IDIR")]
            public int IDIR
            {
                get;
                set;
            }

            [DbField("IDERType")]
            public byte IDERType
            {
                get;
                set;
            }

            [DbField("IDER")]
            public int IDER
            {
                get;
                set;
            }

            [DbField("IDRO")]
            public int IDRO
            {
                get;
                set;
            }

            [DbField("Given")]
            public TextValue Given
            {
                get;
                set;
            }

            [DbField("Surname")]
            public TextValue Surname
            {
                get;
                set;
            }

            [DbField("Notes")]
            public TextValue Notes
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Link from an individual (IDIR) to an FSID string in the online tree. FSID is a plain
        /// string and may be null when the column is empty.
        /// </summary>
        internal class FamilySearchLink
        {
            [DbField("IDIR")]
            public int IDIR
            {
                get;
                set;
            }

            [DbField("FSID")]
            public string FSID
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Event value row. Kind and ID together identify the row's owner, and the key selector
        /// reads only the id through ReadIdRecordId.
        /// </summary>
        internal class EventRecord
        {
            [DbField("Kind")]
            public byte Kind
            {
                get;
                set;
            }

            [DbField("ID")]
            public int ID
            {
                get;
                set;
            }

            [DbField("Value")]
            public TextValue Value
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Marital-status label row keyed by IDMS. MarStatus holds the status text as a plain
        /// string.
        /// </summary>
        internal class MaritalStatusRecord
        {
            [DbField("IDMS")]
            public int IDMS
            {
                get;
                set;
            }

            [DbField("MarStatus")]
            public string MarStatus
            {
                get;
                set;
            }
        }

        [System.Serializable]
        private sealed partial class DelegateCache
        {
            /// <summary>
            /// Shared receiver for the cached delegates. The static delegate fields start out null
            /// and are filled on first use, as SnpsFromMarker shows.
            /// </summary>
            public static readonly RecordTypes.DelegateCache FuncParsers = new RecordTypes.DelegateCache();

            public static System.Func<RecordTypes.AddressRecord, int> BffKey;

            public static System.Func<RecordTypes.AddressRecord, RecordTypes.AddressRecord> BffSelf;

            public static System.Func<RecordTypes.ImagePathRecord, int> BfgKey;

            public static System.Func<RecordTypes.ImagePathRecord, RecordTypes.ImagePathRecord> BfgSelf;

            public static System.Func<RecordTypes.PictureRelationRecord, int> BfiKey;

            public static System.Func<RecordTypes.PictureRelationRecord, RecordTypes.PictureRelationRecord> BfiSelf;

            public static System.Func<RecordTypes.PersonCategoryRecord, int> BfhKey;

            public static System.Func<RecordTypes.PersonCategoryRecord, RecordTypes.PersonCategoryRecord> BfhSelf;

            public static System.Func<RecordTypes.EventEntry, int> BflKey;

            public static System.Func<RecordTypes.EventEntry, RecordTypes.EventEntry> BflSelf;

            public static System.Func<RecordTypes.ChildRecord, int> BfkKey;

            public static System.Func<RecordTypes.ChildRecord, RecordTypes.ChildRecord> BfkSelf;

            public static System.Func<RecordTypes.CodeRecord, int> BfdKey;

            public static System.Func<RecordTypes.CodeRecord, RecordTypes.CodeRecord> BfdSelf;

            public static System.Func<RecordTypes.EffectRecord, int> BfeKey;

            public static System.Func<RecordTypes.EffectRecord, RecordTypes.EffectRecord> BfeSelf;

            public static System.Func<RecordTypes.NameRecord2, int> PersonKey;

            public static System.Func<RecordTypes.NameRecord2, RecordTypes.NameRecord2> PersonSelf;

            public static System.Func<RecordTypes.FamilySearchLink, int> LinkKey;

            public static System.Func<RecordTypes.FamilySearchLink, RecordTypes.FamilySearchLink> LinkSelf;

            public static System.Func<RecordTypes.ClassRecord, string> LabelTextSelector;

            public static System.Func<RecordTypes.ClassRecord, RecordTypes.ClassRecord> LabelSelf;

            public static System.Func<RecordTypes.PersonRecord, int> BeuKey;

            public static System.Func<RecordTypes.PersonRecord, RecordTypes.PersonRecord> BeuSelf;

            public static System.Func<RecordTypes.EventRecord, int> FactValueKey;

            public static System.Func<RecordTypes.EventRecord, RecordTypes.EventRecord> FactValueSelf;

            public static System.Func<RecordTypes.PlaceRecord, int> BewKey;

            public static System.Func<RecordTypes.PlaceRecord, RecordTypes.PlaceRecord> BewSelf;

            public static System.Func<RecordTypes.FamilyRecord, int> BevKey;

            public static System.Func<RecordTypes.FamilyRecord, RecordTypes.FamilyRecord> BevSelf;

            public static System.Func<RecordTypes.MaritalStatusRecord, int> MarriageKey;

            public static System.Func<RecordTypes.MaritalStatusRecord, RecordTypes.MaritalStatusRecord> MarriageSelf;

            public static System.Func<RecordTypes.SurnameRecord, int> BfmKey;

            public static System.Func<RecordTypes.SurnameRecord, RecordTypes.SurnameRecord> BfmSelf;

            public static System.Func<RecordTypes.NameRecord, int> BfoKey;

            public static System.Func<RecordTypes.NameRecord, RecordTypes.NameRecord> BfoSelf;

            public static System.Func<RecordTypes.GivenNameRecord, int> BfnKey;

            public static System.Func<RecordTypes.GivenNameRecord, RecordTypes.GivenNameRecord> BfnSelf;

            public static System.Func<RecordTypes.RoleRecord, int> BexKey;

            public static System.Func<RecordTypes.RoleRecord, RecordTypes.RoleRecord> BexSelf;

            public static System.Func<RecordTypes.SourceRecord, int> BeyKey;

            public static System.Func<RecordTypes.SourceRecord, RecordTypes.SourceRecord> BeySelf;

            public static System.Func<RecordTypes.CitationRecord, int> BezKey;

            public static System.Func<RecordTypes.CitationRecord, RecordTypes.CitationRecord> BezSelf;

            public static System.Func<RecordTypes.CategoryRecord, int> BfpKey;

            public static System.Func<RecordTypes.CategoryRecord, RecordTypes.CategoryRecord> BfpSelf;

            public static System.Func<RecordTypes.ToDoRecord, int> BfaKey;

            public static System.Func<RecordTypes.ToDoRecord, RecordTypes.ToDoRecord> BfaSelf;

            public static System.Func<RecordTypes.LocalityRecord, int> BfbKey;

            public static System.Func<RecordTypes.LocalityRecord, RecordTypes.LocalityRecord> BfbSelf;

            public static System.Func<RecordTypes.Address3, int> BfcKey;

            public static System.Func<RecordTypes.Address3, RecordTypes.Address3> BfcSelf;

            public static System.Func<RecordTypes.Contact, int> BfqKey;

            public static System.Func<RecordTypes.Contact, RecordTypes.Contact> BfqSelf;

            public static System.Func<RecordTypes.AreaRecord, int> BfrKey;

            public static System.Func<RecordTypes.AreaRecord, RecordTypes.AreaRecord> BfrSelf;

            public static System.Func<System.Data.DataRow, string> RowLabel;

            public static System.Func<RecordTypes.AddressRecord, int> BffKeyAlt;

            public static System.Func<RecordTypes.AddressRecord, RecordTypes.AddressRecord> BffSelfAlt;

            public static System.Func<RecordTypes.ImagePathRecord, int> BfgKeyAlt;

            public static System.Func<RecordTypes.ImagePathRecord, RecordTypes.ImagePathRecord> BfgSelfAlt;

            public static System.Func<RecordTypes.PictureRelationRecord, int> BfiKeyAlt;

            public static System.Func<RecordTypes.PictureRelationRecord, RecordTypes.PictureRelationRecord> BfiSelfAlt;

            public static System.Func<RecordTypes.PersonCategoryRecord, int> BfhKeyAlt;

            public static System.Func<RecordTypes.PersonCategoryRecord, RecordTypes.PersonCategoryRecord> BfhSelfAlt;

            public static System.Func<RecordTypes.EventEntry, int> BflKeyAlt;

            public static System.Func<RecordTypes.EventEntry, RecordTypes.EventEntry> BflSelfAlt;

            public static System.Func<RecordTypes.ChildRecord, int> BfkKeyAlt;

            public static System.Func<RecordTypes.ChildRecord, RecordTypes.ChildRecord> BfkSelfAlt;

            public static System.Func<RecordTypes.CodeRecord, int> BfdKeyAlt;

            public static System.Func<RecordTypes.CodeRecord, RecordTypes.CodeRecord> BfdSelfAlt;

            public static System.Func<RecordTypes.EffectRecord, int> BfeKeyAlt;

            public static System.Func<RecordTypes.EffectRecord, RecordTypes.EffectRecord> BfeSelfAlt;

            public static System.Func<RecordTypes.NameRecord2, int> PersonKeyAlt;

            public static System.Func<RecordTypes.NameRecord2, RecordTypes.NameRecord2> PersonSelfAlt;

            public static System.Func<RecordTypes.FamilySearchLink, int> LinkKeyAlt;

            public static System.Func<RecordTypes.FamilySearchLink, RecordTypes.FamilySearchLink> LinkSelfAlt;

            public static System.Func<RecordTypes.ClassRecord, string> LabelTextSelectorAlt;

            public static System.Func<RecordTypes.ClassRecord, RecordTypes.ClassRecord> LabelSelfAlt;

            public static System.Func<RecordTypes.PersonRecord, int> BeuKeyAlt;

            public static System.Func<RecordTypes.PersonRecord, RecordTypes.PersonRecord> BeuSelfAlt;

            public static System.Func<RecordTypes.EventRecord, int> FactValueKeyAlt;

            public static System.Func<RecordTypes.EventRecord, RecordTypes.EventRecord> FactValueSelfAlt;

            public static System.Func<RecordTypes.PlaceRecord, int> BewKeyAlt;

            public static System.Func<RecordTypes.PlaceRecord, RecordTypes.PlaceRecord> BewSelfAlt;

            public static System.Func<RecordTypes.FamilyRecord, int> BevKeyAlt;

            public static System.Func<RecordTypes.FamilyRecord, RecordTypes.FamilyRecord> BevSelfAlt;

            public static System.Func<RecordTypes.MaritalStatusRecord, int> MarriageKeyAlt;

            public static System.Func<RecordTypes.MaritalStatusRecord, RecordTypes.MaritalStatusRecord> MarriageSelfAlt;

            public static System.Func<RecordTypes.SurnameRecord, int> BfmKeyAlt;

            public static System.Func<RecordTypes.SurnameRecord, RecordTypes.SurnameRecord> BfmSelfAlt;

            public static System.Func<RecordTypes.NameRecord, int> BfoKeyAlt;

            public static System.Func<RecordTypes.NameRecord, RecordTypes.NameRecord> BfoSelfAlt;

            public static System.Func<RecordTypes.GivenNameRecord, int> BfnKeyAlt;

            public static System.Func<RecordTypes.GivenNameRecord, RecordTypes.GivenNameRecord> BfnSelfAlt;

            public static System.Func<RecordTypes.RoleRecord, int> BexKeyAlt;

            public static System.Func<RecordTypes.RoleRecord, RecordTypes.RoleRecord> BexSelfAlt;

            public static System.Func<RecordTypes.SourceRecord, int> BeyKeyAlt;

            public static System.Func<RecordTypes.SourceRecord, RecordTypes.SourceRecord> BeySelfAlt;

            public static System.Func<RecordTypes.CitationRecord, int> BezKeyAlt;

            public static System.Func<RecordTypes.CitationRecord, RecordTypes.CitationRecord> BezSelfAlt;

            public static System.Func<RecordTypes.CategoryRecord, int> BfpKeyAlt;

            public static System.Func<RecordTypes.CategoryRecord, RecordTypes.CategoryRecord> BfpSelfAlt;

            public static System.Func<RecordTypes.ToDoRecord, int> BfaKeyAlt;

            public static System.Func<RecordTypes.ToDoRecord, RecordTypes.ToDoRecord> BfaSelfAlt;

            public static System.Func<RecordTypes.LocalityRecord, int> BfbKeyAlt;

            public static System.Func<RecordTypes.LocalityRecord, RecordTypes.LocalityRecord> BfbSelfAlt;

            public static System.Func<RecordTypes.Address3, int> BfcKeyAlt;

            public static System.Func<RecordTypes.Address3, RecordTypes.Address3> BfcSelfAlt;

            public static System.Func<RecordTypes.Contact, int> BfqKeyAlt;

            public static System.Func<RecordTypes.Contact, RecordTypes.Contact> BfqSelfAlt;

            public static System.Func<RecordTypes.AreaRecord, int> BfrKeyAlt;

            public static System.Func<RecordTypes.AreaRecord, RecordTypes.AreaRecord> BfrSelfAlt;

            public static System.Func<RecordTypes.SourceRecord, int> BeyKeyShort;

            public static System.Func<RecordTypes.ToDoRecord, int> BfaKeyShort;

            public static System.Func<RecordTypes.NameRecord, short> BfoShort;

            /// <summary>
            /// Filter delegates for Fact start out null. FactIsFamilyTest and FactIsFamilyTestAlt
            /// wrap methods with opposite polarity.
            /// </summary>
            public static System.Func<Telvozo.MyFamilyTree.Fact, bool> FactIsFamilyTest;

            public static System.Func<RecordTypes.PictureRelationRecord, bool> BfiHasFileTest;

            public static System.Func<RecordTypes.PictureRelationRecord, System.Tuple<int, string, RecordTypes.PictureRelationRecord, int>> BfiFileTuple;

            public static System.Func<RecordTypes.PictureRelationRecord, bool> BfiHasSoundTest;

            public static System.Func<RecordTypes.PictureRelationRecord, System.Tuple<int, string, RecordTypes.PictureRelationRecord, int>> BfiSoundTuple;

            public static System.Func<System.Tuple<int, string, RecordTypes.PictureRelationRecord, int>, System.Tuple<int, string>> TupleToPair;

            public static System.Func<Telvozo.MyFamilyTree.Fact, bool> FactIsFamilyTestAlt;

            public static System.Func<RecordTypes.NameRecord, short> BfoShortAlt;

            /// <summary>
            /// SplitLine caps the split at two parts, while SplitMarkerLine splits on every '='.
            /// </summary>
            public static System.Func<string, string[]> SplitLine;

            public static System.Func<string[], string> FirstPart;

            public static System.Func<string[], string> FirstPartAlt;

            public static System.Func<string, string[]> SplitLineAlt;

            public static System.Func<string, Telvozo.MyFamilyTree.MtDNASNP> SnpParser;

            public static System.Func<string, System.Collections.Generic.IEnumerable<Telvozo.MyFamilyTree.MtDNASNP>> SplitSnpLine;

            public static System.Func<string, System.Collections.Generic.IEnumerable<Telvozo.MyFamilyTree.MtDNASNP>> SplitSnpLineAlt;

            public static System.Func<string, string[]> SplitMarkerLine;

            public static System.Func<string, string[]> SplitMarkerLineAlt;

            public static System.Func<Telvozo.MyFamilyTree.Note, bool> NoteFilter;

            public static System.Func<string, bool> StringFilter;

            /// <summary>
            /// Every instance calls EnsureInitialized. FuncParsers is the single shared instance
            /// whose methods the static delegate fields wrap.
            /// </summary>
            public DelegateCache()
            {
                EnsureInitialized();
            }

            internal int ReadBffKey(RecordTypes.AddressRecord r)
            {
                return ReadFamilyRecordATb(r);
            }

            internal RecordTypes.AddressRecord IdentityBff(RecordTypes.AddressRecord r)
            {
                return r;
            }

            internal int ReadBfgKey(RecordTypes.ImagePathRecord r)
            {
                return ReadFamilyRecordBTl(r);
            }

            internal RecordTypes.ImagePathRecord IdentityBfg(RecordTypes.ImagePathRecord r)
            {
                return r;
            }

            internal int ReadBfiKey(RecordTypes.PictureRelationRecord r)
            {
                return ReadFileRecordTo(r);
            }

            internal RecordTypes.PictureRelationRecord IdentityBfi(RecordTypes.PictureRelationRecord r)
            {
                return r;
            }

            internal int ReadBfhKey(RecordTypes.PersonCategoryRecord r)
            {
                return ReadFamilyRecordCTm(r);
            }

            internal RecordTypes.PersonCategoryRecord IdentityBfh(RecordTypes.PersonCategoryRecord r)
            {
                return r;
            }

            internal int ReadBflKey(RecordTypes.EventEntry r)
            {
                return ReadTypeRecordTy(r);
            }

            internal RecordTypes.EventEntry IdentityBfl(RecordTypes.EventEntry r)
            {
                return r;
            }

            internal int ReadBfkKey(RecordTypes.ChildRecord r)
            {
                return ReadFamilyRecordDTw(r);
            }

            internal RecordTypes.ChildRecord IdentityBfk(RecordTypes.ChildRecord r)
            {
                return r;
            }

            internal int ReadBfdKey(RecordTypes.CodeRecord r)
            {
                return ReadSnpRecordSw(r);
            }

            internal RecordTypes.CodeRecord IdentityBfd(RecordTypes.CodeRecord r)
            {
                return r;
            }

            internal int ReadBfeKey(RecordTypes.EffectRecord r)
            {
                return ReadSnpRecordBTa(r);
            }

            internal RecordTypes.EffectRecord IdentityBfe(RecordTypes.EffectRecord r)
            {
                return r;
            }

            internal int ReadPersonKey(RecordTypes.NameRecord2 r)
            {
                return ReadRangeRecordUz(r);
            }

            internal RecordTypes.NameRecord2 IdentityPerson(RecordTypes.NameRecord2 r)
            {
                return r;
            }

            /// <summary>
            /// Links are keyed by the individual id IDIR. A dictionary built from this key would
            /// throw on two links for one person.
            /// </summary>
            internal int ReadLinkKey(RecordTypes.FamilySearchLink r)
            {
                return r.IDIR;
            }

            internal RecordTypes.FamilySearchLink IdentityLink(RecordTypes.FamilySearchLink r)
            {
                return r;
            }

            /// <summary>
            /// The cast throws InvalidCastException if ReadItemHolderItem returns a non-string
            /// object. A null result passes through as null.
            /// </summary>
            internal string ReadLabelText(RecordTypes.ClassRecord r)
            {
                return (string)ReadItemHolderItem(r);
            }

            internal RecordTypes.ClassRecord IdentityLabel(RecordTypes.ClassRecord r)
            {
                return r;
            }

            internal int ReadBeuKey(RecordTypes.PersonRecord r)
            {
                return ReadPageRecordPg(r);
            }

            internal RecordTypes.PersonRecord IdentityBeu(RecordTypes.PersonRecord r)
            {
                return r;
            }

            internal int ReadFactValueKey(RecordTypes.EventRecord r)
            {
                return ReadIdRecordId(r);
            }

            internal RecordTypes.EventRecord IdentityFactValue(RecordTypes.EventRecord r)
            {
                return r;
            }

            internal int ReadBewKey(RecordTypes.PlaceRecord r)
            {
                return ReadClassRecordRs(r);
            }

            internal RecordTypes.PlaceRecord IdentityBew(RecordTypes.PlaceRecord r)
            {
                return r;
            }

            internal int ReadBevKey(RecordTypes.FamilyRecord r)
            {
                return ReadTypeRecordBRj(r);
            }

            internal RecordTypes.FamilyRecord IdentityBev(RecordTypes.FamilyRecord r)
            {
                return r;
            }

            /// <summary>
            /// Marital-status rows are keyed by IDMS, so a ToDictionary over duplicate IDMS values
            /// throws ArgumentException.
            /// </summary>
            internal int ReadMarriageKey(RecordTypes.MaritalStatusRecord r)
            {
                return r.IDMS;
            }

            internal RecordTypes.MaritalStatusRecord IdentityMarriage(RecordTypes.MaritalStatusRecord r)
            {
                return r;
            }

            internal int ReadBfmKey(RecordTypes.SurnameRecord r)
            {
                return ReadRecordCUi(r);
            }

            internal RecordTypes.SurnameRecord IdentityBfm(RecordTypes.SurnameRecord r)
            {
                return r;
            }

            internal int ReadBfoKey(RecordTypes.NameRecord r)
            {
                return ReadEntryRecordUl(r);
            }

            internal RecordTypes.NameRecord IdentityBfo(RecordTypes.NameRecord r)
            {
                return r;
            }

            internal int ReadBfnKey(RecordTypes.GivenNameRecord r)
            {
                return r.IDGR;
            }

            internal RecordTypes.GivenNameRecord IdentityBfn(RecordTypes.GivenNameRecord r)
            {
                return r;
            }

            internal int ReadBexKey(RecordTypes.RoleRecord r)
            {
                return r.ParticipantId;
            }

            internal RecordTypes.RoleRecord IdentityBex(RecordTypes.RoleRecord r)
            {
                return r;
            }

            internal int ReadBeyKey(RecordTypes.SourceRecord r)
            {
                return ReadRecordDRu(r);
            }

            internal RecordTypes.SourceRecord IdentityBey(RecordTypes.SourceRecord r)
            {
                return r;
            }

            internal int ReadBezKey(RecordTypes.CitationRecord r)
            {
                return ReadTypeCodeRecordSe(r);
            }

            internal RecordTypes.CitationRecord IdentityBez(RecordTypes.CitationRecord r)
            {
                return r;
            }

            internal int ReadBfpKey(RecordTypes.CategoryRecord r)
            {
                return ReadRecordERur(r);
            }

            internal RecordTypes.CategoryRecord IdentityBfp(RecordTypes.CategoryRecord r)
            {
                return r;
            }

            internal int ReadBfaKey(RecordTypes.ToDoRecord r)
            {
                return ReadRecordFSj(r);
            }

            internal RecordTypes.ToDoRecord IdentityBfa(RecordTypes.ToDoRecord r)
            {
                return r;
            }

            internal int ReadBfbKey(RecordTypes.LocalityRecord r)
            {
                return ReadRecordGSt(r);
            }

            internal RecordTypes.LocalityRecord IdentityBfb(RecordTypes.LocalityRecord r)
            {
                return r;
            }

            internal int ReadBfcKey(RecordTypes.Address3 r)
            {
                return ReadRecordHSv(r);
            }

            internal RecordTypes.Address3 IdentityBfc(RecordTypes.Address3 r)
            {
                return r;
            }

            internal int ReadBfqKey(RecordTypes.Contact r)
            {
                return ReadRecordIUs(r);
            }

            internal RecordTypes.Contact IdentityBfq(RecordTypes.Contact r)
            {
                return r;
            }

            internal int ReadBfrKey(RecordTypes.AreaRecord r)
            {
                return r.IDWX;
            }

            internal RecordTypes.AreaRecord IdentityBfr(RecordTypes.AreaRecord r)
            {
                return r;
            }

            /// <summary>
            /// Uses the third column of the row by position, so a change in the column order of the
            /// source table changes the label. Calling ToString on a DBNull value gives an empty
            /// string rather than throwing.
            /// </summary>
            internal string RowLabelOf(System.Data.DataRow row)
            {
                return row.ItemArray[2].ToString();
            }

            internal int ReadBffKeyAlt(RecordTypes.AddressRecord r)
            {
                return ReadFamilyRecordATb(r);
            }

            internal RecordTypes.AddressRecord IdentityBffAlt(RecordTypes.AddressRecord r)
            {
                return r;
            }

            internal int ReadBfgKeyAlt(RecordTypes.ImagePathRecord r)
            {
                return ReadFamilyRecordBTl(r);
            }

            internal RecordTypes.ImagePathRecord IdentityBfgAlt(RecordTypes.ImagePathRecord r)
            {
                return r;
            }

            internal int ReadBfiKeyAlt(RecordTypes.PictureRelationRecord r)
            {
                return ReadFileRecordTo(r);
            }

            internal RecordTypes.PictureRelationRecord IdentityBfiAlt(RecordTypes.PictureRelationRecord r)
            {
                return r;
            }

            internal int ReadBfhKeyAlt(RecordTypes.PersonCategoryRecord r)
            {
                return ReadFamilyRecordCTm(r);
            }

            internal RecordTypes.PersonCategoryRecord IdentityBfhAlt(RecordTypes.PersonCategoryRecord r)
            {
                return r;
            }

            internal int ReadBflKeyAlt(RecordTypes.EventEntry r)
            {
                return ReadTypeRecordTy(r);
            }

            internal RecordTypes.EventEntry IdentityBflAlt(RecordTypes.EventEntry r)
            {
                return r;
            }

            internal int ReadBfkKeyAlt(RecordTypes.ChildRecord r)
            {
                return ReadFamilyRecordDTw(r);
            }

            internal RecordTypes.ChildRecord IdentityBfkAlt(RecordTypes.ChildRecord r)
            {
                return r;
            }

            /// <summary>
            /// Reads Id directly, while ReadBfdKey goes through ReadSnpRecordSw. The two CodeRecord
            /// keys can therefore differ.
            /// </summary>
            internal int ReadBfdKeyAlt(RecordTypes.CodeRecord r)
            {
                return r.Id;
            }

            internal RecordTypes.CodeRecord IdentityBfdAlt(RecordTypes.CodeRecord r)
            {
                return r;
            }

            internal int ReadBfeKeyAlt(RecordTypes.EffectRecord r)
            {
                return ReadSnpRecordBTa(r);
            }

            internal RecordTypes.EffectRecord IdentityBfeAlt(RecordTypes.EffectRecord r)
            {
                return r;
            }

            internal int ReadPersonKeyAlt(RecordTypes.NameRecord2 r)
            {
                return ReadRangeRecordUz(r);
            }

            internal RecordTypes.NameRecord2 IdentityPersonAlt(RecordTypes.NameRecord2 r)
            {
                return r;
            }

            internal int ReadLinkKeyAlt(RecordTypes.FamilySearchLink r)
            {
                return r.IDIR;
            }

            internal RecordTypes.FamilySearchLink IdentityLinkAlt(RecordTypes.FamilySearchLink r)
            {
                return r;
            }

            internal string ReadLabelTextAlt(RecordTypes.ClassRecord r)
            {
                return (string)ReadItemHolderItem(r);
            }

            internal RecordTypes.ClassRecord IdentityLabelAlt(RecordTypes.ClassRecord r)
            {
                return r;
            }

            /// <summary>
            /// Keys on IndividualRef directly, while ReadBeuKey uses ReadPageRecordPg.
            /// </summary>
            internal int ReadBeuKeyAlt(RecordTypes.PersonRecord r)
            {
                return r.IndividualRef;
            }

            internal RecordTypes.PersonRecord IdentityBeuAlt(RecordTypes.PersonRecord r)
            {
                return r;
            }

            internal int ReadFactValueKeyAlt(RecordTypes.EventRecord r)
            {
                return ReadIdRecordId(r);
            }

            internal RecordTypes.EventRecord IdentityFactValueAlt(RecordTypes.EventRecord r)
            {
                return r;
            }

            /// <summary>
            /// Keys on PlaceId directly, while ReadBewKey uses ReadClassRecordRs.
            /// </summary>
            internal int ReadBewKeyAlt(RecordTypes.PlaceRecord r)
            {
                return r.PlaceId;
            }

            internal RecordTypes.PlaceRecord IdentityBewAlt(RecordTypes.PlaceRecord r)
            {
                return r;
            }

            internal int ReadBevKeyAlt(RecordTypes.FamilyRecord r)
            {
                return ReadTypeRecordBRj(r);
            }

            internal RecordTypes.FamilyRecord IdentityBevAlt(RecordTypes.FamilyRecord r)
            {
                return r;
            }

            /// <summary>
            /// Keys through ReadRecordJVi, while ReadMarriageKey reads IDMS directly.
            /// </summary>
            internal int ReadMarriageKeyAlt(RecordTypes.MaritalStatusRecord r)
            {
                return ReadRecordJVi(r);
            }

            internal RecordTypes.MaritalStatusRecord IdentityMarriageAlt(RecordTypes.MaritalStatusRecord r)
            {
                return r;
            }

            internal int ReadBfmKeyAlt(RecordTypes.SurnameRecord r)
            {
                return ReadRecordCUi(r);
            }

            internal RecordTypes.SurnameRecord IdentityBfmAlt(RecordTypes.SurnameRecord r)
            {
                return r;
            }

            /// <summary>
            /// Keys on IDNX directly, while ReadBfoKey uses ReadEntryRecordUl.
            /// </summary>
            internal int ReadBfoKeyAlt(RecordTypes.NameRecord r)
            {
                return r.IDNX;
            }

            internal RecordTypes.NameRecord IdentityBfoAlt(RecordTypes.NameRecord r)
            {
                return r;
            }

            /// <summary>
            /// Keys through ReadRecordKUj, while ReadBfnKey reads IDGR directly.
            /// </summary>
            internal int ReadBfnKeyAlt(RecordTypes.GivenNameRecord r)
            {
                return ReadRecordKUj(r);
            }

            internal RecordTypes.GivenNameRecord IdentityBfnAlt(RecordTypes.GivenNameRecord r)
            {
                return r;
            }

            /// <summary>
            /// Keys through ReadRecordLRt, while ReadBexKey reads ParticipantId directly.
            /// </summary>
            internal int ReadBexKeyAlt(RecordTypes.RoleRecord r)
            {
                return ReadRecordLRt(r);
            }

            internal RecordTypes.RoleRecord IdentityBexAlt(RecordTypes.RoleRecord r)
            {
                return r;
            }

            internal int ReadBeyKeyAlt(RecordTypes.SourceRecord r)
            {
                return ReadRecordDRu(r);
            }

            internal RecordTypes.SourceRecord IdentityBeyAlt(RecordTypes.SourceRecord r)
            {
                return r;
            }

            internal int ReadBezKeyAlt(RecordTypes.CitationRecord r)
            {
                return ReadTypeCodeRecordSe(r);
            }

            internal RecordTypes.CitationRecord IdentityBezAlt(RecordTypes.CitationRecord r)
            {
                return r;
            }

            internal int ReadBfpKeyAlt(RecordTypes.CategoryRecord r)
            {
                return ReadRecordERur(r);
            }

            internal RecordTypes.CategoryRecord IdentityBfpAlt(RecordTypes.CategoryRecord r)
            {
                return r;
            }

            internal int ReadBfaKeyAlt(RecordTypes.ToDoRecord r)
            {
                return ReadRecordFSj(r);
            }

            internal RecordTypes.ToDoRecord IdentityBfaAlt(RecordTypes.ToDoRecord r)
            {
                return r;
            }

            /// <summary>
            /// Keys on LinkId directly, while ReadBfbKey uses ReadRecordGSt.
            /// </summary>
            internal int ReadBfbKeyAlt(RecordTypes.LocalityRecord r)
            {
                return r.LinkId;
            }

            internal RecordTypes.LocalityRecord IdentityBfbAlt(RecordTypes.LocalityRecord r)
            {
                return r;
            }

            /// <summary>
            /// Keys on TempleId directly, while ReadBfcKey uses ReadRecordHSv.
            /// </summary>
            internal int ReadBfcKeyAlt(RecordTypes.Address3 r)
            {
                return r.TempleId;
            }

            internal RecordTypes.Address3 IdentityBfcAlt(RecordTypes.Address3 r)
            {
                return r;
            }

            internal int ReadBfqKeyAlt(RecordTypes.Contact r)
            {
                return ReadRecordIUs(r);
            }

            internal RecordTypes.Contact IdentityBfqAlt(RecordTypes.Contact r)
            {
                return r;
            }

            /// <summary>
            /// Keys through ReadKindRecordUw, while ReadBfrKey reads IDWX directly.
            /// </summary>
            internal int ReadBfrKeyAlt(RecordTypes.AreaRecord r)
            {
                return ReadKindRecordUw(r);
            }

            internal RecordTypes.AreaRecord IdentityBfrAlt(RecordTypes.AreaRecord r)
            {
                return r;
            }

            /// <summary>
            /// Returns an int key from ReadRecordDSa, a different reader from the one ReadBeyKey
            /// uses. It backs BeyKeyShort.
            /// </summary>
            internal int CompareBey(RecordTypes.SourceRecord s)
            {
                return ReadRecordDSa(s);
            }

            /// <summary>
            /// Returns an int key from ReadRecordFSr, a different reader from the one ReadBfaKey
            /// uses. It backs BfaKeyShort.
            /// </summary>
            internal int CompareBfa(RecordTypes.ToDoRecord s)
            {
                return ReadRecordFSr(s);
            }

            /// <summary>
            /// Returns a short key. ShortBfoAlt returns the same value through the same reader.
            /// </summary>
            internal short ShortBfo(RecordTypes.NameRecord n)
            {
                return ReadEntryRecordUp(n);
            }

            /// <summary>
            /// Keeps facts that belong to an individual and excludes family-level facts.
            /// </summary>
            internal bool IsNotFamilyFact(Telvozo.MyFamilyTree.Fact g)
            {
                return !g.IsFamily;
            }

            /// <summary>
            /// True when the item has a non-blank file name, so only rows that carry a picture file
            /// are passed on to TupleBfi.
            /// </summary>
            internal bool IsNotLinkedBfi(RecordTypes.PictureRelationRecord i)
            {
                return !IsBlank(ReadFileName(i));
            }

            /// <summary>
            /// Tags picture entries with 1 in Item4. TupleBfiAlt tags sound entries with 2, so
            /// later stages can tell the two media kinds apart after they are merged into one list.
            /// </summary>
            internal System.Tuple<int, string, RecordTypes.PictureRelationRecord, int> TupleBfi(RecordTypes.PictureRelationRecord t)
            {
                return System.Tuple.Create<int, string, RecordTypes.PictureRelationRecord, int>(t.PictureId, t.FileName, t, 1);
            }

            /// <summary>
            /// True when the item has a non-blank value from ReadFileRecordTs. This is the
            /// sound-side filter that pairs with TupleBfiAlt.
            /// </summary>
            internal bool IsNotUnlinkedBfi(RecordTypes.PictureRelationRecord i)
            {
                return !IsBlank(ReadFileRecordTs(i));
            }

            /// <summary>
            /// Builds the sound counterpart of TupleBfi from SoundId and SoundName, tagged with 2.
            /// </summary>
            internal System.Tuple<int, string, RecordTypes.PictureRelationRecord, int> TupleBfiAlt(RecordTypes.PictureRelationRecord t)
            {
                return System.Tuple.Create<int, string, RecordTypes.PictureRelationRecord, int>(t.SoundId, t.SoundName, t, 2);
            }

            /// <summary>
            /// Keeps only the id and the name and drops the source row and the kind tag. Pictures
            /// and sounds that share an id and a name therefore become indistinguishable at this
            /// point.
            /// </summary>
            internal System.Tuple<int, string> TupleToPairItems(System.Tuple<int, string, RecordTypes.PictureRelationRecord, int> t)
            {
                return System.Tuple.Create<int, string>(t.Item1, t.Item2);
            }

            /// <summary>
            /// The result comes straight from ReadIsFamily with no negation. It is therefore not
            /// the same as IsNotFamilyFact unless ReadIsFamily inverts the flag itself.
            /// </summary>
            internal bool IsNotFamilyFactAlt(Telvozo.MyFamilyTree.Fact g)
            {
                return ReadIsFamily(g);
            }

            internal short ShortBfoAlt(RecordTypes.NameRecord n)
            {
                return ReadEntryRecordUp(n);
            }

            /// <summary>
            /// Splits on the first '=' only, so any later '=' stays inside the value. "k=a=b" gives
            /// ["k", "a=b"]. A line with no '=' gives a single element, so callers that read index
            /// 1 need a line that holds '='.
            /// </summary>
            internal string[] SplitLineAt(string k)
            {
                return (string[])SplitWithCount(k, new char[1]
                {
                    '='
                }, 2);
            }

            /// <summary>
            /// Index 0 is always present, because splitting a non-null string gives at least one
            /// element, even for an empty string.
            /// </summary>
            internal string FirstPartOf(string[] k)
            {
                return k[0];
            }

            /// <summary>
            /// Throws IndexOutOfRangeException when the split found no '=' and returned one
            /// element.
            /// </summary>
            internal string SecondPartOf(string[] k)
            {
                return k[1];
            }

            /// <summary>
            /// Splits on every '=' rather than just the first, so "a=b=c" gives three parts. This
            /// differs from SplitLineAt, which caps the split at two parts.
            /// </summary>
            internal string[] SplitMarker(string marker)
            {
                return (string[])SplitByChars(marker, new char[1]
                {
                    '='
                });
            }

            /// <summary>
            /// Splits the marker on every '=', drops the text before the first '=', and flattens
            /// the SNPs parsed from each remaining piece into one sequence. For "a=b=c" the pieces
            /// "b" and "c" are parsed in that order. A marker with no '=' yields an empty sequence.
            /// </summary>
            internal System.Collections.Generic.IEnumerable<Telvozo.MyFamilyTree.MtDNASNP> SnpsFromMarker(string marker)
            {
                // The SplitSnpLine delegate is created on first use and reused after that. Two
                // threads racing here may each build one, which is harmless because both wrap the
                // same method on the shared FuncParsers instance.
                return System.Linq.Enumerable.SelectMany<string, Telvozo.MyFamilyTree.MtDNASNP>(System.Linq.Enumerable.Skip<string>(marker.Split(new char[1]
                {
                    '='
                }), 1), SplitSnpLine ?? (SplitSnpLine = new System.Func<string, System.Collections.Generic.IEnumerable<Telvozo.MyFamilyTree.MtDNASNP>>(FuncParsers.SplitSnps)));
            }
        }
    }
}
