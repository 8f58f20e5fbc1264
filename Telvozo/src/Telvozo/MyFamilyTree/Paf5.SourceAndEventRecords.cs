/*
 * Defines the plain data records that Paf5 keeps for citations, sources, repositories, other
 * events, fact definitions and contacts. Each is a private nested class whose properties read and
 * write a single backing field with no checks. Records point at each other through int fields
 * rather than object references, so following a link means looking the number up wherever Paf5
 * keeps those records. Each constructor first calls its class's static EnsureRuntime, and the
 * dated records then create a fresh DateRecord. Last, the constructor hands the new instance to
 * Initialize.
 */
using System;
using System.ComponentModel;
using System.Timers;

namespace Telvozo.MyFamilyTree
{
    internal partial class Paf5
    {
        
        private partial class CitationRecord
        {
            
            /// <summary>
            /// Number identifying this citation. It is zero after field initialization until
            /// Initialize or a caller sets it, and nothing in this class keeps it unique or
            /// positive.
            /// </summary>
            private int id;
            
            /// <summary>
            /// Free text for the cited detail. It is null, not an empty string, until assigned, so
            /// callers that format or compare it must handle null.
            /// </summary>
            private string details;
            
            /// <summary>
            /// Date of the citation. The constructor fills it with a new DateRecord before
            /// Initialize runs, but the Date setter accepts any value, null included.
            /// </summary>
            private Paf5.DateRecord date;
            
            /// <summary>
            /// Stored exactly as given. No range or enum check is made here, so any int a caller or
            /// loader supplies is kept, negative values included.
            /// </summary>
            private int quality;
            
            /// <summary>
            /// An int link rather than an object, so reaching the multimedia item requires a
            /// separate lookup by this number. Zero is the default when nothing is linked or set.
            /// </summary>
            private int multimedia;
            
            /// <summary>
            /// Number of the source this citation refers to, held as an int instead of a
            /// SourceRecord reference. Nothing here verifies that a source with this number exists,
            /// and changing it does not update any source.
            /// </summary>
            private int source;
            
            /// <summary>
            /// Number of the record that owns this citation. It is stored independently of
            /// ownerType, so setting Owner leaves OwnerType unchanged and the two must be kept
            /// consistent by the caller.
            /// </summary>
            private int owner;
            
            /// <summary>
            /// Kind of the owning record, an int with no range check. Together with owner it places
            /// the citation, and each field can only be read correctly with the other.
            /// </summary>
            private int ownerType;
            
            /// <summary>
            /// Defaults to false, so a citation is not private unless Initialize or a caller sets
            /// it.
            /// </summary>
            private bool isPrivate;

            /// <summary>
            /// Every property in this file follows this pattern: the getter returns the field and
            /// the setter overwrites it, with no validation, events or side effects.
            /// </summary>
            public int Id
            {
                // NoInlining tells the JIT to keep this accessor as a real method call. Each read
                // or write therefore costs a call and appears as its own frame in stack traces and
                // profilers.
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return id;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    id = value;
                }
            }

            /// <summary>
            /// Returns whatever was last assigned, null included. No trimming or defaulting happens
            /// on either side.
            /// </summary>
            public string Details
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return details;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    details = value;
                }
            }

            /// <summary>
            /// Replacing the date through this setter discards the DateRecord the constructor
            /// created. A null assigned here is returned as null by later reads.
            /// </summary>
            public Paf5.DateRecord Date
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return date;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    date = value;
                }
            }

            /// <summary>
            /// Accepts any int. Code that relies on a bounded quality scale must enforce the bounds
            /// before calling the setter.
            /// </summary>
            public int Quality
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return quality;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    quality = value;
                }
            }

            public int Multimedia
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return multimedia;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    multimedia = value;
                }
            }

            /// <summary>
            /// Reading Source gives only the number. The source's author, title and other fields
            /// have to be fetched through a separate lookup by that number.
            /// </summary>
            public int Source
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return source;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    source = value;
                }
            }

            /// <summary>
            /// Writes only the owner number. OwnerType is a separate property and is left as it
            /// was.
            /// </summary>
            public int Owner
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return owner;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    owner = value;
                }
            }

            public int OwnerType
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return ownerType;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    ownerType = value;
                }
            }

            /// <summary>
            /// Plain flag. No other property of the citation changes when it is toggled.
            /// </summary>
            public bool IsPrivate
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return isPrivate;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    isPrivate = value;
                }
            }
            
            /// <summary>
            /// Runs three steps in a fixed order: the runtime hook, the date allocation and then
            /// Initialize. Fields not touched by these steps keep their defaults of zero, null or
            /// false.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public CitationRecord()
            {
                // Called before any field is assigned, so whatever EnsureRuntime does has finished
                // before the date or Initialize runs.
                EnsureRuntime();
                // Allocated before Initialize so that Initialize receives a citation whose date is
                // already an object rather than the field's default.
                date = new Paf5.DateRecord();
                // Passes the instance while the constructor is still running. Initialize is the
                // last step, so it sees the new date and can overwrite anything set before it.
                Initialize(this);
            }
            
            /// <summary>
            /// Static and internal, so it can be called without an instance. Each record class in
            /// this file has its own copy with the same single call.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void EnsureRuntime()
            {
                // The call takes no arguments and its result, if any, is not used. Constructors
                // rely on it running before their own work.
                cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.apsb();
            }
        }
        
        private partial class SourceRecord
        {
            
            /// <summary>
            /// Author text of the source. Like the other string fields of this record, it stays
            /// null until assigned.
            /// </summary>
            private string author;
            
            private string title;
            
            /// <summary>
            /// Publication details kept as one string. It is not split into place, publisher or
            /// year here.
            /// </summary>
            private string publication;
            
            /// <summary>
            /// Stored as text, so a call number with letters or leading zeros is kept exactly as
            /// given.
            /// </summary>
            private string callNumber;
            
            /// <summary>
            /// Number identifying this source, which citations store in their Source field. It is
            /// zero until set, and uniqueness is not checked here.
            /// </summary>
            private int id;
            
            /// <summary>
            /// Number of the repository holding this source, as an int. RepositoryRecord is a
            /// separate object that must be found by this number.
            /// </summary>
            private int repository;
            
            private int multimedia;
            
            /// <summary>
            /// An int number here. OtherEventRecord keeps its note as a string, so code moving
            /// notes between the two must convert between a number and text.
            /// </summary>
            private int note;
            
            /// <summary>
            /// False by default. It has no link to the IsPrivate flag of citations that refer to
            /// this source.
            /// </summary>
            private bool isPrivate;

            public string Author
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return author;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    author = value;
                }
            }

            public string Title
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return title;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    title = value;
                }
            }

            public string Publication
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return publication;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    publication = value;
                }
            }

            public string CallNumber
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return callNumber;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    callNumber = value;
                }
            }

            public int Id
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return id;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    id = value;
                }
            }

            /// <summary>
            /// Setting this changes only the number. No RepositoryRecord is created, checked or
            /// updated.
            /// </summary>
            public int Repository
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return repository;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    repository = value;
                }
            }

            public int Multimedia
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return multimedia;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    multimedia = value;
                }
            }

            /// <summary>
            /// Returns the note number, not note text. Zero is the value when nothing has been
            /// assigned.
            /// </summary>
            public int Note
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return note;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    note = value;
                }
            }

            public bool IsPrivate
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return isPrivate;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    isPrivate = value;
                }
            }
            
            /// <summary>
            /// Unlike the citation and event constructors, this one allocates no date. After the
            /// runtime hook, every field stays at its default until Initialize or a caller sets it.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public SourceRecord()
            {
                // Runs before Initialize, in the same order as every other record constructor in
                // this file.
                EnsureRuntime();
                Initialize(this);
            }
            
            /// <summary>
            /// The same single call as in the other record classes. It is repeated per class
            /// because each constructor calls its own EnsureRuntime.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void EnsureRuntime()
            {
                cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.apsb();
            }
        }
        
        private partial class RepositoryRecord
        {
            
            /// <summary>
            /// Every field of a repository is text except the privacy flag, and each string is null
            /// until assigned.
            /// </summary>
            private string name;
            
            /// <summary>
            /// A single address line. ContactRecord by comparison keeps a second line in
            /// addressLine2.
            /// </summary>
            private string address;
            
            private string city;
            
            /// <summary>
            /// Region text with no check against any list of states.
            /// </summary>
            private string state;
            
            /// <summary>
            /// Text rather than a number, so formats with letters, spaces or leading zeros are kept
            /// as entered.
            /// </summary>
            private string postalCode;
            
            /// <summary>
            /// Stored as entered, with no format check.
            /// </summary>
            private string phone;
            
            /// <summary>
            /// Defaults to false until Initialize or a caller sets it.
            /// </summary>
            private bool isPrivate;

            public string Name
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return name;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    name = value;
                }
            }

            public string Address
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return address;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    address = value;
                }
            }

            public string City
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return city;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    city = value;
                }
            }

            public string State
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return state;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    state = value;
                }
            }

            public string PostalCode
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return postalCode;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    postalCode = value;
                }
            }

            public string Phone
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return phone;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    phone = value;
                }
            }

            public bool IsPrivate
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return isPrivate;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    isPrivate = value;
                }
            }
            
            /// <summary>
            /// Allocates no date. It calls the runtime hook and then passes the instance to
            /// Initialize.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public RepositoryRecord()
            {
                EnsureRuntime();
                Initialize(this);
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void EnsureRuntime()
            {
                cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.apsb();
            }
        }
        
        private partial class OtherEventRecord
        {
            /// <summary>
            /// The type texts of an individual and of a couple event, and the tag of the LDS
            /// baptism.
            /// </summary>
            internal static readonly string INDIVIDUALFACT = lzh(44202);
            /// <summary>
            /// Computed once, when the class's static fields are initialized, by calling lzh with
            /// the given number. Being readonly, the value cannot be reassigned after that.
            /// </summary>
            internal static readonly string HUSBANDWIFEFACT = lzh(25446);
            /// <summary>
            /// Static initializers run in the order written, so this value is produced after the
            /// two above it.
            /// </summary>
            internal static readonly string LDS_BAPTISM_GEDCOM_TAG = lzh(59172);

            
            /// <summary>
            /// Number identifying this event, zero until set. Nothing here checks that it is
            /// unique.
            /// </summary>
            private int id;
            
            /// <summary>
            /// Free text with no check against INDIVIDUALFACT, HUSBANDWIFEFACT or any other value.
            /// Any comparison with those constants happens in calling code.
            /// </summary>
            private string type;
            
            /// <summary>
            /// Description text for the event, null until assigned.
            /// </summary>
            private string description;
            
            /// <summary>
            /// Number of the person the event belongs to. It is stored as an int, so the person
            /// must be found by lookup.
            /// </summary>
            private int individual;
            
            /// <summary>
            /// Set to a new DateRecord by the constructor before Initialize runs. Later assignments
            /// through Date replace it, null included.
            /// </summary>
            private Paf5.DateRecord date;
            
            /// <summary>
            /// The place is kept as one text value, not a link to a separate place record.
            /// </summary>
            private string place;
            
            /// <summary>
            /// A single citation number, so through this field an event links to at most one
            /// citation. Zero is the default.
            /// </summary>
            private int citation;
            
            /// <summary>
            /// Note text. SourceRecord's note is a number, so the two differ in type.
            /// </summary>
            private string note;

            public int Id
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return id;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    id = value;
                }
            }

            /// <summary>
            /// Writes the type text as given. Changing it has no effect on Individual or any other
            /// field.
            /// </summary>
            public string Type
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return type;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    type = value;
                }
            }

            public string Description
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return description;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    description = value;
                }
            }

            /// <summary>
            /// Only the number is stored. Reassigning it moves the event to another person without
            /// any check that the person exists.
            /// </summary>
            public int Individual
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return individual;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    individual = value;
                }
            }

            public Paf5.DateRecord Date
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return date;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    date = value;
                }
            }

            public string Place
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return place;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    place = value;
                }
            }

            /// <summary>
            /// Overwrites the one citation link this record holds, so any previous number is lost.
            /// </summary>
            public int Citation
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return citation;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    citation = value;
                }
            }

            public string Note
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return note;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    note = value;
                }
            }
            
            /// <summary>
            /// Follows the same sequence as the citation constructor: runtime hook, then a fresh
            /// date, then Initialize.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public OtherEventRecord()
            {
                // Must run before the date is created and before Initialize, matching every
                // constructor in this file.
                EnsureRuntime();
                // Created before Initialize so that Initialize receives a non-null date.
                date = new Paf5.DateRecord();
                // Last step of construction. Values Initialize assigns win over the defaults and
                // the new date.
                Initialize(this);
            }
            
            /// <summary>
            /// A static copy of the same call found in every record class here.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void EnsureRuntime()
            {
                cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.apsb();
            }
        }
        
        private partial class FactRecord
        {
            
            /// <summary>
            /// Number identifying this fact definition, zero until set and not checked for
            /// uniqueness.
            /// </summary>
            private int id;
            
            /// <summary>
            /// Full title of the fact, held separately from the shorter abbreviation text.
            /// </summary>
            private string title;
            
            /// <summary>
            /// Short form text. It is not derived from the title, so the two can disagree if only
            /// one is changed.
            /// </summary>
            private string abbreviation;
            
            /// <summary>
            /// Description text, null until assigned.
            /// </summary>
            private string description;
            
            /// <summary>
            /// Sentence text stored as given. Nothing here substitutes names or dates into it.
            /// </summary>
            private string sentence;
            
            /// <summary>
            /// Type text with no restriction on its value.
            /// </summary>
            private string type;

            public int Id
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return id;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    id = value;
                }
            }

            public string Title
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return title;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    title = value;
                }
            }

            public string Abbreviation
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return abbreviation;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    abbreviation = value;
                }
            }

            public string Description
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return description;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    description = value;
                }
            }

            public string Sentence
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return sentence;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    sentence = value;
                }
            }

            /// <summary>
            /// Stores the type text as given, with no check that it matches any known value.
            /// </summary>
            public string Type
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return type;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    type = value;
                }
            }
            
            /// <summary>
            /// Allocates no date and sets no field itself. It calls the runtime hook and then
            /// Initialize.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public FactRecord()
            {
                // Runs before Initialize, in the same order as the other constructors.
                EnsureRuntime();
                Initialize(this);
            }
            
            /// <summary>
            /// Identical in body to the other EnsureRuntime methods in this file.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void EnsureRuntime()
            {
                cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.apsb();
            }
        }
        
        private partial class ContactRecord
        {
            
            /// <summary>
            /// Name of the contact. Like every string field here, it is null until assigned.
            /// </summary>
            private string contactName;
            
            /// <summary>
            /// First address line. The second line is a separate field, so full addresses need both
            /// joined by the caller.
            /// </summary>
            private string address;
            
            /// <summary>
            /// Second address line, kept apart from address and null when unused.
            /// </summary>
            private string addressLine2;
            
            private string city;
            
            private string state;
            
            private string postalCode;
            
            /// <summary>
            /// Country text. RepositoryRecord has no matching field.
            /// </summary>
            private string country;
            
            private string phone;
            
            /// <summary>
            /// Email text, stored without any format check.
            /// </summary>
            private string email;
            
            /// <summary>
            /// Note as text, null until set.
            /// </summary>
            private string note;
            
            /// <summary>
            /// False by default, so a contact is not private unless set.
            /// </summary>
            private bool isPrivate;

            /// <summary>
            /// Returns and replaces only the name. The address and other contact fields are
            /// untouched.
            /// </summary>
            public string ContactName
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return contactName;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    contactName = value;
                }
            }

            /// <summary>
            /// Covers only the first address line. The addressLine2 field is not read or written by
            /// this property.
            /// </summary>
            public string Address
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return address;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    address = value;
                }
            }
        }
    }
}
