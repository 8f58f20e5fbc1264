/*
 * Holds an in-memory model of genealogy records: a header, individuals, families, multimedia
 * items, repositories, sources, annotations, tasks and submitters. It also holds the smaller parts
 * those records share, such as names, events, citations, addresses, phones and dates. Every type
 * stores values and hands them back unchanged, with no validation or logic, and auto-properties
 * and paired Get/Set methods behave alike. Each collection and nested part is created with its
 * owner and, apart from Name.Type, cannot be replaced, so code that fills the model adds to the
 * returned lists and calls setters on the returned objects in place. Records point at one another
 * through plain strings such as Family2.Husband or ChildLink.Child, and nothing here checks that a
 * matching record exists.
 */
using System.Collections.Generic;

namespace Gedcom3
{
    /// <summary>
    /// Declares no members besides its nested types, so it serves only as a container. Code
    /// elsewhere names the types as GedcomTree.Individual, GedcomTree.Event and so on, and all of
    /// them are internal, so only this assembly can reach them.
    /// </summary>
    internal class GedcomTree
    {
        /// <summary>
        /// Gathers data about the whole data set rather than about one record. Its Source and Date
        /// parts are separate objects created with the header, and every string member stays null
        /// until something assigns it.
        /// </summary>
        internal class Header2
        {
            /// <summary>
            /// Read and written only through GetSubmitter and SetSubmitter. It is a bare string
            /// that stays null until set, and nothing here matches it against any Submitter
            /// record's Id.
            /// </summary>
            private string submitter;

            private string fileName;

            /// <summary>
            /// Get-only, so the HeaderSource created here stays attached for the life of the
            /// header. Callers fill its members in place instead of assigning a new instance.
            /// </summary>
            public HeaderSource Source { get; } = new HeaderSource();

            public string Destination
            {
                get;
                set;
            }

            /// <summary>
            /// A ChangeDate rather than a Date, so it holds separate date and time strings plus a
            /// numeric timestamp. It is a different instance from Source.Date, and setting one
            /// never changes the other.
            /// </summary>
            public ChangeDate Date { get; } = new ChangeDate();

            public string Copyright
            {
                get;
                set;
            }

            public string GedcomVersion
            {
                get;
                set;
            }

            public string GetSubmitter()
            {
                return submitter;
            }

            public void SetSubmitter(string value)
            {
                submitter = value;
            }

            public string Encoding
            {
                get;
                set;
            }

            public string Language
            {
                get;
                set;
            }

            public string GetFileName()
            {
                return fileName;
            }

            public void SetFileName(string value)
            {
                fileName = value;
            }

            /// <summary>
            /// Holds plain strings, unlike the Note lists on records, so a header note carries no
            /// id and no citations.
            /// </summary>
            public List<string> Notes { get; } = new List<string>();
        }

        /// <summary>
        /// Collects everything known about one person. Some lists are reached through Get methods
        /// over readonly fields and others through get-only properties. Both forms hand back the
        /// live list, so an item a caller adds is seen by every later reader of that list.
        /// </summary>
        internal class Individual
        {
            /// <summary>
            /// A bare string with no numeric companion, unlike Family2, whose restriction is a
            /// GedcomValue. Code that copies restrictions between the two record kinds has to
            /// convert between the shapes itself.
            /// </summary>
            private string restriction;

            private readonly List<Attribute2> attributes = new List<Attribute2>();

            private readonly List<Alias> aliases = new List<Alias>();

            private readonly List<Association2> associations = new List<Association2>();

            private readonly ChangeDate changeDate = new ChangeDate();

            private readonly List<Phone> phones = new List<Phone>();

            private readonly List<string> occupations = new List<string>();

            private readonly List<string> nicknames = new List<string>();

            private readonly List<string> religions = new List<string>();

            private readonly List<Address> addresses = new List<Address>();

            public string Id
            {
                get;
                set;
            }

            public string GetRestriction()
            {
                return restriction;
            }

            public void SetRestriction(string value)
            {
                restriction = value;
            }

            /// <summary>
            /// Can hold any number of Name entries, including none. Each entry has its own
            /// preferred flag, and nothing keeps exactly one entry flagged, so a reader choosing a
            /// name must cope with zero or several flagged entries.
            /// </summary>
            public List<Name> Names { get; } = new List<Name>();

            /// <summary>
            /// A GedcomValue, so the text and numeric forms are stored separately. Its setters live
            /// on the returned object because the property itself has no setter.
            /// </summary>
            public GedcomValue Sex { get; } = new GedcomValue();

            /// <summary>
            /// Events of every kind share this one list. Tag, Type and TagType are the only members
            /// that tell them apart. An event's sort order is stored, but the list is never
            /// reordered by it, so list order is insertion order.
            /// </summary>
            public List<Event> Facts { get; } = new List<Event>();

            public List<Attribute2> GetAttributes()
            {
                return attributes;
            }

            public List<Alias> GetAliases()
            {
                return aliases;
            }

            public List<Association2> GetAssociations()
            {
                return associations;
            }

            public ChangeDate GetChangeDate()
            {
                return changeDate;
            }

            /// <summary>
            /// Individual-level notes only; each Name and each Event keeps its own Note list, and
            /// nothing merges them.
            /// </summary>
            public List<Note> Notes { get; } = new List<Note>();

            public List<Citation2> Citations { get; } = new List<Citation2>();

            /// <summary>
            /// A plain bool, so it starts as false until assigned.
            /// </summary>
            public bool IsPrivate
            {
                get;
                set;
            }

            /// <summary>
            /// Nullable, so it has three states and starts as null. Code that tests it with == true
            /// treats null the same as false, while a test with == false does not.
            /// </summary>
            public bool? IsLiving
            {
                get;
                set;
            }

            public List<Phone> GetPhones()
            {
                return phones;
            }

            public List<string> GetOccupations()
            {
                return occupations;
            }

            public List<string> GetNicknames()
            {
                return nicknames;
            }

            public List<string> GetReligions()
            {
                return religions;
            }

            public List<Address> GetAddresses()
            {
                return addresses;
            }
        }

        /// <summary>
        /// Describes one couple and its children through string references. Husband and Wife are
        /// strings, and each child is a ChildLink holding one string, so the family holds no
        /// Individual objects.
        /// </summary>
        internal class Family2
        {
            private readonly List<ChildLink> childLinks = new List<ChildLink>();

            /// <summary>
            /// Stored on its own and never derived from childLinks. With two ChildLink entries and
            /// nothing set, GetChildCount returns null, not 2, and a stored 5 stays 5 whatever the
            /// list holds.
            /// </summary>
            private int? childCount;

            private readonly List<Association2> associations = new List<Association2>();

            private readonly ChangeDate changeDate = new ChangeDate();

            /// <summary>
            /// A GedcomValue with only a getter. The restriction is changed through the returned
            /// object's SetValue or SetNumericValue.
            /// </summary>
            private readonly GedcomValue restriction = new GedcomValue();

            public string Id
            {
                get;
                set;
            }

            /// <summary>
            /// Holds the same Event type as Individual.Facts. Event.IsFamily is a separate flag and
            /// is not set by adding an event to this list.
            /// </summary>
            public List<Event> Facts { get; } = new List<Event>();

            public string Husband
            {
                get;
                set;
            }

            public string Wife
            {
                get;
                set;
            }

            public List<ChildLink> GetChildLinks()
            {
                return childLinks;
            }

            public int? GetChildCount()
            {
                return childCount;
            }

            public void SetChildCount(int? value)
            {
                childCount = value;
            }

            public List<Association2> GetAssociations()
            {
                return associations;
            }

            public ChangeDate GetChangeDate()
            {
                return changeDate;
            }

            public List<Note> Notes { get; } = new List<Note>();

            public List<Citation2> Citations { get; } = new List<Citation2>();

            public GedcomValue GetRestriction()
            {
                return restriction;
            }

            public bool IsPrivate
            {
                get;
                set;
            }

            /// <summary>
            /// Independent of Status; setting one never updates the other, so the two can disagree.
            /// </summary>
            public bool NotMarried
            {
                get;
                set;
            }

            public string Status
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Describes one media item. It keeps two distinct ChangeDate instances, for creation and
        /// for change, plus a Date for the item itself, and none of the three is copied from
        /// another.
        /// </summary>
        internal class MultimediaRecord
        {
            private readonly List<Association2> associations = new List<Association2>();

            private readonly ChangeDate creationDate = new ChangeDate();

            private readonly ChangeDate changeDate = new ChangeDate();

            /// <summary>
            /// Reached through GetIsPrivate and SetIsPrivate rather than a property, but it behaves
            /// the same as IsPrivate on other records and defaults to false.
            /// </summary>
            private bool isPrivate;

            private string format;

            private readonly List<string> keywords = new List<string>();

            /// <summary>
            /// Defaults to 0, so a zero size cannot be told apart from a size that was never set.
            /// </summary>
            private long fileSize;

            public string Id
            {
                get;
                set;
            }

            public List<Association2> GetAssociations()
            {
                return associations;
            }

            public ChangeDate GetCreationDate()
            {
                return creationDate;
            }

            public ChangeDate GetChangeDate()
            {
                return changeDate;
            }

            public bool GetIsPrivate()
            {
                return isPrivate;
            }

            public void SetIsPrivate(bool value)
            {
                isPrivate = value;
            }

            public string FileName
            {
                get;
                set;
            }

            public string GetFormat()
            {
                return format;
            }

            public void SetFormat(string value)
            {
                format = value;
            }

            public List<Note> Notes { get; } = new List<Note>();

            public string Title
            {
                get;
                set;
            }

            public string Place
            {
                get;
                set;
            }

            /// <summary>
            /// The nested Date type, holding a string and a tick count. It is separate from the
            /// creation and change dates above.
            /// </summary>
            public Date Date { get; } = new Date();

            /// <summary>
            /// A live list; adding the same keyword twice keeps both copies, because nothing
            /// removes duplicates.
            /// </summary>
            public List<string> GetKeywords()
            {
                return keywords;
            }

            /// <summary>
            /// Holds Link2 entries, each with its own id, source id, role and format strings.
            /// Nothing here relates them to this record's Id.
            /// </summary>
            public List<Link2> Links { get; } = new List<Link2>();

            public long GetFileSize()
            {
                return fileSize;
            }

            public void SetFileSize(long value)
            {
                fileSize = value;
            }
        }

        /// <summary>
        /// Holds a repository's name and contact details. The Address plus phone, email, website
        /// and fax lists have the same shape as those on Submitter, HeaderSource and Event, but
        /// each type declares its own copy, so changing one shape leaves the others untouched.
        /// </summary>
        internal class Repository2
        {
            private readonly List<Phone> phones = new List<Phone>();

            private readonly List<string> emails = new List<string>();

            private readonly List<string> websites = new List<string>();

            private readonly List<string> faxes = new List<string>();

            private readonly List<Association2> associations = new List<Association2>();

            private readonly ChangeDate changeDate = new ChangeDate();

            public string Id
            {
                get;
                set;
            }

            public string Name
            {
                get;
                set;
            }

            /// <summary>
            /// Created with the repository and get-only, so two repositories never share an Address
            /// instance. Copying an address means copying its fields.
            /// </summary>
            public Address Address { get; } = new Address();

            public List<Phone> GetPhones()
            {
                return phones;
            }

            public List<string> GetEmails()
            {
                return emails;
            }

            public List<string> GetWebsites()
            {
                return websites;
            }

            public List<string> GetFaxes()
            {
                return faxes;
            }

            public List<Note> Notes { get; } = new List<Note>();

            public List<Association2> GetAssociations()
            {
                return associations;
            }

            public ChangeDate GetChangeDate()
            {
                return changeDate;
            }
        }

        /// <summary>
        /// Describes one source. Repository links go through RepositoryCitation objects, while
        /// media links are plain strings in Multimedia.
        /// </summary>
        internal class Source2
        {
            private readonly List<Association2> associations = new List<Association2>();

            private readonly ChangeDate changeDate = new ChangeDate();

            public string Id
            {
                get;
                set;
            }

            /// <summary>
            /// A SourceData instance that currently carries only ResponsibleAgency. It is created
            /// with the source and cannot be replaced.
            /// </summary>
            public SourceData Data { get; } = new SourceData();

            public string Author
            {
                get;
                set;
            }

            public string Title
            {
                get;
                set;
            }

            public string Abbreviation
            {
                get;
                set;
            }

            public string Publisher
            {
                get;
                set;
            }

            public string Text
            {
                get;
                set;
            }

            /// <summary>
            /// Each entry names one repository by string and carries its own notes and call
            /// numbers, so one source can be listed under several repositories.
            /// </summary>
            public List<RepositoryCitation> RepositoryCitations { get; } = new List<RepositoryCitation>();

            public List<Association2> GetAssociations()
            {
                return associations;
            }

            public ChangeDate GetChangeDate()
            {
                return changeDate;
            }

            public List<Note> Notes { get; } = new List<Note>();

            /// <summary>
            /// Holds strings, not MultimediaRecord objects, and nothing here resolves them to
            /// records.
            /// </summary>
            public List<string> Multimedia { get; } = new List<string>();
        }

        /// <summary>
        /// Holds a stand-alone note record. It has two independent strings: one read through
        /// GetContent and SetContent, and Text. Writing through SetContent and then reading Text
        /// returns null, or whatever Text last held.
        /// </summary>
        internal class Annotation
        {
            private string content;

            private readonly List<Association2> associations = new List<Association2>();

            /// <summary>
            /// Defaults to false and is reached only through the Get/Set pair below.
            /// </summary>
            private bool isPrivate;

            public string Id
            {
                get;
                set;
            }

            public string GetContent()
            {
                return content;
            }

            public void SetContent(string value)
            {
                content = value;
            }

            public string Text
            {
                get;
                set;
            }

            public List<Citation2> Citations { get; } = new List<Citation2>();

            public List<Association2> GetAssociations()
            {
                return associations;
            }

            public bool GetIsPrivate()
            {
                return isPrivate;
            }

            public void SetIsPrivate(bool value)
            {
                isPrivate = value;
            }
        }

        /// <summary>
        /// Describes one task. Priority and Status are GedcomValue objects created with the task,
        /// and People is a list of plain strings rather than Individual objects.
        /// </summary>
        internal class Task2
        {
            private readonly List<Association2> associations = new List<Association2>();

            public string Id
            {
                get;
                set;
            }

            public string Title
            {
                get;
                set;
            }

            public string Text
            {
                get;
                set;
            }

            public string Location
            {
                get;
                set;
            }

            public GedcomValue Priority { get; } = new GedcomValue();

            public GedcomValue Status { get; } = new GedcomValue();

            /// <summary>
            /// May contain repeated or empty strings, since nothing filters what callers add.
            /// </summary>
            public List<string> People { get; } = new List<string>();

            public List<Association2> GetAssociations()
            {
                return associations;
            }
        }

        /// <summary>
        /// Holds the same contact shape as Repository2, but it has no Notes list and no change
        /// date.
        /// </summary>
        internal class Submitter
        {
            private readonly List<Phone> phones = new List<Phone>();

            private readonly List<string> emails = new List<string>();

            private readonly List<string> websites = new List<string>();

            private readonly List<string> faxes = new List<string>();

            private readonly List<Association2> associations = new List<Association2>();

            public string Id
            {
                get;
                set;
            }

            public string Name
            {
                get;
                set;
            }

            public Address Address { get; } = new Address();

            public List<Phone> GetPhones()
            {
                return phones;
            }

            public List<string> GetEmails()
            {
                return emails;
            }

            public List<string> GetWebsites()
            {
                return websites;
            }

            public List<string> GetFaxes()
            {
                return faxes;
            }

            public List<Association2> GetAssociations()
            {
                return associations;
            }
        }

        /// <summary>
        /// Used inside lists owned by records, events, names, citations and CitationData. An
        /// instance has an Id and Text, and either may be null, because nothing requires one or the
        /// other.
        /// </summary>
        internal class Note
        {
            public string Id
            {
                get;
                set;
            }

            public string Text
            {
                get;
                set;
            }

            public List<Citation2> Citations { get; } = new List<Citation2>();
        }

        /// <summary>
        /// Address1 and Address2 are auto-properties, while city, state, postal code and country go
        /// through Get/Set pairs. All six are independent strings that start as null.
        /// </summary>
        internal class Address
        {
            private string city;

            private string state;

            private string postalCode;

            private string country;

            public string Address1
            {
                get;
                set;
            }

            public string Address2
            {
                get;
                set;
            }

            public string GetCity()
            {
                return city;
            }

            public void SetCity(string value)
            {
                city = value;
            }

            public string GetState()
            {
                return state;
            }

            public void SetState(string value)
            {
                state = value;
            }

            public string GetPostalCode()
            {
                return postalCode;
            }

            public void SetPostalCode(string value)
            {
                postalCode = value;
            }

            public string GetCountry()
            {
                return country;
            }

            public void SetCountry(string value)
            {
                country = value;
            }
        }

        /// <summary>
        /// Stores seven strings behind Get/Set pairs plus an Id property. Id and the value behind
        /// GetSourceId are separate fields, so setting one leaves the other unchanged.
        /// </summary>
        internal class Link2
        {
            private string sourceId;

            private string role;

            private string label;

            private string reference;

            private string tag;

            private string language;

            private string format;

            public string GetSourceId()
            {
                return sourceId;
            }

            public void SetSourceId(string value)
            {
                sourceId = value;
            }

            public string Id
            {
                get;
                set;
            }

            public string GetRole()
            {
                return role;
            }

            public void SetRole(string value)
            {
                role = value;
            }

            public string GetLabel()
            {
                return label;
            }

            public void SetLabel(string value)
            {
                label = value;
            }

            public string GetReference()
            {
                return reference;
            }

            public void SetReference(string value)
            {
                reference = value;
            }

            public string GetTag()
            {
                return tag;
            }

            public void SetTag(string value)
            {
                tag = value;
            }

            public string GetLanguage()
            {
                return language;
            }

            public void SetLanguage(string value)
            {
                language = value;
            }

            public string GetFormat()
            {
                return format;
            }

            public void SetFormat(string value)
            {
                format = value;
            }
        }

        /// <summary>
        /// Holds a number string and a free-form Type. Neither is parsed or checked.
        /// </summary>
        internal class Phone
        {
            private string number;

            public string GetNumber()
            {
                return number;
            }

            public void SetNumber(string value)
            {
                number = value;
            }

            public string Type
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Serves both Individual.Facts and Family2.Facts. Besides date, place and cause, it
        /// carries its own address and contact lists, so contact details can sit on an event as
        /// well as on its owner.
        /// </summary>
        internal class Event
        {
            private string value;

            /// <summary>
            /// Nullable, so null and 0 are different values. It is stored only and is never used
            /// here to order any list.
            /// </summary>
            private int? sortOrder;

            private readonly List<Association2> associations = new List<Association2>();

            private readonly List<Phone> phones = new List<Phone>();

            private readonly List<string> emails = new List<string>();

            private readonly List<string> websites = new List<string>();

            private readonly List<string> faxes = new List<string>();

            public string Tag
            {
                get;
                set;
            }

            public string GetValue()
            {
                return value;
            }

            /// <summary>
            /// The parameter is named newValue so that it does not hide the value field; assigning
            /// from it stores the string as given, including null.
            /// </summary>
            public void SetValue(string newValue)
            {
                value = newValue;
            }

            public int? GetSortOrder()
            {
                return sortOrder;
            }

            public void SetSortOrder(int? value)
            {
                sortOrder = value;
            }

            public string Type
            {
                get;
                set;
            }

            /// <summary>
            /// Created with the event and get-only, so an event always has a Date object, even one
            /// whose string is null and whose ticks are 0.
            /// </summary>
            public Date Date { get; } = new Date();

            public string Place
            {
                get;
                set;
            }

            public string Cause
            {
                get;
                set;
            }

            public List<Note> Notes { get; } = new List<Note>();

            public List<Citation2> Citations { get; } = new List<Citation2>();

            public List<Association2> GetAssociations()
            {
                return associations;
            }

            /// <summary>
            /// Separate from any owner's address. An event with no location details still has an
            /// Address object whose fields are all null.
            /// </summary>
            public Address Address { get; } = new Address();

            public List<Phone> GetPhones()
            {
                return phones;
            }

            public List<string> GetEmails()
            {
                return emails;
            }

            public List<string> GetWebsites()
            {
                return websites;
            }

            public List<string> GetFaxes()
            {
                return faxes;
            }

            /// <summary>
            /// A GedcomValue whose text and numeric forms are stored apart. Setting the text does
            /// not fill the number.
            /// </summary>
            public GedcomValue Age { get; } = new GedcomValue();

            public bool IsPrivate
            {
                get;
                set;
            }

            /// <summary>
            /// Only a stored flag. Putting an event in Family2.Facts does not set it, and putting
            /// one in Individual.Facts does not clear it.
            /// </summary>
            public bool IsFamily
            {
                get;
                set;
            }

            /// <summary>
            /// A third classifying string next to Tag and Type. None of the three is derived from
            /// the others.
            /// </summary>
            public string TagType
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Appears in the association lists of almost every record type and of Event and Citation2.
        /// Id, Type and Kind are independent strings, and privacy goes through a Get/Set pair that
        /// defaults to false.
        /// </summary>
        internal class Association2
        {
            private bool isPrivate;

            public string Id
            {
                get;
                set;
            }

            public string Type
            {
                get;
                set;
            }

            public string Kind
            {
                get;
                set;
            }

            public bool GetIsPrivate()
            {
                return isPrivate;
            }

            public void SetIsPrivate(bool value)
            {
                isPrivate = value;
            }
        }

        /// <summary>
        /// Holds one form of a person's name. Names, the display name, Surname, Nickname and the
        /// prefix and suffix strings are all stored separately, and none is built from the others.
        /// </summary>
        internal class Name
        {
            private string displayName;

            private bool isPreferred;

            /// <summary>
            /// The only settable object-valued member in the model. A caller can replace the
            /// instance created here or set it to null, so readers cannot assume the original
            /// object is still in place.
            /// </summary>
            public GedcomValue Type { get; set; } = new GedcomValue();

            /// <summary>
            /// Holds a whole-name string that is unrelated to the display name and the parts below;
            /// changing Surname leaves it as it was.
            /// </summary>
            public string Names
            {
                get;
                set;
            }

            public string GetDisplayName()
            {
                return displayName;
            }

            public void SetDisplayName(string value)
            {
                displayName = value;
            }

            public string Surname
            {
                get;
                set;
            }

            public string Nickname
            {
                get;
                set;
            }

            public string SurnamePrefix
            {
                get;
                set;
            }

            public string Prefix
            {
                get;
                set;
            }

            public string Suffix
            {
                get;
                set;
            }

            public bool IsPrivate
            {
                get;
                set;
            }

            public List<Note> Notes { get; } = new List<Note>();

            public List<Citation2> Citations { get; } = new List<Citation2>();

            /// <summary>
            /// Returns the per-entry flag, which is false by default. As described above for
            /// Individual.Names, nothing limits how many entries carry it.
            /// </summary>
            public bool GetIsPreferred()
            {
                return isPreferred;
            }

            public void SetIsPreferred(bool value)
            {
                isPreferred = value;
            }
        }

        /// <summary>
        /// Describes one citation: Page, a CitationData part, a Quality value and notes. It has its
        /// own association list.
        /// </summary>
        internal class Citation2
        {
            private readonly List<Association2> associations = new List<Association2>();

            public string Id
            {
                get;
                set;
            }

            public string Page
            {
                get;
                set;
            }

            /// <summary>
            /// A CitationData with its own notes list and Date. Those notes are separate from
            /// Citation2.Notes, so a note added to one list does not appear in the other.
            /// </summary>
            public CitationData Data { get; } = new CitationData();

            /// <summary>
            /// A GedcomValue, so a quality can be kept as text, as a number, or both, with no link
            /// between them.
            /// </summary>
            public GedcomValue Quality { get; } = new GedcomValue();

            public List<Note> Notes { get; } = new List<Note>();

            public List<Association2> GetAssociations()
            {
                return associations;
            }
        }

        /// <summary>
        /// Links a source to one repository by string. Notes here are plain strings rather than
        /// Note objects.
        /// </summary>
        internal class RepositoryCitation
        {
            private readonly List<string> notes = new List<string>();

            public string RepositoryId
            {
                get;
                set;
            }

            public List<string> GetNotes()
            {
                return notes;
            }

            /// <summary>
            /// Field initializers run at construction whatever their position, so this list is
            /// ready even though it is declared below GetNotes.
            /// </summary>
            private readonly List<string> callNumbers = new List<string>();

            public List<string> GetCallNumbers()
            {
                return callNumbers;
            }
        }

        internal class CitationData
        {
            private readonly List<Note> notes = new List<Note>();

            public List<Note> GetNotes()
            {
                return notes;
            }

            public Date Date { get; } = new Date();
        }

        /// <summary>
        /// Carries only one string, which stays null until set.
        /// </summary>
        internal class SourceData
        {
            public string ResponsibleAgency
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Pairs a string value with a GedcomValue priority. The priority has no setter, so it is
        /// changed through the returned object.
        /// </summary>
        internal class Attribute2
        {
            private string value;

            private readonly GedcomValue priority = new GedcomValue();

            public string GetValue()
            {
                return value;
            }

            public void SetValue(string newValue)
            {
                value = newValue;
            }

            public GedcomValue GetPriority()
            {
                return priority;
            }
        }

        /// <summary>
        /// Wraps a single name string reached through GetName and SetName.
        /// </summary>
        internal class Alias
        {
            private string name;

            public string GetName()
            {
                return name;
            }

            public void SetName(string value)
            {
                name = value;
            }
        }

        /// <summary>
        /// Wraps one string per child. Family2 keeps a list of these rather than a list of strings.
        /// </summary>
        internal class ChildLink
        {
            public string Child
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Holds details about where the header's data came from, with its own contact shape
        /// matching Repository2 and Submitter. Its Date and Address are created with it and cannot
        /// be replaced.
        /// </summary>
        internal class HeaderSource
        {
            private string corporation;

            private readonly List<Phone> phones = new List<Phone>();

            private readonly List<string> emails = new List<string>();

            private readonly List<string> websites = new List<string>();

            private readonly List<string> faxes = new List<string>();

            /// <summary>
            /// A string member named Source inside a type named HeaderSource. It is independent of
            /// Name, Version and Data.
            /// </summary>
            public string Source
            {
                get;
                set;
            }

            public string Name
            {
                get;
                set;
            }

            public string Version
            {
                get;
                set;
            }

            public string GetCorporation()
            {
                return corporation;
            }

            public void SetCorporation(string value)
            {
                corporation = value;
            }

            public Address Address { get; } = new Address();

            public List<Phone> GetPhones()
            {
                return phones;
            }

            public List<string> GetEmails()
            {
                return emails;
            }

            public List<string> GetWebsites()
            {
                return websites;
            }

            public List<string> GetFaxes()
            {
                return faxes;
            }

            public string Data
            {
                get;
                set;
            }

            public ChangeDate Date { get; } = new ChangeDate();

            public string Copyright
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Pairs a text form with a long tick count stored independently. Setting the text does not
        /// compute ticks, so a Date whose string was set still reports 0 from GetTicks until
        /// SetTicks is called.
        /// </summary>
        internal class Date
        {
            private string value;

            /// <summary>
            /// Defaults to 0, which cannot be told apart from a tick value that was never set.
            /// </summary>
            private long ticks;

            public string GetValue()
            {
                return value;
            }

            public void SetValue(string newValue)
            {
                value = newValue;
            }

            public long GetTicks()
            {
                return ticks;
            }

            public void SetTicks(long value)
            {
                ticks = value;
            }
        }

        /// <summary>
        /// Holds date and time as two strings plus a numeric timestamp. None is derived from the
        /// others, so setting Date leaves GetTimestamp at 0.
        /// </summary>
        internal class ChangeDate
        {
            private long timestamp;

            public string Date
            {
                get;
                set;
            }

            public string Time
            {
                get;
                set;
            }

            public long GetTimestamp()
            {
                return timestamp;
            }

            public void SetTimestamp(long value)
            {
                timestamp = value;
            }
        }

        /// <summary>
        /// Pairs a text form with a long, the two stored separately. SetValue("12") leaves
        /// GetNumericValue at 0, and SetNumericValue(12) leaves GetValue null, so readers must
        /// decide which form to trust.
        /// </summary>
        internal class GedcomValue
        {
            private string value;

            /// <summary>
            /// Defaults to 0 and, like Date ticks, cannot tell "never set" from an explicit zero.
            /// </summary>
            private long numericValue;

            public string GetValue()
            {
                return value;
            }

            public void SetValue(string newValue)
            {
                value = newValue;
            }

            public long GetNumericValue()
            {
                return numericValue;
            }

            public void SetNumericValue(long value)
            {
                numericValue = value;
            }
        }
    }
}
