/*
 * Holds one person's row as private fields, with public get/set properties that each carry a
 * DbField attribute naming the column the property pairs with. The accessors store and return
 * values unchanged, with no validation, conversion or events, so any rule about ranges or formats
 * has to be kept by the code that fills or reads the record. Names and notes use TextValue, dates
 * are plain strings, ints named as IDs refer to other rows, and coded choices are bytes.
 * Properties from ID through ConfirmationNote follow one pattern: a field, an attribute with a
 * single column name, and a pass-through accessor.
 */
using App.Values;
using Telvozo.MyFamilyTree;

namespace Genealogy10
{
    internal partial class RecordTypes
    {
        internal partial class PersonRecord
        {
            #region Fields

            /// <summary>
            /// Backs ID; like every int and byte field here it starts at 0 until assigned, while
            /// the string and TextValue fields start as null.
            /// </summary>
            private int id;
            private int individualRef;
            private TextValue surname;
            /// <summary>
            /// A plain string, unlike the TextValue name fields; nothing in this class derives it
            /// from surname, so it holds only what is assigned through SoundexCode.
            /// </summary>
            private string soundexCode;
            private TextValue givenName;
            private TextValue prefix;
            private TextValue suffix;
            private TextValue nameNote;
            /// <summary>
            /// A byte code whose values are not defined in this class; the setter accepts any value
            /// from 0 to 255.
            /// </summary>
            private byte sex;
            /// <summary>
            /// Dates are kept as strings and never parsed here, so BirthDate returns exactly the
            /// text, null or empty string that was last set.
            /// </summary>
            private string birthDate;
            /// <summary>
            /// Place links are ints, so an unset link reads as 0 rather than null.
            /// </summary>
            private int birthPlaceId;
            private string christeningDate;
            private int christeningPlaceId;
            private string deathDate;
            private int deathPlaceId;
            private string burialDate;
            private int burialPlaceId;
            /// <summary>
            /// Bool fields such as cremated and living start false until assigned.
            /// </summary>
            private bool cremated;
            /// <summary>
            /// Each event has both a place ID and a separate address ID, mapped to different
            /// columns, so setting one never changes the other.
            /// </summary>
            private int birthAddressId;
            private int christeningAddressId;
            private int deathAddressId;
            private int burialAddressId;
            private TextValue birthNote;
            private TextValue christeningNote;
            private TextValue deathNote;
            private TextValue burialNote;
            /// <summary>
            /// Stored as its own flag; nothing here derives it from deathDate or burialDate, so the
            /// two can disagree.
            /// </summary>
            private bool living;
            private string baptismDate;
            /// <summary>
            /// The kind and status bytes are raw codes, passed through with no range check.
            /// </summary>
            private byte baptismKind;
            private int baptismTranscriptId;
            private TextValue baptismNote;
            private byte ldsBaptismStatus;
            private string confirmationDate;
            private byte confirmationKind;
            private int confirmationTranscriptId;
            private TextValue confirmationNote;
            /// <summary>
            /// From here to dna the fields have no property in the region below; being private,
            /// they can be read or written only by code inside PersonRecord.
            /// </summary>
            private byte initiatoryStatus;
            private string initiatoryDate;
            private int initiatoryPlaceId;
            private TextValue initiatoryNotes;
            private byte endowKind;
            private string endowDate;
            private int endowPlaceId;
            private TextValue endowNotes;
            private byte endowmentStatus;
            private int endowmentTempleId;
            /// <summary>
            /// Nine separate bool fields rather than an array, so each one keeps its own name and
            /// defaults to false.
            /// </summary>
            private bool customFlag1;
            private bool customFlag2;
            private bool customFlag3;
            private bool customFlag4;
            private bool customFlag5;
            private bool customFlag6;
            private bool customFlag7;
            private bool customFlag8;
            private bool customFlag9;
            private TextValue spareTextValueC;
            private TextValue ancestralReference;
            private TextValue notes;
            private TextValue researchNotes;
            private TextValue medical;
            private string spareTextA;
            /// <summary>
            /// A plain int with no increment logic in this class; it changes only when code inside
            /// PersonRecord assigns it.
            /// </summary>
            private int revision;
            private string spareTextD;
            private string spareTextE;
            private byte recordStatus;
            private string dna;

            #endregion

            #region Properties

            /// <summary>
            /// DbField receives an array of column names, here holding one; the string, not the
            /// property name, gives the pairing, so renaming a property leaves its column alone
            /// while editing the string changes it.
            /// </summary>
            [DbField(new string[] { "ID" })]
            public int ID
            {
                get { return id; }
                set { id = value; }
            }

            /// <summary>
            /// The column name IDIR differs from the property name, so searching by property name
            /// will not find this column.
            /// </summary>
            [DbField(new string[] { "IDIR" })]
            public int IndividualRef
            {
                get { return individualRef; }
                set { individualRef = value; }
            }

            [DbField(new string[] { "Surname" })]
            public TextValue Surname
            {
                get { return surname; }
                set { surname = value; }
            }

            /// <summary>
            /// Paired with the SoundsLike column even though the property is named SoundexCode.
            /// </summary>
            [DbField(new string[] { "SoundsLike" })]
            public string SoundexCode
            {
                get { return soundexCode; }
                set { soundexCode = value; }
            }

            [DbField(new string[] { "GivenName" })]
            public TextValue GivenName
            {
                get { return givenName; }
                set { givenName = value; }
            }

            [DbField(new string[] { "Prefix" })]
            public TextValue Prefix
            {
                get { return prefix; }
                set { prefix = value; }
            }

            /// <summary>
            /// Suffix is paired with the Title column, so text set through Suffix goes to Title;
            /// making the attribute match the property name would move this value to a different
            /// column.
            /// </summary>
            [DbField(new string[] { "Title" })]
            public TextValue Suffix
            {
                get { return suffix; }
                set { suffix = value; }
            }

            [DbField(new string[] { "NameNote" })]
            public TextValue NameNote
            {
                get { return nameNote; }
                set { nameNote = value; }
            }

            /// <summary>
            /// Sex is stored under the Gender column as a raw byte, with no mapping to named values
            /// in this class.
            /// </summary>
            [DbField(new string[] { "Gender" })]
            public byte Sex
            {
                get { return sex; }
                set { sex = value; }
            }

            /// <summary>
            /// Date columns end in D, for example BirthD, ChrisD, DeathD and BuriedD, and all of
            /// them are carried as strings.
            /// </summary>
            [DbField(new string[] { "BirthD" })]
            public string BirthDate
            {
                get { return birthDate; }
                set { birthDate = value; }
            }

            /// <summary>
            /// Place IDs use columns prefixed IDLR, address IDs use IDAR and transcript IDs use
            /// IDTR, which helps when matching a property to its column.
            /// </summary>
            [DbField(new string[] { "IDLRBirth" })]
            public int BirthPlaceId
            {
                get { return birthPlaceId; }
                set { birthPlaceId = value; }
            }

            [DbField(new string[] { "ChrisD" })]
            public string ChristeningDate
            {
                get { return christeningDate; }
                set { christeningDate = value; }
            }

            [DbField(new string[] { "IDLRChris" })]
            public int ChristeningPlaceId
            {
                get { return christeningPlaceId; }
                set { christeningPlaceId = value; }
            }

            [DbField(new string[] { "DeathD" })]
            public string DeathDate
            {
                get { return deathDate; }
                set { deathDate = value; }
            }

            [DbField(new string[] { "IDLRDeath" })]
            public int DeathPlaceId
            {
                get { return deathPlaceId; }
                set { deathPlaceId = value; }
            }

            [DbField(new string[] { "BuriedD" })]
            public string BurialDate
            {
                get { return burialDate; }
                set { burialDate = value; }
            }

            [DbField(new string[] { "IDLRBuried" })]
            public int BurialPlaceId
            {
                get { return burialPlaceId; }
                set { burialPlaceId = value; }
            }

            /// <summary>
            /// Cremated has no field linking it to burialPlaceId or burialDate, so a record can set
            /// both with no check between them.
            /// </summary>
            [DbField(new string[] { "Cremated" })]
            public bool Cremated
            {
                get { return cremated; }
                set { cremated = value; }
            }

            /// <summary>
            /// Address IDs pair with IDAR columns, one for each of the four events that also have
            /// IDLR place IDs.
            /// </summary>
            [DbField(new string[] { "IDARBirth" })]
            public int BirthAddressId
            {
                get { return birthAddressId; }
                set { birthAddressId = value; }
            }

            [DbField(new string[] { "IDARChris" })]
            public int ChristeningAddressId
            {
                get { return christeningAddressId; }
                set { christeningAddressId = value; }
            }

            [DbField(new string[] { "IDARDeath" })]
            public int DeathAddressId
            {
                get { return deathAddressId; }
                set { deathAddressId = value; }
            }

            [DbField(new string[] { "IDARBuried" })]
            public int BurialAddressId
            {
                get { return burialAddressId; }
                set { burialAddressId = value; }
            }

            [DbField(new string[] { "BirthNote" })]
            public TextValue BirthNote
            {
                get { return birthNote; }
                set { birthNote = value; }
            }

            [DbField(new string[] { "ChrisNote" })]
            public TextValue ChristeningNote
            {
                get { return christeningNote; }
                set { christeningNote = value; }
            }

            [DbField(new string[] { "DeathNote" })]
            public TextValue DeathNote
            {
                get { return deathNote; }
                set { deathNote = value; }
            }

            /// <summary>
            /// The burial note is paired with BuriedNote, matching the Buried stem used by BuriedD
            /// and IDLRBuried rather than the property's Burial stem.
            /// </summary>
            [DbField(new string[] { "BuriedNote" })]
            public TextValue BurialNote
            {
                get { return burialNote; }
                set { burialNote = value; }
            }

            [DbField(new string[] { "Living" })]
            public bool Living
            {
                get { return living; }
                set { living = value; }
            }

            [DbField(new string[] { "BaptismD" })]
            public string BaptismDate
            {
                get { return baptismDate; }
                set { baptismDate = value; }
            }

            /// <summary>
            /// BaptismKind and ConfirmationKind hold codes whose meanings are not defined in this
            /// class; any byte is stored as given.
            /// </summary>
            [DbField(new string[] { "BaptismKind" })]
            public byte BaptismKind
            {
                get { return baptismKind; }
                set { baptismKind = value; }
            }

            /// <summary>
            /// Transcript IDs default to 0 like the other int links.
            /// </summary>
            [DbField(new string[] { "IDTRBaptism" })]
            public int BaptismTranscriptId
            {
                get { return baptismTranscriptId; }
                set { baptismTranscriptId = value; }
            }

            [DbField(new string[] { "BaptismNote" })]
            public TextValue BaptismNote
            {
                get { return baptismNote; }
                set { baptismNote = value; }
            }

            /// <summary>
            /// Paired with the short column name LDSB; the property name gives no hint of it.
            /// </summary>
            [DbField(new string[] { "LDSB" })]
            public byte LdsBaptismStatus
            {
                get { return ldsBaptismStatus; }
                set { ldsBaptismStatus = value; }
            }

            [DbField(new string[] { "ConfirmationD" })]
            public string ConfirmationDate
            {
                get { return confirmationDate; }
                set { confirmationDate = value; }
            }

            [DbField(new string[] { "ConfirmationKind" })]
            public byte ConfirmationKind
            {
                get { return confirmationKind; }
                set { confirmationKind = value; }
            }

            [DbField(new string[] { "IDTRConfirmation" })]
            public int ConfirmationTranscriptId
            {
                get { return confirmationTranscriptId; }
                set { confirmationTranscriptId = value; }
            }

            /// <summary>
            /// The last mapped property; like all the others, it returns the same TextValue
            /// reference that was last set, or null if none was set.
            /// </summary>
            [DbField(new string[] { "ConfirmationNote" })]
            public TextValue ConfirmationNote
            {
                get { return confirmationNote; }
                set { confirmationNote = value; }
            }

            #endregion
        }
    }
}
