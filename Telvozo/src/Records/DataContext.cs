/*
 * Declares record classes nested in DataContext, one per table. Each record is a set of private
 * fields reached through get and set properties, and each property's DbField attribute carries
 * either one column name or an array of accepted names. The properties only store and return their
 * field, with no checks or conversions, so any rule about ranges, or about keeping two columns
 * consistent, has to be kept by the code that fills them. Every nested class, and DataContext
 * itself, repeats one pattern: a static object field, an Is...Missing method that reports whether
 * that field is null, and a Get... method that casts it to the class. Each constructor runs
 * Startup.Bootstrapper.cwdq, either through an Init... method or directly in FactType, Family,
 * Place and SourceTemplate, so every record built makes that call first.
 */
using System;
using App.Values;
using Telvozo.MyFamilyTree;

namespace Records
{
    /// <summary>
    /// Holds one record class per table. Each property carries a DbField attribute whose string
    /// must match the column name exactly, so renaming a property is harmless but editing an
    /// attribute string changes which column it reads and writes.
    /// </summary>
    class DataContext
    {
        #region Nested types

        /// <summary>
        /// Record numbers of the data table: avcu is the row that holds the stored settings.
        /// </summary>
        internal enum eyc
        {
            /// <summary>
            /// The only member is 1. So default(eyc), which is what any unassigned eyc field holds,
            /// is 0 and matches no named member, while a cast such as (eyc)1 gives avcu.
            /// </summary>
            avcu = 1
        }

        /// <summary>
        /// One row linking an address to an owner. The owner is named by the OwnerType and OwnerID
        /// pair, and AddressID points at an Address row.
        /// </summary>
        public class AddressLink
        {
            #region Fields

            /// <summary>
            /// Starts at 0 on a new AddressLink and stays there until LinkId is set, so a 0 here
            /// can mean a record that has not yet been given its row number.
            /// </summary>
            private long linkId;

            /// <summary>
            /// Together with ownerId this names the owning record. Neither value alone says which
            /// table the owner lives in.
            /// </summary>
            private long ownerType;

            /// <summary>
            /// Holds only the number of an Address row, not an Address object. Reaching the street,
            /// city and other columns takes a separate Address record that has the same AddressId.
            /// </summary>
            private long addressId;

            /// <summary>
            /// Read only together with ownerType. OwnerId 42 with OwnerType 1 and OwnerId 42 with
            /// OwnerType 2 are two different owners, so grouping links by OwnerId alone would merge
            /// records that belong to different owners.
            /// </summary>
            private long ownerId;

            /// <summary>
            /// Kept as a long like the other integer columns; the data layer fills it from the
            /// column of the same name.
            /// </summary>
            private long addressNum;

            /// <summary>
            /// A plain string rather than a TextValue, so it reads as null on a new AddressLink
            /// until Details is set, because reference-type fields start as null.
            /// </summary>
            private string details;

            /// <summary>
            /// Stored as a double rather than a DateTime, so any conversion happens outside this
            /// class.
            /// </summary>
            private double utcModDate;

            /// <summary>
            /// Typed as object, so GetAddressLink has to cast. While it is null,
            /// IsAddressLinkMissing returns true.
            /// </summary>
            private static object addressLinkInstance;

            #endregion
            #region Properties

            /// <summary>
            /// The column string ends in a capital ID while the property ends in Id. The string
            /// must stay exactly as written even though the C# name differs, and every other ID
            /// property in this file follows the same split.
            /// </summary>
            [DbField("LinkID")]
            public long LinkId
            {
                get
                {
                    // Returns the stored field with no lookup or conversion, so reading any
                    // property in this class cannot fail and costs no more than a field read.
                    return this.linkId;
                }
                set
                {
                    // Stores any long, including 0 and negative numbers. Nothing checks that
                    // another row uses this number, or that the number is unique among links.
                    this.linkId = value;
                }
            }

            /// <summary>
            /// The same OwnerType column string appears on Citation, CitationLink, Event, FactType,
            /// MediaLink, ResearchLog, Task and WebLink, each stored in its own field. Keep the
            /// spelling identical across them when editing any one.
            /// </summary>
            [DbField("OwnerType")]
            public long OwnerType
            {
                get
                {
                    return this.ownerType;
                }
                set
                {
                    this.ownerType = value;
                }
            }

            [DbField("AddressID")]
            public long AddressId
            {
                get
                {
                    return this.addressId;
                }
                set
                {
                    this.addressId = value;
                }
            }

            [DbField("OwnerID")]
            public long OwnerId
            {
                get
                {
                    return this.ownerId;
                }
                set
                {
                    this.ownerId = value;
                }
            }

            /// <summary>
            /// Held beside AddressId rather than replacing it, so the link can carry its own number
            /// for the address while the Address row itself stays unchanged.
            /// </summary>
            [DbField("AddressNum")]
            public long AddressNum
            {
                get
                {
                    return this.addressNum;
                }
                set
                {
                    this.addressNum = value;
                }
            }

            [DbField("Details")]
            public string Details
            {
                get
                {
                    return this.details;
                }
                set
                {
                    this.details = value;
                }
            }

            /// <summary>
            /// As a double, whole-number values stay exact only up to 2^53, about 9.007e15. Values
            /// inside that range round-trip unchanged, while larger ones can lose their lowest
            /// digits.
            /// </summary>
            [DbField("UTCModDate")]
            public double UtcModDate
            {
                get
                {
                    return this.utcModDate;
                }
                set
                {
                    this.utcModDate = value;
                }
            }

            #endregion
            /// <summary>
            /// Every construction, including the one the data layer makes for each row it reads,
            /// runs the startup call in InitAddressLink.
            /// </summary>
            public AddressLink()
            {
                // Runs before any object-initializer assignments, because C# applies initializer
                // setters only after the constructor body returns. If the startup call throws, the
                // exception leaves the new expression and no AddressLink comes into existence.
                DataContext.AddressLink.InitAddressLink();
            }
            #region Methods

            /// <summary>
            /// True exactly when the static instance field is null; it checks nothing else.
            /// </summary>
            internal static bool IsAddressLinkMissing()
            {
                // Reads the one static field the class shares, so the answer does not depend on
                // which AddressLink instances exist. The constructor never assigns the field, so
                // building records leaves this result as it was.
                return DataContext.AddressLink.addressLinkInstance == null;
            }

            /// <summary>
            /// A cast of null yields null, so callers get null while IsAddressLinkMissing is true.
            /// A non-null value of another type throws InvalidCastException.
            /// </summary>
            internal static DataContext.AddressLink GetAddressLink()
            {
                // When an AddressLink is stored, the cast hands back that same object rather than
                // a copy. Property changes made through the result are then seen by every later
                // call.
                return (DataContext.AddressLink)DataContext.AddressLink.addressLinkInstance;
            }

            /// <summary>
            /// Shared by the constructor. Moving the startup call elsewhere changes what runs on
            /// every new AddressLink.
            /// </summary>
            internal static void InitAddressLink()
            {
                // The same Startup.Bootstrapper.cwdq call sits in every Init method, in the four
                // constructors that call it directly, and in InitContext. Changing what it does
                // changes construction of every record type at once.
                Startup.Bootstrapper.cwdq();
            }
            #endregion
        }

        /// <summary>
        /// One address row. Name, street, contact and coordinate columns all sit on the one record.
        /// </summary>
        public class Address
        {
            #region Fields

            /// <summary>
            /// Primary number of the address row, and AddressLink.AddressId stores this same value.
            /// Changing it on an existing row leaves any link that kept the old number no longer
            /// matching.
            /// </summary>
            private long addressId;

            /// <summary>
            /// A long code rather than an enum, so any number is accepted; what each value means is
            /// decided wherever AddressType is read.
            /// </summary>
            private long addressType;

            /// <summary>
            /// Null on a new Address, like every string field in this class, because reference-type
            /// fields start as null. Code reading it has to allow for null as well as an empty
            /// string.
            /// </summary>
            private string name;

            /// <summary>
            /// Street1 and Street2 are independent. Nothing joins, trims or moves text between
            /// them, so an empty Street1 beside a filled Street2 is kept as given.
            /// </summary>
            private string street1;

            private string street2;

            private string city;

            private string state;

            /// <summary>
            /// A string, so a code with a leading zero such as 02134 keeps all five characters,
            /// where a numeric type would store 2134. Letters and spaces used in some postal codes
            /// also fit.
            /// </summary>
            private string zip;

            private string country;

            /// <summary>
            /// Phone1, Phone2 and Fax are free text with no format applied, so spaces, dashes and
            /// country prefixes are stored exactly as entered, and two spellings of one number
            /// compare as different strings.
            /// </summary>
            private string phone1;

            private string phone2;

            private string fax;

            private string email;

            /// <summary>
            /// A string with no parsing, so any text is stored as given. Media2 and WebLink each
            /// have a URL column of the same name, held in their own fields.
            /// </summary>
            private string url;

            /// <summary>
            /// Latitude and Longitude are integers here, so any fractional coordinate has to be
            /// scaled before it is stored. Changing either type to double would change the column
            /// mapping type.
            /// </summary>
            private long latitude;

            /// <summary>
            /// Paired with latitude, and both start at 0 on a new Address. An unset record
            /// therefore reads as coordinate 0,0, which cannot be told apart from a stored 0,0.
            /// </summary>
            private long longitude;

            /// <summary>
            /// TextValue rather than string. The note goes through the App.Values type, not a plain
            /// string.
            /// </summary>
            private TextValue note;

            /// <summary>
            /// Starts at 0.0 on a new Address. A record whose UtcModDate is still 0 looks the same
            /// whether nothing set it or 0 was stored.
            /// </summary>
            private double utcModDate;

            #endregion
            #region Properties

            [DbField("AddressID")]
            public long AddressId
            {
                get
                {
                    return this.addressId;
                }
                set
                {
                    this.addressId = value;
                }
            }

            [DbField("AddressType")]
            public long AddressType
            {
                get
                {
                    return this.addressType;
                }
                set
                {
                    this.addressType = value;
                }
            }

            /// <summary>
            /// Inside Address the simple name Name resolves to this property, not to the nested
            /// DataContext.Name class. Code written in this class has to spell out DataContext.Name
            /// to reach the class.
            /// </summary>
            [DbField("Name")]
            public string Name
            {
                get
                {
                    return this.name;
                }
                set
                {
                    this.name = value;
                }
            }

            [DbField("Street1")]
            public string Street1
            {
                get
                {
                    return this.street1;
                }
                set
                {
                    this.street1 = value;
                }
            }

            [DbField("Street2")]
            public string Street2
            {
                get
                {
                    return this.street2;
                }
                set
                {
                    this.street2 = value;
                }
            }

            [DbField("City")]
            public string City
            {
                get
                {
                    return this.city;
                }
                set
                {
                    this.city = value;
                }
            }

            [DbField("State")]
            public string State
            {
                get
                {
                    return this.state;
                }
                set
                {
                    this.state = value;
                }
            }

            [DbField("Zip")]
            public string Zip
            {
                get
                {
                    return this.zip;
                }
                set
                {
                    this.zip = value;
                }
            }

            [DbField("Country")]
            public string Country
            {
                get
                {
                    return this.country;
                }
                set
                {
                    this.country = value;
                }
            }

            [DbField("Phone1")]
            public string Phone1
            {
                get
                {
                    return this.phone1;
                }
                set
                {
                    this.phone1 = value;
                }
            }

            [DbField("Phone2")]
            public string Phone2
            {
                get
                {
                    return this.phone2;
                }
                set
                {
                    this.phone2 = value;
                }
            }

            [DbField("Fax")]
            public string Fax
            {
                get
                {
                    return this.fax;
                }
                set
                {
                    this.fax = value;
                }
            }

            [DbField("Email")]
            public string Email
            {
                get
                {
                    return this.email;
                }
                set
                {
                    this.email = value;
                }
            }

            /// <summary>
            /// The property keeps the all-capital spelling URL, unlike the Id spelling used for ID
            /// properties such as AddressId. Here the C# name and the column string are identical.
            /// </summary>
            [DbField("URL")]
            public string URL
            {
                get
                {
                    return this.url;
                }
                set
                {
                    this.url = value;
                }
            }

            [DbField("Latitude")]
            public long Latitude
            {
                get
                {
                    return this.latitude;
                }
                set
                {
                    this.latitude = value;
                }
            }

            [DbField("Longitude")]
            public long Longitude
            {
                get
                {
                    return this.longitude;
                }
                set
                {
                    this.longitude = value;
                }
            }

            [DbField("Note")]
            public TextValue Note
            {
                get
                {
                    return this.note;
                }
                set
                {
                    this.note = value;
                }
            }

            [DbField("UTCModDate")]
            public double UtcModDate
            {
                get
                {
                    return this.utcModDate;
                }
                set
                {
                    this.utcModDate = value;
                }
            }

            #endregion
            #region Fields

            /// <summary>
            /// Internal rather than private, unlike some sibling classes, so other types in the
            /// assembly can reach it directly.
            /// </summary>
            internal static object addressInstance;

            #endregion
            #region Methods

            /// <summary>
            /// addressInstance is internal, so any type in the assembly can assign it. A true here
            /// can therefore turn false before a following GetAddress call, or the reverse.
            /// </summary>
            internal static bool IsAddressMissing()
            {
                return DataContext.Address.addressInstance == null;
            }

            /// <summary>
            /// Returns null while IsAddressMissing is true. Throws InvalidCastException if the
            /// field holds a non-Address object.
            /// </summary>
            internal static DataContext.Address GetAddress()
            {
                // Returns the object held in the field itself. Two calls with no assignment in
                // between give the same reference, so an Address obtained this way is shared, not
                // owned by one caller.
                return (DataContext.Address)DataContext.Address.addressInstance;
            }
            #endregion
            /// <summary>
            /// Runs InitAddress on every construction.
            /// </summary>
            public Address()
            {
                // Runs for every Address built, including short-lived ones, so a loop that creates
                // a thousand Address objects makes the startup call a thousand times.
                DataContext.Address.InitAddress();
            }
            #region Methods

            internal static void InitAddress()
            {
                Startup.Bootstrapper.cwdq();
            }
            #endregion

        }

        /// <summary>
        /// One child-to-family row. ChildID and FamilyID form the link, and ChildOrder sets the
        /// child's position within the family.
        /// </summary>
        public class Child
        {
            #region Fields

            /// <summary>
            /// Numbers this link row itself, while ChildId and FamilyId below refer to other rows.
            /// A Child copied from another keeps the same RecId until it is reassigned.
            /// </summary>
            private long recId;

            /// <summary>
            /// Holds the child's person number. Nothing here stops one person from appearing in
            /// several Child rows, for example once for each family they belong to.
            /// </summary>
            private long childId;

            /// <summary>
            /// Carries the FamilyId of a Family row. The ChildId and FamilyId pair is what the row
            /// ties together, and changing either one moves the link.
            /// </summary>
            private long familyId;

            /// <summary>
            /// RelFather and RelMother are stored per child, so two children of the same family can
            /// carry different values.
            /// </summary>
            private long relFather;

            /// <summary>
            /// Independent of relFather, so a child can hold one value toward the father and a
            /// different one toward the mother.
            /// </summary>
            private long relMother;

            /// <summary>
            /// Any long is accepted, so gaps such as 1, 5, 9 are as valid as 1, 2, 3. The class
            /// holds only the number and does not renumber siblings when one changes.
            /// </summary>
            private long childOrder;

            /// <summary>
            /// A long here, while Event and Name use bool for IsPrivate. Keep each property's type
            /// matched to its own table's column.
            /// </summary>
            private long isPrivate;

            /// <summary>
            /// ProofFather and ProofMother pair with RelFather and RelMother, one value per parent.
            /// </summary>
            private long proofFather;

            /// <summary>
            /// Set and read on its own, so changing ProofFather leaves this value as it was.
            /// </summary>
            private long proofMother;

            private TextValue note;

            /// <summary>
            /// Like every UtcModDate here, a bare double with no DateTime kind or offset. Two
            /// records compare correctly by it only if every writer uses the same convention.
            /// </summary>
            private double utcModDate;

            #endregion
            #region Properties

            [DbField("RecID")]
            public long RecId
            {
                get
                {
                    return this.recId;
                }
                set
                {
                    this.recId = value;
                }
            }

            [DbField("ChildID")]
            public long ChildId
            {
                get
                {
                    return this.childId;
                }
                set
                {
                    this.childId = value;
                }
            }

            [DbField("FamilyID")]
            public long FamilyId
            {
                get
                {
                    return this.familyId;
                }
                set
                {
                    this.familyId = value;
                }
            }

            [DbField("RelFather")]
            public long RelFather
            {
                get
                {
                    return this.relFather;
                }
                set
                {
                    this.relFather = value;
                }
            }

            [DbField("RelMother")]
            public long RelMother
            {
                get
                {
                    return this.relMother;
                }
                set
                {
                    this.relMother = value;
                }
            }

            [DbField("ChildOrder")]
            public long ChildOrder
            {
                get
                {
                    return this.childOrder;
                }
                set
                {
                    this.childOrder = value;
                }
            }

            /// <summary>
            /// Any long is accepted, so 2 is stored as readily as 0 or 1. A test written as
            /// IsPrivate == 1 treats 2 as not private, while IsPrivate != 0 treats it as private.
            /// </summary>
            [DbField("IsPrivate")]
            public long IsPrivate
            {
                get
                {
                    return this.isPrivate;
                }
                set
                {
                    this.isPrivate = value;
                }
            }

            [DbField("ProofFather")]
            public long ProofFather
            {
                get
                {
                    return this.proofFather;
                }
                set
                {
                    this.proofFather = value;
                }
            }

            [DbField("ProofMother")]
            public long ProofMother
            {
                get
                {
                    return this.proofMother;
                }
                set
                {
                    this.proofMother = value;
                }
            }

            [DbField("Note")]
            public TextValue Note
            {
                get
                {
                    return this.note;
                }
                set
                {
                    this.note = value;
                }
            }

            [DbField("UTCModDate")]
            public double UtcModDate
            {
                get
                {
                    return this.utcModDate;
                }
                set
                {
                    this.utcModDate = value;
                }
            }

            #endregion
            #region Fields

            /// <summary>
            /// Private, so only GetChild and IsChildMissing can read it.
            /// </summary>
            private static object childInstance;

            #endregion
            #region Methods

            /// <summary>
            /// Reads a private static field that only code inside Child can assign, so only Child's
            /// own code can change what this returns.
            /// </summary>
            internal static bool IsChildMissing()
            {
                return DataContext.Child.childInstance == null;
            }

            /// <summary>
            /// Returns null while IsChildMissing is true.
            /// </summary>
            internal static DataContext.Child GetChild()
            {
                // A non-null childInstance that is not a Child makes this cast throw
                // InvalidCastException instead of returning null.
                return (DataContext.Child)DataContext.Child.childInstance;
            }
            #endregion
            /// <summary>
            /// Runs InitChild on every construction.
            /// </summary>
            public Child()
            {
                // Called first in the constructor, so the startup call has finished before any
                // setter or object initializer touches the new Child.
                DataContext.Child.InitChild();
            }
            #region Methods

            internal static void InitChild()
            {
                Startup.Bootstrapper.cwdq();
            }
            #endregion

        }

        /// <summary>
        /// One citation row. SourceID names the cited Source, and OwnerType with OwnerID names the
        /// record the citation is attached to.
        /// </summary>
        public class Citation
        {
            #region Fields

            /// <summary>
            /// Keys the citation row. CitationLink.CitationId holds the same number to attach this
            /// citation to an owner through a separate link row.
            /// </summary>
            private long citationId;

            private long ownerType;

            /// <summary>
            /// Stores a Source.SourceId as a number only. The Source row is a separate record, and
            /// nothing here checks that the number exists.
            /// </summary>
            private long sourceId;

            private long ownerId;

            /// <summary>
            /// Quality is a string, not a number, on both Citation and CitationLink.
            /// </summary>
            private string quality;

            /// <summary>
            /// A long IsPrivate, as on Child, while Event and Name use bool. Copying between them
            /// needs a conversion, such as value != 0 one way and value ? 1 : 0 the other.
            /// </summary>
            private long isPrivate;

            private TextValue comments;

            private TextValue actualText;

            /// <summary>
            /// A string, so reference values like A-12 or 0007 keep their letters and leading
            /// zeros, which a numeric column would lose.
            /// </summary>
            private string refNumber;

            /// <summary>
            /// The whole flag word is held as one long with no per-bit helpers, so callers test a
            /// bit themselves, for example (Flags &amp; 4) != 0.
            /// </summary>
            private long flags;

            /// <summary>
            /// Fields is a single string column, so any structure inside it is parsed elsewhere.
            /// </summary>
            private string fields;

            /// <summary>
            /// Footnote, ShortFootnote and Bibliography are TextValue here but plain strings on
            /// SourceTemplate. Keep the types apart when copying between the two.
            /// </summary>
            private TextValue footnote;

            private TextValue shortFootnote;

            private TextValue bibliography;

            private double utcModDate;

            /// <summary>
            /// Listed after UtcModDate. Column order in this class does not need to match the
            /// table.
            /// </summary>
            private string citationName;

            #endregion
            #region Properties

            [DbField("CitationID")]
            public long CitationId
            {
                get
                {
                    return this.citationId;
                }
                set
                {
                    this.citationId = value;
                }
            }

            [DbField("OwnerType")]
            public long OwnerType
            {
                get
                {
                    return this.ownerType;
                }
                set
                {
                    this.ownerType = value;
                }
            }

            [DbField("SourceID")]
            public long SourceId
            {
                get
                {
                    return this.sourceId;
                }
                set
                {
                    this.sourceId = value;
                }
            }

            [DbField("OwnerID")]
            public long OwnerId
            {
                get
                {
                    return this.ownerId;
                }
                set
                {
                    this.ownerId = value;
                }
            }

            [DbField("Quality")]
            public string Quality
            {
                get
                {
                    return this.quality;
                }
                set
                {
                    this.quality = value;
                }
            }

            [DbField("IsPrivate")]
            public long IsPrivate
            {
                get
                {
                    return this.isPrivate;
                }
                set
                {
                    this.isPrivate = value;
                }
            }

            [DbField("Comments")]
            public TextValue Comments
            {
                get
                {
                    return this.comments;
                }
                set
                {
                    this.comments = value;
                }
            }

            [DbField("ActualText")]
            public TextValue ActualText
            {
                get
                {
                    return this.actualText;
                }
                set
                {
                    this.actualText = value;
                }
            }

            [DbField("RefNumber")]
            public string RefNumber
            {
                get
                {
                    return this.refNumber;
                }
                set
                {
                    this.refNumber = value;
                }
            }

            [DbField("Flags")]
            public long Flags
            {
                get
                {
                    return this.flags;
                }
                set
                {
                    this.flags = value;
                }
            }

            [DbField("Fields")]
            public string Fields
            {
                get
                {
                    return this.fields;
                }
                set
                {
                    this.fields = value;
                }
            }

            [DbField("Footnote")]
            public TextValue Footnote
            {
                get
                {
                    return this.footnote;
                }
                set
                {
                    this.footnote = value;
                }
            }

            [DbField("ShortFootnote")]
            public TextValue ShortFootnote
            {
                get
                {
                    return this.shortFootnote;
                }
                set
                {
                    this.shortFootnote = value;
                }
            }

            [DbField("Bibliography")]
            public TextValue Bibliography
            {
                get
                {
                    return this.bibliography;
                }
                set
                {
                    this.bibliography = value;
                }
            }

            [DbField("UTCModDate")]
            public double UtcModDate
            {
                get
                {
                    return this.utcModDate;
                }
                set
                {
                    this.utcModDate = value;
                }
            }

            /// <summary>
            /// Null on a new Citation until set. Unlike the TextValue footnote fields, it is a
            /// plain string and takes string assignment directly.
            /// </summary>
            [DbField("CitationName")]
            public string CitationName
            {
                get
                {
                    return this.citationName;
                }
                set
                {
                    this.citationName = value;
                }
            }

            #endregion
            #region Fields

            /// <summary>
            /// Internal static; GetCitation casts it.
            /// </summary>
            internal static object citationInstance;

            #endregion
            #region Methods

            /// <summary>
            /// Reads the internal static field, which other types in the assembly can assign, so
            /// the result reflects whatever was stored there last.
            /// </summary>
            internal static bool IsCitationMissing()
            {
                return DataContext.Citation.citationInstance == null;
            }

            /// <summary>
            /// Returns null while IsCitationMissing is true.
            /// </summary>
            internal static DataContext.Citation GetCitation()
            {
                // A non-null citationInstance that is not a Citation makes this cast throw
                // InvalidCastException rather than return null.
                return (DataContext.Citation)DataContext.Citation.citationInstance;
            }
            #endregion
            /// <summary>
            /// Runs InitCitation on every construction.
            /// </summary>
            public Citation()
            {
                // The startup call takes no argument, so it cannot see the values of the record
                // being built; those are set only after the constructor returns.
                DataContext.Citation.InitCitation();
            }
            #region Methods

            internal static void InitCitation()
            {
                Startup.Bootstrapper.cwdq();
            }
            #endregion

        }

        /// <summary>
        /// Links a Citation to an owner record. It carries its own Quality, IsPrivate and Flags,
        /// separate from the ones on Citation.
        /// </summary>
        public class CitationLink
        {
            #region Fields

            /// <summary>
            /// The LinkID column string is also used by AddressLink, ExternalLink, ExternalRef,
            /// MediaLink and WebLink, and ResearchLog accepts it as a fallback. Each class keeps
            /// its own linkId field.
            /// </summary>
            private long linkId;

            /// <summary>
            /// Refers to Citation.CitationId. Nothing limits how many rows share one CitationId, so
            /// a citation can be attached to several owners, with one CitationLink for each owner.
            /// </summary>
            private long citationId;

            private long ownerType;

            private long ownerId;

            /// <summary>
            /// Separate from Citation.Quality. Setting either leaves the other unchanged, so the
            /// link's value and the citation's value can differ.
            /// </summary>
            private string quality;

            /// <summary>
            /// Another long flag, so the same question of 1 versus any nonzero value arises as on
            /// Citation.IsPrivate.
            /// </summary>
            private long isPrivate;

            private long flags;

            private double utcModDate;

            #endregion
            #region Properties

            [DbField("LinkID")]
            public long LinkId
            {
                get
                {
                    return this.linkId;
                }
                set
                {
                    this.linkId = value;
                }
            }

            [DbField("CitationID")]
            public long CitationId
            {
                get
                {
                    return this.citationId;
                }
                set
                {
                    this.citationId = value;
                }
            }

            [DbField("OwnerType")]
            public long OwnerType
            {
                get
                {
                    return this.ownerType;
                }
                set
                {
                    this.ownerType = value;
                }
            }

            [DbField("OwnerID")]
            public long OwnerId
            {
                get
                {
                    return this.ownerId;
                }
                set
                {
                    this.ownerId = value;
                }
            }

            [DbField("Quality")]
            public string Quality
            {
                get
                {
                    return this.quality;
                }
                set
                {
                    this.quality = value;
                }
            }

            [DbField("IsPrivate")]
            public long IsPrivate
            {
                get
                {
                    return this.isPrivate;
                }
                set
                {
                    this.isPrivate = value;
                }
            }

            [DbField("Flags")]
            public long Flags
            {
                get
                {
                    return this.flags;
                }
                set
                {
                    this.flags = value;
                }
            }

            [DbField("UTCModDate")]
            public double UtcModDate
            {
                get
                {
                    return this.utcModDate;
                }
                set
                {
                    this.utcModDate = value;
                }
            }

            #endregion
            #region Fields

            /// <summary>
            /// Private; it is read only through the two methods below.
            /// </summary>
            private static object citationLinkInstance;

            #endregion
            #region Methods

            /// <summary>
            /// Reads the private static field, so only code inside CitationLink can make this
            /// return false.
            /// </summary>
            internal static bool IsCitationLinkMissing()
            {
                return DataContext.CitationLink.citationLinkInstance == null;
            }

            /// <summary>
            /// Returns null while IsCitationLinkMissing is true.
            /// </summary>
            internal static DataContext.CitationLink GetCitationLink()
            {
                // A non-null value of another type in citationLinkInstance, even a Citation, makes
                // this cast throw InvalidCastException.
                return (DataContext.CitationLink)DataContext.CitationLink.citationLinkInstance;
            }
            #endregion
            /// <summary>
            /// Runs InitCitationLink on every construction.
            /// </summary>
            public CitationLink()
            {
                // Runs once for each CitationLink built, so reading a list of links makes the
                // startup call once per row object.
                DataContext.CitationLink.InitCitationLink();
            }
            #region Methods

            internal static void InitCitationLink()
            {
                Startup.Bootstrapper.cwdq();
            }
            #endregion

        }

        /// <summary>
        /// A generic row whose payload is the DataRec string. RecType says how to read it.
        /// </summary>
        public class DataRecord
        {
            #region Fields

            /// <summary>
            /// Keys the row, and a new DataRecord holds 0 here until RecId is set.
            /// </summary>
            private long recId;

            /// <summary>
            /// RecType and DataRec are stored independently. Changing RecType without rewriting
            /// DataRec leaves a payload that no longer matches its declared type.
            /// </summary>
            private long recType;

            /// <summary>
            /// Plain text kept beside the payload. It is not derived from DataRec and does not
            /// change when DataRec does.
            /// </summary>
            private string title;

            /// <summary>
            /// Read and written as an opaque string; this class applies no format.
            /// </summary>
            private string dataRec;

            /// <summary>
            /// Starts at 0.0 like every UtcModDate in this file; a record is only given a time when
            /// something sets it.
            /// </summary>
            private double utcModDate;

            #endregion
            #region Properties

            [DbField("RecID")]
            public long RecId
            {
                get
                {
                    return this.recId;
                }
                set
                {
                    this.recId = value;
                }
            }

            [DbField("RecType")]
            public long RecType
            {
                get
                {
                    return this.recType;
                }
                set
                {
                    this.recType = value;
                }
            }

            [DbField("Title")]
            public string Title
            {
                get
                {
                    return this.title;
                }
                set
                {
                    this.title = value;
                }
            }

            /// <summary>
            /// Accepts any string, including null or an empty one, with no parsing or size limit in
            /// this class.
            /// </summary>
            [DbField("DataRec")]
            public string DataRec
            {
                get
                {
                    return this.dataRec;
                }
                set
                {
                    this.dataRec = value;
                }
            }

            [DbField("UTCModDate")]
            public double UtcModDate
            {
                get
                {
                    return this.utcModDate;
                }
                set
                {
                    this.utcModDate = value;
                }
            }

            #endregion
            #region Fields

            /// <summary>
            /// Internal static; GetDataRecord casts it.
            /// </summary>
            internal static object dataRecordInstance;

            #endregion
            #region Methods

            /// <summary>
            /// Reads the internal static field, so any type in the assembly can change the answer
            /// by assigning dataRecordInstance.
            /// </summary>
            internal static bool IsDataRecordMissing()
            {
                return DataContext.DataRecord.dataRecordInstance == null;
            }

            /// <summary>
            /// Returns null while IsDataRecordMissing is true.
            /// </summary>
            internal static DataContext.DataRecord GetDataRecord()
            {
                // Returns the stored reference itself, so every caller gets the same DataRecord
                // object, not a copy.
                return (DataContext.DataRecord)DataContext.DataRecord.dataRecordInstance;
            }
            #endregion
            /// <summary>
            /// Runs InitDataRecord on every construction.
            /// </summary>
            public DataRecord()
            {
                // Same order as the other records: the startup call first, then any initializer
                // values the caller supplied.
                DataContext.DataRecord.InitDataRecord();
            }
            #region Methods

            internal static void InitDataRecord()
            {
                Startup.Bootstrapper.cwdq();
            }
            #endregion

        }

        /// <summary>
        /// One event row. OwnerType with OwnerID names the owner, FamilyID and PlaceID give
        /// optional context, and Date is kept as text next to its numeric SortDate.
        /// </summary>
        public class Event
        {
            #region Fields

            /// <summary>
            /// Keys the event row. Witness2.EventId stores this number to attach witnesses, so
            /// changing it leaves their EventId values pointing at the old number.
            /// </summary>
            private long eventId;

            /// <summary>
            /// A long code. Role rows carry an EventType of the same type, so a role and an event
            /// line up only when the two numbers are equal.
            /// </summary>
            private long eventType;

            private long ownerType;

            private long ownerId;

            /// <summary>
            /// Held apart from OwnerType and OwnerId, so an event can carry both an owner and a
            /// family number. A new Event holds 0 here until FamilyId is set.
            /// </summary>
            private long familyId;

            /// <summary>
            /// Refers to Place.PlaceId by number. SiteId beside it is a second long, which also
            /// starts at 0.
            /// </summary>
            private long placeId;

            private long siteId;

            /// <summary>
            /// Date is display text. Ordering uses SortDate, so the two must be set together or
            /// lists will sort by a stale value.
            /// </summary>
            private string date;

            private long sortDate;

            /// <summary>
            /// IsPrimary and IsPrivate are bool here, while several other classes keep IsPrivate as
            /// a long.
            /// </summary>
            private bool isPrimary;

            private bool isPrivate;

            /// <summary>
            /// Proof and Status are long codes with no range check, so any value set here is stored
            /// unchanged.
            /// </summary>
            private long proof;

            private long status;

            /// <summary>
            /// Stored per event. FactType, Name, Role and Witness2 each keep a Sentence string of
            /// their own on their own rows.
            /// </summary>
            private string sentence;

            /// <summary>
            /// A plain string here, while Task.Details is a TextValue. Keep each type as it is when
            /// moving a value between the two.
            /// </summary>
            private string details;

            /// <summary>
            /// Note is a TextValue, the type used for Note on most record classes in this file.
            /// </summary>
            private TextValue note;

            private double utcModDate;

            #endregion
            #region Properties

            [DbField("EventID")]
            public long EventId
            {
                get
                {
                    return this.eventId;
                }
                set
                {
                    this.eventId = value;
                }
            }

            [DbField("EventType")]
            public long EventType
            {
                get
                {
                    return this.eventType;
                }
                set
                {
                    this.eventType = value;
                }
            }

            [DbField("OwnerType")]
            public long OwnerType
            {
                get
                {
                    return this.ownerType;
                }
                set
                {
                    this.ownerType = value;
                }
            }

            [DbField("OwnerID")]
            public long OwnerId
            {
                get
                {
                    return this.ownerId;
                }
                set
                {
                    this.ownerId = value;
                }
            }

            [DbField("FamilyID")]
            public long FamilyId
            {
                get
                {
                    return this.familyId;
                }
                set
                {
                    this.familyId = value;
                }
            }

            [DbField("PlaceID")]
            public long PlaceId
            {
                get
                {
                    return this.placeId;
                }
                set
                {
                    this.placeId = value;
                }
            }

            [DbField("SiteID")]
            public long SiteId
            {
                get
                {
                    return this.siteId;
                }
                set
                {
                    this.siteId = value;
                }
            }

            [DbField("Date")]
            public string Date
            {
                get
                {
                    return this.date;
                }
                set
                {
                    this.date = value;
                }
            }

            [DbField("SortDate")]
            public long SortDate
            {
                get
                {
                    return this.sortDate;
                }
                set
                {
                    this.sortDate = value;
                }
            }

            /// <summary>
            /// Holds only true or false, unlike long columns such as Proof that can carry many
            /// values.
            /// </summary>
            [DbField("IsPrimary")]
            public bool IsPrimary
            {
                get
                {
                    return this.isPrimary;
                }
                set
                {
                    this.isPrimary = value;
                }
            }

            [DbField("IsPrivate")]
            public bool IsPrivate
            {
                get
                {
                    return this.isPrivate;
                }
                set
                {
                    this.isPrivate = value;
                }
            }

            [DbField("Proof")]
            public long Proof
            {
                get
                {
                    return this.proof;
                }
                set
                {
                    this.proof = value;
                }
            }

            [DbField("Status")]
            public long Status
            {
                get
                {
                    return this.status;
                }
                set
                {
                    this.status = value;
                }
            }

            [DbField("Sentence")]
            public string Sentence
            {
                get
                {
                    return this.sentence;
                }
                set
                {
                    this.sentence = value;
                }
            }

            [DbField("Details")]
            public string Details
            {
                get
                {
                    return this.details;
                }
                set
                {
                    this.details = value;
                }
            }

            [DbField("Note")]
            public TextValue Note
            {
                get
                {
                    return this.note;
                }
                set
                {
                    this.note = value;
                }
            }

            /// <summary>
            /// Lists EditDate before UTCModDate, so either column name can fill this property. Keep
            /// both strings, or tables that only have one of the columns stop mapping.
            /// </summary>
            [DbField(new string[] { "EditDate", "UTCModDate" })]
            public double UtcModDate
            {
                get
                {
                    return this.utcModDate;
                }
                set
                {
                    this.utcModDate = value;
                }
            }

            #endregion
            #region Fields

            /// <summary>
            /// Internal static; GetEvent casts it.
            /// </summary>
            internal static object eventInstance;

            #endregion
            #region Methods

            /// <summary>
            /// Reads the internal static eventInstance, which other types in the assembly can
            /// assign.
            /// </summary>
            internal static bool IsEventMissing()
            {
                return DataContext.Event.eventInstance == null;
            }

            /// <summary>
            /// Returns null while IsEventMissing is true.
            /// </summary>
            internal static DataContext.Event GetEvent()
            {
                // The value is cast, not converted: a stored Event comes back as the same object,
                // and any other type throws InvalidCastException.
                return (DataContext.Event)DataContext.Event.eventInstance;
            }
            #endregion
            /// <summary>
            /// Runs InitEvent on every construction.
            /// </summary>
            public Event()
            {
                // If the startup call throws, the exception leaves the constructor and no Event is
                // produced.
                DataContext.Event.InitEvent();
            }
            #region Methods

            internal static void InitEvent()
            {
                Startup.Bootstrapper.cwdq();
            }
            #endregion

        }

        /// <summary>
        /// A pair of IDs, ID1 and ID2, of a given ExclusionType. The columns themselves impose no
        /// ordering between the two IDs.
        /// </summary>
        public class Exclusion
        {
            #region Fields

            /// <summary>
            /// The row's own number, separate from the two IDs that the row pairs.
            /// </summary>
            private long recId;

            /// <summary>
            /// A long code with no meaning assigned in this class. The same ID1 and ID2 pair under
            /// two different ExclusionType values makes two distinct rows.
            /// </summary>
            private long exclusionType;

            /// <summary>
            /// Plain longs, so ID1=5, ID2=9 differs from ID1=9, ID2=5. A lookup for an existing
            /// pair has to try both orders if the two mean the same thing.
            /// </summary>
            private long id1;

            private long id2;

            /// <summary>
            /// Starts at 0.0, like the time column on every other class in this file.
            /// </summary>
            private double utcModDate;

            #endregion
            #region Properties

            [DbField("RecID")]
            public long RecId
            {
                get
                {
                    return this.recId;
                }
                set
                {
                    this.recId = value;
                }
            }

            [DbField("ExclusionType")]
            public long ExclusionType
            {
                get
                {
                    return this.exclusionType;
                }
                set
                {
                    this.exclusionType = value;
                }
            }

            /// <summary>
            /// The property names ID1 and ID2 match the column names exactly, in upper case.
            /// </summary>
            [DbField("ID1")]
            public long ID1
            {
                get
                {
                    return this.id1;
                }
                set
                {
                    this.id1 = value;
                }
            }

            [DbField("ID2")]
            public long ID2
            {
                get
                {
                    return this.id2;
                }
                set
                {
                    this.id2 = value;
                }
            }

            [DbField("UTCModDate")]
            public double UtcModDate
            {
                get
                {
                    return this.utcModDate;
                }
                set
                {
                    this.utcModDate = value;
                }
            }

            #endregion
            #region Fields

            /// <summary>
            /// Internal static; GetExclusion casts it.
            /// </summary>
            internal static object exclusionInstance;

            #endregion
            #region Methods

            /// <summary>
            /// Reads the internal static exclusionInstance, so the result follows whatever any type
            /// in the assembly stored last.
            /// </summary>
            internal static bool IsExclusionMissing()
            {
                return DataContext.Exclusion.exclusionInstance == null;
            }

            /// <summary>
            /// Returns null while IsExclusionMissing is true.
            /// </summary>
            internal static DataContext.Exclusion GetExclusion()
            {
                // Returns the stored object itself, so changes made through the result are seen by
                // every later caller.
                return (DataContext.Exclusion)DataContext.Exclusion.exclusionInstance;
            }
            #endregion
            /// <summary>
            /// Runs InitExclusion on every construction.
            /// </summary>
            public Exclusion()
            {
                // Runs once per Exclusion, before any property receives a value.
                DataContext.Exclusion.InitExclusion();
            }
            #region Methods

            internal static void InitExclusion()
            {
                Startup.Bootstrapper.cwdq();
            }
            #endregion

        }

        /// <summary>
        /// Defines one kind of fact. UseValue, UseDate and UsePlace are stored as longs, not bools.
        /// </summary>
        public class FactType
        {
            #region Fields

            /// <summary>
            /// Keys the fact definition. Nothing in this class ties it to Event.EventType, so any
            /// match between those numbers is not kept here.
            /// </summary>
            private long factTypeId;

            /// <summary>
            /// A long, like the owner type on the link rows; any number is accepted.
            /// </summary>
            private long ownerType;

            /// <summary>
            /// Name and Abbrev are separate strings, so changing Name leaves Abbrev as it was.
            /// </summary>
            private string name;

            private string abbrev;

            /// <summary>
            /// Kept as a string so that any tag text fits.
            /// </summary>
            private string gedcomTag;

            /// <summary>
            /// UseValue, UseDate and UsePlace are longs. A check like UseDate != 0 treats 2 as set,
            /// while UseDate == 1 would not.
            /// </summary>
            private long useValue;

            private long useDate;

            private long usePlace;

            /// <summary>
            /// A plain string on the definition, separate from the Sentence on each Event.
            /// </summary>
            private string sentence;

            /// <summary>
            /// One long flag word, with no meaning defined for each bit in this class.
            /// </summary>
            private long flags;

            private double utcModDate;

            #endregion
            #region Properties

            [DbField("FactTypeID")]
            public long FactTypeId
            {
                get
                {
                    return this.factTypeId;
                }
                set
                {
                    this.factTypeId = value;
                }
            }

            [DbField("OwnerType")]
            public long OwnerType
            {
                get
                {
                    return this.ownerType;
                }
                set
                {
                    this.ownerType = value;
                }
            }

            [DbField("Name")]
            public string Name
            {
                get
                {
                    return this.name;
                }
                set
                {
                    this.name = value;
                }
            }

            [DbField("Abbrev")]
            public string Abbrev
            {
                get
                {
                    return this.abbrev;
                }
                set
                {
                    this.abbrev = value;
                }
            }

            [DbField("GedcomTag")]
            public string GedcomTag
            {
                get
                {
                    return this.gedcomTag;
                }
                set
                {
                    this.gedcomTag = value;
                }
            }

            [DbField("UseValue")]
            public long UseValue
            {
                get
                {
                    return this.useValue;
                }
                set
                {
                    this.useValue = value;
                }
            }

            [DbField("UseDate")]
            public long UseDate
            {
                get
                {
                    return this.useDate;
                }
                set
                {
                    this.useDate = value;
                }
            }

            [DbField("UsePlace")]
            public long UsePlace
            {
                get
                {
                    return this.usePlace;
                }
                set
                {
                    this.usePlace = value;
                }
            }

            [DbField("Sentence")]
            public string Sentence
            {
                get
                {
                    return this.sentence;
                }
                set
                {
                    this.sentence = value;
                }
            }

            [DbField("Flags")]
            public long Flags
            {
                get
                {
                    return this.flags;
                }
                set
                {
                    this.flags = value;
                }
            }

            [DbField("UTCModDate")]
            public double UtcModDate
            {
                get
                {
                    return this.utcModDate;
                }
                set
                {
                    this.utcModDate = value;
                }
            }

            #endregion
            #region Fields

            /// <summary>
            /// Private; it is read only through the two methods below.
            /// </summary>
            private static object factTypeInstance;

            #endregion
            #region Methods

            /// <summary>
            /// Reads a private static field, so only FactType's own code can change what this
            /// returns.
            /// </summary>
            internal static bool IsFactTypeMissing()
            {
                return DataContext.FactType.factTypeInstance == null;
            }

            /// <summary>
            /// Returns null while IsFactTypeMissing is true.
            /// </summary>
            internal static DataContext.FactType GetFactType()
            {
                // A non-null value that is not a FactType makes the cast throw
                // InvalidCastException.
                return (DataContext.FactType)DataContext.FactType.factTypeInstance;
            }
            #endregion
            /// <summary>
            /// Makes the startup call directly, since FactType has no Init method of its own. It
            /// still runs on every construction.
            /// </summary>
            public FactType()
            {
                // With no Init method in between, anything later added to the Init methods of
                // other classes does not run for FactType.
                Startup.Bootstrapper.cwdq();
            }
        }

        /// <summary>
        /// One family row. FatherID and MotherID name the parents, and each label is held both as a
        /// number and as a string.
        /// </summary>
        public class Family
        {
            #region Fields

            /// <summary>
            /// The number that Child.FamilyId and Event.FamilyId hold to point at this family.
            /// </summary>
            private long familyId;

            /// <summary>
            /// FatherId and MotherId are person numbers, and a new Family holds 0 in both until
            /// they are set.
            /// </summary>
            private long fatherId;

            private long motherId;

            /// <summary>
            /// The family row has a ChildID column of its own, separate from the per-child rows in
            /// Child.
            /// </summary>
            private long childId;

            /// <summary>
            /// HusbOrder and WifeOrder order this family among each partner's families.
            /// </summary>
            private long husbOrder;

            private long wifeOrder;

            /// <summary>
            /// A long, as on Person, so any nonzero value other than 1 is stored as given.
            /// </summary>
            private long isPrivate;

            /// <summary>
            /// A long code with no range check in this class.
            /// </summary>
            private long proof;

            /// <summary>
            /// SpouseLabel, FatherLabel and MotherLabel are longs, each with a matching string
            /// field further down. Setting one does not update the other.
            /// </summary>
            private long spouseLabel;

            /// <summary>
            /// fatherLabel and motherLabel follow the same pattern as spouseLabel: a long here with
            /// a separate string copy further down.
            /// </summary>
            private long fatherLabel;

            private long motherLabel;

            /// <summary>
            /// A TextValue, like Note on Person and Event.
            /// </summary>
            private TextValue note;

            /// <summary>
            /// The text counterpart of SpouseLabel. Nothing here keeps the two in step.
            /// </summary>
            private string spouseLabelStr;

            private string fatherLabelStr;

            private string motherLabelStr;

            /// <summary>
            /// Starts at 0.0 until set.
            /// </summary>
            private double utcModDate;

            #endregion
            #region Properties

            [DbField("FamilyID")]
            public long FamilyId
            {
                get
                {
                    return this.familyId;
                }
                set
                {
                    this.familyId = value;
                }
            }

            [DbField("FatherID")]
            public long FatherId
            {
                get
                {
                    return this.fatherId;
                }
                set
                {
                    this.fatherId = value;
                }
            }

            [DbField("MotherID")]
            public long MotherId
            {
                get
                {
                    return this.motherId;
                }
                set
                {
                    this.motherId = value;
                }
            }

            [DbField("ChildID")]
            public long ChildId
            {
                get
                {
                    return this.childId;
                }
                set
                {
                    this.childId = value;
                }
            }

            [DbField("HusbOrder")]
            public long HusbOrder
            {
                get
                {
                    return this.husbOrder;
                }
                set
                {
                    this.husbOrder = value;
                }
            }

            [DbField("WifeOrder")]
            public long WifeOrder
            {
                get
                {
                    return this.wifeOrder;
                }
                set
                {
                    this.wifeOrder = value;
                }
            }

            [DbField("IsPrivate")]
            public long IsPrivate
            {
                get
                {
                    return this.isPrivate;
                }
                set
                {
                    this.isPrivate = value;
                }
            }

            [DbField("Proof")]
            public long Proof
            {
                get
                {
                    return this.proof;
                }
                set
                {
                    this.proof = value;
                }
            }

            [DbField("SpouseLabel")]
            public long SpouseLabel
            {
                get
                {
                    return this.spouseLabel;
                }
                set
                {
                    this.spouseLabel = value;
                }
            }

            [DbField("FatherLabel")]
            public long FatherLabel
            {
                get
                {
                    return this.fatherLabel;
                }
                set
                {
                    this.fatherLabel = value;
                }
            }

            [DbField("MotherLabel")]
            public long MotherLabel
            {
                get
                {
                    return this.motherLabel;
                }
                set
                {
                    this.motherLabel = value;
                }
            }

            [DbField("Note")]
            public TextValue Note
            {
                get
                {
                    return this.note;
                }
                set
                {
                    this.note = value;
                }
            }

            [DbField("SpouseLabelStr")]
            public string SpouseLabelStr
            {
                get
                {
                    return this.spouseLabelStr;
                }
                set
                {
                    this.spouseLabelStr = value;
                }
            }

            [DbField("FatherLabelStr")]
            public string FatherLabelStr
            {
                get
                {
                    return this.fatherLabelStr;
                }
                set
                {
                    this.fatherLabelStr = value;
                }
            }

            [DbField("MotherLabelStr")]
            public string MotherLabelStr
            {
                get
                {
                    return this.motherLabelStr;
                }
                set
                {
                    this.motherLabelStr = value;
                }
            }

            [DbField("UTCModDate")]
            public double UtcModDate
            {
                get
                {
                    return this.utcModDate;
                }
                set
                {
                    this.utcModDate = value;
                }
            }

            #endregion
            #region Fields

            /// <summary>
            /// Private; it is read only through the two methods below.
            /// </summary>
            private static object familyInstance;

            #endregion
            #region Methods

            /// <summary>
            /// Reads a private static field, so only code inside Family can change the answer.
            /// </summary>
            internal static bool IsFamilyMissing()
            {
                return DataContext.Family.familyInstance == null;
            }

            /// <summary>
            /// Returns null while IsFamilyMissing is true.
            /// </summary>
            internal static DataContext.Family GetFamily()
            {
                // A non-null value that is not a Family makes the cast throw InvalidCastException.
                return (DataContext.Family)DataContext.Family.familyInstance;
            }
            #endregion
            /// <summary>
            /// Calls the startup routine directly, since there is no InitFamily. It runs on every
            /// construction.
            /// </summary>
            public Family()
            {
                // The call is written inline, so a search for Init methods misses this class;
                // check the constructors too when changing startup behaviour.
                Startup.Bootstrapper.cwdq();
            }
        }

        /// <summary>
        /// One ID range, from StartID to EndID, that belongs to GroupID. Nothing here checks that
        /// StartId is at most EndId.
        /// </summary>
        public class GroupRange
        {
            #region Fields

            /// <summary>
            /// Numbers the range row itself, not any ID inside the range.
            /// </summary>
            private long recId;

            /// <summary>
            /// Nothing here limits how many rows share one GroupId, so a group made of 1 to 10 and
            /// 20 to 25 takes two rows.
            /// </summary>
            private long groupId;

            /// <summary>
            /// If a range is read as inclusive, StartId 1 with EndId 10 covers 10 IDs. The class
            /// stores only the two endpoints and no count.
            /// </summary>
            private long startId;

            /// <summary>
            /// A long, so a range can reach past int range, up to 9,223,372,036,854,775,807.
            /// </summary>
            private long endId;

            /// <summary>
            /// Starts at 0.0 until set.
            /// </summary>
            private double utcModDate;

            #endregion
            #region Properties

            [DbField("RecID")]
            public long RecId
            {
                get
                {
                    return this.recId;
                }
                set
                {
                    this.recId = value;
                }
            }

            [DbField("GroupID")]
            public long GroupId
            {
                get
                {
                    return this.groupId;
                }
                set
                {
                    this.groupId = value;
                }
            }

            [DbField("StartID")]
            public long StartId
            {
                get
                {
                    return this.startId;
                }
                set
                {
                    this.startId = value;
                }
            }

            [DbField("EndID")]
            public long EndId
            {
                get
                {
                    return this.endId;
                }
                set
                {
                    this.endId = value;
                }
            }

            [DbField("UTCModDate")]
            public double UtcModDate
            {
                get
                {
                    return this.utcModDate;
                }
                set
                {
                    this.utcModDate = value;
                }
            }

            #endregion
            #region Fields

            /// <summary>
            /// Private; it is read only through the two methods below.
            /// </summary>
            private static object groupRangeInstance;

            #endregion
            #region Methods

            /// <summary>
            /// Reads a private static field, so only code inside GroupRange can change the answer.
            /// </summary>
            internal static bool IsGroupRangeMissing()
            {
                return DataContext.GroupRange.groupRangeInstance == null;
            }

            /// <summary>
            /// Returns null while IsGroupRangeMissing is true.
            /// </summary>
            internal static DataContext.GroupRange GetGroupRange()
            {
                // Returns the stored object itself; a non-null value of another type throws
                // InvalidCastException.
                return (DataContext.GroupRange)DataContext.GroupRange.groupRangeInstance;
            }
            #endregion
            /// <summary>
            /// Runs InitGroupRange on every construction.
            /// </summary>
            public GroupRange()
            {
                // Runs before any initializer values are applied to the new GroupRange.
                DataContext.GroupRange.InitGroupRange();
            }
            #region Methods

            internal static void InitGroupRange()
            {
                Startup.Bootstrapper.cwdq();
            }
            #endregion
        }

        /// <summary>
        /// One tag row. Its first four properties each accept a Label-prefixed or a Tag-prefixed
        /// column name.
        /// </summary>
        public class Tag
        {
            #region Fields

            /// <summary>
            /// Starts at 0. The property that reads it accepts either of two column names.
            /// </summary>
            private long tagId;

            /// <summary>
            /// A long code with no meaning given in this class.
            /// </summary>
            private long tagType;

            /// <summary>
            /// Despite its name, tagValue is a long, not text; tagName below holds the string.
            /// </summary>
            private long tagValue;

            private string tagName;

            /// <summary>
            /// Uses a single column name, unlike the four properties above that accept two.
            /// </summary>
            private string description;

            /// <summary>
            /// Has a single column name here, while the time property on Event and Person also
            /// accepts EditDate.
            /// </summary>
            private double utcModDate;

            #endregion
            #region Properties

            /// <summary>
            /// Two names for one column: LabelID and TagId. The second one is spelled TagId, not
            /// TagID, and the strings must match the column exactly.
            /// </summary>
            [DbField(new string[] { "LabelID", "TagId" })]
            public long TagId
            {
                get
                {
                    return this.tagId;
                }
                set
                {
                    this.tagId = value;
                }
            }

            /// <summary>
            /// Accepts LabelType or TagType.
            /// </summary>
            [DbField(new string[] { "LabelType", "TagType" })]
            public long TagType
            {
                get
                {
                    return this.tagType;
                }
                set
                {
                    this.tagType = value;
                }
            }

            /// <summary>
            /// Accepts LabelValue or TagValue. The property shares its name, TagValue, with that
            /// column.
            /// </summary>
            [DbField(new string[] { "LabelValue", "TagValue" })]
            public long TagValue
            {
                get
                {
                    return this.tagValue;
                }
                set
                {
                    this.tagValue = value;
                }
            }

            /// <summary>
            /// Accepts LabelName or TagName.
            /// </summary>
            [DbField(new string[] { "LabelName", "TagName" })]
            public string TagName
            {
                get
                {
                    return this.tagName;
                }
                set
                {
                    this.tagName = value;
                }
            }

            [DbField("Description")]
            public string Description
            {
                get
                {
                    return this.description;
                }
                set
                {
                    this.description = value;
                }
            }

            [DbField("UTCModDate")]
            public double UtcModDate
            {
                get
                {
                    return this.utcModDate;
                }
                set
                {
                    this.utcModDate = value;
                }
            }

            #endregion
            #region Fields

            /// <summary>
            /// Internal static; GetTag casts it.
            /// </summary>
            internal static object tagInstance;

            #endregion
            #region Methods

            /// <summary>
            /// Reads the internal static tagInstance, which any type in the assembly can assign.
            /// </summary>
            internal static bool IsTagMissing()
            {
                return DataContext.Tag.tagInstance == null;
            }

            /// <summary>
            /// Returns null while IsTagMissing is true.
            /// </summary>
            internal static DataContext.Tag GetTag()
            {
                // A non-null value that is not a Tag makes the cast throw InvalidCastException.
                return (DataContext.Tag)DataContext.Tag.tagInstance;
            }
            #endregion
            /// <summary>
            /// Runs InitTag on every construction.
            /// </summary>
            public Tag()
            {
                // Runs once per Tag built, before any property is set.
                DataContext.Tag.InitTag();
            }
            #region Methods

            internal static void InitTag()
            {
                Startup.Bootstrapper.cwdq();
            }
            #endregion

        }

        /// <summary>
        /// Links a local record, RmId, to an outside system. ExtSystem selects the system, and
        /// ExtId, ExtVersion and ExtDate are that system's own values.
        /// </summary>
        public class ExternalLink
        {
            #region Fields

            /// <summary>
            /// Keys the row and starts at 0 until LinkId is set.
            /// </summary>
            private long linkId;

            /// <summary>
            /// A long that selects the outside system. The same field and column string appear on
            /// ExternalRef.
            /// </summary>
            private long extSystem;

            /// <summary>
            /// A long code with no meaning assigned in this class.
            /// </summary>
            private long linkType;

            private long rmId;

            /// <summary>
            /// A string, not a long, so outside IDs that contain letters or dashes fit unchanged.
            /// </summary>
            private string extId;

            /// <summary>
            /// A long, not a bool, so any number set here is stored as given.
            /// </summary>
            private long modified;

            /// <summary>
            /// A string. If versions are compared as strings, "10" sorts before "9" in ordinal
            /// order.
            /// </summary>
            private string extVersion;

            /// <summary>
            /// Kept separate from utcModDate, so the outside system's date and the local change
            /// time never overwrite each other.
            /// </summary>
            private double extDate;

            /// <summary>
            /// A long code with no range check.
            /// </summary>
            private long status;

            private TextValue note;

            private double utcModDate;

            #endregion
            #region Properties

            [DbField("LinkID")]
            public long LinkId
            {
                get
                {
                    return this.linkId;
                }
                set
                {
                    this.linkId = value;
                }
            }

            /// <summary>
            /// The column name starts with a lower-case "ext", unlike most columns here. Keep the
            /// casing as written.
            /// </summary>
            [DbField("extSystem")]
            public long ExtSystem
            {
                get
                {
                    return this.extSystem;
                }
                set
                {
                    this.extSystem = value;
                }
            }

            [DbField("LinkType")]
            public long LinkType
            {
                get
                {
                    return this.linkType;
                }
                set
                {
                    this.linkType = value;
                }
            }

            /// <summary>
            /// Maps the lower-case-prefixed column rmID.
            /// </summary>
            [DbField("rmID")]
            public long RmId
            {
                get
                {
                    return this.rmId;
                }
                set
                {
                    this.rmId = value;
                }
            }

            /// <summary>
            /// Accepts extID or anId. The fallback name differs from the fsId used in ExternalRef,
            /// so the two classes are not interchangeable.
            /// </summary>
            [DbField(new string[] { "extID", "anId" })]
            public string ExtId
            {
                get
                {
                    return this.extId;
                }
                set
                {
                    this.extId = value;
                }
            }

            [DbField("Modified")]
            public long Modified
            {
                get
                {
                    return this.modified;
                }
                set
                {
                    this.modified = value;
                }
            }

            /// <summary>
            /// Accepts extVersion or anVersion.
            /// </summary>
            [DbField(new string[] { "extVersion", "anVersion" })]
            public string ExtVersion
            {
                get
                {
                    return this.extVersion;
                }
                set
                {
                    this.extVersion = value;
                }
            }

            /// <summary>
            /// A double, like UtcModDate. Accepts extDate or anDate.
            /// </summary>
            [DbField(new string[] { "extDate", "anDate" })]
            public double ExtDate
            {
                get
                {
                    return this.extDate;
                }
                set
                {
                    this.extDate = value;
                }
            }

            [DbField("Status")]
            public long Status
            {
                get
                {
                    return this.status;
                }
                set
                {
                    this.status = value;
                }
            }

            [DbField("Note")]
            public TextValue Note
            {
                get
                {
                    return this.note;
                }
                set
                {
                    this.note = value;
                }
            }

            [DbField("UTCModDate")]
            public double UtcModDate
            {
                get
                {
                    return this.utcModDate;
                }
                set
                {
                    this.utcModDate = value;
                }
            }

            #endregion
            #region Fields

            /// <summary>
            /// Internal static; GetExternalLink casts it.
            /// </summary>
            internal static object externalLinkInstance;

            #endregion
            #region Methods

            /// <summary>
            /// Reads the internal static externalLinkInstance, so other types in the assembly
            /// decide this result.
            /// </summary>
            internal static bool IsExternalLinkMissing()
            {
                return DataContext.ExternalLink.externalLinkInstance == null;
            }

            /// <summary>
            /// Returns null while IsExternalLinkMissing is true.
            /// </summary>
            internal static DataContext.ExternalLink GetExternalLink()
            {
                // Returns the stored reference itself. An ExternalRef stored here makes the cast
                // throw, since the two classes are unrelated types.
                return (DataContext.ExternalLink)DataContext.ExternalLink.externalLinkInstance;
            }
            #endregion
            /// <summary>
            /// Runs InitExternalLink on every construction.
            /// </summary>
            public ExternalLink()
            {
                // Runs once per ExternalLink built.
                DataContext.ExternalLink.InitExternalLink();
            }
            #region Methods

            internal static void InitExternalLink()
            {
                Startup.Bootstrapper.cwdq();
            }
            #endregion
        }

        /// <summary>
        /// Has the same shape as ExternalLink, but its fallback column names use the fs prefix
        /// instead of an.
        /// </summary>
        public class ExternalRef
        {
            #region Fields

            /// <summary>
            /// The fields mirror ExternalLink one for one with the same types, so values copy
            /// across property by property; only the DbField fallback strings differ.
            /// </summary>
            private long linkId;

            private long extSystem;

            private long linkType;

            private long rmId;

            private string extId;

            private long modified;

            private string extVersion;

            private double extDate;

            private long status;

            private TextValue note;

            private double utcModDate;

            #endregion
            #region Properties

            [DbField("LinkID")]
            public long LinkId
            {
                get
                {
                    return this.linkId;
                }
                set
                {
                    this.linkId = value;
                }
            }

            /// <summary>
            /// Uses the same lower-case extSystem column string as ExternalLink.
            /// </summary>
            [DbField("extSystem")]
            public long ExtSystem
            {
                get
                {
                    return this.extSystem;
                }
                set
                {
                    this.extSystem = value;
                }
            }

            [DbField("LinkType")]
            public long LinkType
            {
                get
                {
                    return this.linkType;
                }
                set
                {
                    this.linkType = value;
                }
            }

            /// <summary>
            /// The rmID string matches ExternalLink's exactly, including its lower-case start.
            /// </summary>
            [DbField("rmID")]
            public long RmId
            {
                get
                {
                    return this.rmId;
                }
                set
                {
                    this.rmId = value;
                }
            }

            /// <summary>
            /// Accepts extID or fsId.
            /// </summary>
            [DbField(new string[] { "extID", "fsId" })]
            public string ExtId
            {
                get
                {
                    return this.extId;
                }
                set
                {
                    this.extId = value;
                }
            }

            [DbField("Modified")]
            public long Modified
            {
                get
                {
                    return this.modified;
                }
                set
                {
                    this.modified = value;
                }
            }

            /// <summary>
            /// Accepts extVersion or fsVersion.
            /// </summary>
            [DbField(new string[] { "extVersion", "fsVersion" })]
            public string ExtVersion
            {
                get
                {
                    return this.extVersion;
                }
                set
                {
                    this.extVersion = value;
                }
            }

            /// <summary>
            /// Accepts extDate or fsDate.
            /// </summary>
            [DbField(new string[] { "extDate", "fsDate" })]
            public double ExtDate
            {
                get
                {
                    return this.extDate;
                }
                set
                {
                    this.extDate = value;
                }
            }

            [DbField("Status")]
            public long Status
            {
                get
                {
                    return this.status;
                }
                set
                {
                    this.status = value;
                }
            }

            [DbField("Note")]
            public TextValue Note
            {
                get
                {
                    return this.note;
                }
                set
                {
                    this.note = value;
                }
            }

            [DbField("UTCModDate")]
            public double UtcModDate
            {
                get
                {
                    return this.utcModDate;
                }
                set
                {
                    this.utcModDate = value;
                }
            }

            #endregion
            #region Fields

            /// <summary>
            /// Private; it is read only through the two methods below.
            /// </summary>
            private static object externalRefInstance;

            #endregion
            #region Methods

            /// <summary>
            /// Reads a private static field, so only code inside ExternalRef can change the answer.
            /// </summary>
            internal static bool IsExternalRefMissing()
            {
                return DataContext.ExternalRef.externalRefInstance == null;
            }

            /// <summary>
            /// Returns null while IsExternalRefMissing is true.
            /// </summary>
            internal static DataContext.ExternalRef GetExternalRef()
            {
                // A non-null value that is not an ExternalRef, including an ExternalLink, makes
                // the cast throw InvalidCastException.
                return (DataContext.ExternalRef)DataContext.ExternalRef.externalRefInstance;
            }
            #endregion
            /// <summary>
            /// Runs InitExternalRef on every construction.
            /// </summary>
            public ExternalRef()
            {
                // Runs once per ExternalRef, before any initializer values are applied.
                DataContext.ExternalRef.InitExternalRef();
            }
            #region Methods

            internal static void InitExternalRef()
            {
                Startup.Bootstrapper.cwdq();
            }
            #endregion
        }

        /// <summary>
        /// Attaches one Media2 row to an owner record. It carries per-link display data: a crop
        /// rectangle, Include flags, sort order and its own caption.
        /// </summary>
        public class MediaLink
        {
            #region Fields

            /// <summary>
            /// Keys the link row. Other link classes in this file use the same column string, each
            /// in its own field.
            /// </summary>
            private long linkId;

            /// <summary>
            /// Stores Media2.MediaId as a number only; the media row is a separate record.
            /// </summary>
            private long mediaId;

            private long ownerType;

            private long ownerId;

            /// <summary>
            /// A bool on each link. Nothing here stops two links of the same owner from both being
            /// true.
            /// </summary>
            private bool isPrimary;

            /// <summary>
            /// Include1 to Include4 are four separate long columns, not a bit set.
            /// </summary>
            private long include1;

            private long include2;

            private long include3;

            private long include4;

            /// <summary>
            /// A long. The class neither sorts nor renumbers links when one value changes.
            /// </summary>
            private long sortOrder;

            /// <summary>
            /// RectLeft, RectTop, RectRight and RectBottom are integers. This class does not check
            /// their ordering or bounds.
            /// </summary>
            private long rectLeft;

            private long rectTop;

            /// <summary>
            /// With RectLeft 10 and RectRight 110 the width is 100. If RectRight is below RectLeft
            /// the difference is negative, since each edge is stored unchanged.
            /// </summary>
            private long rectRight;

            /// <summary>
            /// Height works the same way from RectTop and RectBottom: for example, 20 and 70 give
            /// 50.
            /// </summary>
            private long rectBottom;

            private TextValue note;

            /// <summary>
            /// Caption and RefNumber here belong to the link and are separate from the ones on
            /// Media2.
            /// </summary>
            private string caption;

            private string refNumber;

            /// <summary>
            /// Separate from Media2.SortDate, so the link and the media row can carry different
            /// values.
            /// </summary>
            private long sortDate;

            /// <summary>
            /// Description and Comments are TextValue, while Caption on the same row is a plain
            /// string.
            /// </summary>
            private TextValue description;

            private TextValue comments;

            private double utcModDate;

            #endregion
            #region Properties

            [DbField("LinkID")]
            public long LinkId
            {
                get
                {
                    return this.linkId;
                }
                set
                {
                    this.linkId = value;
                }
            }

            [DbField("MediaID")]
            public long MediaId
            {
                get
                {
                    return this.mediaId;
                }
                set
                {
                    this.mediaId = value;
                }
            }

            [DbField("OwnerType")]
            public long OwnerType
            {
                get
                {
                    return this.ownerType;
                }
                set
                {
                    this.ownerType = value;
                }
            }

            [DbField("OwnerID")]
            public long OwnerId
            {
                get
                {
                    return this.ownerId;
                }
                set
                {
                    this.ownerId = value;
                }
            }

            [DbField("IsPrimary")]
            public bool IsPrimary
            {
                get
                {
                    return this.isPrimary;
                }
                set
                {
                    this.isPrimary = value;
                }
            }

            [DbField("Include1")]
            public long Include1
            {
                get
                {
                    return this.include1;
                }
                set
                {
                    this.include1 = value;
                }
            }

            [DbField("Include2")]
            public long Include2
            {
                get
                {
                    return this.include2;
                }
                set
                {
                    this.include2 = value;
                }
            }

            [DbField("Include3")]
            public long Include3
            {
                get
                {
                    return this.include3;
                }
                set
                {
                    this.include3 = value;
                }
            }

            [DbField("Include4")]
            public long Include4
            {
                get
                {
                    return this.include4;
                }
                set
                {
                    this.include4 = value;
                }
            }

            [DbField("SortOrder")]
            public long SortOrder
            {
                get
                {
                    return this.sortOrder;
                }
                set
                {
                    this.sortOrder = value;
                }
            }

            [DbField("RectLeft")]
            public long RectLeft
            {
                get
                {
                    return this.rectLeft;
                }
                set
                {
                    this.rectLeft = value;
                }
            }

            [DbField("RectTop")]
            public long RectTop
            {
                get
                {
                    return this.rectTop;
                }
                set
                {
                    this.rectTop = value;
                }
            }

            [DbField("RectRight")]
            public long RectRight
            {
                get
                {
                    return this.rectRight;
                }
                set
                {
                    this.rectRight = value;
                }
            }

            [DbField("RectBottom")]
            public long RectBottom
            {
                get
                {
                    return this.rectBottom;
                }
                set
                {
                    this.rectBottom = value;
                }
            }

            [DbField("Note")]
            public TextValue Note
            {
                get
                {
                    return this.note;
                }
                set
                {
                    this.note = value;
                }
            }

            [DbField("Caption")]
            public string Caption
            {
                get
                {
                    return this.caption;
                }
                set
                {
                    this.caption = value;
                }
            }

            [DbField("RefNumber")]
            public string RefNumber
            {
                get
                {
                    return this.refNumber;
                }
                set
                {
                    this.refNumber = value;
                }
            }

            [DbField("SortDate")]
            public long SortDate
            {
                get
                {
                    return this.sortDate;
                }
                set
                {
                    this.sortDate = value;
                }
            }

            [DbField("Description")]
            public TextValue Description
            {
                get
                {
                    return this.description;
                }
                set
                {
                    this.description = value;
                }
            }

            [DbField("Comments")]
            public TextValue Comments
            {
                get
                {
                    return this.comments;
                }
                set
                {
                    this.comments = value;
                }
            }

            [DbField("UTCModDate")]
            public double UtcModDate
            {
                get
                {
                    return this.utcModDate;
                }
                set
                {
                    this.utcModDate = value;
                }
            }

            #endregion
            #region Fields

            /// <summary>
            /// Private; it is read only through the two methods below.
            /// </summary>
            private static object mediaLinkInstance;

            #endregion
            #region Methods

            /// <summary>
            /// Reads a private static field, so only code inside MediaLink can change the answer.
            /// </summary>
            internal static bool IsMediaLinkMissing()
            {
                return DataContext.MediaLink.mediaLinkInstance == null;
            }

            /// <summary>
            /// Returns null while IsMediaLinkMissing is true.
            /// </summary>
            internal static DataContext.MediaLink GetMediaLink()
            {
                // A non-null value that is not a MediaLink makes the cast throw
                // InvalidCastException.
                return (DataContext.MediaLink)DataContext.MediaLink.mediaLinkInstance;
            }
            #endregion
            /// <summary>
            /// Runs InitMediaLink on every construction.
            /// </summary>
            public MediaLink()
            {
                // Runs once per MediaLink built, before any property is set.
                DataContext.MediaLink.InitMediaLink();
            }
            #region Methods

            internal static void InitMediaLink()
            {
                Startup.Bootstrapper.cwdq();
            }
            #endregion
        }

        /// <summary>
        /// One media row. MediaPath and MediaFile are separate strings, and Thumbnail holds raw
        /// bytes.
        /// </summary>
        public class Media2
        {
            #region Fields

            /// <summary>
            /// The number that MediaLink.MediaId stores to attach this media row to an owner.
            /// </summary>
            private long mediaId;

            /// <summary>
            /// A long code with no meaning assigned here.
            /// </summary>
            private long mediaType;

            /// <summary>
            /// MediaPath and MediaFile are stored apart. Joining them, for example with
            /// Path.Combine, is left to whatever reads them.
            /// </summary>
            private string mediaPath;

            private string mediaFile;

            /// <summary>
            /// Kept apart from the path and file name, so a row can hold both a file location and a
            /// URL.
            /// </summary>
            private string url;

            /// <summary>
            /// May be null when no thumbnail is stored. The getter returns the same array
            /// reference, so changing its contents changes this record.
            /// </summary>
            private byte[] thumbnail;

            /// <summary>
            /// Caption for the media row itself, separate from the Caption on each MediaLink.
            /// </summary>
            private string caption;

            private string refNumber;

            /// <summary>
            /// Display text; SortDate is what orders media.
            /// </summary>
            private string date;

            /// <summary>
            /// A long that sits beside the text date and is set separately from it.
            /// </summary>
            private long sortDate;

            private TextValue description;

            private double utcModDate;

            #endregion
            #region Properties

            [DbField("MediaID")]
            public long MediaId
            {
                get
                {
                    return this.mediaId;
                }
                set
                {
                    this.mediaId = value;
                }
            }

            [DbField("MediaType")]
            public long MediaType
            {
                get
                {
                    return this.mediaType;
                }
                set
                {
                    this.mediaType = value;
                }
            }

            [DbField("MediaPath")]
            public string MediaPath
            {
                get
                {
                    return this.mediaPath;
                }
                set
                {
                    this.mediaPath = value;
                }
            }

            [DbField("MediaFile")]
            public string MediaFile
            {
                get
                {
                    return this.mediaFile;
                }
                set
                {
                    this.mediaFile = value;
                }
            }

            [DbField("URL")]
            public string URL
            {
                get
                {
                    return this.url;
                }
                set
                {
                    this.url = value;
                }
            }

            /// <summary>
            /// The only byte[] column in this file. The setter keeps the array it is given, so
            /// later writes to that array by the caller show up in this record.
            /// </summary>
            [DbField("Thumbnail")]
            public byte[] Thumbnail
            {
                get
                {
                    return this.thumbnail;
                }
                set
                {
                    this.thumbnail = value;
                }
            }

            [DbField("Caption")]
            public string Caption
            {
                get
                {
                    return this.caption;
                }
                set
                {
                    this.caption = value;
                }
            }

            [DbField("RefNumber")]
            public string RefNumber
            {
                get
                {
                    return this.refNumber;
                }
                set
                {
                    this.refNumber = value;
                }
            }

            [DbField("Date")]
            public string Date
            {
                get
                {
                    return this.date;
                }
                set
                {
                    this.date = value;
                }
            }

            [DbField("SortDate")]
            public long SortDate
            {
                get
                {
                    return this.sortDate;
                }
                set
                {
                    this.sortDate = value;
                }
            }

            [DbField("Description")]
            public TextValue Description
            {
                get
                {
                    return this.description;
                }
                set
                {
                    this.description = value;
                }
            }

            [DbField("UTCModDate")]
            public double UtcModDate
            {
                get
                {
                    return this.utcModDate;
                }
                set
                {
                    this.utcModDate = value;
                }
            }

            #endregion
            #region Fields

            /// <summary>
            /// Private. The field is named mediaInstance, while the class is Media2.
            /// </summary>
            private static object mediaInstance;

            #endregion
            #region Methods

            /// <summary>
            /// True while the instance field is null.
            /// </summary>
            internal static bool IsMediaMissing()
            {
                // Reads a private static field, so only code inside Media2 can change the answer.
                return DataContext.Media2.mediaInstance == null;
            }

            /// <summary>
            /// Named GetMedia but returns Media2. Returns null while the field is null.
            /// </summary>
            internal static DataContext.Media2 GetMedia()
            {
                // A non-null value that is not a Media2 makes the cast throw InvalidCastException.
                return (DataContext.Media2)DataContext.Media2.mediaInstance;
            }
            #endregion
            /// <summary>
            /// Runs InitMedia on every construction.
            /// </summary>
            public Media2()
            {
                // Runs once per Media2 built.
                DataContext.Media2.InitMedia();
            }
            #region Methods

            internal static void InitMedia()
            {
                Startup.Bootstrapper.cwdq();
            }
            #endregion
        }

        /// <summary>
        /// One name row for the person named by OwnerID. It holds name parts, a type, flags, years
        /// and matching-form (MP) copies of the surname, given name and nickname.
        /// </summary>
        public class Name
        {
            #region Fields

            /// <summary>
            /// Keys the name row.
            /// </summary>
            private long nameId;

            /// <summary>
            /// Holds the number of the person the name belongs to. Nothing here limits a person to
            /// one Name row.
            /// </summary>
            private long ownerId;

            /// <summary>
            /// Stored as entered; its MP copy below does not follow changes made here.
            /// </summary>
            private string surname;

            private string given;

            /// <summary>
            /// Prefix and Suffix are separate strings, not parts of Given or Surname.
            /// </summary>
            private string prefix;

            private string suffix;

            private string nickname;

            /// <summary>
            /// A long code with no meaning assigned in this class.
            /// </summary>
            private long nameType;

            /// <summary>
            /// A long set independently of BirthYear and DeathYear.
            /// </summary>
            private long sortDate;

            /// <summary>
            /// A bool, and nothing here keeps it true for only one name of a person.
            /// </summary>
            private bool isPrimary;

            private bool isPrivate;

            private long proof;

            /// <summary>
            /// EditDate has its own column here, apart from UTCModDate. On Event and Person, by
            /// contrast, EditDate is only a fallback name for UtcModDate.
            /// </summary>
            private double editDate;

            /// <summary>
            /// A Sentence stored on the name row, separate from the one on each Event.
            /// </summary>
            private string sentence;

            private TextValue note;

            /// <summary>
            /// BirthYear and DeathYear are stored on each name row, so they can differ from the
            /// person's events until something updates them.
            /// </summary>
            private long birthYear;

            private long deathYear;

            /// <summary>
            /// The only int column in this class; every other integer is a long.
            /// </summary>
            private int display;

            /// <summary>
            /// A string with no fixed format in this class.
            /// </summary>
            private string language;

            /// <summary>
            /// Separate from editDate. Both are doubles and are set independently.
            /// </summary>
            private double utcModDate;

            /// <summary>
            /// SurnameMp, GivenMp and NicknameMp are stored copies. Changing Surname, Given or
            /// Nickname does not change them.
            /// </summary>
            private string surnameMp;

            private string givenMp;

            private string nicknameMp;

            #endregion
            #region Properties

            [DbField("NameID")]
            public long NameId
            {
                get
                {
                    return this.nameId;
                }
                set
                {
                    this.nameId = value;
                }
            }

            [DbField("OwnerID")]
            public long OwnerId
            {
                get
                {
                    return this.ownerId;
                }
                set
                {
                    this.ownerId = value;
                }
            }

            [DbField("Surname")]
            public string Surname
            {
                get
                {
                    return this.surname;
                }
                set
                {
                    this.surname = value;
                }
            }

            [DbField("Given")]
            public string Given
            {
                get
                {
                    return this.given;
                }
                set
                {
                    this.given = value;
                }
            }

            [DbField("Prefix")]
            public string Prefix
            {
                get
                {
                    return this.prefix;
                }
                set
                {
                    this.prefix = value;
                }
            }

            [DbField("Suffix")]
            public string Suffix
            {
                get
                {
                    return this.suffix;
                }
                set
                {
                    this.suffix = value;
                }
            }

            [DbField("Nickname")]
            public string Nickname
            {
                get
                {
                    return this.nickname;
                }
                set
                {
                    this.nickname = value;
                }
            }

            [DbField("NameType")]
            public long NameType
            {
                get
                {
                    return this.nameType;
                }
                set
                {
                    this.nameType = value;
                }
            }

            [DbField("SortDate")]
            public long SortDate
            {
                get
                {
                    return this.sortDate;
                }
                set
                {
                    this.sortDate = value;
                }
            }

            [DbField("IsPrimary")]
            public bool IsPrimary
            {
                get
                {
                    return this.isPrimary;
                }
                set
                {
                    this.isPrimary = value;
                }
            }

            [DbField("IsPrivate")]
            public bool IsPrivate
            {
                get
                {
                    return this.isPrivate;
                }
                set
                {
                    this.isPrivate = value;
                }
            }

            [DbField("Proof")]
            public long Proof
            {
                get
                {
                    return this.proof;
                }
                set
                {
                    this.proof = value;
                }
            }

            [DbField("EditDate")]
            public double EditDate
            {
                get
                {
                    return this.editDate;
                }
                set
                {
                    this.editDate = value;
                }
            }

            [DbField("Sentence")]
            public string Sentence
            {
                get
                {
                    return this.sentence;
                }
                set
                {
                    this.sentence = value;
                }
            }

            [DbField("Note")]
            public TextValue Note
            {
                get
                {
                    return this.note;
                }
                set
                {
                    this.note = value;
                }
            }

            [DbField("BirthYear")]
            public long BirthYear
            {
                get
                {
                    return this.birthYear;
                }
                set
                {
                    this.birthYear = value;
                }
            }

            [DbField("DeathYear")]
            public long DeathYear
            {
                get
                {
                    return this.deathYear;
                }
                set
                {
                    this.deathYear = value;
                }
            }

            /// <summary>
            /// An int cannot hold values above 2,147,483,647, and assigning a long needs an
            /// explicit cast. In unchecked code that cast wraps instead of failing, so
            /// 2,147,483,648 becomes -2,147,483,648.
            /// </summary>
            [DbField("Display")]
            public int Display
            {
                get
                {
                    return this.display;
                }
                set
                {
                    this.display = value;
                }
            }

            [DbField("Language")]
            public string Language
            {
                get
                {
                    return this.language;
                }
                set
                {
                    this.language = value;
                }
            }

            [DbField("UTCModDate")]
            public double UtcModDate
            {
                get
                {
                    return this.utcModDate;
                }
                set
                {
                    this.utcModDate = value;
                }
            }

            [DbField("SurnameMP")]
            public string SurnameMp
            {
                get
                {
                    return this.surnameMp;
                }
                set
                {
                    this.surnameMp = value;
                }
            }

            [DbField("GivenMP")]
            public string GivenMp
            {
                get
                {
                    return this.givenMp;
                }
                set
                {
                    this.givenMp = value;
                }
            }

            [DbField("NicknameMP")]
            public string NicknameMp
            {
                get
                {
                    return this.nicknameMp;
                }
                set
                {
                    this.nicknameMp = value;
                }
            }

            #endregion
            #region Fields

            /// <summary>
            /// Internal static; GetName casts it.
            /// </summary>
            internal static object nameInstance;

            #endregion
            #region Methods

            /// <summary>
            /// Reads the internal static nameInstance, which other types in the assembly can
            /// assign.
            /// </summary>
            internal static bool IsNameMissing()
            {
                return DataContext.Name.nameInstance == null;
            }

            /// <summary>
            /// Returns null while IsNameMissing is true.
            /// </summary>
            internal static DataContext.Name GetName()
            {
                // A non-null value that is not a DataContext.Name makes the cast throw
                // InvalidCastException.
                return (DataContext.Name)DataContext.Name.nameInstance;
            }
            #endregion
            /// <summary>
            /// Runs InitName on every construction.
            /// </summary>
            public Name()
            {
                // Runs once per Name built, before any initializer values.
                DataContext.Name.InitName();
            }
            #region Methods

            internal static void InitName()
            {
                Startup.Bootstrapper.cwdq();
            }
            #endregion
        }

        /// <summary>
        /// One person row. Names, events and families refer to it through PersonID.
        /// </summary>
        public class Person
        {
            #region Fields

            /// <summary>
            /// Keys the person row. Witness2.PersonId holds a number of this kind to point at a
            /// person.
            /// </summary>
            private long personId;

            /// <summary>
            /// A string kept apart from PersonId, so the two can change independently.
            /// </summary>
            private string uniqueId;

            /// <summary>
            /// A long code, not an enum, so any number is accepted.
            /// </summary>
            private long sex;

            /// <summary>
            /// ParentId and SpouseId are single longs on the person, separate from the Family and
            /// Child rows.
            /// </summary>
            private long parentId;

            private long spouseId;

            /// <summary>
            /// A long that stores a colour value as a number.
            /// </summary>
            private long color;

            /// <summary>
            /// Relate1 and Relate2 are two longs with no meaning assigned in this class.
            /// </summary>
            private long relate1;

            private long relate2;

            /// <summary>
            /// One long flag word. Callers test bits themselves.
            /// </summary>
            private long flags;

            /// <summary>
            /// The property is IsLiving, but the column is named Living.
            /// </summary>
            private bool isLiving;

            /// <summary>
            /// A long here, while IsLiving is a bool.
            /// </summary>
            private long isPrivate;

            private long proof;

            /// <summary>
            /// A long, not a bool, so values other than 0 and 1 are stored as given.
            /// </summary>
            private long bookmark;

            private TextValue note;

            private double utcModDate;

            #endregion
            #region Properties

            [DbField("PersonID")]
            public long PersonId
            {
                get
                {
                    return this.personId;
                }
                set
                {
                    this.personId = value;
                }
            }

            [DbField("UniqueID")]
            public string UniqueId
            {
                get
                {
                    return this.uniqueId;
                }
                set
                {
                    this.uniqueId = value;
                }
            }

            [DbField("Sex")]
            public long Sex
            {
                get
                {
                    return this.sex;
                }
                set
                {
                    this.sex = value;
                }
            }

            [DbField("ParentID")]
            public long ParentId
            {
                get
                {
                    return this.parentId;
                }
                set
                {
                    this.parentId = value;
                }
            }

            [DbField("SpouseID")]
            public long SpouseId
            {
                get
                {
                    return this.spouseId;
                }
                set
                {
                    this.spouseId = value;
                }
            }

            [DbField("Color")]
            public long Color
            {
                get
                {
                    return this.color;
                }
                set
                {
                    this.color = value;
                }
            }

            [DbField("Relate1")]
            public long Relate1
            {
                get
                {
                    return this.relate1;
                }
                set
                {
                    this.relate1 = value;
                }
            }

            [DbField("Relate2")]
            public long Relate2
            {
                get
                {
                    return this.relate2;
                }
                set
                {
                    this.relate2 = value;
                }
            }

            [DbField("Flags")]
            public long Flags
            {
                get
                {
                    return this.flags;
                }
                set
                {
                    this.flags = value;
                }
            }

            [DbField("Living")]
            public bool IsLiving
            {
                get
                {
                    return this.isLiving;
                }
                set
                {
                    this.isLiving = value;
                }
            }

            [DbField("IsPrivate")]
            public long IsPrivate
            {
                get
                {
                    return this.isPrivate;
                }
                set
                {
                    this.isPrivate = value;
                }
            }

            [DbField("Proof")]
            public long Proof
            {
                get
                {
                    return this.proof;
                }
                set
                {
                    this.proof = value;
                }
            }

            [DbField("Bookmark")]
            public long Bookmark
            {
                get
                {
                    return this.bookmark;
                }
                set
                {
                    this.bookmark = value;
                }
            }

            [DbField("Note")]
            public TextValue Note
            {
                get
                {
                    return this.note;
                }
                set
                {
                    this.note = value;
                }
            }

            /// <summary>
            /// Accepts EditDate or UTCModDate, as on Event.
            /// </summary>
            [DbField(new string[] { "EditDate", "UTCModDate" })]
            public double UtcModDate
            {
                get
                {
                    return this.utcModDate;
                }
                set
                {
                    this.utcModDate = value;
                }
            }

            #endregion
            #region Fields

            /// <summary>
            /// Private; it is read only through the two methods below.
            /// </summary>
            private static object personInstance;

            #endregion
            #region Methods

            /// <summary>
            /// Reads a private static field, so only code inside Person can change the answer.
            /// </summary>
            internal static bool IsPersonMissing()
            {
                return DataContext.Person.personInstance == null;
            }

            /// <summary>
            /// Returns null while IsPersonMissing is true.
            /// </summary>
            internal static DataContext.Person GetPerson()
            {
                // A non-null value that is not a Person makes the cast throw InvalidCastException.
                return (DataContext.Person)DataContext.Person.personInstance;
            }
            #endregion
            /// <summary>
            /// Runs InitPerson on every construction.
            /// </summary>
            public Person()
            {
                // Runs once per Person, before any property is set.
                DataContext.Person.InitPerson();
            }
            #region Methods

            internal static void InitPerson()
            {
                Startup.Bootstrapper.cwdq();
            }
            #endregion
        }

        /// <summary>
        /// One place row. MasterID points at a parent row, Reverse is kept as its own string, and
        /// fsId and anId are int rather than long.
        /// </summary>
        public class Place
        {
            #region Fields

            private long placeId;

            private long placeType;

            /// <summary>
            /// Stored apart from Abbrev, Normalized and Reverse, and changing it updates none of
            /// them.
            /// </summary>
            private string name;

            private string abbrev;

            /// <summary>
            /// A separate string that does not follow changes to Name.
            /// </summary>
            private string normalized;

            /// <summary>
            /// Integers, as on Address. LatLongExact is also a long, not a bool.
            /// </summary>
            private long latitude;

            private long longitude;

            /// <summary>
            /// As a long it can carry more than two states, where a bool would keep only zero
            /// versus nonzero.
            /// </summary>
            private long latLongExact;

            /// <summary>
            /// Stores any number, including the place's own PlaceId, so a walk up the MasterId
            /// links needs its own stop condition.
            /// </summary>
            private long masterId;

            private TextValue note;

            /// <summary>
            /// A stored string. Changing Name does not update it.
            /// </summary>
            private string reverse;

            /// <summary>
            /// The fsId and anId columns are int. Values past int range will not fit, unlike the
            /// long IDs elsewhere.
            /// </summary>
            private int fsId;

            /// <summary>
            /// Also an int, so it shares fsId's limit of 2,147,483,647.
            /// </summary>
            private int anId;

            private double utcModDate;

            #endregion
            #region Properties

            [DbField("PlaceID")]
            public long PlaceId
            {
                get
                {
                    return this.placeId;
                }
                set
                {
                    this.placeId = value;
                }
            }

            [DbField("PlaceType")]
            public long PlaceType
            {
                get
                {
                    return this.placeType;
                }
                set
                {
                    this.placeType = value;
                }
            }

            [DbField("Name")]
            public string Name
            {
                get
                {
                    return this.name;
                }
                set
                {
                    this.name = value;
                }
            }

            [DbField("Abbrev")]
            public string Abbrev
            {
                get
                {
                    return this.abbrev;
                }
                set
                {
                    this.abbrev = value;
                }
            }

            [DbField("Normalized")]
            public string Normalized
            {
                get
                {
                    return this.normalized;
                }
                set
                {
                    this.normalized = value;
                }
            }

            [DbField("Latitude")]
            public long Latitude
            {
                get
                {
                    return this.latitude;
                }
                set
                {
                    this.latitude = value;
                }
            }

            [DbField("Longitude")]
            public long Longitude
            {
                get
                {
                    return this.longitude;
                }
                set
                {
                    this.longitude = value;
                }
            }

            [DbField("LatLongExact")]
            public long LatLongExact
            {
                get
                {
                    return this.latLongExact;
                }
                set
                {
                    this.latLongExact = value;
                }
            }

            [DbField("MasterID")]
            public long MasterId
            {
                get
                {
                    return this.masterId;
                }
                set
                {
                    this.masterId = value;
                }
            }

            [DbField("Note")]
            public TextValue Note
            {
                get
                {
                    return this.note;
                }
                set
                {
                    this.note = value;
                }
            }

            [DbField("Reverse")]
            public string Reverse
            {
                get
                {
                    return this.reverse;
                }
                set
                {
                    this.reverse = value;
                }
            }

            /// <summary>
            /// The string is fsID with a capital D, while ExternalRef's fallback string is fsId;
            /// the two are different strings.
            /// </summary>
            [DbField("fsID")]
            public int FsId
            {
                get
                {
                    return this.fsId;
                }
                set
                {
                    this.fsId = value;
                }
            }

            /// <summary>
            /// Likewise, anID here differs from the anId string on ExternalLink.
            /// </summary>
            [DbField("anID")]
            public int AnId
            {
                get
                {
                    return this.anId;
                }
                set
                {
                    this.anId = value;
                }
            }

            [DbField("UTCModDate")]
            public double UtcModDate
            {
                get
                {
                    return this.utcModDate;
                }
                set
                {
                    this.utcModDate = value;
                }
            }

            #endregion
            #region Fields

            /// <summary>
            /// Internal static; GetPlace casts it.
            /// </summary>
            internal static object placeInstance;

            #endregion
            #region Methods

            /// <summary>
            /// Reads the internal static placeInstance, which other types in the assembly can
            /// assign.
            /// </summary>
            internal static bool IsPlaceMissing()
            {
                return DataContext.Place.placeInstance == null;
            }

            /// <summary>
            /// Returns null while IsPlaceMissing is true.
            /// </summary>
            internal static DataContext.Place GetPlace()
            {
                // A non-null value that is not a Place makes the cast throw InvalidCastException.
                return (DataContext.Place)DataContext.Place.placeInstance;
            }
            #endregion
            /// <summary>
            /// Calls the startup routine directly, since there is no InitPlace. It runs on every
            /// construction.
            /// </summary>
            public Place()
            {
                // The call is made inline, so work added to the Init methods of other classes does
                // not reach Place.
                Startup.Bootstrapper.cwdq();
            }
        }

        /// <summary>
        /// One research log item, tied to a log and an owner. It has no UTCModDate column, unlike
        /// the other classes here.
        /// </summary>
        public class ResearchLog
        {
            #region Fields

            /// <summary>
            /// Keys the item. The property that reads it accepts two column names.
            /// </summary>
            private long itemId;

            /// <summary>
            /// A plain long that groups items under one log.
            /// </summary>
            private long logId;

            /// <summary>
            /// The only date on this class, a number with no text version beside it.
            /// </summary>
            private long sortDate;

            private string refNumber;

            /// <summary>
            /// Repository, Goal, Source and Result are all TextValue.
            /// </summary>
            private TextValue repository;

            private TextValue goal;

            private TextValue source;

            private TextValue result;

            /// <summary>
            /// OwnerId and OwnerType name the owner, as they do on the link classes.
            /// </summary>
            private long ownerId;

            private long ownerType;

            #endregion
            #region Properties

            /// <summary>
            /// Accepts ItemID or LinkID.
            /// </summary>
            [DbField(new string[] { "ItemID", "LinkID" })]
            public long ItemId
            {
                get
                {
                    return this.itemId;
                }
                set
                {
                    this.itemId = value;
                }
            }

            /// <summary>
            /// Accepts LogID or TaskID, so a log item can map onto a task-keyed table.
            /// </summary>
            [DbField(new string[] { "LogID", "TaskID" })]
            public long LogId
            {
                get
                {
                    return this.logId;
                }
                set
                {
                    this.logId = value;
                }
            }

            [DbField("SortDate")]
            public long SortDate
            {
                get
                {
                    return this.sortDate;
                }
                set
                {
                    this.sortDate = value;
                }
            }

            [DbField("RefNumber")]
            public string RefNumber
            {
                get
                {
                    return this.refNumber;
                }
                set
                {
                    this.refNumber = value;
                }
            }

            [DbField("Repository")]
            public TextValue Repository
            {
                get
                {
                    return this.repository;
                }
                set
                {
                    this.repository = value;
                }
            }

            [DbField("Goal")]
            public TextValue Goal
            {
                get
                {
                    return this.goal;
                }
                set
                {
                    this.goal = value;
                }
            }

            /// <summary>
            /// Inside ResearchLog the simple name Source means this property, not
            /// DataContext.Source; code here must qualify the class.
            /// </summary>
            [DbField("Source")]
            public TextValue Source
            {
                get
                {
                    return this.source;
                }
                set
                {
                    this.source = value;
                }
            }

            [DbField("Result")]
            public TextValue Result
            {
                get
                {
                    return this.result;
                }
                set
                {
                    this.result = value;
                }
            }

            [DbField("OwnerID")]
            public long OwnerId
            {
                get
                {
                    return this.ownerId;
                }
                set
                {
                    this.ownerId = value;
                }
            }

            [DbField("OwnerType")]
            public long OwnerType
            {
                get
                {
                    return this.ownerType;
                }
                set
                {
                    this.ownerType = value;
                }
            }

            #endregion
            #region Fields

            /// <summary>
            /// Private; it is read only through the two methods below.
            /// </summary>
            private static object researchLogInstance;

            #endregion
            #region Methods

            /// <summary>
            /// Reads a private static field, so only code inside ResearchLog can change the answer.
            /// </summary>
            internal static bool IsResearchLogMissing()
            {
                return DataContext.ResearchLog.researchLogInstance == null;
            }

            /// <summary>
            /// Returns null while IsResearchLogMissing is true.
            /// </summary>
            internal static DataContext.ResearchLog GetResearchLog()
            {
                // A non-null value that is not a ResearchLog makes the cast throw
                // InvalidCastException.
                return (DataContext.ResearchLog)DataContext.ResearchLog.researchLogInstance;
            }
            #endregion
            /// <summary>
            /// Runs InitResearchLog on every construction.
            /// </summary>
            public ResearchLog()
            {
                // Runs once per ResearchLog built.
                DataContext.ResearchLog.InitResearchLog();
            }
            #region Methods

            internal static void InitResearchLog()
            {
                Startup.Bootstrapper.cwdq();
            }
            #endregion
        }

        /// <summary>
        /// One research task. It has three text dates, each paired with a numeric sort date, and an
        /// Exclude flag.
        /// </summary>
        public class Task
        {
            #region Fields

            /// <summary>
            /// Keys the task. ResearchLog.LogId accepts a TaskID column as well.
            /// </summary>
            private long taskId;

            /// <summary>
            /// A long code with no meaning assigned here.
            /// </summary>
            private long taskType;

            private long ownerId;

            private long ownerType;

            private string refNumber;

            /// <summary>
            /// Inside Task the simple name Name means this property, not DataContext.Name.
            /// </summary>
            private string name;

            /// <summary>
            /// Status and Priority are longs with no range check.
            /// </summary>
            private long status;

            private long priority;

            /// <summary>
            /// Date1 to Date3 pair by number with SortDate1 to SortDate3. Setting only the text
            /// leaves ordering on the old value.
            /// </summary>
            private string date1;

            private string date2;

            private string date3;

            /// <summary>
            /// SortDate1 pairs with Date1, and the other two pairs match by number in the same way.
            /// </summary>
            private long sortDate1;

            private long sortDate2;

            private long sortDate3;

            /// <summary>
            /// A string with no path handling in this class.
            /// </summary>
            private string filename;

            /// <summary>
            /// Details and Results are TextValue, unlike Event.Details, which is a string.
            /// </summary>
            private TextValue details;

            private TextValue results;

            private double utcModDate;

            /// <summary>
            /// A bool, declared after UtcModDate.
            /// </summary>
            private bool exclude;

            #endregion
            #region Properties

            [DbField("TaskID")]
            public long TaskId
            {
                get
                {
                    return this.taskId;
                }
                set
                {
                    this.taskId = value;
                }
            }

            [DbField("TaskType")]
            public long TaskType
            {
                get
                {
                    return this.taskType;
                }
                set
                {
                    this.taskType = value;
                }
            }

            [DbField("OwnerID")]
            public long OwnerId
            {
                get
                {
                    return this.ownerId;
                }
                set
                {
                    this.ownerId = value;
                }
            }

            [DbField("OwnerType")]
            public long OwnerType
            {
                get
                {
                    return this.ownerType;
                }
                set
                {
                    this.ownerType = value;
                }
            }

            [DbField("RefNumber")]
            public string RefNumber
            {
                get
                {
                    return this.refNumber;
                }
                set
                {
                    this.refNumber = value;
                }
            }

            [DbField("Name")]
            public string Name
            {
                get
                {
                    return this.name;
                }
                set
                {
                    this.name = value;
                }
            }

            [DbField("Status")]
            public long Status
            {
                get
                {
                    return this.status;
                }
                set
                {
                    this.status = value;
                }
            }

            [DbField("Priority")]
            public long Priority
            {
                get
                {
                    return this.priority;
                }
                set
                {
                    this.priority = value;
                }
            }

            [DbField("Date1")]
            public string Date1
            {
                get
                {
                    return this.date1;
                }
                set
                {
                    this.date1 = value;
                }
            }

            [DbField("Date2")]
            public string Date2
            {
                get
                {
                    return this.date2;
                }
                set
                {
                    this.date2 = value;
                }
            }

            [DbField("Date3")]
            public string Date3
            {
                get
                {
                    return this.date3;
                }
                set
                {
                    this.date3 = value;
                }
            }

            [DbField("SortDate1")]
            public long SortDate1
            {
                get
                {
                    return this.sortDate1;
                }
                set
                {
                    this.sortDate1 = value;
                }
            }

            [DbField("SortDate2")]
            public long SortDate2
            {
                get
                {
                    return this.sortDate2;
                }
                set
                {
                    this.sortDate2 = value;
                }
            }

            [DbField("SortDate3")]
            public long SortDate3
            {
                get
                {
                    return this.sortDate3;
                }
                set
                {
                    this.sortDate3 = value;
                }
            }

            [DbField("Filename")]
            public string Filename
            {
                get
                {
                    return this.filename;
                }
                set
                {
                    this.filename = value;
                }
            }

            [DbField("Details")]
            public TextValue Details
            {
                get
                {
                    return this.details;
                }
                set
                {
                    this.details = value;
                }
            }

            [DbField("Results")]
            public TextValue Results
            {
                get
                {
                    return this.results;
                }
                set
                {
                    this.results = value;
                }
            }

            [DbField("UTCModDate")]
            public double UtcModDate
            {
                get
                {
                    return this.utcModDate;
                }
                set
                {
                    this.utcModDate = value;
                }
            }

            /// <summary>
            /// A bool, so only included or excluded can be stored.
            /// </summary>
            [DbField("Exclude")]
            public bool Exclude
            {
                get
                {
                    return this.exclude;
                }
                set
                {
                    this.exclude = value;
                }
            }

            #endregion
            #region Fields

            /// <summary>
            /// Internal static; GetTask casts it.
            /// </summary>
            internal static object taskInstance;

            #endregion
            #region Methods

            /// <summary>
            /// Reads the internal static taskInstance, which other types in the assembly can
            /// assign.
            /// </summary>
            internal static bool IsTaskMissing()
            {
                return DataContext.Task.taskInstance == null;
            }

            /// <summary>
            /// Returns null while IsTaskMissing is true.
            /// </summary>
            internal static DataContext.Task GetTask()
            {
                // A non-null value that is not a DataContext.Task makes the cast throw
                // InvalidCastException.
                return (DataContext.Task)DataContext.Task.taskInstance;
            }
            #endregion
            /// <summary>
            /// Runs InitTask on every construction.
            /// </summary>
            public Task()
            {
                // Inside DataContext the simple name Task means this class. Code that also needs
                // System.Threading.Tasks.Task would have to qualify one of them.
                DataContext.Task.InitTask();
            }
            #region Methods

            internal static void InitTask()
            {
                Startup.Bootstrapper.cwdq();
            }
            #endregion
        }

        /// <summary>
        /// One role that can be played in an event of the given EventType, with its own sentence
        /// text.
        /// </summary>
        public class Role
        {
            #region Fields

            /// <summary>
            /// Keys the role row.
            /// </summary>
            private long roleId;

            private string roleName;

            /// <summary>
            /// Ties the role to a kind of event by number, using the same type as Event.EventType.
            /// </summary>
            private long eventType;

            /// <summary>
            /// A long code with no meaning assigned here.
            /// </summary>
            private long roleType;

            /// <summary>
            /// The sentence text for this role, stored on the role row.
            /// </summary>
            private string sentence;

            private double utcModDate;

            #endregion
            #region Properties

            [DbField("RoleID")]
            public long RoleId
            {
                get
                {
                    return this.roleId;
                }
                set
                {
                    this.roleId = value;
                }
            }

            [DbField("RoleName")]
            public string RoleName
            {
                get
                {
                    return this.roleName;
                }
                set
                {
                    this.roleName = value;
                }
            }

            [DbField("EventType")]
            public long EventType
            {
                get
                {
                    return this.eventType;
                }
                set
                {
                    this.eventType = value;
                }
            }

            [DbField("RoleType")]
            public long RoleType
            {
                get
                {
                    return this.roleType;
                }
                set
                {
                    this.roleType = value;
                }
            }

            [DbField("Sentence")]
            public string Sentence
            {
                get
                {
                    return this.sentence;
                }
                set
                {
                    this.sentence = value;
                }
            }

            [DbField("UTCModDate")]
            public double UtcModDate
            {
                get
                {
                    return this.utcModDate;
                }
                set
                {
                    this.utcModDate = value;
                }
            }

            #endregion
            #region Fields

            /// <summary>
            /// Private; it is read only through the two methods below.
            /// </summary>
            private static object roleInstance;

            #endregion
            #region Methods

            /// <summary>
            /// Reads a private static field, so only code inside Role can change the answer.
            /// </summary>
            internal static bool IsRoleMissing()
            {
                return DataContext.Role.roleInstance == null;
            }

            /// <summary>
            /// Returns null while IsRoleMissing is true.
            /// </summary>
            internal static DataContext.Role GetRole()
            {
                // A non-null value that is not a Role makes the cast throw InvalidCastException.
                return (DataContext.Role)DataContext.Role.roleInstance;
            }
            #endregion
            /// <summary>
            /// Runs InitRole on every construction.
            /// </summary>
            public Role()
            {
                // Runs once per Role built.
                DataContext.Role.InitRole();
            }
            #region Methods

            internal static void InitRole()
            {
                Startup.Bootstrapper.cwdq();
            }
            #endregion
        }

        /// <summary>
        /// One source row. TemplateID names a SourceTemplate, and Fields holds the values for that
        /// template's fields as a single string.
        /// </summary>
        public class Source
        {
            #region Fields

            /// <summary>
            /// The number that Citation.SourceId holds to point at this source.
            /// </summary>
            private long sourceId;

            private string name;

            private string refNumber;

            /// <summary>
            /// ActualText and Comments are TextValue, while Name and RefNumber are strings.
            /// </summary>
            private TextValue actualText;

            private TextValue comments;

            /// <summary>
            /// A long, so values other than 0 and 1 are stored as given.
            /// </summary>
            private long isPrivate;

            /// <summary>
            /// Stores SourceTemplate.TemplateId by number only.
            /// </summary>
            private long templateId;

            /// <summary>
            /// An opaque string. Nothing here checks it against the template's FieldDefs.
            /// </summary>
            private string fields;

            private double utcModDate;

            #endregion
            #region Properties

            [DbField("SourceID")]
            public long SourceId
            {
                get
                {
                    return this.sourceId;
                }
                set
                {
                    this.sourceId = value;
                }
            }

            [DbField("Name")]
            public string Name
            {
                get
                {
                    return this.name;
                }
                set
                {
                    this.name = value;
                }
            }

            [DbField("RefNumber")]
            public string RefNumber
            {
                get
                {
                    return this.refNumber;
                }
                set
                {
                    this.refNumber = value;
                }
            }

            [DbField("ActualText")]
            public TextValue ActualText
            {
                get
                {
                    return this.actualText;
                }
                set
                {
                    this.actualText = value;
                }
            }

            [DbField("Comments")]
            public TextValue Comments
            {
                get
                {
                    return this.comments;
                }
                set
                {
                    this.comments = value;
                }
            }

            [DbField("IsPrivate")]
            public long IsPrivate
            {
                get
                {
                    return this.isPrivate;
                }
                set
                {
                    this.isPrivate = value;
                }
            }

            [DbField("TemplateID")]
            public long TemplateId
            {
                get
                {
                    return this.templateId;
                }
                set
                {
                    this.templateId = value;
                }
            }

            [DbField("Fields")]
            public string Fields
            {
                get
                {
                    return this.fields;
                }
                set
                {
                    this.fields = value;
                }
            }

            [DbField("UTCModDate")]
            public double UtcModDate
            {
                get
                {
                    return this.utcModDate;
                }
                set
                {
                    this.utcModDate = value;
                }
            }

            #endregion
            #region Fields

            /// <summary>
            /// Private; it is read only through the two methods below.
            /// </summary>
            private static object sourceInstance;

            #endregion
            #region Methods

            /// <summary>
            /// Reads a private static field, so only code inside Source can change the answer.
            /// </summary>
            internal static bool IsSourceMissing()
            {
                return DataContext.Source.sourceInstance == null;
            }

            /// <summary>
            /// Returns null while IsSourceMissing is true.
            /// </summary>
            internal static DataContext.Source GetSource()
            {
                // A non-null value that is not a Source makes the cast throw InvalidCastException.
                return (DataContext.Source)DataContext.Source.sourceInstance;
            }
            #endregion
            /// <summary>
            /// Runs InitSource on every construction.
            /// </summary>
            public Source()
            {
                // Runs once per Source built.
                DataContext.Source.InitSource();
            }
            #region Methods

            internal static void InitSource()
            {
                Startup.Bootstrapper.cwdq();
            }
            #endregion
        }

        /// <summary>
        /// One source template. Its footnote, short footnote and bibliography are strings here,
        /// while Citation holds TextValue versions.
        /// </summary>
        public class SourceTemplate
        {
            #region Fields

            /// <summary>
            /// The number that Source.TemplateId holds.
            /// </summary>
            private long templateId;

            private string name;

            /// <summary>
            /// A plain string, unlike the TextValue description on MediaLink and Media2.
            /// </summary>
            private string description;

            /// <summary>
            /// Favorite is a long, not a bool.
            /// </summary>
            private long favorite;

            /// <summary>
            /// A free-text string with no fixed set of values here.
            /// </summary>
            private string category;

            /// <summary>
            /// A plain string, so copying it to Citation.Footnote means moving from string to
            /// TextValue.
            /// </summary>
            private string footnote;

            private string shortFootnote;

            private string bibliography;

            /// <summary>
            /// A single string. Source.Fields is read against it.
            /// </summary>
            private string fieldDefs;

            private double utcModDate;

            #endregion
            #region Properties

            [DbField("TemplateID")]
            public long TemplateId
            {
                get
                {
                    return this.templateId;
                }
                set
                {
                    this.templateId = value;
                }
            }

            [DbField("Name")]
            public string Name
            {
                get
                {
                    return this.name;
                }
                set
                {
                    this.name = value;
                }
            }

            [DbField("Description")]
            public string Description
            {
                get
                {
                    return this.description;
                }
                set
                {
                    this.description = value;
                }
            }

            [DbField("Favorite")]
            public long Favorite
            {
                get
                {
                    return this.favorite;
                }
                set
                {
                    this.favorite = value;
                }
            }

            [DbField("Category")]
            public string Category
            {
                get
                {
                    return this.category;
                }
                set
                {
                    this.category = value;
                }
            }

            [DbField("Footnote")]
            public string Footnote
            {
                get
                {
                    return this.footnote;
                }
                set
                {
                    this.footnote = value;
                }
            }

            [DbField("ShortFootnote")]
            public string ShortFootnote
            {
                get
                {
                    return this.shortFootnote;
                }
                set
                {
                    this.shortFootnote = value;
                }
            }

            [DbField("Bibliography")]
            public string Bibliography
            {
                get
                {
                    return this.bibliography;
                }
                set
                {
                    this.bibliography = value;
                }
            }

            [DbField("FieldDefs")]
            public string FieldDefs
            {
                get
                {
                    return this.fieldDefs;
                }
                set
                {
                    this.fieldDefs = value;
                }
            }

            [DbField("UTCModDate")]
            public double UtcModDate
            {
                get
                {
                    return this.utcModDate;
                }
                set
                {
                    this.utcModDate = value;
                }
            }

            #endregion
            #region Fields

            /// <summary>
            /// Private; it is read only through the two methods below.
            /// </summary>
            private static object sourceTemplateInstance;

            #endregion
            #region Methods

            /// <summary>
            /// Reads a private static field, so only code inside SourceTemplate can change the
            /// answer.
            /// </summary>
            internal static bool IsSourceTemplateMissing()
            {
                return DataContext.SourceTemplate.sourceTemplateInstance == null;
            }

            /// <summary>
            /// Returns null while IsSourceTemplateMissing is true.
            /// </summary>
            internal static DataContext.SourceTemplate GetSourceTemplate()
            {
                // A non-null value that is not a SourceTemplate makes the cast throw
                // InvalidCastException.
                return (DataContext.SourceTemplate)DataContext.SourceTemplate.sourceTemplateInstance;
            }
            #endregion
            /// <summary>
            /// Calls the startup routine directly, since there is no InitSourceTemplate. It runs on
            /// every construction.
            /// </summary>
            public SourceTemplate()
            {
                // The call is made inline, as in FactType, Family and Place, so any change to
                // startup work must cover these constructors too.
                Startup.Bootstrapper.cwdq();
            }
        }

        /// <summary>
        /// One link from an owner record to a URL, with its own LinkType and name.
        /// </summary>
        public class WebLink
        {
            #region Fields

            /// <summary>
            /// Keys the row, using the LinkID column string shared with the other link classes.
            /// </summary>
            private long linkId;

            private long ownerType;

            private long ownerId;

            /// <summary>
            /// A long code with no meaning assigned here.
            /// </summary>
            private long linkType;

            private string name;

            /// <summary>
            /// A string with no parsing, so any text is stored as given.
            /// </summary>
            private string url;

            private TextValue note;

            private double utcModDate;

            #endregion
            #region Properties

            [DbField("LinkID")]
            public long LinkId
            {
                get
                {
                    return this.linkId;
                }
                set
                {
                    this.linkId = value;
                }
            }

            [DbField("OwnerType")]
            public long OwnerType
            {
                get
                {
                    return this.ownerType;
                }
                set
                {
                    this.ownerType = value;
                }
            }

            [DbField("OwnerID")]
            public long OwnerId
            {
                get
                {
                    return this.ownerId;
                }
                set
                {
                    this.ownerId = value;
                }
            }

            [DbField("LinkType")]
            public long LinkType
            {
                get
                {
                    return this.linkType;
                }
                set
                {
                    this.linkType = value;
                }
            }

            [DbField("Name")]
            public string Name
            {
                get
                {
                    return this.name;
                }
                set
                {
                    this.name = value;
                }
            }

            [DbField("URL")]
            public string URL
            {
                get
                {
                    return this.url;
                }
                set
                {
                    this.url = value;
                }
            }

            [DbField("Note")]
            public TextValue Note
            {
                get
                {
                    return this.note;
                }
                set
                {
                    this.note = value;
                }
            }

            [DbField("UTCModDate")]
            public double UtcModDate
            {
                get
                {
                    return this.utcModDate;
                }
                set
                {
                    this.utcModDate = value;
                }
            }

            #endregion
            #region Fields

            /// <summary>
            /// Internal static; GetWebLink casts it.
            /// </summary>
            internal static object webLinkInstance;

            #endregion
            #region Methods

            /// <summary>
            /// Reads the internal static webLinkInstance, which other types in the assembly can
            /// assign.
            /// </summary>
            internal static bool IsWebLinkMissing()
            {
                return DataContext.WebLink.webLinkInstance == null;
            }

            /// <summary>
            /// Returns null while IsWebLinkMissing is true.
            /// </summary>
            internal static DataContext.WebLink GetWebLink()
            {
                // A non-null value that is not a WebLink makes the cast throw
                // InvalidCastException.
                return (DataContext.WebLink)DataContext.WebLink.webLinkInstance;
            }
            #endregion
            /// <summary>
            /// Runs InitWebLink on every construction.
            /// </summary>
            public WebLink()
            {
                // Runs once per WebLink built.
                DataContext.WebLink.InitWebLink();
            }
            #region Methods

            internal static void InitWebLink()
            {
                Startup.Bootstrapper.cwdq();
            }
            #endregion
        }

        /// <summary>
        /// One witness to an event. PersonID names the person, and the name parts are stored on the
        /// row itself, so they are held even without a linked person.
        /// </summary>
        public class Witness2
        {
            #region Fields

            private long witnessId;

            /// <summary>
            /// Stores Event.EventId by number.
            /// </summary>
            private long eventId;

            /// <summary>
            /// 0 on a new witness until PersonId is set; the name fields below can still hold text.
            /// </summary>
            private long personId;

            /// <summary>
            /// A long that stays as set; the class does not renumber other witnesses.
            /// </summary>
            private long witnessOrder;

            /// <summary>
            /// Role is a long here, while Role is also the name of a class in this file. Inside
            /// Witness2 the simple name Role means this property.
            /// </summary>
            private long role;

            private string sentence;

            private TextValue note;

            /// <summary>
            /// Given, Surname, Prefix and Suffix have no MP copies here, unlike Name.
            /// </summary>
            private string given;

            private string surname;

            private string prefix;

            private string suffix;

            private double utcModDate;

            #endregion
            #region Properties

            [DbField("WitnessID")]
            public long WitnessId
            {
                get
                {
                    return this.witnessId;
                }
                set
                {
                    this.witnessId = value;
                }
            }

            [DbField("EventID")]
            public long EventId
            {
                get
                {
                    return this.eventId;
                }
                set
                {
                    this.eventId = value;
                }
            }

            [DbField("PersonID")]
            public long PersonId
            {
                get
                {
                    return this.personId;
                }
                set
                {
                    this.personId = value;
                }
            }

            [DbField("WitnessOrder")]
            public long WitnessOrder
            {
                get
                {
                    return this.witnessOrder;
                }
                set
                {
                    this.witnessOrder = value;
                }
            }

            /// <summary>
            /// The property type is long, so assigning a DataContext.Role object to it does not
            /// compile.
            /// </summary>
            [DbField("Role")]
            public long Role
            {
                get
                {
                    return this.role;
                }
                set
                {
                    this.role = value;
                }
            }

            [DbField("Sentence")]
            public string Sentence
            {
                get
                {
                    return this.sentence;
                }
                set
                {
                    this.sentence = value;
                }
            }

            [DbField("Note")]
            public TextValue Note
            {
                get
                {
                    return this.note;
                }
                set
                {
                    this.note = value;
                }
            }

            [DbField("Given")]
            public string Given
            {
                get
                {
                    return this.given;
                }
                set
                {
                    this.given = value;
                }
            }

            [DbField("Surname")]
            public string Surname
            {
                get
                {
                    return this.surname;
                }
                set
                {
                    this.surname = value;
                }
            }

            [DbField("Prefix")]
            public string Prefix
            {
                get
                {
                    return this.prefix;
                }
                set
                {
                    this.prefix = value;
                }
            }

            [DbField("Suffix")]
            public string Suffix
            {
                get
                {
                    return this.suffix;
                }
                set
                {
                    this.suffix = value;
                }
            }

            [DbField("UTCModDate")]
            public double UtcModDate
            {
                get
                {
                    return this.utcModDate;
                }
                set
                {
                    this.utcModDate = value;
                }
            }

            #endregion
            #region Fields

            /// <summary>
            /// Internal static. The field is named witnessInstance, while the class is Witness2.
            /// </summary>
            internal static object witnessInstance;

            #endregion
            #region Methods

            /// <summary>
            /// Reads the internal static witnessInstance, which other types in the assembly can
            /// assign.
            /// </summary>
            internal static bool IsWitnessMissing()
            {
                return DataContext.Witness2.witnessInstance == null;
            }

            /// <summary>
            /// Named GetWitness but returns Witness2. Returns null while the field is null.
            /// </summary>
            internal static DataContext.Witness2 GetWitness()
            {
                // A non-null value that is not a Witness2 makes the cast throw
                // InvalidCastException.
                return (DataContext.Witness2)DataContext.Witness2.witnessInstance;
            }
            #endregion
            /// <summary>
            /// Runs InitWitness on every construction.
            /// </summary>
            public Witness2()
            {
                // Runs once per Witness2 built.
                DataContext.Witness2.InitWitness();
            }
            #region Methods

            internal static void InitWitness()
            {
                Startup.Bootstrapper.cwdq();
            }
            #endregion
        }
        #endregion

        #region Fields

        /// <summary>
        /// Typed as object; GetContext casts it.
        /// </summary>
        private static object contextInstance;

        #endregion
        #region Methods

        /// <summary>
        /// Reads the private static contextInstance, so only DataContext's own code can change the
        /// answer.
        /// </summary>
        internal static bool IsContextMissing()
        {
            return DataContext.contextInstance == null;
        }

        /// <summary>
        /// Returns null while IsContextMissing is true. Throws InvalidCastException if the field
        /// holds a non-DataContext object.
        /// </summary>
        internal static DataContext GetContext()
        {
            // Returns the stored reference itself, so every caller shares one DataContext object.
            return (DataContext)DataContext.contextInstance;
        }
        #endregion

        /// <summary>
        /// Runs InitContext on every construction.
        /// </summary>
        public DataContext()
        {
            // DataContext has no instance fields, so constructing one does nothing beyond the
            // startup call.
            DataContext.InitContext();
        }

        /// <summary>
        /// Same startup call as the nested classes make.
        /// </summary>
        internal static void InitContext()
        {
            // Creating a DataContext and then several records makes one startup call for each
            // object.
            Startup.Bootstrapper.cwdq();
        }
    }
}
