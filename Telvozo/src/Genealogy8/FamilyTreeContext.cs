/*
 * Defines plain data records for a family tree: citations, events, multimedia, children, places,
 * families, people, addresses, sources, event types, temples, tasks and repositories. Each record
 * keeps a private backing field per property, and each property carries a DbField attribute with
 * an upper-case field name. Records point at each other only through decimal id properties such as
 * PlaceId, SourceId, FamilyId, AddressId and RepositoryId; no object references link them.
 * Citation, Event and Multimedia name their owner with a pair: a string OwnerType and a decimal
 * OwnerId. The nesting class holds no state of its own, so records can be built and filled in any
 * order.
 */
using System;
using System.Xml.Serialization;
using System.Windows;
using Telvozo.MyFamilyTree;

namespace Genealogy8 {
  /// <summary>
  /// Serves only as a scope for the nested record types; it has no fields or methods, so callers
  /// reach the records as FamilyTreeContext.Person and so on from inside the assembly.
  /// </summary>
  internal class FamilyTreeContext {
    /// <summary>
    /// Ties an owner, given by the OwnerType string and OwnerId number, to a SourceId. Quality and
    /// Details stay null until set.
    /// </summary>
    internal class Citation {
      /// <summary>
      /// Field defaults define a fresh instance: ids read 0 and strings read null. Code that reads
      /// a record must accept those values wherever a field was never assigned.
      /// </summary>
      string _ownerType = null;
      decimal _ownerId = 0;
      decimal _sourceId = 0;
      string _quality = null;
      string _details = null;

      [DbField("OWNER_TYPE")]
      public string OwnerType {
        get { return _ownerType; }
        // Each string and bool setter compares before it assigns, and nothing else runs inside the
        // check, so the result is the same as a plain assignment. For strings, != compares
        // contents, so assigning an equal string held in a different instance keeps the old
        // reference.
        set { if (_ownerType != value) { _ownerType = value; } }
      }

      [DbField("OWNER_ID")]
      public decimal OwnerId {
        get { return _ownerId; }
        // Decimal setters assign without a comparison; apart from the reference detail for
        // strings, they behave the same as the guarded setters.
        set { _ownerId = value; }
      }

      [DbField("SOURCE_ID")]
      public decimal SourceId {
        get { return _sourceId; }
        set { _sourceId = value; }
      }

      [DbField("QUALITY")]
      public string Quality {
        get { return _quality; }
        set { if (_quality != value) { _quality = value; } }
      }

      [DbField("DETAILS")]
      public string Details {
        get { return _details; }
        set { if (_details != value) { _details = value; } }
      }
    }

    /// <summary>
    /// Holds both an owner pair (OwnerType, OwnerId) and a separate FamilyId, so one event can
    /// carry both kinds of link at once. Inside this class the simple name EventType means the
    /// decimal property, not the nested EventType class, which must be written
    /// FamilyTreeContext.EventType here.
    /// </summary>
    internal class Event {
      decimal _eventId = 0;
      decimal _eventType = 0;
      string _ownerType = null;
      decimal _ownerId = 0;
      decimal _familyId = 0;
      decimal _placeId = 0;
      /// <summary>
      /// The date is kept as free text, so nothing here parses it or checks its format; any string,
      /// including null, is accepted.
      /// </summary>
      string _date = null;
      bool _primary = false;
      string _value = null;
      decimal _status = 0;
      string _note = null;

      [DbField("EVENT_ID")]
      public decimal EventId {
        get { return _eventId; }
        set { _eventId = value; }
      }

      [DbField("EVENT_TYPE")]
      public decimal EventType {
        get { return _eventType; }
        set { _eventType = value; }
      }

      [DbField("OWNER_TYPE")]
      public string OwnerType {
        get { return _ownerType; }
        set { if (_ownerType != value) { _ownerType = value; } }
      }

      [DbField("OWNER_ID")]
      public decimal OwnerId {
        get { return _ownerId; }
        set { _ownerId = value; }
      }

      [DbField("FAMILY_ID")]
      public decimal FamilyId {
        get { return _familyId; }
        set { _familyId = value; }
      }

      [DbField("PLACE_ID")]
      public decimal PlaceId {
        get { return _placeId; }
        set { _placeId = value; }
      }

      [DbField("DATE")]
      public string Date {
        get { return _date; }
        set { if (_date != value) { _date = value; } }
      }

      /// <summary>
      /// The tag string PRIMARY differs from the property name IsPrimary, so renaming the property
      /// leaves the tag unchanged, and the reverse.
      /// </summary>
      [DbField("PRIMARY")]
      public bool IsPrimary {
        get { return _primary; }
        set { if (_primary != value) { _primary = value; } }
      }

      [DbField("VALUE")]
      public string Value {
        get { return _value; }
        set { if (_value != value) { _value = value; } }
      }

      /// <summary>
      /// Status is a decimal with default 0; no allowed range is enforced here.
      /// </summary>
      [DbField("STATUS")]
      public decimal Status {
        get { return _status; }
        set { _status = value; }
      }

      [DbField("NOTE")]
      public string Note {
        get { return _note; }
        set { if (_note != value) { _note = value; } }
      }
    }

    /// <summary>
    /// Attaches a file to an owner through the same OwnerType/OwnerId pair used by Citation and
    /// Event, with a caption, a primary flag and three separate include flags.
    /// </summary>
    internal class Multimedia {
      string _ownerType = null;
      decimal _ownerId = 0;
      string _exhibType = null;
      string _caption = null;
      bool _primary = false;
      bool _include1 = false;
      bool _include2 = false;
      bool _include3 = false;
      string _fileName = null;

      [DbField("OWNER_TYPE")]
      public string OwnerType {
        get { return _ownerType; }
        set { if (_ownerType != value) { _ownerType = value; } }
      }

      [DbField("OWNER_ID")]
      public decimal OwnerId {
        get { return _ownerId; }
        set { _ownerId = value; }
      }

      [DbField("EXHIB_TYPE")]
      public string ExhibitType {
        get { return _exhibType; }
        set { if (_exhibType != value) { _exhibType = value; } }
      }

      [DbField("CAPTION")]
      public string Caption {
        get { return _caption; }
        set { if (_caption != value) { _caption = value; } }
      }

      [DbField("PRIMARY")]
      public bool IsPrimary {
        get { return _primary; }
        set { if (_primary != value) { _primary = value; } }
      }

      /// <summary>
      /// The three include flags are tagged INCLUDE_1, INCLUDE_2 and INCLUDE_3; the numbering of
      /// the tag matches the One/Two/Three suffix of each property name.
      /// </summary>
      [DbField("INCLUDE_1")]
      public bool IncludeFlagOne {
        get { return _include1; }
        set { if (_include1 != value) { _include1 = value; } }
      }

      [DbField("INCLUDE_2")]
      public bool IncludeFlagTwo {
        get { return _include2; }
        set { if (_include2 != value) { _include2 = value; } }
      }

      [DbField("INCLUDE_3")]
      public bool IncludeFlagThree {
        get { return _include3; }
        set { if (_include3 != value) { _include3 = value; } }
      }

      /// <summary>
      /// FileName is only a string; no path check or file access happens in this class.
      /// </summary>
      [DbField("FILE_NAME")]
      public string FileName {
        get { return _fileName; }
        set { if (_fileName != value) { _fileName = value; } }
      }
    }

    /// <summary>
    /// Joins a FamilyId to a ChildId, with a ChildType string and a decimal SiblingOrder. Several
    /// rows with the same FamilyId can exist side by side, because no uniqueness is checked here.
    /// </summary>
    internal class Child {
      decimal _familyId = 0;
      decimal _childId = 0;
      string _childType = null;
      decimal _sibOrder = 0;

      [DbField("FAMILY_ID")]
      public decimal FamilyId {
        get { return _familyId; }
        set { _familyId = value; }
      }

      [DbField("CHILD_ID")]
      public decimal ChildId {
        get { return _childId; }
        set { _childId = value; }
      }

      [DbField("CHILD_TYPE")]
      public string ChildType {
        get { return _childType; }
        set { if (_childType != value) { _childType = value; } }
      }

      /// <summary>
      /// SiblingOrder is tagged SIB_ORDER and defaults to 0. Nothing here keeps orders distinct or
      /// contiguous.
      /// </summary>
      [DbField("SIB_ORDER")]
      public decimal SiblingOrder {
        get { return _sibOrder; }
        set { _sibOrder = value; }
      }
    }

    /// <summary>
    /// Pairs a PlaceId with its text. The text property is named Description but tagged PLACE.
    /// </summary>
    internal class Place {
      decimal _placeId = 0;
      string _description = null;

      [DbField("PLACE_ID")]
      public decimal PlaceId {
        get { return _placeId; }
        set { _placeId = value; }
      }

      [DbField("PLACE")]
      public string Description {
        get { return _description; }
        set { if (_description != value) { _description = value; } }
      }
    }

    /// <summary>
    /// Names a father and a mother by person id. CurrentChildId, HusbandOrder and WifeOrder are
    /// plain decimals with default 0, and nothing checks them against Child or Person records.
    /// </summary>
    internal class Family {
      decimal _familyId = 0;
      decimal _fatherId = 0;
      decimal _motherId = 0;
      decimal _curChild = 0;
      decimal _husbOrder = 0;
      decimal _wifeOrder = 0;
      string _note = null;

      [DbField("FAMILY_ID")]
      public decimal FamilyId {
        get { return _familyId; }
        set { _familyId = value; }
      }

      [DbField("FATHER_ID")]
      public decimal FatherId {
        get { return _fatherId; }
        set { _fatherId = value; }
      }

      [DbField("MOTHER_ID")]
      public decimal MotherId {
        get { return _motherId; }
        set { _motherId = value; }
      }

      /// <summary>
      /// Tagged CUR_CHILD; the property name CurrentChildId is longer than the tag.
      /// </summary>
      [DbField("CUR_CHILD")]
      public decimal CurrentChildId {
        get { return _curChild; }
        set { _curChild = value; }
      }

      [DbField("HUSB_ORDER")]
      public decimal HusbandOrder {
        get { return _husbOrder; }
        set { _husbOrder = value; }
      }

      [DbField("WIFE_ORDER")]
      public decimal WifeOrder {
        get { return _wifeOrder; }
        set { _wifeOrder = value; }
      }

      [DbField("NOTE")]
      public string Note {
        get { return _note; }
        set { if (_note != value) { _note = value; } }
      }
    }

    /// <summary>
    /// Holds name parts, sex, flags and a note, plus decimal links to a current parent, a current
    /// spouse and an Address by AddressId.
    /// </summary>
    internal class Person {
      decimal _personId = 0;
      string _surname = null;
      string _given = null;
      string _prefix = null;
      string _suffix = null;
      string _sex = null;
      /// <summary>
      /// DateTime is a value type and cannot be null, so DateTime.MinValue is the value a Person
      /// reports when LastEdit was never assigned.
      /// </summary>
      DateTime _lastEdit = DateTime.MinValue;
      string _flags = null;
      decimal _curParent = 0;
      decimal _curSpouse = 0;
      string _note = null;
      decimal _addressId = 0;

      [DbField("PERSON_ID")]
      public decimal PersonId {
        get { return _personId; }
        set { _personId = value; }
      }

      [DbField("SURNAME")]
      public string Surname {
        get { return _surname; }
        set { if (_surname != value) { _surname = value; } }
      }

      [DbField("GIVEN")]
      public string GivenName {
        get { return _given; }
        set { if (_given != value) { _given = value; } }
      }

      [DbField("PREFIX")]
      public string Prefix {
        get { return _prefix; }
        set { if (_prefix != value) { _prefix = value; } }
      }

      [DbField("SUFFIX")]
      public string Suffix {
        get { return _suffix; }
        set { if (_suffix != value) { _suffix = value; } }
      }

      [DbField("SEX")]
      public string Sex {
        get { return _sex; }
        set { if (_sex != value) { _sex = value; } }
      }

      [DbField("LAST_EDIT")]
      public DateTime LastEdit {
        get { return _lastEdit; }
        set { _lastEdit = value; }
      }

      [DbField("FLAGS")]
      public string Flags {
        get { return _flags; }
        set { if (_flags != value) { _flags = value; } }
      }

      /// <summary>
      /// CurrentParentId and CurrentSpouseId are bare numbers; this class does not say which record
      /// kind they point to, and nothing checks them.
      /// </summary>
      [DbField("CUR_PARENT")]
      public decimal CurrentParentId {
        get { return _curParent; }
        set { _curParent = value; }
      }

      [DbField("CUR_SPOUSE")]
      public decimal CurrentSpouseId {
        get { return _curSpouse; }
        set { _curSpouse = value; }
      }

      [DbField("NOTE")]
      public string Note {
        get { return _note; }
        set { if (_note != value) { _note = value; } }
      }

      [DbField("ADDRESS_ID")]
      public decimal AddressId {
        get { return _addressId; }
        set { _addressId = value; }
      }
    }

    /// <summary>
    /// Matched to a Person through AddressId. Every field other than the id is a string, so phone
    /// numbers and zip codes keep any leading zeros and formatting as given.
    /// </summary>
    internal class Address {
      decimal _addressId = 0;
      string _name = null;
      string _addr1 = null;
      string _addr2 = null;
      string _city = null;
      string _state = null;
      string _zip = null;
      string _country = null;
      string _phone = null;
      string _email = null;

      [DbField("ADDRESS_ID")]
      public decimal AddressId {
        get { return _addressId; }
        set { _addressId = value; }
      }

      [DbField("NAME")]
      public string Name {
        get { return _name; }
        set { if (_name != value) { _name = value; } }
      }

      [DbField("ADDRESS1")]
      public string Address1 {
        get { return _addr1; }
        set { if (_addr1 != value) { _addr1 = value; } }
      }

      [DbField("ADDRESS2")]
      public string Address2 {
        get { return _addr2; }
        set { if (_addr2 != value) { _addr2 = value; } }
      }

      [DbField("CITY")]
      public string City {
        get { return _city; }
        set { if (_city != value) { _city = value; } }
      }

      [DbField("STATE")]
      public string State {
        get { return _state; }
        set { if (_state != value) { _state = value; } }
      }

      /// <summary>
      /// The ZIP tag goes with the ZipCode property, and ADDRESS1 and ADDRESS2 go with Address1 and
      /// Address2; the tag and the property name differ in each case.
      /// </summary>
      [DbField("ZIP")]
      public string ZipCode {
        get { return _zip; }
        set { if (_zip != value) { _zip = value; } }
      }

      [DbField("COUNTRY")]
      public string Country {
        get { return _country; }
        set { if (_country != value) { _country = value; } }
      }

      [DbField("PHONE")]
      public string Phone {
        get { return _phone; }
        set { if (_phone != value) { _phone = value; } }
      }

      [DbField("EMAIL")]
      public string Email {
        get { return _email; }
        set { if (_email != value) { _email = value; } }
      }
    }

    /// <summary>
    /// Points to a Repository by a decimal id. Name and the SourceText body are separate strings.
    /// </summary>
    internal class Source {
      decimal _sourceId = 0;
      string _name = null;
      decimal _repositoryId = 0;
      string _source = null;

      [DbField("SOURCE_ID")]
      public decimal SourceId {
        get { return _sourceId; }
        set { _sourceId = value; }
      }

      [DbField("NAME")]
      public string Name {
        get { return _name; }
        set { if (_name != value) { _name = value; } }
      }

      /// <summary>
      /// This repository link is tagged REPOSITORY, while Task.RepositoryId and
      /// Repository.RepositoryId are tagged REPO_ID, so the same id uses two different tag strings.
      /// </summary>
      [DbField("REPOSITORY")]
      public decimal RepositoryId {
        get { return _repositoryId; }
        set { _repositoryId = value; }
      }

      [DbField("SOURCE")]
      public string SourceText {
        get { return _source; }
        set { if (_source != value) { _source = value; } }
      }
    }

    /// <summary>
    /// Describes a kind of event, keyed by the decimal TagId, with short, list and long names, a
    /// GEDCOM tag string, and bool switches for LDS use, a value and a date.
    /// </summary>
    internal class EventType {
      decimal _tagId = 0;
      string _shortName = null;
      string _listName = null;
      string _longName = null;
      string _gedcomTag = null;
      bool _isLDS = false;
      bool _hasValue = false;
      bool _useDate = false;
      string _ownerType = null;
      string _flags = null;

      [DbField("TAG_ID")]
      public decimal TagId {
        get { return _tagId; }
        set { _tagId = value; }
      }

      [DbField("SHORT_NAME")]
      public string ShortName {
        get { return _shortName; }
        set { if (_shortName != value) { _shortName = value; } }
      }

      [DbField("LIST_NAME")]
      public string ListName {
        get { return _listName; }
        set { if (_listName != value) { _listName = value; } }
      }

      [DbField("LONG_NAME")]
      public string LongName {
        get { return _longName; }
        set { if (_longName != value) { _longName = value; } }
      }

      [DbField("GEDCOM_TAG")]
      public string GedcomTag {
        get { return _gedcomTag; }
        set { if (_gedcomTag != value) { _gedcomTag = value; } }
      }

      [DbField("IS_LDS")]
      public bool IsLds {
        get { return _isLDS; }
        set { if (_isLDS != value) { _isLDS = value; } }
      }

      /// <summary>
      /// HasValue is tagged USE_VALUE, not a name that matches the property, and it is an ordinary
      /// bool property of this class.
      /// </summary>
      [DbField("USE_VALUE")]
      public bool HasValue {
        get { return _hasValue; }
        set { if (_hasValue != value) { _hasValue = value; } }
      }

      [DbField("USE_DATE")]
      public bool UseDate {
        get { return _useDate; }
        set { if (_useDate != value) { _useDate = value; } }
      }

      /// <summary>
      /// OwnerType here is a plain string with default null; nothing links it to the OwnerType
      /// strings on Event or Citation.
      /// </summary>
      [DbField("OWNER_TYPE")]
      public string OwnerType {
        get { return _ownerType; }
        set { if (_ownerType != value) { _ownerType = value; } }
      }

      [DbField("FLAGS")]
      public string Flags {
        get { return _flags; }
        set { if (_flags != value) { _flags = value; } }
      }
    }

    /// <summary>
    /// Holds a TempleId with an abbreviation and a name; the abbreviation is tagged TEMP_ABBR5, and
    /// no length limit is applied here.
    /// </summary>
    internal class Temple {
      decimal _templeId = 0;
      string _abbr = null;
      string _name = null;

      [DbField("TEMPLE_ID")]
      public decimal TempleId {
        get { return _templeId; }
        set { _templeId = value; }
      }

      [DbField("TEMP_ABBR5")]
      public string Abbreviation {
        get { return _abbr; }
        set { if (_abbr != value) { _abbr = value; } }
      }

      [DbField("TEMP_NAME")]
      public string Name {
        get { return _name; }
        set { if (_name != value) { _name = value; } }
      }
    }

    /// <summary>
    /// Inside FamilyTreeContext the simple name Task refers to this class, so code in this scope
    /// that needs System.Threading.Tasks.Task has to qualify it fully.
    /// </summary>
    internal class Task {
      decimal _ownerId = 0;
      string _desc = null;
      decimal _repositoryId = 0;
      string _date = null;
      string _flag1 = null;
      string _flag2 = null;
      string _flag3 = null;
      string _flag4 = null;
      string _note = null;

      [DbField("OWNER_ID")]
      public decimal OwnerId {
        get { return _ownerId; }
        set { _ownerId = value; }
      }

      /// <summary>
      /// The DESC tag goes with Description, and the DATE tag goes with OpenDate, which is a string
      /// and not a DateTime.
      /// </summary>
      [DbField("DESC")]
      public string Description {
        get { return _desc; }
        set { if (_desc != value) { _desc = value; } }
      }

      [DbField("REPO_ID")]
      public decimal RepositoryId {
        get { return _repositoryId; }
        set { _repositoryId = value; }
      }

      [DbField("DATE")]
      public string OpenDate {
        get { return _date; }
        set { if (_date != value) { _date = value; } }
      }

      /// <summary>
      /// The four flags are strings, unlike the bool include flags on Multimedia, so any text,
      /// including null, can be stored in each.
      /// </summary>
      [DbField("FLAG1")]
      public string FlagOne {
        get { return _flag1; }
        set { if (_flag1 != value) { _flag1 = value; } }
      }

      [DbField("FLAG2")]
      public string FlagTwo {
        get { return _flag2; }
        set { if (_flag2 != value) { _flag2 = value; } }
      }

      [DbField("FLAG3")]
      public string FlagThree {
        get { return _flag3; }
        set { if (_flag3 != value) { _flag3 = value; } }
      }

      [DbField("FLAG4")]
      public string FlagFour {
        get { return _flag4; }
        set { if (_flag4 != value) { _flag4 = value; } }
      }

      /// <summary>
      /// Tagged NOTES with an S, as in Repository, while Event, Family and Person tag their Note
      /// property NOTE.
      /// </summary>
      [DbField("NOTES")]
      public string Note {
        get { return _note; }
        set { if (_note != value) { _note = value; } }
      }
    }

    /// <summary>
    /// The target of the RepositoryId links in Source and Task. Address here is a single string,
    /// unlike the split fields of the Address record.
    /// </summary>
    internal class Repository {
      decimal _repositoryId = 0;
      string _name = null;
      string _address = null;
      string _note = null;
      string _phone = null;

      [DbField("REPO_ID")]
      public decimal RepositoryId {
        get { return _repositoryId; }
        set { _repositoryId = value; }
      }

      [DbField("NAME")]
      public string Name {
        get { return _name; }
        set { if (_name != value) { _name = value; } }
      }

      [DbField("ADDRESS")]
      public string Address {
        get { return _address; }
        set { if (_address != value) { _address = value; } }
      }

      [DbField("NOTES")]
      public string Note {
        get { return _note; }
        set { if (_note != value) { _note = value; } }
      }

      [DbField("PHONE")]
      public string Phone {
        get { return _phone; }
        set { if (_phone != value) { _phone = value; } }
      }
    }
  }
}
