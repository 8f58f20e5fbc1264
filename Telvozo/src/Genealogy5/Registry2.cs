/*
 * Defines mutable record classes, nested in Registry2, that hold data for people, families,
 * contacts, links, text pieces, citations, sources, repositories, events, titles, submitters,
 * media, associations, tasks and categories. Every accessor reads or writes exactly one private
 * field with no checks, conversion or side effect. The only other code is a set of parameterless
 * constructors that create FuzzyDate objects up front. Records point at each other mostly through
 * int fields, and at FuzzyDate through object references; some of these are created in a
 * constructor and others stay null until a caller sets them. Some fields are exposed as properties
 * and others only as Get/Set method pairs, so callers must use the exact accessor each field
 * offers.
 */
using System;

namespace Genealogy5
{
    /// <summary>
    /// Registry2 has no fields, methods or constructor of its own and acts only as an enclosing
    /// scope. Code elsewhere in the assembly reaches the nested types as Registry2.FuzzyDate,
    /// Registry2.Individual and so on, and creates them without any Registry2 instance. Because the
    /// nested classes are declared internal, they cannot be used from outside the assembly.
    /// </summary>
    internal class Registry2
    {
        /// <summary>
        /// Holds one date as separate integer parts plus flags. It has no constructor and no
        /// validation, so a new instance reads Day 0, Month 0, Year 0, both flags false and Count 0
        /// until set. Impossible combinations such as Day 31 with Month 2 are stored as given. It
        /// is a class, so assigning one instance to two owners shares it: a later change to Year
        /// through either owner is seen by both. It does not override equality, so == on two
        /// separately built instances with equal parts is false.
        /// </summary>
        internal class FuzzyDate
        {
            /// <summary>
            /// The day, month and year are kept apart rather than in a DateTime, so a partial value
            /// such as a year with Day and Month left at 0 can be held without any conversion or
            /// exception.
            /// </summary>
            private int day;
            private int month;
            private int year;

            /// <summary>
            /// Reached only through GetOrdinal and SetOrdinal, not through a property, so it cannot
            /// be set in an object initializer.
            /// </summary>
            private int ordinal;

            /// <summary>
            /// Any int is accepted, and nothing in this class reads it back to change how the other
            /// fields behave.
            /// </summary>
            private int type;

            private int format;

            /// <summary>
            /// The two flags are separate fields, and setting one never changes the other. IsText
            /// is a property, but the range flag is reached only through GetIsRange and SetIsRange.
            /// </summary>
            private bool isText;

            private bool isRange;

            /// <summary>
            /// Negative values are accepted; nothing here keeps Count at zero or above.
            /// </summary>
            private int count;

            public int Day
            {
                get => day;
                set => day = value;
            }

            public int Month
            {
                get => month;
                set => month = value;
            }

            public int Year
            {
                get => year;
                set => year = value;
            }

            /// <summary>
            /// Returns the last value passed to SetOrdinal, or 0 if it was never called.
            /// </summary>
            public int GetOrdinal()
            {
                return ordinal;
            }

            public void SetOrdinal(int value)
            {
                ordinal = value;
            }

            public int Type
            {
                get => type;
                set => type = value;
            }

            /// <summary>
            /// Returns the last value given to SetFormat, or 0 on a fresh instance.
            /// </summary>
            public int GetFormat()
            {
                return format;
            }

            public void SetFormat(int value)
            {
                format = value;
            }

            public bool IsText
            {
                get => isText;
                set => isText = value;
            }

            /// <summary>
            /// Returns false on a fresh instance because bool fields start false and no constructor
            /// sets this one.
            /// </summary>
            public bool GetIsRange()
            {
                return isRange;
            }

            public void SetIsRange(bool value)
            {
                isRange = value;
            }

            public int GetCount()
            {
                return count;
            }

            public void SetCount(int value)
            {
                count = value;
            }
        }

        /// <summary>
        /// Holds contact details entirely as strings. Without a constructor, every field is null
        /// until set. Reading GetCity() and then calling a string method on the result throws
        /// NullReferenceException on a fresh instance. Any string is stored as given, empty strings
        /// included, with no trimming or format checks.
        /// </summary>
        internal class ContactInfo
        {
            private string givenName;

            private string surname;

            private string address1;

            private string address2;

            private string city;

            private string postalCode;

            private string phone;

            private string afn;

            private string email;

            /// <summary>
            /// The given name and surname use different accessor styles. new ContactInfo { Surname
            /// = "x" } compiles, but the given name, city and postal code must be set with their
            /// Set methods after construction because object initializers accept only properties
            /// and fields.
            /// </summary>
            public string GetGivenName()
            {
                return givenName;
            }

            public void SetGivenName(string value)
            {
                givenName = value;
            }

            public string Surname
            {
                get => surname;
                set => surname = value;
            }

            /// <summary>
            /// The two address lines are independent properties, and nothing joins or orders them.
            /// </summary>
            public string Address1
            {
                get => address1;
                set => address1 = value;
            }

            public string Address2
            {
                get => address2;
                set => address2 = value;
            }

            /// <summary>
            /// Returns null until SetCity is called.
            /// </summary>
            public string GetCity()
            {
                return city;
            }

            public void SetCity(string value)
            {
                city = value;
            }

            public string GetPostalCode()
            {
                return postalCode;
            }

            public void SetPostalCode(string value)
            {
                postalCode = value;
            }

            public string Phone
            {
                get => phone;
                set => phone = value;
            }

            /// <summary>
            /// Stored as a plain string; no length or character checks are made.
            /// </summary>
            public string AFN
            {
                get => afn;
                set => afn = value;
            }

            public string Email
            {
                get => email;
                set => email = value;
            }
        }

        /// <summary>
        /// Holds one person's data. It combines FuzzyDate references with many loose int, bool,
        /// byte and DateTime fields whose names share a birth, death, surname, modified, event or
        /// multimedia prefix. The loose fields are separate storage from the FuzzyDate objects:
        /// SetBirthFormat(2) leaves BirthDate.GetFormat() at whatever it was. Code that writes one
        /// must write the other itself if both are meant to agree. The constructor creates only the
        /// birth and death FuzzyDate objects, so the two surname dates start null.
        /// </summary>
        internal class Individual
        {
            /// <summary>
            /// Held as a string with no restriction on its value; null until set.
            /// </summary>
            private string sex;

            private string afn;

            /// <summary>
            /// Created in the constructor, so BirthDate.Year can be read on a new instance without
            /// a null check unless a caller has since assigned null through the setter.
            /// </summary>
            private FuzzyDate birthDate;

            private int birthOrdinal;

            private int birthFormat;

            /// <summary>
            /// Typed int here, although FuzzyDate.IsText is bool, so any int is stored. A value of
            /// 5 is held as 5 and is not folded to 0 or 1.
            /// </summary>
            private int birthIsText;

            private int birthIsRange;

            /// <summary>
            /// Also created in the constructor, separately from birthDate, so the two never share
            /// an instance unless a caller assigns the same object to both.
            /// </summary>
            private FuzzyDate birthPlaceDate;

            private int birthCount;

            private int deathOrdinal;

            private int deathFormat;

            private int deathIsText;

            /// <summary>
            /// Created in the constructor, like the other death date at deathPlace.
            /// </summary>
            private FuzzyDate deathDate;

            private int deathRange;

            private int deathCount;

            private int deathNote;

            private int deathCitation;

            /// <summary>
            /// Typed FuzzyDate even though its accessors are named for a place; it is created in
            /// the constructor alongside deathDate.
            /// </summary>
            private FuzzyDate deathPlace;

            private int deathQuality;

            private int deathSourceOrdinal;

            private int deathFormatAlt;

            private int deathIsTextAlt;

            private int deathIsRangeAlt;

            private int deathCountAlt;

            private int suffixNote;

            private int suffix;

            private int prefix;

            private int nicknameOrdinal;

            private int nickname;

            private int surnameOrdinal;

            private int createdOrdinal;

            /// <summary>
            /// DateTime is a value type, so the created and modified stamps start at
            /// DateTime.MinValue rather than null. No constructor or setter here fills them in.
            /// </summary>
            private DateTime createdDate;

            private DateTime modifiedDate;

            private int modifiedOrdinal;

            private int modifiedFormat;

            private int modifiedIsText;

            /// <summary>
            /// Typed int in this class, unlike ContactInfo.Surname, which is a string. Values
            /// cannot be copied between the two without a conversion.
            /// </summary>
            private int surname;

            /// <summary>
            /// Not created in the constructor, unlike birthDate. On a fresh Individual,
            /// GetSurnameDate() returns null, and reading .Year from it throws
            /// NullReferenceException.
            /// </summary>
            private FuzzyDate surnameDate;

            private int surnameCount;

            /// <summary>
            /// Also left null by the constructor; it must be set with SetSurnameAltDate before use.
            /// </summary>
            private FuzzyDate surnameAltDate;

            private int surnameNote;

            /// <summary>
            /// Typed bool here, while birthIsText, deathIsText and modifiedIsText in this same
            /// class are int. Callers must match each type.
            /// </summary>
            private bool surnameIsText;

            /// <summary>
            /// A byte holds 0 to 255. In an unchecked context, SetSurnameRank((byte)300) stores 44,
            /// since 300 minus 256 is 44; in a checked context, that cast from a variable throws
            /// OverflowException.
            /// </summary>
            private byte surnameRank;

            private int surnameFormat;

            private int surnameIsRange;

            private int surnameQuality;

            private int surnameCitation;

            private int surnameSource;

            private int surnameReference;

            private int note;

            /// <summary>
            /// Named eventValue because event is a C# keyword; it is exposed as the Event property.
            /// </summary>
            private int eventValue;

            private int eventOrdinal;

            private int eventType;

            private int eventCount;

            /// <summary>
            /// A bool, while the other event fields here are int.
            /// </summary>
            private bool eventIsText;

            private int eventNote;

            private int multimedia;

            private int multimediaCount;

            private int marriage;

            public string Sex
            {
                get => sex;
                set => sex = value;
            }

            public string AFN
            {
                get => afn;
                set => afn = value;
            }

            /// <summary>
            /// The setter accepts any reference, null included, and replaces the instance the
            /// constructor created rather than copying into it.
            /// </summary>
            public FuzzyDate BirthDate
            {
                get => birthDate;
                set => birthDate = value;
            }

            public int GetBirthOrdinal()
            {
                return birthOrdinal;
            }

            public void SetBirthOrdinal(int value)
            {
                birthOrdinal = value;
            }

            public int GetBirthFormat()
            {
                return birthFormat;
            }

            public void SetBirthFormat(int value)
            {
                birthFormat = value;
            }

            public int GetBirthIsText()
            {
                return birthIsText;
            }

            public void SetBirthIsText(int value)
            {
                birthIsText = value;
            }

            public int GetBirthIsRange()
            {
                return birthIsRange;
            }

            public void SetBirthIsRange(int value)
            {
                birthIsRange = value;
            }

            /// <summary>
            /// Returns the instance made in the constructor until SetBirthPlaceDate replaces it.
            /// </summary>
            public FuzzyDate GetBirthPlaceDate()
            {
                return birthPlaceDate;
            }

            public void SetBirthPlaceDate(FuzzyDate value)
            {
                birthPlaceDate = value;
            }

            public int GetBirthCount()
            {
                return birthCount;
            }

            public void SetBirthCount(int value)
            {
                birthCount = value;
            }

            public int GetDeathOrdinal()
            {
                return deathOrdinal;
            }

            public void SetDeathOrdinal(int value)
            {
                deathOrdinal = value;
            }

            public int GetDeathFormat()
            {
                return deathFormat;
            }

            public void SetDeathFormat(int value)
            {
                deathFormat = value;
            }

            public int GetDeathIsText()
            {
                return deathIsText;
            }

            public void SetDeathIsText(int value)
            {
                deathIsText = value;
            }

            /// <summary>
            /// Property access to the constructor-created deathDate. Assigning null here makes
            /// later DeathDate.Year reads throw.
            /// </summary>
            public FuzzyDate DeathDate
            {
                get => deathDate;
                set => deathDate = value;
            }

            public int GetDeathRange()
            {
                return deathRange;
            }

            public void SetDeathRange(int value)
            {
                deathRange = value;
            }

            public int GetDeathCount()
            {
                return deathCount;
            }

            public void SetDeathCount(int value)
            {
                deathCount = value;
            }

            public int GetDeathNote()
            {
                return deathNote;
            }

            public void SetDeathNote(int value)
            {
                deathNote = value;
            }

            public int GetDeathCitation()
            {
                return deathCitation;
            }

            public void SetDeathCitation(int value)
            {
                deathCitation = value;
            }

            /// <summary>
            /// Returns the FuzzyDate stored in deathPlace, created by the constructor.
            /// </summary>
            public FuzzyDate GetDeathPlace()
            {
                return deathPlace;
            }

            public void SetDeathPlace(FuzzyDate value)
            {
                deathPlace = value;
            }

            public int GetDeathQuality()
            {
                return deathQuality;
            }

            public void SetDeathQuality(int value)
            {
                deathQuality = value;
            }

            public int GetDeathSourceOrdinal()
            {
                return deathSourceOrdinal;
            }

            public void SetDeathSourceOrdinal(int value)
            {
                deathSourceOrdinal = value;
            }

            public int GetDeathFormatAlt()
            {
                return deathFormatAlt;
            }

            public void SetDeathFormatAlt(int value)
            {
                deathFormatAlt = value;
            }

            public int GetDeathIsTextAlt()
            {
                return deathIsTextAlt;
            }

            public void SetDeathIsTextAlt(int value)
            {
                deathIsTextAlt = value;
            }

            public int GetDeathIsRangeAlt()
            {
                return deathIsRangeAlt;
            }

            public void SetDeathIsRangeAlt(int value)
            {
                deathIsRangeAlt = value;
            }

            public int GetDeathCountAlt()
            {
                return deathCountAlt;
            }

            public void SetDeathCountAlt(int value)
            {
                deathCountAlt = value;
            }

            public int GetSuffixNote()
            {
                return suffixNote;
            }

            public void SetSuffixNote(int value)
            {
                suffixNote = value;
            }

            public int Suffix
            {
                get => suffix;
                set => suffix = value;
            }

            public int Prefix
            {
                get => prefix;
                set => prefix = value;
            }

            public int GetNicknameOrdinal()
            {
                return nicknameOrdinal;
            }

            public void SetNicknameOrdinal(int value)
            {
                nicknameOrdinal = value;
            }

            public int Nickname
            {
                get => nickname;
                set => nickname = value;
            }

            public int GetSurnameOrdinal()
            {
                return surnameOrdinal;
            }

            public void SetSurnameOrdinal(int value)
            {
                surnameOrdinal = value;
            }

            public int GetCreatedOrdinal()
            {
                return createdOrdinal;
            }

            public void SetCreatedOrdinal(int value)
            {
                createdOrdinal = value;
            }

            /// <summary>
            /// Readable and writable as a property, while the modified stamp next to it uses
            /// GetModifiedDate and SetModifiedDate.
            /// </summary>
            public DateTime CreatedDate
            {
                get => createdDate;
                set => createdDate = value;
            }

            /// <summary>
            /// No other setter in this class touches modifiedDate, so it keeps DateTime.MinValue,
            /// or its last set value, until SetModifiedDate is called explicitly.
            /// </summary>
            public DateTime GetModifiedDate()
            {
                return modifiedDate;
            }

            public void SetModifiedDate(DateTime value)
            {
                modifiedDate = value;
            }

            public int GetModifiedOrdinal()
            {
                return modifiedOrdinal;
            }

            public void SetModifiedOrdinal(int value)
            {
                modifiedOrdinal = value;
            }

            public int GetModifiedFormat()
            {
                return modifiedFormat;
            }

            public void SetModifiedFormat(int value)
            {
                modifiedFormat = value;
            }

            public int GetModifiedIsText()
            {
                return modifiedIsText;
            }

            public void SetModifiedIsText(int value)
            {
                modifiedIsText = value;
            }

            public int Surname
            {
                get => surname;
                set => surname = value;
            }

            /// <summary>
            /// Returns null on a fresh instance because the constructor does not create this date.
            /// </summary>
            public FuzzyDate GetSurnameDate()
            {
                return surnameDate;
            }

            public void SetSurnameDate(FuzzyDate value)
            {
                surnameDate = value;
            }

            public int GetSurnameCount()
            {
                return surnameCount;
            }

            public void SetSurnameCount(int value)
            {
                surnameCount = value;
            }

            public FuzzyDate GetSurnameAltDate()
            {
                return surnameAltDate;
            }

            public void SetSurnameAltDate(FuzzyDate value)
            {
                surnameAltDate = value;
            }

            public int GetSurnameNote()
            {
                return surnameNote;
            }

            public void SetSurnameNote(int value)
            {
                surnameNote = value;
            }

            public bool GetSurnameIsText()
            {
                return surnameIsText;
            }

            public void SetSurnameIsText(bool value)
            {
                surnameIsText = value;
            }

            /// <summary>
            /// Returns 0 until set, since byte fields start at zero.
            /// </summary>
            public byte GetSurnameRank()
            {
                return surnameRank;
            }

            public void SetSurnameRank(byte value)
            {
                surnameRank = value;
            }

            public int GetSurnameFormat()
            {
                return surnameFormat;
            }

            public void SetSurnameFormat(int value)
            {
                surnameFormat = value;
            }

            public int GetSurnameIsRange()
            {
                return surnameIsRange;
            }

            public void SetSurnameIsRange(int value)
            {
                surnameIsRange = value;
            }

            public int GetSurnameQuality()
            {
                return surnameQuality;
            }

            public void SetSurnameQuality(int value)
            {
                surnameQuality = value;
            }

            public int GetSurnameCitation()
            {
                return surnameCitation;
            }

            public void SetSurnameCitation(int value)
            {
                surnameCitation = value;
            }

            public int GetSurnameSource()
            {
                return surnameSource;
            }

            public void SetSurnameSource(int value)
            {
                surnameSource = value;
            }

            public int GetSurnameReference()
            {
                return surnameReference;
            }

            public void SetSurnameReference(int value)
            {
                surnameReference = value;
            }

            public int Note
            {
                get => note;
                set => note = value;
            }

            /// <summary>
            /// Wraps eventValue; Event is allowed as a property name because only the lowercase
            /// keyword is reserved.
            /// </summary>
            public int Event
            {
                get => eventValue;
                set => eventValue = value;
            }

            public int GetEventOrdinal()
            {
                return eventOrdinal;
            }

            public void SetEventOrdinal(int value)
            {
                eventOrdinal = value;
            }

            public int EventType
            {
                get => eventType;
                set => eventType = value;
            }

            public int GetEventCount()
            {
                return eventCount;
            }

            public void SetEventCount(int value)
            {
                eventCount = value;
            }

            public bool GetEventIsText()
            {
                return eventIsText;
            }

            public void SetEventIsText(bool value)
            {
                eventIsText = value;
            }

            public int GetEventNote()
            {
                return eventNote;
            }

            public void SetEventNote(int value)
            {
                eventNote = value;
            }

            public int Multimedia
            {
                get => multimedia;
                set => multimedia = value;
            }

            public int GetMultimediaCount()
            {
                return multimediaCount;
            }

            public void SetMultimediaCount(int value)
            {
                multimediaCount = value;
            }

            public int Marriage
            {
                get => marriage;
                set => marriage = value;
            }

            /// <summary>
            /// Creates four separate FuzzyDate objects so that the birth and death dates are never
            /// null on a new Individual. surnameDate and surnameAltDate are not created here and
            /// stay null. The four assignments are independent, so their order does not matter.
            /// </summary>
            public Individual()
            {
                birthDate = new FuzzyDate();
                birthPlaceDate = new FuzzyDate();
                deathDate = new FuzzyDate();
                deathPlace = new FuzzyDate();
            }
        }

        /// <summary>
        /// Holds one couple's record. Husband and Wife are plain ints with no check that they
        /// differ or are nonzero, so an unset record reads 0 for both. The marriage date fields
        /// follow the same pattern as Individual: FuzzyDate objects plus loose int fields that are
        /// not kept in step with them.
        /// </summary>
        internal class FamilyRecord
        {
            /// <summary>
            /// Starts at DateTime.MinValue and is reached only through GetRecordDate and
            /// SetRecordDate.
            /// </summary>
            private DateTime recordDate;

            private int husband;

            private int wife;

            /// <summary>
            /// Created in the constructor; replaced wholesale if the MarriageDate setter is used.
            /// </summary>
            private FuzzyDate marriageDate;

            private int marriageOrdinal;

            private int marriageFormat;

            /// <summary>
            /// Typed int, so it is not limited to 0 and 1.
            /// </summary>
            private int marriageIsText;

            private int marriageIsRange;

            private int marriageCount;

            /// <summary>
            /// Created in the constructor as a second, independent FuzzyDate.
            /// </summary>
            private FuzzyDate marriageAltDate;

            private int marriageNote;

            private int marriageCitation;

            /// <summary>
            /// Named eventValue because event is a keyword; exposed as Event.
            /// </summary>
            private int eventValue;

            private int note;

            private int citation;

            private int citationQuality;

            /// <summary>
            /// A string that is null until set; no set of allowed values is enforced.
            /// </summary>
            private string status;

            public DateTime GetRecordDate()
            {
                return recordDate;
            }

            public void SetRecordDate(DateTime value)
            {
                recordDate = value;
            }

            public int Husband
            {
                get => husband;
                set => husband = value;
            }

            public int Wife
            {
                get => wife;
                set => wife = value;
            }

            public FuzzyDate MarriageDate
            {
                get => marriageDate;
                set => marriageDate = value;
            }

            public int GetMarriageOrdinal()
            {
                return marriageOrdinal;
            }

            public void SetMarriageOrdinal(int value)
            {
                marriageOrdinal = value;
            }

            public int GetMarriageFormat()
            {
                return marriageFormat;
            }

            public void SetMarriageFormat(int value)
            {
                marriageFormat = value;
            }

            public int GetMarriageIsText()
            {
                return marriageIsText;
            }

            public void SetMarriageIsText(int value)
            {
                marriageIsText = value;
            }

            public int GetMarriageIsRange()
            {
                return marriageIsRange;
            }

            public void SetMarriageIsRange(int value)
            {
                marriageIsRange = value;
            }

            public int GetMarriageCount()
            {
                return marriageCount;
            }

            public void SetMarriageCount(int value)
            {
                marriageCount = value;
            }

            public FuzzyDate GetMarriageAltDate()
            {
                return marriageAltDate;
            }

            public void SetMarriageAltDate(FuzzyDate value)
            {
                marriageAltDate = value;
            }

            public int GetMarriageNote()
            {
                return marriageNote;
            }

            public void SetMarriageNote(int value)
            {
                marriageNote = value;
            }

            public int GetMarriageCitation()
            {
                return marriageCitation;
            }

            public void SetMarriageCitation(int value)
            {
                marriageCitation = value;
            }

            public int Event
            {
                get => eventValue;
                set => eventValue = value;
            }

            public int Note
            {
                get => note;
                set => note = value;
            }

            public int Citation
            {
                get => citation;
                set => citation = value;
            }

            public int GetCitationQuality()
            {
                return citationQuality;
            }

            public void SetCitationQuality(int value)
            {
                citationQuality = value;
            }

            public string Status
            {
                get => status;
                set => status = value;
            }

            /// <summary>
            /// Creates both marriage dates so they are non-null on a new record. Each gets its own
            /// instance, so editing one does not change the other.
            /// </summary>
            public FamilyRecord()
            {
                marriageDate = new FuzzyDate();
                marriageAltDate = new FuzzyDate();
            }
        }

        /// <summary>
        /// Holds a tagged link. The tag, target and type are strings, null until set, while the
        /// link itself is an int. With no constructor, the ordinal and format read 0 until set.
        /// </summary>
        internal class RecordLink
        {
            private string tag;

            private int linkOrdinal;

            private int linkFormat;

            private int link;

            /// <summary>
            /// Reached only through GetLinkTarget and SetLinkTarget; any string or null is stored.
            /// </summary>
            private string linkTarget;

            private string linkType;

            public string Tag
            {
                get => tag;
                set => tag = value;
            }

            public int GetLinkOrdinal()
            {
                return linkOrdinal;
            }

            public void SetLinkOrdinal(int value)
            {
                linkOrdinal = value;
            }

            public int GetLinkFormat()
            {
                return linkFormat;
            }

            public void SetLinkFormat(int value)
            {
                linkFormat = value;
            }

            public int Link
            {
                get => link;
                set => link = value;
            }

            public string GetLinkTarget()
            {
                return linkTarget;
            }

            public void SetLinkTarget(string value)
            {
                linkTarget = value;
            }

            public string LinkType
            {
                get => linkType;
                set => linkType = value;
            }
        }

        /// <summary>
        /// Holds a piece of text with an offset, ordinal, format, index and type. Nothing checks
        /// that Offset is non-negative or falls within Text, so -1 is stored as given. Text is null
        /// until set.
        /// </summary>
        internal class TextFragment
        {
            private int offset;

            private int fragmentOrdinal;

            private int fragmentFormat;

            private int fragmentIndex;

            private int type;

            /// <summary>
            /// Exposed as a property, so it can be set in an object initializer together with
            /// Offset and Type.
            /// </summary>
            private string text;

            public int Offset
            {
                get => offset;
                set => offset = value;
            }

            public int GetFragmentOrdinal()
            {
                return fragmentOrdinal;
            }

            public void SetFragmentOrdinal(int value)
            {
                fragmentOrdinal = value;
            }

            public int GetFragmentFormat()
            {
                return fragmentFormat;
            }

            public void SetFragmentFormat(int value)
            {
                fragmentFormat = value;
            }

            public int GetFragmentIndex()
            {
                return fragmentIndex;
            }

            public void SetFragmentIndex(int value)
            {
                fragmentIndex = value;
            }

            public int Type
            {
                get => type;
                set => type = value;
            }

            public string Text
            {
                get => text;
                set => text = value;
            }
        }

        /// <summary>
        /// Ties a marriage number to a child number and keeps its own date and flags. Unlike the
        /// int note and citation fields in other classes, the note and citation here are strings,
        /// null by default. The constructor creates linkDate, but the bool flags here are separate
        /// from that date's own IsText and IsRange.
        /// </summary>
        internal class SpouseLink2
        {
            private int marriage;

            private int child;

            private string status;

            /// <summary>
            /// Created in the constructor, so GetLinkDate() is non-null on a new instance until
            /// SetLinkDate(null) is called.
            /// </summary>
            private FuzzyDate linkDate;

            private int linkOrdinal;

            private int linkFormat;

            /// <summary>
            /// A string here, whereas notes elsewhere in this file are ints; values cannot move
            /// between them without conversion.
            /// </summary>
            private string linkNote;

            private string linkCitation;

            /// <summary>
            /// Stored apart from linkDate.IsText; setting one leaves the other unchanged.
            /// </summary>
            private bool linkIsText;

            private bool linkIsRange;

            /// <summary>
            /// Exposed as a property, while the count and text flag beside it use Get/Set methods.
            /// </summary>
            private int flag1;

            private int flagCount;

            private bool flagIsText;

            public int Marriage
            {
                get => marriage;
                set => marriage = value;
            }

            public int Child
            {
                get => child;
                set => child = value;
            }

            public string Status
            {
                get => status;
                set => status = value;
            }

            public FuzzyDate GetLinkDate()
            {
                return linkDate;
            }

            public void SetLinkDate(FuzzyDate value)
            {
                linkDate = value;
            }

            public int GetLinkOrdinal()
            {
                return linkOrdinal;
            }

            public void SetLinkOrdinal(int value)
            {
                linkOrdinal = value;
            }

            public int GetLinkFormat()
            {
                return linkFormat;
            }

            public void SetLinkFormat(int value)
            {
                linkFormat = value;
            }

            public string GetLinkNote()
            {
                return linkNote;
            }

            public void SetLinkNote(string value)
            {
                linkNote = value;
            }

            public string GetLinkCitation()
            {
                return linkCitation;
            }

            public void SetLinkCitation(string value)
            {
                linkCitation = value;
            }

            public bool GetLinkIsText()
            {
                return linkIsText;
            }

            public void SetLinkIsText(bool value)
            {
                linkIsText = value;
            }

            public bool GetLinkIsRange()
            {
                return linkIsRange;
            }

            public void SetLinkIsRange(bool value)
            {
                linkIsRange = value;
            }

            public int Flag1
            {
                get => flag1;
                set => flag1 = value;
            }

            public int GetFlagCount()
            {
                return flagCount;
            }

            public void SetFlagCount(int value)
            {
                flagCount = value;
            }

            public bool GetFlagIsText()
            {
                return flagIsText;
            }

            public void SetFlagIsText(bool value)
            {
                flagIsText = value;
            }

            /// <summary>
            /// Creates only the date object; every other field keeps its default of 0, false or
            /// null.
            /// </summary>
            public SpouseLink2()
            {
                linkDate = new FuzzyDate();
            }
        }

        /// <summary>
        /// Holds one citation as int references and flags plus a FuzzyDate. The constructor creates
        /// the date, so Date.Year is readable at once. Quality and Reference are plain ints with no
        /// range check.
        /// </summary>
        internal class SourceCitation
        {
            private int actualText;

            private int citationOrdinal;

            /// <summary>
            /// Exposed as a read/write property; assigning another record's FuzzyDate shares that
            /// instance.
            /// </summary>
            private FuzzyDate date;

            private int comments;

            private int multimedia;

            private int source;

            private int sourceOrdinal;

            private int sourceFormat;

            /// <summary>
            /// The only bool field in this class; all the others apart from date are int.
            /// </summary>
            private bool sourceIsRange;

            private int quality;

            private int reference;

            public int ActualText
            {
                get => actualText;
                set => actualText = value;
            }

            public int GetCitationOrdinal()
            {
                return citationOrdinal;
            }

            public void SetCitationOrdinal(int value)
            {
                citationOrdinal = value;
            }

            public FuzzyDate Date
            {
                get => date;
                set => date = value;
            }

            public int Comments
            {
                get => comments;
                set => comments = value;
            }

            public int Multimedia
            {
                get => multimedia;
                set => multimedia = value;
            }

            public int Source
            {
                get => source;
                set => source = value;
            }

            public int GetSourceOrdinal()
            {
                return sourceOrdinal;
            }

            public void SetSourceOrdinal(int value)
            {
                sourceOrdinal = value;
            }

            public int GetSourceFormat()
            {
                return sourceFormat;
            }

            public void SetSourceFormat(int value)
            {
                sourceFormat = value;
            }

            public bool GetSourceIsRange()
            {
                return sourceIsRange;
            }

            public void SetSourceIsRange(bool value)
            {
                sourceIsRange = value;
            }

            public int Quality
            {
                get => quality;
                set => quality = value;
            }

            public int Reference
            {
                get => reference;
                set => reference = value;
            }

            /// <summary>
            /// Creates the citation's own FuzzyDate so it never starts null.
            /// </summary>
            public SourceCitation()
            {
                date = new FuzzyDate();
            }
        }

        /// <summary>
        /// Holds ten int values with no constructor, so each reads 0 until set. The ordinal and
        /// citation ordinal use Get/Set methods, and the rest are properties.
        /// </summary>
        internal class EventFlags
        {
            private int flagOrdinal;

            private int flag1;

            private int flag2;

            private int citation;

            private int citationOrdinal;

            private int flag5;

            private int flag6;

            private int flag7;

            private int flag8;

            private int flag9;

            public int GetFlagOrdinal()
            {
                return flagOrdinal;
            }

            public void SetFlagOrdinal(int value)
            {
                flagOrdinal = value;
            }

            public int Flag1
            {
                get => flag1;
                set => flag1 = value;
            }

            public int Flag2
            {
                get => flag2;
                set => flag2 = value;
            }

            public int Citation
            {
                get => citation;
                set => citation = value;
            }

            public int GetCitationOrdinal()
            {
                return citationOrdinal;
            }

            public void SetCitationOrdinal(int value)
            {
                citationOrdinal = value;
            }

            public int Flag5
            {
                get => flag5;
                set => flag5 = value;
            }

            public int Flag6
            {
                get => flag6;
                set => flag6 = value;
            }

            public int Flag7
            {
                get => flag7;
                set => flag7 = value;
            }

            public int Flag8
            {
                get => flag8;
                set => flag8 = value;
            }

            public int Flag9
            {
                get => flag9;
                set => flag9 = value;
            }
        }

        /// <summary>
        /// Holds a source's fields. Author, title, publisher, call number and the others are stored
        /// as ints, not text, and this class does nothing to turn them into text. Only isExtended
        /// is a bool. There is no constructor, so every field starts at 0 or false.
        /// </summary>
        internal class SourceRecord
        {
            private int author;

            private int title;

            private int publisher;

            private int callNumber;

            private int comments;

            private int repository;

            private int multimedia;

            private int actualText;

            /// <summary>
            /// Reached only through GetIsExtended and SetIsExtended.
            /// </summary>
            private bool isExtended;

            private int ordinal;

            private int titleOrdinal;

            /// <summary>
            /// ShortTitle is a property, while titleOrdinal next to it uses Get/Set methods.
            /// </summary>
            private int shortTitle;

            public int Author
            {
                get => author;
                set => author = value;
            }

            public int Title
            {
                get => title;
                set => title = value;
            }

            public int Publisher
            {
                get => publisher;
                set => publisher = value;
            }

            public int CallNumber
            {
                get => callNumber;
                set => callNumber = value;
            }

            public int Comments
            {
                get => comments;
                set => comments = value;
            }

            public int Repository
            {
                get => repository;
                set => repository = value;
            }

            public int Multimedia
            {
                get => multimedia;
                set => multimedia = value;
            }

            public int ActualText
            {
                get => actualText;
                set => actualText = value;
            }

            public bool GetIsExtended()
            {
                return isExtended;
            }

            public void SetIsExtended(bool value)
            {
                isExtended = value;
            }

            public int GetOrdinal()
            {
                return ordinal;
            }

            public void SetOrdinal(int value)
            {
                ordinal = value;
            }

            public int GetTitleOrdinal()
            {
                return titleOrdinal;
            }

            public void SetTitleOrdinal(int value)
            {
                titleOrdinal = value;
            }

            public int ShortTitle
            {
                get => shortTitle;
                set => shortTitle = value;
            }
        }

        /// <summary>
        /// Holds a repository's fields. Name, address lines and phone are ints here, unlike the
        /// string fields of ContactInfo, so the two cannot be copied across directly. isPrimary
        /// starts false.
        /// </summary>
        internal class RepositoryRecord
        {
            private int name;

            private int address1;

            private int address2;

            private int ordinal;

            private int count;

            private int phone;

            private int note;

            /// <summary>
            /// Reached only through GetIsPrimary and SetIsPrimary.
            /// </summary>
            private bool isPrimary;

            public int Name
            {
                get => name;
                set => name = value;
            }

            public int Address1
            {
                get => address1;
                set => address1 = value;
            }

            public int Address2
            {
                get => address2;
                set => address2 = value;
            }

            public int GetOrdinal()
            {
                return ordinal;
            }

            public void SetOrdinal(int value)
            {
                ordinal = value;
            }

            public int GetCount()
            {
                return count;
            }

            public void SetCount(int value)
            {
                count = value;
            }

            public int Phone
            {
                get => phone;
                set => phone = value;
            }

            public int Note
            {
                get => note;
                set => note = value;
            }

            public bool GetIsPrimary()
            {
                return isPrimary;
            }

            public void SetIsPrimary(bool value)
            {
                isPrimary = value;
            }
        }

        /// <summary>
        /// Holds one event. Type, a string, and EventType, an int, are two unrelated fields, and
        /// setting one leaves the other as it was. The constructor creates date but not
        /// descriptionDate, so GetDescriptionDate() returns null on a new instance.
        /// </summary>
        internal class EventRecord
        {
            private int ordinal;

            private int format;

            private int count;

            private string type;

            /// <summary>
            /// Created in the constructor; the Date property can replace it.
            /// </summary>
            private FuzzyDate date;

            private int dateOrdinal;

            private int dateFormat;

            private int dateCount;

            /// <summary>
            /// Typed int, so values other than 0 and 1 are kept.
            /// </summary>
            private int dateIsText;

            private int citation;

            /// <summary>
            /// Named privateValue because private is a keyword; exposed as the Private property.
            /// </summary>
            private string privateValue;

            private int eventType;

            private int description;

            /// <summary>
            /// Left null until SetDescriptionDate is called.
            /// </summary>
            private FuzzyDate descriptionDate;

            public int GetOrdinal()
            {
                return ordinal;
            }

            public void SetOrdinal(int value)
            {
                ordinal = value;
            }

            public int GetFormat()
            {
                return format;
            }

            public void SetFormat(int value)
            {
                format = value;
            }

            public int GetCount()
            {
                return count;
            }

            public void SetCount(int value)
            {
                count = value;
            }

            public string Type
            {
                get => type;
                set => type = value;
            }

            public FuzzyDate Date
            {
                get => date;
                set => date = value;
            }

            public int GetDateOrdinal()
            {
                return dateOrdinal;
            }

            public void SetDateOrdinal(int value)
            {
                dateOrdinal = value;
            }

            public int GetDateFormat()
            {
                return dateFormat;
            }

            public void SetDateFormat(int value)
            {
                dateFormat = value;
            }

            public int GetDateCount()
            {
                return dateCount;
            }

            public void SetDateCount(int value)
            {
                dateCount = value;
            }

            public int GetDateIsText()
            {
                return dateIsText;
            }

            public void SetDateIsText(int value)
            {
                dateIsText = value;
            }

            public int Citation
            {
                get => citation;
                set => citation = value;
            }

            public string Private
            {
                get => privateValue;
                set => privateValue = value;
            }

            public int EventType
            {
                get => eventType;
                set => eventType = value;
            }

            public int Description
            {
                get => description;
                set => description = value;
            }

            public FuzzyDate GetDescriptionDate()
            {
                return descriptionDate;
            }

            public void SetDescriptionDate(FuzzyDate value)
            {
                descriptionDate = value;
            }

            /// <summary>
            /// Creates only the main date; descriptionDate is deliberately left to callers.
            /// </summary>
            public EventRecord()
            {
                date = new FuzzyDate();
            }
        }

        /// <summary>
        /// Holds a title entry with int counters, string labels and three bool flags. Date here is
        /// a byte, not a FuzzyDate, so it holds only 0 to 255. With no constructor, the strings
        /// start null and the flags start false.
        /// </summary>
        internal class TitleRecord
        {
            private int title;

            private int ordinal;

            private int count;

            private int flag1;

            private int flag2;

            private int flag3;

            private string abbreviation;

            private string shortTitle;

            private string titleNote;

            private string type;

            /// <summary>
            /// A byte: assigning an int needs an explicit cast, and in an unchecked context
            /// (byte)256 stores 0.
            /// </summary>
            private byte date;

            private bool isPrimary;

            /// <summary>
            /// The three bool flags are independent; setting one never clears another.
            /// </summary>
            private bool isVerified;

            private bool isArchived;

            public int Title
            {
                get => title;
                set => title = value;
            }

            public int GetOrdinal()
            {
                return ordinal;
            }

            public void SetOrdinal(int value)
            {
                ordinal = value;
            }

            public int GetCount()
            {
                return count;
            }

            public void SetCount(int value)
            {
                count = value;
            }

            public int Flag1
            {
                get => flag1;
                set => flag1 = value;
            }

            public int Flag2
            {
                get => flag2;
                set => flag2 = value;
            }

            public int Flag3
            {
                get => flag3;
                set => flag3 = value;
            }

            public string Abbreviation
            {
                get => abbreviation;
                set => abbreviation = value;
            }

            public string ShortTitle
            {
                get => shortTitle;
                set => shortTitle = value;
            }

            public string GetTitleNote()
            {
                return titleNote;
            }

            public void SetTitleNote(string value)
            {
                titleNote = value;
            }

            public string Type
            {
                get => type;
                set => type = value;
            }

            public byte Date
            {
                get => date;
                set => date = value;
            }

            public bool GetIsPrimary()
            {
                return isPrimary;
            }

            public void SetIsPrimary(bool value)
            {
                isPrimary = value;
            }

            public bool GetIsVerified()
            {
                return isVerified;
            }

            public void SetIsVerified(bool value)
            {
                isVerified = value;
            }

            public bool GetIsArchived()
            {
                return isArchived;
            }

            public void SetIsArchived(bool value)
            {
                isArchived = value;
            }
        }

        /// <summary>
        /// Holds a submitter's fields entirely as ints, including the text, range and primary
        /// flags. Because GetIsPrimary() returns int, if (r.GetIsPrimary()) does not compile;
        /// callers must compare the result with a value. Phone and Email are ints too, not strings.
        /// </summary>
        internal class SubmitterRecord
        {
            private int id;

            private int ordinal;

            private int count;

            private int format;

            private int isText;

            private int isRange;

            /// <summary>
            /// An int, unlike the bool isPrimary in RepositoryRecord, MediaFile and TitleRecord.
            /// </summary>
            private int isPrimary;

            private int citation;

            private int phone;

            private int email;

            private int emailOrdinal;

            public int Id
            {
                get => id;
                set => id = value;
            }

            /// <summary>
            /// Returns 0 until SetOrdinal is called.
            /// </summary>
            public int GetOrdinal()
            {
                return ordinal;
            }

            public void SetOrdinal(int value)
            {
                ordinal = value;
            }

            public int GetCount()
            {
                return count;
            }

            public void SetCount(int value)
            {
                count = value;
            }

            public int GetFormat()
            {
                return format;
            }

            public void SetFormat(int value)
            {
                format = value;
            }

            public int GetIsText()
            {
                return isText;
            }

            public void SetIsText(int value)
            {
                isText = value;
            }

            public int GetIsRange()
            {
                return isRange;
            }

            public void SetIsRange(int value)
            {
                isRange = value;
            }

            public int GetIsPrimary()
            {
                return isPrimary;
            }

            public void SetIsPrimary(int value)
            {
                isPrimary = value;
            }

            public int GetCitation()
            {
                return citation;
            }

            public void SetCitation(int value)
            {
                citation = value;
            }

            public int Phone
            {
                get => phone;
                set => phone = value;
            }

            public int Email
            {
                get => email;
                set => email = value;
            }

            public int GetEmailOrdinal()
            {
                return emailOrdinal;
            }

            public void SetEmailOrdinal(int value)
            {
                emailOrdinal = value;
            }
        }

        /// <summary>
        /// Holds a media item's fields. FileName, Caption and Description are ints. Width and
        /// Height are plain ints with no check, so 0 or negative sizes are stored as given.
        /// IsPrimary is a property, while the linked and embedded flags use Get/Set methods.
        /// </summary>
        internal class MediaFile
        {
            private int ordinal;

            private int format;

            private int count;

            private int fileName;

            private int caption;

            private int description;

            private int descriptionOrdinal;

            /// <summary>
            /// The only string field in this class; null until set.
            /// </summary>
            private string multimediaType;

            private int linkType;

            /// <summary>
            /// The linked and embedded flags are separate bools. Both can be true or both false,
            /// since nothing here keeps them exclusive.
            /// </summary>
            private bool isLinked;

            private bool isEmbedded;

            private int rank;

            private int quality;

            private int citationCount;

            private int citation;

            private int sourceOrdinal;

            /// <summary>
            /// Defaults to 0 like Height; any code dividing by either must handle zero itself.
            /// </summary>
            private int width;

            private int height;

            private bool isPrimary;

            public int GetOrdinal()
            {
                return ordinal;
            }

            public void SetOrdinal(int value)
            {
                ordinal = value;
            }

            public int GetFormat()
            {
                return format;
            }

            public void SetFormat(int value)
            {
                format = value;
            }

            public int GetCount()
            {
                return count;
            }

            public void SetCount(int value)
            {
                count = value;
            }

            public int FileName
            {
                get => fileName;
                set => fileName = value;
            }

            public int Caption
            {
                get => caption;
                set => caption = value;
            }

            public int Description
            {
                get => description;
                set => description = value;
            }

            public int GetDescriptionOrdinal()
            {
                return descriptionOrdinal;
            }

            public void SetDescriptionOrdinal(int value)
            {
                descriptionOrdinal = value;
            }

            public string MultimediaType
            {
                get => multimediaType;
                set => multimediaType = value;
            }

            public int LinkType
            {
                get => linkType;
                set => linkType = value;
            }

            public bool GetIsLinked()
            {
                return isLinked;
            }

            public void SetIsLinked(bool value)
            {
                isLinked = value;
            }

            public bool GetIsEmbedded()
            {
                return isEmbedded;
            }

            public void SetIsEmbedded(bool value)
            {
                isEmbedded = value;
            }

            public int GetRank()
            {
                return rank;
            }

            public void SetRank(int value)
            {
                rank = value;
            }

            public int GetQuality()
            {
                return quality;
            }

            public void SetQuality(int value)
            {
                quality = value;
            }

            public int GetCitationCount()
            {
                return citationCount;
            }

            public void SetCitationCount(int value)
            {
                citationCount = value;
            }

            public int GetCitation()
            {
                return citation;
            }

            public void SetCitation(int value)
            {
                citation = value;
            }

            public int GetSourceOrdinal()
            {
                return sourceOrdinal;
            }

            public void SetSourceOrdinal(int value)
            {
                sourceOrdinal = value;
            }

            public int Width
            {
                get => width;
                set => width = value;
            }

            public int Height
            {
                get => height;
                set => height = value;
            }

            public bool IsPrimary
            {
                get => isPrimary;
                set => isPrimary = value;
            }
        }

        /// <summary>
        /// Holds an association with a string type and an int person number. There is no check that
        /// PersonId refers to an existing record, and 0 is its default.
        /// </summary>
        internal class Association2
        {
            private string type;

            private int personId;

            private int flag2;

            private int ordinal;

            private int flag3;

            public string Type
            {
                get => type;
                set => type = value;
            }

            public int PersonId
            {
                get => personId;
                set => personId = value;
            }

            public int Flag2
            {
                get => flag2;
                set => flag2 = value;
            }

            public int GetOrdinal()
            {
                return ordinal;
            }

            public void SetOrdinal(int value)
            {
                ordinal = value;
            }

            public int Flag3
            {
                get => flag3;
                set => flag3 = value;
            }
        }

        /// <summary>
        /// Holds a task. There is no constructor, so date, dueDate and startDate are all null until
        /// set, unlike the records above that create their dates. Completed and isOverdue are
        /// separate bools, and nothing here derives one from the other or from dueDate.
        /// </summary>
        internal class TaskRecord
        {
            private string type;

            private bool completed;

            /// <summary>
            /// A byte, so Priority accepts 0 to 255 only; an int needs a cast to assign.
            /// </summary>
            private byte priority;

            /// <summary>
            /// Reached through GetIsOverdue and SetIsOverdue and only changes when set explicitly.
            /// </summary>
            private bool isOverdue;

            private int id;

            private int repository;

            private int source;

            private int item;

            /// <summary>
            /// Null on a fresh instance; reading Date.Year before setting it throws
            /// NullReferenceException.
            /// </summary>
            private FuzzyDate date;

            /// <summary>
            /// Also null until SetDueDate is called; the same holds for startDate below.
            /// </summary>
            private FuzzyDate dueDate;

            private FuzzyDate startDate;

            private int category;

            private int categoryOrdinal;

            private int note;

            private int comment;

            private int location;

            public string Type
            {
                get => type;
                set => type = value;
            }

            public bool Completed
            {
                get => completed;
                set => completed = value;
            }

            public byte Priority
            {
                get => priority;
                set => priority = value;
            }

            public bool GetIsOverdue()
            {
                return isOverdue;
            }

            public void SetIsOverdue(bool value)
            {
                isOverdue = value;
            }

            public int Id
            {
                get => id;
                set => id = value;
            }

            public int Repository
            {
                get => repository;
                set => repository = value;
            }

            public int Source
            {
                get => source;
                set => source = value;
            }

            public int Item
            {
                get => item;
                set => item = value;
            }

            public FuzzyDate Date
            {
                get => date;
                set => date = value;
            }

            public FuzzyDate GetDueDate()
            {
                return dueDate;
            }

            public void SetDueDate(FuzzyDate value)
            {
                dueDate = value;
            }

            public FuzzyDate GetStartDate()
            {
                return startDate;
            }

            public void SetStartDate(FuzzyDate value)
            {
                startDate = value;
            }

            public int Category
            {
                get => category;
                set => category = value;
            }

            public int GetCategoryOrdinal()
            {
                return categoryOrdinal;
            }

            public void SetCategoryOrdinal(int value)
            {
                categoryOrdinal = value;
            }

            public int Note
            {
                get => note;
                set => note = value;
            }

            public int Comment
            {
                get => comment;
                set => comment = value;
            }

            public int Location
            {
                get => location;
                set => location = value;
            }
        }

        /// <summary>
        /// Holds a single int category that defaults to 0, with no constructor and no range check.
        /// </summary>
        internal class Classification
        {
            private int category;

            public int Category
            {
                get => category;
                set => category = value;
            }
        }
    }
}
