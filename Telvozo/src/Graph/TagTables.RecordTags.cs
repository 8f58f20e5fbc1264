/*
 * Declares many enums that number the kinds of tags found in records and their sub-structures, a
 * generic TagDefinition holder that pairs one enum value with a tag string, a description and two
 * counts, and one static dictionary per table that maps a tag string to its holder. The static
 * constructor runs once, before the first use of any TagTables member, and builds every
 * dictionary. It registers a few entries in five of them and leaves the rest with no entries. For
 * each entry, the key and the Tag come from Localization3.StringTable.cwao called with the same
 * argument. Callers reach the tables only through static getters that return the shared
 * dictionaries themselves, so a change made through one getter is seen by every later lookup.
 */
using System;
using System.Collections.Generic;

namespace Graph
{
    internal partial class TagTables
    {
        #region enums
        /// <summary>
        /// Values are set by hand and skip numbers: 0, then 3 to 6, then 9 to 15. A cast from an
        /// int gives a named member only for the listed numbers; for example (RecordKind)1 is a
        /// legal RecordKind value with no name, and Enum.IsDefined returns false for it. Only
        /// Header, Individual, Family and Trailer get entries in recordKindTags.
        /// </summary>
        internal enum RecordKind
        {
            Header = 0,
            Source = 3,
            Repository = 4,
            Note = 5,
            Multimedia = 6,
            Family = 9,
            Task = 10,
            Trailer = 11,
            Individual = 12,
            Submitter = 13,
            Submission = 14,
            SharedNote = 15
        }
        /// <summary>
        /// No member is 0, so default(HeaderTag) matches none of the names. A
        /// TagDefinition&lt;HeaderTag&gt; holds that unnamed value in Kind until Kind is set.
        /// headerTags has no entries after the static constructor, so no tag string leads to any of
        /// these members through that table.
        /// </summary>
        internal enum HeaderTag
        {
            Date = 2,
            Copyright = 6,
            GedcomVersion = 7,
            Language = 9,
            Note = 11,
            Title = 12,
            Statistics = 13,
            Source = 14,
            Destination = 15,
            Submitter = 16,
            Submission = 17,
            File = 18,
            CharacterSet = 19,
            Schema = 20,
            PlaceForm = 21,
            Ignored = 22
        }
        /// <summary>
        /// The lowest member is Privacy at 1, so default(IndividualTag) is the unnamed value 0. The
        /// static constructor registers only Name, Sex, Event, Death and ChildFamily in
        /// individualTags. A TryGetValue on any key other than those five returns false.
        /// </summary>
        internal enum IndividualTag
        {
            Privacy = 1,
            Name = 4,
            Sex = 5,
            Event = 6,
            Association = 13,
            Multimedia = 14,
            Note = 16,
            Source = 17,
            Address = 18,
            Phone = 19,
            Fax = 20,
            Website = 21,
            Email = 22,
            FamilyCrest = 34,
            Image = 35,
            Private = 36,
            ReadOnly = 37,
            Attribute = 38,
            Death = 39,
            Baptism = 40,
            Endowment = 41,
            ChildFamily = 42,
            Alias = 43,
            Change = 44,
            Residence = 45,
            Label = 46,
            Ignored = 47,
            Nickname = 48,
            Media = 49,
            FamilyName = 50,
            Document = 51,
            Reservation = 52,
            Video = 53,
            Audio = 54,
            Title = 55,
            HairColor = 56,
            SkinColor = 57,
            BloodGroup = 58,
            Detail = 59,
            RecordState = 60,
            Validation = 61,
            Entries = 62,
            EndOfTree = 63,
            /// <summary>
            /// FlagOne through FlagNine run without gaps from 64 to 72, so FlagOne + n names the
            /// (n+1)th flag for n from 0 to 8; for example FlagOne + 4 is 68, FlagFive.
            /// </summary>
            FlagOne = 64,
            FlagTwo = 65,
            FlagThree = 66,
            FlagFour = 67,
            FlagFive = 68,
            FlagSix = 69,
            FlagSeven = 70,
            FlagEight = 71,
            FlagNine = 72,
            Living = 73,
            Alive = 74,
            Deceased = 75
        }
        /// <summary>
        /// Author is 0, so default(SourceTag) is Author. A TagDefinition&lt;SourceTag&gt; whose
        /// Kind was never set therefore reads as Author, not as an unnamed value. Numbers 10 and 12
        /// to 15 are skipped. sourceTags has no entries after the static constructor.
        /// </summary>
        internal enum SourceTag
        {
            Author = 0,
            Title = 1,
            Name = 2,
            Abbreviation = 3,
            Repository = 4,
            CallNumber = 5,
            Publisher = 6,
            Text = 7,
            Note = 8,
            Multimedia = 9,
            Date = 11,
            Custom = 16,
            Data = 17,
            Summary = 18,
            Media = 19,
            Image = 20,
            Document = 21
        }
        /// <summary>
        /// Name through Email carry the same numbers, 0 to 6, as in EntityField, but the later
        /// members do not line up. Summary is 12 here and 15 in EntityField, so converting between
        /// the two enums through their integer values maps only the first seven members onto
        /// same-named ones.
        /// </summary>
        internal enum ContactField
        {
            Name = 0,
            Note = 1,
            Address = 2,
            Phone = 3,
            Fax = 4,
            Website = 5,
            Email = 6,
            Custom = 11,
            Summary = 12,
            TypedLink = 13,
            MediaLink = 14,
            SourceLink = 15
        }
        /// <summary>
        /// Multimedia (7) and Language (8) sit between Email and Custom, which pushes Custom to 14,
        /// against 11 in ContactField. For example, casting EntityField.Summary (15) to
        /// ContactField gives SourceLink (15), not ContactField.Summary (12).
        /// </summary>
        internal enum EntityField
        {
            Name = 0,
            Note = 1,
            Address = 2,
            Phone = 3,
            Fax = 4,
            Website = 5,
            Email = 6,
            Multimedia = 7,
            Language = 8,
            Custom = 14,
            Summary = 15,
            TypedLink = 16,
            EventLink = 17,
            ObjectLink = 18,
            SourceLink = 19
        }
        /// <summary>
        /// Title, Note, Source, Custom, Description and Format have the same numbers here as in
        /// RecordField (1, 3, 4, 15, 16, 17). From Type on they differ: Type is 20 here and 19
        /// there, so a cast between the two enums keeps names only up to Format.
        /// </summary>
        internal enum ReferenceField
        {
            Title = 1,
            Note = 3,
            Source = 4,
            Custom = 15,
            Description = 16,
            Format = 17,
            Privacy = 19,
            Type = 20,
            Text = 21,
            MediaLink = 22,
            ObjectLink = 23,
            Remarks = 24,
            Abstract = 25,
            File = 26,
            SourceLink = 27,
            Rating = 28,
            StarRating = 29,
            Place = 30,
            Date = 31,
            Primary = 32,
            Private = 33,
            ReadOnly = 34,
            Ignored = 35
        }
        /// <summary>
        /// Numbered 0 to 3 with no gaps, so every int from 0 through 3 casts to a named member.
        /// noteFieldTags has no entries after the static constructor.
        /// </summary>
        internal enum NoteField
        {
            Note = 0,
            Reference = 1,
            Object = 2,
            Change = 3
        }
        /// <summary>
        /// Numbers 6 to 9 and 16 are skipped, so for example (IncidentField)7 has no name.
        /// Description is 0 and is therefore the value a TagDefinition&lt;IncidentField&gt; holds
        /// in Kind before Kind is set.
        /// </summary>
        internal enum IncidentField
        {
            Description = 0,
            Title = 1,
            OpenDate = 2,
            ClosedDate = 3,
            Status = 4,
            Priority = 5,
            ReviewDate = 10,
            Location = 11,
            Category = 12,
            Type = 13,
            Results = 14,
            Comments = 15,
            Source = 17,
            Repository = 18,
            Summary = 19,
            Object = 20,
            Person = 21,
            Change = 22,
            Note = 23
        }
        /// <summary>
        /// Starts at 1 and skips 5, so default(ContactField2) and (ContactField2)5 are both unnamed
        /// values.
        /// </summary>
        internal enum ContactField2
        {
            Source = 1,
            Repository = 2,
            Note = 3,
            Multimedia = 4,
            Family = 6,
            Task = 7,
            Location = 8,
            Address = 9,
            Phone = 10
        }
        /// <summary>
        /// Starts at 6 with no member below it, so default(FamilyTag) is the unnamed value 0.
        /// familyTags has no entries after the static constructor.
        /// </summary>
        internal enum FamilyTag
        {
            Source = 6,
            Continuation = 7,
            Concatenation = 8,
            Change = 9,
            RecordNumber = 10,
            UniqueId = 11,
            Reference = 12
        }
        /// <summary>
        /// Only Husband, Wife, Child and Event are registered in recordTags, with numbers 4, 5, 6
        /// and 7. The other members, including Privacy at 1, cannot be reached from a tag string
        /// through that table.
        /// </summary>
        internal enum RecordTag
        {
            Privacy = 1,
            Husband = 4,
            Wife = 5,
            Child = 6,
            Event = 7,
            Source = 10,
            Note = 11,
            Multimedia = 12,
            Address = 22,
            Phone = 23,
            Fax = 24,
            Email = 25,
            Website = 26,
            Reference = 27,
            Restriction = 28,
            Locked = 29,
            Ordinance = 30,
            Submitter = 31,
            RecordNumber = 32,
            UniqueId = 33,
            EventName = 34,
            ChildCount = 35,
            NotMarried = 36,
            Married = 37,
            Status = 38
        }
        /// <summary>
        /// Type is the only member and is 0, so default(LabelKind) and Type are the same value. A
        /// TagDefinition&lt;LabelKind&gt; therefore reports Type whether or not Kind was set.
        /// </summary>
        internal enum LabelKind
        {
            Type = 0,
        }
        /// <summary>
        /// Source is 0, so an unset Kind in a TagDefinition&lt;MediaKind&gt; reads as Source.
        /// </summary>
        internal enum MediaKind
        {
            Source = 0,
            Multimedia = 1,
        }
        /// <summary>
        /// NoteType has a single member at 0, so its default value and AgeAtEvent are equal.
        /// </summary>
        internal enum NoteType
        {
            AgeAtEvent = 0,
        }
        /// <summary>
        /// CitationType has a single member at 0, so its default value and Date are equal.
        /// </summary>
        internal enum CitationType
        {
            Date = 0,
        }
        /// <summary>
        /// Starts at 1, so default(DetailKind) is unnamed. Only Phone (1) and Fax (2) share numbers
        /// with ContactKind. Email is 3 here and 4 there, Website is 4 here and 3 there, and
        /// Address is 5 here and 0 there, so converting between the two through an int swaps or
        /// loses meanings.
        /// </summary>
        internal enum DetailKind
        {
            Phone = 1,
            Fax = 2,
            Email = 3,
            Website = 4,
            Address = 5
        }
        /// <summary>
        /// Runs without gaps from 8 to 18, so AddressPart.Address1 + 1 is Address2 (14) and Country
        /// - State is 2.
        /// </summary>
        internal enum AddressPart
        {
            Phone = 8,
            Fax = 9,
            Email = 10,
            Website = 11,
            Name = 12,
            Address1 = 13,
            Address2 = 14,
            City = 15,
            State = 16,
            PostalCode = 17,
            Country = 18
        }
        /// <summary>
        /// Runs from 3 to 7, so default(FieldKind) is the unnamed value 0.
        /// </summary>
        internal enum FieldKind
        {
            Name = 3,
            Corporation = 4,
            Data = 5,
            Version = 6,
            Other = 7
        }
        internal enum TagKind
        {
            Date = 0,
            Copyright = 1,
        }
        /// <summary>
        /// Address is 0 here, so an unset Kind in a TagDefinition&lt;ContactKind&gt; reads as
        /// Address. In DetailKind the default is unnamed, because that enum starts at 1.
        /// </summary>
        internal enum ContactKind
        {
            Address = 0,
            Phone = 1,
            Fax = 2,
            Website = 3,
            Email = 4,
        }
        /// <summary>
        /// Numbered 0 to 2 with no gaps; Date is the default.
        /// </summary>
        internal enum EventKind
        {
            Date = 0,
            Place = 1,
            Age = 2
        }
        /// <summary>
        /// Runs from 2 to 6, so 0 and 1 are unnamed values of RecordTag2, and default(RecordTag2)
        /// is one of them.
        /// </summary>
        internal enum RecordTag2
        {
            Source = 2,
            Continuation = 3,
            Concatenation = 4,
            ChartNote = 5,
            Restriction = 6
        }
        /// <summary>
        /// Only Date (2), Place (3) and Type (0) are registered in eventTags. Many numbers are
        /// skipped, for example 21, 22, 24, 26, 27 and 29 to 33, so casts of those ints give
        /// unnamed values.
        /// </summary>
        internal enum EventTag
        {
            Type = 0,
            RelationshipType = 1,
            Date = 2,
            Place = 3,
            ResponsibleAgency = 4,
            ReligiousAffiliation = 5,
            Cause = 6,
            Note = 7,
            Source = 8,
            Multimedia = 9,
            Address = 10,
            Phone = 11,
            Fax = 12,
            Email = 13,
            Website = 14,
            Age = 15,
            Association = 16,
            Husband = 17,
            Wife = 18,
            Child = 19,
            Privacy = 20,
            Custom = 23,
            Description = 25,
            DateDescriptor = 28,
            DidNotHappen = 34,
            Private = 35,
            Locked = 36,
            Comment = 37,
            Time = 38,
            DatePhrase = 39,
            Memo = 40,
            Primary = 41,
            ObjectLink = 42,
            MediaLink = 43
        }
        /// <summary>
        /// Shares Title through Format with ReferenceField at the same numbers, then diverges. For
        /// example, Private is 29 here and 33 there, so the two enums cannot be swapped by integer
        /// value past Format.
        /// </summary>
        internal enum RecordField
        {
            Title = 1,
            Note = 3,
            Source = 4,
            Custom = 15,
            Description = 16,
            Format = 17,
            Clip = 18,
            Type = 19,
            Link = 20,
            File = 21,
            Object = 22,
            Quality = 23,
            Rating = 24,
            Place = 25,
            Date = 26,
            Primary = 27,
            SortOrder = 28,
            Private = 29,
            Blob = 30,
            RecordId = 31,
            Refn = 32,
            Change = 33
        }
        /// <summary>
        /// Top, Bottom, Left and Right take 0 to 3 and Type takes 4, with no gaps; Top is the
        /// default.
        /// </summary>
        internal enum Edge
        {
            Top = 0,
            Bottom = 1,
            Left = 2,
            Right = 3,
            Type = 4
        }
        /// <summary>
        /// Single member at 0, so default(TagKind2) is Type.
        /// </summary>
        internal enum TagKind2
        {
            Type = 0,
        }
        /// <summary>
        /// Numbered 0 to 2 with no gaps; Event is the default.
        /// </summary>
        internal enum EntryKind2
        {
            Event = 0,
            ResponsibleAgency = 1,
            Note = 2,
        }
        /// <summary>
        /// CallNumber is 0 and Note is 1; an unset Kind reads as CallNumber.
        /// </summary>
        internal enum CitationKind
        {
            CallNumber = 0,
            Note = 1,
        }
        /// <summary>
        /// Declares no members, so every PlaceType value is an unnamed integer; default(PlaceType)
        /// is 0 and Enum.GetValues returns an empty array for it. placeTypeTags has no entries
        /// after the static constructor.
        /// </summary>
        internal enum PlaceType
        {
        }
        /// <summary>
        /// Single member at 0, so default(SourceKind) is Media.
        /// </summary>
        internal enum SourceKind
        {
            Media = 0,
        }
        /// <summary>
        /// Numbered 0 to 6 with no gaps, so every int from 0 to 6 casts to a named member; Map is
        /// the default.
        /// </summary>
        internal enum PlaceKind
        {
            Map = 0,
            Latitude = 1,
            Longitude = 2,
            Note = 3,
            Romanized = 4,
            Phonetic = 5,
            Form = 6
        }
        /// <summary>
        /// Skips 1, 10 to 16 and 19 to 21. So (NameKind)1, for example, is unnamed even though it
        /// falls between Prefix (0) and Nickname (2).
        /// </summary>
        internal enum NameKind
        {
            Prefix = 0,
            Nickname = 2,
            Surname = 3,
            SurnamePrefix = 4,
            Suffix = 5,
            Note = 6,
            Source = 7,
            Multimedia = 8,
            Type = 9,
            Patronymic = 17,
            Matronymic = 18,
            Title = 22,
            Privacy = 23,
            Locale = 24,
            Value = 25,
            AlternateValue = 26,
            Alias = 27,
            BirthSurname = 28,
            MarriedSurname = 29,
            OtherSurname = 30,
            AlternateNames = 31,
            CallName = 32,
            FirstName = 33,
            TitleValue = 34,
            Private = 35,
            ReadOnly = 36
        }
        /// <summary>
        /// Skips 2 and 8. Page at 0 is the default, so an unset Kind in a
        /// TagDefinition&lt;CitationKind2&gt; reads as Page.
        /// </summary>
        internal enum CitationKind2
        {
            Page = 0,
            Note = 1,
            Quality = 3,
            Role = 4,
            Multimedia = 5,
            Event = 6,
            CustomReference = 7,
            Custom = 9,
            Data = 10,
            ObjectLink = 11
        }
        /// <summary>
        /// Numbered 0 to 4 with no gaps; Text is the default.
        /// </summary>
        internal enum DetailKind2
        {
            Text = 0,
            Note = 1,
            Multimedia = 2,
            Quality = 3,
            Page = 4,
        }
        /// <summary>
        /// Numbered 0 to 3 with no gaps; Text is the default.
        /// </summary>
        internal enum NoteKind
        {
            Text = 0,
            Date = 1,
            Value = 2,
            Time = 3
        }
        /// <summary>
        /// Type, Note and Source take 0, 1 and 2; Type is the default.
        /// </summary>
        internal enum AttributeField
        {
            Type = 0,
            Note = 1,
            Source = 2,
        }
        /// <summary>
        /// Starts at 1, so default(RoleKind) is the unnamed value 0.
        /// </summary>
        internal enum RoleKind
        {
            Note = 1,
            Source = 2,
            Role = 3
        }
        /// <summary>
        /// Date, Time and Note take 0, 1 and 2; Date is the default.
        /// </summary>
        internal enum ContentKind
        {
            Date = 0,
            Time = 1,
            Note = 2,
        }
        /// <summary>
        /// Time is 0 and Text is 1.
        /// </summary>
        internal enum EventDetail
        {
            Time = 0,
            Text = 1
        }
        /// <summary>
        /// Starts at 1, so default(NoteKind2) is unnamed. Status (1) and Relation (3) are
        /// registered in noteKind2Tags; Note (2) is not.
        /// </summary>
        internal enum NoteKind2
        {
            Status = 1,
            Note = 2,
            Relation = 3
        }
        /// <summary>
        /// Single member at 0, so default(NoteCategory) is Note.
        /// </summary>
        internal enum NoteCategory
        {
            Note = 0,
        }
        /// <summary>
        /// Single member at 0, so default(DateKind) is Calendar.
        /// </summary>
        internal enum DateKind
        {
            Calendar = 0,
        }
        /// <summary>
        /// Skips 5, so (NameTag)5 is unnamed while 0 to 4 and 6 to 12 all have names.
        /// </summary>
        internal enum NameTag
        {
            Type = 0,
            Date = 1,
            Place = 2,
            Note = 3,
            Source = 4,
            DateStatus = 6,
            Child = 7,
            Privacy = 8,
            Temple = 9,
            Private = 10,
            Time = 11,
            DatePhrase = 12
        }
        /// <summary>
        /// Skips 2 and 3, so Note is 4 even though it is the third member listed.
        /// </summary>
        internal enum HaplogroupField
        {
            Description = 0,
            Name = 1,
            Note = 4,
            Header = 5,
            Strs = 6
        }
        /// <summary>
        /// Same members and numbers as StrBlockField, so a cast between the two by int keeps the
        /// name: Marker is 0 and Repeats is 1 in both.
        /// </summary>
        internal enum StrField
        {
            Marker = 0,
            Repeats = 1,
        }
        /// <summary>
        /// Starts at 1. Position, Genotype and Rsid are 2, 3 and 4 here but 1, 2 and 3 in
        /// SnpField2. A cast by integer value therefore shifts the meaning; for example
        /// (SnpField2)SnpField.Position gives Genotype.
        /// </summary>
        internal enum SnpField
        {
            Chromosome = 1,
            Position = 2,
            Genotype = 3,
            Rsid = 4
        }
        /// <summary>
        /// Description, Name and Haplogroup match FeatureBlockField at 0, 1 and 2. Note is 6 here
        /// and 5 there, so a cast of FeatureField.Note to FeatureBlockField gives Sample (6).
        /// </summary>
        internal enum FeatureField
        {
            Description = 0,
            Name = 1,
            Haplogroup = 2,
            FullSequence = 3,
            ReferenceSample = 4,
            Note = 6,
            Snps = 7
        }
        /// <summary>
        /// Single member at 0, so default(SnpBlockField) is Difference.
        /// </summary>
        internal enum SnpBlockField
        {
            Difference = 0,
        }
        /// <summary>
        /// Skips 3 and 4, so Note follows Haplogroup at 5.
        /// </summary>
        internal enum FeatureBlockField
        {
            Description = 0,
            Name = 1,
            Haplogroup = 2,
            Note = 5,
            Sample = 6,
            Allele = 7
        }
        /// <summary>
        /// Same numbering as StrField; see there.
        /// </summary>
        internal enum StrBlockField
        {
            Marker = 0,
            Repeats = 1,
        }
        /// <summary>
        /// Position, Genotype and Rsid are 1, 2 and 3, each one below the same-named member of
        /// SnpField. default(SnpField2) is the unnamed value 0.
        /// </summary>
        internal enum SnpField2
        {
            Position = 1,
            Genotype = 2,
            Rsid = 3
        }
        /// <summary>
        /// Single member at 0, so default(RecordKind2) is Face.
        /// </summary>
        internal enum RecordKind2
        {
            Face = 0,
        }
        /// <summary>
        /// Declares no members, so every FactType value is an unnamed integer; factTypeTags has no
        /// entries after the static constructor.
        /// </summary>
        internal enum FactType
        {
        }
        /// <summary>
        /// The only enum here with implicit numbering: Birth is 0, Father is 1 and Mother is 2.
        /// Adding or reordering a member renumbers the ones after it; for example, a member
        /// inserted before Mother moves Mother to 3.
        /// </summary>
        internal enum AssociationKind
        {
            Birth,
            Father,
            Mother,
        }
        #endregion
        #region classes
        /// <summary>
        /// A plain mutable holder. T0 has no constraint, and most tables here pass one of the enums
        /// above. The properties do no checks: Tag may be null or any string, MaxCount may be below
        /// MinCount, and nothing keeps Tag equal to the dictionary key the definition is stored
        /// under.
        /// </summary>
        internal class TagDefinition<T0>
        {
            #region properties
            /// <summary>
            /// Holds default(T0) until set. For an enum with no zero member, such as IndividualTag
            /// or FamilyTag, that is an unnamed value, not the first listed member.
            /// </summary>
            internal T0 Kind
            {
                get
                {
                    return this.kind;
                }
                set
                {
                    this.kind = value;
                }
            }
            private T0 kind;
            /// <summary>
            /// Null until assigned, because the constructor does not set it. Every entry the static
            /// constructor creates sets it from the same Localization3.StringTable.cwao call that
            /// produces its key.
            /// </summary>
            internal string Tag
            {
                get
                {
                    return this.tag;
                }
                set
                {
                    tag = value;
                }
            }
            private string tag;
            /// <summary>
            /// No entry created in the static constructor sets it, so it is null in all of them.
            /// </summary>
            internal string Description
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
            private string description;
            /// <summary>
            /// Set to 1 by the constructor. An object initializer runs after the constructor body,
            /// so an entry that names MinCount in its initializer replaces the 1, and an entry that
            /// leaves it out keeps 1.
            /// </summary>
            internal int MinCount
            {
                get
                {
                    return this.minCount;
                }
                set
                {
                    this.minCount = value;
                }
            }
            private int minCount;
            /// <summary>
            /// Stored as given with no range check, so negative values, or a value below MinCount,
            /// are kept unchanged.
            /// </summary>
            internal int MaxCount
            {
                get
                {
                    return this.maxCount;
                }
                set
                {
                    this.maxCount = value;
                }
            }
            private int maxCount;
            #endregion
            #region constructors
            /// <summary>
            /// Gives both counts 1, so an entry created without naming them ends with 1 and 1; for
            /// example the IndividualTag.Name definition. The recordKindTags entries set both to 0
            /// in their initializers, which run after this body, so they end with 0 and 0.
            /// </summary>
            public TagDefinition()
            {
                this.minCount = 1;
                this.maxCount = 1;
            }
            #endregion
        }
        #endregion
        /// <summary>
        /// static readonly only stops the field from being reassigned outside the static
        /// constructor; the dictionary it holds can still be changed. Each dictionary is built with
        /// the default string comparer, so keys match only on exact, case-sensitive ordinal
        /// equality.
        /// </summary>
        private static readonly Dictionary<string, TagDefinition<RecordKind>> recordKindTags;
        private static readonly Dictionary<string, TagDefinition<IndividualTag>> individualTags;
        private static readonly Dictionary<string, TagDefinition<RecordTag>> recordTags;
        private static readonly Dictionary<string, TagDefinition<SourceTag>> sourceTags;
        private static readonly Dictionary<string, TagDefinition<FamilyTag>> familyTags;
        private static readonly Dictionary<string, TagDefinition<ContactField>> contactFieldTags;
        private static readonly Dictionary<string, TagDefinition<EntityField>> entityFieldTags;
        private static readonly Dictionary<string, TagDefinition<NoteField>> noteFieldTags;
        private static readonly Dictionary<string, TagDefinition<IncidentField>> incidentFieldTags;
        private static readonly Dictionary<string, TagDefinition<ContactField2>> contactField2Tags;
        private static readonly Dictionary<string, TagDefinition<HeaderTag>> headerTags;
        private static readonly Dictionary<string, TagDefinition<ReferenceField>> referenceFieldTags;
        private static readonly Dictionary<string, TagDefinition<LabelKind>> labelKindTags;
        private static readonly Dictionary<string, TagDefinition<MediaKind>> mediaKindTags;
        private static readonly Dictionary<string, TagDefinition<NoteType>> noteTypeTags;
        private static readonly Dictionary<string, TagDefinition<CitationType>> citationTypeTags;
        private static readonly Dictionary<string, TagDefinition<DetailKind>> detailKindTags;
        private static readonly Dictionary<string, TagDefinition<AddressPart>> addressPartTags;
        private static readonly Dictionary<string, TagDefinition<FieldKind>> fieldKindTags;
        private static readonly Dictionary<string, TagDefinition<TagKind>> tagKindTags;
        private static readonly Dictionary<string, TagDefinition<ContactKind>> contactKindTags;
        private static readonly Dictionary<string, TagDefinition<CharacterEncoding>> characterEncodingTags;
        private static readonly Dictionary<string, TagDefinition<ItemCode>> itemCodeTags;
        private static readonly Dictionary<string, TagDefinition<EntryKind>> entryKindTags;
        private static readonly Dictionary<string, TagDefinition<EventKind>> eventKindTags;
        private static readonly Dictionary<string, TagDefinition<RecordTag2>> recordTag2Tags;
        private static readonly Dictionary<string, TagDefinition<EventTag>> eventTags;
        private static readonly Dictionary<string, TagDefinition<RecordField>> recordFieldTags;
        private static readonly Dictionary<string, TagDefinition<Edge>> edgeTags;
        private static readonly Dictionary<string, TagDefinition<TagKind2>> tagKind2Tags;
        private static readonly Dictionary<string, TagDefinition<EntryKind2>> entryKind2Tags;
        private static readonly Dictionary<string, TagDefinition<CitationKind>> citationKindTags;
        private static readonly Dictionary<string, TagDefinition<PlaceKind>> placeKindTags;
        private static readonly Dictionary<string, TagDefinition<PlaceType>> placeTypeTags;
        private static readonly Dictionary<string, TagDefinition<NameValueType>> nameValueTypeTags;
        private static readonly Dictionary<string, TagDefinition<NameKind>> nameKindTags;
        private static readonly Dictionary<string, TagDefinition<CitationKind2>> citationKind2Tags;
        private static readonly Dictionary<string, TagDefinition<DetailKind2>> detailKind2Tags;
        private static readonly Dictionary<string, TagDefinition<NoteKind>> noteKindTags;
        private static readonly Dictionary<string, TagDefinition<AttributeField>> attributeFieldTags;
        private static readonly Dictionary<string, TagDefinition<RoleKind>> roleKindTags;
        private static readonly Dictionary<string, TagDefinition<ContentKind>> contentKindTags;
        private static readonly Dictionary<string, TagDefinition<EventDetail>> eventDetailTags;
        private static readonly Dictionary<string, TagDefinition<NoteKind2>> noteKind2Tags;
        private static readonly Dictionary<string, TagDefinition<NoteCategory>> noteCategoryTags;
        private static readonly Dictionary<string, TagDefinition<FactType>> factTypeTags;
        private static readonly Dictionary<string, TagDefinition<AssociationKind>> associationKindTags;
        private static readonly Dictionary<string, TagDefinition<DateKind>> dateKindTags;
        private static readonly Dictionary<string, TagDefinition<SourceKind>> sourceKindTags;
        private static readonly Dictionary<string, TagDefinition<NameTag>> nameTags;
        private static readonly Dictionary<string, TagDefinition<HaplogroupField>> haplogroupFieldTags;
        private static readonly Dictionary<string, TagDefinition<StrField>> strFieldTags;
        private static readonly Dictionary<string, TagDefinition<SnpField>> snpFieldTags;
        private static readonly Dictionary<string, TagDefinition<FeatureField>> featureFieldTags;
        private static readonly Dictionary<string, TagDefinition<SnpBlockField>> snpBlockFieldTags;
        private static readonly Dictionary<string, TagDefinition<FeatureBlockField>> featureBlockFieldTags;
        private static readonly Dictionary<string, TagDefinition<StrBlockField>> strBlockFieldTags;
        private static readonly Dictionary<string, TagDefinition<SnpField2>> snpField2Tags;
        private static readonly Dictionary<string, TagDefinition<RecordKind2>> recordKind2Tags;
        /// <summary>
        /// Returns the instance held in recordKindTags itself, not a copy, so an Add or Remove
        /// through this property changes the table for every caller. The static constructor assigns
        /// every backing field, so this getter and the others below never return null once the
        /// class is initialized.
        /// </summary>
        internal static Dictionary<string, TagDefinition<RecordKind>> RecordKindTags
        {
            get { return recordKindTags; }
        }
        /// <summary>
        /// The five keys registered in the static constructor are the only ones present. Reading
        /// any other string through the indexer throws KeyNotFoundException, so code that may meet
        /// other tags needs TryGetValue or ContainsKey.
        /// </summary>
        internal static Dictionary<string, TagDefinition<IndividualTag>> IndividualTags
        {
            get { return individualTags; }
        }
        /// <summary>
        /// Holds the four entries for Husband, Wife, Child and Event; any other key makes
        /// TryGetValue return false.
        /// </summary>
        internal static Dictionary<string, TagDefinition<RecordTag>> RecordTags
        {
            get { return recordTags; }
        }
        /// <summary>
        /// Count is 0 after the static constructor, so every TryGetValue returns false until
        /// entries are added through this property.
        /// </summary>
        internal static Dictionary<string, TagDefinition<SourceTag>> SourceTags
        {
            get { return sourceTags; }
        }
        internal static Dictionary<string, TagDefinition<FamilyTag>> FamilyTags
        {
            get { return familyTags; }
        }
        internal static Dictionary<string, TagDefinition<ContactField>> ContactFieldTags
        {
            get { return contactFieldTags; }
        }
        internal static Dictionary<string, TagDefinition<EntityField>> EntityFieldTags
        {
            get { return entityFieldTags; }
        }
        internal static Dictionary<string, TagDefinition<NoteField>> NoteFieldTags
        {
            get { return noteFieldTags; }
        }
        internal static Dictionary<string, TagDefinition<IncidentField>> IncidentFieldTags
        {
            get { return incidentFieldTags; }
        }
        internal static Dictionary<string, TagDefinition<ContactField2>> ContactField2Tags
        {
            get { return contactField2Tags; }
        }
        internal static Dictionary<string, TagDefinition<HeaderTag>> HeaderTags
        {
            get { return headerTags; }
        }
        internal static Dictionary<string, TagDefinition<ReferenceField>> ReferenceFieldTags
        {
            get { return referenceFieldTags; }
        }
        internal static Dictionary<string, TagDefinition<LabelKind>> LabelKindTags
        {
            get { return labelKindTags; }
        }
        internal static Dictionary<string, TagDefinition<MediaKind>> MediaKindTags
        {
            get { return mediaKindTags; }
        }
        internal static Dictionary<string, TagDefinition<NoteType>> NoteTypeTags
        {
            get { return noteTypeTags; }
        }
        internal static Dictionary<string, TagDefinition<CitationType>> CitationTypeTags
        {
            get { return citationTypeTags; }
        }
        internal static Dictionary<string, TagDefinition<DetailKind>> DetailKindTags
        {
            get { return detailKindTags; }
        }
        internal static Dictionary<string, TagDefinition<AddressPart>> AddressPartTags
        {
            get { return addressPartTags; }
        }
        internal static Dictionary<string, TagDefinition<FieldKind>> FieldKindTags
        {
            get { return fieldKindTags; }
        }
        internal static Dictionary<string, TagDefinition<TagKind>> TagKindTags
        {
            get { return tagKindTags; }
        }
        internal static Dictionary<string, TagDefinition<ContactKind>> ContactKindTags
        {
            get { return contactKindTags; }
        }
        internal static Dictionary<string, TagDefinition<CharacterEncoding>> CharacterEncodingTags
        {
            get { return characterEncodingTags; }
        }
        internal static Dictionary<string, TagDefinition<ItemCode>> ItemCodeTags
        {
            get { return itemCodeTags; }
        }
        internal static Dictionary<string, TagDefinition<EntryKind>> EntryKindTags
        {
            get { return entryKindTags; }
        }
        internal static Dictionary<string, TagDefinition<EventKind>> EventKindTags
        {
            get { return eventKindTags; }
        }
        internal static Dictionary<string, TagDefinition<RecordTag2>> RecordTag2Tags
        {
            get { return recordTag2Tags; }
        }
        /// <summary>
        /// Holds three entries, for EventTag.Date, Place and Type, each with MinCount 1 and
        /// MaxCount 1 from the TagDefinition constructor.
        /// </summary>
        internal static Dictionary<string, TagDefinition<EventTag>> EventTags
        {
            get { return eventTags; }
        }
        internal static Dictionary<string, TagDefinition<RecordField>> RecordFieldTags
        {
            get { return recordFieldTags; }
        }
        internal static Dictionary<string, TagDefinition<Edge>> EdgeTags
        {
            get { return edgeTags; }
        }
        internal static Dictionary<string, TagDefinition<TagKind2>> TagKind2Tags
        {
            get { return tagKind2Tags; }
        }
        internal static Dictionary<string, TagDefinition<EntryKind2>> EntryKind2Tags
        {
            get { return entryKind2Tags; }
        }
        internal static Dictionary<string, TagDefinition<CitationKind>> CitationKindTags
        {
            get { return citationKindTags; }
        }
        internal static Dictionary<string, TagDefinition<PlaceKind>> PlaceKindTags
        {
            get { return placeKindTags; }
        }
        internal static Dictionary<string, TagDefinition<PlaceType>> PlaceTypeTags
        {
            get { return placeTypeTags; }
        }
        internal static Dictionary<string, TagDefinition<NameValueType>> NameValueTypeTags
        {
            get { return nameValueTypeTags; }
        }
        internal static Dictionary<string, TagDefinition<NameKind>> NameKindTags
        {
            get { return nameKindTags; }
        }
        internal static Dictionary<string, TagDefinition<CitationKind2>> CitationKind2Tags
        {
            get { return citationKind2Tags; }
        }
        internal static Dictionary<string, TagDefinition<DetailKind2>> DetailKind2Tags
        {
            get { return detailKind2Tags; }
        }
        internal static Dictionary<string, TagDefinition<NoteKind>> NoteKindTags
        {
            get { return noteKindTags; }
        }
        internal static Dictionary<string, TagDefinition<AttributeField>> AttributeFieldTags
        {
            get { return attributeFieldTags; }
        }
        internal static Dictionary<string, TagDefinition<RoleKind>> RoleKindTags
        {
            get { return roleKindTags; }
        }
        internal static Dictionary<string, TagDefinition<ContentKind>> ContentKindTags
        {
            get { return contentKindTags; }
        }
        internal static Dictionary<string, TagDefinition<EventDetail>> EventDetailTags
        {
            get { return eventDetailTags; }
        }
        /// <summary>
        /// Holds entries for NoteKind2.Relation and Status only; a lookup can never yield
        /// NoteKind2.Note from this table as built.
        /// </summary>
        internal static Dictionary<string, TagDefinition<NoteKind2>> NoteKind2Tags
        {
            get { return noteKind2Tags; }
        }
        internal static Dictionary<string, TagDefinition<NoteCategory>> NoteCategoryTags
        {
            get { return noteCategoryTags; }
        }
        internal static Dictionary<string, TagDefinition<FactType>> FactTypeTags
        {
            get { return factTypeTags; }
        }
        internal static Dictionary<string, TagDefinition<AssociationKind>> AssociationKindTags
        {
            get { return associationKindTags; }
        }
        internal static Dictionary<string, TagDefinition<DateKind>> DateKindTags
        {
            get { return dateKindTags; }
        }
        internal static Dictionary<string, TagDefinition<SourceKind>> SourceKindTags
        {
            get { return sourceKindTags; }
        }
        internal static Dictionary<string, TagDefinition<NameTag>> NameTags
        {
            get { return nameTags; }
        }
        internal static Dictionary<string, TagDefinition<HaplogroupField>> HaplogroupFieldTags
        {
            get { return haplogroupFieldTags; }
        }
        internal static Dictionary<string, TagDefinition<StrField>> StrFieldTags
        {
            get { return strFieldTags; }
        }
        internal static Dictionary<string, TagDefinition<SnpField>> SnpFieldTags
        {
            get { return snpFieldTags; }
        }
        internal static Dictionary<string, TagDefinition<FeatureField>> FeatureFieldTags
        {
            get { return featureFieldTags; }
        }
        internal static Dictionary<string, TagDefinition<SnpBlockField>> SnpBlockFieldTags
        {
            get { return snpBlockFieldTags; }
        }
        internal static Dictionary<string, TagDefinition<FeatureBlockField>> FeatureBlockFieldTags
        {
            get { return featureBlockFieldTags; }
        }
        internal static Dictionary<string, TagDefinition<StrBlockField>> StrBlockFieldTags
        {
            get { return strBlockFieldTags; }
        }
        internal static Dictionary<string, TagDefinition<SnpField2>> SnpField2Tags
        {
            get { return snpField2Tags; }
        }
        internal static Dictionary<string, TagDefinition<RecordKind2>> RecordKind2Tags
        {
            get { return recordKind2Tags; }
        }
        /// <summary>
        /// Fills the tables the GEDCOM reader looks tags up in, keyed by the string-table lookups the
        /// program uses for the same tags. Record tags sit on level 0 itself, so they take 0 for both
        /// counts; every other entry keeps the default of one level below its parent.
        /// </summary>
        static TagTables()
        {
            // A table must be created before its first Add, because Add on a field that is still
            // null throws NullReferenceException. This is why each assignment comes before that
            // table's entries.
            recordKindTags = new Dictionary<string, TagDefinition<RecordKind>>();
            // Key and Tag come from two separate calls with the same argument. Add throws
            // ArgumentException when the key is already present, so if two of these calls return
            // equal strings the static constructor fails, and every later access to TagTables
            // throws TypeInitializationException. This entry ends with Kind Header (0), MinCount
            // 0, MaxCount 0 and Description null.
            recordKindTags.Add(Localization3.StringTable.cwao(45868), new TagDefinition<RecordKind> { Kind = RecordKind.Header, Tag = Localization3.StringTable.cwao(45868), MinCount = 0, MaxCount = 0 });
            // Kind is Individual (12); the initializer again sets both counts to 0, overriding the
            // 1 from the constructor.
            recordKindTags.Add(Localization3.StringTable.cwao(45880), new TagDefinition<RecordKind> { Kind = RecordKind.Individual, Tag = Localization3.StringTable.cwao(45880), MinCount = 0, MaxCount = 0 });
            recordKindTags.Add(Localization3.StringTable.cwao(45916), new TagDefinition<RecordKind> { Kind = RecordKind.Family, Tag = Localization3.StringTable.cwao(45916), MinCount = 0, MaxCount = 0 });
            // Trailer (11) is the last of the four record entries; the other RecordKind members,
            // such as Source or Note, get no key here.
            recordKindTags.Add(Localization3.StringTable.cwao(45938), new TagDefinition<RecordKind> { Kind = RecordKind.Trailer, Tag = Localization3.StringTable.cwao(45938), MinCount = 0, MaxCount = 0 });
            // The five entries below name neither count, so each keeps MinCount 1 and MaxCount 1
            // from the TagDefinition constructor.
            individualTags = new Dictionary<string, TagDefinition<IndividualTag>>();
            individualTags.Add(Localization3.StringTable.cwao(46008), new TagDefinition<IndividualTag> { Kind = IndividualTag.Name, Tag = Localization3.StringTable.cwao(46008) });
            individualTags.Add(Localization3.StringTable.cwao(45998), new TagDefinition<IndividualTag> { Kind = IndividualTag.Sex, Tag = Localization3.StringTable.cwao(45998) });
            individualTags.Add(Localization3.StringTable.cwao(38822), new TagDefinition<IndividualTag> { Kind = IndividualTag.Event, Tag = Localization3.StringTable.cwao(38822) });
            // Registered as Death (39). Deceased, Living and Alive have no entry, so they cannot
            // be reached through this table.
            individualTags.Add(Localization3.StringTable.cwao(38834), new TagDefinition<IndividualTag> { Kind = IndividualTag.Death, Tag = Localization3.StringTable.cwao(38834) });
            individualTags.Add(Localization3.StringTable.cwao(46020), new TagDefinition<IndividualTag> { Kind = IndividualTag.ChildFamily, Tag = Localization3.StringTable.cwao(46020) });
            // Four entries follow, all with the default counts of 1 and 1.
            recordTags = new Dictionary<string, TagDefinition<RecordTag>>();
            recordTags.Add(Localization3.StringTable.cwao(43658), new TagDefinition<RecordTag> { Kind = RecordTag.Husband, Tag = Localization3.StringTable.cwao(43658) });
            recordTags.Add(Localization3.StringTable.cwao(43646), new TagDefinition<RecordTag> { Kind = RecordTag.Wife, Tag = Localization3.StringTable.cwao(43646) });
            recordTags.Add(Localization3.StringTable.cwao(44630), new TagDefinition<RecordTag> { Kind = RecordTag.Child, Tag = Localization3.StringTable.cwao(44630) });
            recordTags.Add(Localization3.StringTable.cwao(39118), new TagDefinition<RecordTag> { Kind = RecordTag.Event, Tag = Localization3.StringTable.cwao(39118) });
            // From here most tables are only created, with no entries, so their getters return
            // dictionaries whose Count is 0.
            sourceTags = new Dictionary<string, TagDefinition<SourceTag>>();
            familyTags = new Dictionary<string, TagDefinition<FamilyTag>>();
            contactFieldTags = new Dictionary<string, TagDefinition<ContactField>>();
            entityFieldTags = new Dictionary<string, TagDefinition<EntityField>>();
            noteFieldTags = new Dictionary<string, TagDefinition<NoteField>>();
            incidentFieldTags = new Dictionary<string, TagDefinition<IncidentField>>();
            contactField2Tags = new Dictionary<string, TagDefinition<ContactField2>>();
            headerTags = new Dictionary<string, TagDefinition<HeaderTag>>();
            referenceFieldTags = new Dictionary<string, TagDefinition<ReferenceField>>();
            labelKindTags = new Dictionary<string, TagDefinition<LabelKind>>();
            mediaKindTags = new Dictionary<string, TagDefinition<MediaKind>>();
            noteTypeTags = new Dictionary<string, TagDefinition<NoteType>>();
            citationTypeTags = new Dictionary<string, TagDefinition<CitationType>>();
            detailKindTags = new Dictionary<string, TagDefinition<DetailKind>>();
            addressPartTags = new Dictionary<string, TagDefinition<AddressPart>>();
            fieldKindTags = new Dictionary<string, TagDefinition<FieldKind>>();
            tagKindTags = new Dictionary<string, TagDefinition<TagKind>>();
            contactKindTags = new Dictionary<string, TagDefinition<ContactKind>>();
            characterEncodingTags = new Dictionary<string, TagDefinition<CharacterEncoding>>();
            itemCodeTags = new Dictionary<string, TagDefinition<ItemCode>>();
            entryKindTags = new Dictionary<string, TagDefinition<EntryKind>>();
            eventKindTags = new Dictionary<string, TagDefinition<EventKind>>();
            recordTag2Tags = new Dictionary<string, TagDefinition<RecordTag2>>();
            // Entries are added in the order Date, Place, Type. The order has no effect on lookups
            // by key, but any repeated key among the three would throw as described for the first
            // table.
            eventTags = new Dictionary<string, TagDefinition<EventTag>>();
            eventTags.Add(Localization3.StringTable.cwao(46232), new TagDefinition<EventTag> { Kind = EventTag.Date, Tag = Localization3.StringTable.cwao(46232) });
            eventTags.Add(Localization3.StringTable.cwao(46430), new TagDefinition<EventTag> { Kind = EventTag.Place, Tag = Localization3.StringTable.cwao(46430) });
            eventTags.Add(Localization3.StringTable.cwao(46938), new TagDefinition<EventTag> { Kind = EventTag.Type, Tag = Localization3.StringTable.cwao(46938) });
            recordFieldTags = new Dictionary<string, TagDefinition<RecordField>>();
            edgeTags = new Dictionary<string, TagDefinition<Edge>>();
            tagKind2Tags = new Dictionary<string, TagDefinition<TagKind2>>();
            entryKind2Tags = new Dictionary<string, TagDefinition<EntryKind2>>();
            citationKindTags = new Dictionary<string, TagDefinition<CitationKind>>();
            placeKindTags = new Dictionary<string, TagDefinition<PlaceKind>>();
            placeTypeTags = new Dictionary<string, TagDefinition<PlaceType>>();
            nameValueTypeTags = new Dictionary<string, TagDefinition<NameValueType>>();
            nameKindTags = new Dictionary<string, TagDefinition<NameKind>>();
            citationKind2Tags = new Dictionary<string, TagDefinition<CitationKind2>>();
            detailKind2Tags = new Dictionary<string, TagDefinition<DetailKind2>>();
            noteKindTags = new Dictionary<string, TagDefinition<NoteKind>>();
            attributeFieldTags = new Dictionary<string, TagDefinition<AttributeField>>();
            roleKindTags = new Dictionary<string, TagDefinition<RoleKind>>();
            contentKindTags = new Dictionary<string, TagDefinition<ContentKind>>();
            eventDetailTags = new Dictionary<string, TagDefinition<EventDetail>>();
            noteKind2Tags = new Dictionary<string, TagDefinition<NoteKind2>>();
            // Relation is added before Status; both keep the default counts of 1 and 1.
            noteKind2Tags.Add(Localization3.StringTable.cwao(47162), new TagDefinition<NoteKind2> { Kind = NoteKind2.Relation, Tag = Localization3.StringTable.cwao(47162) });
            noteKind2Tags.Add(Localization3.StringTable.cwao(46624), new TagDefinition<NoteKind2> { Kind = NoteKind2.Status, Tag = Localization3.StringTable.cwao(46624) });
            noteCategoryTags = new Dictionary<string, TagDefinition<NoteCategory>>();
            factTypeTags = new Dictionary<string, TagDefinition<FactType>>();
            associationKindTags = new Dictionary<string, TagDefinition<AssociationKind>>();
            dateKindTags = new Dictionary<string, TagDefinition<DateKind>>();
            sourceKindTags = new Dictionary<string, TagDefinition<SourceKind>>();
            nameTags = new Dictionary<string, TagDefinition<NameTag>>();
            haplogroupFieldTags = new Dictionary<string, TagDefinition<HaplogroupField>>();
            strFieldTags = new Dictionary<string, TagDefinition<StrField>>();
            snpFieldTags = new Dictionary<string, TagDefinition<SnpField>>();
            featureFieldTags = new Dictionary<string, TagDefinition<FeatureField>>();
            snpBlockFieldTags = new Dictionary<string, TagDefinition<SnpBlockField>>();
            featureBlockFieldTags = new Dictionary<string, TagDefinition<FeatureBlockField>>();
            strBlockFieldTags = new Dictionary<string, TagDefinition<StrBlockField>>();
            snpField2Tags = new Dictionary<string, TagDefinition<SnpField2>>();
            // This is the last assignment; once it runs, every static table field holds a
            // dictionary.
            recordKind2Tags = new Dictionary<string, TagDefinition<RecordKind2>>();
        }
        /// <summary>
        /// The body does nothing. Creating an instance still runs the static constructor first if
        /// no earlier use of TagTables has already run it.
        /// </summary>
        public TagTables()
        {
        }
    }
}
