/*
 * Defines a mutable in-memory object model for genealogical records (file header, individuals,
 * families, multimedia, notes, repositories, sources, submitters, research tasks) together with
 * the smaller value objects they nest. The classes have no parsing, validation or behaviour of
 * their own; outside code fills and reads them through properties and Get/Set method pairs. Every
 * list and nested object is created when its owner is constructed, so a fresh record never holds a
 * null collection. Scalar strings and nullable numbers start as null, while plain long and bool
 * members start at 0 and false. Top-level records refer to each other only through string fields
 * such as Id, Husband, Wife, Child or FamilyId, never through object references.
 */
using System.Collections.Generic;

namespace Gedcom2
{
    /// <summary>
    /// Acts only as an enclosing scope: it declares no fields or methods of its own, so it carries
    /// no data, and its nested types are reached by qualified name such as Gedcom5.Individual.
    /// </summary>
    internal class Gedcom5
    {
        /// <summary>
        /// Holds file-level metadata. Source and Date are get-only and built at construction, so
        /// callers fill the existing SendingSystem and TimeStamp in place instead of assigning new
        /// ones. The remaining strings start null, and Notes starts empty.
        /// </summary>
        internal class Header2
        {
            /// <summary>
            /// These are backing fields for the Get/Set pairs below. The pairs add no checks or
            /// conversion, so they store and return exactly what is passed, null included.
            /// </summary>
            private string fileName;
            private string company;
            private string productName;
            private string charsetVersion;
            private string submitterLink;
            private string transmissionTime;
            private string placeForm;

            public SendingSystem Source { get; } = new SendingSystem();
            public string Destination { get; set; }
            /// <summary>
            /// The header date is a TimeStamp holding Date and Time as strings rather than a parsed
            /// value. It is a separate object from Source.Date, so filling one leaves the other
            /// unchanged.
            /// </summary>
            public TimeStamp Date { get; } = new TimeStamp();
            public string GetFileName() { return fileName; }
            public void SetFileName(string value) { fileName = value; }
            public string GetCompany() { return company; }
            public void SetCompany(string value) { company = value; }
            public string GetProductName() { return productName; }
            public void SetProductName(string value) { productName = value; }
            public string Copyright { get; set; }
            public string GedcomVersion { get; set; }
            public string GetCharsetVersion() { return charsetVersion; }
            public void SetCharsetVersion(string value) { charsetVersion = value; }
            public string Encoding { get; set; }
            public string GetSubmitterLink() { return submitterLink; }
            public void SetSubmitterLink(string value) { submitterLink = value; }
            public string Language { get; set; }
            public string GetTransmissionTime() { return transmissionTime; }
            public void SetTransmissionTime(string value) { transmissionTime = value; }
            /// <summary>
            /// Header notes are plain strings, unlike the Note objects used by records, so they
            /// carry no Id and no citations.
            /// </summary>
            public List<string> Notes { get; } = new List<string>();
            public string Title { get; set; }
            public string GetPlaceForm() { return placeForm; }
            public void SetPlaceForm(string value) { placeForm = value; }
        }

        /// <summary>
        /// Holds one person record. Every collection and TypedValue here exists from construction
        /// and keeps the same instance for the object's lifetime (readonly fields or get-only
        /// properties), so code adds to or edits them rather than replacing them. Id is a plain
        /// settable string, and nothing in this class checks that it is unique or non-null.
        /// </summary>
        internal class Individual
        {
            /// <summary>
            /// The restriction TypedValue and the restrictionText string further down are stored
            /// independently; setting one never updates the other.
            /// </summary>
            private readonly TypedValue restriction = new TypedValue();
            private readonly List<Ordinance> ordinances = new List<Ordinance>();
            private readonly List<FamilyLink> familyLinks = new List<FamilyLink>();
            private readonly List<Alias> aliases = new List<Alias>();
            private readonly List<string> titles = new List<string>();
            private readonly List<ObjectLink> objectLinks = new List<ObjectLink>();
            private readonly List<string> nicknames = new List<string>();
            private readonly List<string> reservations = new List<string>();
            private readonly List<string> familyNames = new List<string>();
            private readonly ChangeRecord changeRecord = new ChangeRecord();
            private string restrictionText;
            private readonly TypedValue eyeColor = new TypedValue();
            private readonly TypedValue skinColor = new TypedValue();
            private readonly List<string> occupations = new List<string>();
            private readonly List<string> educations = new List<string>();
            private readonly List<string> religions = new List<string>();
            private readonly List<string> militaryServices = new List<string>();
            private readonly List<Address> addresses = new List<Address>();
            private readonly List<DnaTest> dnaTests = new List<DnaTest>();
            /// <summary>
            /// The three DNA lists share the DnaTest type, so which list an entry belongs in is
            /// decided entirely by the caller. The same DnaTest instance can be added to more than
            /// one of them.
            /// </summary>
            private readonly List<DnaTest> dnaReferences = new List<DnaTest>();
            private readonly List<DnaTest> dnaSamples = new List<DnaTest>();
            private string crestSource;
            /// <summary>
            /// These years are nullable, so null means "no year recorded" and stays distinct from
            /// year 0. They are stored on their own and nothing in this class derives them from
            /// Facts, so they match the dated events only if the code filling the record sets both.
            /// </summary>
            private int? birthYear;
            private int? deathYear;
            private int? marriageYear;
            private int? burialYear;

            public string Id { get; set; }
            public TypedValue GetRestriction() { return restriction; }
            /// <summary>
            /// A person may carry several Name entries. This class marks none of them as main;
            /// Name's own primary flag is the only marker, and nothing here limits how many entries
            /// have it set.
            /// </summary>
            public List<Name> Names { get; } = new List<Name>();
            public TypedValue Sex { get; } = new TypedValue();
            /// <summary>
            /// Facts keeps events in the order they are added and accepts duplicates, as List does.
            /// </summary>
            public List<Event> Facts { get; } = new List<Event>();
            public List<Ordinance> GetOrdinances() { return ordinances; }
            public List<FamilyLink> GetFamilyLinks() { return familyLinks; }
            public List<Alias> GetAliases() { return aliases; }
            public List<string> GetTitles() { return titles; }
            public List<ObjectLink> GetObjectLinks() { return objectLinks; }
            public List<Association> Associations { get; } = new List<Association>();
            public List<string> GetNicknames() { return nicknames; }
            public List<string> GetReservations() { return reservations; }
            public List<string> GetFamilyNames() { return familyNames; }
            public ChangeRecord GetChangeRecord() { return changeRecord; }
            public List<Note> Notes { get; } = new List<Note>();
            public List<SourceCitation> Citations { get; } = new List<SourceCitation>();
            /// <summary>
            /// Multimedia holds plain strings and is separate from the ObjectLink list returned by
            /// GetObjectLinks; the two lists are not kept in step here.
            /// </summary>
            public List<string> Multimedia { get; } = new List<string>();
            public bool IsPrivate { get; set; }
            public bool IsReadOnly { get; set; }
            /// <summary>
            /// IsLiving has three states: true, false or null. Null is the starting value, so an
            /// untouched record is marked neither living nor not living.
            /// </summary>
            public bool? IsLiving { get; set; }
            /// <summary>
            /// Flag1 through Flag9 are nine independent booleans, all false on a new record.
            /// Nothing in this class reads or combines them.
            /// </summary>
            public bool Flag1 { get; set; }
            public bool Flag2 { get; set; }
            public bool Flag3 { get; set; }
            public bool Flag4 { get; set; }
            public bool Flag5 { get; set; }
            public bool Flag6 { get; set; }
            public bool Flag7 { get; set; }
            public bool Flag8 { get; set; }
            public bool Flag9 { get; set; }
            public bool IsEndOfTree { get; set; }
            public string GetRestrictionText() { return restrictionText; }
            public void SetRestrictionText(string value) { restrictionText = value; }
            /// <summary>
            /// BloodGroup, HairColor and the eye and skin colour accessors are TypedValues, so each
            /// can hold both a text and a number.
            /// </summary>
            public TypedValue BloodGroup { get; } = new TypedValue();
            public TypedValue GetEyeColor() { return eyeColor; }
            public TypedValue GetSkinColor() { return skinColor; }
            public TypedValue HairColor { get; } = new TypedValue();
            public List<string> GetOccupations() { return occupations; }
            public List<string> GetEducations() { return educations; }
            public List<string> GetReligions() { return religions; }
            public List<string> GetMilitaryServices() { return militaryServices; }
            public List<Address> GetAddresses() { return addresses; }
            public List<DnaTest> GetDnaTests() { return dnaTests; }
            public List<DnaTest> GetDnaReferences() { return dnaReferences; }
            public List<DnaTest> GetDnaSamples() { return dnaSamples; }
            /// <summary>
            /// FamilyCrest is a settable property, while the crest source sits behind a Get/Set
            /// pair; the two are unrelated storage.
            /// </summary>
            public string FamilyCrest { get; set; }
            public string GetCrestSource() { return crestSource; }
            public void SetCrestSource(string value) { crestSource = value; }
            /// <summary>
            /// HasFace is a plain bool and starts false.
            /// </summary>
            public bool HasFace { get; set; }
            public int? GetBirthYear() { return birthYear; }
            public void SetBirthYear(int? value) { birthYear = value; }
            public int? GetDeathYear() { return deathYear; }
            public void SetDeathYear(int? value) { deathYear = value; }
            public int? GetMarriageYear() { return marriageYear; }
            public void SetMarriageYear(int? value) { marriageYear = value; }
            public int? GetBurialYear() { return burialYear; }
            public void SetBurialYear(int? value) { burialYear = value; }
        }

        /// <summary>
        /// Holds a family record that links people by string. Husband and Wife are plain strings,
        /// and each ChildLink carries its own Child string. Nothing here checks that these match
        /// any Individual.Id, and either spouse may be left null.
        /// </summary>
        internal class Family2
        {
            /// <summary>
            /// Child links keep insertion order, so the order in which children are added is the
            /// order they are read back. Duplicate entries are accepted.
            /// </summary>
            private readonly List<ChildLink> childLinks = new List<ChildLink>();
            /// <summary>
            /// This year is independent of the marriage year each Individual stores and of any
            /// event in Facts, so the values can differ unless the filler keeps them aligned.
            /// </summary>
            private int? marriageYear;
            private readonly List<string> eventNames = new List<string>();
            private readonly List<Ordinance> ordinances = new List<Ordinance>();
            private readonly List<ObjectLink> objectLinks = new List<ObjectLink>();
            private readonly ChangeRecord changeRecord = new ChangeRecord();
            private readonly TypedValue restriction = new TypedValue();
            /// <summary>
            /// These string lists are independent of each other. Nothing here keeps them the same
            /// length or pairs their entries by index.
            /// </summary>
            private readonly List<string> eventTypes = new List<string>();
            private readonly List<string> labels = new List<string>();
            private readonly List<string> sourceNotes = new List<string>();
            private readonly List<string> places = new List<string>();
            private readonly List<Address> addresses = new List<Address>();

            public string Id { get; set; }
            public List<Event> Facts { get; } = new List<Event>();
            public string Husband { get; set; }
            public string Wife { get; set; }
            public List<ChildLink> GetChildLinks() { return childLinks; }
            public int? GetMarriageYear() { return marriageYear; }
            public void SetMarriageYear(int? value) { marriageYear = value; }
            public List<string> GetEventNames() { return eventNames; }
            public List<Ordinance> GetOrdinances() { return ordinances; }
            public List<ObjectLink> GetObjectLinks() { return objectLinks; }
            public ChangeRecord GetChangeRecord() { return changeRecord; }
            public List<Note> Notes { get; } = new List<Note>();
            public List<SourceCitation> Citations { get; } = new List<SourceCitation>();
            public List<string> Multimedia { get; } = new List<string>();
            public TypedValue GetRestriction() { return restriction; }
            public bool IsPrivate { get; set; }
            public bool IsReadOnly { get; set; }
            /// <summary>
            /// NotMarried starts false and is unrelated to the free-text Status string; setting one
            /// does not affect the other.
            /// </summary>
            public bool NotMarried { get; set; }
            public string Status { get; set; }
            public List<string> GetEventTypes() { return eventTypes; }
            public List<string> GetLabels() { return labels; }
            public List<string> GetSourceNotes() { return sourceNotes; }
            public List<string> GetPlaces() { return places; }
            public List<Address> GetAddresses() { return addresses; }
        }

        /// <summary>
        /// Holds a media record with file details at two levels. The record's own kind, location,
        /// size and media type sit beside a Files list of MediaFile entries, each with its own
        /// Reference, Format, size and MediaType. The two levels are stored separately, and nothing
        /// here copies values between them.
        /// </summary>
        internal class MultimediaRecord
        {
            private readonly List<ObjectLink> objectLinks = new List<ObjectLink>();
            private readonly ChangeRecord changeRecord = new ChangeRecord();
            private string fileKind;
            private string fileLocation;
            private bool thumbnailFlag;
            private string mediaKind;
            private readonly List<string> mediaNames = new List<string>();
            private readonly List<Extension> extensions = new List<Extension>();
            private readonly TypedValue restriction = new TypedValue();
            /// <summary>
            /// Dimensions and crop values are nullable ints, where null means not set. They are
            /// stored exactly as given, and the class does not relate the crop values to Width or
            /// Height.
            /// </summary>
            private int? width;
            private int? height;
            private int? cropLeft;
            private int? cropTop;
            private int? cropWidth;
            private int? cropHeight;
            private readonly TypedValue mediaType = new TypedValue();
            private readonly TypedValue colorType = new TypedValue();
            private readonly TypedValue orientationType = new TypedValue();
            /// <summary>
            /// fileSize is a plain long starting at 0, so a size that was never set reads the same
            /// as a zero-byte file.
            /// </summary>
            private long fileSize;

            public string Id { get; set; }
            public string Title { get; set; }
            public List<ObjectLink> GetObjectLinks() { return objectLinks; }
            public List<SourceCitation> Citations { get; } = new List<SourceCitation>();
            public ChangeRecord GetChangeRecord() { return changeRecord; }
            public string GetFileKind() { return fileKind; }
            public void SetFileKind(string value) { fileKind = value; }
            public string GetFileLocation() { return fileLocation; }
            public void SetFileLocation(string value) { fileLocation = value; }
            public bool GetThumbnailFlag() { return thumbnailFlag; }
            public void SetThumbnailFlag(bool value) { thumbnailFlag = value; }
            public string GetMediaKind() { return mediaKind; }
            public void SetMediaKind(string value) { mediaKind = value; }
            public List<MediaFile> Files { get; } = new List<MediaFile>();
            public List<string> GetMediaNames() { return mediaNames; }
            public List<Note> Notes { get; } = new List<Note>();
            public List<Extension> GetExtensions() { return extensions; }
            public TypedValue GetRestriction() { return restriction; }
            public bool IsPrivate { get; set; }
            public bool IsReadOnly { get; set; }
            public bool IsPrimary { get; set; }
            public string Place { get; set; }
            /// <summary>
            /// Date is get-only and already created, so a record without a date still returns a
            /// Date object whose text fields are null. Rating is a nullable double, where null
            /// means no rating was set.
            /// </summary>
            public Date Date { get; } = new Date();
            public double? Rating { get; set; }
            public string Description { get; set; }
            public int? GetWidth() { return width; }
            public void SetWidth(int? value) { width = value; }
            public int? GetHeight() { return height; }
            public void SetHeight(int? value) { height = value; }
            public int? GetCropLeft() { return cropLeft; }
            public void SetCropLeft(int? value) { cropLeft = value; }
            public int? GetCropTop() { return cropTop; }
            public void SetCropTop(int? value) { cropTop = value; }
            public int? GetCropWidth() { return cropWidth; }
            public void SetCropWidth(int? value) { cropWidth = value; }
            public int? GetCropHeight() { return cropHeight; }
            public void SetCropHeight(int? value) { cropHeight = value; }
            public TypedValue GetMediaType() { return mediaType; }
            public TypedValue GetColorType() { return colorType; }
            public TypedValue GetOrientationType() { return orientationType; }
            public long GetFileSize() { return fileSize; }
            public void SetFileSize(long value) { fileSize = value; }
        }

        /// <summary>
        /// Holds a top-level note record. Besides Text it carries its own change record and object
        /// links, which the nested Note class does not have; both classes have Id and Citations.
        /// </summary>
        internal class SharedNote
        {
            private readonly ChangeRecord changeRecord = new ChangeRecord();
            private readonly List<ObjectLink> objectLinks = new List<ObjectLink>();

            public string Id { get; set; }
            public string Text { get; set; }
            public ChangeRecord GetChangeRecord() { return changeRecord; }
            public List<SourceCitation> Citations { get; } = new List<SourceCitation>();
            public List<ObjectLink> GetObjectLinks() { return objectLinks; }
        }

        /// <summary>
        /// Contact channels are kept as lists, so one repository can hold several phones, emails,
        /// websites or faxes. Address is a single get-only object that is filled in place.
        /// </summary>
        internal class Repository2
        {
            private readonly List<string> phones = new List<string>();
            private readonly List<string> emails = new List<string>();
            private readonly List<string> websites = new List<string>();
            private readonly List<string> faxes = new List<string>();
            private readonly List<ObjectLink> objectLinks = new List<ObjectLink>();
            private readonly ChangeRecord changeRecord = new ChangeRecord();

            public string Id { get; set; }
            public string Name { get; set; }
            public Address Address { get; } = new Address();
            public List<string> GetPhones() { return phones; }
            public List<string> GetEmails() { return emails; }
            public List<string> GetWebsites() { return websites; }
            public List<string> GetFaxes() { return faxes; }
            public List<Note> Notes { get; } = new List<Note>();
            public List<ObjectLink> GetObjectLinks() { return objectLinks; }
            public ChangeRecord GetChangeRecord() { return changeRecord; }
        }

        /// <summary>
        /// Holds a source record. Its Date is a plain string, unlike the Date objects used on
        /// events and media, so no calendar, phrase or serial day is kept for it.
        /// </summary>
        internal class Source2
        {
            private readonly List<ObjectLink> objectLinks = new List<ObjectLink>();
            private readonly ChangeRecord changeRecord = new ChangeRecord();
            private readonly List<Extension> extensions = new List<Extension>();

            public string Id { get; set; }
            public SourceData Data { get; } = new SourceData();
            public string Author { get; set; }
            public string Title { get; set; }
            public string Abbreviation { get; set; }
            public string Publisher { get; set; }
            /// <summary>
            /// Text is settable and starts as an empty Note. Unlike the get-only members, it can be
            /// swapped for another Note or set to null, so readers of Text.Text depend on nothing
            /// having assigned null.
            /// </summary>
            public Note Text { get; set; } = new Note();
            public List<RepositoryCitation> RepositoryCitations { get; } = new List<RepositoryCitation>();
            public List<ObjectLink> GetObjectLinks() { return objectLinks; }
            public ChangeRecord GetChangeRecord() { return changeRecord; }
            public List<Note> Notes { get; } = new List<Note>();
            public List<string> Multimedia { get; } = new List<string>();
            public List<Extension> GetExtensions() { return extensions; }
            public string Date { get; set; }
        }

        /// <summary>
        /// Holds a minimal record with only an Id, object links, a change record and notes; it
        /// stores no other data.
        /// </summary>
        internal class RecordLink
        {
            private readonly List<ObjectLink> objectLinks = new List<ObjectLink>();
            private readonly ChangeRecord changeRecord = new ChangeRecord();

            public string Id { get; set; }
            public List<ObjectLink> GetObjectLinks() { return objectLinks; }
            public ChangeRecord GetChangeRecord() { return changeRecord; }
            public List<Note> Notes { get; } = new List<Note>();
        }

        /// <summary>
        /// Uses the same contact layout as Repository2 (list-valued phones, emails, websites and
        /// faxes plus one Address), and adds Languages and Multimedia string lists.
        /// </summary>
        internal class Submitter
        {
            private readonly List<string> phones = new List<string>();
            private readonly List<string> emails = new List<string>();
            private readonly List<string> websites = new List<string>();
            private readonly List<string> faxes = new List<string>();
            private readonly List<ObjectLink> objectLinks = new List<ObjectLink>();
            private readonly ChangeRecord changeRecord = new ChangeRecord();

            public string Id { get; set; }
            public string Name { get; set; }
            public Address Address { get; } = new Address();
            public List<string> GetPhones() { return phones; }
            public List<string> GetEmails() { return emails; }
            public List<string> GetWebsites() { return websites; }
            public List<string> GetFaxes() { return faxes; }
            public List<string> Multimedia { get; } = new List<string>();
            public List<Note> Notes { get; } = new List<Note>();
            public List<string> Languages { get; } = new List<string>();
            public List<ObjectLink> GetObjectLinks() { return objectLinks; }
            public ChangeRecord GetChangeRecord() { return changeRecord; }
        }

        /// <summary>
        /// Holds a research task. Status and Priority are TypedValues, so each can hold text and a
        /// number. People is a list of strings, and nothing here ties its entries to any
        /// Individual.Id.
        /// </summary>
        internal class ResearchTask
        {
            private readonly ChangeRecord changeRecord = new ChangeRecord();
            private readonly List<ObjectLink> objectLinks = new List<ObjectLink>();

            public string Id { get; set; }
            public ChangeRecord GetChangeRecord() { return changeRecord; }
            public TypedValue Status { get; } = new TypedValue();
            public TypedValue Priority { get; } = new TypedValue();
            public string Description { get; set; }
            public string Category { get; set; }
            public string Comments { get; set; }
            public string Results { get; set; }
            public string Type { get; set; }
            public string Location { get; set; }
            public string Title { get; set; }
            public string Repository { get; set; }
            public string Source { get; set; }
            public List<string> People { get; } = new List<string>();
            /// <summary>
            /// These dates are unparsed strings, so they sort lexically. For example, "9 MAR" sorts
            /// after "12 MAR" as text, so ordering tasks by date requires parsing first.
            /// </summary>
            public string ReviewDate { get; set; }
            public string ClosedDate { get; set; }
            public string OpenDate { get; set; }
            public List<ObjectLink> GetObjectLinks() { return objectLinks; }
        }

        /// <summary>
        /// Holds a postal address as separate fields that all start null. Details, Address1 and
        /// Address2 are independent strings that are never combined with city, state, postal code
        /// or country here. Phone is a single string, unlike the phone lists on repositories and
        /// submitters.
        /// </summary>
        internal class Address
        {
            private string city;
            private string state;
            private string postalCode;
            private string country;
            private string phone;

            public string Details { get; set; }
            public string Address1 { get; set; }
            public string Address2 { get; set; }
            public string GetCity() { return city; }
            public void SetCity(string value) { city = value; }
            public string GetState() { return state; }
            public void SetState(string value) { state = value; }
            public string GetPostalCode() { return postalCode; }
            public void SetPostalCode(string value) { postalCode = value; }
            public string GetCountry() { return country; }
            public void SetCountry(string value) { country = value; }
            public string GetPhone() { return phone; }
            public void SetPhone(string value) { phone = value; }
        }

        /// <summary>
        /// Person is a string reference and Name is a separate string. Role is settable and starts
        /// as a new TypedValue, so unlike most TypedValue members it can be replaced or set to
        /// null.
        /// </summary>
        internal class Association
        {
            public string Person { get; set; }
            public string Name { get; set; }
            public TypedValue Role { get; set; } = new TypedValue();
            public List<SourceCitation> Citations { get; } = new List<SourceCitation>();
            public List<Note> Notes { get; } = new List<Note>();
        }

        /// <summary>
        /// Each owner creates its own ChangeRecord at construction, and the ChangeRecord creates
        /// its own TimeStamp. A never-updated record therefore still returns a non-null change
        /// time, with null Date and Time strings and an offset of 0.
        /// </summary>
        internal class ChangeRecord
        {
            private readonly TimeStamp changeTime = new TimeStamp();

            public TimeStamp GetChangeTime() { return changeTime; }
            public List<Note> Notes { get; } = new List<Note>();
        }

        /// <summary>
        /// Holds one recorded fact or event. Date, Place, Address and the three age TypedValues
        /// exist from construction, so to find out whether anything was recorded, callers test
        /// their inner fields, not the objects, for null.
        /// </summary>
        internal class Event
        {
            private string descriptor;
            /// <summary>
            /// year is a nullable int stored apart from Date, which keeps its date as text. Nothing
            /// here derives one from the other, so they agree only if the filler sets both.
            /// </summary>
            private int? year;
            private readonly List<string> phrases = new List<string>();
            private readonly List<string> sourceNames = new List<string>();
            private readonly List<string> noteTexts = new List<string>();
            private readonly List<string> agencies = new List<string>();
            /// <summary>
            /// Age, start age and end age are three separate TypedValues, and no range between
            /// start and end is enforced or computed.
            /// </summary>
            private readonly TypedValue startAge = new TypedValue();
            private readonly TypedValue endAge = new TypedValue();
            /// <summary>
            /// The family part string, the Family string and the IsFamily flag are independent
            /// members; setting one does not set the others.
            /// </summary>
            private string familyPart;
            private readonly TypedValue qualityType = new TypedValue();
            private readonly List<Extension> extensions = new List<Extension>();
            private readonly List<ObjectLink> objectLinks = new List<ObjectLink>();

            /// <summary>
            /// Tag and TagType are separate settable strings, and this class does not relate them.
            /// </summary>
            public string Tag { get; set; }
            public string GetDescriptor() { return descriptor; }
            public void SetDescriptor(string value) { descriptor = value; }
            public int? GetYear() { return year; }
            public void SetYear(int? value) { year = value; }
            public string Type { get; set; }
            public Date Date { get; } = new Date();
            public Place Place { get; } = new Place();
            public string ResponsibleAgency { get; set; }
            public string ReligiousAffiliation { get; set; }
            public string Cause { get; set; }
            public List<Association> Associations { get; } = new List<Association>();
            public List<Note> Notes { get; } = new List<Note>();
            public List<SourceCitation> Citations { get; } = new List<SourceCitation>();
            public List<string> Multimedia { get; } = new List<string>();
            public Address Address { get; } = new Address();
            public List<string> GetPhrases() { return phrases; }
            public List<string> GetSourceNames() { return sourceNames; }
            public List<string> GetNoteTexts() { return noteTexts; }
            public List<string> GetAgencies() { return agencies; }
            public TypedValue Age { get; } = new TypedValue();
            public TypedValue GetStartAge() { return startAge; }
            public TypedValue GetEndAge() { return endAge; }
            public string Family { get; set; }
            public string GetFamilyPart() { return familyPart; }
            public void SetFamilyPart(string value) { familyPart = value; }
            public TypedValue GetQualityType() { return qualityType; }
            public bool IsPrivate { get; set; }
            public bool IsReadOnly { get; set; }
            public List<Extension> GetExtensions() { return extensions; }
            public List<ObjectLink> GetObjectLinks() { return objectLinks; }
            /// <summary>
            /// DidNotHappen, IsPrimary and IsFamily start false. Because they are plain bools, an
            /// event that never had them set reads as having happened, non-primary and non-family.
            /// </summary>
            public bool DidNotHappen { get; set; }
            public bool IsPrimary { get; set; }
            public bool IsFamily { get; set; }
            public string TagType { get; set; }
        }

        /// <summary>
        /// Id, Type and Kind are free strings with no restriction on their values. The flag behind
        /// the Get/Set pair is a plain bool that starts false.
        /// </summary>
        internal class ObjectLink
        {
            private bool flagValue;

            public string Id { get; set; }
            public string Type { get; set; }
            public string Kind { get; set; }
            public bool GetFlagValue() { return flagValue; }
            public void SetFlagValue(bool value) { flagValue = value; }
        }

        /// <summary>
        /// Date is a Date object while StatusDate is a TimeStamp, so the two dates are read through
        /// different shapes. The family type TypedValue, the Family string and IsFamily are stored
        /// independently.
        /// </summary>
        internal class Ordinance
        {
            private readonly TypedValue familyType = new TypedValue();

            public string Tag { get; set; }
            public string Temple { get; set; }
            public Date Date { get; } = new Date();
            public TimeStamp StatusDate { get; } = new TimeStamp();
            public List<Note> Notes { get; } = new List<Note>();
            public List<SourceCitation> Citations { get; } = new List<SourceCitation>();
            public TypedValue Status { get; } = new TypedValue();
            public Place Place { get; } = new Place();
            public string Family { get; set; }
            public TypedValue GetFamilyType() { return familyType; }
            public bool IsPrivate { get; set; }
            public bool IsReadOnly { get; set; }
            public bool IsFamily { get; set; }
        }

        /// <summary>
        /// Id and Text are both settable, and nothing here decides which one a consumer should read
        /// when both are present. IsChartNote and the flag behind the Get/Set pair both start
        /// false.
        /// </summary>
        internal class Note
        {
            private bool flagValue;

            public string Id { get; set; }
            public string Text { get; set; }
            public List<SourceCitation> Citations { get; } = new List<SourceCitation>();
            public bool IsChartNote { get; set; }
            public bool GetFlagValue() { return flagValue; }
            public void SetFlagValue(bool value) { flagValue = value; }
        }

        /// <summary>
        /// Holds name parts as separate strings that this class never composes into one another, so
        /// changing Surname leaves Names untouched. Two pairs look alike but use separate storage:
        /// SurnamePrefix versus Get/SetSurnamePrefixValue, and Title versus Get/SetTitleValue.
        /// Writing one member of a pair does not change the other. Type is settable and can be
        /// replaced or set to null.
        /// </summary>
        internal class Name
        {
            private string surnamePrefixValue;
            private string titleValue;
            private readonly TypedValue restriction = new TypedValue();
            private bool primaryFlag;

            public string Names { get; set; }
            public string GetSurnamePrefixValue() { return surnamePrefixValue; }
            public void SetSurnamePrefixValue(string value) { surnamePrefixValue = value; }
            public string Surname { get; set; }
            public string Nickname { get; set; }
            public string SurnamePrefix { get; set; }
            public string Prefix { get; set; }
            public string Suffix { get; set; }
            public TypedValue Type { get; set; } = new TypedValue();
            public string CallName { get; set; }
            public string Patronymic { get; set; }
            public string Matronymic { get; set; }
            public string FirstName { get; set; }
            public string GetTitleValue() { return titleValue; }
            public void SetTitleValue(string value) { titleValue = value; }
            public string Title { get; set; }
            public List<SourceCitation> Citations { get; } = new List<SourceCitation>();
            public List<Note> Notes { get; } = new List<Note>();
            public TypedValue GetRestriction() { return restriction; }
            public bool IsPrivate { get; set; }
            public bool IsReadOnly { get; set; }
            public bool GetPrimaryFlag() { return primaryFlag; }
            public void SetPrimaryFlag(bool value) { primaryFlag = value; }
        }

        /// <summary>
        /// Event, Role and Quality are get-only TypedValues, each holding a text and a number. Data
        /// is an EventDetail with its own Date and note list, kept separate from Notes on the
        /// citation itself.
        /// </summary>
        internal class SourceCitation
        {
            private readonly List<ObjectLink> objectLinks = new List<ObjectLink>();
            private readonly List<Extension> extensions = new List<Extension>();

            public string Id { get; set; }
            public string Page { get; set; }
            public EventDetail Data { get; } = new EventDetail();
            public TypedValue Event { get; } = new TypedValue();
            public TypedValue Role { get; } = new TypedValue();
            public TypedValue Quality { get; } = new TypedValue();
            public List<string> Multimedia { get; } = new List<string>();
            public List<Note> Notes { get; } = new List<Note>();
            public List<ObjectLink> GetObjectLinks() { return objectLinks; }
            public List<Extension> GetExtensions() { return extensions; }
            public string CustomReference { get; set; }
        }

        /// <summary>
        /// Id is a plain string. Each call number entry pairs a CallNumber string with its own Type
        /// TypedValue.
        /// </summary>
        internal class RepositoryCitation
        {
            private readonly List<SourceCallNumber> callNumbers = new List<SourceCallNumber>();

            public string Id { get; set; }
            public List<Note> Notes { get; } = new List<Note>();
            public List<SourceCallNumber> GetCallNumbers() { return callNumbers; }
        }

        /// <summary>
        /// Holds one file entry of a media record. Its size is a plain long starting at 0 and is
        /// independent of the owning record's own file size.
        /// </summary>
        internal class MediaFile
        {
            private long fileSize;

            public string Reference { get; set; }
            public string Format { get; set; }
            public TypedValue MediaType { get; } = new TypedValue();
            public long GetFileSize() { return fileSize; }
            public void SetFileSize(long value) { fileSize = value; }
        }

        /// <summary>
        /// The note list returned by GetNoteList is a separate list from SourceCitation.Notes, so a
        /// note added through one is not visible through the other.
        /// </summary>
        internal class EventDetail
        {
            private readonly List<Note> noteList = new List<Note>();

            public List<Note> GetNoteList() { return noteList; }
            public Date Date { get; } = new Date();
        }

        /// <summary>
        /// Events holds SourceEvent entries in the order they are added. ResponsibleAgency is a
        /// single string.
        /// </summary>
        internal class SourceData
        {
            public List<SourceEvent> Events { get; } = new List<SourceEvent>();
            public string ResponsibleAgency { get; set; }
            public List<Note> Notes { get; } = new List<Note>();
        }

        /// <summary>
        /// Place here is a plain string, unlike the Place object on Event, so it carries no
        /// coordinates, form or notes.
        /// </summary>
        internal class SourceEvent
        {
            public Date Date { get; } = new Date();
            public TypedValue Type { get; } = new TypedValue();
            public string Place { get; set; }
        }

        internal class SourceCallNumber
        {
            public string CallNumber { get; set; }
            public TypedValue Type { get; } = new TypedValue();
        }

        /// <summary>
        /// Latitude and Longitude are strings, so coordinates are kept as text and must be parsed
        /// before any numeric use. Form, language, romanized and translation are single strings, so
        /// a place holds at most one of each variant.
        /// </summary>
        internal class Place
        {
            private string form;
            private string language;
            private string romanized;
            private string translation;

            public string Description { get; set; }
            public string Latitude { get; set; }
            public string Longitude { get; set; }
            public List<Note> Notes { get; } = new List<Note>();
            public string GetForm() { return form; }
            public void SetForm(string value) { form = value; }
            public string GetLanguage() { return language; }
            public void SetLanguage(string value) { language = value; }
            public string GetRomanized() { return romanized; }
            public void SetRomanized(string value) { romanized = value; }
            public string Phonetic { get; set; }
            public string GetTranslation() { return translation; }
            public void SetTranslation(string value) { translation = value; }
        }

        /// <summary>
        /// The family id is a plain string, and nothing here checks it against any Family2.Id. The
        /// relation type and Status are separate TypedValues that start empty.
        /// </summary>
        internal class FamilyLink
        {
            private string familyId;
            private readonly TypedValue relationType = new TypedValue();

            public string GetFamilyId() { return familyId; }
            public void SetFamilyId(string value) { familyId = value; }
            public TypedValue GetRelationType() { return relationType; }
            public TypedValue Status { get; } = new TypedValue();
            public List<Note> Notes { get; } = new List<Note>();
        }

        /// <summary>
        /// Each entry holds one alias string plus its notes, so a person with several aliases gets
        /// several Alias entries in the owning list.
        /// </summary>
        internal class Alias
        {
            private string alias;

            public string GetAlias() { return alias; }
            public void SetAlias(string value) { alias = value; }
            public List<Note> Notes { get; } = new List<Note>();
        }

        /// <summary>
        /// The birth and non-birth flags are set independently and both start false. The class
        /// allows all four combinations, including both true or both false, so readers decide how
        /// to treat those cases. The pedigree and relation TypedValues are likewise unrelated to
        /// the flags.
        /// </summary>
        internal class ChildLink
        {
            private bool birthFlag;
            private readonly TypedValue pedigreeType = new TypedValue();
            private bool nonBirthFlag;
            private readonly TypedValue relationType = new TypedValue();
            private bool primaryFlag;

            public string Child { get; set; }
            public bool GetBirthFlag() { return birthFlag; }
            public void SetBirthFlag(bool value) { birthFlag = value; }
            public TypedValue GetPedigreeType() { return pedigreeType; }
            public bool GetNonBirthFlag() { return nonBirthFlag; }
            public void SetNonBirthFlag(bool value) { nonBirthFlag = value; }
            public TypedValue GetRelationType() { return relationType; }
            public bool GetPrimaryFlag() { return primaryFlag; }
            public void SetPrimaryFlag(bool value) { primaryFlag = value; }
        }

        /// <summary>
        /// Describes a sending system with its own Address and TimeStamp, distinct from the
        /// header's Date. Contact channels are lists, while the corporation is a single string
        /// behind a Get/Set pair.
        /// </summary>
        internal class SendingSystem
        {
            private string corporation;
            private readonly List<string> phones = new List<string>();
            private readonly List<string> emails = new List<string>();
            private readonly List<string> websites = new List<string>();
            private readonly List<string> faxes = new List<string>();

            public string Source { get; set; }
            public string Name { get; set; }
            public string Version { get; set; }
            public string GetCorporation() { return corporation; }
            public void SetCorporation(string value) { corporation = value; }
            public Address Address { get; } = new Address();
            public List<string> GetPhones() { return phones; }
            public List<string> GetEmails() { return emails; }
            public List<string> GetWebsites() { return websites; }
            public List<string> GetFaxes() { return faxes; }
            public string Data { get; set; }
            public TimeStamp Date { get; } = new TimeStamp();
            public string Copyright { get; set; }
        }

        /// <summary>
        /// Keeps a date mostly as text (date text, phrase, Calendar, Time, zone) plus a long serial
        /// day starting at 0. Nothing here computes the serial day from the text, so the two agree
        /// only if the filler sets both, and 0 cannot be told apart from "never set".
        /// </summary>
        internal class Date
        {
            private string dateText;
            private string phrase;
            private string zone;
            private long serialDay;

            public string GetDateText() { return dateText; }
            public void SetDateText(string value) { dateText = value; }
            public string Calendar { get; set; }
            public string Time { get; set; }
            public string GetPhrase() { return phrase; }
            public void SetPhrase(string value) { phrase = value; }
            public string GetZone() { return zone; }
            public void SetZone(string value) { zone = value; }
            public long GetSerialDay() { return serialDay; }
            public void SetSerialDay(long value) { serialDay = value; }
        }

        /// <summary>
        /// Date, Time and zone are strings. The offset is a plain long starting at 0, so an unset
        /// offset reads the same as an offset of zero.
        /// </summary>
        internal class TimeStamp
        {
            private string zone;
            private long offset;

            public string Date { get; set; }
            public string Time { get; set; }
            public string GetZone() { return zone; }
            public void SetZone(string value) { zone = value; }
            public long GetOffset() { return offset; }
            public void SetOffset(long value) { offset = value; }
        }

        /// <summary>
        /// Level is stored as a string, so comparing levels numerically requires parsing. As text,
        /// "10" orders before "2".
        /// </summary>
        internal class Extension
        {
            public string Tag { get; set; }
            public string Data { get; set; }
            public string Level { get; set; }
        }

        /// <summary>
        /// Pairs a text with a long number, both plain fields, with text starting null and number
        /// starting at 0. Because number is not nullable, a stored 0 looks the same as one never
        /// set; only the text can serve as an unset marker.
        /// </summary>
        internal class TypedValue
        {
            private string text;
            private long number;

            public string GetText() { return text; }
            public void SetText(string value) { text = value; }
            public long GetNumber() { return number; }
            public void SetNumber(long value) { number = value; }
        }

        /// <summary>
        /// Holds one DNA test. SNPs and STRs share the DnaMarker type, so which marker fields get
        /// filled is up to the caller. Haplogroup, FullSequence and ReferenceSample are single
        /// strings.
        /// </summary>
        internal class DnaTest
        {
            public string Description { get; set; }
            public string Name { get; set; }
            public string Haplogroup { get; set; }
            public string FullSequence { get; set; }
            public string ReferenceSample { get; set; }
            public List<DnaMarker> SNPs { get; } = new List<DnaMarker>();
            public List<DnaMarker> STRs { get; } = new List<DnaMarker>();
            public List<Note> Notes { get; } = new List<Note>();
        }

        /// <summary>
        /// Every field is a string, including Position, Repeats and Chromosome. Numeric ordering
        /// therefore needs parsing: as strings, "100" sorts before "20", and chromosome "10" sorts
        /// before "2".
        /// </summary>
        internal class DnaMarker
        {
            public string Marker { get; set; }
            public string Repeats { get; set; }
            public string Difference { get; set; }
            public string RSID { get; set; }
            public string Chromosome { get; set; }
            public string Position { get; set; }
            public string Genotype { get; set; }
        }
    }
}
