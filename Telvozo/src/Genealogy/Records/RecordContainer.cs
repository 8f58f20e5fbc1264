/*
 * Defines the row shapes of a genealogy store as nested classes. There is one class for each kind
 * of row: albums, citations, families, facts, individuals, media, notes, places, repositories,
 * sources, research tasks, and their per-language and connection rows. Each property is a plain
 * getter and setter over its own private field. Each also carries a DbField attribute whose text
 * is a snake_case name, so code that reads those attributes can move values between rows and
 * objects by name. Rows refer to one another by repeating a parent's id name, as album_id does on
 * Album and AlbumLangData. No class shares state, checks a value or cares in which order its
 * setters run.
 */
using Telvozo.MyFamilyTree;
using System;

namespace Genealogy.Records
{
    /// <summary>
    /// Because the outer class is internal, the public nested classes cannot be named from outside
    /// this assembly. Renaming or retyping a property can therefore only break code inside it. The
    /// DbField text, not the C# name, is what ties a member to its stored name. Editing that text
    /// is the change most likely to break reads and writes unnoticed.
    /// </summary>
    internal class RecordContainer
    {
        /// <summary>
        /// Holds one language's title and description for an album. It points back to the album
        /// through AlbumId, which carries the same 'album_id' name as Album.Id. The pair of AlbumId
        /// and Language picks out one variant, but nothing here prevents two objects with the same
        /// pair. Whether such duplicates can exist depends on the store or the caller.
        /// </summary>
        public class AlbumLangData
        {
            private long id;
            private long albumId;
            private byte language;
            private string title;
            private string description;

            /// <summary>
            /// The row's own key uses the name 'album_lang_data_id', distinct from the parent's
            /// 'album_id'. A reader can therefore tell the two apart even though both are plain
            /// longs.
            /// </summary>
            [DbField("album_lang_data_id")]
            public long Id
            {
                get => this.id;
                set
                {
                    this.id = value;
                }
            }

            /// <summary>
            /// AlbumId is a non-nullable long, so an object whose parent was never set reads 0, the
            /// same value as an explicit 0. The setter stores any value, including negatives,
            /// without checking that an album with that id exists.
            /// </summary>
            [DbField("album_id")]
            public long AlbumId
            {
                get => this.albumId;
                set
                {
                    this.albumId = value;
                }
            }

            /// <summary>
            /// Language is a byte rather than an enum, so any value from 0 to 255 is accepted.
            /// Assigning an int needs a cast; under the default unchecked cast, 256 wraps to 0 and
            /// 300 to 44. The 'data_language' name recurs on every per-language class here except
            /// GedcomExtension, which uses 'lang'.
            /// </summary>
            [DbField("data_language")]
            public byte Language
            {
                get => this.language;
                set
                {
                    this.language = value;
                }
            }

            /// <summary>
            /// Title and Description accept null and empty strings alike, and the setters keep
            /// whichever they get. A reader that needs to tell a missing translation from an empty
            /// one must make that distinction itself.
            /// </summary>
            [DbField("title")]
            public string Title
            {
                get => this.title;
                set
                {
                    this.title = value;
                }
            }

            [DbField("description")]
            public string Description
            {
                get => this.description;
                set
                {
                    this.description = value;
                }
            }

            public AlbumLangData()
            {
            }
        }

        /// <summary>
        /// Carries only a key and a delete flag. Everything readable about an album lives in other
        /// classes: text in AlbumLangData and membership in MediaItemToAlbumConnection, both of
        /// which repeat the 'album_id' name.
        /// </summary>
        public class Album
        {
            private long id;
            private bool deleteFlag;

            [DbField("album_id")]
            public long Id
            {
                get => this.id;
                set
                {
                    this.id = value;
                }
            }

            /// <summary>
            /// The deleted state is a bool field, so a deleted album still loads as an ordinary
            /// object. Nothing in this class filters on the flag; any listing that should hide
            /// deleted albums has to test DeleteFlag itself.
            /// </summary>
            [DbField("delete_flag")]
            public bool DeleteFlag
            {
                get => this.deleteFlag;
                set
                {
                    this.deleteFlag = value;
                }
            }

            /// <summary>
            /// A public parameterless constructor lets code create an empty record and fill it
            /// through the setters in any order. Until each setter runs, the fields hold their
            /// defaults: 0 for numbers, false for bools and null for strings and arrays.
            /// </summary>
            public Album()
            {
            }
        }

        /// <summary>
        /// Holds one language's description for a citation. CitationId carries the same
        /// 'citation_id' name as Citation2.Id. Like the other per-language classes, it is keyed by
        /// the parent id together with a byte Language.
        /// </summary>
        public class CitationLangData
        {
            private long id;
            private long citationId;
            private byte language;
            private string description;

            [DbField("citation_lang_data_id")]
            public long Id
            {
                get => this.id;
                set
                {
                    this.id = value;
                }
            }

            /// <summary>
            /// CitationId defaults to 0 and accepts any long. Pairing it with an existing citation
            /// is up to whoever fills the object.
            /// </summary>
            [DbField("citation_id")]
            public long CitationId
            {
                get => this.citationId;
                set
                {
                    this.citationId = value;
                }
            }

            [DbField("data_language")]
            public byte Language
            {
                get => this.language;
                set
                {
                    this.language = value;
                }
            }

            [DbField("description")]
            public string Description
            {
                get => this.description;
                set
                {
                    this.description = value;
                }
            }

            public CitationLangData()
            {
            }
        }

        /// <summary>
        /// Describes a citation of a source. SourceId carries the 'source_id' name shared with
        /// Source2.Id and SourceLangData.SourceId. The date is held twice: as raw bytes in Date and
        /// as three longs beside it. The class carries both TokenOnItemId and ExternalTokenOnItemId
        /// under separate names. Each setter only stores its value, so nothing here keeps the date
        /// fields, the two token ids or the delete flag consistent with one another.
        /// </summary>
        public class Citation2
        {
            private long id;
            private long sourceId;
            private string page;
            private byte confidence;
            private string eventType;
            private string eventRole;
            private byte[] date;
            private long sortedDate;
            private long lowerBoundSearchDate;
            private long upperBoundSearchDate;
            private bool deleteFlag;
            private long tokenOnItemId;
            private long externalTokenOnItemId;

            [DbField("citation_id")]
            public long Id
            {
                get
                {
                    return this.id;
                }
                set
                {
                    this.id = value;
                }
            }

            [DbField("source_id")]
            public long SourceId
            {
                get
                {
                    return this.sourceId;
                }
                set
                {
                    this.sourceId = value;
                }
            }

            /// <summary>
            /// Page is free text rather than a number. A value such as '12-14' or 'iv' fits as
            /// readily as '12', and null is accepted.
            /// </summary>
            [DbField("page")]
            public string Page
            {
                get => this.page;
                set
                {
                    this.page = value;
                }
            }

            /// <summary>
            /// Confidence is a byte, so it spans 0 to 255 with no narrower range enforced here. An
            /// int outside that range must be cast, and an unchecked cast of 260 stores 4.
            /// </summary>
            [DbField("confidence")]
            public byte Confidence
            {
                get
                {
                    return this.confidence;
                }
                set
                {
                    this.confidence = value;
                }
            }

            /// <summary>
            /// EventType and EventRole are plain strings with no fixed set of values checked here.
            /// Comparing them is ordinal or culture-aware only as the caller chooses.
            /// </summary>
            [DbField("event_type")]
            public string EventType
            {
                get => this.eventType;
                set
                {
                    this.eventType = value;
                }
            }

            [DbField("event_role")]
            public string EventRole
            {
                get => this.eventRole;
                set
                {
                    this.eventRole = value;
                }
            }

            /// <summary>
            /// The setter keeps the array reference it is given, and the getter hands back that
            /// same reference. A caller that changes the bytes after setting them, or after reading
            /// them, changes this record's Date too. Null is accepted.
            /// </summary>
            [DbField("date")]
            public byte[] Date
            {
                get => this.date;
                set
                {
                    this.date = value;
                }
            }

            /// <summary>
            /// SortedDate is stored beside Date but is not computed from it. Setting Date leaves
            /// SortedDate as it was, so a caller changing the raw date must also update this value
            /// and the two search bounds.
            /// </summary>
            [DbField("sorted_date")]
            public long SortedDate
            {
                get => this.sortedDate;
                set
                {
                    this.sortedDate = value;
                }
            }

            /// <summary>
            /// LowerBoundSearchDate and UpperBoundSearchDate are independent longs. Nothing
            /// requires the lower to be at most the upper, or either to agree with Date, and both
            /// read 0 until set.
            /// </summary>
            [DbField("lower_bound_search_date")]
            public long LowerBoundSearchDate
            {
                get => this.lowerBoundSearchDate;
                set
                {
                    this.lowerBoundSearchDate = value;
                }
            }

            [DbField("upper_bound_search_date")]
            public long UpperBoundSearchDate
            {
                get => this.upperBoundSearchDate;
                set
                {
                    this.upperBoundSearchDate = value;
                }
            }

            /// <summary>
            /// DeleteFlag is a bool here, unlike IndividualEvent and Note2, which map 'delete_flag'
            /// to two members. A citation has only this one.
            /// </summary>
            [DbField("delete_flag")]
            public bool DeleteFlag
            {
                get => this.deleteFlag;
                set
                {
                    this.deleteFlag = value;
                }
            }

            /// <summary>
            /// TokenOnItemId carries the same 'token_on_item_id' name as TokenOnItem.Id. It
            /// defaults to 0, so a citation that was never linked reads 0, the same value as a link
            /// to id 0.
            /// </summary>
            [DbField("token_on_item_id")]
            public long TokenOnItemId
            {
                get => this.tokenOnItemId;
                set
                {
                    this.tokenOnItemId = value;
                }
            }

            /// <summary>
            /// ExternalTokenOnItemId is a separate long with its own 'external_token_on_item_id'
            /// name. Setting either token id leaves the other untouched.
            /// </summary>
            [DbField("external_token_on_item_id")]
            public long ExternalTokenOnItemId
            {
                get => this.externalTokenOnItemId;
                set
                {
                    this.externalTokenOnItemId = value;
                }
            }

            public Citation2()
            {
            }
        }

        /// <summary>
        /// Holds one language's header for a family fact, tied back through FamilyFactId, which
        /// shares 'family_fact_id' with FamilyFact.Id. Its Header is a string. The similarly shaped
        /// IndividualFact keeps its Header as a byte array, so code moving headers between the two
        /// cannot simply assign one to the other.
        /// </summary>
        public class FamilyFactLang
        {
            private long id;
            private long familyFactId;
            private byte language;
            private string header;

            /// <summary>
            /// The key name is 'family_fact_lang_id', without the '_data' that most other
            /// per-language keys here carry. Code building these names from a pattern must
            /// special-case it.
            /// </summary>
            [DbField("family_fact_lang_id")]
            public long Id
            {
                get
                {
                    return this.id;
                }
                set
                {
                    this.id = value;
                }
            }

            [DbField("family_fact_id")]
            public long FamilyFactId
            {
                get => this.familyFactId;
                set
                {
                    this.familyFactId = value;
                }
            }

            [DbField("data_language")]
            public byte Language
            {
                get => this.language;
                set
                {
                    this.language = value;
                }
            }

            [DbField("header")]
            public string Header
            {
                get => this.header;
                set
                {
                    this.header = value;
                }
            }

            public FamilyFactLang()
            {
            }
        }

        /// <summary>
        /// Describes one fact about a family, linked through FamilyId, which carries the
        /// 'family_id' name shared with Family2.Id. It repeats the date layout of Citation2: raw
        /// Date bytes with SortedDate and two search bounds as longs. It also links to a place
        /// through PlaceId and to a token row through TokenOnItemId. Every field is stored as
        /// given, so the date values, the place link and the flags stay consistent only if the
        /// filling code keeps them so.
        /// </summary>
        public class FamilyFact
        {
            private long id;
            private long familyId;
            private string token;
            private string factType;
            private string spouseAge;
            private byte[] date;
            private long sortedDate;
            private long lowerBoundSearchDate;
            private long upperBoundSearchDate;
            private bool isCurrent;
            private byte privacyLevel;
            private string guid;
            private long placeId;
            private bool deleteFlag;
            private long tokenOnItemId;

            [DbField("family_fact_id")]
            public long Id
            {
                get
                {
                    return this.id;
                }
                set
                {
                    this.id = value;
                }
            }

            [DbField("family_id")]
            public long FamilyId
            {
                get
                {
                    return this.familyId;
                }
                set
                {
                    this.familyId = value;
                }
            }

            /// <summary>
            /// Token and FactType are two separate strings. Nothing here derives one from the
            /// other, and either may be null.
            /// </summary>
            [DbField("token")]
            public string Token
            {
                get => this.token;
                set
                {
                    this.token = value;
                }
            }

            [DbField("fact_type")]
            public string FactType
            {
                get => this.factType;
                set
                {
                    this.factType = value;
                }
            }

            /// <summary>
            /// SpouseAge is text, not a number, so values like '34' and 'about 40' are equally
            /// storable. Any arithmetic needs parsing first, and that parsing can fail.
            /// </summary>
            [DbField("spouse_age")]
            public string SpouseAge
            {
                get => this.spouseAge;
                set
                {
                    this.spouseAge = value;
                }
            }

            /// <summary>
            /// As in Citation2, the byte array is shared by reference with whoever set or read it.
            /// Mutating it elsewhere mutates this fact's date.
            /// </summary>
            [DbField("date")]
            public byte[] Date
            {
                get => this.date;
                set
                {
                    this.date = value;
                }
            }

            [DbField("sorted_date")]
            public long SortedDate
            {
                get => this.sortedDate;
                set
                {
                    this.sortedDate = value;
                }
            }

            [DbField("lower_bound_search_date")]
            public long LowerBoundSearchDate
            {
                get => this.lowerBoundSearchDate;
                set
                {
                    this.lowerBoundSearchDate = value;
                }
            }

            [DbField("upper_bound_search_date")]
            public long UpperBoundSearchDate
            {
                get => this.upperBoundSearchDate;
                set
                {
                    this.upperBoundSearchDate = value;
                }
            }

            /// <summary>
            /// IsCurrent is a plain bool. Nothing here ensures that only one fact per family has it
            /// set; each object stores its own value independently.
            /// </summary>
            [DbField("is_current")]
            public bool IsCurrent
            {
                get => this.isCurrent;
                set
                {
                    this.isCurrent = value;
                }
            }

            /// <summary>
            /// PrivacyLevel is a byte, from 0 to 255, with no narrower range checked. An unchecked
            /// cast from int keeps only the low eight bits, so 257 stores 1.
            /// </summary>
            [DbField("privacy_level")]
            public byte PrivacyLevel
            {
                get => this.privacyLevel;
                set
                {
                    this.privacyLevel = value;
                }
            }

            /// <summary>
            /// Guid is a string, not a System.Guid, so its format is never checked here. Inside
            /// this class, the simple name Guid in an expression binds to this string property
            /// rather than to System.Guid, so calling System.Guid.NewGuid needs the full name.
            /// </summary>
            [DbField("guid")]
            public string Guid
            {
                get => this.guid;
                set
                {
                    this.guid = value;
                }
            }

            /// <summary>
            /// PlaceId shares the 'place_id' name with Place2.Id and PlaceLangData.PlaceId. As a
            /// non-nullable long it reads 0 when no place was set.
            /// </summary>
            [DbField("place_id")]
            public long PlaceId
            {
                get => this.placeId;
                set
                {
                    this.placeId = value;
                }
            }

            [DbField("delete_flag")]
            public bool DeleteFlag
            {
                get => this.deleteFlag;
                set
                {
                    this.deleteFlag = value;
                }
            }

            [DbField("token_on_item_id")]
            public long TokenOnItemId
            {
                get => this.tokenOnItemId;
                set
                {
                    this.tokenOnItemId = value;
                }
            }

            public FamilyFact()
            {
            }
        }

        /// <summary>
        /// Joins an individual to a family. FamilyId carries the 'family_id' name and IndividualId
        /// carries 'individual_id', the name used by Individual.Id. A byte role type and a byte
        /// child order describe the link. The connection has its own key and delete flag, so
        /// deleting a link is a flag change on this row, separate from anything on the family or
        /// the individual.
        /// </summary>
        public class FamilyIndividualConnection
        {
            private long id;
            private bool deleteFlag;
            private long createTimestamp;
            private long familyId;
            private long individualId;
            private byte individualRoleType;
            private byte childOrderInFamily;

            [DbField("family_individual_connection_id")]
            public long Id
            {
                get => this.id;
                set
                {
                    this.id = value;
                }
            }

            [DbField("delete_flag")]
            public bool DeleteFlag
            {
                get => this.deleteFlag;
                set
                {
                    this.deleteFlag = value;
                }
            }

            /// <summary>
            /// The Map text is a SQL select expression that adds zero to create_timestamp and
            /// aliases the result back to the same name. The column therefore arrives as a number
            /// suited to this long property rather than in its stored form. If the Map is removed,
            /// the value reaches the property unconverted.
            /// </summary>
            [DbField("create_timestamp", Map = "create_timestamp+0 AS create_timestamp")]
            public long CreateTimestamp
            {
                get => this.createTimestamp;
                set
                {
                    this.createTimestamp = value;
                }
            }

            [DbField("family_id")]
            public long FamilyId
            {
                get
                {
                    return this.familyId;
                }
                set
                {
                    this.familyId = value;
                }
            }

            [DbField("individual_id")]
            public long IndividualId
            {
                get
                {
                    return this.individualId;
                }
                set
                {
                    this.individualId = value;
                }
            }

            /// <summary>
            /// IndividualRoleType is a byte with no set of allowed values given here. Any 0 to 255
            /// value is stored, and its meaning is left to the code that reads it.
            /// </summary>
            [DbField("individual_role_type")]
            public byte IndividualRoleType
            {
                get => this.individualRoleType;
                set
                {
                    this.individualRoleType = value;
                }
            }

            /// <summary>
            /// ChildOrderInFamily is a byte, so it holds orders 0 through 255. Assigning 256 from
            /// an int needs a cast and, unchecked, wraps to 0, which would put that child level
            /// with a child at position 0.
            /// </summary>
            [DbField("child_order_in_family")]
            public byte ChildOrderInFamily
            {
                get => this.childOrderInFamily;
                set
                {
                    this.childOrderInFamily = value;
                }
            }

            public FamilyIndividualConnection()
            {
            }
        }

        /// <summary>
        /// Holds a family's own data: a byte status, a string Guid, a delete flag, a mapped
        /// creation time and a token link. Members and facts are not here; they live in
        /// FamilyIndividualConnection and FamilyFact, which repeat the 'family_id' name.
        /// </summary>
        public class Family2
        {
            private long id;
            private byte status;
            private string guid;
            private bool deleteFlag;
            private long createTimestamp;
            private long tokenOnItemId;

            [DbField("family_id")]
            public long Id
            {
                get
                {
                    return this.id;
                }
                set
                {
                    this.id = value;
                }
            }

            /// <summary>
            /// Status is a byte, from 0 to 255, stored without checks. As with ResearchTask.Status,
            /// the meaning of each value is defined outside this class.
            /// </summary>
            [DbField("status")]
            public byte Status
            {
                get => this.status;
                set
                {
                    this.status = value;
                }
            }

            [DbField("guid")]
            public string Guid
            {
                get => this.guid;
                set
                {
                    this.guid = value;
                }
            }

            [DbField("delete_flag")]
            public bool DeleteFlag
            {
                get => this.deleteFlag;
                set
                {
                    this.deleteFlag = value;
                }
            }

            /// <summary>
            /// Uses the same Map expression as the other CreateTimestamp properties, so the long
            /// receives the column after it has been turned into a number by the select.
            /// </summary>
            [DbField("create_timestamp", Map = "create_timestamp+0 AS create_timestamp")]
            public long CreateTimestamp
            {
                get => this.createTimestamp;
                set
                {
                    this.createTimestamp = value;
                }
            }

            [DbField("token_on_item_id")]
            public long TokenOnItemId
            {
                get => this.tokenOnItemId;
                set
                {
                    this.tokenOnItemId = value;
                }
            }

            public Family2()
            {
            }
        }

        /// <summary>
        /// Attaches an extra token and value to some parent row. ParentId is a bare long;
        /// ParentType is free text stored next to it, so the pair together names the parent.
        /// Nothing here checks that the pair points at an existing row, or that ParentType is
        /// spelled consistently from one object to the next.
        /// </summary>
        public class GedcomExtension
        {
            private long id;
            private long parentId;
            private string parentType;
            private string token;
            private byte lang;
            private string value;

            [DbField("gedcom_extension_id")]
            public long Id
            {
                get => this.id;
                set
                {
                    this.id = value;
                }
            }

            [DbField("parent_id")]
            public long ParentId
            {
                get
                {
                    return this.parentId;
                }
                set
                {
                    this.parentId = value;
                }
            }

            [DbField("parent_type")]
            public string ParentType
            {
                get => this.parentType;
                set
                {
                    this.parentType = value;
                }
            }

            [DbField("token")]
            public string Token
            {
                get => this.token;
                set
                {
                    this.token = value;
                }
            }

            /// <summary>
            /// Lang uses the name 'lang' rather than 'data_language' like the other per-language
            /// classes. Code that finds language fields by name must look for both.
            /// </summary>
            [DbField("lang")]
            public byte Lang
            {
                get
                {
                    return this.lang;
                }
                set
                {
                    this.lang = value;
                }
            }

            /// <summary>
            /// The backing field is also called value. Inside the setter, this.value is the field
            /// and value is the implicit setter argument; without the this prefix the line would
            /// assign the argument to itself and the field would never change.
            /// </summary>
            [DbField("value")]
            public string Value
            {
                get => this.value;
                set
                {
                    this.value = value;
                }
            }

            public GedcomExtension()
            {
            }
        }

        /// <summary>
        /// Holds two counters per entity type id: NextIdentifierValue and NextTempIdentifierValue.
        /// The properties do not advance themselves. Reading 41 and then storing 42 are two
        /// separate steps for the caller, and this class does nothing to stop two callers from both
        /// reading 41.
        /// </summary>
        public class GeneEntityType
        {
            private long id;
            private long nextIdentifierValue;
            private long nextTempIdentifierValue;

            [DbField("gene_entity_type_id")]
            public long Id
            {
                get => this.id;
                set
                {
                    this.id = value;
                }
            }

            [DbField("next_identifier_value")]
            public long NextIdentifierValue
            {
                get => this.nextIdentifierValue;
                set
                {
                    this.nextIdentifierValue = value;
                }
            }

            [DbField("next_temp_identifier_value")]
            public long NextTempIdentifierValue
            {
                get
                {
                    return this.nextTempIdentifierValue;
                }
                set
                {
                    this.nextTempIdentifierValue = value;
                }
            }

            public GeneEntityType()
            {
            }
        }

        /// <summary>
        /// Records a rectangle on an image linked to an individual. The key is named
        /// 'image_to_individual_face_tagging_id', not after the class, so searches for this row
        /// should use that text. MediaItemToItemConnectionId repeats the key name of
        /// MediaItemToItemConnection, and IndividualId repeats Individual.Id's name. The
        /// personal-photo fields, the tag source and creator, and the visibility flag are all
        /// stored independently.
        /// </summary>
        public class FaceTagging
        {
            private long id;
            private long mediaItemToItemConnectionId;
            private long personalPhotoMediaItem;
            private long individualId;
            private bool deleteFlag;
            private string guid;
            private int x;
            private int y;
            private int width;
            private int height;
            private byte tagSource;
            private long tagCreator;
            private bool isPersonalPhoto;
            private bool isInvisible;

            [DbField("image_to_individual_face_tagging_id")]
            public long Id
            {
                get => this.id;
                set
                {
                    this.id = value;
                }
            }

            [DbField("media_item_to_item_connection_id")]
            public long MediaItemToItemConnectionId
            {
                get => this.mediaItemToItemConnectionId;
                set
                {
                    this.mediaItemToItemConnectionId = value;
                }
            }

            /// <summary>
            /// PersonalPhotoMediaItem is named without an '_id' suffix yet holds a long. It is set
            /// independently of IsPersonalPhoto, so a true flag with a 0 item, or the reverse, is
            /// storable.
            /// </summary>
            [DbField("personal_photo_media_item")]
            public long PersonalPhotoMediaItem
            {
                get => this.personalPhotoMediaItem;
                set
                {
                    this.personalPhotoMediaItem = value;
                }
            }

            [DbField("individual_id")]
            public long IndividualId
            {
                get
                {
                    return this.individualId;
                }
                set
                {
                    this.individualId = value;
                }
            }

            [DbField("delete_flag")]
            public bool DeleteFlag
            {
                get => this.deleteFlag;
                set
                {
                    this.deleteFlag = value;
                }
            }

            [DbField("guid")]
            public string Guid
            {
                get => this.guid;
                set
                {
                    this.guid = value;
                }
            }

            /// <summary>
            /// X, Y, Width and Height are ints stored as given. Negative sizes, or a rectangle
            /// reaching past the image, are not rejected here. For example, X 100 with Width -20 is
            /// kept exactly as written.
            /// </summary>
            [DbField("x")]
            public int X
            {
                get => this.x;
                set
                {
                    this.x = value;
                }
            }

            [DbField("y")]
            public int Y
            {
                get => this.y;
                set
                {
                    this.y = value;
                }
            }

            [DbField("width")]
            public int Width
            {
                get => this.width;
                set
                {
                    this.width = value;
                }
            }

            [DbField("height")]
            public int Height
            {
                get => this.height;
                set
                {
                    this.height = value;
                }
            }

            /// <summary>
            /// TagSource is a byte and TagCreator a long. The two are not tied together here, so a
            /// creator can be set whatever the source value is.
            /// </summary>
            [DbField("tag_source")]
            public byte TagSource
            {
                get => this.tagSource;
                set
                {
                    this.tagSource = value;
                }
            }

            [DbField("tag_creator")]
            public long TagCreator
            {
                get
                {
                    return this.tagCreator;
                }
                set
                {
                    this.tagCreator = value;
                }
            }

            [DbField("is_personal_photo")]
            public bool IsPersonalPhoto
            {
                get => this.isPersonalPhoto;
                set
                {
                    this.isPersonalPhoto = value;
                }
            }

            /// <summary>
            /// IsInvisible is separate from DeleteFlag, so a tag can be hidden but not deleted,
            /// deleted but not hidden, or both. Each bool keeps its own value.
            /// </summary>
            [DbField("is_invisible")]
            public bool IsInvisible
            {
                get => this.isInvisible;
                set
                {
                    this.isInvisible = value;
                }
            }

            public FaceTagging()
            {
            }
        }

        /// <summary>
        /// Sits between an individual and the individual's names. IndividualDataSet carries
        /// 'individual_id', and IndividualLangData points at this row through
        /// 'individual_data_set_id' rather than at the individual directly. Reaching a person's
        /// names therefore takes two hops.
        /// </summary>
        public class IndividualDataSet
        {
            private long id;
            private bool deleteFlag;
            private long individualId;
            private long tokenOnItemId;

            [DbField("individual_data_set_id")]
            public long Id
            {
                get => this.id;
                set
                {
                    this.id = value;
                }
            }

            /// <summary>
            /// DeleteFlag on the data set is separate from the one on Individual. Flagging one
            /// leaves the other as it was.
            /// </summary>
            [DbField("delete_flag")]
            public bool DeleteFlag
            {
                get
                {
                    return this.deleteFlag;
                }
                set
                {
                    this.deleteFlag = value;
                }
            }

            [DbField("individual_id")]
            public long IndividualId
            {
                get => this.individualId;
                set
                {
                    this.individualId = value;
                }
            }

            [DbField("token_on_item_id")]
            public long TokenOnItemId
            {
                get
                {
                    return this.tokenOnItemId;
                }
                set
                {
                    this.tokenOnItemId = value;
                }
            }

            public IndividualDataSet()
            {
            }
        }

        /// <summary>
        /// Despite its name, this class has the per-language shape. Its key is
        /// 'individual_fact_lang_id', and IndividualFactId carries the 'individual_fact_id' name
        /// used by IndividualEvent.Id. It holds one language's header and cause-of-death text for
        /// that fact.
        /// </summary>
        public class IndividualFact
        {
            private long id;
            private long individualFactId;
            private byte language;
            private byte[] header;
            private string causeOfDeath;

            [DbField("individual_fact_lang_id")]
            public long Id
            {
                get => this.id;
                set
                {
                    this.id = value;
                }
            }

            [DbField("individual_fact_id")]
            public long IndividualFactId
            {
                get
                {
                    return this.individualFactId;
                }
                set
                {
                    this.individualFactId = value;
                }
            }

            [DbField("data_language")]
            public byte Language
            {
                get
                {
                    return this.language;
                }
                set
                {
                    this.language = value;
                }
            }

            /// <summary>
            /// Header is a byte array here, whereas FamilyFactLang.Header is a string. The setter
            /// keeps the caller's array reference, so later changes to that array show up in this
            /// record.
            /// </summary>
            [DbField("header")]
            public byte[] Header
            {
                get => this.header;
                set
                {
                    this.header = value;
                }
            }

            /// <summary>
            /// CauseOfDeath is free text with no check. Null, empty and very long strings are all
            /// stored as given.
            /// </summary>
            [DbField("cause_of_death")]
            public string CauseOfDeath
            {
                get => this.causeOfDeath;
                set
                {
                    this.causeOfDeath = value;
                }
            }

            public IndividualFact()
            {
            }
        }

        /// <summary>
        /// Describes one fact about an individual, keyed by 'individual_fact_id' and linked through
        /// IndividualId. It repeats FamilyFact's date layout, IsCurrent flag, place link and token
        /// link. It also exposes 'delete_flag' through two members, DeleteState as a byte and
        /// IsDeleted as a bool, each with its own backing field.
        /// </summary>
        public class IndividualEvent
        {
            private long id;
            private long individualId;
            private string token;
            private string factType;
            private string age;
            private byte[] date;
            private long sortedDate;
            private long lowerBoundSearchDate;
            private long upperBoundSearchDate;
            private bool isCurrent;
            private byte deleteState;
            private string guid;
            private long placeId;
            private bool isDeleted;
            private long tokenOnItemId;

            [DbField("individual_fact_id")]
            public long Id
            {
                get
                {
                    return this.id;
                }
                set
                {
                    this.id = value;
                }
            }

            [DbField("individual_id")]
            public long IndividualId
            {
                get
                {
                    return this.individualId;
                }
                set
                {
                    this.individualId = value;
                }
            }

            [DbField("token")]
            public string Token
            {
                get => this.token;
                set
                {
                    this.token = value;
                }
            }

            [DbField("fact_type")]
            public string FactType
            {
                get => this.factType;
                set
                {
                    this.factType = value;
                }
            }

            /// <summary>
            /// Age is text rather than a number, matching FamilyFact.SpouseAge. Values are kept
            /// exactly as written, and numeric use requires parsing that may fail.
            /// </summary>
            [DbField("age")]
            public string Age
            {
                get => this.age;
                set
                {
                    this.age = value;
                }
            }

            /// <summary>
            /// The raw date bytes are held by reference. Date, SortedDate and the two search bounds
            /// are set one at a time and never recomputed from each other.
            /// </summary>
            [DbField("date")]
            public byte[] Date
            {
                get => this.date;
                set
                {
                    this.date = value;
                }
            }

            [DbField("sorted_date")]
            public long SortedDate
            {
                get
                {
                    return this.sortedDate;
                }
                set
                {
                    this.sortedDate = value;
                }
            }

            [DbField("lower_bound_search_date")]
            public long LowerBoundSearchDate
            {
                get
                {
                    return this.lowerBoundSearchDate;
                }
                set
                {
                    this.lowerBoundSearchDate = value;
                }
            }

            [DbField("upper_bound_search_date")]
            public long UpperBoundSearchDate
            {
                get
                {
                    return this.upperBoundSearchDate;
                }
                set
                {
                    this.upperBoundSearchDate = value;
                }
            }

            [DbField("is_current")]
            public bool IsCurrent
            {
                get => this.isCurrent;
                set
                {
                    this.isCurrent = value;
                }
            }

            /// <summary>
            /// DeleteState carries the 'delete_flag' name, as does IsDeleted below, but the two use
            /// separate fields. Setting DeleteState to 1 leaves IsDeleted false until it is set on
            /// its own, so code must keep them in step or read only one.
            /// </summary>
            [DbField("delete_flag")]
            public byte DeleteState
            {
                get => this.deleteState;
                set
                {
                    this.deleteState = value;
                }
            }

            [DbField("guid")]
            public string Guid
            {
                get => this.guid;
                set
                {
                    this.guid = value;
                }
            }

            [DbField("place_id")]
            public long PlaceId
            {
                get => this.placeId;
                set
                {
                    this.placeId = value;
                }
            }

            /// <summary>
            /// IsDeleted is the bool view of the same 'delete_flag' name, held in isDeleted.
            /// Assigning true here does not change DeleteState.
            /// </summary>
            [DbField("delete_flag")]
            public bool IsDeleted
            {
                get
                {
                    return this.isDeleted;
                }
                set
                {
                    this.isDeleted = value;
                }
            }

            [DbField("token_on_item_id")]
            public long TokenOnItemId
            {
                get => this.tokenOnItemId;
                set
                {
                    this.tokenOnItemId = value;
                }
            }

            public IndividualEvent()
            {
            }
        }

        /// <summary>
        /// Records an individual's order among families. It carries the 'individual_id' and
        /// 'family_id' names, a byte ConnectionOrderType and a byte FamilyOrder. Neither byte is
        /// range-checked beyond 0 to 255, and nothing here prevents two rows for the same
        /// individual from holding the same order.
        /// </summary>
        public class IndividualFamilyConnectionOrder
        {
            private long id;
            private long individualId;
            private long familyId;
            private byte connectionOrderType;
            private byte familyOrder;

            [DbField("individual_family_connection_order_id")]
            public long Id
            {
                get
                {
                    return this.id;
                }
                set
                {
                    this.id = value;
                }
            }

            [DbField("individual_id")]
            public long IndividualId
            {
                get
                {
                    return this.individualId;
                }
                set
                {
                    this.individualId = value;
                }
            }

            [DbField("family_id")]
            public long FamilyId
            {
                get => this.familyId;
                set
                {
                    this.familyId = value;
                }
            }

            [DbField("connection_order_type")]
            public byte ConnectionOrderType
            {
                get => this.connectionOrderType;
                set
                {
                    this.connectionOrderType = value;
                }
            }

            /// <summary>
            /// FamilyOrder is a byte, so positions run from 0 to 255. Storing an int of 256 needs a
            /// cast and, unchecked, becomes 0.
            /// </summary>
            [DbField("family_order")]
            public byte FamilyOrder
            {
                get => this.familyOrder;
                set
                {
                    this.familyOrder = value;
                }
            }

            public IndividualFamilyConnectionOrder()
            {
            }
        }

        /// <summary>
        /// Holds one language's set of names. It hangs on an individual data set through
        /// IndividualDataSetId, which carries 'individual_data_set_id', rather than on an
        /// individual directly. Each name part is its own nullable string, and none is derived from
        /// the others. A display or search that combines them has to decide for itself which parts
        /// to use and how to treat null or empty ones.
        /// </summary>
        public class IndividualLangData
        {
            private long id;
            private long individualDataSetId;
            private byte language;
            private string firstName;
            private string lastName;
            private string prefix;
            private string suffix;
            private string nickname;
            private string religiousName;
            private string formerName;
            private string marriedSurname;
            private string aliasName;
            private string aka;

            [DbField("individual_lang_data_id")]
            public long Id
            {
                get => this.id;
                set
                {
                    this.id = value;
                }
            }

            [DbField("individual_data_set_id")]
            public long IndividualDataSetId
            {
                get => this.individualDataSetId;
                set
                {
                    this.individualDataSetId = value;
                }
            }

            [DbField("data_language")]
            public byte Language
            {
                get
                {
                    return this.language;
                }
                set
                {
                    this.language = value;
                }
            }

            /// <summary>
            /// FirstName and LastName are independent strings. The class never builds a full name,
            /// so any joining, spacing or ordering of the parts happens outside this class.
            /// </summary>
            [DbField("first_name")]
            public string FirstName
            {
                get
                {
                    return this.firstName;
                }
                set
                {
                    this.firstName = value;
                }
            }

            [DbField("last_name")]
            public string LastName
            {
                get => this.lastName;
                set
                {
                    this.lastName = value;
                }
            }

            [DbField("prefix")]
            public string Prefix
            {
                get
                {
                    return this.prefix;
                }
                set
                {
                    this.prefix = value;
                }
            }

            [DbField("suffix")]
            public string Suffix
            {
                get
                {
                    return this.suffix;
                }
                set
                {
                    this.suffix = value;
                }
            }

            [DbField("nickname")]
            public string Nickname
            {
                get
                {
                    return this.nickname;
                }
                set
                {
                    this.nickname = value;
                }
            }

            [DbField("religious_name")]
            public string ReligiousName
            {
                get => this.religiousName;
                set
                {
                    this.religiousName = value;
                }
            }

            [DbField("former_name")]
            public string FormerName
            {
                get => this.formerName;
                set
                {
                    this.formerName = value;
                }
            }

            /// <summary>
            /// MarriedSurname, FormerName, AliasName and Aka sit beside LastName with no rule about
            /// which wins. A caller choosing one must handle all of them being null.
            /// </summary>
            [DbField("married_surname")]
            public string MarriedSurname
            {
                get => this.marriedSurname;
                set
                {
                    this.marriedSurname = value;
                }
            }

            [DbField("alias_name")]
            public string AliasName
            {
                get => this.aliasName;
                set
                {
                    this.aliasName = value;
                }
            }

            [DbField("aka")]
            public string Aka
            {
                get => this.aka;
                set
                {
                    this.aka = value;
                }
            }

            public IndividualLangData()
            {
            }
        }

        /// <summary>
        /// Holds an individual's own data: privacy, gender, liveness, research status, test result
        /// text, a delete flag, a token link and two times. CreateTimestamp goes through the Map
        /// expression; LastUpdate is a plain long. Names, facts and family links live in
        /// IndividualDataSet, IndividualLangData, IndividualEvent and FamilyIndividualConnection,
        /// which repeat the 'individual_id' or data-set names.
        /// </summary>
        public class Individual
        {
            private long id;
            private byte privacyLevel;
            private string gender;
            private long lastUpdate;
            private long createTimestamp;
            private string guid;
            private byte isAlive;
            private bool researchCompleted;
            private string dnaTestResults;
            private bool deleteFlag;
            private long tokenOnItemId;

            [DbField("individual_id")]
            public long Id
            {
                get => this.id;
                set
                {
                    this.id = value;
                }
            }

            [DbField("privacy_level")]
            public byte PrivacyLevel
            {
                get => this.privacyLevel;
                set
                {
                    this.privacyLevel = value;
                }
            }

            /// <summary>
            /// Gender is a string, not an enum or a single char, so any text, including null, is
            /// stored. Comparisons must decide on case handling themselves.
            /// </summary>
            [DbField("gender")]
            public string Gender
            {
                get => this.gender;
                set
                {
                    this.gender = value;
                }
            }

            /// <summary>
            /// LastUpdate has no Map, unlike CreateTimestamp below. It reaches the long as stored,
            /// and this class updates neither time when other properties change.
            /// </summary>
            [DbField("last_update")]
            public long LastUpdate
            {
                get
                {
                    return this.lastUpdate;
                }
                set
                {
                    this.lastUpdate = value;
                }
            }

            [DbField("create_timestamp", Map = "create_timestamp+0 AS create_timestamp")]
            public long CreateTimestamp
            {
                get
                {
                    return this.createTimestamp;
                }
                set
                {
                    this.createTimestamp = value;
                }
            }

            [DbField("guid")]
            public string Guid
            {
                get => this.guid;
                set
                {
                    this.guid = value;
                }
            }

            /// <summary>
            /// IsAlive is a byte, not a bool, so it can hold more than two states; values 0 to 255
            /// are accepted unchecked. Code that treats it as a bool must say how values other than
            /// 0 and 1 are read.
            /// </summary>
            [DbField("is_alive")]
            public byte IsAlive
            {
                get => this.isAlive;
                set
                {
                    this.isAlive = value;
                }
            }

            [DbField("research_completed")]
            public bool ResearchCompleted
            {
                get => this.researchCompleted;
                set
                {
                    this.researchCompleted = value;
                }
            }

            /// <summary>
            /// DnaTestResults is a single string, stored whole and unparsed. Any structure inside
            /// it is the caller's to read.
            /// </summary>
            [DbField("dna_test_results")]
            public string DnaTestResults
            {
                get => this.dnaTestResults;
                set
                {
                    this.dnaTestResults = value;
                }
            }

            [DbField("delete_flag")]
            public bool DeleteFlag
            {
                get
                {
                    return this.deleteFlag;
                }
                set
                {
                    this.deleteFlag = value;
                }
            }

            [DbField("token_on_item_id")]
            public long TokenOnItemId
            {
                get => this.tokenOnItemId;
                set
                {
                    this.tokenOnItemId = value;
                }
            }

            public Individual()
            {
            }
        }

        /// <summary>
        /// Holds a pending operation: an event name, command data as text, a group id, a delete
        /// flag and a flag for whether persisting began. Rows sharing a GroupId can be read as one
        /// batch. Nothing here orders rows within a group or changes PersistanceStarted on its own;
        /// it stays false until a setter changes it.
        /// </summary>
        public class IntermediateStateData
        {
            private long id;
            private string eventName;
            private string commandData;
            private bool deleteFlag;
            private bool persistanceStarted;
            private long groupId;

            [DbField("intermediate_state_data_id")]
            public long Id
            {
                get
                {
                    return this.id;
                }
                set
                {
                    this.id = value;
                }
            }

            [DbField("event_name")]
            public string EventName
            {
                get
                {
                    return this.eventName;
                }
                set
                {
                    this.eventName = value;
                }
            }

            /// <summary>
            /// CommandData is a plain string. Whatever format it carries is written and read
            /// elsewhere, and null is accepted.
            /// </summary>
            [DbField("command_data")]
            public string CommandData
            {
                get => this.commandData;
                set
                {
                    this.commandData = value;
                }
            }

            [DbField("delete_flag")]
            public bool DeleteFlag
            {
                get => this.deleteFlag;
                set
                {
                    this.deleteFlag = value;
                }
            }

            [DbField("persistance_started")]
            public bool PersistanceStarted
            {
                get => this.persistanceStarted;
                set
                {
                    this.persistanceStarted = value;
                }
            }

            [DbField("group_id")]
            public long GroupId
            {
                get
                {
                    return this.groupId;
                }
                set
                {
                    this.groupId = value;
                }
            }

            public IntermediateStateData()
            {
            }
        }

        /// <summary>
        /// Pairs a temporary entity id with a permanent one for an entity type. The key is named
        /// 'intermediate_state_ids_data_id'. The three longs are independent: nothing checks that
        /// the permanent id differs from the temporary one, or that each pair is unique.
        /// </summary>
        public class IntermediateStateIds
        {
            private long id;
            private long tempEntityId;
            private long permanentEntityId;
            private long entityType;

            [DbField("intermediate_state_ids_data_id")]
            public long Id
            {
                get
                {
                    return this.id;
                }
                set
                {
                    this.id = value;
                }
            }

            [DbField("temp_entity_id")]
            public long TempEntityId
            {
                get => this.tempEntityId;
                set
                {
                    this.tempEntityId = value;
                }
            }

            [DbField("permanent_entity_id")]
            public long PermanentEntityId
            {
                get => this.permanentEntityId;
                set
                {
                    this.permanentEntityId = value;
                }
            }

            [DbField("entity_type")]
            public long EntityType
            {
                get
                {
                    return this.entityType;
                }
                set
                {
                    this.entityType = value;
                }
            }

            public IntermediateStateIds()
            {
            }
        }

        /// <summary>
        /// Describes one extra image for a media item, linked through MediaItemId. The key name
        /// 'media_item_auxiliary_images_id' is plural, unlike the class name. Width and Height are
        /// longs here, while FaceTagging uses ints, so assigning between the two needs a cast that
        /// can overflow.
        /// </summary>
        public class MediaItemAuxiliaryImage
        {
            private long id;
            private long mediaItemId;
            private long width;
            private long height;
            private string extension;
            private byte itemType;

            [DbField("media_item_auxiliary_images_id")]
            public long Id
            {
                get
                {
                    return this.id;
                }
                set
                {
                    this.id = value;
                }
            }

            [DbField("media_item_id")]
            public long MediaItemId
            {
                get
                {
                    return this.mediaItemId;
                }
                set
                {
                    this.mediaItemId = value;
                }
            }

            [DbField("width")]
            public long Width
            {
                get => this.width;
                set
                {
                    this.width = value;
                }
            }

            [DbField("height")]
            public long Height
            {
                get
                {
                    return this.height;
                }
                set
                {
                    this.height = value;
                }
            }

            /// <summary>
            /// Extension is stored as given. With or without a leading dot, upper or lower case, or
            /// null, the value is not normalised here.
            /// </summary>
            [DbField("extension")]
            public string Extension
            {
                get => this.extension;
                set
                {
                    this.extension = value;
                }
            }

            [DbField("item_type")]
            public byte ItemType
            {
                get => this.itemType;
                set
                {
                    this.itemType = value;
                }
            }

            public MediaItemAuxiliaryImage()
            {
            }
        }

        /// <summary>
        /// Holds one language's title and description for a media item, linked through MediaItemId,
        /// which carries the 'media_item_id' name shared with MediaItem.Id. It has the same shape
        /// as AlbumLangData.
        /// </summary>
        public class MediaItemLangData
        {
            private long id;
            private long mediaItemId;
            private byte language;
            private string title;
            private string description;

            [DbField("media_item_lang_data_id")]
            public long Id
            {
                get => this.id;
                set
                {
                    this.id = value;
                }
            }

            [DbField("media_item_id")]
            public long MediaItemId
            {
                get => this.mediaItemId;
                set
                {
                    this.mediaItemId = value;
                }
            }

            [DbField("data_language")]
            public byte Language
            {
                get => this.language;
                set
                {
                    this.language = value;
                }
            }

            [DbField("title")]
            public string Title
            {
                get => this.title;
                set
                {
                    this.title = value;
                }
            }

            [DbField("description")]
            public string Description
            {
                get => this.description;
                set
                {
                    this.description = value;
                }
            }

            public MediaItemLangData()
            {
            }
        }

        /// <summary>
        /// Describes a stored media item. It carries the same date layout as the fact classes,
        /// along with file facts held as text, several independent bools, a link to a parent photo,
        /// two last-modified longs and a photo file id. Each setter stores its value alone, so
        /// nothing here keeps PendingDownload, File and the file facts in agreement, or the date
        /// fields with one another.
        /// </summary>
        public class MediaItem
        {
            private long id;
            private long placeId;
            private string guid;
            private byte[] date;
            private long sortedDate;
            private long lowerBoundSearchDate;
            private long upperBoundSearchDate;
            private byte itemType;
            private string importUrl;
            private bool isPrivatized;
            private bool isScannedDocument;
            private bool isHideFaceDetection;
            private string fileSize;
            private string fileCrc;
            private bool isDeletedOnline;
            private bool pendingDownload;
            private string file;
            private long parentPhotoId;
            private long photoFileLastModified;
            private long reversePhotoFileLastModified;
            private long photoFileId;
            private bool deleteFlag;
            private long tokenOnItemId;

            [DbField("media_item_id")]
            public long Id
            {
                get
                {
                    return this.id;
                }
                set
                {
                    this.id = value;
                }
            }

            [DbField("place_id")]
            public long PlaceId
            {
                get => this.placeId;
                set
                {
                    this.placeId = value;
                }
            }

            [DbField("guid")]
            public string Guid
            {
                get => this.guid;
                set
                {
                    this.guid = value;
                }
            }

            [DbField("date")]
            public byte[] Date
            {
                get => this.date;
                set
                {
                    this.date = value;
                }
            }

            [DbField("sorted_date")]
            public long SortedDate
            {
                get => this.sortedDate;
                set
                {
                    this.sortedDate = value;
                }
            }

            [DbField("lower_bound_search_date")]
            public long LowerBoundSearchDate
            {
                get => this.lowerBoundSearchDate;
                set
                {
                    this.lowerBoundSearchDate = value;
                }
            }

            [DbField("upper_bound_search_date")]
            public long UpperBoundSearchDate
            {
                get => this.upperBoundSearchDate;
                set
                {
                    this.upperBoundSearchDate = value;
                }
            }

            [DbField("item_type")]
            public byte ItemType
            {
                get => this.itemType;
                set
                {
                    this.itemType = value;
                }
            }

            /// <summary>
            /// ImportUrl is an unchecked string. It may be null, relative or malformed, and is kept
            /// as written.
            /// </summary>
            [DbField("import_url")]
            public string ImportUrl
            {
                get => this.importUrl;
                set
                {
                    this.importUrl = value;
                }
            }

            /// <summary>
            /// IsPrivatized, IsScannedDocument and IsHideFaceDetection are separate bools with no
            /// rules between them, and each starts false.
            /// </summary>
            [DbField("is_privatized")]
            public bool IsPrivatized
            {
                get => this.isPrivatized;
                set
                {
                    this.isPrivatized = value;
                }
            }

            [DbField("is_scanned_document")]
            public bool IsScannedDocument
            {
                get => this.isScannedDocument;
                set
                {
                    this.isScannedDocument = value;
                }
            }

            [DbField("is_hide_face_detection")]
            public bool IsHideFaceDetection
            {
                get => this.isHideFaceDetection;
                set
                {
                    this.isHideFaceDetection = value;
                }
            }

            /// <summary>
            /// FileSize is text, not a number, so comparing sizes or adding them needs parsing
            /// first. For example, '900' sorts after '1000' as a string.
            /// </summary>
            [DbField("file_size")]
            public string FileSize
            {
                get => this.fileSize;
                set
                {
                    this.fileSize = value;
                }
            }

            /// <summary>
            /// FileCrc is text as well. Comparing two values as strings is only meaningful if both
            /// were written in the same form, for example the same letter case.
            /// </summary>
            [DbField("file_crc")]
            public string FileCrc
            {
                get => this.fileCrc;
                set
                {
                    this.fileCrc = value;
                }
            }

            /// <summary>
            /// IsDeletedOnline is separate from DeleteFlag, so an item can carry either, both or
            /// neither. Setting one does not touch the other.
            /// </summary>
            [DbField("is_deleted_online")]
            public bool IsDeletedOnline
            {
                get => this.isDeletedOnline;
                set
                {
                    this.isDeletedOnline = value;
                }
            }

            [DbField("pending_download")]
            public bool PendingDownload
            {
                get => this.pendingDownload;
                set
                {
                    this.pendingDownload = value;
                }
            }

            [DbField("file")]
            public string File
            {
                get => this.file;
                set
                {
                    this.file = value;
                }
            }

            /// <summary>
            /// ParentPhotoId is a non-nullable long that reads 0 when unset. An item without a
            /// parent photo therefore looks the same as one linked to id 0.
            /// </summary>
            [DbField("parent_photo_id")]
            public long ParentPhotoId
            {
                get => this.parentPhotoId;
                set
                {
                    this.parentPhotoId = value;
                }
            }

            /// <summary>
            /// PhotoFileLastModified and ReversePhotoFileLastModified are independent longs.
            /// Neither updates when File or PhotoFileId changes.
            /// </summary>
            [DbField("photo_file_last_modified")]
            public long PhotoFileLastModified
            {
                get
                {
                    return this.photoFileLastModified;
                }
                set
                {
                    this.photoFileLastModified = value;
                }
            }

            [DbField("reverse_photo_file_last_modified")]
            public long ReversePhotoFileLastModified
            {
                get => this.reversePhotoFileLastModified;
                set
                {
                    this.reversePhotoFileLastModified = value;
                }
            }

            [DbField("photo_file_id")]
            public long PhotoFileId
            {
                get
                {
                    return this.photoFileId;
                }
                set
                {
                    this.photoFileId = value;
                }
            }

            [DbField("delete_flag")]
            public bool DeleteFlag
            {
                get => this.deleteFlag;
                set
                {
                    this.deleteFlag = value;
                }
            }

            [DbField("token_on_item_id")]
            public long TokenOnItemId
            {
                get => this.tokenOnItemId;
                set
                {
                    this.tokenOnItemId = value;
                }
            }

            public MediaItem()
            {
            }
        }

        /// <summary>
        /// Places a media item in an album. It carries 'album_id' and 'media_item_id' along with
        /// its own key, a string Guid and a delete flag. Removing an item from an album is a flag
        /// on this row, separate from the delete flags on Album and MediaItem. Nothing prevents two
        /// rows that both place the same item in the same album.
        /// </summary>
        public class MediaItemToAlbumConnection
        {
            private long id;
            private long albumId;
            private long mediaItemId;
            private string guid;
            private bool deleteFlag;

            [DbField("media_item_to_album_connection_id")]
            public long Id
            {
                get => this.id;
                set
                {
                    this.id = value;
                }
            }

            [DbField("album_id")]
            public long AlbumId
            {
                get => this.albumId;
                set
                {
                    this.albumId = value;
                }
            }

            [DbField("media_item_id")]
            public long MediaItemId
            {
                get
                {
                    return this.mediaItemId;
                }
                set
                {
                    this.mediaItemId = value;
                }
            }

            [DbField("guid")]
            public string Guid
            {
                get => this.guid;
                set
                {
                    this.guid = value;
                }
            }

            [DbField("delete_flag")]
            public bool DeleteFlag
            {
                get
                {
                    return this.deleteFlag;
                }
                set
                {
                    this.deleteFlag = value;
                }
            }

            public MediaItemToAlbumConnection()
            {
            }
        }

        /// <summary>
        /// Links a media item to another item. The target is described by TokenEntityId and
        /// TokenItemType, which mirror TokenOnItem's EntityId and ItemType but under different
        /// names. An ExternalTokenOnItemId sits alongside them. FaceTagging points at rows of this
        /// class through 'media_item_to_item_connection_id'.
        /// </summary>
        public class MediaItemToItemConnection
        {
            private long id;
            private long mediaItemId;
            private string guid;
            private bool deleteFlag;
            private long tokenEntityId;
            private byte tokenItemType;
            private long externalTokenOnItemId;

            [DbField("media_item_to_item_connection_id")]
            public long Id
            {
                get => this.id;
                set
                {
                    this.id = value;
                }
            }

            [DbField("media_item_id")]
            public long MediaItemId
            {
                get => this.mediaItemId;
                set
                {
                    this.mediaItemId = value;
                }
            }

            [DbField("guid")]
            public string Guid
            {
                get => this.guid;
                set
                {
                    this.guid = value;
                }
            }

            [DbField("delete_flag")]
            public bool DeleteFlag
            {
                get => this.deleteFlag;
                set
                {
                    this.deleteFlag = value;
                }
            }

            [DbField("token_entity_id")]
            public long TokenEntityId
            {
                get => this.tokenEntityId;
                set
                {
                    this.tokenEntityId = value;
                }
            }

            /// <summary>
            /// TokenItemType is a byte, 0 to 255, and is stored regardless of TokenEntityId. A
            /// caller reading the target has to use the two together.
            /// </summary>
            [DbField("token_item_type")]
            public byte TokenItemType
            {
                get => this.tokenItemType;
                set
                {
                    this.tokenItemType = value;
                }
            }

            [DbField("external_token_on_item_id")]
            public long ExternalTokenOnItemId
            {
                get => this.externalTokenOnItemId;
                set
                {
                    this.externalTokenOnItemId = value;
                }
            }

            public MediaItemToItemConnection()
            {
            }
        }

        /// <summary>
        /// Holds one language's note text, linked through NoteId, which carries the 'note_id' name
        /// used by Note2.Id. NoteText is unbounded here; any length limit comes from wherever it is
        /// stored.
        /// </summary>
        public class NoteLangData
        {
            private long id;
            private long noteId;
            private byte language;
            private string noteText;

            [DbField("note_lang_data_id")]
            public long Id
            {
                get => this.id;
                set
                {
                    this.id = value;
                }
            }

            [DbField("note_id")]
            public long NoteId
            {
                get
                {
                    return this.noteId;
                }
                set
                {
                    this.noteId = value;
                }
            }

            [DbField("data_language")]
            public byte Language
            {
                get => this.language;
                set
                {
                    this.language = value;
                }
            }

            [DbField("note_text")]
            public string NoteText
            {
                get => this.noteText;
                set
                {
                    this.noteText = value;
                }
            }

            public NoteLangData()
            {
            }
        }

        /// <summary>
        /// Holds a note's own data. It has a Guid, a SpecialNoteKey string and a token link. Like
        /// IndividualEvent, it exposes 'delete_flag' twice, as a byte and as a bool, each with its
        /// own field.
        /// </summary>
        public class Note2
        {
            private long id;
            private string guid;
            private string specialNoteKey;
            private byte deleteState;
            private bool isDeleted;
            private long tokenOnItemId;

            [DbField("note_id")]
            public long Id
            {
                get => this.id;
                set
                {
                    this.id = value;
                }
            }

            [DbField("guid")]
            public string Guid
            {
                get => this.guid;
                set
                {
                    this.guid = value;
                }
            }

            /// <summary>
            /// SpecialNoteKey is an unchecked string. Null and empty are both accepted, and this
            /// class does not treat either differently.
            /// </summary>
            [DbField("special_note_key")]
            public string SpecialNoteKey
            {
                get => this.specialNoteKey;
                set
                {
                    this.specialNoteKey = value;
                }
            }

            /// <summary>
            /// DeleteState and IsDeleted below share the 'delete_flag' name but not a field.
            /// Setting DeleteState to 2 leaves IsDeleted false, so the two must be set together or
            /// only one of them relied on.
            /// </summary>
            [DbField("delete_flag")]
            public byte DeleteState
            {
                get => this.deleteState;
                set
                {
                    this.deleteState = value;
                }
            }

            [DbField("delete_flag")]
            public bool IsDeleted
            {
                get => this.isDeleted;
                set
                {
                    this.isDeleted = value;
                }
            }

            [DbField("token_on_item_id")]
            public long TokenOnItemId
            {
                get => this.tokenOnItemId;
                set
                {
                    this.tokenOnItemId = value;
                }
            }

            public Note2()
            {
            }
        }

        /// <summary>
        /// Attaches a note to an item through ExternalTokenOnItemId alone. It has no plain
        /// TokenOnItemId and no Guid, unlike most other connection classes here. A missing target
        /// reads as 0.
        /// </summary>
        public class NoteToItemConnection
        {
            private long id;
            private long noteId;
            private bool deleteFlag;
            private long externalTokenOnItemId;

            [DbField("note_to_item_connection_id")]
            public long Id
            {
                get => this.id;
                set
                {
                    this.id = value;
                }
            }

            [DbField("note_id")]
            public long NoteId
            {
                get => this.noteId;
                set
                {
                    this.noteId = value;
                }
            }

            [DbField("delete_flag")]
            public bool DeleteFlag
            {
                get => this.deleteFlag;
                set
                {
                    this.deleteFlag = value;
                }
            }

            [DbField("external_token_on_item_id")]
            public long ExternalTokenOnItemId
            {
                get => this.externalTokenOnItemId;
                set
                {
                    this.externalTokenOnItemId = value;
                }
            }

            public NoteToItemConnection()
            {
            }
        }

        /// <summary>
        /// Holds one language's place text, linked through PlaceId. The text property is named
        /// Place and stored under 'place'; it is a single string, not split into parts.
        /// </summary>
        public class PlaceLangData
        {
            private long id;
            private long placeId;
            private byte language;
            private string place;

            [DbField("place_lang_data_id")]
            public long Id
            {
                get => this.id;
                set
                {
                    this.id = value;
                }
            }

            [DbField("place_id")]
            public long PlaceId
            {
                get => this.placeId;
                set
                {
                    this.placeId = value;
                }
            }

            [DbField("data_language")]
            public byte Language
            {
                get => this.language;
                set
                {
                    this.language = value;
                }
            }

            [DbField("place")]
            public string Place
            {
                get => this.place;
                set
                {
                    this.place = value;
                }
            }

            public PlaceLangData()
            {
            }
        }

        /// <summary>
        /// Holds only the key 'place_id'. Every readable detail of a place sits in PlaceLangData
        /// rows, and FamilyFact, IndividualEvent and MediaItem refer to it through their PlaceId
        /// properties.
        /// </summary>
        public class Place2
        {
            private long id;

            [DbField("place_id")]
            public long Id
            {
                get
                {
                    return this.id;
                }
                set
                {
                    this.id = value;
                }
            }

            public Place2()
            {
            }
        }

        /// <summary>
        /// Holds one named setting as three strings: category, name and value. Numbers and flags
        /// are stored as text, so a caller reading a number must parse it. For example, '10' and
        /// '010' are different strings. Nothing prevents two objects with the same category and
        /// name.
        /// </summary>
        public class ProjectParameter
        {
            private long id;
            private string category;
            private string name;
            private string value;

            [DbField("project_parameter_id")]
            public long Id
            {
                get => this.id;
                set
                {
                    this.id = value;
                }
            }

            [DbField("category")]
            public string Category
            {
                get => this.category;
                set
                {
                    this.category = value;
                }
            }

            [DbField("name")]
            public string Name
            {
                get => this.name;
                set
                {
                    this.name = value;
                }
            }

            /// <summary>
            /// As in GedcomExtension, the field is named value. The this prefix is what makes the
            /// setter write the field rather than assign the setter's argument to itself.
            /// </summary>
            [DbField("value")]
            public string Value
            {
                get => this.value;
                set
                {
                    this.value = value;
                }
            }

            public ProjectParameter()
            {
            }
        }

        /// <summary>
        /// Holds one language's repository name and address, linked through RepositoryId, which
        /// carries the 'repository_id' name shared with Repository2.Id and Source2.RepositoryId.
        /// Address is a byte array kept by reference, so changes to the caller's array show up
        /// here.
        /// </summary>
        public class RepositoryLangData
        {
            private long id;
            private long repositoryId;
            private byte language;
            private string name;
            private byte[] address;

            [DbField("repository_lang_data_id")]
            public long Id
            {
                get => this.id;
                set
                {
                    this.id = value;
                }
            }

            [DbField("repository_id")]
            public long RepositoryId
            {
                get => this.repositoryId;
                set
                {
                    this.repositoryId = value;
                }
            }

            [DbField("data_language")]
            public byte Language
            {
                get
                {
                    return this.language;
                }
                set
                {
                    this.language = value;
                }
            }

            [DbField("name")]
            public string Name
            {
                get => this.name;
                set
                {
                    this.name = value;
                }
            }

            [DbField("address")]
            public byte[] Address
            {
                get => this.address;
                set
                {
                    this.address = value;
                }
            }

            public RepositoryLangData()
            {
            }
        }

        /// <summary>
        /// Holds a repository's contact details as plain strings, along with a delete flag, a token
        /// link and a Guid. None of the phone, fax, email or website values is checked for format,
        /// and all may be null.
        /// </summary>
        public class Repository2
        {
            private long id;
            private string phone1;
            private string phone2;
            private string fax;
            private string email;
            private string website;
            private bool deleteFlag;
            private long tokenOnItemId;
            private string guid;

            [DbField("repository_id")]
            public long Id
            {
                get
                {
                    return this.id;
                }
                set
                {
                    this.id = value;
                }
            }

            [DbField("phone1")]
            public string Phone1
            {
                get => this.phone1;
                set
                {
                    this.phone1 = value;
                }
            }

            [DbField("phone2")]
            public string Phone2
            {
                get => this.phone2;
                set
                {
                    this.phone2 = value;
                }
            }

            [DbField("fax")]
            public string Fax
            {
                get => this.fax;
                set
                {
                    this.fax = value;
                }
            }

            [DbField("email")]
            public string Email
            {
                get => this.email;
                set
                {
                    this.email = value;
                }
            }

            [DbField("website")]
            public string Website
            {
                get => this.website;
                set
                {
                    this.website = value;
                }
            }

            [DbField("delete_flag")]
            public bool DeleteFlag
            {
                get => this.deleteFlag;
                set
                {
                    this.deleteFlag = value;
                }
            }

            [DbField("token_on_item_id")]
            public long TokenOnItemId
            {
                get => this.tokenOnItemId;
                set
                {
                    this.tokenOnItemId = value;
                }
            }

            [DbField("guid")]
            public string Guid
            {
                get => this.guid;
                set
                {
                    this.guid = value;
                }
            }

            public Repository2()
            {
            }
        }

        /// <summary>
        /// Holds one language's descriptive text for a source, linked through SourceId. It has
        /// several independent nullable strings. One of them is named Type: inside this class, the
        /// name Type in an expression means this string property, so static calls on System.Type
        /// need the full System.Type name.
        /// </summary>
        public class SourceLangData
        {
            private long id;
            private long sourceId;
            private byte language;
            private string title;
            private string abbreviation;
            private string author;
            private string publisher;
            private string agency;
            private string type;
            private string media;

            [DbField("source_lang_data_id")]
            public long Id
            {
                get => this.id;
                set
                {
                    this.id = value;
                }
            }

            [DbField("source_id")]
            public long SourceId
            {
                get
                {
                    return this.sourceId;
                }
                set
                {
                    this.sourceId = value;
                }
            }

            [DbField("data_language")]
            public byte Language
            {
                get => this.language;
                set
                {
                    this.language = value;
                }
            }

            [DbField("title")]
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

            [DbField("abbreviation")]
            public string Abbreviation
            {
                get => this.abbreviation;
                set
                {
                    this.abbreviation = value;
                }
            }

            [DbField("author")]
            public string Author
            {
                get => this.author;
                set
                {
                    this.author = value;
                }
            }

            [DbField("publisher")]
            public string Publisher
            {
                get => this.publisher;
                set
                {
                    this.publisher = value;
                }
            }

            [DbField("agency")]
            public string Agency
            {
                get => this.agency;
                set
                {
                    this.agency = value;
                }
            }

            [DbField("type")]
            public string Type
            {
                get => this.type;
                set
                {
                    this.type = value;
                }
            }

            [DbField("media")]
            public string Media
            {
                get => this.media;
                set
                {
                    this.media = value;
                }
            }

            public SourceLangData()
            {
            }
        }

        /// <summary>
        /// Holds a source's own data: a mapped creation time, a delete flag, a token link and a
        /// RepositoryId pointing at Repository2 by the 'repository_id' name. A source with no
        /// repository reads RepositoryId 0.
        /// </summary>
        public class Source2
        {
            private long id;
            private long createTimestamp;
            private bool deleteFlag;
            private long tokenOnItemId;
            private long repositoryId;

            [DbField("source_id")]
            public long Id
            {
                get => this.id;
                set
                {
                    this.id = value;
                }
            }

            [DbField("create_timestamp", Map = "create_timestamp+0 AS create_timestamp")]
            public long CreateTimestamp
            {
                get
                {
                    return this.createTimestamp;
                }
                set
                {
                    this.createTimestamp = value;
                }
            }

            [DbField("delete_flag")]
            public bool DeleteFlag
            {
                get => this.deleteFlag;
                set
                {
                    this.deleteFlag = value;
                }
            }

            [DbField("token_on_item_id")]
            public long TokenOnItemId
            {
                get => this.tokenOnItemId;
                set
                {
                    this.tokenOnItemId = value;
                }
            }

            [DbField("repository_id")]
            public long RepositoryId
            {
                get => this.repositoryId;
                set
                {
                    this.repositoryId = value;
                }
            }

            public Source2()
            {
            }
        }

        /// <summary>
        /// Holds one language's title, description and location for a research task, linked through
        /// TaskId. The key and parent names are 'task_lang_data_id' and 'task_id', without the word
        /// 'research'.
        /// </summary>
        public class ResearchTaskLangData
        {
            private long id;
            private long taskId;
            private byte language;
            private string title;
            private string description;
            private string location;

            [DbField("task_lang_data_id")]
            public long Id
            {
                get
                {
                    return this.id;
                }
                set
                {
                    this.id = value;
                }
            }

            [DbField("task_id")]
            public long TaskId
            {
                get => this.taskId;
                set
                {
                    this.taskId = value;
                }
            }

            [DbField("data_language")]
            public byte Language
            {
                get
                {
                    return this.language;
                }
                set
                {
                    this.language = value;
                }
            }

            [DbField("title")]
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

            [DbField("description")]
            public string Description
            {
                get => this.description;
                set
                {
                    this.description = value;
                }
            }

            [DbField("location")]
            public string Location
            {
                get => this.location;
                set
                {
                    this.location = value;
                }
            }

            public ResearchTaskLangData()
            {
            }
        }

        /// <summary>
        /// Holds a research task's own data, keyed by 'task_id'. Priority and Status are bytes
        /// stored without range checks beyond 0 to 255. CreateTimestamp uses the same Map as the
        /// other create times.
        /// </summary>
        public class ResearchTask
        {
            private long id;
            private bool deleteFlag;
            private byte priority;
            private byte status;
            private string guid;
            private long createTimestamp;

            [DbField("task_id")]
            public long Id
            {
                get => this.id;
                set
                {
                    this.id = value;
                }
            }

            [DbField("delete_flag")]
            public bool DeleteFlag
            {
                get => this.deleteFlag;
                set
                {
                    this.deleteFlag = value;
                }
            }

            [DbField("priority")]
            public byte Priority
            {
                get => this.priority;
                set
                {
                    this.priority = value;
                }
            }

            [DbField("status")]
            public byte Status
            {
                get => this.status;
                set
                {
                    this.status = value;
                }
            }

            [DbField("guid")]
            public string Guid
            {
                get => this.guid;
                set
                {
                    this.guid = value;
                }
            }

            [DbField("create_timestamp", Map = "create_timestamp+0 AS create_timestamp")]
            public long CreateTimestamp
            {
                get => this.createTimestamp;
                set
                {
                    this.createTimestamp = value;
                }
            }

            public ResearchTask()
            {
            }
        }

        /// <summary>
        /// Links a research task to an individual through 'task_id' and 'individual_id'. The link
        /// has its own key, Guid and delete flag, so unlinking is a flag on this row. Nothing here
        /// stops the same pair from appearing twice.
        /// </summary>
        public class TaskToIndividualConnection
        {
            private long id;
            private long taskId;
            private long individualId;
            private string guid;
            private bool deleteFlag;

            [DbField("task_to_individual_connection_id")]
            public long Id
            {
                get => this.id;
                set
                {
                    this.id = value;
                }
            }

            [DbField("task_id")]
            public long TaskId
            {
                get => this.taskId;
                set
                {
                    this.taskId = value;
                }
            }

            [DbField("individual_id")]
            public long IndividualId
            {
                get
                {
                    return this.individualId;
                }
                set
                {
                    this.individualId = value;
                }
            }

            [DbField("guid")]
            public string Guid
            {
                get => this.guid;
                set
                {
                    this.guid = value;
                }
            }

            [DbField("delete_flag")]
            public bool DeleteFlag
            {
                get => this.deleteFlag;
                set
                {
                    this.deleteFlag = value;
                }
            }

            public TaskToIndividualConnection()
            {
            }
        }

        /// <summary>
        /// Its key, 'token_on_item_id', is the name ten other classes here repeat in their
        /// TokenOnItemId properties. Each row pairs an EntityId with a byte ItemType, and the two
        /// must be read together to name a target. Nothing here checks that the pair points at an
        /// existing row.
        /// </summary>
        public class TokenOnItem
        {
            private long id;
            private long entityId;
            private byte itemType;

            [DbField("token_on_item_id")]
            public long Id
            {
                get => this.id;
                set
                {
                    this.id = value;
                }
            }

            [DbField("entity_id")]
            public long EntityId
            {
                get => this.entityId;
                set
                {
                    this.entityId = value;
                }
            }

            [DbField("item_type")]
            public byte ItemType
            {
                get => this.itemType;
                set
                {
                    this.itemType = value;
                }
            }

            public TokenOnItem()
            {
            }
        }
    }
}
