/*
 * Declares four row classes whose properties carry DbField attributes, and a DelegateCache that
 * holds delegates for keying, filtering and splitting genealogy records. Each listed record type
 * gets a static key-reader Func and an identity Func, plus a parallel Alt pair. Instance methods
 * whose signatures match those fields read the key through a helper or a property, and several Alt
 * readers take the key from a different property or helper than the main reader. Picture relation
 * rows are filtered and turned into tagged four-item tuples (1 for picture, 2 for sound), then cut
 * to (id, name) pairs. Marker strings are split on '=', and for mtDNA each segment after the first
 * is expanded into SNPs through the shared FuncParsers instance, whose delegate is created on
 * first use and stored.
 */
using App.Values;
using Telvozo.MyFamilyTree;

namespace Genealogy10
{
    internal partial class RecordTypes
    {
        /// <summary>
        /// Row shape with four int properties (IDEX, IDIR, IDER, IDRO), two byte properties
        /// (IDType, IDERType) and three TextValue properties. All are plain auto-properties, so
        /// reading one has no side effect, and an int that was never set reads as 0.
        /// </summary>
        private class NameRecord2
        {
            /// <summary>
            /// Each DbField string here equals its property name. Keep the two equal when renaming,
            /// unless the column itself changes.
            /// </summary>
            [DbField("IDEX")]
            public int IDEX
            {
                get;
                set;
            }

            /// <summary>
            /// IDType is a byte, so only 256 distinct values (0–255) fit. A wider code would need a
            /// different property type here and in IDERType.
            /// </summary>
            [DbField("IDType")]
            public byte IDType
            {
                get;
                set;
            }

            /// <summary>
            /// ReadPersonKey does not read this property directly; it keys NameRecord2 through
            /// ReadRangeRecordUz.
            /// </summary>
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

            /// <summary>
            /// Given, Surname and Notes use TextValue from App.Values, while FSID and MarStatus
            /// further down are plain strings.
            /// </summary>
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
        /// Links an IDIR value to an FSID string. ReadLinkKey and ReadLinkKeyAlt both return IDIR
        /// directly, so FSID plays no part in the key, and two links with the same IDIR yield the
        /// same key.
        /// </summary>
        internal class FamilySearchLink
        {
            [DbField("IDIR")]
            public int IDIR
            {
                get;
                set;
            }

            /// <summary>
            /// FSID has no initializer, so it stays null until it is assigned.
            /// </summary>
            [DbField("FSID")]
            public string FSID
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Holds a Kind byte, an int ID and a TextValue. ReadFactValueKey and ReadFactValueKeyAlt
        /// both key it through ReadIdRecordId rather than reading ID here.
        /// </summary>
        internal class EventRecord
        {
            /// <summary>
            /// Kind is a byte, so at most 256 distinct kinds can be stored.
            /// </summary>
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
        /// Two-column row of an int IDMS and a plain string MarStatus. Its two key readers take the
        /// key from different places; see ReadMarriageKey and ReadMarriageKeyAlt.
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
            /// Shared instance created when the type is initialised, so its constructor, and with
            /// it EnsureInitialized, has run before any static field of this class is read.
            /// SnpsFromMarker binds SplitSnps to this instance, not to the instance it was called
            /// on.
            /// </summary>
            public static readonly RecordTypes.DelegateCache FuncParsers = new RecordTypes.DelegateCache();

            /// <summary>
            /// Each static Func field holds one delegate that can be reused across calls. The Key
            /// and Self pairs fit the key-selector and element-selector parameters of
            /// Enumerable.ToDictionary and ToLookup. Because they are static, every instance shares
            /// them, and they are not part of the serialised form that the Serializable attribute
            /// gives an instance.
            /// </summary>
            public static System.Func<RecordTypes.AddressRecord, int> AddressRecordKey;

            public static System.Func<RecordTypes.AddressRecord, RecordTypes.AddressRecord> AddressRecordSelf;

            public static System.Func<RecordTypes.ImagePathRecord, int> ImagePathRecordKey;

            public static System.Func<RecordTypes.ImagePathRecord, RecordTypes.ImagePathRecord> ImagePathRecordSelf;

            /// <summary>
            /// PictureRelationRecord has more delegates than any other record type here: key and
            /// self, their Alt forms, two filters and two tuple builders, eight in all.
            /// </summary>
            public static System.Func<RecordTypes.PictureRelationRecord, int> PictureRelationRecordKey;

            public static System.Func<RecordTypes.PictureRelationRecord, RecordTypes.PictureRelationRecord> PictureRelationRecordSelf;

            public static System.Func<RecordTypes.PersonCategoryRecord, int> PersonCategoryRecordKey;

            public static System.Func<RecordTypes.PersonCategoryRecord, RecordTypes.PersonCategoryRecord> PersonCategoryRecordSelf;

            public static System.Func<RecordTypes.EventEntry, int> EventEntryKey;

            public static System.Func<RecordTypes.EventEntry, RecordTypes.EventEntry> EventEntrySelf;

            public static System.Func<RecordTypes.ChildRecord, int> ChildRecordKey;

            public static System.Func<RecordTypes.ChildRecord, RecordTypes.ChildRecord> ChildRecordSelf;

            public static System.Func<RecordTypes.CodeRecord, int> CodeRecordKey;

            public static System.Func<RecordTypes.CodeRecord, RecordTypes.CodeRecord> CodeRecordSelf;

            public static System.Func<RecordTypes.EffectRecord, int> EffectRecordKey;

            public static System.Func<RecordTypes.EffectRecord, RecordTypes.EffectRecord> EffectRecordSelf;

            /// <summary>
            /// PersonKey and PersonSelf are typed on NameRecord2, not on PersonRecord. The
            /// PersonRecord pair is PersonRecordKey and PersonRecordSelf.
            /// </summary>
            public static System.Func<RecordTypes.NameRecord2, int> PersonKey;

            /// <summary>
            /// NameRecord2 is a class, so a self delegate of this type hands back the same object
            /// reference it was given. A dictionary built with it therefore holds the original
            /// records.
            /// </summary>
            public static System.Func<RecordTypes.NameRecord2, RecordTypes.NameRecord2> PersonSelf;

            public static System.Func<RecordTypes.FamilySearchLink, int> LinkKey;

            public static System.Func<RecordTypes.FamilySearchLink, RecordTypes.FamilySearchLink> LinkSelf;

            /// <summary>
            /// LabelTextSelector is the only record key delegate that yields a string rather than
            /// an int.
            /// </summary>
            public static System.Func<RecordTypes.ClassRecord, string> LabelTextSelector;

            public static System.Func<RecordTypes.ClassRecord, RecordTypes.ClassRecord> LabelSelf;

            public static System.Func<RecordTypes.PersonRecord, int> PersonRecordKey;

            public static System.Func<RecordTypes.PersonRecord, RecordTypes.PersonRecord> PersonRecordSelf;

            public static System.Func<RecordTypes.EventRecord, int> FactValueKey;

            public static System.Func<RecordTypes.EventRecord, RecordTypes.EventRecord> FactValueSelf;

            public static System.Func<RecordTypes.PlaceRecord, int> PlaceRecordKey;

            public static System.Func<RecordTypes.PlaceRecord, RecordTypes.PlaceRecord> PlaceRecordSelf;

            public static System.Func<RecordTypes.FamilyRecord, int> FamilyRecordKey;

            public static System.Func<RecordTypes.FamilyRecord, RecordTypes.FamilyRecord> FamilyRecordSelf;

            public static System.Func<RecordTypes.MaritalStatusRecord, int> MarriageKey;

            public static System.Func<RecordTypes.MaritalStatusRecord, RecordTypes.MaritalStatusRecord> MarriageSelf;

            public static System.Func<RecordTypes.SurnameRecord, int> SurnameRecordKey;

            public static System.Func<RecordTypes.SurnameRecord, RecordTypes.SurnameRecord> SurnameRecordSelf;

            /// <summary>
            /// NameRecord has four key-shaped delegates: NameRecordKey and NameRecordKeyAlt return
            /// int, and NameRecordShort and NameRecordShortAlt return short.
            /// </summary>
            public static System.Func<RecordTypes.NameRecord, int> NameRecordKey;

            public static System.Func<RecordTypes.NameRecord, RecordTypes.NameRecord> NameRecordSelf;

            public static System.Func<RecordTypes.GivenNameRecord, int> GivenNameRecordKey;

            public static System.Func<RecordTypes.GivenNameRecord, RecordTypes.GivenNameRecord> GivenNameRecordSelf;

            public static System.Func<RecordTypes.RoleRecord, int> RoleRecordKey;

            public static System.Func<RecordTypes.RoleRecord, RecordTypes.RoleRecord> RoleRecordSelf;

            public static System.Func<RecordTypes.SourceRecord, int> SourceRecordKey;

            public static System.Func<RecordTypes.SourceRecord, RecordTypes.SourceRecord> SourceRecordSelf;

            public static System.Func<RecordTypes.CitationRecord, int> CitationRecordKey;

            public static System.Func<RecordTypes.CitationRecord, RecordTypes.CitationRecord> CitationRecordSelf;

            public static System.Func<RecordTypes.CategoryRecord, int> CategoryRecordKey;

            public static System.Func<RecordTypes.CategoryRecord, RecordTypes.CategoryRecord> CategoryRecordSelf;

            public static System.Func<RecordTypes.ToDoRecord, int> ToDoRecordKey;

            public static System.Func<RecordTypes.ToDoRecord, RecordTypes.ToDoRecord> ToDoRecordSelf;

            public static System.Func<RecordTypes.LocalityRecord, int> LocalityRecordKey;

            public static System.Func<RecordTypes.LocalityRecord, RecordTypes.LocalityRecord> LocalityRecordSelf;

            public static System.Func<RecordTypes.Address3, int> Address3Key;

            public static System.Func<RecordTypes.Address3, RecordTypes.Address3> Address3Self;

            public static System.Func<RecordTypes.Contact, int> ContactKey;

            public static System.Func<RecordTypes.Contact, RecordTypes.Contact> ContactSelf;

            public static System.Func<RecordTypes.AreaRecord, int> AreaRecordKey;

            public static System.Func<RecordTypes.AreaRecord, RecordTypes.AreaRecord> AreaRecordSelf;

            /// <summary>
            /// RowLabel works on an untyped DataRow instead of a record class. RowLabelOf has the
            /// matching signature.
            /// </summary>
            public static System.Func<System.Data.DataRow, string> RowLabel;

            /// <summary>
            /// From here, the Alt fields repeat the Key and Self list type for type, in the same
            /// order as above. RowLabel has no Alt.
            /// </summary>
            public static System.Func<RecordTypes.AddressRecord, int> AddressRecordKeyAlt;

            public static System.Func<RecordTypes.AddressRecord, RecordTypes.AddressRecord> AddressRecordSelfAlt;

            public static System.Func<RecordTypes.ImagePathRecord, int> ImagePathRecordKeyAlt;

            public static System.Func<RecordTypes.ImagePathRecord, RecordTypes.ImagePathRecord> ImagePathRecordSelfAlt;

            public static System.Func<RecordTypes.PictureRelationRecord, int> PictureRelationRecordKeyAlt;

            public static System.Func<RecordTypes.PictureRelationRecord, RecordTypes.PictureRelationRecord> PictureRelationRecordSelfAlt;

            public static System.Func<RecordTypes.PersonCategoryRecord, int> PersonCategoryRecordKeyAlt;

            public static System.Func<RecordTypes.PersonCategoryRecord, RecordTypes.PersonCategoryRecord> PersonCategoryRecordSelfAlt;

            public static System.Func<RecordTypes.EventEntry, int> EventEntryKeyAlt;

            public static System.Func<RecordTypes.EventEntry, RecordTypes.EventEntry> EventEntrySelfAlt;

            public static System.Func<RecordTypes.ChildRecord, int> ChildRecordKeyAlt;

            public static System.Func<RecordTypes.ChildRecord, RecordTypes.ChildRecord> ChildRecordSelfAlt;

            public static System.Func<RecordTypes.CodeRecord, int> CodeRecordKeyAlt;

            public static System.Func<RecordTypes.CodeRecord, RecordTypes.CodeRecord> CodeRecordSelfAlt;

            public static System.Func<RecordTypes.EffectRecord, int> EffectRecordKeyAlt;

            public static System.Func<RecordTypes.EffectRecord, RecordTypes.EffectRecord> EffectRecordSelfAlt;

            public static System.Func<RecordTypes.NameRecord2, int> PersonKeyAlt;

            public static System.Func<RecordTypes.NameRecord2, RecordTypes.NameRecord2> PersonSelfAlt;

            public static System.Func<RecordTypes.FamilySearchLink, int> LinkKeyAlt;

            public static System.Func<RecordTypes.FamilySearchLink, RecordTypes.FamilySearchLink> LinkSelfAlt;

            public static System.Func<RecordTypes.ClassRecord, string> LabelTextSelectorAlt;

            public static System.Func<RecordTypes.ClassRecord, RecordTypes.ClassRecord> LabelSelfAlt;

            public static System.Func<RecordTypes.PersonRecord, int> PersonRecordKeyAlt;

            public static System.Func<RecordTypes.PersonRecord, RecordTypes.PersonRecord> PersonRecordSelfAlt;

            public static System.Func<RecordTypes.EventRecord, int> FactValueKeyAlt;

            public static System.Func<RecordTypes.EventRecord, RecordTypes.EventRecord> FactValueSelfAlt;

            public static System.Func<RecordTypes.PlaceRecord, int> PlaceRecordKeyAlt;

            public static System.Func<RecordTypes.PlaceRecord, RecordTypes.PlaceRecord> PlaceRecordSelfAlt;

            public static System.Func<RecordTypes.FamilyRecord, int> FamilyRecordKeyAlt;

            public static System.Func<RecordTypes.FamilyRecord, RecordTypes.FamilyRecord> FamilyRecordSelfAlt;

            public static System.Func<RecordTypes.MaritalStatusRecord, int> MarriageKeyAlt;

            public static System.Func<RecordTypes.MaritalStatusRecord, RecordTypes.MaritalStatusRecord> MarriageSelfAlt;

            public static System.Func<RecordTypes.SurnameRecord, int> SurnameRecordKeyAlt;

            public static System.Func<RecordTypes.SurnameRecord, RecordTypes.SurnameRecord> SurnameRecordSelfAlt;

            public static System.Func<RecordTypes.NameRecord, int> NameRecordKeyAlt;

            public static System.Func<RecordTypes.NameRecord, RecordTypes.NameRecord> NameRecordSelfAlt;

            public static System.Func<RecordTypes.GivenNameRecord, int> GivenNameRecordKeyAlt;

            public static System.Func<RecordTypes.GivenNameRecord, RecordTypes.GivenNameRecord> GivenNameRecordSelfAlt;

            public static System.Func<RecordTypes.RoleRecord, int> RoleRecordKeyAlt;

            public static System.Func<RecordTypes.RoleRecord, RecordTypes.RoleRecord> RoleRecordSelfAlt;

            public static System.Func<RecordTypes.SourceRecord, int> SourceRecordKeyAlt;

            public static System.Func<RecordTypes.SourceRecord, RecordTypes.SourceRecord> SourceRecordSelfAlt;

            public static System.Func<RecordTypes.CitationRecord, int> CitationRecordKeyAlt;

            public static System.Func<RecordTypes.CitationRecord, RecordTypes.CitationRecord> CitationRecordSelfAlt;

            public static System.Func<RecordTypes.CategoryRecord, int> CategoryRecordKeyAlt;

            public static System.Func<RecordTypes.CategoryRecord, RecordTypes.CategoryRecord> CategoryRecordSelfAlt;

            public static System.Func<RecordTypes.ToDoRecord, int> ToDoRecordKeyAlt;

            public static System.Func<RecordTypes.ToDoRecord, RecordTypes.ToDoRecord> ToDoRecordSelfAlt;

            public static System.Func<RecordTypes.LocalityRecord, int> LocalityRecordKeyAlt;

            public static System.Func<RecordTypes.LocalityRecord, RecordTypes.LocalityRecord> LocalityRecordSelfAlt;

            public static System.Func<RecordTypes.Address3, int> Address3KeyAlt;

            public static System.Func<RecordTypes.Address3, RecordTypes.Address3> Address3SelfAlt;

            public static System.Func<RecordTypes.Contact, int> ContactKeyAlt;

            public static System.Func<RecordTypes.Contact, RecordTypes.Contact> ContactSelfAlt;

            public static System.Func<RecordTypes.AreaRecord, int> AreaRecordKeyAlt;

            public static System.Func<RecordTypes.AreaRecord, RecordTypes.AreaRecord> AreaRecordSelfAlt;

            /// <summary>
            /// Of the Short fields, only NameRecordShort and NameRecordShortAlt return short; these
            /// two return int. CompareSourceRecord and CompareToDoRecord have matching signatures.
            /// </summary>
            public static System.Func<RecordTypes.SourceRecord, int> SourceRecordKeyShort;

            public static System.Func<RecordTypes.ToDoRecord, int> ToDoRecordKeyShort;

            /// <summary>
            /// The value comes from ReadEntryRecordUp, a 16-bit short, not from the int helper
            /// ReadEntryRecordUl that NameRecordKey uses. Keys are therefore limited to -32768
            /// through 32767.
            /// </summary>
            public static System.Func<RecordTypes.NameRecord, short> NameRecordShort;

            public static System.Func<Telvozo.MyFamilyTree.Fact, bool> FactIsFamilyTest;

            /// <summary>
            /// The picture relation fields fit a two-branch flow: HasFileTest with FileTuple for
            /// pictures, and HasSoundTest with SoundTuple for sounds. Each branch yields a
            /// four-item tuple that TupleToPair cuts down to its first two items.
            /// </summary>
            public static System.Func<RecordTypes.PictureRelationRecord, bool> PictureRelationRecordHasFileTest;

            public static System.Func<RecordTypes.PictureRelationRecord, System.Tuple<int, string, RecordTypes.PictureRelationRecord, int>> PictureRelationRecordFileTuple;

            public static System.Func<RecordTypes.PictureRelationRecord, bool> PictureRelationRecordHasSoundTest;

            public static System.Func<RecordTypes.PictureRelationRecord, System.Tuple<int, string, RecordTypes.PictureRelationRecord, int>> PictureRelationRecordSoundTuple;

            public static System.Func<System.Tuple<int, string, RecordTypes.PictureRelationRecord, int>, System.Tuple<int, string>> TupleToPair;

            public static System.Func<Telvozo.MyFamilyTree.Fact, bool> FactIsFamilyTestAlt;

            public static System.Func<RecordTypes.NameRecord, short> NameRecordShortAlt;

            /// <summary>
            /// SplitLine, SplitLineAt's shape, and FirstPart fit a split on '=' followed by picking
            /// one part. FirstPartOf reads index 0 and SecondPartOf reads index 1, and both match
            /// the FirstPart signature.
            /// </summary>
            public static System.Func<string, string[]> SplitLine;

            public static System.Func<string[], string> FirstPart;

            public static System.Func<string[], string> FirstPartAlt;

            public static System.Func<string, string[]> SplitLineAlt;

            /// <summary>
            /// SnpParser turns one string into a single MtDNASNP, while SplitSnpLine and its Alt
            /// return a sequence. SnpsFromMarker fills SplitSnpLine itself when it is still null.
            /// </summary>
            public static System.Func<string, Telvozo.MyFamilyTree.MtDNASNP> SnpParser;

            public static System.Func<string, System.Collections.Generic.IEnumerable<Telvozo.MyFamilyTree.MtDNASNP>> SplitSnpLine;

            public static System.Func<string, System.Collections.Generic.IEnumerable<Telvozo.MyFamilyTree.MtDNASNP>> SplitSnpLineAlt;

            /// <summary>
            /// SplitMarkerLine has the signature of SplitMarker, which splits on every '=' with no
            /// limit. SplitLineAt, by contrast, passes a count of 2.
            /// </summary>
            public static System.Func<string, string[]> SplitMarkerLine;

            public static System.Func<string, string[]> SplitMarkerLineAlt;

            public static System.Func<Telvozo.MyFamilyTree.Note, bool> NoteFilter;

            public static System.Func<string, bool> StringFilter;

            /// <summary>
            /// Every construction runs EnsureInitialized, including the static FuncParsers
            /// instance. If EnsureInitialized throws while FuncParsers is being built, the runtime
            /// wraps the error in a TypeInitializationException, and DelegateCache cannot be used
            /// for the rest of the process.
            /// </summary>
            public DelegateCache()
            {
                EnsureInitialized();
            }

            /// <summary>
            /// Key and KeyAlt for AddressRecord both call ReadFamilyRecordATb. Helper names here do
            /// not follow the record type they read, so check each helper before assuming which
            /// property becomes the key.
            /// </summary>
            internal int ReadAddressRecordKey(RecordTypes.AddressRecord r)
            {
                return ReadFamilyRecordATb(r);
            }

            internal RecordTypes.AddressRecord IdentityAddressRecord(RecordTypes.AddressRecord r)
            {
                return r;
            }

            internal int ReadImagePathRecordKey(RecordTypes.ImagePathRecord r)
            {
                return ReadFamilyRecordBTl(r);
            }

            internal RecordTypes.ImagePathRecord IdentityImagePathRecord(RecordTypes.ImagePathRecord r)
            {
                return r;
            }

            /// <summary>
            /// PictureRelationRecord keys come from ReadFileRecordTo, not from PictureId or
            /// SoundId. The tuple builders further down put those ids in Item1 instead.
            /// </summary>
            internal int ReadPictureRelationRecordKey(RecordTypes.PictureRelationRecord r)
            {
                return ReadFileRecordTo(r);
            }

            internal RecordTypes.PictureRelationRecord IdentityPictureRelationRecord(RecordTypes.PictureRelationRecord r)
            {
                return r;
            }

            internal int ReadPersonCategoryRecordKey(RecordTypes.PersonCategoryRecord r)
            {
                return ReadFamilyRecordCTm(r);
            }

            internal RecordTypes.PersonCategoryRecord IdentityPersonCategoryRecord(RecordTypes.PersonCategoryRecord r)
            {
                return r;
            }

            internal int ReadEventEntryKey(RecordTypes.EventEntry r)
            {
                return ReadTypeRecordTy(r);
            }

            internal RecordTypes.EventEntry IdentityEventEntry(RecordTypes.EventEntry r)
            {
                return r;
            }

            internal int ReadChildRecordKey(RecordTypes.ChildRecord r)
            {
                return ReadFamilyRecordDTw(r);
            }

            internal RecordTypes.ChildRecord IdentityChildRecord(RecordTypes.ChildRecord r)
            {
                return r;
            }

            internal int ReadCodeRecordKey(RecordTypes.CodeRecord r)
            {
                return ReadSnpRecordSw(r);
            }

            internal RecordTypes.CodeRecord IdentityCodeRecord(RecordTypes.CodeRecord r)
            {
                return r;
            }

            internal int ReadEffectRecordKey(RecordTypes.EffectRecord r)
            {
                return ReadSnpRecordBTa(r);
            }

            internal RecordTypes.EffectRecord IdentityEffectRecord(RecordTypes.EffectRecord r)
            {
                return r;
            }

            /// <summary>
            /// NameRecord2 is keyed through ReadRangeRecordUz, the same helper ReadPersonKeyAlt
            /// uses, so the two person keys agree.
            /// </summary>
            internal int ReadPersonKey(RecordTypes.NameRecord2 r)
            {
                return ReadRangeRecordUz(r);
            }

            internal RecordTypes.NameRecord2 IdentityPerson(RecordTypes.NameRecord2 r)
            {
                // Returns the same object reference, so a null argument comes back as null, and
                // later changes to the record are visible through the result.
                return r;
            }

            internal int ReadLinkKey(RecordTypes.FamilySearchLink r)
            {
                return r.IDIR;
            }

            internal RecordTypes.FamilySearchLink IdentityLink(RecordTypes.FamilySearchLink r)
            {
                return r;
            }

            internal string ReadLabelText(RecordTypes.ClassRecord r)
            {
                // The object from ReadItemHolderItem is cast to string. A null passes through as
                // null; any non-string object throws InvalidCastException.
                return (string)ReadItemHolderItem(r);
            }

            internal RecordTypes.ClassRecord IdentityLabel(RecordTypes.ClassRecord r)
            {
                return r;
            }

            internal int ReadPersonRecordKey(RecordTypes.PersonRecord r)
            {
                return ReadPageRecordPg(r);
            }

            internal RecordTypes.PersonRecord IdentityPersonRecord(RecordTypes.PersonRecord r)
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

            internal int ReadPlaceRecordKey(RecordTypes.PlaceRecord r)
            {
                return ReadClassRecordRs(r);
            }

            internal RecordTypes.PlaceRecord IdentityPlaceRecord(RecordTypes.PlaceRecord r)
            {
                return r;
            }

            internal int ReadFamilyRecordKey(RecordTypes.FamilyRecord r)
            {
                return ReadTypeRecordBRj(r);
            }

            internal RecordTypes.FamilyRecord IdentityFamilyRecord(RecordTypes.FamilyRecord r)
            {
                return r;
            }

            /// <summary>
            /// Reads IDMS directly, whereas ReadMarriageKeyAlt goes through ReadRecordJVi, so the
            /// two marriage keys need not agree.
            /// </summary>
            internal int ReadMarriageKey(RecordTypes.MaritalStatusRecord r)
            {
                return r.IDMS;
            }

            internal RecordTypes.MaritalStatusRecord IdentityMarriage(RecordTypes.MaritalStatusRecord r)
            {
                return r;
            }

            internal int ReadSurnameRecordKey(RecordTypes.SurnameRecord r)
            {
                return ReadRecordCUi(r);
            }

            internal RecordTypes.SurnameRecord IdentitySurnameRecord(RecordTypes.SurnameRecord r)
            {
                return r;
            }

            /// <summary>
            /// NameRecord's int key comes from ReadEntryRecordUl here, while its short keys come
            /// from ReadEntryRecordUp, a different helper.
            /// </summary>
            internal int ReadNameRecordKey(RecordTypes.NameRecord r)
            {
                return ReadEntryRecordUl(r);
            }

            internal RecordTypes.NameRecord IdentityNameRecord(RecordTypes.NameRecord r)
            {
                return r;
            }

            internal int ReadGivenNameRecordKey(RecordTypes.GivenNameRecord r)
            {
                return r.IDGR;
            }

            internal RecordTypes.GivenNameRecord IdentityGivenNameRecord(RecordTypes.GivenNameRecord r)
            {
                return r;
            }

            internal int ReadRoleRecordKey(RecordTypes.RoleRecord r)
            {
                return r.ParticipantId;
            }

            internal RecordTypes.RoleRecord IdentityRoleRecord(RecordTypes.RoleRecord r)
            {
                return r;
            }

            /// <summary>
            /// SourceRecord has three int key readers. This one and its Alt use ReadRecordDRu, and
            /// CompareSourceRecord uses ReadRecordDSa, so a lookup must be built and queried with
            /// the same reader.
            /// </summary>
            internal int ReadSourceRecordKey(RecordTypes.SourceRecord r)
            {
                return ReadRecordDRu(r);
            }

            internal RecordTypes.SourceRecord IdentitySourceRecord(RecordTypes.SourceRecord r)
            {
                return r;
            }

            internal int ReadCitationRecordKey(RecordTypes.CitationRecord r)
            {
                return ReadTypeCodeRecordSe(r);
            }

            internal RecordTypes.CitationRecord IdentityCitationRecord(RecordTypes.CitationRecord r)
            {
                return r;
            }

            internal int ReadCategoryRecordKey(RecordTypes.CategoryRecord r)
            {
                return ReadRecordERur(r);
            }

            internal RecordTypes.CategoryRecord IdentityCategoryRecord(RecordTypes.CategoryRecord r)
            {
                return r;
            }

            internal int ReadToDoRecordKey(RecordTypes.ToDoRecord r)
            {
                return ReadRecordFSj(r);
            }

            internal RecordTypes.ToDoRecord IdentityToDoRecord(RecordTypes.ToDoRecord r)
            {
                return r;
            }

            internal int ReadLocalityRecordKey(RecordTypes.LocalityRecord r)
            {
                return ReadRecordGSt(r);
            }

            internal RecordTypes.LocalityRecord IdentityLocalityRecord(RecordTypes.LocalityRecord r)
            {
                return r;
            }

            internal int ReadAddress3Key(RecordTypes.Address3 r)
            {
                return ReadRecordHSv(r);
            }

            internal RecordTypes.Address3 IdentityAddress3(RecordTypes.Address3 r)
            {
                return r;
            }

            internal int ReadContactKey(RecordTypes.Contact r)
            {
                return ReadRecordIUs(r);
            }

            internal RecordTypes.Contact IdentityContact(RecordTypes.Contact r)
            {
                return r;
            }

            internal int ReadAreaRecordKey(RecordTypes.AreaRecord r)
            {
                return r.IDWX;
            }

            internal RecordTypes.AreaRecord IdentityAreaRecord(RecordTypes.AreaRecord r)
            {
                return r;
            }

            /// <summary>
            /// Takes the third column by position (index 2), so reordering the table's columns
            /// changes the label. A row with fewer than three columns throws
            /// IndexOutOfRangeException. A database null is stored as DBNull.Value, whose ToString
            /// returns an empty string, and a null row throws NullReferenceException.
            /// </summary>
            internal string RowLabelOf(System.Data.DataRow row)
            {
                return row.ItemArray[2].ToString();
            }

            /// <summary>
            /// For AddressRecord, ImagePathRecord, PictureRelationRecord, PersonCategoryRecord,
            /// EventEntry and ChildRecord, each Alt reader calls the same helper as its main
            /// reader, so the keys match.
            /// </summary>
            internal int ReadAddressRecordKeyAlt(RecordTypes.AddressRecord r)
            {
                return ReadFamilyRecordATb(r);
            }

            internal RecordTypes.AddressRecord IdentityAddressRecordAlt(RecordTypes.AddressRecord r)
            {
                return r;
            }

            internal int ReadImagePathRecordKeyAlt(RecordTypes.ImagePathRecord r)
            {
                return ReadFamilyRecordBTl(r);
            }

            internal RecordTypes.ImagePathRecord IdentityImagePathRecordAlt(RecordTypes.ImagePathRecord r)
            {
                return r;
            }

            internal int ReadPictureRelationRecordKeyAlt(RecordTypes.PictureRelationRecord r)
            {
                return ReadFileRecordTo(r);
            }

            internal RecordTypes.PictureRelationRecord IdentityPictureRelationRecordAlt(RecordTypes.PictureRelationRecord r)
            {
                return r;
            }

            internal int ReadPersonCategoryRecordKeyAlt(RecordTypes.PersonCategoryRecord r)
            {
                return ReadFamilyRecordCTm(r);
            }

            internal RecordTypes.PersonCategoryRecord IdentityPersonCategoryRecordAlt(RecordTypes.PersonCategoryRecord r)
            {
                return r;
            }

            internal int ReadEventEntryKeyAlt(RecordTypes.EventEntry r)
            {
                return ReadTypeRecordTy(r);
            }

            internal RecordTypes.EventEntry IdentityEventEntryAlt(RecordTypes.EventEntry r)
            {
                return r;
            }

            internal int ReadChildRecordKeyAlt(RecordTypes.ChildRecord r)
            {
                return ReadFamilyRecordDTw(r);
            }

            internal RecordTypes.ChildRecord IdentityChildRecordAlt(RecordTypes.ChildRecord r)
            {
                return r;
            }

            /// <summary>
            /// Reads Id directly, while ReadCodeRecordKey goes through ReadSnpRecordSw. The two CodeRecord
            /// keys can therefore differ.
            /// </summary>
            internal int ReadCodeRecordKeyAlt(RecordTypes.CodeRecord r)
            {
                return r.Id;
            }

            internal RecordTypes.CodeRecord IdentityCodeRecordAlt(RecordTypes.CodeRecord r)
            {
                return r;
            }

            /// <summary>
            /// For EffectRecord, NameRecord2, FamilySearchLink and ClassRecord, each Alt reader
            /// also uses the same helper or property as its main reader.
            /// </summary>
            internal int ReadEffectRecordKeyAlt(RecordTypes.EffectRecord r)
            {
                return ReadSnpRecordBTa(r);
            }

            internal RecordTypes.EffectRecord IdentityEffectRecordAlt(RecordTypes.EffectRecord r)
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
            /// Keys on IndividualRef directly, while ReadPersonRecordKey uses ReadPageRecordPg.
            /// </summary>
            internal int ReadPersonRecordKeyAlt(RecordTypes.PersonRecord r)
            {
                return r.IndividualRef;
            }

            internal RecordTypes.PersonRecord IdentityPersonRecordAlt(RecordTypes.PersonRecord r)
            {
                return r;
            }

            /// <summary>
            /// EventRecord and FamilyRecord follow the same pattern: ReadIdRecordId and
            /// ReadTypeRecordBRj serve both the main and Alt readers.
            /// </summary>
            internal int ReadFactValueKeyAlt(RecordTypes.EventRecord r)
            {
                return ReadIdRecordId(r);
            }

            internal RecordTypes.EventRecord IdentityFactValueAlt(RecordTypes.EventRecord r)
            {
                return r;
            }

            /// <summary>
            /// Keys on PlaceId directly, while ReadPlaceRecordKey uses ReadClassRecordRs.
            /// </summary>
            internal int ReadPlaceRecordKeyAlt(RecordTypes.PlaceRecord r)
            {
                return r.PlaceId;
            }

            internal RecordTypes.PlaceRecord IdentityPlaceRecordAlt(RecordTypes.PlaceRecord r)
            {
                return r;
            }

            internal int ReadFamilyRecordKeyAlt(RecordTypes.FamilyRecord r)
            {
                return ReadTypeRecordBRj(r);
            }

            internal RecordTypes.FamilyRecord IdentityFamilyRecordAlt(RecordTypes.FamilyRecord r)
            {
                return r;
            }

            /// <summary>
            /// Reads the key through ReadRecordJVi, whereas ReadMarriageKey returns IDMS. A
            /// dictionary built with one of these readers may not match lookups made with the
            /// other.
            /// </summary>
            internal int ReadMarriageKeyAlt(RecordTypes.MaritalStatusRecord r)
            {
                return ReadRecordJVi(r);
            }

            internal RecordTypes.MaritalStatusRecord IdentityMarriageAlt(RecordTypes.MaritalStatusRecord r)
            {
                return r;
            }

            internal int ReadSurnameRecordKeyAlt(RecordTypes.SurnameRecord r)
            {
                return ReadRecordCUi(r);
            }

            internal RecordTypes.SurnameRecord IdentitySurnameRecordAlt(RecordTypes.SurnameRecord r)
            {
                return r;
            }

            /// <summary>
            /// Keys on IDNX directly, while ReadNameRecordKey uses ReadEntryRecordUl.
            /// </summary>
            internal int ReadNameRecordKeyAlt(RecordTypes.NameRecord r)
            {
                return r.IDNX;
            }

            internal RecordTypes.NameRecord IdentityNameRecordAlt(RecordTypes.NameRecord r)
            {
                return r;
            }

            /// <summary>
            /// Keys through ReadRecordKUj, while ReadGivenNameRecordKey reads IDGR directly.
            /// </summary>
            internal int ReadGivenNameRecordKeyAlt(RecordTypes.GivenNameRecord r)
            {
                return ReadRecordKUj(r);
            }

            internal RecordTypes.GivenNameRecord IdentityGivenNameRecordAlt(RecordTypes.GivenNameRecord r)
            {
                return r;
            }

            /// <summary>
            /// Keys through ReadRecordLRt, while ReadRoleRecordKey reads ParticipantId directly.
            /// </summary>
            internal int ReadRoleRecordKeyAlt(RecordTypes.RoleRecord r)
            {
                return ReadRecordLRt(r);
            }

            internal RecordTypes.RoleRecord IdentityRoleRecordAlt(RecordTypes.RoleRecord r)
            {
                return r;
            }

            internal int ReadSourceRecordKeyAlt(RecordTypes.SourceRecord r)
            {
                return ReadRecordDRu(r);
            }

            internal RecordTypes.SourceRecord IdentitySourceRecordAlt(RecordTypes.SourceRecord r)
            {
                return r;
            }

            internal int ReadCitationRecordKeyAlt(RecordTypes.CitationRecord r)
            {
                return ReadTypeCodeRecordSe(r);
            }

            internal RecordTypes.CitationRecord IdentityCitationRecordAlt(RecordTypes.CitationRecord r)
            {
                return r;
            }

            internal int ReadCategoryRecordKeyAlt(RecordTypes.CategoryRecord r)
            {
                return ReadRecordERur(r);
            }

            internal RecordTypes.CategoryRecord IdentityCategoryRecordAlt(RecordTypes.CategoryRecord r)
            {
                return r;
            }

            internal int ReadToDoRecordKeyAlt(RecordTypes.ToDoRecord r)
            {
                return ReadRecordFSj(r);
            }

            internal RecordTypes.ToDoRecord IdentityToDoRecordAlt(RecordTypes.ToDoRecord r)
            {
                return r;
            }

            /// <summary>
            /// Keys on LinkId directly, while ReadLocalityRecordKey uses ReadRecordGSt.
            /// </summary>
            internal int ReadLocalityRecordKeyAlt(RecordTypes.LocalityRecord r)
            {
                return r.LinkId;
            }

            internal RecordTypes.LocalityRecord IdentityLocalityRecordAlt(RecordTypes.LocalityRecord r)
            {
                return r;
            }

            /// <summary>
            /// Keys on TempleId directly, while ReadAddress3Key uses ReadRecordHSv.
            /// </summary>
            internal int ReadAddress3KeyAlt(RecordTypes.Address3 r)
            {
                return r.TempleId;
            }

            internal RecordTypes.Address3 IdentityAddress3Alt(RecordTypes.Address3 r)
            {
                return r;
            }

            /// <summary>
            /// For Contact, both readers use ReadRecordIUs.
            /// </summary>
            internal int ReadContactKeyAlt(RecordTypes.Contact r)
            {
                return ReadRecordIUs(r);
            }

            internal RecordTypes.Contact IdentityContactAlt(RecordTypes.Contact r)
            {
                return r;
            }

            /// <summary>
            /// Keys through ReadKindRecordUw, while ReadAreaRecordKey reads IDWX directly.
            /// </summary>
            internal int ReadAreaRecordKeyAlt(RecordTypes.AreaRecord r)
            {
                return ReadKindRecordUw(r);
            }

            internal RecordTypes.AreaRecord IdentityAreaRecordAlt(RecordTypes.AreaRecord r)
            {
                return r;
            }

            /// <summary>
            /// Returns an int key from ReadRecordDSa, a different reader from the one ReadSourceRecordKey
            /// uses. It backs SourceRecordKeyShort.
            /// </summary>
            internal int CompareSourceRecord(RecordTypes.SourceRecord s)
            {
                return ReadRecordDSa(s);
            }

            /// <summary>
            /// Returns an int key from ReadRecordFSr, a different reader from the one ReadToDoRecordKey
            /// uses. It backs ToDoRecordKeyShort.
            /// </summary>
            internal int CompareToDoRecord(RecordTypes.ToDoRecord s)
            {
                return ReadRecordFSr(s);
            }

            /// <summary>
            /// Returns a short key. ShortNameRecordAlt returns the same value through the same reader.
            /// </summary>
            internal short ShortNameRecord(RecordTypes.NameRecord n)
            {
                return ReadEntryRecordUp(n);
            }

            internal bool IsNotFamilyFact(Telvozo.MyFamilyTree.Fact g)
            {
                // Negates IsFamily, so as a filter it keeps facts whose IsFamily is false. A null
                // Fact throws NullReferenceException.
                return !g.IsFamily;
            }

            /// <summary>
            /// True when the item has a non-blank file name, so only rows that carry a picture file
            /// are passed on to TuplePictureRelationRecord.
            /// </summary>
            internal bool IsNotLinkedPictureRelationRecord(RecordTypes.PictureRelationRecord i)
            {
                return !IsBlank(ReadFileName(i));
            }

            /// <summary>
            /// Tags picture entries with 1 in Item4. TuplePictureRelationRecordAlt tags sound entries with 2, so
            /// later stages can tell the two media kinds apart after they are merged into one list.
            /// </summary>
            internal System.Tuple<int, string, RecordTypes.PictureRelationRecord, int> TuplePictureRelationRecord(RecordTypes.PictureRelationRecord t)
            {
                // Item1 is PictureId, Item2 is FileName and Item3 is the record itself. For
                // example, a record with PictureId 7 and FileName "a.jpg" gives (7, "a.jpg",
                // record, 1).
                return System.Tuple.Create<int, string, RecordTypes.PictureRelationRecord, int>(t.PictureId, t.FileName, t, 1);
            }

            /// <summary>
            /// True when the item has a non-blank value from ReadFileRecordTs. This is the
            /// sound-side filter that pairs with TuplePictureRelationRecordAlt.
            /// </summary>
            internal bool IsNotUnlinkedPictureRelationRecord(RecordTypes.PictureRelationRecord i)
            {
                return !IsBlank(ReadFileRecordTs(i));
            }

            /// <summary>
            /// Builds the sound counterpart of TuplePictureRelationRecord from SoundId and SoundName, tagged with 2.
            /// </summary>
            internal System.Tuple<int, string, RecordTypes.PictureRelationRecord, int> TuplePictureRelationRecordAlt(RecordTypes.PictureRelationRecord t)
            {
                // A record with SoundId 7 and SoundName "b.wav" gives (7, "b.wav", record, 2). The
                // same record can produce both a picture tuple and a sound tuple, told apart only
                // by Item4.
                return System.Tuple.Create<int, string, RecordTypes.PictureRelationRecord, int>(t.SoundId, t.SoundName, t, 2);
            }

            internal System.Tuple<int, string> TupleToPairItems(System.Tuple<int, string, RecordTypes.PictureRelationRecord, int> t)
            {
                // Drops Item3 and Item4, so (7, "a.jpg", r, 1) becomes (7, "a.jpg"). Tuple
                // compares by value, so a picture and a sound with the same id and name become
                // equal pairs, and any Distinct or grouping after this step merges them.
                return System.Tuple.Create<int, string>(t.Item1, t.Item2);
            }

            internal bool IsNotFamilyFactAlt(Telvozo.MyFamilyTree.Fact g)
            {
                return ReadIsFamily(g);
            }

            internal short ShortNameRecordAlt(RecordTypes.NameRecord n)
            {
                return ReadEntryRecordUp(n);
            }

            internal string[] SplitLineAt(string k)
            {
                // Passes '=' as the only separator and 2 as the count, then casts the object
                // result to string[]. The cast passes null through and throws InvalidCastException
                // for anything that is not a string array.
                return (string[])SplitWithCount(k, new char[1]
                {
                    '='
                }, 2);
            }

            internal string FirstPartOf(string[] k)
            {
                // Throws IndexOutOfRangeException on an empty array and NullReferenceException on
                // null. The part is returned as is, with no trimming.
                return k[0];
            }

            internal string SecondPartOf(string[] k)
            {
                // Needs at least two elements; an array of fewer than two throws
                // IndexOutOfRangeException.
                return k[1];
            }

            internal string[] SplitMarker(string marker)
            {
                // Splits on every '=' with no count limit, unlike SplitLineAt, and casts the
                // object result to string[] in the same way.
                return (string[])SplitByChars(marker, new char[1]
                {
                    '='
                });
            }

            /// <summary>
            /// Fills SplitSnpLine on the first call when it is null, with a delegate bound to
            /// FuncParsers.SplitSnps, and reuses that stored delegate on later calls.
            /// </summary>
            internal System.Collections.Generic.IEnumerable<Telvozo.MyFamilyTree.MtDNASNP> SnpsFromMarker(string marker)
            {
                // String.Split runs at once, so a null marker throws NullReferenceException here.
                // Skip and SelectMany are deferred, so SplitSnps runs only when the result is
                // enumerated. For "H=A1=B2" the parts are "H", "A1" and "B2": Skip drops "H", then
                // SplitSnps runs on "A1" and then "B2", and their SNPs are concatenated in that
                // order. A marker with no '=', or an empty marker, leaves nothing after Skip and
                // gives an empty sequence.
                return System.Linq.Enumerable.SelectMany<string, Telvozo.MyFamilyTree.MtDNASNP>(System.Linq.Enumerable.Skip<string>(marker.Split(new char[1]
                {
                    '='
                }), 1), SplitSnpLine ?? (SplitSnpLine = new System.Func<string, System.Collections.Generic.IEnumerable<Telvozo.MyFamilyTree.MtDNASNP>>(FuncParsers.SplitSnps)));
            }
        }
    }
}
