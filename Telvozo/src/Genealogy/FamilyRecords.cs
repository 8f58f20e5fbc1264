/*
 * Plain in-memory holders for genealogy records: people, families, the events and facts attached
 * to them, and the addresses, dates and times those carry. A Person2 or Family2 owns its events,
 * facts, links and note lists, and each record creates these nested objects when it is
 * constructed. They are exposed only through getters or get-only properties, so callers fill them
 * in place and never replace them, and they are never null. Parents and spouses are referenced by
 * string values rather than by object references. No validation or logic runs beyond storing and
 * returning values.
 */
using System.Collections.Generic;
using Localization3;

namespace Genealogy
{
    /// <summary>
    /// Only a container for the nested record types below, with no members of its own.
    /// </summary>
    internal class FamilyRecords
    {
        /// <summary>
        /// A labelled record with notes and a single address, both created up front so callers can
        /// add to them directly.
        /// </summary>
        internal class Profile
        {
            private string _label;

            public string GetLabel()
            {
                return _label;
            }

            public void SetLabel(string value)
            {
                _label = value;
            }

            public List<string> Notes { get; } = new List<string>();
            public Address Address { get; } = new Address();
        }

        /// <summary>
        /// One individual, with the birth and death events and the father and mother links always
        /// present.
        /// </summary>
        internal class Person2
        {
            private string _primaryName;
            private bool _isLiving;
            /// <summary>
            /// Both parent links are readonly and exist from construction, so a missing parent
            /// shows up as a null ParentLink.Parent, not as a null link.
            /// </summary>
            private readonly ParentLink _fatherLink = new ParentLink();
            private readonly ParentLink _motherLink = new ParentLink();
            private readonly List<Fact2> _facts = new List<Fact2>();

            /// <summary>
            /// Id is a settable string with no uniqueness or format check here.
            /// </summary>
            public string Id { get; set; }

            /// <summary>
            /// Birth and Death get the fixed tags "BIRT" and "DEAT" when constructed, while their
            /// Date, Place and other fields start unset.
            /// </summary>
            public Event Birth { get; } = new Event { Tag = "BIRT" };
            public Event Death { get; } = new Event { Tag = "DEAT" };

            public ParentLink GetFatherLink()
            {
                return _fatherLink;
            }

            public ParentLink GetMotherLink()
            {
                return _motherLink;
            }

            public string GetPrimaryName()
            {
                return _primaryName;
            }

            public void SetPrimaryName(string value)
            {
                _primaryName = value;
            }

            /// <summary>
            /// Names is kept apart from the single primary name, and nothing here keeps the two in
            /// step.
            /// </summary>
            public List<string> Names { get; } = new List<string>();
            public List<string> Notes { get; } = new List<string>();
            /// <summary>
            /// Sex is typed as DateQualifier, so its value is read and written through GetQualifier
            /// and SetQualifier.
            /// </summary>
            public DateQualifier Sex { get; } = new DateQualifier();

            /// <summary>
            /// Events holds any further events and starts empty, separate from Birth and Death.
            /// </summary>
            public List<Event> Events { get; } = new List<Event>();

            public List<Fact2> GetFacts()
            {
                return _facts;
            }

            public bool GetIsLiving()
            {
                return _isLiving;
            }

            public void SetIsLiving(bool value)
            {
                _isLiving = value;
            }
        }

        /// <summary>
        /// A couple record that names its spouses by string and holds marriage, divorce and fact
        /// data.
        /// </summary>
        internal class Family2
        {
            private readonly List<Fact2> _facts = new List<Fact2>();
            private bool _isActive;

            public string Id { get; set; }

            public List<Fact2> GetFacts()
            {
                return _facts;
            }

            /// <summary>
            /// Husband and Wife are plain strings and may be null, since no person object is
            /// linked.
            /// </summary>
            public string Husband { get; set; }
            public string Wife { get; set; }
            public List<string> Notes { get; } = new List<string>();
            /// <summary>
            /// Marriage and Divorce take their tags from StringTable.cwao when each Family2 is
            /// constructed, unlike the literal tags used in Person2.
            /// </summary>
            public Event Marriage { get; } = new Event { Tag = (string)StringTable.cwao(39118) };
            public Event Divorce { get; } = new Event { Tag = (string)StringTable.cwao(39130) };

            public bool GetIsActive()
            {
                return _isActive;
            }

            public void SetIsActive(bool value)
            {
                _isActive = value;
            }
        }

        /// <summary>
        /// Link from a person to one parent, with a flag saying whether it is the primary link.
        /// </summary>
        internal class ParentLink
        {
            private bool _isPrimary;

            public string Parent { get; set; }

            public bool GetIsPrimary()
            {
                return _isPrimary;
            }

            public void SetIsPrimary(bool value)
            {
                _isPrimary = value;
            }
        }

        /// <summary>
        /// Postal address with a free-text Details field and separate lines and parts, plus notes
        /// and a date range.
        /// </summary>
        internal class Address
        {
            private string _city;
            private string _region;
            private string _postalCode;
            private string _country;
            /// <summary>
            /// The start date is exposed only through GetStartDate and EndDate only as a get-only
            /// property, so both always exist and are changed through their SetText methods.
            /// </summary>
            private readonly Date _startDate = new Date();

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

            public string GetRegion()
            {
                return _region;
            }

            public void SetRegion(string value)
            {
                _region = value;
            }

            public string GetPostalCode()
            {
                return _postalCode;
            }

            public void SetPostalCode(string value)
            {
                _postalCode = value;
            }

            public string Phone { get; set; }

            public string GetCountry()
            {
                return _country;
            }

            public void SetCountry(string value)
            {
                _country = value;
            }

            public List<string> Notes { get; } = new List<string>();

            public Date GetStartDate()
            {
                return _startDate;
            }

            public Date EndDate { get; } = new Date();
        }

        /// <summary>
        /// A dated event, where Date, DateDescriptor and Time are always present and the text
        /// fields start null.
        /// </summary>
        internal class Event
        {
            private string _description;

            public string Tag { get; set; }
            public string Type { get; set; }
            public Date Date { get; } = new Date();
            public DateQualifier DateDescriptor { get; } = new DateQualifier();
            public Time Time { get; } = new Time();
            public string Place { get; set; }
            public List<string> Notes { get; } = new List<string>();
            /// <summary>
            /// IsFamily is only stored here and is not checked against the object that owns the
            /// event.
            /// </summary>
            public bool IsFamily { get; set; }

            public string GetDescription()
            {
                return _description;
            }

            public void SetDescription(string value)
            {
                _description = value;
            }
        }

        /// <summary>
        /// A tagged fact with a date range, notes and addresses.
        /// </summary>
        internal class Fact2
        {
            private readonly Date _startDate = new Date();
            /// <summary>
            /// The addresses list and the single Address property below are independent, and
            /// nothing copies data between them.
            /// </summary>
            private readonly List<Address> _addresses = new List<Address>();

            public string Tag { get; set; }
            public string Type { get; set; }
            public string Details { get; set; }

            public Date GetStartDate()
            {
                return _startDate;
            }

            public Date EndDate { get; } = new Date();
            public List<string> Notes { get; } = new List<string>();

            public List<Address> GetAddresses()
            {
                return _addresses;
            }

            public Address Address { get; } = new Address();
            public bool IsFamily { get; set; }
            public string TagType { get; set; }
        }

        /// <summary>
        /// Date keeps its value as free text, so no parsing or range check happens on SetText.
        /// </summary>
        internal class Date
        {
            private string _text;

            public string GetText()
            {
                return _text;
            }

            public void SetText(string value)
            {
                _text = value;
            }
        }

        /// <summary>
        /// Time stores free text in the same way as Date.
        /// </summary>
        internal class Time
        {
            private string _text;

            public string GetText()
            {
                return _text;
            }

            public void SetText(string value)
            {
                _text = value;
            }
        }

        /// <summary>
        /// Holds one qualifier string, used both for an event's DateDescriptor and for Person2.Sex.
        /// </summary>
        internal class DateQualifier
        {
            private string _qualifier;

            public string GetQualifier()
            {
                return _qualifier;
            }

            public void SetQualifier(string value)
            {
                _qualifier = value;
            }
        }
    }
}
