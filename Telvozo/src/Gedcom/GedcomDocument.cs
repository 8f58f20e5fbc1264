/*
 * Holds an in-memory tree of plain record objects: a header, people, families, comments,
 * repositories, sources and submitters, plus shared parts such as addresses, events, dates, names,
 * citations and places. No class here parses, checks or writes anything; each only stores values
 * that other code fills in. Every list and nested object is created in a constructor and exposed
 * without a setter, so callers add to the returned list or change the returned object rather than
 * replace it. The Get methods return the live list, not a copy. Records name each other through
 * string ids such as Husband, Wife, Child and Pointer.Id, so following a link means finding a
 * matching Id elsewhere.
 */
using System.Collections.Generic;

namespace Gedcom
{
    /// <summary>
    /// Serves only as a container for the nested record types; it has no fields or methods of its
    /// own, so an instance carries no data.
    /// </summary>
    internal class GedcomDocument
    {
        #region Header

        /// <summary>
        /// Mixes get/set method pairs and properties for the same kind of string value; all start
        /// null, and nothing checks the text stored.
        /// </summary>
        internal class Header2
        {
            private string _characterSetValue;
            private string _languageValue;
            private string _submitterLinkValue;
            private string _copyrightValue;
            private string _gedcVersionValue;
            private string _fileNameValue;

            /// <summary>
            /// Source and Date are built by the constructor and have no setter, so on a constructed
            /// header they are never null; change them by setting their own members.
            /// </summary>
            public HeaderSource Source { get; }
            public string Destination { get; set; }
            public ChangeDate Date { get; }

            public string GetLanguage()
            {
                return _languageValue;
            }

            public void SetLanguage(string value)
            {
                _languageValue = value;
            }

            public string GetSubmitterLink()
            {
                return _submitterLinkValue;
            }

            public void SetSubmitterLink(string value)
            {
                _submitterLinkValue = value;
            }

            public string Copyright
            {
                get { return _copyrightValue; }
                set
                {
                    _copyrightValue = value;
                }
            }

            public string GedcomVersion
            {
                get { return _gedcVersionValue; }
                set
                {
                    _gedcVersionValue = value;
                }
            }

            public string GetFileName()
            {
                return _fileNameValue;
            }

            public void SetFileName(string value)
            {
                _fileNameValue = value;
            }

            /// <summary>
            /// Reads and writes _characterSetValue, so the name of the property and of its field
            /// differ but hold the same single value.
            /// </summary>
            public string Encoding
            {
                get { return _characterSetValue; }
                set
                {
                    _characterSetValue = value;
                }
            }

            /// <summary>
            /// Header notes are plain strings, unlike the Note objects other records use, so they
            /// carry no Id.
            /// </summary>
            public List<string> Notes { get; }

            public Header2()
            {
                Source = new HeaderSource();
                Date = new ChangeDate();
                Notes = new List<string>();
            }
        }

        #endregion

        #region Individuals

        /// <summary>
        /// Keeps some lists behind Get methods and some behind get-only properties; both kinds
        /// return the same live list each call, so adding through one call is seen by the next.
        /// </summary>
        internal class Individual
        {
            private readonly List<Fact2> _attributes;
            private readonly List<string> _idReferences;
            private readonly List<string> _userReferences;
            private readonly List<Pointer> _pointers;
            private readonly List<string> _sourceXrefs;
            private readonly List<string> _languages;
            private readonly List<Address> _addresses;

            /// <summary>
            /// Id is the only member of Individual that can be replaced after construction; nothing
            /// here checks that it is unique or non-null.
            /// </summary>
            public string Id { get; set; }
            public List<Name> Names { get; }
            public SexValue Sex { get; }
            /// <summary>
            /// Facts holds Event objects while GetAttributes returns Fact2 objects; the two lists
            /// are separate, so nothing keeps the same tag from appearing in both.
            /// </summary>
            public List<Event> Facts { get; }

            public List<Fact2> GetAttributes()
            {
                return _attributes;
            }

            public List<string> GetIdReferences()
            {
                return _idReferences;
            }

            public List<string> GetUserReferences()
            {
                return _userReferences;
            }

            public List<Pointer> GetPointers()
            {
                return _pointers;
            }

            public List<string> GetSourceXrefs()
            {
                return _sourceXrefs;
            }

            public List<Note> Notes { get; }
            public List<SourceCitation> Citations { get; }

            public List<string> GetLanguages()
            {
                return _languages;
            }

            public List<Address> GetAddresses()
            {
                return _addresses;
            }

            /// <summary>
            /// Allocates eleven lists and one SexValue so no collection is null; Id is left null
            /// until set.
            /// </summary>
            public Individual()
            {
                Names = new List<Name>();
                Sex = new SexValue();
                Facts = new List<Event>();
                _attributes = new List<Fact2>();
                _idReferences = new List<string>();
                _userReferences = new List<string>();
                _pointers = new List<Pointer>();
                _sourceXrefs = new List<string>();
                Notes = new List<Note>();
                Citations = new List<SourceCitation>();
                _languages = new List<string>();
                _addresses = new List<Address>();
            }

        }
        #endregion

        /// <summary>
        /// Husband, Wife and each FamilyLink.Child are stored as text, so a family with no husband
        /// keeps Husband null and no object reference to a person exists here.
        /// </summary>
        internal class Family2
        {
            private readonly List<FamilyLink> _childLinks;
            private readonly List<Fact2> _marriageFacts;
            /// <summary>
            /// Written only by the internal SetFamilyFlag; because the enclosing classes are
            /// internal, the public getter is likewise reachable only within the same assembly.
            /// Defaults to false.
            /// </summary>
            private bool _familyFlag;
            private readonly List<Pointer> _pointers;

            public string Id { get; set; }
            public List<Event> Facts { get; }
            public string Husband { get; set; }
            public string Wife { get; set; }

            public List<FamilyLink> GetChildLinks()
            {
                return _childLinks;
            }

            public List<Fact2> GetMarriageFacts()
            {
                return _marriageFacts;
            }

            public List<Note> Notes { get; }
            public string Status { get; set; }

            public bool GetFamilyFlag()
            {
                return _familyFlag;
            }

            internal void SetFamilyFlag(bool value)
            {
                _familyFlag = value;
            }

            public List<Pointer> GetPointers()
            {
                return _pointers;
            }

            public Family2()
            {
                Facts = new List<Event>();
                _childLinks = new List<FamilyLink>();
                _marriageFacts = new List<Fact2>();
                Notes = new List<Note>();
                _pointers = new List<Pointer>();
            }
        }

        /// <summary>
        /// Pairs an Id with text and nothing else: no citations, notes list or links.
        /// </summary>
        internal class Comment2
        {
            public string Id { get; set; }
            public string Text { get; set; }
        }

        #region Repository

        internal class Repository2
        {
            /// <summary>
            /// A bare list of strings with no key stored beside each value, so the meaning of an
            /// entry rests only on its text and position.
            /// </summary>
            private readonly List<string> _tagValues;

            public string Id { get; set; }
            public string Name { get; set; }
            public Address Address { get; }

            public List<string> GetTagValues()
            {
                return _tagValues;
            }

            public List<Note> Notes { get; }

            public Repository2()
            {
                Address = new Address();
                _tagValues = new List<string>();
                Notes = new List<Note>();
            }
        }
        #endregion

        /// <summary>
        /// Author, Title and Publisher are single strings; ties to repositories live in
        /// RepositoryCitations, each naming a repository by its Id string.
        /// </summary>
        internal class Source2
        {
            public string Id { get; set; }
            public string Author { get; set; }
            public string Title { get; set; }
            public string Publisher { get; set; }
            public List<RepositoryCitation> RepositoryCitations { get; }
            public List<Note> Notes { get; }

            public Source2()
            {
                RepositoryCitations = new List<RepositoryCitation>();
                Notes = new List<Note>();
            }
        }

        /// <summary>
        /// Has the same members as Repository2 but is a distinct type, so one cannot be passed
        /// where the other is expected.
        /// </summary>
        internal class Submitter
        {
            private readonly List<string> _tagValues;

            public string Id { get; set; }
            public string Name { get; set; }
            public Address Address { get; }

            public List<string> GetTagValues()
            {
                return _tagValues;
            }

            public List<Note> Notes { get; }

            public Submitter()
            {
                Address = new Address();
                _tagValues = new List<string>();
                Notes = new List<Note>();
            }
        }

        /// <summary>
        /// City, state, postal code and country go through get/set method pairs while the three
        /// street fields are properties; all seven are independent strings and nothing builds one
        /// from another.
        /// </summary>
        internal class Address
        {
            private string _city;
            private string _state;
            private string _postalCode;
            private string _country;

            public string Details { get; set; }
            public string Address1 { get; set; }
            public string Address2 { get; set; }

            public string GetCity()
            {
                return _city;
            }

            public void SetCity(string value)
            {
                _city = value;
            }

            public string GetState()
            {
                return _state;
            }

            public void SetState(string value)
            {
                _state = value;
            }

            public string GetPostalCode()
            {
                return _postalCode;
            }

            public void SetPostalCode(string value)
            {
                _postalCode = value;
            }

            public string GetCountry()
            {
                return _country;
            }

            public void SetCountry(string value)
            {
                _country = value;
            }

            /// <summary>
            /// Leaves all seven values null, so callers must handle a missing city or country.
            /// </summary>
            public Address()
            {
            }
        }

        /// <summary>
        /// Stores date text twice: in _dateText and in the Date object's raw text; setting one does
        /// not change the other.
        /// </summary>
        internal class Event
        {
            private string _dateText;
            /// <summary>
            /// Nullable so that no order assigned (null) stays distinct from an order of 0; for
            /// example, two events holding 0 and null are not equal in this field.
            /// </summary>
            private int? _sortOrder;

            public string Tag { get; set; }

            public string GetDateText()
            {
                return _dateText;
            }

            public void SetDateText(string value)
            {
                _dateText = value;
            }

            public int? GetSortOrder()
            {
                return _sortOrder;
            }

            public void SetSortOrder(int? value)
            {
                _sortOrder = value;
            }

            public string Type { get; set; }
            public Date Date { get; }
            public Place Place { get; }
            public string Cause { get; set; }
            public List<SourceCitation> Citations { get; }
            /// <summary>
            /// Defaults to false; Fact2 carries its own separate IsFamily with the same default.
            /// </summary>
            public bool IsFamily { get; set; }
            public string TagType { get; set; }

            public Event()
            {
                Date = new Date();
                Place = new Place();
                Citations = new List<SourceCitation>();
            }
        }

        /// <summary>
        /// Holds only an Id string; GetPointers on Individual and Family2 return lists of these.
        /// </summary>
        internal class Pointer
        {
            public string Id { get; set; }

        }

        /// <summary>
        /// Shares Tag, Date, Place, Citations and IsFamily with Event but has no Type, Cause,
        /// TagType, sort order or separate date text.
        /// </summary>
        internal class Fact2
        {
            public string Tag { get; set; }
            public Date Date { get; }
            public List<SourceCitation> Citations { get; }
            public Place Place { get; }
            public bool IsFamily { get; set; }
            public Fact2()
            {
                Date = new Date();
                Citations = new List<SourceCitation>();
                Place = new Place();
            }
        }

        /// <summary>
        /// Id and Text are independent; a note can hold text with no Id or an Id with no text, and
        /// nothing here checks either.
        /// </summary>
        internal class Note
        {
            public string Id { get; set; }
            public string Text { get; set; }
        }

        /// <summary>
        /// Names holds whole-name text while Surname, Prefix, Suffix and the rest are stored
        /// separately; setting Surname does not change Names, nor the reverse.
        /// </summary>
        internal class Name
        {
            private string _phonetic;
            /// <summary>
            /// Defaults to false; nothing here limits how many names of one person may be marked
            /// preferred.
            /// </summary>
            private bool _preferredFlag;

            public string Names { get; set; }

            public string GetPhonetic()
            {
                return _phonetic;
            }

            public void SetPhonetic(string value)
            {
                _phonetic = value;
            }

            public string Surname { get; set; }
            public string Nickname { get; set; }
            public string SurnamePrefix { get; set; }
            public string Prefix { get; set; }
            public string Suffix { get; set; }
            public List<SourceCitation> Citations { get; }

            public bool GetPreferredFlag()
            {
                return _preferredFlag;
            }

            public void SetPreferredFlag(bool value)
            {
                _preferredFlag = value;
            }

            public Name()
            {
                Citations = new List<SourceCitation>();
            }
        }

        /// <summary>
        /// Notes here and the list from Data.GetNoteList are two separate lists, so a note added to
        /// one is not seen in the other.
        /// </summary>
        internal class SourceCitation
        {
            public string Id { get; set; }
            public string Page { get; set; }
            public CitationData Data { get; }
            public List<Note> Notes { get; }
            public SourceCitation()
            {
                Data = new CitationData();
                Notes = new List<Note>();
            }
        }

        /// <summary>
        /// Call numbers are RepositoryReference objects, each with its own number text and type,
        /// kept in the order they are added.
        /// </summary>
        internal class RepositoryCitation
        {
            private readonly List<RepositoryReference> _callNumbers;

            public string Id { get; set; }
            public List<Note> Notes { get; }

            public List<RepositoryReference> GetCallNumberList()
            {
                return _callNumbers;
            }

            public RepositoryCitation()
            {
                Notes = new List<Note>();
                _callNumbers = new List<RepositoryReference>();
            }
        }

        /// <summary>
        /// Carries only a note list, created by the constructor and returned live by GetNoteList.
        /// </summary>
        internal class CitationData
        {
            private readonly List<Note> _notes;

            public List<Note> GetNoteList()
            {
                return _notes;
            }

            public CitationData()
            {
                _notes = new List<Note>();
            }
        }

        /// <summary>
        /// Type is a SexValue object, a code string with a long number, created in the constructor
        /// so it is never null.
        /// </summary>
        internal class RepositoryReference
        {
            public string CallNumber { get; set; }

            public SexValue Type { get; }

            public RepositoryReference()
            {
                Type = new SexValue();
            }
        }

        /// <summary>
        /// Description is the only member and stays null until set; Event and Fact2 each create
        /// their own empty Place.
        /// </summary>
        internal class Place
        {
            public string Description { get; set; }
        }

        /// <summary>
        /// Pedigree and adoption each have a SexValue type and a bool; the bool and type are not
        /// kept in step, so setting IsPedigreeLink to false leaves the pedigree type's code as it
        /// was.
        /// </summary>
        internal class FamilyLink
        {
            private readonly SexValue _pedigreeType;
            private bool _isPedigreeLink;
            private readonly SexValue _adoptionType;
            private bool _isAdoptionLink;

            public string Child { get; set; }

            public SexValue GetPedigreeType()
            {
                return _pedigreeType;
            }

            public bool GetIsPedigreeLink()
            {
                return _isPedigreeLink;
            }

            public void SetIsPedigreeLink(bool value)
            {
                _isPedigreeLink = value;
            }

            public SexValue GetAdoptionType()
            {
                return _adoptionType;
            }

            public bool GetIsAdoptionLink()
            {
                return _isAdoptionLink;
            }

            public void SetIsAdoptionLink(bool value)
            {
                _isAdoptionLink = value;
            }

            public FamilyLink()
            {
                _pedigreeType = new SexValue();
                _adoptionType = new SexValue();
            }
        }

        internal class HeaderSource
        {
            private string _buildInfo;
            private readonly List<string> _tagValues;

            public string Source { get; set; }
            public string Name { get; set; }
            public string Version { get; set; }

            public string GetBuildInfo()
            {
                return _buildInfo;
            }

            public void SetBuildInfo(string value)
            {
                _buildInfo = value;
            }

            public Address Address { get; }

            public List<string> GetTagValues()
            {
                return _tagValues;
            }

            public string Data { get; set; }
            public ChangeDate Date { get; }
            public string Copyright { get; set; }
            public HeaderSource()
            {
                Address = new Address();
                _tagValues = new List<string>();
                Date = new ChangeDate();
            }
        }

        /// <summary>
        /// Raw text and the long value are stored independently; setting the text computes no
        /// number, and the number defaults to 0, which reads the same as a stored 0.
        /// </summary>
        internal class Date
        {
            private string _rawText;
            private long _ticks;

            public string GetRawText()
            {
                return _rawText;
            }

            public void SetRawText(string value)
            {
                _rawText = value;
            }

            public long GetTicks()
            {
                return _ticks;
            }

            public void SetTicks(long value)
            {
                _ticks = value;
            }

            public Date()
            {
            }
        }

        /// <summary>
        /// Has no constructor, so Date starts null and the stamp starts at 0; Date here is a
        /// string, not the Date class.
        /// </summary>
        internal class ChangeDate
        {
            private long _changeStamp;

            public string Date { get; set; }

            public long GetChangeStamp()
            {
                return _changeStamp;
            }

            public void SetChangeStamp(long value)
            {
                _changeStamp = value;
            }
        }

        /// <summary>
        /// Stores a code string and a long number side by side; setting either leaves the other
        /// unchanged, and they start as null and 0.
        /// </summary>
        internal class SexValue
        {
            private string _code;
            private long _numeric;

            public string GetCode()
            {
                return _code;
            }

            public void SetCode(string value)
            {
                _code = value;
            }

            public long GetNumeric()
            {
                return _numeric;
            }

            public void SetNumeric(long value)
            {
                _numeric = value;
            }
        }
    }

}
