/*
 * Defines five private data holders nested in Accessors2: CitationRecord, SourceRecord,
 * RepositoryRecord, DocumentRecord and Abbreviation2. Each one keeps its values in private fields,
 * exposed through plain properties or Get/Set method pairs that copy values in and out with no
 * checks, conversion or events. Every constructor first runs Startup.Bootstrapper.cwdq, either
 * directly or through a static Initialize helper. Of the five, CitationRecord and DocumentRecord
 * then go on to create their DateValue fields. Each class also keeps one static object slot,
 * paired with an emptiness test and a getter that casts the slot back to the class, so callers
 * should test before reading.
 */
namespace FamilyTreeImport4
{
    internal partial class Accessors2
    {
        private partial class CitationRecord
        {
            /// <summary>
            /// Shared by all CitationRecord instances and typed as object, so GetSharedMember only
            /// succeeds while this holds null or a CitationRecord.
            /// </summary>
            private static object currentDetail;

            private bool isActive;

            /// <summary>
            /// Backs the int Text property only. It is a different field from detail, which is the
            /// one SetText writes.
            /// </summary>
            private int text;

            /// <summary>
            /// Written by SetText and read by GetDetail, so text passed to SetText comes back from
            /// GetDetail and not from the Text property.
            /// </summary>
            private string detail;

            /// <summary>
            /// Set to a new DateValue in the constructor, so Date is non-null unless a caller later
            /// assigns null through the setter.
            /// </summary>
            private DateValue date;

            private int comments;

            private int multimedia;

            private int source;

            /// <summary>
            /// Backs GetRenewalCount and SetRenewalCount. The field name differs from the accessor
            /// names, so search for bnme when tracing where it is used.
            /// </summary>
            private int bnme;

            private int loanCount;

            private int personValue;

            public int Text
            {
                get
                {
                    return this.text;
                }
                set
                {
                    this.text = value;
                }
            }

            public string GetDetail()
            {
                return this.detail;
            }

            /// <summary>
            /// Takes a string and stores it in detail, leaving the int text field untouched. For
            /// example, SetText("p. 12") leaves Text unchanged and makes GetDetail return "p. 12".
            /// </summary>
            public void SetText(string value)
            {
                this.detail = value;
            }

            public DateValue Date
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

            public int Comments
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

            public int Multimedia
            {
                get
                {
                    return this.multimedia;
                }
                set
                {
                    this.multimedia = value;
                }
            }

            public int Source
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

            public int GetRenewalCount()
            {
                return bnme;
            }

            public void SetRenewalCount(int value)
            {
                bnme = value;
            }

            public int GetLoanCount()
            {
                return this.loanCount;
            }

            public void SetLoanCount(int value)
            {
                this.loanCount = value;
            }

            public int Person
            {
                get
                {
                    return this.personValue;
                }
                set
                {
                    this.personValue = value;
                }
            }

            public bool GetIsActive()
            {
                return this.isActive;
            }

            public void SetIsActive(bool value)
            {
                this.isActive = value;
            }

            /// <summary>
            /// Calls Startup.Bootstrapper.cwdq before creating date, the same first step every
            /// constructor in this file takes. All other fields keep their defaults (0, null or
            /// false) until set.
            /// </summary>
            public CitationRecord()
            {
                Startup.Bootstrapper.cwdq();
                this.date = new DateValue();
            }

            /// <summary>
            /// True while the shared slot is null. Test this before calling GetSharedMember when a
            /// null result is not wanted.
            /// </summary>
            internal static bool IsSharedMemberEmpty()
            {
                return currentDetail == null;
            }

            /// <summary>
            /// Casts the shared slot back to CitationRecord. A null slot yields null, and an object
            /// of any other type throws InvalidCastException.
            /// </summary>
            internal static CitationRecord GetSharedMember()
            {
                return (CitationRecord)currentDetail;
            }
        }

        /// <summary>
        /// Created with no field values, so Author, Title, CallNumber and the subject read null,
        /// and the int fields read 0, until assigned. isAvailable starts false.
        /// </summary>
        private class SourceRecord
        {
            private string author;

            private string title;

            private string subject;

            private string callNumber;

            private int edition;

            private int volume;

            private int repository;

            private bool isAvailable;

            /// <summary>
            /// Static slot shared by all SourceRecord instances, held as object and cast back by
            /// GetCachedBook.
            /// </summary>
            private static object cachedBook;

            public string Author
            {
                get
                {
                    return this.author;
                }
                set
                {
                    this.author = value;
                }
            }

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

            public string GetSubject()
            {
                return this.subject;
            }

            public void SetSubject(string value)
            {
                this.subject = value;
            }

            public string CallNumber
            {
                get
                {
                    return this.callNumber;
                }
                set
                {
                    this.callNumber = value;
                }
            }

            public int GetEdition()
            {
                return this.edition;
            }

            public void SetEdition(int value)
            {
                this.edition = value;
            }

            public int GetVolume()
            {
                return this.volume;
            }

            public void SetVolume(int value)
            {
                this.volume = value;
            }

            public int Repository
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

            public bool GetIsAvailable()
            {
                return this.isAvailable;
            }

            public void SetIsAvailable(bool value)
            {
                this.isAvailable = value;
            }

            /// <summary>
            /// Only runs the startup call; unlike CitationRecord, there is no DateValue to create.
            /// </summary>
            public SourceRecord()
            {
                InitializeBookRuntime();
            }

            internal static bool IsCachedBookEmpty()
            {
                return cachedBook == null;
            }

            /// <summary>
            /// Returns null for an empty slot and throws InvalidCastException if the slot holds
            /// anything other than a SourceRecord.
            /// </summary>
            internal static SourceRecord GetCachedBook()
            {
                return (SourceRecord)cachedBook;
            }

            /// <summary>
            /// Static, so the startup call can be made without an instance. The constructor goes
            /// through this wrapper rather than calling cwdq itself.
            /// </summary>
            internal static void InitializeBookRuntime()
            {
                Startup.Bootstrapper.cwdq();
            }
        }

        /// <summary>
        /// Holds an id, a name, two address lines, email, fax and phone strings, and a preferred
        /// flag. None of the strings are checked for format or null on the way in.
        /// </summary>
        private class RepositoryRecord
        {
            private int recordId;

            private string name;

            private string address1;

            private string address2;

            private string email;

            private string fax;

            private string phone;

            private bool isPreferred;

            /// <summary>
            /// Shared by every RepositoryRecord instance and read through IsCachedContactEmpty and
            /// GetCachedContact.
            /// </summary>
            private static object cachedContact;

            public int Id
            {
                get
                {
                    return this.recordId;
                }
                set
                {
                    this.recordId = value;
                }
            }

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

            public string Address1
            {
                get
                {
                    return this.address1;
                }
                set
                {
                    this.address1 = value;
                }
            }

            public string Address2
            {
                get
                {
                    return this.address2;
                }
                set
                {
                    this.address2 = value;
                }
            }

            public string GetEmail()
            {
                return this.email;
            }

            public void SetEmail(string value)
            {
                this.email = value;
            }

            public string GetFax()
            {
                return this.fax;
            }

            public void SetFax(string value)
            {
                this.fax = value;
            }

            public string Phone
            {
                get
                {
                    return this.phone;
                }
                set
                {
                    this.phone = value;
                }
            }

            public bool GetIsPreferred()
            {
                return this.isPreferred;
            }

            public void SetIsPreferred(bool value)
            {
                this.isPreferred = value;
            }

            /// <summary>
            /// Runs only the startup call and leaves every field at its default, so a fresh record
            /// has Id 0 and a null Name.
            /// </summary>
            public RepositoryRecord()
            {
                InitializeContactRuntime();
            }

            internal static bool IsCachedContactEmpty()
            {
                return cachedContact == null;
            }

            /// <summary>
            /// Casts back to RepositoryRecord. A null slot passes through as null, and a value of
            /// another type throws InvalidCastException.
            /// </summary>
            internal static RepositoryRecord GetCachedContact()
            {
                return (RepositoryRecord)cachedContact;
            }

            /// <summary>
            /// Wraps the startup call used by the constructor, in the same form as
            /// InitializeBookRuntime.
            /// </summary>
            internal static void InitializeContactRuntime()
            {
                Startup.Bootstrapper.cwdq();
            }
        }

        /// <summary>
        /// The only record here with two DateValue fields. The constructor creates both, so Date
        /// and EndDate start non-null.
        /// </summary>
        private class DocumentRecord
        {
            private int number;

            private int holdCount;

            private int itemId;

            private string itemType;

            /// <summary>
            /// Stored as an int, unlike the string Type, so Description holds a number rather than
            /// text.
            /// </summary>
            private int description;

            private int copies;

            private DateValue date;

            private int dueDay;

            private int lateFee;

            private int pageCount;

            private int weight;

            private int citation;

            private DateValue endDate;

            /// <summary>
            /// Backs the property named Private; that name is an ordinary identifier, not an access
            /// level.
            /// </summary>
            private string privateNote;

            /// <summary>
            /// Static slot shared by all DocumentRecord instances, read through IsCachedLoanEmpty
            /// and GetCachedLoan.
            /// </summary>
            private static object cachedLoan;

            public int GetNumber()
            {
                return this.number;
            }

            public void SetNumber(int value)
            {
                this.number = value;
            }

            public int GetHoldCount()
            {
                return this.holdCount;
            }

            public void SetHoldCount(int value)
            {
                this.holdCount = value;
            }

            public int Id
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

            public string Type
            {
                get
                {
                    return this.itemType;
                }
                set
                {
                    this.itemType = value;
                }
            }

            public int Description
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

            public int GetCopies()
            {
                return this.copies;
            }

            public void SetCopies(int value)
            {
                this.copies = value;
            }

            public DateValue Date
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

            public int GetDueDay()
            {
                return this.dueDay;
            }

            public void SetDueDay(int value)
            {
                this.dueDay = value;
            }

            public int GetLateFee()
            {
                return this.lateFee;
            }

            public void SetLateFee(int value)
            {
                this.lateFee = value;
            }

            public int GetPageCount()
            {
                return this.pageCount;
            }

            public void SetPageCount(int value)
            {
                this.pageCount = value;
            }

            public int GetWeight()
            {
                return this.weight;
            }

            public void SetWeight(int value)
            {
                this.weight = value;
            }

            public int Citation
            {
                get
                {
                    return this.citation;
                }
                set
                {
                    this.citation = value;
                }
            }

            public DateValue EndDate
            {
                get
                {
                    return this.endDate;
                }
                set
                {
                    this.endDate = value;
                }
            }

            public string Private
            {
                get
                {
                    return this.privateNote;
                }
                set
                {
                    this.privateNote = value;
                }
            }

            /// <summary>
            /// Runs the startup call first, then creates date and endDate as two separate DateValue
            /// objects, so changing one through its reference does not affect the other.
            /// </summary>
            public DocumentRecord()
            {
                InitializeLoanRuntime();
                this.date = new DateValue();
                this.endDate = new DateValue();
            }

            internal static bool IsCachedLoanEmpty()
            {
                return cachedLoan == null;
            }

            /// <summary>
            /// Casts back to DocumentRecord, returning null for an empty slot and throwing
            /// InvalidCastException for an object of another type.
            /// </summary>
            internal static DocumentRecord GetCachedLoan()
            {
                return (DocumentRecord)cachedLoan;
            }

            internal static void InitializeLoanRuntime()
            {
                Startup.Bootstrapper.cwdq();
            }
        }

        /// <summary>
        /// Stores id, title, sequence, issue, year and volume as ints, and the abbreviation, short
        /// title, publisher and type as strings. Its static slot is internal, whereas the other
        /// classes keep theirs private.
        /// </summary>
        private class Abbreviation2
        {
            private int journalId;

            /// <summary>
            /// An int here, whereas SourceRecord.Title is a string, so values do not carry over
            /// between the two without conversion.
            /// </summary>
            private int title;

            private int sequence;

            private int issue;

            private string abbreviation;

            private string shortTitle;

            private string publisher;

            private int year;

            private int volumeNumber;

            private string journalType;

            /// <summary>
            /// Internal rather than private, so code elsewhere in Accessors2 can read or assign it
            /// directly, not only through IsCachedJournalEmpty and GetCachedJournal.
            /// </summary>
            internal static object cachedJournal;

            public int Id
            {
                get
                {
                    return this.journalId;
                }
                set
                {
                    this.journalId = value;
                }
            }

            public int Title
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

            public int GetSequence()
            {
                return this.sequence;
            }

            public void SetSequence(int value)
            {
                this.sequence = value;
            }

            public int GetIssue()
            {
                return this.issue;
            }

            public void SetIssue(int value)
            {
                this.issue = value;
            }

            public string Abbreviation
            {
                get
                {
                    return this.abbreviation;
                }
                set
                {
                    this.abbreviation = value;
                }
            }

            public string ShortTitle
            {
                get
                {
                    return this.shortTitle;
                }
                set
                {
                    this.shortTitle = value;
                }
            }

            public string GetPublisher()
            {
                return this.publisher;
            }

            public void SetPublisher(string value)
            {
                this.publisher = value;
            }

            public int GetYear()
            {
                return this.year;
            }

            public void SetYear(int value)
            {
                this.year = value;
            }

            public int GetVolumeNumber()
            {
                return this.volumeNumber;
            }

            public void SetVolumeNumber(int value)
            {
                this.volumeNumber = value;
            }

            public string Type
            {
                get
                {
                    return this.journalType;
                }
                set
                {
                    this.journalType = value;
                }
            }

            /// <summary>
            /// Only the startup call runs, so Abbreviation, ShortTitle, the publisher and Type stay
            /// null, and the int fields stay 0, until set.
            /// </summary>
            public Abbreviation2()
            {
                InitializeJournalRuntime();
            }

            internal static bool IsCachedJournalEmpty()
            {
                return cachedJournal == null;
            }

            /// <summary>
            /// Because cachedJournal can be assigned from outside this class, a wrongly typed value
            /// shows up here as an InvalidCastException. A null slot is returned as null.
            /// </summary>
            internal static Abbreviation2 GetCachedJournal()
            {
                return (Abbreviation2)cachedJournal;
            }

            /// <summary>
            /// Static wrapper around the startup call, in the same form as the other Initialize
            /// helpers in this file.
            /// </summary>
            internal static void InitializeJournalRuntime()
            {
                Startup.Bootstrapper.cwdq();
            }
        }
    }
}
