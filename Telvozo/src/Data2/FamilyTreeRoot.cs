/*
 * Declares plain record types, all nested inside FamilyTreeRoot, and every property carries a
 * DbField attribute with an upper-case field name. Most of these names differ from the C# property
 * name: PersonId is paired with PER_NO, and CallNumber with REFERENCE. The types hold no logic and
 * make no calls. Every property, whether an auto-property or one backed by an explicit private
 * field, only stores and returns a value. Records relate to one another only through matching
 * integer values, such as Person.PersonId and Name.PersonId, and nothing here checks that a
 * matching record exists.
 */
using System;
using Telvozo.MyFamilyTree;

namespace Data2
{
  /// <summary>
  /// Has no members of its own and only scopes the nested types, so outside code names them as
  /// FamilyTreeRoot.Person, FamilyTreeRoot.Event and so on. This class and every nested class are
  /// internal, so the whole set is visible only inside this assembly.
  /// </summary>
  internal class FamilyTreeRoot
  {
    /// <summary>
    /// Holds one integer under SOURTYPE. A new instance reads 0 until Type is set, and the class
    /// cannot tell that apart from a stored 0.
    /// </summary>
    internal class SourceEntry
    {
      [DbField("SOURTYPE")]
      public int Type { get; set; }
    }
    /// <summary>
    /// FatherId and MotherId are plain integers with nothing tying them to another Person's
    /// PersonId. A parent never set reads as 0, the same default as every unset int in this file.
    /// </summary>
    internal class Person
    {
      [DbField("PER_NO")]
      public int PersonId { get; set; }

      [DbField("FATHER")]
      public int FatherId { get; set; }

      [DbField("MOTHER")]
      public int MotherId { get; set; }

      /// <summary>
      /// An instance whose LastEdited is never set holds DateTime.MinValue, not null, because
      /// DateTime is a value type.
      /// </summary>
      [DbField("LAST_EDIT")]
      public DateTime LastEdited { get; set; }

      [DbField("REF_ID")]
      public int ReferenceId { get; set; }

      [DbField("REFERENCE")]
      public string Reference { get; set; }

      /// <summary>
      /// BirthDate and DeathDate are strings, not DateTime, so any text is kept exactly as given
      /// and nothing is parsed. Sorting them as strings goes character by character, so they fall
      /// in time order only when their text happens to.
      /// </summary>
      [DbField("PBIRTH")]
      public string BirthDate { get; set; }

      [DbField("PDEATH")]
      public string DeathDate { get; set; }

      /// <summary>
      /// The setter only assigns. There is no check on content, so null, empty or any other string
      /// is kept as given. Every property in this file with an explicit backing field behaves the
      /// same way as the auto-properties beside it.
      /// </summary>
      [DbField("SEX")]
      public string Sex
      {
        get => sex;
        set
        {
          sex = value;
        }
      }
      private string sex;

      [DbField("LIVING")]
      public bool IsLiving
      {
        get => living;
        set
        {
          living = value;
        }
      }
      private bool living;

      /// <summary>
      /// BirthOrder is text while IsMultipleBirth beside it is a bool. Neither property reads or
      /// adjusts the other.
      /// </summary>
      [DbField("BIRTHORDER")]
      public string BirthOrder
      {
        get => birthOrder;
        set
        {
          birthOrder = value;
        }
      }
      private string birthOrder;

      [DbField("MULTIBIRTH")]
      public bool IsMultipleBirth { get; set; }

      [DbField("ADOPTED")]
      public bool IsAdopted
      {
        get => adopted;
        set
        {
          adopted = value;
        }
      }
      private bool adopted;

      [DbField("ANCE_INT")]
      public string AncestorInterest
      {
        get => anceInt;
        set
        {
          anceInt = value;
        }
      }
      private string anceInt;

      [DbField("DESC_INT")]
      public string DescendantInterest
      {
        get => descInt;
        set
        {
          descInt = value;
        }
      }
      private string descInt;
    }
    /// <summary>
    /// One instance holds exactly one GroupNumber and one MemberNumber. A group with three members
    /// therefore takes three instances that share the same GroupNumber.
    /// </summary>
    internal class FamilyGroup
    {
      [DbField("GROUPNUM")]
      public int GroupNumber { get; set; }

      [DbField("MEMBERNUM")]
      public int MemberNumber { get; set; }
    }
    /// <summary>
    /// FlagField and FlagValue are free text. Nothing here ties FlagField to an existing field name
    /// or checks the form of FlagValue. No ordering is applied by Sequence in this class, so code
    /// that needs flags in order must sort on it.
    /// </summary>
    internal class FilterFlag
    {
      [DbField("FLAGLABEL")]
      public string FlagLabel { get; set; }

      [DbField("FLAGFIELD")]
      public string FlagField { get; set; }

      [DbField("FLAGVALUE")]
      public string FlagValue { get; set; }

      [DbField("SEQUENCE")]
      public int Sequence { get; set; }

      [DbField("DESCRIPT")]
      public string FlagDescription { get; set; }

      [DbField("ACTIVE")]
      public bool IsActive { get; set; }

      [DbField("FLAGID")]
      public int FlagId { get; set; }
    }
    /// <summary>
    /// The int DatabaseId under DSID also appears as an int property under the same field name in
    /// TableLock, Multimedia, DnaTest, PersonPair and DisplayStyle. Those records can be matched to
    /// a DatabaseSource only by equal numbers; no reference object links them.
    /// </summary>
    internal class DatabaseSource
    {
      [DbField("DSID")]
      public int DatabaseId { get; set; }

      [DbField("DSNAME")]
      public string DatabaseName { get; set; }

      [DbField("DSLOCATION")]
      public string DatabaseLocation { get; set; }

      /// <summary>
      /// DatabaseType is decimal while the ids beside it are int. Moving it into an int needs an
      /// explicit cast, which drops the fraction: (int)2.9m gives 2.
      /// </summary>
      [DbField("DSTYPE")]
      public decimal DatabaseType { get; set; }

      [DbField("DSLOCKED")]
      public bool IsLocked { get; set; }

      [DbField("DSENABLED")]
      public bool IsEnabled { get; set; }

      [DbField("PROPERTY")]
      public string PROPERTY { get; set; }

      [DbField("DSP")]
      public string DisplayText { get; set; }

      [DbField("TT")]
      public string TT { get; set; }

      [DbField("DCOMMENT")]
      public string Comment { get; set; }

      [DbField("HOST")]
      public string Host { get; set; }

      [DbField("NAMESTYLE")]
      public int NameStyle { get; set; }

      [DbField("PLACESTYLE")]
      public int PlaceStyle { get; set; }
    }
    /// <summary>
    /// GroupNumber is stored in a field named node and Name in one named groupTT. The GROUPNUM
    /// field name is typed int here and in FamilyGroup, but decimal in ElementGroup.
    /// </summary>
    internal class PersonGroup
    {
      [DbField("GROUPNUM")]
      public int GroupNumber
      {
        get => node;
        set
        {
          node = value;
        }
      }
      private int node;

      [DbField("GROUPNAME")]
      public string Name
      {
        get => groupTT;
        set
        {
          groupTT = value;
        }
      }
      private string groupTT;
    }
    /// <summary>
    /// Holds a PersonId and a GroupNumber as plain ints, with Role and WitnessSentence as unchecked
    /// text. IsPrimary is a lone bool per instance, so nothing prevents several instances with the
    /// same GroupNumber from all being primary.
    /// </summary>
    internal class EventParticipant
    {
      [DbField("EPER")]
      public int PersonId { get; set; }

      [DbField("GNUM")]
      public int GroupNumber { get; set; }

      [DbField("PRIMARY")]
      public bool IsPrimary { get; set; }

      [DbField("WSENTENCE")]
      public string WitnessSentence
      {
        get => wSentence;
        set
        {
          wSentence = value;
        }
      }
      private string wSentence;

      [DbField("ROLE")]
      public string Role
      {
        get => role;
        set
        {
          role = value;
        }
      }
      private string role;

      /// <summary>
      /// NameRecord is an int under NAMEREC, the same field name and type as NameRecord in DnaTest.
      /// </summary>
      [DbField("NAMEREC")]
      public int NameRecord { get; set; }

      [DbField("WITMEMO")]
      public string Note { get; set; }

      [DbField("SEQUENCE")]
      public int Sequence
      {
        get => sequence;
        set
        {
          sequence = value;
        }
      }
      private int sequence;
    }
    /// <summary>
    /// CitationId is read from RECNO. Child, Event and Name map that same field name to
    /// RecordNumber, Place to PlaceId and Repository to RepositoryId, and ElementGroup,
    /// IdentifierRecord and LinkRecord use it too. The shared name implies nothing about shared
    /// values across these types.
    /// </summary>
    internal class Citation
    {
      [DbField("RECNO")]
      public int CitationId { get; set; }

      /// <summary>
      /// SourceType is a string here but a decimal in Source. Copying between the two needs an
      /// explicit conversion; a direct assignment does not compile.
      /// </summary>
      [DbField("STYPE")]
      public string SourceType { get; set; }

      [DbField("REFREC")]
      public int ReferenceRecordId { get; set; }

      /// <summary>
      /// SourceId here comes from MAJSOURCE, while Source.SourceId comes from MAJNUM. The property
      /// names match across the two classes even though the field names differ.
      /// </summary>
      [DbField("MAJSOURCE")]
      public int SourceId { get; set; }

      [DbField("SUBSOURCE")]
      public string SubSource {
        get => subSource;
        set
        {
          subSource = value;
        }
      }
      private string subSource;

      /// <summary>
      /// The five certainty fields (SNSURE, SSSURE, SDSURE, SPSURE and SFSURE) are separate
      /// strings. None is limited to a range or set of values here.
      /// </summary>
      [DbField("SNSURE")]
      public string NameCertainty { get; set; }

      [DbField("SSSURE")]
      public string SourceCertainty
      {
        get => sSsure;
        set
        {
          sSsure = value;
        }
      }
      private string sSsure;

      [DbField("SDSURE")]
      public string DateCertainty
      {
        get => sDsure;
        set
        {
          sDsure = value;
        }
      }
      private string sDsure;

      [DbField("SPSURE")]
      public string PlaceCertainty { get; set; }

      [DbField("SFSURE")]
      public string FactCertainty
      {
        get => sFsure;
        set
        {
          sFsure = value;
        }
      }
      private string sFsure;

      [DbField("CITMEMO")]
      public string Note
      {
        get => citemo;
        set
        {
          citemo = value;
        }
      }
      private string citemo;

      [DbField("CITREF")]
      public string CitationReference
      {
        get => citRef;
        set
        {
          citRef = value;
        }
      }
      private string citRef;
    }
    /// <summary>
    /// One instance joins one ChildId to one ParentId, so a child with two parents takes two
    /// instances. Their IsPrimary flags are independent, so more than one can be true for the same
    /// child.
    /// </summary>
    internal class Child
    {
      [DbField("PRIMARY")]
      public bool IsPrimary
      {
        get => primary;
        set
        {
          primary = value;
        }
      }
      private bool primary;

      [DbField("CHILD")]
      public int ChildId { get; set; }

      [DbField("PARENT")]
      public int ParentId
      {
        get => parent;
        set
        {
          parent = value;
        }
      }
      private int parent;

      /// <summary>
      /// Type is stored in a field named ptype. It is a plain int with no range check, and an unset
      /// value reads 0.
      /// </summary>
      [DbField("PTYPE")]
      public int Type
      {
        get => ptype;
        set
        {
          ptype = value;
        }
      }
      private int ptype;

      [DbField("PNOTE")]
      public string Note
      {
        get => pNOTE;
        set
        {
          pNOTE = value;
        }
      }
      private string pNOTE;

      [DbField("RECNO")]
      public int RecordNumber { get; set; }
    }
    /// <summary>
    /// Designed, Begun, Progress, Completed, Planned and LinkEdited are all strings, so any text is
    /// kept unparsed. Expenses alone is decimal, so an amount such as 12.50 keeps both decimal
    /// places exactly.
    /// </summary>
    internal class ResearchTask
    {
      [DbField("RLTYPE")]
      public string LinkType { get; set; }

      /// <summary>
      /// LinkNumber comes from RLNUM, which Multimedia exposes as RelationNumber. The same field
      /// name gets different property names in the two classes.
      /// </summary>
      [DbField("RLNUM")]
      public int LinkNumber {
        get => rlNum;
        set
        {
          rlNum = value;
        }
      }
      private int rlNum;

      [DbField("RLPER1")]
      public int LinkedPersonId1 { get; set; }

      [DbField("RLPER2")]
      public int LinkedPersonId2 { get; set; }

      [DbField("RLGTYPE")]
      public int EventType { get; set; }

      [DbField("TASK")]
      public string Description { get; set; }

      [DbField("RLEDITED")]
      public string LinkEdited
      {
        get => edited;
        set
        {
          edited = value;
        }
      }
      private string edited;

      [DbField("DESIGNED")]
      public string Designed
      {
        get => designed;
        set
        {
          designed = value;
        }
      }
      private string designed;

      [DbField("BEGUN")]
      public string Begun { get; set; }

      [DbField("PROGRESS")]
      public string Progress
      {
        get => progress;
        set
        {
          progress = value;
        }
      }
      private string progress;

      [DbField("COMPLETED")]
      public string Completed { get; set; }

      [DbField("PLANNED")]
      public string Planned
      {
        get => planned;
        set
        {
          planned = value;
        }
      }
      private string planned;

      [DbField("EXPENSES")]
      public decimal Expenses
      {
        get => expenses;
        set
        {
          expenses = value;
        }
      }
      private decimal expenses;

      [DbField("COMMENTS")]
      public string Comments
      {
        get => comments;
        set
        {
          comments = value;
        }
      }
      private string comments;

      [DbField("RLNOTE")]
      public string Note
      {
        get => rlNote;
        set
        {
          rlNote = value;
        }
      }
      private string rlNote;

      [DbField("KEYWORDS")]
      public string Keywords
      {
        get => keywords;
        set
        {
          keywords = value;
        }
      }
      private string keywords;

      /// <summary>
      /// The four ID_ fields here (person, event, source and repository) also appear in Multimedia,
      /// which adds ID_CIT and ID_PLACE. An unset id reads 0.
      /// </summary>
      [DbField("ID_PERSON")]
      public int PersonId
      {
        get => person;
        set
        {
          person = value;
        }
      }
      private int person;

      [DbField("ID_EVENT")]
      public int EventId
      {
        get => refEvent;
        set
        {
          refEvent = value;
        }
      }
      private int refEvent;

      [DbField("ID_SOURCE")]
      public int SourceId
      {
        get => refSource;
        set
        {
          refSource = value;
        }
      }
      private int refSource;

      [DbField("ID_REPOS")]
      public int RepositoryId
      {
        get => refRepos;
        set
        {
          refRepos = value;
        }
      }
      private int refRepos;

      [DbField("REFERENCE")]
      public string Reference { get; set; }
    }
    /// <summary>
    /// FirstPersonId and SecondPersonId are independent ints. When SecondPersonId is never set it
    /// reads 0, and nothing here treats 0 specially.
    /// </summary>
    internal class Event
    {
      [DbField("ETYPE")]
      public int Type { get; set; }

      [DbField("PER1")]
      public int FirstPersonId { get; set; }

      [DbField("PER2")]
      public int SecondPersonId
      {
        get => per2;
        set
        {
          per2 = value;
        }
      }
      private int per2;

      [DbField("EDATE")]
      public string Date { get; set; }

      /// <summary>
      /// PlaceNumber is an int with nothing tying it to an existing Place. Only its type matches
      /// Place.PlaceId.
      /// </summary>
      [DbField("PLACENUM")]
      public int PlaceNumber { get; set; }

      [DbField("EFOOT")]
      public string Note
      {
        get => eFoot;
        set
        {
          eFoot = value;
        }
      }
      private string eFoot;

      [DbField("RECNO")]
      public int RecordNumber
      {
        get => recNo;
        set
        {
          recNo = value;
        }
      }
      private int recNo;

      [DbField("REF_ID")]
      public int ReferenceId { get; set; }
    }
    /// <summary>
    /// Pairs a TableName with a DatabaseId. Creating or holding an instance locks nothing by
    /// itself, since the class has no behaviour.
    /// </summary>
    internal class TableLock
    {
      [DbField("IDLOCK")]
      public int LockId
      {
        get => idLock;
        set
        {
          idLock = value;
        }
      }
      private int idLock;

      [DbField("TNAME")]
      public string TableName { get; set; }

      [DbField("DSID")]
      public int DatabaseId { get; set; }

      [DbField("TT")]
      public string TT { get; set; }
    }
    /// <summary>
    /// Holds file-name strings for video, image, audio and thumbnail, plus content strings. Only
    /// image, audio and text have an int location field (IWHERE, AWHERE, TWHERE); video and
    /// thumbnail have none.
    /// </summary>
    internal class Multimedia
    {
      [DbField("IDEXHIBIT")]
      public int ExhibitId { get; set; }

      [DbField("XNAME")]
      public string FileName
      {
        get => xName;
        set
        {
          xName = value;
        }
      }
      private string xName;

      [DbField("VFILENAME")]
      public string VideoFileName
      {
        get => vFileName;
        set
        {
          vFileName = value;
        }
      }
      private string vFileName;

      [DbField("IFILENAME")]
      public string ImageFileName
      {
        get => iFileName;
        set
        {
          iFileName = value;
        }
      }
      private string iFileName;

      [DbField("AFILENAME")]
      public string AudioFileName
      {
        get => aFileName;
        set
        {
          aFileName = value;
        }
      }
      private string aFileName;

      [DbField("TFILENAME")]
      public string ThumbnailFileName
      {
        get => tFileName;
        set
        {
          tFileName = value;
        }
      }
      private string tFileName;

      [DbField("REFERENCE")]
      public string Reference
      {
        get => reference;
        set
        {
          reference = value;
        }
      }
      private string reference;

      [DbField("TEXT")]
      public string TextContent
      {
        get => text;
        set
        {
          text = value;
        }
      }
      private string text;

      [DbField("IMAGE")]
      public string Image
      {
        get => image;
        set
        {
          image = value;
        }
      }
      private string image;

      [DbField("AUDIO")]
      public string Audio
      {
        get => audio;
        set
        {
          audio = value;
        }
      }
      private string audio;

      [DbField("DESCRIPT")]
      public string Description
      {
        get => description;
        set
        {
          description = value;
        }
      }
      private string description;

      /// <summary>
      /// RLPER1 and RLPER2 map to RelatedPersonId1 and RelatedPersonId2 here but to LinkedPersonId1
      /// and LinkedPersonId2 in ResearchTask. A search by property name alone finds only one of the
      /// pair.
      /// </summary>
      [DbField("RLPER1")]
      public int RelatedPersonId1
      {
        get => rlPer1;
        set
        {
          rlPer1 = value;
        }
      }
      private int rlPer1;

      [DbField("RLPER2")]
      public int RelatedPersonId2
      {
        get => rlPer2;
        set
        {
          rlPer2 = value;
        }
      }
      private int rlPer2;

      [DbField("RLGTYPE")]
      public int EventType
      {
        get => rlGType;
        set
        {
          rlGType = value;
        }
      }
      private int rlGType;

      [DbField("PRIMARY")]
      public bool IsPrimary
      {
        get => primary;
        set
        {
          primary = value;
        }
      }
      private bool primary;

      [DbField("VIDEO")]
      public string Video
      {
        get => video;
        set
        {
          video = value;
        }
      }
      private string video;

      [DbField("PROPERTY")]
      public string Properties
      {
        get => property;
        set
        {
          property = value;
        }
      }
      private string property;

      [DbField("DSID")]
      public int DatabaseId
      {
        get => dsId;
        set
        {
          dsId = value;
        }
      }
      private int dsId;

      [DbField("TT")]
      public string TT
      {
        get => tt;
        set
        {
          tt = value;
        }
      }
      private string tt;

      [DbField("ID_PERSON")]
      public int PersonId { get; set; }

      [DbField("ID_EVENT")]
      public int EventId { get; set; }

      [DbField("ID_SOURCE")]
      public int SourceId { get; set; }

      [DbField("ID_REPOS")]
      public int RepositoryId
      {
        get => repositoryId;
        set
        {
          repositoryId = value;
        }
      }
      private int repositoryId;

      [DbField("ID_CIT")]
      public int CitationId { get; set; }

      [DbField("ID_PLACE")]
      public int PlaceId { get; set; }

      [DbField("CAPTION")]
      public string Caption { get; set; }

      /// <summary>
      /// RLTYPE becomes RelationType here and LinkType in ResearchTask. Both are strings, so values
      /// copy across directly.
      /// </summary>
      [DbField("RLTYPE")]
      public string RelationType
      {
        get => rlType;
        set
        {
          rlType = value;
        }
      }
      private string rlType;

      [DbField("RLNUM")]
      public int RelationNumber { get; set; }

      /// <summary>
      /// Type here comes from EXHTYPE, not ETYPE as in Event. Same-named Type properties across
      /// these classes read different fields.
      /// </summary>
      [DbField("EXHTYPE")]
      public int Type
      {
        get => exhType;
        set
        {
          exhType = value;
        }
      }
      private int exhType;

      [DbField("IWHERE")]
      public int ImageLocation { get; set; }

      [DbField("AWHERE")]
      public int AudioLocation { get; set; }

      [DbField("TWHERE")]
      public int TextLocation
      {
        get => twhere;
        set
        {
          twhere = value;
        }
      }
      private int twhere;
    }
    /// <summary>
    /// Several Name instances can share one PersonId, each with its own Type and IsPrimary. Nothing
    /// here ensures that exactly one of them is primary.
    /// </summary>
    internal class Name
    {
      [DbField("NPER")]
      public int PersonId { get; set; }

      [DbField("ALTYPE")]
      public int Type { get; set; }

      [DbField("NAME")]
      public string NameValue
      {
        get => name;
        set
        {
          name = value;
        }
      }
      private string name;

      [DbField("PRIMARY")]
      public bool IsPrimary
      {
        get => primary;
        set
        {
          primary = value;
        }
      }
      private bool primary;

      [DbField("NNOTE")]
      public string Note
      {
        get => nNote;
        set
        {
          nNote = value;
        }
      }
      private string nNote;

      [DbField("RECNO")]
      public int RecordNumber { get; set; }

      /// <summary>
      /// Date is text like the dates on Person, while LastEdited below is a DateTime read from the
      /// same LAST_EDIT field name that Person uses.
      /// </summary>
      [DbField("NDATE")]
      public string Date { get; set; }

      [DbField("LAST_EDIT")]
      public DateTime LastEdited
      {
        get => editTime;
        set
        {
          editTime = value;
        }
      }
      private DateTime editTime;
    }
    /// <summary>
    /// PlaceId is read from RECNO and PlaceName holds the whole place as a single string, with no
    /// parts split out.
    /// </summary>
    internal class Place
    {
      [DbField("RECNO")]
      public int PlaceId { get; set; }

      [DbField("PLACE")]
      public string PlaceName { get; set; }

      [DbField("COMMENT")]
      public string Note { get; set; }
    }
    /// <summary>
    /// Address is an int, not text, so it cannot hold address wording. ReferenceId uses REF_ID, the
    /// same field name as in Person, Event and Source.
    /// </summary>
    internal class Repository
    {
      [DbField("NAME")]
      public string Name { get; set; }

      [DbField("RECNO")]
      public int RepositoryId { get; set; }

      [DbField("REF_ID")]
      public int ReferenceId { get; set; }

      [DbField("ADDRESS")]
      public int Address { get; set; }

      [DbField("RNOTE")]
      public string Note { get; set; }

      [DbField("RPERNO")]
      public int PersonId { get; set; }
    }
    /// <summary>
    /// Type and OriginalEventType are ints, so Event.Type compares to either directly. Group, from
    /// ADMIN, is decimal, and IsLdsOnly is a plain bool.
    /// </summary>
    internal class EventType
    {
      [DbField("ETYPENUM")]
      public int Type { get; set; }

      [DbField("ORIGETYPE")]
      public int OriginalEventType { get; set; }

      [DbField("ADMIN")]
      public decimal Group { get; set; }

      [DbField("LDSONLY")]
      public bool IsLdsOnly { get; set; }

      [DbField("ETYPENAME")]
      public string EventTypeName { get; set; }

      [DbField("GEDCOM_TAG")]
      public string GedcomTag { get; set; }

      [DbField("TSENTENCE")]
      public string Sentence { get; set; }
    }
    /// <summary>
    /// GroupNumber is decimal here, unlike the int GROUPNUM in FamilyGroup and PersonGroup. An int
    /// converts to it implicitly, but going back needs a cast that truncates: (int)4.9m gives 4.
    /// </summary>
    internal class ElementGroup
    {
      [DbField("RECNO")]
      public int RecordNumber
      {
        get => recNo;
        set
        {
          recNo = value;
        }
      }
      private int recNo;

      [DbField("ELEMENT")]
      public string Element
      {
        get => element;
        set
        {
          element = value;
        }
      }
      private string element;

      [DbField("GROUPNUM")]
      public decimal GroupNumber
      {
        get => node;
        set
        {
          node = value;
        }
      }
      private decimal node;
    }
    /// <summary>
    /// DnaTest ties to a person and a source database only through the int PersonId and DatabaseId.
    /// URL, Logo and KitNumber are plain strings with no format check.
    /// </summary>
    internal class DnaTest
    {
      [DbField("DSID")]
      public int DatabaseId { get; set; }

      [DbField("ID_DNA")]
      public int DnaId { get; set; }

      [DbField("ID_PERSON")]
      public int PersonId
      {
        get => person;
        set
        {
          person = value;
        }
      }
      private int person;

      [DbField("DNANAME")]
      public string DnaName
      {
        get => name;
        set
        {
          name = value;
        }
      }
      private string name;

      [DbField("COMMENTS")]
      public string Note
      {
        get => comments;
        set
        {
          comments = value;
        }
      }
      private string comments;

      [DbField("DESCRIPT")]
      public string Description
      {
        get => descript;
        set
        {
          descript = value;
        }
      }
      private string descript;

      [DbField("RESULT")]
      public string Result
      {
        get => result;
        set
        {
          result = value;
        }
      }
      private string result;

      [DbField("URL")]
      public string URL
      {
        get => url;
        set
        {
          url = value;
        }
      }
      private string url;

      [DbField("LOGO")]
      public string Logo
      {
        get => logo;
        set
        {
          logo = value;
        }
      }
      private string logo;

      [DbField("TT")]
      public string TT
      {
        get => tt;
        set
        {
          tt = value;
        }
      }
      private string tt;

      [DbField("KITNUMBER")]
      public string KitNumber
      {
        get => kitNumber;
        set
        {
          kitNumber = value;
        }
      }
      private string kitNumber;

      [DbField("TYPE")]
      public string TYPE
      {
        get => type;
        set
        {
          type = value;
        }
      }
      private string type;

      [DbField("NAMEREC")]
      public int NameRecord { get; set; }
    }
    /// <summary>
    /// One instance pairs one SourceId with one RepositoryId. CallNumber reads REFERENCE, the same
    /// field name that Person, ResearchTask and Multimedia expose as Reference. IsPrimary is
    /// independent per instance.
    /// </summary>
    internal class SourceRepositoryLink
    {
      [DbField("MNUMBER")]
      public int SourceId
      {
        get => mNumber;
        set
        {
          mNumber = value;
        }
      }
      private int mNumber;

      [DbField("RNUMBER")]
      public int RepositoryId { get; set; }

      [DbField("REFERENCE")]
      public string CallNumber
      {
        get => reference;
        set
        {
          reference = value;
        }
      }
      private string reference;

      [DbField("PRIMARY")]
      public bool IsPrimary
      {
        get => primary;
        set
        {
          primary = value;
        }
      }
      private bool primary;
    }
    /// <summary>
    /// SourceType, Recorder, MediaType and Fidelity are decimal, while the three form strings and
    /// Reminders are kept as given. SourceId from MAJNUM matches Citation.SourceId by value only.
    /// </summary>
    internal class Source
    {
      [DbField("MAJNUM")]
      public int SourceId { get; set; }

      [DbField("REF_ID")]
      public int ReferenceId { get; set; }

      [DbField("ABBREV")]
      public string Abbreviation { get; set; }

      [DbField("TITLE")]
      public string Title
      {
        get => title;
        set
        {
          title = value;
        }
      }
      private string title;

      [DbField("TYPE")]
      public decimal SourceType { get; set; }

      [DbField("RECORDER")]
      public decimal Recorder { get; set; }

      [DbField("MEDIA")]
      public decimal MediaType
      {
        get => media;
        set
        {
          media = value;
        }
      }
      private decimal media;

      [DbField("FIDELITY")]
      public decimal Fidelity
      {
        get => fidelity;
        set
        {
          fidelity = value;
        }
      }
      private decimal fidelity;

      [DbField("TEXT")]
      public string Text
      {
        get => text;
        set
        {
          text = value;
        }
      }
      private string text;

      [DbField("INFO")]
      public string Info
      {
        get => info;
        set
        {
          info = value;
        }
      }
      private string info;

      [DbField("FFORM")]
      public string FirstForm
      {
        get => fform;
        set
        {
          fform = value;
        }
      }
      private string fform;

      [DbField("SFORM")]
      public string SecondForm
      {
        get => sForm;
        set
        {
          sForm = value;
        }
      }
      private string sForm;

      [DbField("BFORM")]
      public string BibliographyForm
      {
        get => bForm;
        set
        {
          bForm = value;
        }
      }
      private string bForm;

      [DbField("UNCITEDFLD")]
      public string UncitedField
      {
        get => uncited;
        set
        {
          uncited = value;
        }
      }
      private string uncited;

      [DbField("TT")]
      public string TT
      {
        get => tt;
        set
        {
          tt = value;
        }
      }
      private string tt;

      [DbField("REMINDERS")]
      public string Reminders
      {
        get => reminders;
        set
        {
          reminders = value;
        }
      }
      private string reminders;
    }
    /// <summary>
    /// TypedValue and SettingValue have the same three fields (ID, VALUE, TYPE) with the same C#
    /// types. They differ only in the order in which the properties are declared.
    /// </summary>
    internal class TypedValue
    {
      [DbField("ID")]
      public int Id
      {
        get => iD;
        set
        {
          iD = value;
        }
      }
      private int iD;

      [DbField("VALUE")]
      public string Value { get; set; }

      [DbField("TYPE")]
      public int Type
      {
        get => type;
        set
        {
          type = value;
        }
      }
      private int type;
    }
    /// <summary>
    /// KeyedValue and TagValue both pair an int UID with a string VALUE, and their shapes are
    /// identical.
    /// </summary>
    internal class KeyedValue
    {
      [DbField("UID")]
      public int UniqueId
      {
        get => uId;
        set
        {
          uId = value;
        }
      }
      private int uId;

      [DbField("VALUE")]
      public string Value { get; set; }
    }
    internal class SettingValue
    {
      [DbField("ID")]
      public int Id
      {
        get => iD;
        set
        {
          iD = value;
        }
      }
      private int iD;

      [DbField("TYPE")]
      public int Type { get; set; }

      [DbField("VALUE")]
      public string Value
      {
        get => iDvalue;
        set
        {
          iDvalue = value;
        }
      }
      private string iDvalue;
    }
    /// <summary>
    /// IdentifierRecord and LinkRecord share RECNO, UID, TYPE and ID with the same types. Only the
    /// property for ID is named differently: IdentifierId here, LinkId there.
    /// </summary>
    internal class IdentifierRecord
    {
      [DbField("RECNO")]
      public int RecordNumber
      {
        get => recNo;
        set
        {
          recNo = value;
        }
      }
      private int recNo;

      [DbField("UID")]
      public int UniqueId { get; set; }

      [DbField("TYPE")]
      public int Type
      {
        get => type;
        set
        {
          type = value;
        }
      }
      private int type;

      [DbField("ID")]
      public int IdentifierId
      {
        get => iD;
        set
        {
          iD = value;
        }
      }
      private int iD;
    }
    internal class TagValue
    {
      [DbField("UID")]
      public int UniqueId
      {
        get => uId;
        set
        {
          uId = value;
        }
      }
      private int uId;

      [DbField("VALUE")]
      public string Value
      {
        get => vALUE;
        set
        {
          vALUE = value;
        }
      }
      private string vALUE;
    }
    internal class LinkRecord
    {
      [DbField("RECNO")]
      public int RecordNumber
      {
        get => recNo;
        set
        {
          recNo = value;
        }
      }
      private int recNo;

      [DbField("UID")]
      public int UniqueId
      {
        get => uID;
        set
        {
          uID = value;
        }
      }
      private int uID;

      [DbField("TYPE")]
      public int Type
      {
        get => type;
        set
        {
          type = value;
        }
      }
      private int type;

      [DbField("ID")]
      public int LinkId
      {
        get => iD;
        set
        {
          iD = value;
        }
      }
      private int iD;
    }
    /// <summary>
    /// PersonPair reads PER1 and PER2 as Event does, plus a DatabaseId. The two ids are
    /// independent, so nothing stops both holding the same person number.
    /// </summary>
    internal class PersonPair
    {
      [DbField("DSID")]
      public int DatabaseId
      {
        get => dsId;
        set
        {
          dsId = value;
        }
      }
      private int dsId;

      [DbField("PER1")]
      public int FirstPersonId
      {
        get => per1;
        set
        {
          per1 = value;
        }
      }
      private int per1;

      [DbField("PER2")]
      public int SecondPersonId { get; set; }

      [DbField("TT")]
      public string TT
      {
        get => tt;
        set
        {
          tt = value;
        }
      }
      private string tt;
    }
    /// <summary>
    /// Holds a DatabaseId with a set of surname, given-name and other display or sort strings.
    /// Every one is free text with no check on content.
    /// </summary>
    internal class DisplayStyle
    {
      [DbField("STYLEID")]
      public int StyleId { get; set; }

      [DbField("DSID")]
      public int DatabaseId
      {
        get => dsId;
        set
        {
          dsId = value;
        }
      }
      private int dsId;

      [DbField("STYLENAME")]
      public string StyleName
      {
        get => styleName;
        set
        {
          styleName = value;
        }
      }
      private string styleName;

      [DbField("ST_DISPLAY")]
      public string DisplayName
      {
        get => stDisplay;
        set
        {
          stDisplay = value;
        }
      }
      private string stDisplay;

      [DbField("ST_OUTPUT")]
      public string OutputName { get; set; }

      [DbField("GROUP")]
      public string GroupName { get; set; }

      [DbField("SRNAMESORT")]
      public string SurnameSort
      {
        get => sRnameSort;
        set
        {
          sRnameSort = value;
        }
      }
      private string sRnameSort;

      [DbField("SRNAMEDISP")]
      public string SurnameDisplay
      {
        get => sRnameDisplay;
        set
        {
          sRnameDisplay = value;
        }
      }
      private string sRnameDisplay;

      [DbField("GVNAMESORT")]
      public string GivenNameSort
      {
        get => gVnameSort;
        set
        {
          gVnameSort = value;
        }
      }
      private string gVnameSort;

      [DbField("GVNAMEDISP")]
      public string GivenNameDisplay
      {
        get => gvNameDisplay;
        set
        {
          gvNameDisplay = value;
        }
      }
      private string gvNameDisplay;

      [DbField("OTHERDISP")]
      public string OtherDisplay
      {
        get => otherDisplay;
        set
        {
          otherDisplay = value;
        }
      }
      private string otherDisplay;

      [DbField("TT")]
      public string TT
      {
        get => tt;
        set
        {
          tt = value;
        }
      }
      private string tt;
    }
  }
}
