/*
 * Builds a set of static lookup tables, once per process, that map text keys to small descriptor
 * objects. Each descriptor holds an enum value saying how the key is to be treated, plus a level,
 * an order and an optional extra tag string. Every key and extra tag is fetched by integer id
 * through LookupString, so the table contents depend on the string table behind that call. The
 * static constructor fills all fourteen dictionaries through the private Create helpers, which
 * adjust some entries through the object-typed setter methods. Callers reach the tables through
 * the Get...Fields methods, which return the shared dictionary instances themselves, so a change
 * one caller makes to a table or an entry is seen by every other caller.
 */
using System;
using System.Collections.Generic;

namespace Gedcom5Tags // not Gedcom5: that name is the class Gedcom2.Gedcom5 the GEDCOM 5 readers use
{
    internal partial class TagDefinitions
    {
        /// <summary>
        /// A mutable descriptor for one key: the enum value it maps to, an optional tag string, and
        /// a level and an order that both start at 1. Nothing here checks ranges, so level and
        /// order accept any int.
        /// </summary>
        internal class TagValue<T>
        {
            /// <summary>
            /// Stays default(T) until SetValue runs. For these enums that is the member numbered 0,
            /// so an entry built without SetValue reads as, for example, FamilyField.Header.
            /// </summary>
            private T currentValue;

            /// <summary>
            /// Stays null unless one of the CreateTagged helpers sets it, and most entries in the
            /// tables keep it null.
            /// </summary>
            private string tag;

            private int level;

            private int order;

            /// <summary>
            /// Calls Startup.Bootstrapper.cwdq before setting the defaults, so every descriptor
            /// goes through that call first. CreateRecord and SetPhoneLevel later lower level and
            /// order to 0 for the entries that need it.
            /// </summary>
            public TagValue()
            {
                Startup.Bootstrapper.cwdq();
                level = 1;
                order = 1;
            }

            internal T GetValue()
            {
                return currentValue;
            }

            internal void SetValue(T newValue)
            {
                currentValue = newValue;
            }

            internal string Tag
            {
                get
                {
                    return tag;
                }
                set
                {
                    tag = value;
                }
            }

            internal int GetLevel()
            {
                return level;
            }

            internal void SetLevel(int newLevel)
            {
                level = newLevel;
            }

            internal int GetOrder()
            {
                return order;
            }

            internal void SetOrder(int newOrder)
            {
                order = newOrder;
            }
        }

        /// <summary>
        /// The enums up to EventPart give each member an explicit number, so inserting a member
        /// does not shift the values of existing ones.
        /// </summary>
        internal enum FamilyField
        {
            Header = 0,
            Individual = 1,
            Submitter = 2,
            Family = 3
        }

        internal enum SourceField
        {
            Title = 0,
            Note = 1,
            System = 2,
            Source = 3,
            Link = 4,
            Author = 5
        }

        internal enum IndividualField
        {
            Name = 0,
            Sex = 1,
            Event = 2,
            Attribute = 3,
            Source = 4,
            Alias = 5,
            Family = 6,
            ParentFamily = 7,
            Note = 8,
            Address = 9,
            Title = 10,
            Id = 11
        }

        internal enum FamilyLink
        {
            Husband = 0,
            Wife = 1,
            Child = 2,
            Event = 3,
            Source = 4,
            Note = 5,
            Media = 6
        }

        internal enum SourceLink
        {
            Source = 0,
            Link = 1
        }

        internal enum AddressField
        {
            Name = 0,
            Address = 1,
            Note = 2
        }

        internal enum PhoneField
        {
            Home = 0,
            Work = 1,
            Mobile = 2,
            Fax = 3,
            Email = 4,
            Website = 5,
            Phone = 6
        }

        internal enum EventField
        {
            Type = 0,
            Date = 1,
            Time = 2,
            Place = 3,
            Note = 4,
            Property = 5,
            DateDescriptor = 6
        }

        internal enum EventPart
        {
            Date = 0,
            Time = 1,
            Place = 2,
            Period = 3
        }

        /// <summary>
        /// The enums from here on have no explicit numbers, so their members are numbered from 0 in
        /// declaration order. Reordering them changes their values and also which member an unset
        /// TagValue reports.
        /// </summary>
        internal enum RefKind
        {
            Head,
            Source
        }

        internal enum LinkKind
        {
            Head,
            Note
        }

        internal enum ContactKind
        {
            Head,
            Title
        }

        internal enum MarriageKind
        {
            Street,
            City,
            Zip
        }

        internal enum ParentKind
        {
            ParentRelation
        }

        /// <summary>
        /// Each table is readonly and assigned only in the static constructor, so the reference
        /// never changes. The contents stay mutable because the getters return the dictionary
        /// itself.
        /// </summary>
        private static readonly Dictionary<string, TagValue<FamilyField>> headerFields;

        private static readonly Dictionary<string, TagValue<IndividualField>> individualFields;

        private static readonly Dictionary<string, TagValue<FamilyLink>> familyFields;

        private static readonly Dictionary<string, TagValue<SourceField>> sourceFields;

        private static readonly Dictionary<string, TagValue<SourceLink>> sourceLinkFields;

        private static readonly Dictionary<string, TagValue<RefKind>> refFields;

        private static readonly Dictionary<string, TagValue<LinkKind>> linkFields;

        private static readonly Dictionary<string, TagValue<ContactKind>> contactFields;

        private static readonly Dictionary<string, TagValue<AddressField>> addressFields;

        private static readonly Dictionary<string, TagValue<PhoneField>> phoneFields;

        private static readonly Dictionary<string, TagValue<EventField>> eventFields;

        private static readonly Dictionary<string, TagValue<MarriageKind>> marriageFields;

        private static readonly Dictionary<string, TagValue<ParentKind>> parentFields;

        private static readonly Dictionary<string, TagValue<EventPart>> eventPartFields;

        /// <summary>
        /// Returns the live shared table, not a copy. If building any table throws in the static
        /// constructor, every later access to this type throws TypeInitializationException instead.
        /// </summary>
        internal static Dictionary<string, TagValue<FamilyField>> GetHeaderFields()
        {
            return headerFields;
        }

        internal static Dictionary<string, TagValue<IndividualField>> GetIndividualFields()
        {
            return individualFields;
        }

        internal static Dictionary<string, TagValue<FamilyLink>> GetFamilyFields()
        {
            return familyFields;
        }

        internal static Dictionary<string, TagValue<SourceField>> GetSourceFields()
        {
            return sourceFields;
        }

        internal static Dictionary<string, TagValue<SourceLink>> GetSourceLinkFields()
        {
            return sourceLinkFields;
        }

        internal static Dictionary<string, TagValue<RefKind>> GetRefFields()
        {
            return refFields;
        }

        internal static Dictionary<string, TagValue<LinkKind>> GetLinkFields()
        {
            return linkFields;
        }

        internal static Dictionary<string, TagValue<ContactKind>> GetContactFields()
        {
            return contactFields;
        }

        internal static Dictionary<string, TagValue<AddressField>> GetAddressFields()
        {
            return addressFields;
        }

        internal static Dictionary<string, TagValue<PhoneField>> GetPhoneFields()
        {
            return phoneFields;
        }

        internal static Dictionary<string, TagValue<EventField>> GetEventFields()
        {
            return eventFields;
        }

        internal static Dictionary<string, TagValue<MarriageKind>> GetMarriageFields()
        {
            return marriageFields;
        }

        internal static Dictionary<string, TagValue<ParentKind>> GetParentFields()
        {
            return parentFields;
        }

        internal static Dictionary<string, TagValue<EventPart>> GetEventPartFields()
        {
            return eventPartFields;
        }

        /// <summary>
        /// Only makes the cwdq call. All table state is static and is already built before this
        /// body runs, because the static constructor runs ahead of the first instance.
        /// </summary>
        public TagDefinitions()
        {
            Startup.Bootstrapper.cwdq();
        }

        /// <summary>
        /// Runs once, before the first use of the type, and makes the cwdq call before any
        /// LookupString use. Each collection initializer calls Add per entry, so if two ids in one
        /// table resolve to equal strings, or one resolves to null, Add throws and the type becomes
        /// unusable.
        /// </summary>
        static TagDefinitions()
        {
            Startup.Bootstrapper.cwdq();

            // All five record-level entries go through CreateRecord, so each has level 0 and order
            // 0 rather than the default 1. Two different keys map to FamilyField.Family.
            headerFields = new Dictionary<string, TagValue<FamilyField>>
            {
                { Key(45880), CreateRecord(FamilyField.Submitter) },
                { Key(45916), CreateRecord(FamilyField.Family) },
                { Key(97700), CreateRecord(FamilyField.Family) },
                { Key(45868), CreateRecord(FamilyField.Header) },
                { Key(97712), CreateRecord(FamilyField.Individual) }
            };

            // Several values are reachable from more than one key: Alias, Family, Note, Id and
            // Attribute have two keys each, and Event has three. The three Source entries differ
            // only in the extra tag string attached by CreateTagged, which lets a caller tell them
            // apart after lookup; one Event entry is tagged the same way.
            individualFields = new Dictionary<string, TagValue<IndividualField>>
            {
                { Key(45998), Create(IndividualField.Sex) },
                { Key(46008), Create(IndividualField.Name) },
                { Key(39646), Create(IndividualField.Title) },
                { Key(46020), Create(IndividualField.Alias) },
                { Key(46418), Create(IndividualField.Alias) },
                { Key(46032), Create(IndividualField.Family) },
                { Key(97700), Create(IndividualField.Family) },
                { Key(97722), Create(IndividualField.ParentFamily) },
                { Key(45926), Create(IndividualField.Note) },
                { Key(93088), Create(IndividualField.Note) },
                { Key(97734), CreateTagged(IndividualField.Source, 57816) },
                { Key(97746), CreateTagged(IndividualField.Source, 57840) },
                { Key(97758), CreateTagged(IndividualField.Source, 43582) },
                { Key(97770), Create(IndividualField.Id) },
                { Key(53958), Create(IndividualField.Id) },
                { Key(37490), Create(IndividualField.Address) },
                { Key(37236), Create(IndividualField.Event) },
                { Key(37248), Create(IndividualField.Attribute) },
                { Key(39608), Create(IndividualField.Attribute) },
                { Key(97780), CreateTagged(IndividualField.Event, 39526) },
                { Key(38572), Create(IndividualField.Event) }
            };

            // Key ids 45926 and 93088 map to Note here, as they do in the individual, source,
            // address and event tables. Key id 97758 maps to Source here and in individualFields,
            // but each table attaches a different extra tag.
            familyFields = new Dictionary<string, TagValue<FamilyLink>>
            {
                { Key(43658), Create(FamilyLink.Husband) },
                { Key(43646), Create(FamilyLink.Wife) },
                { Key(44630), Create(FamilyLink.Child) },
                { Key(97792), CreateTagged(FamilyLink.Event, 39130) },
                { Key(39118), Create(FamilyLink.Event) },
                { Key(97758), CreateTagged(FamilyLink.Source, 57978) },
                { Key(45926), Create(FamilyLink.Note) },
                { Key(93088), Create(FamilyLink.Note) },
                { Key(97804), Create(FamilyLink.Media) },
                { Key(97816), Create(FamilyLink.Media) }
            };

            // Four keys collapse to Author and two to Title. Key id 46008 yields Title here but
            // Name in the individual and address tables, so what a key means depends on which
            // table the caller consults.
            sourceFields = new Dictionary<string, TagValue<SourceField>>
            {
                { Key(97828), Create(SourceField.Author) },
                { Key(97840), Create(SourceField.Author) },
                { Key(97852), Create(SourceField.Author) },
                { Key(97864), Create(SourceField.Author) },
                { Key(45974), Create(SourceField.Title) },
                { Key(46008), Create(SourceField.Title) },
                { Key(45926), Create(SourceField.Note) },
                { Key(93088), Create(SourceField.Note) },
                { Key(97876), Create(SourceField.System) },
                { Key(45892), Create(SourceField.Source) },
                { Key(46220), Create(SourceField.Link) }
            };

            // Uses the same two key ids as the Source and Link entries of sourceFields, mapped to
            // the parallel SourceLink members.
            sourceLinkFields = new Dictionary<string, TagValue<SourceLink>>
            {
                { Key(45892), Create(SourceLink.Source) },
                { Key(46220), Create(SourceLink.Link) }
            };

            // This table and the next two share key ids 97770 and 53958, which map to each table's
            // Head member, and each adds one key of its own.
            refFields = new Dictionary<string, TagValue<RefKind>>
            {
                { Key(97770), Create(RefKind.Head) },
                { Key(53958), Create(RefKind.Head) },
                { Key(97888), Create(RefKind.Source) }
            };

            linkFields = new Dictionary<string, TagValue<LinkKind>>
            {
                { Key(97770), Create(LinkKind.Head) },
                { Key(53958), Create(LinkKind.Head) },
                { Key(97900), Create(LinkKind.Note) }
            };

            contactFields = new Dictionary<string, TagValue<ContactKind>>
            {
                { Key(97770), Create(ContactKind.Head) },
                { Key(53958), Create(ContactKind.Head) },
                { Key(97912), Create(ContactKind.Title) }
            };

            addressFields = new Dictionary<string, TagValue<AddressField>>
            {
                { Key(46008), Create(AddressField.Name) },
                { Key(37490), Create(AddressField.Address) },
                { Key(45926), Create(AddressField.Note) },
                { Key(93088), Create(AddressField.Note) }
            };

            // Built before the dictionary so that its level can be set to 0 first. Of the seven
            // phone entries, it is the only one not left at level 1.
            TagValue<PhoneField> phone = Create(PhoneField.Phone);
            SetPhoneLevel(phone, 0);
            phoneFields = new Dictionary<string, TagValue<PhoneField>>
            {
                { Key(46810), Create(PhoneField.Home) },
                { Key(46822), Create(PhoneField.Work) },
                { Key(46834), Create(PhoneField.Mobile) },
                { Key(46846), Create(PhoneField.Fax) },
                { Key(46858), Create(PhoneField.Email) },
                { Key(46870), Create(PhoneField.Website) },
                { Key(37512), phone }
            };

            // Property is the only tagged entry in this table. The Date, Time and Place keys reuse
            // the key ids found in eventPartFields.
            eventFields = new Dictionary<string, TagValue<EventField>>
            {
                { Key(46938), Create(EventField.Type) },
                { Key(46232), Create(EventField.Date) },
                { Key(47150), Create(EventField.Time) },
                { Key(46430), Create(EventField.Place) },
                { Key(45926), Create(EventField.Note) },
                { Key(93088), Create(EventField.Note) },
                { Key(97922), CreateTagged(EventField.Property, 97444) },
                { Key(97934), Create(EventField.DateDescriptor) }
            };

            // Each of the three MarriageKind members has exactly two keys. The Street pair is the
            // same 97770/53958 pair used by the ref, link, contact and parent tables.
            marriageFields = new Dictionary<string, TagValue<MarriageKind>>
            {
                { Key(97770), Create(MarriageKind.Street) },
                { Key(53958), Create(MarriageKind.Street) },
                { Key(97946), Create(MarriageKind.City) },
                { Key(97958), Create(MarriageKind.City) },
                { Key(97970), Create(MarriageKind.Zip) },
                { Key(97982), Create(MarriageKind.Zip) }
            };

            // Both keys map to the single ParentKind member, so a lookup here only tells the
            // caller whether the key is present.
            parentFields = new Dictionary<string, TagValue<ParentKind>>
            {
                { Key(97770), Create(ParentKind.ParentRelation) },
                { Key(53958), Create(ParentKind.ParentRelation) }
            };

            // Shares the Date, Time and Place key ids with eventFields and adds one key for
            // Period.
            eventPartFields = new Dictionary<string, TagValue<EventPart>>
            {
                { Key(46232), Create(EventPart.Date) },
                { Key(47150), Create(EventPart.Time) },
                { Key(46430), Create(EventPart.Place) },
                { Key(54514), Create(EventPart.Period) }
            };
        }

        /// <summary>
        /// Turns a string-table id into a dictionary key. The cast throws InvalidCastException if
        /// LookupString returns anything other than a string, and lets a null through, which Add
        /// then rejects.
        /// </summary>
        private static string Key(int id)
        {
            return (string)LookupString(id);
        }

        /// <summary>
        /// The base for every entry: a new TagValue whose value is set to field, with level 1,
        /// order 1 and a null tag.
        /// </summary>
        private static TagValue<T> Create<T>(T field)
        {
            TagValue<T> entry = new TagValue<T>();
            entry.SetValue(field);
            return entry;
        }

        /// <summary>
        /// Example: for CreateRecord(FamilyField.Submitter), Create gives value Submitter (2) with
        /// level 1 and order 1. Both are then dropped to 0, leaving value 2, level 0 and order 0.
        /// </summary>
        private static TagValue<FamilyField> CreateRecord(FamilyField field)
        {
            TagValue<FamilyField> entry = Create(field);
            SetEntryLevel(entry, 0);
            SetEntryOrder(entry, 0);
            return entry;
        }

        /// <summary>
        /// The three CreateTagged overloads differ only in the enum type and in which object-typed
        /// setter they call, and that setter must match the entry's type or its cast throws. The
        /// tag id goes through LookupString rather than Key, and the cast to string happens inside
        /// the setter.
        /// </summary>
        private static TagValue<IndividualField> CreateTagged(IndividualField field, int tagId)
        {
            TagValue<IndividualField> entry = Create(field);
            SetIndividualTag(entry, LookupString(tagId));
            return entry;
        }

        private static TagValue<FamilyLink> CreateTagged(FamilyLink field, int tagId)
        {
            TagValue<FamilyLink> entry = Create(field);
            SetFamilyTag(entry, LookupString(tagId));
            return entry;
        }

        private static TagValue<EventField> CreateTagged(EventField field, int tagId)
        {
            TagValue<EventField> entry = Create(field);
            SetEventTag(entry, LookupString(tagId));
            return entry;
        }

        /// <summary>
        /// Key and the CreateTagged overloads all reach the string table through here. It returns
        /// the result of cwao as object and leaves the cast to the caller.
        /// </summary>
        internal static object LookupString(int id)
        {
            return Localization3.StringTable.cwao(id);
        }

        /// <summary>
        /// These setters take object and cast it to one specific TagValue type, so SetEntryLevel
        /// and SetEntryOrder accept only TagValue&lt;FamilyField&gt;. Any other entry throws
        /// InvalidCastException, and a null entry passes the cast but throws NullReferenceException
        /// on the call.
        /// </summary>
        internal static void SetEntryLevel(object entry, int level)
        {
            ((TagValue<FamilyField>)entry).SetLevel(level);
        }

        internal static void SetEntryOrder(object entry, int order)
        {
            ((TagValue<FamilyField>)entry).SetOrder(order);
        }

        /// <summary>
        /// Also casts tag to string, so a non-string tag throws, while a null tag is stored as
        /// null.
        /// </summary>
        internal static void SetIndividualTag(object entry, object tag)
        {
            ((TagValue<IndividualField>)entry).Tag = (string)tag;
        }

        internal static void SetFamilyTag(object entry, object tag)
        {
            ((TagValue<FamilyLink>)entry).Tag = (string)tag;
        }

        /// <summary>
        /// Accepts only TagValue&lt;PhoneField&gt;. The static constructor uses it once, to set the
        /// Phone entry's level to 0.
        /// </summary>
        internal static void SetPhoneLevel(object entry, int level)
        {
            ((TagValue<PhoneField>)entry).SetLevel(level);
        }

        /// <summary>
        /// The event counterpart of SetIndividualTag and SetFamilyTag, with the same casts on entry
        /// and tag.
        /// </summary>
        internal static void SetEventTag(object entry, object tag)
        {
            ((TagValue<EventField>)entry).Tag = (string)tag;
        }
    }
}
