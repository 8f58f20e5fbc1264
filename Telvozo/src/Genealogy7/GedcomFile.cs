/*
 * Declares plain data-holder types nested inside GedcomFile for dates, people, families, events,
 * citations, sources, places, media, headers, contacts, tasks and a change log. None of these
 * types holds logic beyond storing and returning values, and no setter validates, clamps or
 * converts its input. Some constructors allocate their GedcomDate members so those start non-null;
 * other date members and every string start null until assigned. GedcomDate is a class, so
 * assigning one instance to several records shares it, and a change made through one record shows
 * in all of them.
 */
using System;
using System.Collections.Generic;

namespace Genealogy7
{
    /// <summary>
    /// GedcomFile has no access modifier, so it is internal at namespace level. The nested types
    /// marked internal are therefore reachable only from code in the same assembly, through names
    /// such as GedcomFile.Individual.
    /// </summary>
    class GedcomFile
    {
        /// <summary>
        /// Has no constructor, so a new instance reads 0 for every int member and false for both
        /// flags. Nothing ties the members together; a date object is only as consistent as the
        /// code that fills it.
        /// </summary>
        internal class GedcomDate
        {
            /// <summary>
            /// Day, Month and Year accept any int with no range check. Day 31 with Month 2 is
            /// stored as given, and an unset part reads 0, the same as an explicit zero.
            /// </summary>
            public int Day { get; set; }
            public int Month { get; set; }
            public int Year { get; set; }
            /// <summary>
            /// Each Get/Set method pair here reads or writes one private field with no extra work,
            /// so it behaves the same as the auto-properties around it. Only the calling syntax
            /// differs.
            /// </summary>
            public int GetPrecision() { return precision; }
            public void SetPrecision(int value) { precision = value; }
            public int Type { get; set; }
            public int GetCalendar() { return calendar; }
            public void SetCalendar(int value) { calendar = value; }
            /// <summary>
            /// IsText starts false on every new GedcomDate because no constructor sets it.
            /// </summary>
            public bool IsText { get; set; }
            public bool GetIsApproximate() { return isApproximate; }
            public void SetIsApproximate(bool value) { isApproximate = value; }
            public int GetOffset() { return offset; }
            public void SetOffset(int value) { offset = value; }

            /// <summary>
            /// Backing fields for the method-pair accessors, declared together; they keep the type
            /// defaults 0 and false until a setter runs.
            /// </summary>
            private int precision; private int calendar;
            private bool isApproximate; private int offset;
        }

        /// <summary>
        /// Every member is an int and there is no constructor, so a new contact reads 0 in each
        /// field. Given, City and Region go through method pairs, the rest through auto-properties;
        /// both kinds store the value unchanged.
        /// </summary>
        internal class PersonContact
        {
            public int GetGiven() { return given; }
            public void SetGiven(int value) { given = value; }
            /// <summary>
            /// Surname here is an int and is not connected to Individual.Surname; setting one never
            /// updates the other.
            /// </summary>
            public int Surname { get; set; }
            public int Address1 { get; set; }
            public int Address2 { get; set; }
            public int GetCity() { return city; }
            public void SetCity(int value) { city = value; }
            public int GetRegion() { return region; }
            public void SetRegion(int value) { region = value; }
            public int Phone { get; set; }
            public int AFN { get; set; }
            public int Email { get; set; }

            /// <summary>
            /// Backing fields for GetGiven/SetGiven, GetCity/SetCity and GetRegion/SetRegion, each
            /// starting at 0.
            /// </summary>
            private int given; private int city; private int region;
        }

        /// <summary>
        /// Holds many independent values per person, mixing auto-properties and method pairs that
        /// each wrap one private field. The constructor allocates four of the six GedcomDate
        /// members; the rest start null and every int, bool, byte and DateTime starts at its type
        /// default.
        /// </summary>
        internal class Individual
        {
            /// <summary>
            /// Sex and AFN are strings that the constructor does not set, so both are null on a new
            /// Individual. Code that compares or trims them must allow for null.
            /// </summary>
            public string Sex { get; set; }
            public string AFN { get; set; }
            /// <summary>
            /// BirthDate is allocated in the constructor, so reading BirthDate.Year on a fresh
            /// Individual gives 0 instead of throwing. The public setter can still replace it with
            /// null or with an instance shared with another record.
            /// </summary>
            public GedcomDate BirthDate { get; set; }
            public int GetRank() { return rank; }
            public void SetRank(int value) { rank = value; }
            public int GetSerial() { return serial; }
            public void SetSerial(int value) { serial = value; }
            public int GetRevision() { return revision; }
            public void SetRevision(int value) { revision = value; }
            public int GetAge() { return age; }
            public void SetAge(int value) { age = value; }
            /// <summary>
            /// eventDate is allocated in the constructor, so GetEventDate on a new record returns
            /// an empty GedcomDate rather than null.
            /// </summary>
            public GedcomDate GetEventDate() { return eventDate; }
            public void SetEventDate(GedcomDate value) { eventDate = value; }
            public int GetOrdinal() { return ordinal; }
            public void SetOrdinal(int value) { ordinal = value; }
            public int GetReserved() { return reserved; }
            public void SetReserved(int value) { reserved = value; }
            public int GetVersion() { return version; }
            public void SetVersion(int value) { version = value; }
            public int GetCounter() { return counter; }
            public void SetCounter(int value) { counter = value; }
            /// <summary>
            /// DeathDate is allocated in the constructor just like BirthDate; both begin as
            /// separate, all-zero GedcomDate objects.
            /// </summary>
            public GedcomDate DeathDate { get; set; }
            public int GetIndex() { return index; }
            public void SetIndex(int value) { index = value; }
            public int GetCount() { return count; }
            public void SetCount(int value) { count = value; }
            public int GetMark() { return mark; }
            public void SetMark(int value) { mark = value; }
            public int GetLabel() { return label; }
            public void SetLabel(int value) { label = value; }
            /// <summary>
            /// updateDate is also allocated in the constructor, so GetUpdateDate never returns null
            /// unless SetUpdateDate is given null.
            /// </summary>
            public GedcomDate GetUpdateDate() { return updateDate; }
            public void SetUpdateDate(GedcomDate value) { updateDate = value; }
            public int GetFlags() { return flags; }
            public void SetFlags(int value) { flags = value; }
            public int GetScore() { return score; }
            public void SetScore(int value) { score = value; }
            public int GetDepth() { return depth; }
            public void SetDepth(int value) { depth = value; }
            public int GetWeight() { return weight; }
            public void SetWeight(int value) { weight = value; }
            public int GetPosition() { return position; }
            public void SetPosition(int value) { position = value; }
            public int GetLength() { return length; }
            public void SetLength(int value) { length = value; }
            public int GetTotal() { return total; }
            public void SetTotal(int value) { total = value; }
            public int Prefix { get; set; }
            public int GetLimit() { return limit; }
            public void SetLimit(int value) { limit = value; }
            public int Nickname { get; set; }
            public int Suffix { get; set; }
            public int ID { get; set; }
            public int GetCode() { return code; }
            public void SetCode(int value) { code = value; }
            public int GetKind() { return kind; }
            public void SetKind(int value) { kind = value; }
            /// <summary>
            /// CreatedDate is a DateTime value type that no constructor sets, so it starts at
            /// DateTime.MinValue. Code that tests whether it was filled has to compare against that
            /// value.
            /// </summary>
            public DateTime CreatedDate { get; set; }
            /// <summary>
            /// modifiedDate is a separate DateTime field that starts at DateTime.MinValue; setting
            /// CreatedDate leaves it unchanged.
            /// </summary>
            public DateTime GetModifiedDate() { return modifiedDate; }
            public void SetModifiedDate(DateTime value) { modifiedDate = value; }
            public int GetSequence() { return sequence; }
            public void SetSequence(int value) { sequence = value; }
            public int GetOffset() { return offset; }
            public void SetOffset(int value) { offset = value; }
            public int GetRating() { return rating; }
            public void SetRating(int value) { rating = value; }
            /// <summary>
            /// Surname is an int that is independent of PersonContact.Surname and of every other
            /// member here.
            /// </summary>
            public int Surname { get; set; }
            /// <summary>
            /// firstSeen is not allocated in the constructor, so GetFirstSeen returns null on a new
            /// Individual. Reading a member such as GetFirstSeen().Year before SetFirstSeen throws
            /// NullReferenceException.
            /// </summary>
            public GedcomDate GetFirstSeen() { return firstSeen; }
            public void SetFirstSeen(GedcomDate value) { firstSeen = value; }
            public int GetSlot() { return slot; }
            public void SetSlot(int value) { slot = value; }
            /// <summary>
            /// lastSeen behaves like firstSeen: it is null until SetLastSeen assigns a GedcomDate.
            /// </summary>
            public GedcomDate GetLastSeen() { return lastSeen; }
            public void SetLastSeen(GedcomDate value) { lastSeen = value; }
            public int GetBucket() { return bucket; }
            public void SetBucket(int value) { bucket = value; }
            /// <summary>
            /// isLiving starts false because nothing in the constructor sets it.
            /// </summary>
            public bool GetIsLiving() { return isLiving; }
            public void SetIsLiving(bool value) { isLiving = value; }
            /// <summary>
            /// generation is a byte, so it holds only 0 to 255. Passing an int needs a cast, and in
            /// an unchecked context (byte)256 stores 0 and (byte)300 stores 44.
            /// </summary>
            public byte GetGeneration() { return generation; }
            public void SetGeneration(byte value) { generation = value; }
            public int GetSpan() { return span; }
            public void SetSpan(int value) { span = value; }
            public int GetGap() { return gap; }
            public void SetGap(int value) { gap = value; }
            public int GetMass() { return mass; }
            public void SetMass(int value) { mass = value; }
            public int GetPivot() { return pivot; }
            public void SetPivot(int value) { pivot = value; }
            public int GetMargin() { return margin; }
            public void SetMargin(int value) { margin = value; }
            public int GetRatio() { return ratio; }
            public void SetRatio(int value) { ratio = value; }
            public int Note { get; set; }
            public int Event { get; set; }
            public int GetExtent() { return extent; }
            public void SetExtent(int value) { extent = value; }
            public int EventType { get; set; }
            public int GetScale() { return scale; }
            public void SetScale(int value) { scale = value; }
            public bool GetIsLocked() { return isLocked; }
            public void SetIsLocked(bool value) { isLocked = value; }
            public bool GetIsConfirmed() { return isConfirmed; }
            public void SetIsConfirmed(bool value) { isConfirmed = value; }
            public int GetTally() { return tally; }
            public void SetTally(int value) { tally = value; }
            public int Multimedia { get; set; }
            public int GetCursor() { return cursor; }
            public void SetCursor(int value) { cursor = value; }
            public int Marriage { get; set; }

            /// <summary>
            /// Creates four distinct GedcomDate objects, one each for BirthDate, eventDate,
            /// DeathDate and updateDate. Because they are separate, a change to the birth date
            /// cannot alter the death date.
            /// </summary>
            public Individual()
            {
                BirthDate = new GedcomDate();
                eventDate = new GedcomDate();
                DeathDate = new GedcomDate();
                updateDate = new GedcomDate();
            }

            /// <summary>
            /// Backing fields for the method-pair accessors. Each keeps its type default (0, false,
            /// null or DateTime.MinValue) until its setter runs; firstSeen and lastSeen remain null
            /// because the constructor skips them.
            /// </summary>
            private int rank; private int serial; private int revision; private int age;
            private GedcomDate eventDate; private int ordinal; private int reserved;
            private int version; private int counter; private int index; private int count;
            private int mark; private int label; private GedcomDate updateDate; private int flags;
            private int score; private int depth; private int weight; private int position;
            private int length; private int total; private int limit; private int code;
            private int kind; private DateTime modifiedDate; private int sequence;
            private int offset; private int rating; private GedcomDate firstSeen;
            private int slot; private GedcomDate lastSeen; private int bucket; private bool isLiving;
            private byte generation; private int span; private int gap; private int mass;
            private int pivot; private int margin; private int ratio; private int extent;
            private int scale; private bool isLocked; private bool isConfirmed;
            private int tally; private int cursor;
        }

        /// <summary>
        /// Its constructor allocates MarriageDate and lastChange. Status stays null, Private and
        /// isArchived stay false, and recordedDate stays at DateTime.MinValue until set.
        /// </summary>
        internal class Family2
        {
            /// <summary>
            /// recordedDate is a DateTime that the constructor leaves at DateTime.MinValue.
            /// </summary>
            public DateTime GetRecordedDate() { return recordedDate; }
            public void SetRecordedDate(DateTime value) { recordedDate = value; }
            /// <summary>
            /// Husband and Wife are plain ints that start at 0. The class does not check that they
            /// differ or that they hold any particular value.
            /// </summary>
            public int Husband { get; set; }
            public int Wife { get; set; }
            /// <summary>
            /// MarriageDate is allocated in the constructor, so a new Family2 exposes an all-zero
            /// GedcomDate here rather than null.
            /// </summary>
            public GedcomDate MarriageDate { get; set; }
            public int GetQuorum() { return quorum; }
            public void SetQuorum(int value) { quorum = value; }
            public int GetSeal() { return seal; }
            public void SetSeal(int value) { seal = value; }
            public int GetWeight() { return weight; }
            public void SetWeight(int value) { weight = value; }
            public int GetGap() { return gap; }
            public void SetGap(int value) { gap = value; }
            public int GetRank() { return rank; }
            public void SetRank(int value) { rank = value; }
            /// <summary>
            /// lastChange is allocated in the constructor as its own GedcomDate, separate from
            /// MarriageDate.
            /// </summary>
            public GedcomDate GetLastChange() { return lastChange; }
            public void SetLastChange(GedcomDate value) { lastChange = value; }
            public int GetTally() { return tally; }
            public void SetTally(int value) { tally = value; }
            public int GetShift() { return shift; }
            public void SetShift(int value) { shift = value; }
            public int Event { get; set; }
            public int Note { get; set; }
            public int Citation { get; set; }
            public int GetVote() { return vote; }
            public void SetVote(int value) { vote = value; }
            /// <summary>
            /// Status is a string the constructor does not set, so it reads null on a new instance.
            /// </summary>
            public string Status { get; set; }
            /// <summary>
            /// Private is a bool here, while EventRecord.Private is a string; the two members share
            /// a name but not a type.
            /// </summary>
            public bool Private { get; set; }
            public bool GetIsArchived() { return isArchived; }
            public void SetIsArchived(bool value) { isArchived = value; }

            /// <summary>
            /// Allocates the two GedcomDate members so that their fields can be read straight after
            /// construction without a null check.
            /// </summary>
            public Family2()
            {
                MarriageDate = new GedcomDate();
                lastChange = new GedcomDate();
            }

            /// <summary>
            /// Backing fields for the method-pair accessors, each starting at its type default.
            /// </summary>
            private DateTime recordedDate; private int quorum; private int seal;
            private int weight; private int gap; private int rank;
            private GedcomDate lastChange; private int tally; private int shift;
            private int vote; private bool isArchived;
        }

        /// <summary>
        /// Has no constructor, so Tag, LinkType and the link text start null and every int starts
        /// at 0. Link, linkId and target are three separate ints; setting one leaves the others
        /// unchanged.
        /// </summary>
        internal class LinkRecord
        {
            public string Tag { get; set; }
            public int GetLinkId() { return linkId; }
            public void SetLinkId(int value) { linkId = value; }
            public int GetTarget() { return target; }
            public void SetTarget(int value) { target = value; }
            public int Link { get; set; }
            /// <summary>
            /// linkText is a string stored by reference, with null and empty values accepted alike.
            /// </summary>
            public string GetLinkText() { return linkText; }
            public void SetLinkText(string value) { linkText = value; }
            public string LinkType { get; set; }

            /// <summary>
            /// Backing fields for GetLinkId/SetLinkId, GetTarget/SetTarget and
            /// GetLinkText/SetLinkText.
            /// </summary>
            private int linkId; private int target; private string linkText;
        }

        /// <summary>
        /// Holds one line of text with several int positions. Nothing links level to depth or
        /// Offset to lineNumber, so each value is only what the caller stored, and Text starts
        /// null.
        /// </summary>
        internal class TextLine
        {
            public int Offset { get; set; }
            public int GetLevel() { return level; }
            public void SetLevel(int value) { level = value; }
            public int GetLineNumber() { return lineNumber; }
            public void SetLineNumber(int value) { lineNumber = value; }
            public int GetDepth() { return depth; }
            public void SetDepth(int value) { depth = value; }
            public int Type { get; set; }
            public string Text { get; set; }

            /// <summary>
            /// Backing fields for the level, lineNumber and depth accessors, each starting at 0.
            /// </summary>
            private int level; private int lineNumber; private int depth;
        }

        /// <summary>
        /// Its constructor allocates eventDate. Status, place and cause start null, and every int
        /// and bool starts at 0 or false.
        /// </summary>
        internal class FamilyEvent
        {
            public int Marriage { get; set; }
            public int Child { get; set; }
            public string Status { get; set; }
            /// <summary>
            /// GetEventDate returns the same GedcomDate reference it holds, so a caller who edits
            /// the returned object changes this event's date.
            /// </summary>
            public GedcomDate GetEventDate() { return eventDate; }
            public void SetEventDate(GedcomDate value) { eventDate = value; }
            public int GetSerial() { return serial; }
            public void SetSerial(int value) { serial = value; }
            public int GetOrder() { return order; }
            public void SetOrder(int value) { order = value; }
            public string GetPlace() { return place; }
            public void SetPlace(string value) { place = value; }
            public string GetCause() { return cause; }
            public void SetCause(string value) { cause = value; }
            /// <summary>
            /// isValid and isComplete start false, so a new FamilyEvent reports both as false until
            /// a setter runs. No code here derives them from the other members.
            /// </summary>
            public bool GetIsValid() { return isValid; }
            public void SetIsValid(bool value) { isValid = value; }
            public bool GetIsComplete() { return isComplete; }
            public void SetIsComplete(bool value) { isComplete = value; }
            public int Flag1 { get; set; }
            public int GetRating() { return rating; }
            public void SetRating(int value) { rating = value; }
            public bool GetIsHidden() { return isHidden; }
            public void SetIsHidden(bool value) { isHidden = value; }

            /// <summary>
            /// Allocates only eventDate; the other reference members, place, cause and Status, are
            /// left null.
            /// </summary>
            public FamilyEvent()
            {
                eventDate = new GedcomDate();
            }

            /// <summary>
            /// Backing fields for the method-pair accessors, each starting at its type default.
            /// </summary>
            private GedcomDate eventDate; private int serial; private int order;
            private string place; private string cause; private bool isValid;
            private bool isComplete; private int rating; private bool isHidden;
        }

        /// <summary>
        /// Its constructor allocates Date, so a citation always starts with a readable, all-zero
        /// GedcomDate. Every other member is an int or bool starting at 0 or false.
        /// </summary>
        internal class CitationRecord
        {
            public int ActualText { get; set; }
            public int GetPage() { return page; }
            public void SetPage(int value) { page = value; }
            public GedcomDate Date { get; set; }
            public int Comments { get; set; }
            public int Multimedia { get; set; }
            public int Source { get; set; }
            public int GetRank() { return rank; }
            public void SetRank(int value) { rank = value; }
            public int GetWeight() { return weight; }
            public void SetWeight(int value) { weight = value; }
            public bool GetIsDubious() { return isDubious; }
            public void SetIsDubious(bool value) { isDubious = value; }
            public int Quality { get; set; }
            public int Reference { get; set; }

            /// <summary>
            /// Creates the citation's own GedcomDate. Replacing Date later through its setter drops
            /// this instance.
            /// </summary>
            public CitationRecord()
            {
                Date = new GedcomDate();
            }

            /// <summary>
            /// Backing fields for page, rank, weight and the dubious flag.
            /// </summary>
            private int page; private int rank; private int weight; private bool isDubious;
        }

        /// <summary>
        /// Has no constructor and no reference-type members, so a new SourceRecord reads 0 in every
        /// int and false in isComplete.
        /// </summary>
        internal class SourceRecord
        {
            public int Author { get; set; }
            public int Title { get; set; }
            public int Publisher { get; set; }
            public int CallNumber { get; set; }
            public int Comments { get; set; }
            public int Repository { get; set; }
            public int Multimedia { get; set; }
            public int ActualText { get; set; }
            public bool GetIsComplete() { return isComplete; }
            public void SetIsComplete(bool value) { isComplete = value; }
            public int GetPage() { return page; }
            public void SetPage(int value) { page = value; }
            public int GetVolume() { return volume; }
            public void SetVolume(int value) { volume = value; }
            public int ShortTitle { get; set; }

            /// <summary>
            /// Backing fields for the method-pair accessors, starting at false and 0.
            /// </summary>
            private bool isComplete; private int page; private int volume;
        }

        /// <summary>
        /// Holds ints plus one bool. isVerified starts false and nothing here sets it from the
        /// other values.
        /// </summary>
        internal class PlaceRecord
        {
            public int Name { get; set; }
            public int Address1 { get; set; }
            public int Address2 { get; set; }
            public int GetCity() { return city; }
            public void SetCity(int value) { city = value; }
            public int GetRegion() { return region; }
            public void SetRegion(int value) { region = value; }
            public int Phone { get; set; }
            public int Note { get; set; }
            public bool GetIsVerified() { return isVerified; }
            public void SetIsVerified(bool value) { isVerified = value; }

            /// <summary>
            /// Backing fields for GetCity/SetCity, GetRegion/SetRegion and
            /// GetIsVerified/SetIsVerified.
            /// </summary>
            private int city; private int region; private bool isVerified;
        }

        /// <summary>
        /// Its constructor allocates Date1 but not Date2, so Date2 is null until assigned.
        /// startYear and endYear are stored apart from either date, and nothing checks that
        /// startYear is no greater than endYear or that they match Date1.Year.
        /// </summary>
        internal class EventRecord
        {
            public int GetSequence() { return sequence; }
            public void SetSequence(int value) { sequence = value; }
            public int GetStartYear() { return startYear; }
            public void SetStartYear(int value) { startYear = value; }
            public int GetEndYear() { return endYear; }
            public void SetEndYear(int value) { endYear = value; }
            /// <summary>
            /// Type is a string that starts null on a new EventRecord.
            /// </summary>
            public string Type { get; set; }
            public GedcomDate Date1 { get; set; }
            public int GetScale() { return scale; }
            public void SetScale(int value) { scale = value; }
            public int GetOffset() { return offset; }
            public void SetOffset(int value) { offset = value; }
            public int GetBound() { return bound; }
            public void SetBound(int value) { bound = value; }
            public int GetLimit() { return limit; }
            public void SetLimit(int value) { limit = value; }
            public int Citation { get; set; }
            /// <summary>
            /// Private is a string here, unlike the bool Family2.Private, so it starts null rather
            /// than false.
            /// </summary>
            public string Private { get; set; }
            public int EventType { get; set; }
            public int GetScore() { return score; }
            public void SetScore(int value) { score = value; }
            public int GetCount() { return count; }
            public void SetCount(int value) { count = value; }
            public int GetFlags() { return flags; }
            public void SetFlags(int value) { flags = value; }
            /// <summary>
            /// Date2 has no initializer, so reading Date2.Day on a new EventRecord throws
            /// NullReferenceException. Date1 does not have this problem.
            /// </summary>
            public GedcomDate Date2 { get; set; }
            public int GetExtra() { return extra; }
            public void SetExtra(int value) { extra = value; }
            public int GetTally() { return tally; }
            public void SetTally(int value) { tally = value; }
            public int GetTotal() { return total; }
            public void SetTotal(int value) { total = value; }
            public int GetWeight() { return weight; }
            public void SetWeight(int value) { weight = value; }

            /// <summary>
            /// Allocates Date1 only; Date2 stays null.
            /// </summary>
            public EventRecord()
            {
                Date1 = new GedcomDate();
            }

            /// <summary>
            /// Backing fields for the many int accessors, all starting at 0.
            /// </summary>
            private int sequence; private int startYear; private int endYear;
            private int scale; private int offset; private int bound;
            private int limit; private int score; private int count;
            private int flags; private int extra; private int tally;
            private int total; private int weight;
        }

        /// <summary>
        /// Mixes int, byte, short and string members with no constructor. Type starts null and
        /// every number starts at 0.
        /// </summary>
        internal class HeaderRecord
        {
            public int Title { get; set; }
            public int GetSequence() { return sequence; }
            public void SetSequence(int value) { sequence = value; }
            public int Abbreviation { get; set; }
            public int ShortTitle { get; set; }
            public int GetSerial() { return serial; }
            public void SetSerial(int value) { serial = value; }
            public string Type { get; set; }
            /// <summary>
            /// Privacy, Date, Places, Flag5 to Flag7 and the level field are bytes that hold 0 to
            /// 255. An int needs a cast to be stored, and an unchecked cast keeps only the low
            /// eight bits, so (byte)260 stores 4.
            /// </summary>
            public byte Privacy { get; set; }
            public byte Date { get; set; }
            public byte Places { get; set; }
            public byte GetLevel() { return level; }
            public void SetLevel(byte value) { level = value; }
            public byte Flag5 { get; set; }
            public byte Flag6 { get; set; }
            public byte Flag7 { get; set; }
            /// <summary>
            /// Id and Flag9 are shorts, covering -32768 to 32767. An unchecked (short)40000 stores
            /// -25536.
            /// </summary>
            public short Id { get; set; }
            public short Flag9 { get; set; }
            public int Flag1 { get; set; }
            public int Flag2 { get; set; }
            public int Flag3 { get; set; }

            /// <summary>
            /// Backing fields for the sequence, serial and level accessors.
            /// </summary>
            private int sequence; private int serial; private byte level;
        }

        /// <summary>
        /// Both the Id auto-property and the GetId/SetId pair exist, each with its own storage.
        /// SetId(5) leaves Id at its earlier value, and Id = 5 leaves GetId() unchanged.
        /// </summary>
        internal class ContactRecord
        {
            /// <summary>
            /// Id keeps its own compiler-generated backing field, separate from the private id
            /// field used by GetId and SetId.
            /// </summary>
            public int Id { get; set; }
            public int GetId() { return id; }
            public void SetId(int value) { id = value; }
            public int GetPriority() { return priority; }
            public void SetPriority(int value) { priority = value; }
            public int GetRank() { return rank; }
            public void SetRank(int value) { rank = value; }
            public int GetCount() { return count; }
            public void SetCount(int value) { count = value; }
            public int GetMark() { return mark; }
            public void SetMark(int value) { mark = value; }
            public int GetSlot() { return slot; }
            public void SetSlot(int value) { slot = value; }
            public int GetIndex() { return index; }
            public void SetIndex(int value) { index = value; }
            public int Phone { get; set; }
            public int Email { get; set; }
            public int GetPage() { return page; }
            public void SetPage(int value) { page = value; }

            /// <summary>
            /// Backing fields for the method-pair accessors; id here is the one read by GetId, not
            /// by the Id property.
            /// </summary>
            private int id; private int priority; private int rank;
            private int count; private int mark; private int slot;
            private int index; private int page;
        }

        /// <summary>
        /// Has no constructor. MultimediaType starts null, and Width, Height, the method-pair ints
        /// and every bool start at 0 or false.
        /// </summary>
        internal class MediaFile
        {
            public int GetOrdinal() { return ordinal; }
            public void SetOrdinal(int value) { ordinal = value; }
            public int GetSerial() { return serial; }
            public void SetSerial(int value) { serial = value; }
            public int GetSize() { return size; }
            public void SetSize(int value) { size = value; }
            public int FileName { get; set; }
            public int Caption { get; set; }
            public int Description { get; set; }
            public int GetSort() { return sort; }
            public void SetSort(int value) { sort = value; }
            /// <summary>
            /// MultimediaType is a string, while LinkType just below is an int; in LinkRecord,
            /// LinkType is a string instead.
            /// </summary>
            public string MultimediaType { get; set; }
            public int LinkType { get; set; }
            public bool GetIsEmbedded() { return isEmbedded; }
            public void SetIsEmbedded(bool value) { isEmbedded = value; }
            public bool GetIsLocal() { return isLocal; }
            public void SetIsLocal(bool value) { isLocal = value; }
            public int GetRotation() { return rotation; }
            public void SetRotation(int value) { rotation = value; }
            public int GetDpi() { return dpi; }
            public void SetDpi(int value) { dpi = value; }
            public int GetFrames() { return frames; }
            public void SetFrames(int value) { frames = value; }
            public int GetScale() { return scale; }
            public void SetScale(int value) { scale = value; }
            public int GetQuality() { return quality; }
            public void SetQuality(int value) { quality = value; }
            public int Width { get; set; }
            public int Height { get; set; }
            /// <summary>
            /// IsPrimary starts false, and nothing here prevents several MediaFile objects from all
            /// being set true.
            /// </summary>
            public bool IsPrimary { get; set; }

            /// <summary>
            /// Backing fields for the method-pair accessors, each starting at 0 or false.
            /// </summary>
            private int ordinal; private int serial; private int size;
            private int sort; private bool isEmbedded; private bool isLocal;
            private int rotation; private int dpi; private int frames;
            private int scale; private int quality;
        }

        /// <summary>
        /// Holds scalar values, two DateTime values and two lists that the constructor creates
        /// empty. The int count field is independent of both lists, so adding items does not change
        /// GetCount.
        /// </summary>
        internal class ChangeLog
        {
            public int GetVersion() { return version; }
            public void SetVersion(int value) { version = value; }
            public int GetCount() { return count; }
            public void SetCount(int value) { count = value; }
            public int GetFloor() { return floor; }
            public void SetFloor(int value) { floor = value; }
            public int GetCeiling() { return ceiling; }
            public void SetCeiling(int value) { ceiling = value; }
            public DateTime GetTimestamp() { return timestamp; }
            public void SetTimestamp(DateTime value) { timestamp = value; }
            /// <summary>
            /// GetPairs returns the held list itself rather than a copy, so items added or removed
            /// through the result change this ChangeLog.
            /// </summary>
            public List<Tuple<int, short>> GetPairs() { return pairs; }
            /// <summary>
            /// SetPairs replaces the held reference. Passing null makes GetPairs return null, and
            /// the list made in the constructor is dropped.
            /// </summary>
            public void SetPairs(List<Tuple<int, short>> value) { pairs = value; }
            public int GetAnchor() { return anchor; }
            public void SetAnchor(int value) { anchor = value; }
            public int GetSpread() { return spread; }
            public void SetSpread(int value) { spread = value; }
            public int GetTail() { return tail; }
            public void SetTail(int value) { tail = value; }
            public DateTime GetLastUpdated() { return lastUpdated; }
            public void SetLastUpdated(DateTime value) { lastUpdated = value; }
            /// <summary>
            /// GetNumbers returns the live list just as GetPairs does, and SetNumbers swaps it with
            /// the same null behaviour.
            /// </summary>
            public List<int> GetNumbers() { return numbers; }
            public void SetNumbers(List<int> value) { numbers = value; }
            public int GetCursor() { return cursor; }
            public void SetCursor(int value) { cursor = value; }
            public int GetBias() { return bias; }
            public void SetBias(int value) { bias = value; }

            /// <summary>
            /// The capacities 128 and 192 only reserve space. Both lists start with Count 0, and
            /// adding a 129th pair makes the list grow on its own.
            /// </summary>
            public ChangeLog()
            {
                // Tuple is immutable, so a stored pair's int or short cannot be edited in place;
                // replace the element at its index instead.
                pairs = new List<Tuple<int, short>>(128);
                numbers = new List<int>(192);
            }

            /// <summary>
            /// Backing fields. timestamp and lastUpdated start at DateTime.MinValue, and the two
            /// list fields are non-null only because the constructor assigns them.
            /// </summary>
            private int version; private int count; private int floor;
            private int ceiling; private DateTime timestamp;
            private List<Tuple<int, short>> pairs;
            private int anchor; private int spread; private int tail;
            private DateTime lastUpdated; private List<int> numbers;
            private int cursor; private int bias;
        }

        /// <summary>
        /// Has no constructor. Type starts null and PersonId, Flag2, Flag3 and marker start at 0.
        /// </summary>
        internal class AssociationRecord
        {
            public string Type { get; set; }
            public int PersonId { get; set; }
            public int Flag2 { get; set; }
            public int GetMarker() { return marker; }
            public void SetMarker(int value) { marker = value; }
            public int Flag3 { get; set; }

            private int marker;
        }

        /// <summary>
        /// Has no constructor, so unlike most record types here all three GedcomDate members, Date,
        /// dueDate and startDate, start null. Reading TaskRecord.Date.Year before assigning Date
        /// throws NullReferenceException.
        /// </summary>
        internal class TaskRecord
        {
            public string Type { get; set; }
            public bool Completed { get; set; }
            /// <summary>
            /// Priority is a byte that holds 0 to 255 and starts at 0, the same value as an
            /// explicit lowest setting.
            /// </summary>
            public byte Priority { get; set; }
            /// <summary>
            /// isOverdue is stored as given and starts false; it is not worked out from dueDate or
            /// Completed.
            /// </summary>
            public bool GetIsOverdue() { return isOverdue; }
            public void SetIsOverdue(bool value) { isOverdue = value; }
            public int Id { get; set; }
            public int Repository { get; set; }
            public int Source { get; set; }
            public int Item { get; set; }
            public GedcomDate Date { get; set; }
            public GedcomDate GetDueDate() { return dueDate; }
            public void SetDueDate(GedcomDate value) { dueDate = value; }
            public GedcomDate GetStartDate() { return startDate; }
            public void SetStartDate(GedcomDate value) { startDate = value; }
            public int Category { get; set; }
            public int GetRank() { return rank; }
            public void SetRank(int value) { rank = value; }
            public int Note { get; set; }
            public int Comment { get; set; }
            public int Location { get; set; }

            /// <summary>
            /// Backing fields. The two GedcomDate fields remain null until their setters run.
            /// </summary>
            private bool isOverdue; private GedcomDate dueDate;
            private GedcomDate startDate; private int rank;
        }

        /// <summary>
        /// Holds a single int, Category, that starts at 0.
        /// </summary>
        internal class CategoryRecord
        {
            public int Category { get; set; }
        }
    }
}
