/*
 * Holds tag tables. Each table is a static dictionary from tag text to a TagEntry row, and each
 * row carries the tag text again, a description, one member of a tag enum, and minimum and maximum
 * occurrence counts. The enums give each kind of tag fixed numbers, and each of the thirty
 * dictionaries below pairs tag text with entries of one enum. Callers get a table through its
 * Get...Entries method, which returns the shared instance, and they fill or read it in place; the
 * tables are empty until then. The object-typed static setters cast an entry back to its exact
 * TagEntry type before changing its bounds or tag text.
 */
namespace Gedcom.Schema
{
    using System;
    using System.Collections.Generic;

    internal partial class TagSchema
    {
        /// <summary>
        /// One schema row: the tag text, its description, and how often it may occur under its
        /// parent. TValue is the enum member the row maps to.
        /// </summary>
        internal class TagEntry<TValue>
        {
            /// <summary>
            /// A new entry defaults to exactly one occurrence (min 1, max 1), so a tag is required
            /// and single unless a setter relaxes it. For example, SetMinOccurs(0) with the max
            /// left at 1 makes it optional.
            /// </summary>
            public TagEntry()
            {
                // Both bounds are set only here by default, so changing one leaves the other at 1.
                // SetMaxOccurs(5) on its own gives a required tag allowed up to five times, 1..5.
                this.MinOccurs = 1;
                this.MaxOccurs = 1;
            }

            /// <summary>
            /// Until SetEntryValue runs, this returns default(TValue), which for these enums is 0.
            /// That is a named member in RecordKind (Header) but an unnamed value in enums such as
            /// HeaderTag, whose lowest member is 2.
            /// </summary>
            internal TValue GetEntryValue()
            {
                return this.EntryValue;
            }

            /// <summary>
            /// Nothing checks the value, so a number cast to TValue that names no member is stored
            /// as given.
            /// </summary>
            internal void SetEntryValue(TValue value)
            {
                this.EntryValue = value;
            }

            /// <summary>
            /// The tag text is kept apart from the enum value, so two dictionaries can hold the
            /// same tag text mapped to different enum members.
            /// </summary>
            internal string Tag
            {
                // The tag text starts null, since the constructor sets only the bounds, so a read
                // before any assignment returns null.
                get
                {
                    return this.TagText;
                }
                // Null or empty text is accepted. The entry's text is separate from the dictionary
                // key it sits under, so changing Tag does not move the entry to another key.
                set
                {
                    this.TagText = value;
                }
            }

            /// <summary>
            /// Returns null until SetDescription is called.
            /// </summary>
            internal string GetDescription()
            {
                return this.DescriptionText;
            }

            internal void SetDescription(string value)
            {
                this.DescriptionText = value;
            }

            /// <summary>
            /// A new entry returns 1 here, and also from GetMaxOccurs.
            /// </summary>
            internal int GetMinOccurs()
            {
                return this.MinOccurs;
            }

            /// <summary>
            /// No range check is made. A minimum above the maximum is stored as given, and callers
            /// must keep 0 &lt;= min &lt;= max.
            /// </summary>
            internal void SetMinOccurs(int value)
            {
                this.MinOccurs = value;
            }

            internal int GetMaxOccurs()
            {
                return this.MaxOccurs;
            }

            /// <summary>
            /// Stored without validation, like the minimum. Whatever limit meaning callers give a
            /// large value is up to them.
            /// </summary>
            internal void SetMaxOccurs(int value)
            {
                this.MaxOccurs = value;
            }

            /// <summary>
            /// The private auto-properties below hold the entry's whole state, and outside the
            /// class it is reached only through the get/set methods and Tag.
            /// </summary>
            private TValue EntryValue { get; set; }

            private string TagText
            {
                get;
                set;
            }

            private string DescriptionText
            {
                get;
                set;
            }

            private int MinOccurs
            {
                get;
                set;
            }

            private int MaxOccurs
            {
                get;
                set;
            }
        }

        /// <summary>
        /// The numeric values are explicit and leave gaps. Give any new member an explicit value
        /// too, so existing numbers stay where they are.
        /// </summary>
        internal enum RecordKind
        {
            /// <summary>
            /// Values 1, 2 and 8 have no member, so an array indexed by these values would need 14
            /// slots for 11 members.
            /// </summary>
            Header = 0,
            Source = 3,
            Repository = 4,
            Multimedia = 5,
            Family = 6,
            Note = 7,
            Task = 9,
            Trailer = 10,
            Individual = 11,
            Submitter = 12,
            Submission = 13
        }

        /// <summary>
        /// Like the other tag enums below, the numbers are fixed per member rather than sequential.
        /// Members with the same name in different enums do not share a value, e.g. Note is 8 here
        /// and 7 in SourceTag.
        /// </summary>
        internal enum HeaderTag
        {
            /// <summary>
            /// Member numbers start at 2, so no HeaderTag member equals 0 and default(HeaderTag)
            /// has no name.
            /// </summary>
            Date = 2,
            Copyright = 3,
            GedcomVersion = 4,
            Language = 6,
            Note = 8,
            Source = 9,
            Destination = 10,
            Submitter = 11,
            CharacterSet = 12,
            FileName = 13,
            Submission = 14
        }

        /// <summary>
        /// Event is 4 and Note is 10, so 5 through 9 are unnamed. Private through Association then
        /// run consecutively from 13 to 20.
        /// </summary>
        internal enum IndividualTag
        {
            Name = 2,
            Sex = 3,
            Event = 4,
            Note = 10,
            Source = 11,
            FamilyChild = 12,
            Private = 13,
            Fact = 14,
            Death = 15,
            Attribute = 16,
            Alias = 17,
            Restriction = 18,
            Change = 19,
            Association = 20
        }

        /// <summary>
        /// Nothing sits at 8 or at 10 through 12, and Custom resumes at 13.
        /// </summary>
        internal enum SourceTag
        {
            Author = 0,
            Title = 1,
            Abbreviation = 2,
            Repository = 3,
            CallNumber = 4,
            Publisher = 5,
            Text = 6,
            Note = 7,
            Multimedia = 9,
            Custom = 13,
            Data = 14,
            ChangeDate = 15,
            Reference = 16,
            Association = 17
        }

        /// <summary>
        /// Entries of this type live in the table returned by GetAddressEntries, so GetEntryValue
        /// on them yields Value or Ignored.
        /// </summary>
        internal enum SourceField
        {
            Value = 0,
            Ignored = 1
        }

        internal enum RepositoryTag
        {
            Name = 0,
            Note = 1,
            Address = 2,
            Phone = 3,
            Fax = 4,
            Website = 5,
            Email = 6,
            Custom = 10,
            Change = 11,
            Associate = 12,
            Link = 13
        }

        /// <summary>
        /// Numbering begins at 11 and runs without gaps to 26, sixteen members in all.
        /// </summary>
        internal enum RepositoryLinkTag
        {
            Link = 11,
            Format = 12,
            Note = 13,
            Reference = 14,
            FileName = 15,
            Association = 16,
            Keywords = 17,
            Text = 18,
            Description = 19,
            Crop = 20,
            Place = 21,
            Date = 22,
            Title = 23,
            ChangeDate = 24,
            Restriction = 25,
            Ignored = 26
        }

        internal enum FamilyTag
        {
            Husband = 2,
            Wife = 3,
            Child = 4,
            Event = 5,
            Source = 7,
            Note = 8,
            Association = 9,
            Restriction = 10,
            ChangeDate = 11,
            Reference = 12,
            ChildCount = 13
        }

        /// <summary>
        /// Starts at 5 and runs consecutively to 12.
        /// </summary>
        internal enum SourceLinkTag
        {
            Source = 5,
            Continuation = 6,
            Concatenation = 7,
            Associate = 8,
            Reference = 9,
            Link = 10,
            Restriction = 11,
            Change = 12
        }

        /// <summary>
        /// Runs from 3 to 10 with no gaps.
        /// </summary>
        internal enum TaskTag
        {
            Title = 3,
            Text = 4,
            Location = 5,
            Status = 6,
            Priority = 7,
            Associate = 8,
            Person = 9,
            Link = 10
        }

        internal enum SubmitterTag
        {
            Name = 0,
            Address = 1,
            Phone = 2,
            Fax = 3,
            Website = 4,
            Email = 5,
            Associate = 6
        }

        /// <summary>
        /// The single member is 0, so default(TypeTag) is TypeTag.Type, and an entry whose value
        /// was never set reads back as Type.
        /// </summary>
        internal enum TypeTag
        {
            Type = 0
        }

        /// <summary>
        /// Starts at 7, so its numbers do not overlap SubmitterTag's 0 to 6, even though several
        /// names repeat.
        /// </summary>
        internal enum ContactTag
        {
            Phone = 7,
            Fax = 8,
            Email = 9,
            Website = 10,
            Name = 11
        }

        internal enum PersonNameTag
        {
            Name = 3,
            Corporation = 4,
            Data = 5,
            Version = 6,
            Product = 7
        }

        internal enum HeaderInfoTag
        {
            Date = 0,
            Copyright = 1
        }

        /// <summary>
        /// Entries of this type are held by the table returned by GetPostalEntries.
        /// </summary>
        internal enum AddressTag
        {
            Address = 0,
            Phone = 1,
            Fax = 2,
            Website = 3,
            Email = 4
        }

        internal enum EventSourceTag
        {
            Source = 3
        }

        /// <summary>
        /// Age is 6 and Address is 10, leaving 7 to 9 unnamed.
        /// </summary>
        internal enum EventTag
        {
            Type = 0,
            Cause = 1,
            Date = 2,
            Place = 3,
            Note = 4,
            Source = 5,
            Age = 6,
            Address = 10,
            Phone = 11,
            Fax = 12,
            Website = 13,
            Email = 14
        }

        internal enum AgencyTag
        {
            ResponsibleAgency = 0,
            Agency = 1
        }

        internal enum CallNumberTag
        {
            CallNumber = 0
        }

        /// <summary>
        /// The value 1 and the values 6 through 9 have no member.
        /// </summary>
        internal enum NameComponentTag
        {
            Prefix = 0,
            Nickname = 2,
            Surname = 3,
            SurnamePrefix = 4,
            Suffix = 5,
            Source = 10,
            Note = 11,
            Given = 12,
            MarriedName = 13,
            AlsoKnownAs = 14,
            MaidenName = 15,
            ReligiousName = 16,
            Ignored = 17
        }

        /// <summary>
        /// The value 2 is unused here, while CitationDataTag below uses 2 for Quality and 3 for
        /// Page.
        /// </summary>
        internal enum CitationTag
        {
            Page = 0,
            Note = 1,
            Quality = 3
        }

        internal enum CitationDataTag
        {
            Text = 0,
            Note = 1,
            Quality = 2,
            Page = 3
        }

        internal enum TextDateTag
        {
            Text = 0,
            Date = 1,
            Ignored = 2
        }

        internal enum DateTimeTag
        {
            Date = 0,
            Time = 1
        }

        internal enum TimeTag
        {
            Time = 0
        }

        /// <summary>
        /// Backs the table returned by GetDateEntries.
        /// </summary>
        internal enum LinkField
        {
            Id = 0,
            Ignored = 1
        }

        /// <summary>
        /// Backs the table returned by GetPlaceEntries.
        /// </summary>
        internal enum IdentifierKind
        {
            Identifier = 0
        }

        /// <summary>
        /// Backs the table returned by GetRelationEntries.
        /// </summary>
        internal enum DetailKind
        {
            Version = 0,
            Submitter = 1
        }

        /// <summary>
        /// Backs the table returned by GetDurationEntries.
        /// </summary>
        internal enum SortKey
        {
            Priority = 0
        }

        /// <summary>
        /// Each Get...Entries method below returns the live static dictionary, not a copy. Adding
        /// or removing entries through the returned reference changes the schema for every caller
        /// in the process.
        /// </summary>
        internal static Dictionary<string, TagEntry<RecordKind>> GetRecordKindEntries()
        {
            // The property behind this getter is get-only, so the reference never changes, and a
            // caller that kept an earlier reference sees every later addition.
            return RecordKindEntries;
        }

        internal static Dictionary<string, TagEntry<IndividualTag>> GetIndividualTagEntries()
        {
            return IndividualTagEntries;
        }

        internal static Dictionary<string, TagEntry<FamilyTag>> GetFamilyTagEntries()
        {
            return FamilyTagEntries;
        }

        internal static Dictionary<string, TagEntry<SourceTag>> GetSourceTagEntries()
        {
            return SourceTagEntries;
        }

        internal static Dictionary<string, TagEntry<RepositoryTag>> GetRepositoryTagEntries()
        {
            return RepositoryTagEntries;
        }

        internal static Dictionary<string, TagEntry<HeaderTag>> GetHeaderTagEntries()
        {
            return HeaderTagEntries;
        }

        internal static Dictionary<string, TagEntry<RepositoryLinkTag>> GetRepositoryLinkTagEntries()
        {
            return RepositoryLinkTagEntries;
        }

        internal static Dictionary<string, TagEntry<SourceLinkTag>> GetSourceLinkTagEntries()
        {
            return SourceLinkTagEntries;
        }

        internal static Dictionary<string, TagEntry<TaskTag>> GetTaskTagEntries()
        {
            return TaskTagEntries;
        }

        internal static Dictionary<string, TagEntry<SubmitterTag>> GetSubmitterTagEntries()
        {
            return SubmitterTagEntries;
        }

        /// <summary>
        /// Keys are tag text and values are TagEntry&lt;SourceField&gt; rows.
        /// </summary>
        internal static Dictionary<string, TagEntry<SourceField>> GetAddressEntries()
        {
            return AddressEntries;
        }

        internal static Dictionary<string, TagEntry<LinkField>> GetDateEntries()
        {
            return DateEntries;
        }

        internal static Dictionary<string, TagEntry<IdentifierKind>> GetPlaceEntries()
        {
            return PlaceEntries;
        }

        internal static Dictionary<string, TagEntry<TypeTag>> GetTypeEntries()
        {
            return TypeEntries;
        }

        internal static Dictionary<string, TagEntry<ContactTag>> GetContactEntries()
        {
            return ContactEntries;
        }

        internal static Dictionary<string, TagEntry<PersonNameTag>> GetPersonNameEntries()
        {
            return PersonNameEntries;
        }

        internal static Dictionary<string, TagEntry<HeaderInfoTag>> GetHeaderInfoEntries()
        {
            return HeaderInfoEntries;
        }

        /// <summary>
        /// Values carry AddressTag members, an enum that no other table uses.
        /// </summary>
        internal static Dictionary<string, TagEntry<AddressTag>> GetPostalEntries()
        {
            return PostalEntries;
        }

        internal static Dictionary<string, TagEntry<DetailKind>> GetRelationEntries()
        {
            return RelationEntries;
        }

        internal static Dictionary<string, TagEntry<EventSourceTag>> GetEventSourceEntries()
        {
            return EventSourceEntries;
        }

        internal static Dictionary<string, TagEntry<EventTag>> GetEventEntries()
        {
            return EventEntries;
        }

        internal static Dictionary<string, TagEntry<AgencyTag>> GetAgencyEntries()
        {
            return AgencyEntries;
        }

        internal static Dictionary<string, TagEntry<CallNumberTag>> GetCallNumberEntries()
        {
            return CallNumberEntries;
        }

        internal static Dictionary<string, TagEntry<NameComponentTag>> GetNameComponentEntries()
        {
            return NameComponentEntries;
        }

        internal static Dictionary<string, TagEntry<CitationTag>> GetCitationEntries()
        {
            return CitationEntries;
        }

        internal static Dictionary<string, TagEntry<CitationDataTag>> GetCitationDataEntries()
        {
            return CitationDataEntries;
        }

        internal static Dictionary<string, TagEntry<TextDateTag>> GetTextDateEntries()
        {
            return TextDateEntries;
        }

        internal static Dictionary<string, TagEntry<DateTimeTag>> GetDateTimeEntries()
        {
            return DateTimeEntries;
        }

        internal static Dictionary<string, TagEntry<TimeTag>> GetTimeEntries()
        {
            return TimeEntries;
        }

        internal static Dictionary<string, TagEntry<SortKey>> GetDurationEntries()
        {
            return DurationEntries;
        }

        /// <summary>
        /// Nothing to set up per instance; all schema tables are static and shared.
        /// </summary>
        public TagSchema()
        {
        }

        /// <summary>
        /// Resolves a numeric id through the shared string table and returns the result untyped.
        /// </summary>
        internal static object LookupText(int a)
        {
            // The int is passed through unchanged and the result stays object, so each caller
            // casts it to the type it expects.
            return Localization3.StringTable.cwao(a);
        }

        /// <summary>
        /// These setters take the entry as object and cast it to the exact TagEntry&lt;T&gt;.
        /// Passing an entry of a different T throws InvalidCastException rather than being ignored.
        /// </summary>
        internal static void SetRecordKindMin(object a, int b)
        {
            ((TagEntry<RecordKind>)a).SetMinOccurs(b);
        }

        /// <summary>
        /// A null entry passes the cast and then throws NullReferenceException on the SetMaxOccurs
        /// call.
        /// </summary>
        internal static void SetRecordKindMax(object a, int b)
        {
            ((TagEntry<RecordKind>)a).SetMaxOccurs(b);
        }

        /// <summary>
        /// The value is cast to string. Any other type throws, while null clears the tag text.
        /// </summary>
        internal static void SetIndividualLabel(object a, object b)
        {
            ((TagEntry<IndividualTag>)a).Tag = (string)b;
        }

        /// <summary>
        /// Only entries from the RepositoryLinkTag table fit this cast.
        /// </summary>
        internal static void SetRepositoryLinkMax(object a, int b)
        {
            ((TagEntry<RepositoryLinkTag>)a).SetMaxOccurs(b);
        }

        /// <summary>
        /// Only entries from the SourceLinkTag table fit this cast.
        /// </summary>
        internal static void SetSourceLinkMax(object a, int b)
        {
            ((TagEntry<SourceLinkTag>)a).SetMaxOccurs(b);
        }

        /// <summary>
        /// Sets the minimum only, so the maximum stays as it was, which is 1 by default.
        /// </summary>
        internal static void SetContactMin(object a, int b)
        {
            ((TagEntry<ContactTag>)a).SetMinOccurs(b);
        }

        /// <summary>
        /// Changes the maximum of a TextDateTag entry and leaves its minimum as it was.
        /// </summary>
        internal static void SetTextDateMax(object a, int b)
        {
            ((TagEntry<TextDateTag>)a).SetMaxOccurs(b);
        }

        /// <summary>
        /// The tables start empty and are filled only through the references handed out by the
        /// getters above. Dictionary is not thread-safe, so filling and reading at the same time is
        /// not supported.
        /// </summary>
        private static Dictionary<string, TagEntry<RecordKind>> RecordKindEntries { get; } = new Dictionary<string, TagEntry<RecordKind>>();

        /// <summary>
        /// Each table uses the default string comparer, so lookups are ordinal and case-sensitive,
        /// and an entry added under one casing is not found under another. A null key throws
        /// ArgumentNullException, Add with an existing key throws ArgumentException, and the
        /// indexer setter replaces the old entry.
        /// </summary>
        private static Dictionary<string, TagEntry<IndividualTag>> IndividualTagEntries { get; } = new Dictionary<string, TagEntry<IndividualTag>>();

        private static Dictionary<string, TagEntry<FamilyTag>> FamilyTagEntries { get; } = new Dictionary<string, TagEntry<FamilyTag>>();

        private static Dictionary<string, TagEntry<SourceTag>> SourceTagEntries { get; } = new Dictionary<string, TagEntry<SourceTag>>();

        private static Dictionary<string, TagEntry<RepositoryTag>> RepositoryTagEntries { get; } = new Dictionary<string, TagEntry<RepositoryTag>>();

        private static Dictionary<string, TagEntry<HeaderTag>> HeaderTagEntries { get; } = new Dictionary<string, TagEntry<HeaderTag>>();

        private static Dictionary<string, TagEntry<RepositoryLinkTag>> RepositoryLinkTagEntries { get; } = new Dictionary<string, TagEntry<RepositoryLinkTag>>();

        private static Dictionary<string, TagEntry<SourceLinkTag>> SourceLinkTagEntries { get; } = new Dictionary<string, TagEntry<SourceLinkTag>>();

        private static Dictionary<string, TagEntry<TaskTag>> TaskTagEntries { get; } = new Dictionary<string, TagEntry<TaskTag>>();

        private static Dictionary<string, TagEntry<SubmitterTag>> SubmitterTagEntries { get; } = new Dictionary<string, TagEntry<SubmitterTag>>();

        private static Dictionary<string, TagEntry<SourceField>> AddressEntries { get; } = new Dictionary<string, TagEntry<SourceField>>();

        private static Dictionary<string, TagEntry<LinkField>> DateEntries { get; } = new Dictionary<string, TagEntry<LinkField>>();

        private static Dictionary<string, TagEntry<IdentifierKind>> PlaceEntries { get; } = new Dictionary<string, TagEntry<IdentifierKind>>();

        private static Dictionary<string, TagEntry<TypeTag>> TypeEntries { get; } = new Dictionary<string, TagEntry<TypeTag>>();

        private static Dictionary<string, TagEntry<ContactTag>> ContactEntries { get; } = new Dictionary<string, TagEntry<ContactTag>>();

        private static Dictionary<string, TagEntry<PersonNameTag>> PersonNameEntries { get; } = new Dictionary<string, TagEntry<PersonNameTag>>();

        private static Dictionary<string, TagEntry<HeaderInfoTag>> HeaderInfoEntries { get; } = new Dictionary<string, TagEntry<HeaderInfoTag>>();

        private static Dictionary<string, TagEntry<AddressTag>> PostalEntries { get; } = new Dictionary<string, TagEntry<AddressTag>>();

        private static Dictionary<string, TagEntry<DetailKind>> RelationEntries { get; } = new Dictionary<string, TagEntry<DetailKind>>();

        private static Dictionary<string, TagEntry<EventSourceTag>> EventSourceEntries { get; } = new Dictionary<string, TagEntry<EventSourceTag>>();

        private static Dictionary<string, TagEntry<EventTag>> EventEntries { get; } = new Dictionary<string, TagEntry<EventTag>>();

        private static Dictionary<string, TagEntry<AgencyTag>> AgencyEntries { get; } = new Dictionary<string, TagEntry<AgencyTag>>();

        private static Dictionary<string, TagEntry<CallNumberTag>> CallNumberEntries { get; } = new Dictionary<string, TagEntry<CallNumberTag>>();

        private static Dictionary<string, TagEntry<NameComponentTag>> NameComponentEntries { get; } = new Dictionary<string, TagEntry<NameComponentTag>>();

        private static Dictionary<string, TagEntry<CitationTag>> CitationEntries { get; } = new Dictionary<string, TagEntry<CitationTag>>();

        private static Dictionary<string, TagEntry<CitationDataTag>> CitationDataEntries { get; } = new Dictionary<string, TagEntry<CitationDataTag>>();

        private static Dictionary<string, TagEntry<TextDateTag>> TextDateEntries { get; } = new Dictionary<string, TagEntry<TextDateTag>>();

        private static Dictionary<string, TagEntry<DateTimeTag>> DateTimeEntries { get; } = new Dictionary<string, TagEntry<DateTimeTag>>();

        private static Dictionary<string, TagEntry<TimeTag>> TimeEntries { get; } = new Dictionary<string, TagEntry<TimeTag>>();

        /// <summary>
        /// This is the last table, and its entries carry SortKey, whose only member Priority is 0,
        /// so an entry whose value was never set already reads as Priority.
        /// </summary>
        private static Dictionary<string, TagEntry<SortKey>> DurationEntries { get; } = new Dictionary<string, TagEntry<SortKey>>();
    }
}
