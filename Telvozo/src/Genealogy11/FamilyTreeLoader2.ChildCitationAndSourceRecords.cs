/*
 * Defines private data classes nested in FamilyTreeLoader2 that hold values for facts, children,
 * citations, sources, repositories and events. Each class only stores what callers assign and
 * returns it unchanged. No member validates, converts or cross-links values, and the only other
 * type any of them uses is DateValue. Some values are exposed as properties and others as
 * Get/Set/Is method pairs, so callers must use whichever form a given field has. ChildRecord,
 * CitationRecord and EventRecord3 create a DateValue in their constructors; every other field
 * keeps its language default until a setter runs.
 */
using System;

namespace Genealogy11
{
    internal partial class FamilyTreeLoader2
    {
        private partial class FactEntry
        {
            /// <summary>
            /// These four fields start at 0 and null. Nothing in this class checks or limits what
            /// is stored in them.
            /// </summary>
            private int person;
            private int spanTwo;
            private int number;
            private string labelText;

            public int Person
            {
                get
                {
                    return person;
                }
                set
                {
                    person = value;
                }
            }
            /// <summary>
            /// Type reads and writes the spanTwo field rather than a field named after it, so
            /// search for spanTwo when tracing where this value is kept.
            /// </summary>
            public int Type
            {
                get
                {
                    return spanTwo;
                }
                set
                {
                    spanTwo = value;
                }
            }
            /// <summary>
            /// The number is reached through a method pair, not a property, so callers write
            /// GetNumber() and SetNumber(x) instead of assigning a member.
            /// </summary>
            public int GetNumber()
            {
                return number;
            }
            public void SetNumber(int a)
            {
                number = a;
            }
            /// <summary>
            /// Text passes null or empty strings through unchanged; a never-set entry returns null.
            /// </summary>
            public string Text
            {
                get
                {
                    return labelText;
                }
                set
                {
                    labelText = value;
                }
            }
        }
        /// <summary>
        /// Holds one child entry. Marriage and Child are properties, while surname, date, sequence,
        /// rank and living use method pairs.
        /// </summary>
        private class ChildRecord
        {
            /// <summary>
            /// Both values are plain ints stored as given. No check ties a child to a marriage or
            /// rejects zero or negative numbers.
            /// </summary>
            private int marriage;
            private int child;
            private string surname;
            /// <summary>
            /// Filled by the constructor, so GetDate() on a new ChildRecord returns that instance
            /// unless SetDate has replaced it.
            /// </summary>
            private DateValue date;
            /// <summary>
            /// Sequence and rank are independent fields. Setting one never changes the other, and
            /// no ordering between them is enforced.
            /// </summary>
            private int sequence;
            private int rank;
            /// <summary>
            /// Defaults to false, so a new ChildRecord reports IsLiving() as false until
            /// SetLiving(true) is called.
            /// </summary>
            private bool living;

            public int Marriage
            {
                get
                {
                    return marriage;
                }
                set
                {
                    marriage = value;
                }
            }
            public int Child
            {
                get
                {
                    return child;
                }
                set
                {
                    child = value;
                }
            }
            public string GetSurname()
            {
                return surname;
            }
            public void SetSurname(string a)
            {
                surname = a;
            }
            public DateValue GetDate()
            {
                return date;
            }
            public void SetDate(DateValue a)
            {
                date = a;
            }
            public int GetSequence()
            {
                return sequence;
            }
            public void SetSequence(int a)
            {
                sequence = a;
            }
            public int GetRank()
            {
                return rank;
            }
            public void SetRank(int a)
            {
                rank = a;
            }
            public bool IsLiving()
            {
                return living;
            }
            public void SetLiving(bool a)
            {
                living = a;
            }
            /// <summary>
            /// Creates a DateValue up front so that a new record returns that instance from
            /// GetDate() rather than the default value of the DateValue type.
            /// </summary>
            public ChildRecord()
            {
                date = new DateValue();
            }
        }
        /// <summary>
        /// Holds one citation. Its numeric links are ints, and its date is created in the
        /// constructor.
        /// </summary>
        private class CitationRecord
        {
            private int actualText;
            private string reference;
            private DateValue date;
            private int comments;
            private int multimedia;
            private int source;
            private int page;
            private int volume;
            private bool published;

            public int ActualText
            {
                get
                {
                    return actualText;
                }
                set
                {
                    actualText = value;
                }
            }
            public string GetReference()
            {
                return reference;
            }
            public void SetReference(string a)
            {
                reference = a;
            }
            /// <summary>
            /// ChildRecord uses GetDate/SetDate, but here the date is a property. Assigning it
            /// replaces the instance the constructor created.
            /// </summary>
            public DateValue Date
            {
                get
                {
                    return date;
                }
                set
                {
                    date = value;
                }
            }
            public int Comments
            {
                get
                {
                    return comments;
                }
                set
                {
                    comments = value;
                }
            }
            public int Multimedia
            {
                get
                {
                    return multimedia;
                }
                set
                {
                    multimedia = value;
                }
            }
            /// <summary>
            /// Source is an int copied in and out as given. This class does not check that any
            /// matching SourceRecord exists.
            /// </summary>
            public int Source
            {
                get
                {
                    return source;
                }
                set
                {
                    source = value;
                }
            }
            /// <summary>
            /// Page and volume use method pairs and accept any int, including zero and negative
            /// numbers.
            /// </summary>
            public int GetPage()
            {
                return page;
            }
            public void SetPage(int a)
            {
                page = a;
            }
            public int GetVolume()
            {
                return volume;
            }
            public void SetVolume(int a)
            {
                volume = a;
            }
            /// <summary>
            /// Defaults to false until SetPublished(true) is called.
            /// </summary>
            public bool IsPublished()
            {
                return published;
            }
            public void SetPublished(bool a)
            {
                published = a;
            }
            public CitationRecord()
            {
                date = new DateValue();
            }
        }
        /// <summary>
        /// Has no constructor, so the four strings start as null, the four ints as 0, and
        /// catalogued as false.
        /// </summary>
        private class SourceRecord
        {
            private string author;
            private string title;
            private string subject;
            private string callNumber;
            private int comments;
            private int repository;
            private int multimedia;
            private int actualText;
            private bool catalogued;

            public string Author
            {
                get
                {
                    return author;
                }
                set
                {
                    author = value;
                }
            }
            public string Title
            {
                get
                {
                    return title;
                }
                set
                {
                    title = value;
                }
            }
            public string GetSubject()
            {
                return subject;
            }
            public void SetSubject(string a)
            {
                subject = a;
            }
            /// <summary>
            /// CallNumber is a property, while subject uses GetSubject and SetSubject. Both store
            /// the string unchanged.
            /// </summary>
            public string CallNumber
            {
                get
                {
                    return callNumber;
                }
                set
                {
                    callNumber = value;
                }
            }
            /// <summary>
            /// These four properties share names with CitationRecord members but are separate
            /// fields. Nothing here copies values between the two classes.
            /// </summary>
            public int Comments
            {
                get
                {
                    return comments;
                }
                set
                {
                    comments = value;
                }
            }
            public int Repository
            {
                get
                {
                    return repository;
                }
                set
                {
                    repository = value;
                }
            }
            public int Multimedia
            {
                get
                {
                    return multimedia;
                }
                set
                {
                    multimedia = value;
                }
            }
            public int ActualText
            {
                get
                {
                    return actualText;
                }
                set
                {
                    actualText = value;
                }
            }
            public bool IsCatalogued()
            {
                return catalogued;
            }
            public void SetCatalogued(bool a)
            {
                catalogued = a;
            }
        }
        /// <summary>
        /// Holds six strings and one flag, and has no constructor, so every string reads as null
        /// until set.
        /// </summary>
        private class RepositoryRecord
        {
            private string name;
            /// <summary>
            /// The two address lines are stored separately. Nothing joins, trims or reorders them.
            /// </summary>
            private string address1;
            private string address2;
            private string city;
            private string fax;
            private string phone;
            private bool preferred;

            public string Name
            {
                get
                {
                    return name;
                }
                set
                {
                    name = value;
                }
            }
            public string Address1
            {
                get
                {
                    return address1;
                }
                set
                {
                    address1 = value;
                }
            }
            public string Address2
            {
                get
                {
                    return address2;
                }
                set
                {
                    address2 = value;
                }
            }
            /// <summary>
            /// City and fax use method pairs, while name, the address lines and phone are
            /// properties. Callers must use the matching form for each.
            /// </summary>
            public string GetCity()
            {
                return city;
            }
            public void SetCity(string a)
            {
                city = a;
            }
            public string GetFax()
            {
                return fax;
            }
            public void SetFax(string a)
            {
                fax = a;
            }
            public string Phone
            {
                get
                {
                    return phone;
                }
                set
                {
                    phone = value;
                }
            }
            /// <summary>
            /// Defaults to false. Nothing here limits how many repositories have this flag set.
            /// </summary>
            public bool IsPreferred()
            {
                return preferred;
            }
            public void SetPreferred(bool a)
            {
                preferred = a;
            }
        }
        /// <summary>
        /// Holds one event. Its constructor creates the DateValue, and every other field is
        /// independent of the rest.
        /// </summary>
        private class EventRecord3
        {
            /// <summary>
            /// sortKey and year are separate ints. Setting the year does not update the sort key or
            /// the date, and setting either of those does not update the year.
            /// </summary>
            private int sortKey;
            private int year;
            private int id;
            /// <summary>
            /// Here Type is a string, whereas FactEntry.Type is an int, so values cannot be copied
            /// between the two without conversion.
            /// </summary>
            private string type;
            private int description;
            /// <summary>
            /// placeCode and place are two separate ints with different accessor styles. Neither
            /// setter touches the other.
            /// </summary>
            private int placeCode;
            private DateValue date;
            private int place;
            private int citation;
            /// <summary>
            /// Backs the property named Private. The value is stored unchanged and starts as null.
            /// </summary>
            private string privateNote;

            public int GetSortKey()
            {
                return sortKey;
            }
            public void SetSortKey(int a)
            {
                sortKey = a;
            }
            public int GetYear()
            {
                return year;
            }
            public void SetYear(int a)
            {
                year = a;
            }
            public int Id
            {
                get
                {
                    return id;
                }
                set
                {
                    id = value;
                }
            }
            public string Type
            {
                get
                {
                    return type;
                }
                set
                {
                    type = value;
                }
            }
            public int Description
            {
                get
                {
                    return description;
                }
                set
                {
                    description = value;
                }
            }
            public int GetPlaceCode()
            {
                return placeCode;
            }
            public void SetPlaceCode(int a)
            {
                placeCode = a;
            }
            public DateValue Date
            {
                get
                {
                    return date;
                }
                set
                {
                    date = value;
                }
            }
            public int Place
            {
                get
                {
                    return place;
                }
                set
                {
                    place = value;
                }
            }
            public int Citation
            {
                get
                {
                    return citation;
                }
                set
                {
                    citation = value;
                }
            }
            public string Private
            {
                get
                {
                    return privateNote;
                }
                set
                {
                    privateNote = value;
                }
            }
            /// <summary>
            /// Creates the DateValue here, so reading Date on a new event returns that instance
            /// until the property setter replaces it.
            /// </summary>
            public EventRecord3()
            {
                date = new DateValue();
            }
        }
    }
}
