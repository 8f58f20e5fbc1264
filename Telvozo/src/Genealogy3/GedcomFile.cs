/*
 * Holds an in-memory object model of genealogy data as classes nested inside GedcomFile, with no
 * parsing, validation or input and output in this code. The larger records (header, family,
 * individual, repository, submitter, text, source, agent, research task) are built from small
 * shared types such as Link, TypeCode, GedcomDate, Note and Citation. Every member of class or
 * list type is a readonly field that its class's constructor creates and that is exposed through a
 * getter only. Callers therefore fill the graph by changing those objects and adding to their
 * lists, never by replacing them. Strings, nullable numbers and flags keep their language defaults
 * until a setter assigns them.
 */
using System.Collections.Generic;

namespace Genealogy3
{
    /// <summary>
    /// Has no fields, methods or constructor logic of its own and only groups the nested types,
    /// which outside code names as GedcomFile.FamilyRecord, GedcomFile.Link and so on. The class
    /// has no access modifier and sits directly in a namespace, so it is internal and the model is
    /// visible only inside its own assembly. Nested types refer to one another by their short names
    /// because they share this enclosing class.
    /// </summary>
    class GedcomFile
    {
        internal class FileHeader
        {
            string version;
            /// <summary>
            /// Plain strings with no de-duplication, so adding the same contributor twice leaves
            /// two entries, and the list keeps insertion order.
            /// </summary>
            readonly List<string> contributors;
            readonly Publication source;
            string destination;
            readonly ChangeStamp date;
            string lang;
            string copyright;
            string language;
            string repositoryRef;
            readonly List<Note> notes;
            readonly List<Link> attribution;
            string title;
            public string Version
            {
                get { return version; }
                set
                {
                    version = value;
                }
            }
            /// <summary>
            /// Returns the live list, not a copy, so Add, Remove or Clear on the result changes
            /// this header directly. The same holds for every list getter in this model.
            /// </summary>
            public List<string> Contributors
            {
                get { return contributors; }
            }
            public Publication Source
            {
                get { return source; }
            }
            public string Destination
            {
                get { return destination; }
                set
                {
                    destination = value;
                }
            }
            public ChangeStamp Date
            {
                get { return date; }
            }
            public string Lang
            {
                get { return lang; }
                set
                {
                    lang = value;
                }
            }
            public string Copyright
            {
                get { return copyright; }
                set
                {
                    copyright = value;
                }
            }
            public string Language
            {
                get { return language; }
                set
                {
                    language = value;
                }
            }
            public string RepositoryRef
            {
                get { return repositoryRef; }
                set
                {
                    repositoryRef = value;
                }
            }
            public List<Note> Notes
            {
                get { return notes; }
            }
            public List<Link> Attribution
            {
                get { return attribution; }
            }
            public string Title
            {
                get { return title; }
                set
                {
                    title = value;
                }
            }
            /// <summary>
            /// Creates the five reference members (contributors, source, date, notes, attribution),
            /// so each of their getters returns a non-null object from the start. The seven strings
            /// stay null until they are assigned.
            /// </summary>
            public FileHeader()
            {
                contributors = new List<string>();
                source = new Publication();
                date = new ChangeStamp();
                notes = new List<Note>();
                attribution = new List<Link>();
            }
        }

        /// <summary>
        /// Only Id is settable. Every other member is a get-only object or list created in the
        /// constructor. Husband and Wife are always non-null Link objects, so code that checks
        /// whether a spouse is recorded must test Husband.Href or Wife.Href, which are null until
        /// set, and must not compare Husband or Wife with null. Children holds FamilyEventRecord
        /// items, the same type IndividualRecord.Relationships uses, and does not hold links to
        /// people.
        /// </summary>
        internal class FamilyRecord
        {
            string id;
            readonly DateText identifiers;
            readonly List<Event> facts;
            readonly List<FamilyEventRecord> children;
            readonly Link husband;
            readonly Link wife;
            readonly List<Link> parentAssociations;
            readonly List<Association> associations;
            readonly List<Link> userReferences;
            readonly List<OrdinanceEvent> marriages;
            readonly List<ReferenceRecord> dissolvedMarriages;
            readonly LineageInfo modified;
            readonly ChangeRecord submitter;
            readonly List<Note> notes;
            readonly List<Link> attribution;
            readonly List<Citation> citations;
            readonly List<MultimediaLink> multimedia;
            /// <summary>
            /// TypeCode here binds to the nested GedcomFile.TypeCode class and not to the
            /// System.TypeCode enum, because only System.Collections.Generic is imported and types
            /// nested in the enclosing class are found first. Restriction therefore has Original,
            /// Formal and Sort properties, not enum values.
            /// </summary>
            readonly TypeCode restriction;
            public string Id
            {
                get { return id; }
                // The value is stored as given, with no format or uniqueness check, so two records
                // can be given the same Id without anything here noticing.
                set
                {
                    id = value;
                }
            }
            public DateText Identifiers
            {
                get { return identifiers; }
            }
            public List<Event> Facts
            {
                get { return facts; }
            }
            public List<FamilyEventRecord> Children
            {
                get { return children; }
            }
            public Link Husband
            {
                get { return husband; }
            }
            public Link Wife
            {
                get { return wife; }
            }
            public List<Link> ParentAssociations
            {
                get { return parentAssociations; }
            }
            public List<Association> Associations
            {
                get { return associations; }
            }
            public List<Link> UserReferences
            {
                get { return userReferences; }
            }
            public List<OrdinanceEvent> Marriages
            {
                get { return marriages; }
            }
            public List<ReferenceRecord> DissolvedMarriages
            {
                get { return dissolvedMarriages; }
            }
            public LineageInfo Modified
            {
                get { return modified; }
            }
            public ChangeRecord Submitter
            {
                get { return submitter; }
            }
            public List<Note> Notes
            {
                get { return notes; }
            }
            public List<Link> Attribution
            {
                get { return attribution; }
            }
            public List<Citation> Citations
            {
                get { return citations; }
            }
            public List<MultimediaLink> Multimedia
            {
                get { return multimedia; }
            }
            public TypeCode Restriction
            {
                get { return restriction; }
            }
            /// <summary>
            /// Allocates 21 objects for each new family: the 17 direct members, plus a ChangeStamp
            /// and two lists inside LineageInfo and one ChangeStamp inside ChangeRecord. Id is the
            /// only field left null.
            /// </summary>
            public FamilyRecord()
            {
                identifiers = new DateText();
                facts = new List<Event>();
                children = new List<FamilyEventRecord>();
                husband = new Link();
                wife = new Link();
                parentAssociations = new List<Link>();
                associations = new List<Association>();
                userReferences = new List<Link>();
                marriages = new List<OrdinanceEvent>();
                dissolvedMarriages = new List<ReferenceRecord>();
                modified = new LineageInfo();
                submitter = new ChangeRecord();
                notes = new List<Note>();
                attribution = new List<Link>();
                citations = new List<Citation>();
                multimedia = new List<MultimediaLink>();
                restriction = new TypeCode();
            }
        }

        /// <summary>
        /// The widest record in the model: 23 get-only members, a settable Id, a three-state
        /// Colored and ten bool flags. The flags are independent fields and nothing here keeps them
        /// consistent. For example, setting IsOkToCombine changes neither IsOkToCombineIfSelected
        /// nor ShowMergeProposal, and setting IsChangedAndNotSavedOnServer has no effect on any
        /// other member.
        /// </summary>
        internal class IndividualRecord
        {
            string id;
            readonly DateText identifiers;
            readonly List<NameRecord> names;
            readonly ValueRecord sex;
            readonly List<Event> facts;
            readonly List<FamilyEventRecord> relationships;
            readonly List<OrdinanceEvent> living;
            /// <summary>
            /// The backing field is named privateEntries because private is a C# keyword and cannot
            /// be used as a plain identifier; the public property is Private.
            /// </summary>
            readonly List<TaskRecord> privateEntries;
            readonly List<Annotation> thoughtToBe;
            readonly List<Link> groupMembership;
            readonly List<ReferenceRecord> branchStatus;
            readonly List<Association> associations;
            readonly List<Link> userReferences;
            readonly List<Link> bookmark;
            readonly List<Link> conversation;
            readonly LineageInfo modified;
            readonly ChangeRecord submitter;
            readonly List<Note> notes;
            readonly List<Link> attribution;
            readonly List<Citation> citations;
            readonly List<MultimediaLink> multimedia;
            /// <summary>
            /// A bool? with three states: null (the default, never set), true and false. A test
            /// such as Colored == true treats null the same as false, while reading Colored.Value
            /// on null throws InvalidOperationException.
            /// </summary>
            bool? colored;
            /// <summary>
            /// Changes, OnDemand and VariationRequest are three separate lists of the same
            /// DnaResult type. A result added to one does not appear in the others unless the
            /// caller adds it to each.
            /// </summary>
            readonly List<DnaResult> changes;
            readonly List<DnaResult> onDemand;
            readonly List<DnaResult> variationRequest;
            /// <summary>
            /// All ten flags from here down start false, including IsOk and CanBeChanged, so a
            /// freshly built record reads as not OK and not changeable until a caller sets them.
            /// </summary>
            bool isEndOfTree;
            bool lds;
            bool isOk;
            bool isOkToCombine;
            bool isOkToCombineIfSelected;
            bool showMergeProposal;
            bool isChangedAndNotSavedOnServer;
            bool proposeToMergeWithInview;
            bool canBeChanged;
            bool isRoot;
            public string Id
            {
                get { return id; }
                set
                {
                    id = value;
                }
            }
            public DateText Identifiers
            {
                get { return identifiers; }
            }
            public List<NameRecord> Names
            {
                get { return names; }
            }
            public ValueRecord Sex
            {
                get { return sex; }
            }
            public List<Event> Facts
            {
                get { return facts; }
            }
            public List<FamilyEventRecord> Relationships
            {
                get { return relationships; }
            }
            public List<OrdinanceEvent> Living
            {
                get { return living; }
            }
            public List<TaskRecord> Private
            {
                get { return privateEntries; }
            }
            public List<Annotation> ThoughtToBe
            {
                get { return thoughtToBe; }
            }
            public List<Link> GroupMembership
            {
                get { return groupMembership; }
            }
            public List<ReferenceRecord> BranchStatus
            {
                get { return branchStatus; }
            }
            public List<Association> Associations
            {
                get { return associations; }
            }
            public List<Link> UserReferences
            {
                get { return userReferences; }
            }
            public List<Link> Bookmark
            {
                get { return bookmark; }
            }
            public List<Link> Conversation
            {
                get { return conversation; }
            }
            public LineageInfo Modified
            {
                get { return modified; }
            }
            public ChangeRecord Submitter
            {
                get { return submitter; }
            }
            public List<Note> Notes
            {
                get { return notes; }
            }
            public List<Link> Attribution
            {
                get { return attribution; }
            }
            public List<Citation> Citations
            {
                get { return citations; }
            }
            public List<MultimediaLink> Multimedia
            {
                get { return multimedia; }
            }
            public bool? Colored
            {
                get { return colored; }
                set
                {
                    colored = value;
                }
            }
            public List<DnaResult> Changes
            {
                get { return changes; }
            }
            public List<DnaResult> OnDemand
            {
                get { return onDemand; }
            }
            public List<DnaResult> VariationRequest
            {
                get { return variationRequest; }
            }
            public bool IsEndOfTree
            {
                get { return isEndOfTree; }
                set
                {
                    isEndOfTree = value;
                }
            }
            public bool Lds
            {
                get { return lds; }
                set
                {
                    lds = value;
                }
            }
            public bool IsOk
            {
                get { return isOk; }
                set
                {
                    isOk = value;
                }
            }
            public bool IsOkToCombine
            {
                get { return isOkToCombine; }
                set
                {
                    isOkToCombine = value;
                }
            }
            public bool IsOkToCombineIfSelected
            {
                get { return isOkToCombineIfSelected; }
                set
                {
                    isOkToCombineIfSelected = value;
                }
            }
            public bool ShowMergeProposal
            {
                get { return showMergeProposal; }
                set
                {
                    showMergeProposal = value;
                }
            }
            public bool IsChangedAndNotSavedOnServer
            {
                get { return isChangedAndNotSavedOnServer; }
                set
                {
                    isChangedAndNotSavedOnServer = value;
                }
            }
            public bool ProposeToMergeWithInview
            {
                get { return proposeToMergeWithInview; }
                set
                {
                    proposeToMergeWithInview = value;
                }
            }
            public bool CanBeChanged
            {
                get { return canBeChanged; }
                set
                {
                    canBeChanged = value;
                }
            }
            public bool IsRoot
            {
                get { return isRoot; }
                set
                {
                    isRoot = value;
                }
            }
            /// <summary>
            /// Allocates 27 objects besides the record itself: 23 direct members, three inside
            /// LineageInfo (a ChangeStamp and two lists) and one ChangeStamp inside ChangeRecord.
            /// Every list starts empty and Id stays null.
            /// </summary>
            public IndividualRecord()
            {
                identifiers = new DateText();
                names = new List<NameRecord>();
                sex = new ValueRecord();
                facts = new List<Event>();
                relationships = new List<FamilyEventRecord>();
                living = new List<OrdinanceEvent>();
                privateEntries = new List<TaskRecord>();
                thoughtToBe = new List<Annotation>();
                groupMembership = new List<Link>();
                branchStatus = new List<ReferenceRecord>();
                associations = new List<Association>();
                userReferences = new List<Link>();
                bookmark = new List<Link>();
                conversation = new List<Link>();
                modified = new LineageInfo();
                submitter = new ChangeRecord();
                notes = new List<Note>();
                attribution = new List<Link>();
                citations = new List<Citation>();
                multimedia = new List<MultimediaLink>();
                changes = new List<DnaResult>();
                onDemand = new List<DnaResult>();
                variationRequest = new List<DnaResult>();
            }
        }

        /// <summary>
        /// Files holds MediaFile items, each with its own Id, while Sources holds Link objects and
        /// ParentIds holds bare id strings. Nothing here checks that an id in ParentIds matches the
        /// Id of any other record, so dangling or repeated ids are stored as given.
        /// </summary>
        internal class RepositoryRecord
        {
            readonly DateText identifiers;
            string id;
            readonly List<MediaFile> files;
            readonly List<ReferenceRecord> branchStatus;
            readonly List<Note> notes;
            readonly List<Link> sources;
            readonly List<Citation> citations;
            readonly ChangeRecord submitter;
            readonly LineageInfo modified;
            readonly List<string> parentIds;
            public DateText Identifiers
            {
                get { return identifiers; }
            }
            public string Id
            {
                get { return id; }
                set
                {
                    id = value;
                }
            }
            public List<MediaFile> Files
            {
                get { return files; }
            }
            public List<ReferenceRecord> BranchStatus
            {
                get { return branchStatus; }
            }
            public List<Note> Notes
            {
                get { return notes; }
            }
            public List<Link> Sources
            {
                get { return sources; }
            }
            public List<Citation> Citations
            {
                get { return citations; }
            }
            public ChangeRecord Submitter
            {
                get { return submitter; }
            }
            public LineageInfo Modified
            {
                get { return modified; }
            }
            public List<string> ParentIds
            {
                get { return parentIds; }
            }
            /// <summary>
            /// Creates the nine get-only members, which with the inner objects of LineageInfo and
            /// ChangeRecord makes 13 allocations. Id starts null.
            /// </summary>
            public RepositoryRecord()
            {
                identifiers = new DateText();
                files = new List<MediaFile>();
                branchStatus = new List<ReferenceRecord>();
                notes = new List<Note>();
                sources = new List<Link>();
                citations = new List<Citation>();
                submitter = new ChangeRecord();
                modified = new LineageInfo();
                parentIds = new List<string>();
            }
        }

        /// <summary>
        /// Contact data is kept in four flat string lists (email addresses, phone numbers,
        /// homepages, alternate homepages) that keep insertion order and allow duplicates. Address
        /// is a single non-null Address whose eight strings start null, so an absent address looks
        /// like an Address with every field null, not like a null reference.
        /// </summary>
        internal class SubmitterRecord
        {
            string id;
            string name;
            readonly Address address;
            readonly List<string> emailAddresses;
            readonly List<string> phoneNumbers;
            readonly List<string> homepages;
            readonly List<string> alternateHomepages;
            readonly List<Note> notes;
            readonly List<Link> attribution;
            readonly List<ReferenceRecord> branchStatus;
            /// <summary>
            /// A ChangeRecord held by the submitter record itself, separate from Modified. The two
            /// carry separate ChangeStamp instances, so updating one leaves the other untouched.
            /// </summary>
            readonly ChangeRecord submitter;
            readonly LineageInfo modified;
            public string Id
            {
                get { return id; }
                set
                {
                    id = value;
                }
            }
            public string Name
            {
                get { return name; }
                set
                {
                    name = value;
                }
            }
            public Address Address
            {
                get { return address; }
            }
            public List<string> EmailAddresses
            {
                get { return emailAddresses; }
            }
            public List<string> PhoneNumbers
            {
                get { return phoneNumbers; }
            }
            public List<string> Homepages
            {
                get { return homepages; }
            }
            public List<string> AlternateHomepages
            {
                get { return alternateHomepages; }
            }
            public List<Note> Notes
            {
                get { return notes; }
            }
            public List<Link> Attribution
            {
                get { return attribution; }
            }
            public List<ReferenceRecord> BranchStatus
            {
                get { return branchStatus; }
            }
            public ChangeRecord Submitter
            {
                get { return submitter; }
            }
            public LineageInfo Modified
            {
                get { return modified; }
            }
            /// <summary>
            /// Creates the ten reference members. Id and Name are the only fields left null.
            /// </summary>
            public SubmitterRecord()
            {
                address = new Address();
                emailAddresses = new List<string>();
                phoneNumbers = new List<string>();
                homepages = new List<string>();
                alternateHomepages = new List<string>();
                notes = new List<Note>();
                attribution = new List<Link>();
                branchStatus = new List<ReferenceRecord>();
                submitter = new ChangeRecord();
                modified = new LineageInfo();
            }
        }

        /// <summary>
        /// Unlike most records here, Notes holds TextBlock2 items rather than Note objects. Code
        /// that walks notes across all record types must therefore handle both element types. Text,
        /// Lang and Language are independent settable strings and none is derived from another.
        /// </summary>
        internal class TextRecord
        {
            string id;
            string text;
            string lang;
            string language;
            readonly List<Citation> citations;
            readonly List<TextBlock2> notes;
            readonly List<ReferenceRecord> branchStatus;
            readonly ChangeRecord submitter;
            readonly LineageInfo modified;
            public string Id
            {
                get { return id; }
                set
                {
                    id = value;
                }
            }
            public string Text
            {
                get { return text; }
                set
                {
                    text = value;
                }
            }
            public string Lang
            {
                get { return lang; }
                set
                {
                    lang = value;
                }
            }
            public string Language
            {
                get { return language; }
                set
                {
                    language = value;
                }
            }
            public List<Citation> Citations
            {
                get { return citations; }
            }
            public List<TextBlock2> Notes
            {
                get { return notes; }
            }
            public List<ReferenceRecord> BranchStatus
            {
                get { return branchStatus; }
            }
            public ChangeRecord Submitter
            {
                get { return submitter; }
            }
            public LineageInfo Modified
            {
                get { return modified; }
            }
            /// <summary>
            /// Creates the five get-only members. The four strings (Id, Text, Lang, Language) stay
            /// null.
            /// </summary>
            public TextRecord()
            {
                citations = new List<Citation>();
                notes = new List<TextBlock2>();
                branchStatus = new List<ReferenceRecord>();
                submitter = new ChangeRecord();
                modified = new LineageInfo();
            }
        }

        /// <summary>
        /// Text is one TextBlock2 rather than a list, and RepositoryCitations holds
        /// RepositoryCitation items, each with its own CallNumbers list. Data is a SourceData whose
        /// Events list holds EventDetail items, each with its own Place. A source can therefore
        /// carry several places, all nested below Data.
        /// </summary>
        internal class SourceRecord
        {
            string id;
            readonly SourceData data;
            string author;
            string title;
            string abbreviation;
            string publisher;
            readonly TextBlock2 text;
            readonly List<RepositoryCitation> repositoryCitations;
            readonly List<ReferenceRecord> branchStatus;
            readonly ChangeRecord submitter;
            readonly LineageInfo modified;
            readonly List<Note> notes;
            readonly List<Link> attribution;
            readonly List<MultimediaLink> multimedia;
            public string Id
            {
                get { return id; }
                set
                {
                    id = value;
                }
            }
            public SourceData Data
            {
                get { return data; }
            }
            public string Author
            {
                get { return author; }
                set
                {
                    author = value;
                }
            }
            public string Title
            {
                get { return title; }
                set
                {
                    title = value;
                }
            }
            public string Abbreviation
            {
                get { return abbreviation; }
                set
                {
                    abbreviation = value;
                }
            }
            public string Publisher
            {
                get { return publisher; }
                set
                {
                    publisher = value;
                }
            }
            public TextBlock2 Text
            {
                get { return text; }
            }
            public List<RepositoryCitation> RepositoryCitations
            {
                get { return repositoryCitations; }
            }
            public List<ReferenceRecord> BranchStatus
            {
                get { return branchStatus; }
            }
            public ChangeRecord Submitter
            {
                get { return submitter; }
            }
            public LineageInfo Modified
            {
                get { return modified; }
            }
            public List<Note> Notes
            {
                get { return notes; }
            }
            public List<Link> Attribution
            {
                get { return attribution; }
            }
            public List<MultimediaLink> Multimedia
            {
                get { return multimedia; }
            }
            /// <summary>
            /// Creates nine members. Counting the TextBlock2, the SourceData with its three lists
            /// and the LineageInfo and ChangeRecord internals, a new SourceRecord allocates 16
            /// objects. Id, Author, Title, Abbreviation and Publisher stay null.
            /// </summary>
            public SourceRecord()
            {
                data = new SourceData();
                text = new TextBlock2();
                repositoryCitations = new List<RepositoryCitation>();
                branchStatus = new List<ReferenceRecord>();
                submitter = new ChangeRecord();
                modified = new LineageInfo();
                notes = new List<Note>();
                attribution = new List<Link>();
                multimedia = new List<MultimediaLink>();
            }
        }

        /// <summary>
        /// Close to SubmitterRecord in shape, but it adds five string lists (alternate names,
        /// same-as entries, jurisdictions, organized names, languages) and a multimedia list. Each
        /// string list keeps order and duplicates, and none is checked against the others, so the
        /// same string may appear in AlternateNames and SameAs at once.
        /// </summary>
        internal class AgentRecord
        {
            string id;
            string name;
            readonly Address address;
            readonly List<string> alternateNames;
            readonly List<string> sameAs;
            readonly List<string> jurisdictions;
            readonly List<string> organizedNames;
            readonly List<MultimediaLink> multimedia;
            readonly List<Note> notes;
            readonly List<Link> attribution;
            readonly List<string> languages;
            readonly List<ReferenceRecord> branchStatus;
            readonly ChangeRecord submitter;
            readonly LineageInfo modified;
            public string Id
            {
                get { return id; }
                set
                {
                    id = value;
                }
            }
            public string Name
            {
                get { return name; }
                set
                {
                    name = value;
                }
            }
            public Address Address
            {
                get { return address; }
            }
            public List<string> AlternateNames
            {
                get { return alternateNames; }
            }
            public List<string> SameAs
            {
                get { return sameAs; }
            }
            public List<string> Jurisdictions
            {
                get { return jurisdictions; }
            }
            public List<string> OrganizedNames
            {
                get { return organizedNames; }
            }
            public List<MultimediaLink> Multimedia
            {
                get { return multimedia; }
            }
            public List<Note> Notes
            {
                get { return notes; }
            }
            public List<Link> Attribution
            {
                get { return attribution; }
            }
            public List<string> Languages
            {
                get { return languages; }
            }
            public List<ReferenceRecord> BranchStatus
            {
                get { return branchStatus; }
            }
            public ChangeRecord Submitter
            {
                get { return submitter; }
            }
            public LineageInfo Modified
            {
                get { return modified; }
            }
            /// <summary>
            /// Creates all twelve reference members, so every list getter returns an empty list
            /// rather than null. Id and Name stay null.
            /// </summary>
            public AgentRecord()
            {
                address = new Address();
                alternateNames = new List<string>();
                sameAs = new List<string>();
                jurisdictions = new List<string>();
                organizedNames = new List<string>();
                multimedia = new List<MultimediaLink>();
                notes = new List<Note>();
                attribution = new List<Link>();
                languages = new List<string>();
                branchStatus = new List<ReferenceRecord>();
                submitter = new ChangeRecord();
                modified = new LineageInfo();
            }
        }

        /// <summary>
        /// Holds eight settable strings and three separate GedcomDate instances. ClosedDate exists
        /// from construction on, even before any date is recorded, so code that asks whether a
        /// closing date is present must inspect its fields, for example ClosedDate.Date being null,
        /// and must not compare ClosedDate with null. Status and Priority are TypeCode objects,
        /// Repository and Source are single Links, and SourceReferences is a list of Links.
        /// </summary>
        internal class ResearchTask
        {
            string id;
            string title;
            string description;
            string comments;
            string results;
            string location;
            string type;
            string category;
            readonly GedcomDate openDate;
            readonly GedcomDate reviewDate;
            readonly GedcomDate closedDate;
            readonly TypeCode status;
            readonly TypeCode priority;
            readonly Link repository;
            readonly Link source;
            readonly List<Link> sourceReferences;
            readonly List<ReferenceRecord> branchStatus;
            readonly ChangeRecord submitter;
            readonly LineageInfo modified;
            public string Id
            {
                get { return id; }
                set
                {
                    id = value;
                }
            }
            public string Title
            {
                get { return title; }
                set
                {
                    title = value;
                }
            }
            public string Description
            {
                get { return description; }
                set
                {
                    description = value;
                }
            }
            public string Comments
            {
                get { return comments; }
                set
                {
                    comments = value;
                }
            }
            public string Results
            {
                get { return results; }
                set
                {
                    results = value;
                }
            }
            public string Location
            {
                get { return location; }
                set
                {
                    location = value;
                }
            }
            public string Type
            {
                get { return type; }
                set
                {
                    type = value;
                }
            }
            public string Category
            {
                get { return category; }
                set
                {
                    category = value;
                }
            }
            public GedcomDate OpenDate
            {
                get { return openDate; }
            }
            public GedcomDate ReviewDate
            {
                get { return reviewDate; }
            }
            public GedcomDate ClosedDate
            {
                get { return closedDate; }
            }
            public TypeCode Status
            {
                get { return status; }
            }
            public TypeCode Priority
            {
                get { return priority; }
            }
            public Link Repository
            {
                get { return repository; }
            }
            public Link Source
            {
                get { return source; }
            }
            public List<Link> SourceReferences
            {
                get { return sourceReferences; }
            }
            public List<ReferenceRecord> BranchStatus
            {
                get { return branchStatus; }
            }
            public ChangeRecord Submitter
            {
                get { return submitter; }
            }
            public LineageInfo Modified
            {
                get { return modified; }
            }
            /// <summary>
            /// Creates eleven members, including three distinct GedcomDate objects, so writing to
            /// OpenDate never affects ReviewDate or ClosedDate. The eight strings stay null.
            /// </summary>
            public ResearchTask()
            {
                openDate = new GedcomDate();
                reviewDate = new GedcomDate();
                closedDate = new GedcomDate();
                status = new TypeCode();
                priority = new TypeCode();
                repository = new Link();
                source = new Link();
                sourceReferences = new List<Link>();
                branchStatus = new List<ReferenceRecord>();
                submitter = new ChangeRecord();
                modified = new LineageInfo();
            }
        }

        /// <summary>
        /// Rating is an int? that is null until set. A rating of 0 is stored as a real value and
        /// stays distinct from never rated, and no range is enforced, so -3 or 1000 is kept as
        /// given. Location and Title are free strings, and FileLanguages holds MediaReference
        /// items, each with its own MediaType.
        /// </summary>
        internal class MediaFile
        {
            string id;
            string descriptionRef;
            readonly TypeCode mediaType;
            string title;
            readonly List<MediaReference> fileLanguages;
            readonly GedcomDate date;
            int? rating;
            string location;
            public string Id
            {
                get { return id; }
                set
                {
                    id = value;
                }
            }
            public string DescriptionRef
            {
                get { return descriptionRef; }
                set
                {
                    descriptionRef = value;
                }
            }
            public TypeCode MediaType
            {
                get { return mediaType; }
            }
            public string Title
            {
                get { return title; }
                set
                {
                    title = value;
                }
            }
            public List<MediaReference> FileLanguages
            {
                get { return fileLanguages; }
            }
            public GedcomDate Date
            {
                get { return date; }
            }
            /// <summary>
            /// Example: new MediaFile().Rating is null and Rating.HasValue is false; after Rating =
            /// 0, HasValue is true and Rating.Value is 0.
            /// </summary>
            public int? Rating
            {
                get { return rating; }
                set
                {
                    rating = value;
                }
            }
            public string Location
            {
                get { return location; }
                set
                {
                    location = value;
                }
            }
            /// <summary>
            /// Creates MediaType, FileLanguages and Date. Id, DescriptionRef, Title, Location and
            /// Rating keep their defaults (null).
            /// </summary>
            public MediaFile()
            {
                mediaType = new TypeCode();
                fileLanguages = new List<MediaReference>();
                date = new GedcomDate();
            }
        }

        /// <summary>
        /// Has no constructor, so all eight strings are null on a new instance. SubmitterRecord,
        /// AgentRecord, Event and Publication each create their own Address, so an Address is never
        /// shared between two owners unless code outside these constructors arranges it. Address1
        /// and Address2 are independent of Details and are not combined.
        /// </summary>
        internal class Address
        {
            string details;
            string address1;
            string address2;
            string city;
            string state;
            string postalCode;
            string country;
            string addressType;
            public string Details
            {
                get { return details; }
                set
                {
                    details = value;
                }
            }
            public string Address1
            {
                get { return address1; }
                set
                {
                    address1 = value;
                }
            }
            public string Address2
            {
                get { return address2; }
                set
                {
                    address2 = value;
                }
            }
            public string City
            {
                get { return city; }
                set
                {
                    city = value;
                }
            }
            public string State
            {
                get { return state; }
                set
                {
                    state = value;
                }
            }
            public string PostalCode
            {
                get { return postalCode; }
                set
                {
                    postalCode = value;
                }
            }
            public string Country
            {
                get { return country; }
                set
                {
                    country = value;
                }
            }
            public string AddressType
            {
                get { return addressType; }
                set
                {
                    addressType = value;
                }
            }
        }

        /// <summary>
        /// Person is a Link and Role a TypeCode, and both exist from construction on. Code that
        /// checks whether a person is set must test Person.Href. FamilyRecord, IndividualRecord and
        /// Event each keep their own Associations list of this type.
        /// </summary>
        internal class Association
        {
            readonly Link person;
            readonly TypeCode role;
            readonly List<Citation> citations;
            readonly List<Note> notes;
            readonly List<Link> attribution;
            public Link Person
            {
                get { return person; }
            }
            public TypeCode Role
            {
                get { return role; }
            }
            public List<Citation> Citations
            {
                get { return citations; }
            }
            public List<Note> Notes
            {
                get { return notes; }
            }
            public List<Link> Attribution
            {
                get { return attribution; }
            }
            /// <summary>
            /// Creates five members. Association has no scalar fields, so after construction it
            /// holds only empty objects and empty lists.
            /// </summary>
            public Association()
            {
                person = new Link();
                role = new TypeCode();
                citations = new List<Citation>();
                notes = new List<Note>();
                attribution = new List<Link>();
            }
        }

        /// <summary>
        /// Exposed as Modified on most records. It bundles a ChangeStamp with notes and
        /// attribution, and its constructor allocates three objects, so every record owning one
        /// carries that cost even when nothing is recorded.
        /// </summary>
        internal class LineageInfo
        {
            readonly ChangeStamp date;
            readonly List<Note> notes;
            readonly List<Link> attribution;
            public ChangeStamp Date
            {
                get { return date; }
            }
            public List<Note> Notes
            {
                get { return notes; }
            }
            public List<Link> Attribution
            {
                get { return attribution; }
            }
            public LineageInfo()
            {
                date = new ChangeStamp();
                notes = new List<Note>();
                attribution = new List<Link>();
            }
        }

        /// <summary>
        /// Wraps a single ChangeStamp and is exposed through properties named Submitter on the
        /// records that own one. Its Date is never null, but the Date and Time strings inside it
        /// are null until set.
        /// </summary>
        internal class ChangeRecord
        {
            readonly ChangeStamp date;
            public ChangeStamp Date
            {
                get { return date; }
            }
            public ChangeRecord()
            {
                date = new ChangeStamp();
            }
        }

        /// <summary>
        /// The largest leaf type: four settable strings plus Number, a settable IsFamily flag, and
        /// 20 get-only members. Date and SortDate are separate GedcomDate objects. Age, Husband,
        /// Wife and Child are TypeCode objects while Family is a Link, so values stored on them
        /// have different shapes. The four tag lists (NameTags, TitleTags, PlacePartsTags,
        /// PartialTags) are plain string lists.
        /// </summary>
        internal class Event
        {
            string tag;
            string value;
            /// <summary>
            /// Nullable, so an event with no number (null) stays distinguishable from one numbered
            /// 0.
            /// </summary>
            int? number;
            string type;
            readonly GedcomDate date;
            readonly Place place;
            string responsibleAgency;
            string religiousAffiliation;
            string cause;
            readonly DateText qualifiers;
            /// <summary>
            /// A second GedcomDate independent of Date. Setting Date.Date or Date.Sortkey does not
            /// update SortDate, so code that orders events by SortDate.Sortkey sees 0 for any event
            /// whose SortDate was never filled.
            /// </summary>
            readonly GedcomDate sortDate;
            readonly List<Association> associations;
            readonly List<Note> notes;
            readonly List<Link> attribution;
            readonly List<Citation> citations;
            readonly List<string> sourceReferences;
            readonly List<MultimediaLink> multimedia;
            readonly Address address;
            readonly List<string> nameTags;
            readonly List<string> titleTags;
            readonly List<string> placePartsTags;
            readonly List<string> partialTags;
            readonly TypeCode age;
            readonly TypeCode husband;
            readonly TypeCode wife;
            readonly Link family;
            readonly TypeCode child;
            bool isFamily;
            public string Tag
            {
                get { return tag; }
                set
                {
                    tag = value;
                }
            }
            public string Value
            {
                // The field is named value, which clashes with the setter's implicit parameter, so
                // both accessors refer to it as this.value.
                get { return this.value; }
                set
                {
                    // Without this., the line would read value = value, which assigns the
                    // parameter to itself and leaves the field null.
                    this.value = value;
                }
            }
            public int? Number
            {
                get { return number; }
                set
                {
                    number = value;
                }
            }
            public string Type
            {
                get { return type; }
                set
                {
                    type = value;
                }
            }
            public GedcomDate Date
            {
                get { return date; }
            }
            public Place Place
            {
                get { return place; }
            }
            public string ResponsibleAgency
            {
                get { return responsibleAgency; }
                set
                {
                    responsibleAgency = value;
                }
            }
            public string ReligiousAffiliation
            {
                get { return religiousAffiliation; }
                set
                {
                    religiousAffiliation = value;
                }
            }
            public string Cause
            {
                get { return cause; }
                set
                {
                    cause = value;
                }
            }
            public DateText Qualifiers
            {
                get { return qualifiers; }
            }
            public GedcomDate SortDate
            {
                get { return sortDate; }
            }
            public List<Association> Associations
            {
                get { return associations; }
            }
            public List<Note> Notes
            {
                get { return notes; }
            }
            public List<Link> Attribution
            {
                get { return attribution; }
            }
            public List<Citation> Citations
            {
                get { return citations; }
            }
            public List<string> SourceReferences
            {
                get { return sourceReferences; }
            }
            public List<MultimediaLink> Multimedia
            {
                get { return multimedia; }
            }
            public Address Address
            {
                get { return address; }
            }
            public List<string> NameTags
            {
                get { return nameTags; }
            }
            public List<string> TitleTags
            {
                get { return titleTags; }
            }
            public List<string> PlacePartsTags
            {
                get { return placePartsTags; }
            }
            public List<string> PartialTags
            {
                get { return partialTags; }
            }
            public TypeCode Age
            {
                get { return age; }
            }
            public TypeCode Husband
            {
                get { return husband; }
            }
            public TypeCode Wife
            {
                get { return wife; }
            }
            public Link Family
            {
                get { return family; }
            }
            public TypeCode Child
            {
                get { return child; }
            }
            public bool IsFamily
            {
                get { return isFamily; }
                set
                {
                    isFamily = value;
                }
            }
            /// <summary>
            /// Allocates 24 objects per event: Date, Place with its four lists, Qualifiers,
            /// SortDate, six lists, Address, the four tag lists, three TypeCodes, the Family Link
            /// and the Child TypeCode. Tag, Value, Type, ResponsibleAgency, ReligiousAffiliation
            /// and Cause stay null, Number is null and IsFamily is false.
            /// </summary>
            public Event()
            {
                date = new GedcomDate();
                place = new Place();
                qualifiers = new DateText();
                sortDate = new GedcomDate();
                associations = new List<Association>();
                notes = new List<Note>();
                attribution = new List<Link>();
                citations = new List<Citation>();
                sourceReferences = new List<string>();
                multimedia = new List<MultimediaLink>();
                address = new Address();
                nameTags = new List<string>();
                titleTags = new List<string>();
                placePartsTags = new List<string>();
                partialTags = new List<string>();
                age = new TypeCode();
                husband = new TypeCode();
                wife = new TypeCode();
                family = new Link();
                child = new TypeCode();
            }
        }

        /// <summary>
        /// Has no constructor: Id, Type and Kind start null and IsLiving starts false, so a record
        /// whose IsLiving was never set reads the same as one explicitly set to false. It serves as
        /// the element type of every BranchStatus list and of FamilyRecord.DissolvedMarriages.
        /// </summary>
        internal class ReferenceRecord
        {
            string id;
            string type;
            string kind;
            bool isLiving;
            public string Id
            {
                get { return id; }
                set
                {
                    id = value;
                }
            }
            public string Type
            {
                get { return type; }
                set
                {
                    type = value;
                }
            }
            public string Kind
            {
                get { return kind; }
                set
                {
                    kind = value;
                }
            }
            public bool IsLiving
            {
                get { return isLiving; }
                set
                {
                    isLiving = value;
                }
            }
        }

        /// <summary>
        /// Top, Left, Height and Width are int? fields, each null until set and checked against
        /// nothing. Example: after Top = 10 and Left = 20 with Height and Width untouched,
        /// Height.HasValue is false, so code reading a region must handle a partly filled set.
        /// Negative numbers are stored as given. Multimedia is a Link whose Href starts null.
        /// </summary>
        internal class MultimediaLink
        {
            readonly Link multimedia;
            int? top;
            int? left;
            int? height;
            int? width;
            string title;
            readonly DateText qualifiers;
            public Link Multimedia
            {
                get { return multimedia; }
            }
            public int? Top
            {
                get { return top; }
                set
                {
                    top = value;
                }
            }
            public int? Left
            {
                get { return left; }
                set
                {
                    left = value;
                }
            }
            public int? Height
            {
                get { return height; }
                set
                {
                    height = value;
                }
            }
            public int? Width
            {
                get { return width; }
                set
                {
                    width = value;
                }
            }
            public string Title
            {
                get { return title; }
                set
                {
                    title = value;
                }
            }
            public DateText Qualifiers
            {
                get { return qualifiers; }
            }
            /// <summary>
            /// Creates the Link and the DateText. Title and the four coordinates keep their
            /// defaults (null).
            /// </summary>
            public MultimediaLink()
            {
                multimedia = new Link();
                qualifiers = new DateText();
            }
        }

        /// <summary>
        /// A language reference, a name and a media-type TypeCode. Only MediaType is created by the
        /// constructor, so LanguageRef and Name stay null until assigned.
        /// </summary>
        internal class MediaReference
        {
            string languageRef;
            string name;
            readonly TypeCode mediaType;
            public string LanguageRef
            {
                get { return languageRef; }
                set
                {
                    languageRef = value;
                }
            }
            public string Name
            {
                get { return name; }
                set
                {
                    name = value;
                }
            }
            public TypeCode MediaType
            {
                get { return mediaType; }
            }
            public MediaReference()
            {
                mediaType = new TypeCode();
            }
        }

        /// <summary>
        /// Date is a GedcomDate while StatusDate is a ChangeStamp, two different types, so
        /// comparing them means going through their string fields by hand. Status is a ValueRecord
        /// with Text and a long Value that defaults to 0. Family is a non-null Link, and IsFamily
        /// is a plain flag that nothing here sets.
        /// </summary>
        internal class OrdinanceEvent
        {
            string tag;
            string temple;
            readonly GedcomDate date;
            readonly Place place;
            readonly ChangeStamp statusDate;
            readonly List<Note> notes;
            readonly List<Link> attribution;
            readonly List<Citation> citations;
            readonly ValueRecord status;
            readonly Link family;
            bool isFamily;
            public string Tag
            {
                get { return tag; }
                set
                {
                    tag = value;
                }
            }
            public string Temple
            {
                get { return temple; }
                set
                {
                    temple = value;
                }
            }
            public GedcomDate Date
            {
                get { return date; }
            }
            public Place Place
            {
                get { return place; }
            }
            public ChangeStamp StatusDate
            {
                get { return statusDate; }
            }
            public List<Note> Notes
            {
                get { return notes; }
            }
            public List<Link> Attribution
            {
                get { return attribution; }
            }
            public List<Citation> Citations
            {
                get { return citations; }
            }
            public ValueRecord Status
            {
                get { return status; }
            }
            public Link Family
            {
                get { return family; }
            }
            public bool IsFamily
            {
                get { return isFamily; }
                set
                {
                    isFamily = value;
                }
            }
            /// <summary>
            /// Creates eight members, including a Place with four lists of its own, for 12
            /// allocations in all. Tag and Temple stay null and IsFamily is false.
            /// </summary>
            public OrdinanceEvent()
            {
                date = new GedcomDate();
                place = new Place();
                statusDate = new ChangeStamp();
                notes = new List<Note>();
                attribution = new List<Link>();
                citations = new List<Citation>();
                status = new ValueRecord();
                family = new Link();
            }
        }

        /// <summary>
        /// A ValueRecord type, a GedcomDate, notes, attribution, citations and an IsFamily flag. It
        /// is the element type of FamilyRecord.Children and IndividualRecord.Relationships, so the
        /// same shape appears on both sides.
        /// </summary>
        internal class FamilyEventRecord
        {
            readonly ValueRecord type;
            readonly GedcomDate date;
            readonly List<Note> notes;
            readonly List<Link> attribution;
            readonly List<Citation> citations;
            bool isFamily;
            public ValueRecord Type
            {
                get { return type; }
            }
            public GedcomDate Date
            {
                get { return date; }
            }
            public List<Note> Notes
            {
                get { return notes; }
            }
            public List<Link> Attribution
            {
                get { return attribution; }
            }
            public List<Citation> Citations
            {
                get { return citations; }
            }
            public bool IsFamily
            {
                get { return isFamily; }
                set
                {
                    isFamily = value;
                }
            }
            /// <summary>
            /// Creates five members. IsFamily starts false.
            /// </summary>
            public FamilyEventRecord()
            {
                type = new ValueRecord();
                date = new GedcomDate();
                notes = new List<Note>();
                attribution = new List<Link>();
                citations = new List<Citation>();
            }
        }

        /// <summary>
        /// A Note owns a Citations list, and a Citation owns a Notes list. The constructors create
        /// only empty lists, so building either type does not recurse. A caller can still add a
        /// Note to one of its own citations' Notes and form a cycle, so any recursive walker over
        /// this graph needs a visited set. Langtext is a list of TextBlock2 separate from the
        /// single Text block.
        /// </summary>
        internal class Note
        {
            readonly TextBlock2 text;
            readonly List<Citation> citations;
            readonly List<TextBlock2> langtext;
            readonly TypeCode restriction;
            public TextBlock2 Text
            {
                get { return text; }
            }
            public List<Citation> Citations
            {
                get { return citations; }
            }
            public List<TextBlock2> Langtext
            {
                get { return langtext; }
            }
            public TypeCode Restriction
            {
                get { return restriction; }
            }
            /// <summary>
            /// Creates Text, two lists and Restriction, the four members of a Note.
            /// </summary>
            public Note()
            {
                text = new TextBlock2();
                citations = new List<Citation>();
                langtext = new List<TextBlock2>();
                restriction = new TypeCode();
            }
        }

        /// <summary>
        /// Name is a free string kept next to six NamePart lists and a Full list of NameDetail,
        /// which repeats the same six lists plus Language. Nothing keeps these in step: setting
        /// Name leaves every part list empty, and adding parts does not rebuild Name. Qualifiers is
        /// a DateText.
        /// </summary>
        internal class NameRecord
        {
            string name;
            readonly TypeCode type;
            readonly List<NamePart> names;
            readonly List<NamePart> nickNames;
            readonly List<NamePart> prefixes;
            readonly List<NamePart> proper;
            readonly List<NamePart> structured;
            readonly List<NamePart> suffixes;
            readonly List<NameDetail> full;
            readonly List<Note> notes;
            readonly List<Link> attribution;
            readonly List<Citation> citations;
            readonly DateText qualifiers;
            public string Name
            {
                get { return name; }
                set
                {
                    name = value;
                }
            }
            public TypeCode Type
            {
                get { return type; }
            }
            public List<NamePart> Names
            {
                get { return names; }
            }
            public List<NamePart> NickNames
            {
                get { return nickNames; }
            }
            public List<NamePart> Prefixes
            {
                get { return prefixes; }
            }
            public List<NamePart> Proper
            {
                get { return proper; }
            }
            public List<NamePart> Structured
            {
                get { return structured; }
            }
            public List<NamePart> Suffixes
            {
                get { return suffixes; }
            }
            public List<NameDetail> Full
            {
                get { return full; }
            }
            public List<Note> Notes
            {
                get { return notes; }
            }
            public List<Link> Attribution
            {
                get { return attribution; }
            }
            public List<Citation> Citations
            {
                get { return citations; }
            }
            public DateText Qualifiers
            {
                get { return qualifiers; }
            }
            /// <summary>
            /// Creates twelve members, including six empty NamePart lists and the Full list. Name
            /// stays null.
            /// </summary>
            public NameRecord()
            {
                type = new TypeCode();
                names = new List<NamePart>();
                nickNames = new List<NamePart>();
                prefixes = new List<NamePart>();
                proper = new List<NamePart>();
                structured = new List<NamePart>();
                suffixes = new List<NamePart>();
                full = new List<NameDetail>();
                notes = new List<Note>();
                attribution = new List<Link>();
                citations = new List<Citation>();
                qualifiers = new DateText();
            }
        }

        /// <summary>
        /// Latitude and Longitude are strings, not numbers, so they are compared as text: "51.5"
        /// and "51.50" are unequal under string equality, and nothing checks their range or format.
        /// LanguageTag and Language are independent strings, and ValueLanguageTag is a list of
        /// PlaceName pairs.
        /// </summary>
        internal class Place
        {
            string name;
            string languageTag;
            string language;
            readonly List<PlaceName> valueLanguageTag;
            string latitude;
            string longitude;
            readonly List<ReferenceRecord> branchStatus;
            readonly List<Note> notes;
            readonly List<Link> attribution;
            public string Name
            {
                get { return name; }
                set
                {
                    name = value;
                }
            }
            public string LanguageTag
            {
                get { return languageTag; }
                set
                {
                    languageTag = value;
                }
            }
            public string Language
            {
                get { return language; }
                set
                {
                    language = value;
                }
            }
            public List<PlaceName> ValueLanguageTag
            {
                get { return valueLanguageTag; }
            }
            public string Latitude
            {
                get { return latitude; }
                set
                {
                    latitude = value;
                }
            }
            public string Longitude
            {
                get { return longitude; }
                set
                {
                    longitude = value;
                }
            }
            public List<ReferenceRecord> BranchStatus
            {
                get { return branchStatus; }
            }
            public List<Note> Notes
            {
                get { return notes; }
            }
            public List<Link> Attribution
            {
                get { return attribution; }
            }
            /// <summary>
            /// Creates the four lists. Name, LanguageTag, Language, Latitude and Longitude stay
            /// null.
            /// </summary>
            public Place()
            {
                valueLanguageTag = new List<PlaceName>();
                branchStatus = new List<ReferenceRecord>();
                notes = new List<Note>();
                attribution = new List<Link>();
            }
        }

        /// <summary>
        /// A name and a language string with no constructor, so both start null. It is the element
        /// type of Place.ValueLanguageTag.
        /// </summary>
        internal class PlaceName
        {
            string name;
            string language;
            public string Name
            {
                get { return name; }
                set
                {
                    name = value;
                }
            }
            public string Language
            {
                get { return language; }
                set
                {
                    language = value;
                }
            }
        }

        /// <summary>
        /// Id, Page and Reference are independent strings. Data is a DataRecord, Quality a
        /// ValueRecord whose Value defaults to 0, and Event and Role are TypeCode objects.
        /// Quality.Value is 0 for a citation whose quality was never set, which cannot be told
        /// apart from a quality stored as 0.
        /// </summary>
        internal class Citation
        {
            string id;
            string page;
            readonly DataRecord data;
            /// <summary>
            /// The backing field is named eventType because event is a C# keyword. The public
            /// property is Event and returns a TypeCode, not the nested Event class.
            /// </summary>
            readonly TypeCode eventType;
            readonly TypeCode role;
            readonly ValueRecord quality;
            readonly List<MultimediaLink> multimedia;
            readonly List<Note> notes;
            readonly List<Link> attribution;
            string reference;
            public string Id
            {
                get { return id; }
                set
                {
                    id = value;
                }
            }
            public string Page
            {
                get { return page; }
                set
                {
                    page = value;
                }
            }
            public DataRecord Data
            {
                get { return data; }
            }
            public TypeCode Event
            {
                get { return eventType; }
            }
            public TypeCode Role
            {
                get { return role; }
            }
            public ValueRecord Quality
            {
                get { return quality; }
            }
            public List<MultimediaLink> Multimedia
            {
                get { return multimedia; }
            }
            public List<Note> Notes
            {
                get { return notes; }
            }
            public List<Link> Attribution
            {
                get { return attribution; }
            }
            public string Reference
            {
                get { return reference; }
                set
                {
                    reference = value;
                }
            }
            /// <summary>
            /// Creates seven members. Id, Page and Reference stay null.
            /// </summary>
            public Citation()
            {
                data = new DataRecord();
                eventType = new TypeCode();
                role = new TypeCode();
                quality = new ValueRecord();
                multimedia = new List<MultimediaLink>();
                notes = new List<Note>();
                attribution = new List<Link>();
            }
        }

        /// <summary>
        /// An Id, notes, attribution and a list of CallNumberRecord items. Every list starts empty,
        /// so a citation with no call numbers has an empty CallNumbers list rather than null.
        /// </summary>
        internal class RepositoryCitation
        {
            string id;
            readonly List<Note> notes;
            readonly List<Link> attribution;
            readonly List<CallNumberRecord> callNumbers;
            public string Id
            {
                get { return id; }
                set
                {
                    id = value;
                }
            }
            public List<Note> Notes
            {
                get { return notes; }
            }
            public List<Link> Attribution
            {
                get { return attribution; }
            }
            public List<CallNumberRecord> CallNumbers
            {
                get { return callNumbers; }
            }
            public RepositoryCitation()
            {
                notes = new List<Note>();
                attribution = new List<Link>();
                callNumbers = new List<CallNumberRecord>();
            }
        }

        /// <summary>
        /// SNPs and STRs are both lists of DnaMarker, and DnaMarker carries fields for either kind.
        /// Which fields are filled depends on the caller and is not enforced here. FullSequence and
        /// the other strings have no length or format limit.
        /// </summary>
        internal class DnaResult
        {
            string description;
            string name;
            string haplogroup;
            string fullSequence;
            string referenceSample;
            readonly List<DnaMarker> snps;
            readonly List<DnaMarker> strs;
            readonly List<Note> notes;
            public string Description
            {
                get { return description; }
                set
                {
                    description = value;
                }
            }
            public string Name
            {
                get { return name; }
                set
                {
                    name = value;
                }
            }
            public string Haplogroup
            {
                get { return haplogroup; }
                set
                {
                    haplogroup = value;
                }
            }
            public string FullSequence
            {
                get { return fullSequence; }
                set
                {
                    fullSequence = value;
                }
            }
            public string ReferenceSample
            {
                get { return referenceSample; }
                set
                {
                    referenceSample = value;
                }
            }
            public List<DnaMarker> SNPs
            {
                get { return snps; }
            }
            public List<DnaMarker> STRs
            {
                get { return strs; }
            }
            public List<Note> Notes
            {
                get { return notes; }
            }
            /// <summary>
            /// Creates the two marker lists and Notes. The five strings stay null.
            /// </summary>
            public DnaResult()
            {
                snps = new List<DnaMarker>();
                strs = new List<DnaMarker>();
                notes = new List<Note>();
            }
        }

        /// <summary>
        /// All seven fields are strings, including Repeats, Position and Chromosome, so numeric
        /// ordering must be done by the caller: as text, "12" sorts before "9", and "012" and "12"
        /// are unequal. There is no constructor, so every field starts null.
        /// </summary>
        internal class DnaMarker
        {
            string marker;
            string repeats;
            string difference;
            string rsid;
            string chromosome;
            string position;
            string genotype;
            public string Marker
            {
                get { return marker; }
                set
                {
                    marker = value;
                }
            }
            public string Repeats
            {
                get { return repeats; }
                set
                {
                    repeats = value;
                }
            }
            public string Difference
            {
                get { return difference; }
                set
                {
                    difference = value;
                }
            }
            public string RSID
            {
                get { return rsid; }
                set
                {
                    rsid = value;
                }
            }
            public string Chromosome
            {
                get { return chromosome; }
                set
                {
                    chromosome = value;
                }
            }
            public string Position
            {
                get { return position; }
                set
                {
                    position = value;
                }
            }
            public string Genotype
            {
                get { return genotype; }
                set
                {
                    genotype = value;
                }
            }
        }

        /// <summary>
        /// Despite the property name, Citations holds TextBlock2 items, not Citation objects. Date
        /// is a GedcomDate created with the record.
        /// </summary>
        internal class DataRecord
        {
            readonly List<TextBlock2> citations;
            readonly GedcomDate date;
            public List<TextBlock2> Citations
            {
                get { return citations; }
            }
            public GedcomDate Date
            {
                get { return date; }
            }
            /// <summary>
            /// Creates the list and the date, the only two members.
            /// </summary>
            public DataRecord()
            {
                citations = new List<TextBlock2>();
                date = new GedcomDate();
            }
        }

        /// <summary>
        /// Events holds EventDetail items, each carrying its own Date, Events text and Place.
        /// ResponsibleAgency is the only settable member and starts null.
        /// </summary>
        internal class SourceData
        {
            readonly List<EventDetail> events;
            string responsibleAgency;
            readonly List<Note> notes;
            readonly List<Link> attribution;
            public List<EventDetail> Events
            {
                get { return events; }
            }
            public string ResponsibleAgency
            {
                get { return responsibleAgency; }
                set
                {
                    responsibleAgency = value;
                }
            }
            public List<Note> Notes
            {
                get { return notes; }
            }
            public List<Link> Attribution
            {
                get { return attribution; }
            }
            public SourceData()
            {
                events = new List<EventDetail>();
                notes = new List<Note>();
                attribution = new List<Link>();
            }
        }

        /// <summary>
        /// Events is a single DateText, a string plus a long, not a list. All three members are
        /// created by the constructor, so a new EventDetail already carries an empty Place with
        /// four empty lists.
        /// </summary>
        internal class EventDetail
        {
            readonly GedcomDate date;
            readonly DateText events;
            readonly Place place;
            public GedcomDate Date
            {
                get { return date; }
            }
            public DateText Events
            {
                get { return events; }
            }
            public Place Place
            {
                get { return place; }
            }
            /// <summary>
            /// Allocates seven objects in all: the GedcomDate, the DateText and the Place with its
            /// four lists.
            /// </summary>
            public EventDetail()
            {
                date = new GedcomDate();
                events = new DateText();
                place = new Place();
            }
        }

        /// <summary>
        /// A call-number string and a TypeCode. The string starts null and the TypeCode is created
        /// by the constructor.
        /// </summary>
        internal class CallNumberRecord
        {
            string callNumber;
            readonly TypeCode type;
            public string CallNumber
            {
                get { return callNumber; }
                set
                {
                    callNumber = value;
                }
            }
            public TypeCode Type
            {
                get { return type; }
            }
            public CallNumberRecord()
            {
                type = new TypeCode();
            }
        }

        /// <summary>
        /// Id plus two TypeCode members, notes and attribution. It is the element type of
        /// IndividualRecord.Private.
        /// </summary>
        internal class TaskRecord
        {
            string id;
            /// <summary>
            /// The backing field is named reference because ref is a C# keyword. The public
            /// property is Ref.
            /// </summary>
            readonly TypeCode reference;
            readonly TypeCode status;
            readonly List<Note> notes;
            readonly List<Link> attribution;
            public string Id
            {
                get { return id; }
                set
                {
                    id = value;
                }
            }
            public TypeCode Ref
            {
                get { return reference; }
            }
            public TypeCode Status
            {
                get { return status; }
            }
            public List<Note> Notes
            {
                get { return notes; }
            }
            public List<Link> Attribution
            {
                get { return attribution; }
            }
            public TaskRecord()
            {
                reference = new TypeCode();
                status = new TypeCode();
                notes = new List<Note>();
                attribution = new List<Link>();
            }
        }

        /// <summary>
        /// Only an Id, notes and attribution. It is the element type of
        /// IndividualRecord.ThoughtToBe, and its two lists exist from construction on.
        /// </summary>
        internal class Annotation
        {
            string id;
            readonly List<Note> notes;
            readonly List<Link> attribution;
            public string Id
            {
                get { return id; }
                set
                {
                    id = value;
                }
            }
            public List<Note> Notes
            {
                get { return notes; }
            }
            public List<Link> Attribution
            {
                get { return attribution; }
            }
            public Annotation()
            {
                notes = new List<Note>();
                attribution = new List<Link>();
            }
        }

        /// <summary>
        /// A name and a type string with no constructor, so both start null. It is the element type
        /// of the six part lists in NameRecord and NameDetail.
        /// </summary>
        internal class NamePart
        {
            string name;
            string type;
            public string Name
            {
                get { return name; }
                set
                {
                    name = value;
                }
            }
            public string Type
            {
                get { return type; }
                set
                {
                    type = value;
                }
            }
        }

        /// <summary>
        /// Repeats NameRecord's six part lists and adds Language. A NameRecord can hold several of
        /// these in Full, each with its own lists, so the same part may be stored both at the top
        /// level and in a detail without anything linking the two copies.
        /// </summary>
        internal class NameDetail
        {
            string name;
            readonly List<NamePart> names;
            readonly List<NamePart> nickNames;
            readonly List<NamePart> prefixes;
            readonly List<NamePart> proper;
            readonly List<NamePart> structured;
            readonly List<NamePart> suffixes;
            string language;
            public string Name
            {
                get { return name; }
                set
                {
                    name = value;
                }
            }
            public List<NamePart> Names
            {
                get { return names; }
            }
            public List<NamePart> NickNames
            {
                get { return nickNames; }
            }
            public List<NamePart> Prefixes
            {
                get { return prefixes; }
            }
            public List<NamePart> Proper
            {
                get { return proper; }
            }
            public List<NamePart> Structured
            {
                get { return structured; }
            }
            public List<NamePart> Suffixes
            {
                get { return suffixes; }
            }
            public string Language
            {
                get { return language; }
                set
                {
                    language = value;
                }
            }
            /// <summary>
            /// Creates the six part lists. Name and Language stay null.
            /// </summary>
            public NameDetail()
            {
                names = new List<NamePart>();
                nickNames = new List<NamePart>();
                prefixes = new List<NamePart>();
                proper = new List<NamePart>();
                structured = new List<NamePart>();
                suffixes = new List<NamePart>();
            }
        }

        /// <summary>
        /// Its own Address, four string lists, a ChangeStamp and six settable strings. Data here is
        /// a plain string, unlike the DataRecord that Citation.Data returns. FileHeader.Source is
        /// the only member in this model that returns this type, and FileHeader creates it.
        /// </summary>
        internal class Publication
        {
            string source;
            string name;
            string version;
            string corporation;
            readonly Address address;
            readonly List<string> emails;
            readonly List<string> phones;
            readonly List<string> websites;
            readonly List<string> logos;
            string data;
            readonly ChangeStamp date;
            string copyright;
            public string Source
            {
                get { return source; }
                set
                {
                    source = value;
                }
            }
            public string Name
            {
                get { return name; }
                set
                {
                    name = value;
                }
            }
            public string Version
            {
                get { return version; }
                set
                {
                    version = value;
                }
            }
            public string Corporation
            {
                get { return corporation; }
                set
                {
                    corporation = value;
                }
            }
            public Address Address
            {
                get { return address; }
            }
            public List<string> Emails
            {
                get { return emails; }
            }
            public List<string> Phones
            {
                get { return phones; }
            }
            public List<string> Websites
            {
                get { return websites; }
            }
            public List<string> Logos
            {
                get { return logos; }
            }
            public string Data
            {
                get { return data; }
                set
                {
                    data = value;
                }
            }
            public ChangeStamp Date
            {
                get { return date; }
            }
            public string Copyright
            {
                get { return copyright; }
                set
                {
                    copyright = value;
                }
            }
            public Publication()
            {
                address = new Address();
                emails = new List<string>();
                phones = new List<string>();
                websites = new List<string>();
                logos = new List<string>();
                date = new ChangeStamp();
            }
        }

        /// <summary>
        /// A string and a long with no link between them: setting DateValue does not compute
        /// Sortkey. Sortkey defaults to 0, so when callers sort ascending by it, an entry never
        /// given a key comes before one with key 5, ahead of every positive key.
        /// </summary>
        internal class DateText
        {
            string dateValue;
            long sortkey;
            public string DateValue
            {
                get { return dateValue; }
                set
                {
                    dateValue = value;
                }
            }
            public long Sortkey
            {
                get { return sortkey; }
                set
                {
                    sortkey = value;
                }
            }
        }

        /// <summary>
        /// Text and Value are independent, and Value is a long that defaults to 0. It is used for
        /// IndividualRecord.Sex, OrdinanceEvent.Status, FamilyEventRecord.Type and
        /// Citation.Quality, so in each of these an unset value reads as 0.
        /// </summary>
        internal class ValueRecord
        {
            string text;
            long value;
            public string Text
            {
                get { return text; }
                set
                {
                    text = value;
                }
            }
            public long Value
            {
                get { return this.value; }
                set
                {
                    // this. is needed here because value alone names the setter's parameter.
                    // Writing value = value would leave the field unchanged at 0.
                    this.value = value;
                }
            }
        }

        /// <summary>
        /// Original, Formal and Sort are independent, and none is derived from another. Sort
        /// defaults to 0 and the two strings to null, so a TypeCode created by an owning
        /// constructor and never filled has Sort 0 and no text.
        /// </summary>
        internal class TypeCode
        {
            string original;
            string formal;
            long sort;
            public string Original
            {
                get { return original; }
                set
                {
                    original = value;
                }
            }
            public string Formal
            {
                get { return formal; }
                set
                {
                    formal = value;
                }
            }
            public long Sort
            {
                get { return sort; }
                set
                {
                    sort = value;
                }
            }
        }

        /// <summary>
        /// Href and Type, both null on a new Link because there is no constructor. Nothing here
        /// checks that Href matches any record's Id. Links created by owning constructors (Husband,
        /// Wife, Person, Family and others) are non-null but empty until filled.
        /// </summary>
        internal class Link
        {
            string href;
            string type;
            public string Href
            {
                get { return href; }
                set
                {
                    href = value;
                }
            }
            public string Type
            {
                get { return type; }
                set
                {
                    type = value;
                }
            }
        }

        /// <summary>
        /// Three independent strings. Lang and Language both exist, as on FileHeader and
        /// TextRecord, and setting one does not fill the other.
        /// </summary>
        internal class TextBlock2
        {
            string text;
            string lang;
            string language;
            public string Text
            {
                get { return text; }
                set
                {
                    text = value;
                }
            }
            public string Lang
            {
                get { return lang; }
                set
                {
                    lang = value;
                }
            }
            public string Language
            {
                get { return language; }
                set
                {
                    language = value;
                }
            }
        }

        /// <summary>
        /// Five independent fields. Date, DateString, Time and Timestamp are free strings, and
        /// Sortkey is a long defaulting to 0. Setting Date computes neither Sortkey nor Timestamp,
        /// so callers that sort or compare by key must fill Sortkey themselves, or every unfilled
        /// date will tie at 0.
        /// </summary>
        internal class GedcomDate
        {
            string date;
            string dateString;
            string time;
            long sortkey;
            string timestamp;
            public string Date
            {
                get { return date; }
                set
                {
                    date = value;
                }
            }
            public string DateString
            {
                get { return dateString; }
                set
                {
                    dateString = value;
                }
            }
            public string Time
            {
                get { return time; }
                set
                {
                    time = value;
                }
            }
            public long Sortkey
            {
                get { return sortkey; }
                set
                {
                    sortkey = value;
                }
            }
            public string Timestamp
            {
                get { return timestamp; }
                set
                {
                    timestamp = value;
                }
            }
        }

        /// <summary>
        /// Two free strings, Date and Time, with no constructor, so both start null. It has fewer
        /// fields than GedcomDate, which also has Date and Time, so copying between the two types
        /// must map the fields by hand.
        /// </summary>
        internal class ChangeStamp
        {
            string date;
            string time;
            public string Date
            {
                get { return date; }
                set
                {
                    date = value;
                }
            }
            public string Time
            {
                get { return time; }
                set
                {
                    time = value;
                }
            }
        }
    }
}
