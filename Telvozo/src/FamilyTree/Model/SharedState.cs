/*
 * Defines in-memory row types for a family-tree store: one nested class per record kind
 * (addresses, child links, events, families, people, links, media, places, tasks, sources and
 * event types). The DbField attribute on each property names the column that the property's value
 * pairs with. Each constructor, including SharedState's own, calls Startup.Bootstrapper.cwdq()
 * before the object is returned. Each class also holds one static object field, with a null check
 * and a cast getter. The row types share no state with one another; their only common dependency
 * is the cwdq call.
 */
using System;
using App.Values;
using Telvozo.MyFamilyTree;

namespace FamilyTree.Model
{
    /// <summary>
    /// Outer holder for the nested row types. Its own constructor and static members follow the
    /// same pattern as each nested class: the constructor calls cwdq, and the static slot has a
    /// null test and a typed getter.
    /// </summary>
    internal class SharedState
    {
        /// <summary>
        /// Declared as object, not SharedState, so the getter below has to cast. Nothing in this
        /// class writes to it, so it holds whatever value it is given elsewhere, or null.
        /// </summary>
        private static object sharedInstance;

        /// <summary>
        /// The constructor sets no fields. Its only effect is the cwdq call made through
        /// EnsureSharedStateLoaded, which runs every time an instance is created.
        /// </summary>
        public SharedState()
        {
            EnsureSharedStateLoaded();
        }

        /// <summary>
        /// Static, so callers can trigger the cwdq call without creating an instance. The
        /// constructor uses it the same way.
        /// </summary>
        internal static void EnsureSharedStateLoaded()
        {
            Startup.Bootstrapper.cwdq();
        }

        /// <summary>
        /// Reference test only. It reports true until some code assigns sharedInstance and false
        /// afterwards, no matter what type the stored object has.
        /// </summary>
        internal static bool IsSharedInstanceNull()
        {
            return sharedInstance == null;
        }

        /// <summary>
        /// This is an explicit reference cast. A null field gives back null rather than throwing.
        /// An object of any type other than SharedState throws InvalidCastException, so check
        /// IsSharedInstanceNull first if null matters to the caller.
        /// </summary>
        internal static SharedState GetSharedInstance()
        {
            return (SharedState)sharedInstance;
        }

        // Address table
        internal class Address
        {
            /// <summary>
            /// The backing fields start at default values: 0m for addressId and null for the
            /// strings. A new Address keeps these until its setters run.
            /// </summary>
            private decimal addressId;
            private string addressType;
            private string name;
            private string details;
            /// <summary>
            /// This is a static slot shared by every Address, not per-row data. It is read only
            /// through IsAddressInstanceNull and GetAddressInstance.
            /// </summary>
            private static object addressInstance;

            /// <summary>
            /// The attribute takes an array of column names; every property here passes a single
            /// name. The column text is what links a property to its column, and it often differs
            /// from the property name, so renaming a property leaves the mapping string untouched.
            /// </summary>
            [DbField(new[] { "ADDRESSID" })]
            public decimal AddressId
            {
                get { return addressId; }
                set { addressId = value; }
            }

            [DbField(new[] { "ADDRTYPE" })]
            public string AddressType
            {
                get { return addressType; }
                set { addressType = value; }
            }

            [DbField(new[] { "NAME" })]
            public string Name
            {
                get { return name; }
                set { name = value; }
            }

            /// <summary>
            /// The Details property pairs with the ADDRESS column, not a DETAILS column. Keep the
            /// attribute string as it is when editing.
            /// </summary>
            [DbField(new[] { "ADDRESS" })]
            public string Details
            {
                get { return details; }
                set { details = value; }
            }

            /// <summary>
            /// Creating an Address runs cwdq before the caller gets the object back. Every new row,
            /// such as each one built while loading many addresses, repeats that call.
            /// </summary>
            public Address()
            {
                EnsureAddressLoaded();
            }

            internal static bool IsAddressInstanceNull()
            {
                return addressInstance == null;
            }

            /// <summary>
            /// The cast behaves like the outer getter: null passes through, and an object that is
            /// not an Address throws InvalidCastException.
            /// </summary>
            internal static Address GetAddressInstance()
            {
                return (Address)addressInstance;
            }

            /// <summary>
            /// Forwards straight to cwdq. The Address constructor reaches cwdq only through this
            /// method.
            /// </summary>
            internal static void EnsureAddressLoaded()
            {
                Startup.Bootstrapper.cwdq();
            }
        }

        // Child (person - family child link)
        internal class Child
        {
            /// <summary>
            /// All four values are decimals defaulting to 0m. ChildId and FamilyId hold the two
            /// identifiers this row joins; their values are not checked here.
            /// </summary>
            private decimal childId;
            private decimal familyId;
            private decimal relation;
            private decimal childOrder;

            /// <summary>
            /// Unlike the Address slot, this one is internal rather than private. Any code in the
            /// assembly can assign it directly, and IsChildInstanceNull and GetChildInstance then
            /// report that value.
            /// </summary>
            internal static object childInstance;

            [DbField(new[] { "CHILDID" })]
            public decimal ChildId
            {
                get { return childId; }
                set { childId = value; }
            }

            [DbField(new[] { "FAMILYID" })]
            public decimal FamilyId
            {
                get { return familyId; }
                set { familyId = value; }
            }

            [DbField(new[] { "RELATION" })]
            public decimal Relation
            {
                get { return relation; }
                set { relation = value; }
            }

            /// <summary>
            /// Kept as decimal like every numeric column in these classes. No range or uniqueness
            /// is enforced by the setter.
            /// </summary>
            [DbField(new[] { "CHILDORDER" })]
            public decimal ChildOrder
            {
                get { return childOrder; }
                set { childOrder = value; }
            }

            /// <summary>
            /// Like the other row constructors, it only triggers cwdq, here through
            /// EnsureChildLoaded. It sets no fields.
            /// </summary>
            public Child()
            {
                EnsureChildLoaded();
            }

            internal static bool IsChildInstanceNull()
            {
                return childInstance == null;
            }

            /// <summary>
            /// Returns null when childInstance is null. Throws InvalidCastException if code
            /// elsewhere stored a non-Child object there.
            /// </summary>
            internal static Child GetChildInstance()
            {
                return (Child)childInstance;
            }

            internal static void EnsureChildLoaded()
            {
                Startup.Bootstrapper.cwdq();
            }
        }

        // Event (life/other events/facts)
        internal class Event
        {
            /// <summary>
            /// OwnerType is a string while OwnerId is a decimal, so an owner is identified by the
            /// pair, not by OwnerId alone. Nothing here checks that the pair is consistent.
            /// </summary>
            private decimal eventId;
            private decimal eventType;
            private string ownerType;
            private decimal ownerId;
            private decimal familyId;
            private decimal placeId;
            private string placeType;
            /// <summary>
            /// The date and sortDate values are plain strings, not DateTime, so no parsing or
            /// validation happens when they are set. Any ordering by SortDate is a string
            /// comparison unless the caller converts it first.
            /// </summary>
            private string date;
            private string sortDate;
            private bool isPrimary;
            private bool isPrivate;
            private decimal status;
            private string details;
            /// <summary>
            /// TextValue comes from App.Values. Its field starts as null, so code that reads Note
            /// must allow for a missing value.
            /// </summary>
            private TextValue note;

            /// <summary>
            /// Private static slot, reachable only through the two static accessors below.
            /// </summary>
            private static object eventInstance;

            [DbField(new[] { "EVENTID" })]
            public decimal EventId
            {
                get { return eventId; }
                set { eventId = value; }
            }

            [DbField(new[] { "EVENTTYPE" })]
            public decimal EventType
            {
                get { return eventType; }
                set { eventType = value; }
            }

            [DbField(new[] { "OWNERTYPE" })]
            public string OwnerType
            {
                get { return ownerType; }
                set { ownerType = value; }
            }

            [DbField(new[] { "OWNERID" })]
            public decimal OwnerId
            {
                get { return ownerId; }
                set { ownerId = value; }
            }

            [DbField(new[] { "FAMILYID" })]
            public decimal FamilyId
            {
                get { return familyId; }
                set { familyId = value; }
            }

            [DbField(new[] { "PLACEID" })]
            public decimal PlaceId
            {
                get { return placeId; }
                set { placeId = value; }
            }

            [DbField(new[] { "PLACETYPE" })]
            public string PlaceType
            {
                get { return placeType; }
                set { placeType = value; }
            }

            [DbField(new[] { "DATE" })]
            public string Date
            {
                get { return date; }
                set { date = value; }
            }

            [DbField(new[] { "SORTDATE" })]
            public string SortDate
            {
                get { return sortDate; }
                set { sortDate = value; }
            }

            /// <summary>
            /// The PRIMARY and PRIVATE columns map to bools, so a new Event reports false for both
            /// until they are set.
            /// </summary>
            [DbField(new[] { "PRIMARY" })]
            public bool IsPrimary
            {
                get { return isPrimary; }
                set { isPrimary = value; }
            }

            [DbField(new[] { "PRIVATE" })]
            public bool IsPrivate
            {
                get { return isPrivate; }
                set { isPrivate = value; }
            }

            [DbField(new[] { "STATUS" })]
            public decimal Status
            {
                get { return status; }
                set { status = value; }
            }

            [DbField(new[] { "DETAILS" })]
            public string Details
            {
                get { return details; }
                set { details = value; }
            }

            [DbField(new[] { "NOTE" })]
            public TextValue Note
            {
                get { return note; }
                set { note = value; }
            }

            /// <summary>
            /// Like every row type, constructing an Event runs cwdq, here through
            /// EnsureEventLoaded, and sets no fields.
            /// </summary>
            public Event()
            {
                EnsureEventLoaded();
            }

            internal static bool IsEventInstanceNull()
            {
                return eventInstance == null;
            }

            /// <summary>
            /// Same cast rule as the other getters: null when unset, InvalidCastException for a
            /// stored object of another type.
            /// </summary>
            internal static Event GetEventInstance()
            {
                return (Event)eventInstance;
            }

            internal static void EnsureEventLoaded()
            {
                Startup.Bootstrapper.cwdq();
            }
        }

        // Family
        internal class Family
        {
            /// <summary>
            /// FatherId, MotherId and ChildId are decimal identifiers defaulting to 0m. The setters
            /// do not check that they point at existing rows.
            /// </summary>
            private decimal familyId;
            private decimal fatherId;
            private decimal motherId;
            private decimal childId;
            private decimal husbandOrder;
            private decimal wifeOrder;
            private TextValue note;

            /// <summary>
            /// Private static slot exposed only through the Family accessors.
            /// </summary>
            private static object familyInstance;

            [DbField(new[] { "FAMILYID" })]
            public decimal FamilyId
            {
                get { return familyId; }
                set { familyId = value; }
            }

            [DbField(new[] { "FATHERID" })]
            public decimal FatherId
            {
                get { return fatherId; }
                set { fatherId = value; }
            }

            [DbField(new[] { "MOTHERID" })]
            public decimal MotherId
            {
                get { return motherId; }
                set { motherId = value; }
            }

            [DbField(new[] { "CHILDID" })]
            public decimal ChildId
            {
                get { return childId; }
                set { childId = value; }
            }

            /// <summary>
            /// The property name HusbandOrder is paired with the HUSBORDER column. The mapping uses
            /// the attribute text, not the property name.
            /// </summary>
            [DbField(new[] { "HUSBORDER" })]
            public decimal HusbandOrder
            {
                get { return husbandOrder; }
                set { husbandOrder = value; }
            }

            [DbField(new[] { "WIFEORDER" })]
            public decimal WifeOrder
            {
                get { return wifeOrder; }
                set { wifeOrder = value; }
            }

            [DbField(new[] { "NOTE" })]
            public TextValue Note
            {
                get { return note; }
                set { note = value; }
            }

            /// <summary>
            /// Runs cwdq through EnsureFamilyLoaded and leaves all fields at their defaults.
            /// </summary>
            public Family()
            {
                EnsureFamilyLoaded();
            }

            internal static bool IsFamilyInstanceNull()
            {
                return familyInstance == null;
            }

            /// <summary>
            /// Casts familyInstance to Family. A null slot gives null; a slot holding some other
            /// type throws.
            /// </summary>
            internal static Family GetFamilyInstance()
            {
                return (Family)familyInstance;
            }

            internal static void EnsureFamilyLoaded()
            {
                Startup.Bootstrapper.cwdq();
            }
        }

        // Person (core individual record)
        internal class Person
        {
            /// <summary>
            /// Person has the widest field set here. The numeric fields, such as years, generations
            /// and relations, are decimals starting at 0m, the text fields start at null, and
            /// isLiving starts at false.
            /// </summary>
            private decimal personId;
            private string uniqueId;
            private string sex;
            private string prefix;
            private string givenName;
            private string surname;
            private string suffix;
            private string nickname;
            private decimal birthYear;
            private decimal deathYear;
            /// <summary>
            /// The only DateTime field in these classes. Unset, it holds default(DateTime), which
            /// is DateTime.MinValue, not null.
            /// </summary>
            private DateTime editDate;
            private decimal parentId;
            private decimal spouseId;
            private bool isLiving;
            private decimal generation1;
            private decimal generation2;
            private decimal relation1;
            private decimal relation2;
            private string flags;
            private string dna;
            private TextValue note;

            /// <summary>
            /// Private static slot read only by IsPersonInstanceNull and GetPersonInstance.
            /// </summary>
            private static object personInstance;

            [DbField(new[] { "PERSONID" })]
            public decimal PersonId
            {
                get { return personId; }
                set { personId = value; }
            }

            [DbField(new[] { "UNIQUEID" })]
            public string UniqueId
            {
                get { return uniqueId; }
                set { uniqueId = value; }
            }

            [DbField(new[] { "SEX" })]
            public string Sex
            {
                get { return sex; }
                set { sex = value; }
            }

            [DbField(new[] { "PREFIX" })]
            public string Prefix
            {
                get { return prefix; }
                set { prefix = value; }
            }

            /// <summary>
            /// GivenName maps to the GIVEN column. Another example of the column name differing
            /// from the property name.
            /// </summary>
            [DbField(new[] { "GIVEN" })]
            public string GivenName
            {
                get { return givenName; }
                set { givenName = value; }
            }

            [DbField(new[] { "SURNAME" })]
            public string Surname
            {
                get { return surname; }
                set { surname = value; }
            }

            [DbField(new[] { "SUFFIX" })]
            public string Suffix
            {
                get { return suffix; }
                set { suffix = value; }
            }

            [DbField(new[] { "NICKNAME" })]
            public string Nickname
            {
                get { return nickname; }
                set { nickname = value; }
            }

            [DbField(new[] { "BIRTHYEAR" })]
            public decimal BirthYear
            {
                get { return birthYear; }
                set { birthYear = value; }
            }

            [DbField(new[] { "DEATHYEAR" })]
            public decimal DeathYear
            {
                get { return deathYear; }
                set { deathYear = value; }
            }

            /// <summary>
            /// The EDITDATE column maps to DateTime, while dates in Event, Multimedia and Task are
            /// strings. Conversion for this one depends on whatever reads the DbField mapping.
            /// </summary>
            [DbField(new[] { "EDITDATE" })]
            public DateTime EditDate
            {
                get { return editDate; }
                set { editDate = value; }
            }

            [DbField(new[] { "PARENTID" })]
            public decimal ParentId
            {
                get { return parentId; }
                set { parentId = value; }
            }

            [DbField(new[] { "SPOUSEID" })]
            public decimal SpouseId
            {
                get { return spouseId; }
                set { spouseId = value; }
            }

            [DbField(new[] { "LIVING" })]
            public bool IsLiving
            {
                get { return isLiving; }
                set { isLiving = value; }
            }

            [DbField(new[] { "GEN1" })]
            public decimal Generation1
            {
                get { return generation1; }
                set { generation1 = value; }
            }

            [DbField(new[] { "GEN2" })]
            public decimal Generation2
            {
                get { return generation2; }
                set { generation2 = value; }
            }

            [DbField(new[] { "RELATE1" })]
            public decimal Relation1
            {
                get { return relation1; }
                set { relation1 = value; }
            }

            [DbField(new[] { "RELATE2" })]
            public decimal Relation2
            {
                get { return relation2; }
                set { relation2 = value; }
            }

            [DbField(new[] { "FLAGS" })]
            public string Flags
            {
                get { return flags; }
                set { flags = value; }
            }

            [DbField(new[] { "DNA" })]
            public string DNA
            {
                get { return dna; }
                set { dna = value; }
            }

            [DbField(new[] { "NOTE" })]
            public TextValue Note
            {
                get { return note; }
                set { note = value; }
            }

            /// <summary>
            /// Triggers cwdq through EnsurePersonLoaded on each new Person.
            /// </summary>
            public Person()
            {
                EnsurePersonLoaded();
            }

            internal static bool IsPersonInstanceNull()
            {
                return personInstance == null;
            }

            /// <summary>
            /// Returns personInstance cast to Person. Gives null when unset and throws
            /// InvalidCastException for a mismatched object.
            /// </summary>
            internal static Person GetPersonInstance()
            {
                return (Person)personInstance;
            }

            internal static void EnsurePersonLoaded()
            {
                Startup.Bootstrapper.cwdq();
            }
        }

        // Link
        internal class Link
        {
            /// <summary>
            /// A link row carries three decimal identifiers plus a type and subtype. This class
            /// does not record which record kinds the identifiers refer to.
            /// </summary>
            private decimal linkId;
            private decimal linkType;
            private decimal subType;
            private decimal firstLinkedId;
            private decimal secondLinkedId;
            private decimal thirdLinkedId;
            private string details;

            private static object linkInstance;

            [DbField(new[] { "LINKID" })]
            public decimal LinkId
            {
                get { return linkId; }
                set { linkId = value; }
            }

            [DbField(new[] { "LINKTYPE" })]
            public decimal LinkType
            {
                get { return linkType; }
                set { linkType = value; }
            }

            [DbField(new[] { "SUBTYPE" })]
            public decimal SubType
            {
                get { return subType; }
                set { subType = value; }
            }

            /// <summary>
            /// The property FirstLinkedId pairs with the ID1 column; the second and third follow as
            /// ID2 and ID3.
            /// </summary>
            [DbField(new[] { "ID1" })]
            public decimal FirstLinkedId
            {
                get { return firstLinkedId; }
                set { firstLinkedId = value; }
            }

            [DbField(new[] { "ID2" })]
            public decimal SecondLinkedId
            {
                get { return secondLinkedId; }
                set { secondLinkedId = value; }
            }

            [DbField(new[] { "ID3" })]
            public decimal ThirdLinkedId
            {
                get { return thirdLinkedId; }
                set { thirdLinkedId = value; }
            }

            [DbField(new[] { "DETAILS" })]
            public string Details
            {
                get { return details; }
                set { details = value; }
            }

            /// <summary>
            /// Triggers cwdq through EnsureLinkLoaded and sets nothing else.
            /// </summary>
            public Link()
            {
                EnsureLinkLoaded();
            }

            internal static bool IsLinkInstanceNull()
            {
                return linkInstance == null;
            }

            internal static Link GetLinkInstance()
            {
                return (Link)linkInstance;
            }

            internal static void EnsureLinkLoaded()
            {
                Startup.Bootstrapper.cwdq();
            }
        }

        // Multimedia
        internal class Multimedia
        {
            /// <summary>
            /// Shares the OwnerType string plus OwnerId decimal pairing seen in Event. There are
            /// three separate include flags, each a bool defaulting to false.
            /// </summary>
            private decimal mediaId;
            private decimal mediaType;
            private string caption;
            private string refNumber;
            private string date;
            private string details;
            private string ownerType;
            private decimal ownerId;
            private bool isPrimary;
            private bool includeFlag1;
            private bool includeFlag2;
            private bool includeFlag3;
            private decimal sortOrder;

            private static object multimediaInstance;

            [DbField(new[] { "MEDIAID" })]
            public decimal MediaId
            {
                get { return mediaId; }
                set { mediaId = value; }
            }

            [DbField(new[] { "MEDIATYPE" })]
            public decimal MediaType
            {
                get { return mediaType; }
                set { mediaType = value; }
            }

            [DbField(new[] { "CAPTION" })]
            public string Caption
            {
                get { return caption; }
                set { caption = value; }
            }

            [DbField(new[] { "REFNUMBER" })]
            public string RefNumber
            {
                get { return refNumber; }
                set { refNumber = value; }
            }

            [DbField(new[] { "DATE" })]
            public string Date
            {
                get { return date; }
                set { date = value; }
            }

            [DbField(new[] { "DETAILS" })]
            public string Details
            {
                get { return details; }
                set { details = value; }
            }

            [DbField(new[] { "OWNERTYPE" })]
            public string OwnerType
            {
                get { return ownerType; }
                set { ownerType = value; }
            }

            [DbField(new[] { "OWNERID" })]
            public decimal OwnerId
            {
                get { return ownerId; }
                set { ownerId = value; }
            }

            [DbField(new[] { "PRIMARY" })]
            public bool IsPrimary
            {
                get { return isPrimary; }
                set { isPrimary = value; }
            }

            [DbField(new[] { "INCLUDE1" })]
            public bool IncludeFlag1
            {
                get { return includeFlag1; }
                set { includeFlag1 = value; }
            }

            [DbField(new[] { "INCLUDE2" })]
            public bool IncludeFlag2
            {
                get { return includeFlag2; }
                set { includeFlag2 = value; }
            }

            [DbField(new[] { "INCLUDE3" })]
            public bool IncludeFlag3
            {
                get { return includeFlag3; }
                set { includeFlag3 = value; }
            }

            [DbField(new[] { "SORTORDER" })]
            public decimal SortOrder
            {
                get { return sortOrder; }
                set { sortOrder = value; }
            }

            /// <summary>
            /// Unlike the other row types, this constructor calls cwdq directly, and Multimedia has
            /// no Ensure method. Code that needs the call without creating a Multimedia must go to
            /// Startup.Bootstrapper itself.
            /// </summary>
            public Multimedia()
            {
                Startup.Bootstrapper.cwdq();
            }

            internal static bool IsMultimediaInstanceNull()
            {
                return multimediaInstance == null;
            }

            /// <summary>
            /// Follows the shared cast pattern: null passes through, and a non-Multimedia object
            /// throws InvalidCastException.
            /// </summary>
            internal static Multimedia GetMultimediaInstance()
            {
                return (Multimedia)multimediaInstance;
            }
        }

        // Place
        internal class Place
        {
            /// <summary>
            /// The smallest row type: an identifier, a name, and a TextValue note that starts as
            /// null.
            /// </summary>
            private decimal placeId;
            private string name;
            private TextValue note;

            /// <summary>
            /// Internal, so assignable from anywhere in the assembly, like the Child, Source and
            /// EventType slots.
            /// </summary>
            internal static object placeInstance;

            [DbField(new[] { "PLACEID" })]
            public decimal PlaceId
            {
                get { return placeId; }
                set { placeId = value; }
            }

            [DbField(new[] { "NAME" })]
            public string Name
            {
                get { return name; }
                set { name = value; }
            }

            [DbField(new[] { "NOTE" })]
            public TextValue Note
            {
                get { return note; }
                set { note = value; }
            }

            /// <summary>
            /// Triggers cwdq through EnsurePlaceLoaded.
            /// </summary>
            public Place()
            {
                EnsurePlaceLoaded();
            }

            internal static bool IsPlaceInstanceNull()
            {
                return placeInstance == null;
            }

            internal static Place GetPlaceInstance()
            {
                return (Place)placeInstance;
            }

            internal static void EnsurePlaceLoaded()
            {
                Startup.Bootstrapper.cwdq();
            }
        }

        // Task
        internal class Task
        {
            /// <summary>
            /// The three dates are strings, and status and priority are decimals. The setters
            /// accept any value, with no range checks.
            /// </summary>
            private decimal taskId;
            private string taskType;
            private string refNumber;
            private string name;
            private decimal status;
            private decimal priority;
            private string firstDate;
            private string secondDate;
            private string thirdDate;
            /// <summary>
            /// In Task, Details is a TextValue, while Address, Event, Link, Multimedia, Source and
            /// EventType hold their details as strings.
            /// </summary>
            private TextValue details;

            private static object taskInstance;

            [DbField(new[] { "TASKID" })]
            public decimal TaskId
            {
                get { return taskId; }
                set { taskId = value; }
            }

            [DbField(new[] { "TASKTYPE" })]
            public string TaskType
            {
                get { return taskType; }
                set { taskType = value; }
            }

            [DbField(new[] { "REFNUMBER" })]
            public string RefNumber
            {
                get { return refNumber; }
                set { refNumber = value; }
            }

            [DbField(new[] { "NAME" })]
            public string Name
            {
                get { return name; }
                set { name = value; }
            }

            [DbField(new[] { "STATUS" })]
            public decimal Status
            {
                get { return status; }
                set { status = value; }
            }

            [DbField(new[] { "PRIORITY" })]
            public decimal Priority
            {
                get { return priority; }
                set { priority = value; }
            }

            /// <summary>
            /// FirstDate, SecondDate and ThirdDate pair with DATE1, DATE2 and DATE3 in that order.
            /// </summary>
            [DbField(new[] { "DATE1" })]
            public string FirstDate
            {
                get { return firstDate; }
                set { firstDate = value; }
            }

            [DbField(new[] { "DATE2" })]
            public string SecondDate
            {
                get { return secondDate; }
                set { secondDate = value; }
            }

            [DbField(new[] { "DATE3" })]
            public string ThirdDate
            {
                get { return thirdDate; }
                set { thirdDate = value; }
            }

            [DbField(new[] { "DETAILS" })]
            public TextValue Details
            {
                get { return details; }
                set { details = value; }
            }

            /// <summary>
            /// Triggers cwdq through EnsureTaskLoaded and sets no fields.
            /// </summary>
            public Task()
            {
                EnsureTaskLoaded();
            }

            internal static bool IsTaskInstanceNull()
            {
                return taskInstance == null;
            }

            internal static Task GetTaskInstance()
            {
                return (Task)taskInstance;
            }

            internal static void EnsureTaskLoaded()
            {
                Startup.Bootstrapper.cwdq();
            }
        }

        // Source
        internal class Source
        {
            /// <summary>
            /// Holds both a TextValue text and a string details. The two map to separate columns,
            /// TEXT and DETAILS.
            /// </summary>
            private decimal sourceId;
            private string name;
            private string refNumber;
            private TextValue text;
            private string details;

            /// <summary>
            /// Internal static slot. Other assembly code can set it and then read it back through
            /// GetSourceInstance.
            /// </summary>
            internal static object sourceInstance;

            [DbField(new[] { "SOURCEID" })]
            public decimal SourceId
            {
                get { return sourceId; }
                set { sourceId = value; }
            }

            [DbField(new[] { "NAME" })]
            public string Name
            {
                get { return name; }
                set { name = value; }
            }

            [DbField(new[] { "REFNUMBER" })]
            public string RefNumber
            {
                get { return refNumber; }
                set { refNumber = value; }
            }

            /// <summary>
            /// The TEXT column maps to TextValue, so Text is null on a new Source until it is
            /// assigned.
            /// </summary>
            [DbField(new[] { "TEXT" })]
            public TextValue Text
            {
                get { return text; }
                set { text = value; }
            }

            [DbField(new[] { "DETAILS" })]
            public string Details
            {
                get { return details; }
                set { details = value; }
            }

            public Source()
            {
                EnsureSourceLoaded();
            }

            internal static bool IsSourceInstanceNull()
            {
                return sourceInstance == null;
            }

            internal static Source GetSourceInstance()
            {
                return (Source)sourceInstance;
            }

            internal static void EnsureSourceLoaded()
            {
                Startup.Bootstrapper.cwdq();
            }
        }

        // EventType / FactType
        internal class EventType
        {
            /// <summary>
            /// Describes a fact type rather than a single event. Its three Use flags are bools,
            /// false on a new instance, and placePrefix is a decimal defaulting to 0m.
            /// </summary>
            private decimal factTypeId;
            private string ownerType;
            private string name;
            private string abbreviation;
            private string gedcomTag;
            private bool useValue;
            private bool useDate;
            private bool usePlace;
            private decimal placePrefix;
            private string flags;
            private string details2;

            /// <summary>
            /// Internal static slot with the same null-check and cast accessors as the other
            /// classes.
            /// </summary>
            internal static object eventTypeInstance;

            [DbField(new[] { "FACTTYPEID" })]
            public decimal FactTypeId
            {
                get { return factTypeId; }
                set { factTypeId = value; }
            }

            [DbField(new[] { "OWNERTYPE" })]
            public string OwnerType
            {
                get { return ownerType; }
                set { ownerType = value; }
            }

            /// <summary>
            /// The property is spelled NAME in capitals, unlike the Name properties in the other
            /// classes. Code that reads it by property name must use that exact spelling.
            /// </summary>
            [DbField(new[] { "NAME" })]
            public string NAME
            {
                get { return name; }
                set { name = value; }
            }

            [DbField(new[] { "ABBREV" })]
            public string Abbreviation
            {
                get { return abbreviation; }
                set { abbreviation = value; }
            }

            [DbField(new[] { "GEDCOMTAG" })]
            public string GedcomTag
            {
                get { return gedcomTag; }
                set { gedcomTag = value; }
            }

            [DbField(new[] { "USEVALUE" })]
            public bool UseValue
            {
                get { return useValue; }
                set { useValue = value; }
            }

            [DbField(new[] { "USEDATE" })]
            public bool UseDate
            {
                get { return useDate; }
                set { useDate = value; }
            }

            [DbField(new[] { "USEPLACE" })]
            public bool UsePlace
            {
                get { return usePlace; }
                set { usePlace = value; }
            }

            [DbField(new[] { "PLACEPFX" })]
            public decimal PlacePrefix
            {
                get { return placePrefix; }
                set { placePrefix = value; }
            }

            [DbField(new[] { "FLAGS" })]
            public string Flags
            {
                get { return flags; }
                set { flags = value; }
            }

            /// <summary>
            /// The property is named Details2 but pairs with the DETAILS column. Searching for the
            /// column string finds it, but searching for a Details property does not.
            /// </summary>
            [DbField(new[] { "DETAILS" })]
            public string Details2
            {
                get { return details2; }
                set { details2 = value; }
            }

            /// <summary>
            /// Triggers cwdq through EnsureEventTypeLoaded on each new instance.
            /// </summary>
            public EventType()
            {
                EnsureEventTypeLoaded();
            }

            internal static bool IsEventTypeInstanceNull()
            {
                return eventTypeInstance == null;
            }

            /// <summary>
            /// Casts eventTypeInstance to EventType. Gives null if unset and throws
            /// InvalidCastException for any other stored type.
            /// </summary>
            internal static EventType GetEventTypeInstance()
            {
                return (EventType)eventTypeInstance;
            }

            /// <summary>
            /// Forwards to cwdq. This is the last of the Ensure methods, each of which has this
            /// same single-call body.
            /// </summary>
            internal static void EnsureEventTypeLoaded()
            {
                Startup.Bootstrapper.cwdq();
            }
        }
    }
}
