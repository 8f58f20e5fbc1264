/*
 * Defines plain data holders for a genealogy model: a person, a family union, the relation records
 * that link them, and the events, ordinances, addresses, dates and times attached to them. Links
 * between records are plain strings (family, person, child and sibling ids) rather than object
 * references, and nothing here checks that a referenced id exists or is unique. Every list and
 * nested object is created when its owner is constructed and exposed only through a getter, so
 * callers fill it in place rather than replacing it. No member validates, parses or copies values.
 */
using System;
using System.Collections.Generic;
using System.Windows.Documents;

namespace Genealogy2
{
    /// <summary>
    /// Holds the data classes for a person, a family and their events
    /// </summary>
    internal class FamilyTree2
    {
        /// <summary>
        /// The outer class holds no state of its own, so this constructor has nothing to set up;
        /// the nested classes are created directly and do not depend on an instance of it.
        /// </summary>
        public FamilyTree2()
        {

        }

        /// <summary>
        /// A Person
        /// </summary>
        internal class Person2
        {
            /// <summary>
            /// Starts as null and stays so until the Id setter runs; no other member assigns it.
            /// </summary>
            string id;

            /// <summary>
            /// Created eagerly, so Facts is never null; callers add events to the returned list,
            /// and the same instance is returned each time.
            /// </summary>
            List<Event> facts = new List<Event>();
            /// <summary>
            /// Each relation object is created empty, with a null family or sibling id, and has no
            /// setter. A person therefore holds exactly one child, spouse and sibling relation,
            /// filled in through the existing object.
            /// </summary>
            ChildRelation child = new ChildRelation();
            SpouseRelation spouse = new SpouseRelation();
            SiblingRelation sibling = new SiblingRelation();

            List<string> names = new List<string>();
            string title;
            string description;
            List<string> notes = new List<string>();
            /// <summary>
            /// Created eagerly, so Sex is never null, but its code stays null until SetSexCode is
            /// called.
            /// </summary>
            Gender sex = new Gender();
            /// <summary>
            /// Returned as-is by GetOrdinances, so changes to that list change this person.
            /// </summary>
            List<Ordinance> Ordinances = new List<Ordinance>();
            List<Address> addresses = new List<Address>();

            /// <summary>
            /// Defaults to false, and GetIsConfirmed and SetIsConfirmed are the only members that
            /// read or write it.
            /// </summary>
            bool living;
            /// <summary>
            /// The setter accepts any value, including null or an id already used by another
            /// person.
            /// </summary>
            public string Id
            {
                get { return this.id; }
                set
                {
                    id = value;
                }
            }
            public SpouseRelation Spouse
            {
                get { return this.spouse; }
            }
            public ChildRelation Child
            {
                get { return this.child; }
            }
            public SiblingRelation Sibling
            {
                get { return this.sibling; }
            }
            public List<string> Names
            {
                get { return this.names; }
            }
            public string Title
            {
                get { return this.title; }
                set
                {
                    this.title = value;
                }
            }
            /// <summary>
            /// The label of the Person.
            /// </summary>
            public string GetLabel()
            {
                // Returns the description field, which is null until SetLabel has been called.
                return this.description;
            }
            public void SetLabel(string value)
            {
                this.description = value;
            }
            public List<string> Notes
            {
                get { return this.notes; }
            }
            public Gender Sex
            {
                get { return this.sex; }
            }

            /// <summary>
            /// The list of Events of the Person.
            /// </summary>
            public List<Event> Facts
            {
                get { return this.facts; }
            }
            /// <summary>
            /// The list of Ordinances of the Person.
            /// </summary>
            public List<Ordinance> GetOrdinances()
            {
                // Returns the live list, not a copy, so adding to the result adds to this person.
                return this.Ordinances;
            }
            /// <summary>
            /// The list of Addresses of the Person.
            /// </summary>
            public List<Address> GetAddresses()
            {
                return this.addresses;
            }
            public bool GetIsConfirmed()
            {
                return this.living;
            }
            public void SetIsConfirmed(bool value)
            {
                this.living = value;
            }
        }
        /// <summary>
        /// A Spouse
        /// </summary>
        internal class SpouseRelation
        {
            /// <summary>
            /// Null until set; this string is the only link from a spouse relation to a family.
            /// </summary>
            string family;
            public string Family
            {
                get { return this.family; }
                set
                {
                    this.family = value;
                }
            }
        }
        /// <summary>
        /// A Child
        /// </summary>
        internal class ChildRelation
        {
            string family;
            /// <summary>
            /// Both flags default to false and are set independently, so a relation can be active,
            /// preferred, both or neither.
            /// </summary>
            bool isActive;
            bool isPreferred;
            public string Family
            {
                get { return this.family; }
                set
                {
                    this.family = value;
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
            public bool GetIsPreferred()
            {
                return this.isPreferred;
            }
            public void SetIsPreferred(bool value)
            {
                this.isPreferred = value;
            }
        }
        /// <summary>
        /// A Sibling
        /// </summary>
        internal class SiblingRelation
        {
            /// <summary>
            /// Null until SetSiblingId is called; stored exactly as given.
            /// </summary>
            string siblingId;
            public string GetSiblingId()
            {
                return this.siblingId;
            }
            public void SetSiblingId(string value)
            {
                this.siblingId = value;
            }
        }
        /// <summary>
        /// A Sex
        /// </summary>
        internal class Gender
        {
            /// <summary>
            /// Holds the code as a free string; the setter does not restrict it to any fixed set of
            /// values.
            /// </summary>
            string sex;
            public string GetSexCode()
            {
                return this.sex;
            }
            public void SetSexCode(string value)
            {
                this.sex = value;
            }
        }
        /// <summary>
        /// A Correspondence
        /// </summary>
        internal class Correspondence
        {
            /// <summary>
            /// All strings here are null until set; the notes list and address are created eagerly
            /// and exposed only through getters.
            /// </summary>
            string title;
            string source;
            string destination;
            List<string> notes = new List<string>();
            /// <summary>
            /// A fresh, empty Address, so Address is never null even when no address details are
            /// known.
            /// </summary>
            Address address = new Address();
            public string GetTitle()
            {
                return this.title;
            }
            public void SetTitle(string value)
            {
                this.title = value;
            }
            public string Source
            {
                get { return this.source; }
                set
                {
                    this.source = value;
                }
            }
            public string Destination
            {
                get { return this.destination; }
                set
                {
                    this.destination = value;
                }
            }
            public List<string> Notes
            {
                get { return this.notes; }
            }
            public Address Address
            {
                get { return this.address; }
            }
        }
        /// <summary>
        /// A Family
        /// </summary>
        internal class FamilyUnion
        {
            /// <summary>
            /// Null until the Id setter runs; no check against other families' ids.
            /// </summary>
            string id;
            List<Event> facts = new List<Event>();
            List<Ordinance> ordinances = new List<Ordinance>();
            /// <summary>
            /// Both partners are created eagerly, so a missing partner shows up as a null Person
            /// string, not as a null Husband or Wife.
            /// </summary>
            Partner2 husband = new Partner2();
            Partner2 wife = new Partner2();
            /// <summary>
            /// A single child reference created eagerly; its child id is null until SetChildId is
            /// called.
            /// </summary>
            ChildReference child = new ChildReference();
            List<string> notes = new List<string>();
            /// <summary>
            /// Defaults to false, so a new family counts as married until NotMarried is set to
            /// true.
            /// </summary>
            bool notMarried;
            public string Id
            {
                get { return this.id; }
                set
                {
                    id = value;
                }
            }
            public List<Event> Facts
            {
                get { return this.facts; }
            }
            public List<Ordinance> GetOrdinances()
            {
                return this.ordinances;
            }
            public Partner2 Husband
            {
                get { return this.husband; }
            }
            public Partner2 Wife
            {
                get { return this.wife; }
            }
            public ChildReference Child
            {
                get { return this.child; }
            }
            public List<string> Notes
            {
                get { return this.notes; }
            }
            public bool NotMarried
            {
                get { return this.notMarried; }
                set
                {
                    this.notMarried = value;
                }
            }
        }
        /// <summary>
        /// A Child of a Family
        /// </summary>
        internal class ChildReference
        {
            /// <summary>
            /// Null until SetChildId; the value is stored without any lookup.
            /// </summary>
            string childId;
            public string GetChildId()
            {
                return this.childId;
            }
            public void SetChildId(string value)
            {
                this.childId = value;
            }
        }
        /// <summary>
        /// A Partner of a Family
        /// </summary>
        internal class Partner2
        {
            /// <summary>
            /// Both start as null; Person is a property while the relation name uses a Get/Set
            /// method pair, but both only store and return the value.
            /// </summary>
            string person;
            string relationName;
            public string Person
            {
                get { return this.person; }
                set
                {
                    this.person = value;
                }
            }
            public string GetRelationName()
            {
                return this.relationName;
            }
            public void SetRelationName(string value)
            {
                this.relationName = value;
            }
        }
        /// <summary>
        /// An Address
        /// </summary>
        internal class Address
        {
            /// <summary>
            /// Every field is null until set; some are exposed as properties and others as Get/Set
            /// method pairs, and both forms only store and return the string.
            /// </summary>
            string details;
            string address1;
            string address2;
            string city;
            string state;
            string postalCode;
            string phone;
            string country;
            public string Details
            {
                get { return this.details; }
                set
                {
                    this.details = value;
                }
            }
            public string Address1
            {
                get { return this.address1; }
                set
                {
                    this.address1 = value;
                }
            }
            public string Address2
            {
                get { return this.address2; }
                set
                {
                    this.address2 = value;
                }
            }
            public string GetCity()
            {
                return this.city;
            }
            public void SetCity(string value)
            {
                this.city = value;
            }
            public string GetState()
            {
                return this.state;
            }
            public void SetState(string value)
            {
                this.state = value;
            }
            public string GetPostalCode()
            {
                return this.postalCode;
            }
            public void SetPostalCode(string value)
            {
                this.postalCode = value;
            }
            public string Phone
            {
                get { return this.phone; }
                set
                {
                    this.phone = value;
                }
            }
            public string GetCountry()
            {
                return this.country;
            }
            public void SetCountry(string value)
            {
                this.country = value;
            }
        }
        /// <summary>
        /// An Event
        /// </summary>
        internal class Event
        {
            /// <summary>
            /// Tag, type, details, label and place are null until set, and isFamily defaults to
            /// false.
            /// </summary>
            string tag;
            string type;
            string details;
            /// <summary>
            /// Date and Time wrappers are created eagerly and have no setters, so their text is
            /// written through Date.SetDateText and Time.SetTimeText on these instances.
            /// </summary>
            Date date = new Date();
            string label;
            Time time = new Time();
            string place;
            /// <summary>
            /// Created eagerly and exposed through a getter only, so callers add notes to this
            /// instance.
            /// </summary>
            List<string> notes = new List<string>();
            bool isFamily;
            public string Tag
            {
                get { return this.tag; }
                set
                {
                    this.tag = value;
                }
            }
            public string Type
            {
                get { return this.type; }
                set
                {
                    this.type = value;
                }
            }
            public string Details
            {
                get { return this.details; }
                set
                {
                    this.details = value;
                }
            }
            public Date Date
            {
                get { return this.date; }
            }
            public string GetLabel()
            {
                return this.label;
            }
            public void SetLabel(string value)
            {
                this.label = value;
            }
            public Time Time
            {
                get { return this.time; }
            }
            public string Place
            {
                get { return this.place; }
                set
                {
                    this.place = value;
                }
            }
            public List<string> Notes
            {
                get { return this.notes; }
            }
            public bool IsFamily
            {
                get { return this.isFamily; }
                set
                {
                    this.isFamily = value;
                }
            }
        }
        /// <summary>
        /// An Ordinance
        /// </summary>
        internal class Ordinance
        {
            /// <summary>
            /// Has the same Date, Time, Place and IsFamily shape as Event, plus a temple string;
            /// all strings are null until set.
            /// </summary>
            string tag;
            /// <summary>
            /// Created eagerly, so Date and Time are never null, though their text is null until
            /// set.
            /// </summary>
            Date date = new Date();
            Time time = new Time();
            string place;
            string temple;
            bool isFamily;
            public string Tag
            {
                get { return this.tag; }
                set
                {
                    this.tag = value;
                }
            }
            public Date Date
            {
                get { return this.date; }
            }
            public Time Time
            {
                get { return this.time; }
            }
            public string Place
            {
                get { return this.place; }
                set
                {
                    this.place = value;
                }
            }
            public string Temple
            {
                get { return this.temple; }
                set
                {
                    this.temple = value;
                }
            }
            public bool IsFamily
            {
                get { return this.isFamily; }
                set
                {
                    this.isFamily = value;
                }
            }
        }
        /// <summary>
        /// A Date
        /// </summary>
        internal class Date
        {
            /// <summary>
            /// Kept as free text with no parsing or format check, so a value such as an approximate
            /// or partial date is returned exactly as stored.
            /// </summary>
            string dateText;
            public string GetDateText()
            {
                return this.dateText;
            }
            public void SetDateText(string value)
            {
                this.dateText = value;
            }
        }
        /// <summary>
        /// A Time
        /// </summary>
        internal class Time
        {
            /// <summary>
            /// Same free-text rule as Date: the setter stores the string unchanged, and the getter
            /// returns null until it has been set.
            /// </summary>
            string timeText;
            public string GetTimeText()
            {
                return this.timeText;
            }
            public void SetTimeText(string value)
            {
                this.timeText = value;
            }
        }
    }
}
