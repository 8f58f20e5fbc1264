/*
 * Declares record classes in which each public property carries a DbField attribute naming one
 * column and forwards to a field, so the property doubles as the column's in-memory value. No
 * property setter here validates, converts or range-checks anything; a value is stored exactly as
 * assigned. PersonRecord and FamilyRecord each hold a static, object-typed slot for a current
 * instance, with a null check and a casting accessor, and both constructors call
 * Startup.Bootstrapper.cwdq. PlaceRecord pairs an id and a location with notes, coordinates and a
 * static slot.
 */
using Telvozo.MyFamilyTree;
using System;

namespace Genealogy10 {
    internal partial class RecordTypes {

        partial class PersonRecord {
            /// <summary>
            /// Each DbField here gives one column name in its array; the getter and setter only
            /// forward to the field, so any byte value passes through unchanged.
            /// </summary>
            [DbField(new String[] { "LDSC" })]
            public byte InitiatoryStatus {
                get { return initiatoryStatus; }
                set { initiatoryStatus = value; }
            }

            [DbField(new String[] { "InitiatoryD" })]
            public String InitiatoryDate {
                get { return initiatoryDate; }
                set { initiatoryDate = value; }
            }

            [DbField(new String[] { "IDTRInitiatory" })]
            public int InitiatoryTempleId {
                get { return initiatoryPlaceId; }
                set { initiatoryPlaceId = value; }
            }

            [DbField(new String[] { "InitiatoryNote" })]
            public App.Values.TextValue InitiatoryNotes {
                get { return initiatoryNotes; }
                set { initiatoryNotes = value; }
            }

            /// <summary>
            /// Reads and writes endowKind, so this property and any code using endowKind directly
            /// share one value.
            /// </summary>
            [DbField(new String[] { "LDSI" })]
            public byte ConfirmationStatus {
                get { return endowKind; }
                set { endowKind = value; }
            }

            [DbField(new String[] { "EndowD" })]
            public String EndowDate {
                get { return endowDate; }
                set { endowDate = value; }
            }

            /// <summary>
            /// An int id with a default of 0 until assigned; nothing here checks that it points at
            /// an existing row.
            /// </summary>
            [DbField(new String[] { "IDTREndow" })]
            public int EndowTempleId {
                get { return endowPlaceId; }
                set { endowPlaceId = value; }
            }

            [DbField(new String[] { "EndowNote" })]
            public App.Values.TextValue EndowNotes {
                get { return endowNotes; }
                set { endowNotes = value; }
            }

            [DbField(new String[] { "LDSE" })]
            public byte EndowmentStatus {
                get { return endowmentStatus; }
                set { endowmentStatus = value; }
            }

            /// <summary>
            /// Backed by endowmentTempleId; the column name IDAR is also used by
            /// FamilyRecord.FamilyAncestralRecordId.
            /// </summary>
            [DbField(new String[] { "IDAR" })]
            public int PersonAncestralRecordId {
                get { return endowmentTempleId; }
                set { endowmentTempleId = value; }
            }

            /// <summary>
            /// The nine CustomFlag properties map Tag1 to Tag9 one to one, each with its own bool
            /// that defaults to false.
            /// </summary>
            [DbField(new String[] { "Tag1" })]
            public bool CustomFlag1 {
                get { return customFlag1; }
                set { customFlag1 = value; }
            }

            [DbField(new String[] { "Tag2" })]
            public bool CustomFlag2 {
                get { return customFlag2; }
                set { customFlag2 = value; }
            }

            [DbField(new String[] { "Tag3" })]
            public bool CustomFlag3 {
                get { return customFlag3; }
                set { customFlag3 = value; }
            }

            [DbField(new String[] { "Tag4" })]
            public bool CustomFlag4 {
                get { return customFlag4; }
                set { customFlag4 = value; }
            }

            [DbField(new String[] { "Tag5" })]
            public bool CustomFlag5 {
                get { return customFlag5; }
                set { customFlag5 = value; }
            }

            [DbField(new String[] { "Tag6" })]
            public bool CustomFlag6 {
                get { return customFlag6; }
                set { customFlag6 = value; }
            }

            [DbField(new String[] { "Tag7" })]
            public bool CustomFlag7 {
                get { return customFlag7; }
                set { customFlag7 = value; }
            }

            [DbField(new String[] { "Tag8" })]
            public bool CustomFlag8 {
                get { return customFlag8; }
                set { customFlag8 = value; }
            }

            [DbField(new String[] { "Tag9" })]
            public bool CustomFlag9 {
                get { return customFlag9; }
                set { customFlag9 = value; }
            }

            /// <summary>
            /// Stored in spareTextValueC, so the column UserRef and that field carry the same
            /// value.
            /// </summary>
            [DbField(new String[] { "UserRef" })]
            public App.Values.TextValue UserReference {
                get { return spareTextValueC; }
                set { spareTextValueC = value; }
            }

            [DbField(new String[] { "AncestralRef" })]
            public App.Values.TextValue AncestralReference {
                get { return ancestralReference; }
                set { ancestralReference = value; }
            }

            [DbField(new String[] { "Notes" })]
            public App.Values.TextValue Notes {
                get { return notes; }
                set { notes = value; }
            }

            /// <summary>
            /// The References column is held in researchNotes; renaming either side changes which
            /// field the mapper fills.
            /// </summary>
            [DbField(new String[] { "References" })]
            public App.Values.TextValue SourceReferences {
                get { return researchNotes; }
                set { researchNotes = value; }
            }

            [DbField(new String[] { "Medical" })]
            public App.Values.TextValue Medical {
                get { return medical; }
                set { medical = value; }
            }

            /// <summary>
            /// A plain string in spareTextA, unlike the notes fields above, which use TextValue.
            /// </summary>
            [DbField(new String[] { "DeathCause" })]
            public string DeathCause {
                get { return spareTextA; }
                set { spareTextA = value; }
            }

            /// <summary>
            /// An int counter column; the setter accepts any value, including negatives, without
            /// comparing it with the old one.
            /// </summary>
            [DbField(new String[] { "Updated" })]
            public int Revision {
                get { return revision; }
                set { revision = value; }
            }

            /// <summary>
            /// Kept as the raw string in spareTextD with no parsing, so its format is whatever the
            /// column holds.
            /// </summary>
            [DbField(new String[] { "UpdatedTime" })]
            public string UpdatedTimestamp {
                get { return spareTextD; }
                set { spareTextD = value; }
            }

            [DbField(new String[] { "IntelliShare" })]
            public string IntelliShareCode {
                get { return spareTextE; }
                set { spareTextE = value; }
            }

            /// <summary>
            /// A byte rather than a bool, held in recordStatus, so values beyond 0 and 1 are kept
            /// as given.
            /// </summary>
            [DbField(new String[] { "Private" })]
            public byte Private {
                get { return recordStatus; }
                set { recordStatus = value; }
            }

            [DbField(new String[] { "DNA" })]
            public string DNA {
                get { return dna; }
                set { dna = value; }
            }

            /// <summary>
            /// Every construction calls InitializeRecords, so cwdq runs once per new PersonRecord,
            /// not once per type.
            /// </summary>
            public PersonRecord() {
                InitializeRecords();
            }

            /// <summary>
            /// Typed as object and shared by all instances; CurrentRecord casts it on every read.
            /// </summary>
            static object currentRecord;

            /// <summary>
            /// Only a null test: a non-null slot holding some other type still counts as present,
            /// and CurrentRecord would then throw InvalidCastException.
            /// </summary>
            internal static bool IsCurrentRecordMissing() => currentRecord == null;

            /// <summary>
            /// When the slot is null this returns null instead of throwing, because casting null to
            /// a reference type succeeds.
            /// </summary>
            internal static PersonRecord CurrentRecord() => (PersonRecord)currentRecord;

            /// <summary>
            /// Static, so it can run without an instance; the constructor reaches cwdq through
            /// here.
            /// </summary>
            internal static void InitializeRecords() => Startup.Bootstrapper.cwdq();
        }

        /// <summary>
        /// Links records by int ids and holds the marriage and sealing columns; unlike
        /// PersonRecord, every field sits directly beside its property.
        /// </summary>
        internal class FamilyRecord {
            int id;

            [DbField(new String[] { "ID" })]
            public int ID {
                get { return id; }
                set { id = value; }
            }

            int marriageRecordId;

            [DbField(new String[] { "IDMR" })]
            public int MarriageRecordId {
                get { return marriageRecordId; }
                set { marriageRecordId = value; }
            }

            int husbandRecordId;

            /// <summary>
            /// HusbandRecordId and WifeRecordId are plain ints; nothing here checks that they refer
            /// to existing people, differ from each other, or are nonzero.
            /// </summary>
            [DbField(new String[] { "IDIRHusb" })]
            public int HusbandRecordId {
                get { return husbandRecordId; }
                set { husbandRecordId = value; }
            }

            int wifeRecordId;

            [DbField(new String[] { "IDIRWife" })]
            public int WifeRecordId {
                get { return wifeRecordId; }
                set { wifeRecordId = value; }
            }

            int sourceId;

            [DbField(new String[] { "IDMS" })]
            public int SourceId {
                get { return sourceId; }
                set { sourceId = value; }
            }

            string marriageDate;

            /// <summary>
            /// Dates are kept as strings with no parsing, so any text the column holds is accepted.
            /// </summary>
            [DbField(new String[] { "MarD" })]
            public string MarriageDate {
                get { return marriageDate; }
                set { marriageDate = value; }
            }

            int marriagePlace;

            /// <summary>
            /// An int id, not a name; its column name shares the IDLR prefix used by
            /// PlaceRecord.PlaceId.
            /// </summary>
            [DbField(new String[] { "IDLRMar" })]
            public int MarriagePlace {
                get { return marriagePlace; }
                set { marriagePlace = value; }
            }

            string sealingDate;

            [DbField(new String[] { "SealD" })]
            public string SealingDate {
                get { return sealingDate; }
                set { sealingDate = value; }
            }

            int sealingTempleId;

            [DbField(new String[] { "IDTRSeal" })]
            public int SealingTempleId {
                get { return sealingTempleId; }
                set { sealingTempleId = value; }
            }

            App.Values.TextValue sealingNotes;

            [DbField(new String[] { "SealNote" })]
            public App.Values.TextValue SealingNotes {
                get { return sealingNotes; }
                set { sealingNotes = value; }
            }

            /// <summary>
            /// Sealing status is a byte like the ones on PersonRecord, with no range enforced.
            /// </summary>
            byte sealingStatus;

            [DbField(new String[] { "LDSS" })]
            public byte SealingStatus {
                get { return sealingStatus; }
                set { sealingStatus = value; }
            }

            /// <summary>
            /// Defaults to false, so a new family counts as married until this is set.
            /// </summary>
            bool notMarried;

            [DbField(new String[] { "NotMarried" })]
            public bool NotMarried {
                get { return notMarried; }
                set { notMarried = value; }
            }

            App.Values.TextValue notes;

            [DbField(new String[] { "Notes" })]
            public App.Values.TextValue Notes {
                get { return notes; }
                set { notes = value; }
            }

            int familyAncestralRecordId;

            /// <summary>
            /// Uses the same column name IDAR as PersonRecord.PersonAncestralRecordId, each in its
            /// own record type.
            /// </summary>
            [DbField(new String[] { "IDAR" })]
            public int FamilyAncestralRecordId {
                get { return familyAncestralRecordId; }
                set { familyAncestralRecordId = value; }
            }

            byte privateFlag;

            /// <summary>
            /// Same column name and byte type as PersonRecord.Private, here backed by privateFlag.
            /// </summary>
            [DbField(new String[] { "Private" })]
            public byte Private {
                get { return privateFlag; }
                set { privateFlag = value; }
            }

            /// <summary>
            /// One slot shared by all FamilyRecord instances, with the same null-check and cast
            /// pattern as PersonRecord's currentRecord.
            /// </summary>
            static object currentFamily;

            internal static bool IsCurrentFamilyMissing() => currentFamily == null;

            /// <summary>
            /// Returns null for an empty slot, and throws InvalidCastException if the slot holds a
            /// non-FamilyRecord object.
            /// </summary>
            internal static FamilyRecord CurrentFamily() => (FamilyRecord)currentFamily;

            /// <summary>
            /// Calls the same cwdq as PersonRecord, so creating either record type triggers it.
            /// </summary>
            public FamilyRecord() {
                InitializeFamilies();
            }


            internal static void InitializeFamilies() => Startup.Bootstrapper.cwdq();
        }

        partial class PlaceRecord {
            int placeId;

            /// <summary>
            /// The IDLR column; other records refer to places through int columns that start with
            /// this prefix.
            /// </summary>
            [DbField(new string[] { "IDLR" })]
            public int PlaceId {
                get { return placeId; }
                set { placeId = value; }
            }

            string location;

            /// <summary>
            /// Free text with no length or format check in the setter.
            /// </summary>
            [DbField(new string[] { "Location" })]
            public string Location {
                get { return location; }
                set { location = value; }
            }

            App.Values.TextValue notes;

            [DbField(new string[] { "Notes" })]
            public App.Values.TextValue Notes {
                get { return notes; }
                set { notes = value; }
            }

            /// <summary>
            /// Plain doubles that default to 0.0, and this class exposes no DbField property for
            /// them.
            /// </summary>
            double latitude;
            double longitude;

            /// <summary>
            /// Static and object-typed, so it is shared by all PlaceRecord instances and must be
            /// cast by whatever reads it.
            /// </summary>
            static object cache;
        }
    }
}
