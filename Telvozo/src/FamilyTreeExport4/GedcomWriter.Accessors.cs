/*
 * Static helpers on GedcomWriter that each take untyped object arguments, cast them to one model,
 * string or library type, and then read or write a single member or forward to one helper call.
 * They keep no state and have no required call order, so each can be used on its own. Each cast
 * throws InvalidCastException when the argument has another type, and a null receiver makes the
 * member access throw NullReferenceException. The nested ExportSection holds one multimedia
 * record's values behind getters visible outside the class and setters limited to this assembly.
 * The SetMultimedia helpers write to it through those setters, and the GetMultimedia helpers read
 * it back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Telvozo.MyFamilyTree;

namespace FamilyTreeExport4
{
  internal partial class GedcomWriter : IDisposable
  {
    /// <summary>
    /// Passes both arguments unchanged to StoryText.StoryConverter.ReadStoryText and returns its
    /// result. No comparison of a and b happens here, so the outcome and any null handling come
    /// from that method.
    /// </summary>
    internal static object CompareValues( object a, object b ) { return StoryText.StoryConverter.ReadStoryText( a, b ); }
    /// <summary>
    /// The cast of b to string accepts null, so a null b is stored as null text. A null a throws
    /// NullReferenceException, and a non-string b throws InvalidCastException before anything is
    /// assigned.
    /// </summary>
    internal static void SetFlatNoteText( object a, object b ) { ( (FlatNote)a ).Text = (string)b; }
    internal static void SetFlatNoteFormat( object a, object b ) { ( (FlatNote)a ).Format = (string)b; }
    /// <summary>
    /// Returns the Notes property as an object, so the caller must cast it back before using it as
    /// a collection.
    /// </summary>
    internal static object GetPersonNotes( object a ) { return ( (Person)a ).Notes; }
    internal static object GetPersonCitations( object a ) { return ( (Person)a ).Citations; }
    /// <summary>
    /// The flag getters return bool instead of object, so the value reaches callers unboxed and can
    /// be tested directly.
    /// </summary>
    internal static bool GetPersonFlag1( object a ) { return ( (Person)a ).Flag1; }
    internal static bool GetPersonFlag2( object a ) { return ( (Person)a ).Flag2; }
    internal static bool GetPersonFlag4( object a ) { return ( (Person)a ).Flag4; }
    internal static bool GetPersonFlag6( object a ) { return ( (Person)a ).Flag6; }
    internal static bool GetPersonFlag7( object a ) { return ( (Person)a ).Flag7; }
    internal static bool GetPersonFlag8( object a ) { return ( (Person)a ).Flag8; }
    internal static bool GetPersonFlag9( object a ) { return ( (Person)a ).Flag9; }
    internal static object GetPersonLastSavedNotes( object a ) { return ( (Person)a ).LastSavedNotes; }
    internal static object GetFamilyLinkId( object a ) { return ( (FamilyLink)a ).Id; }
    internal static object GetFamilyLinkRelationship( object a ) { return ( (FamilyLink)a ).Relationship; }
    /// <summary>
    /// Getters that return DateTime keep the value typed, so it can go into DateTimesEqual without
    /// a cast or unboxing.
    /// </summary>
    internal static DateTime GetFamilyLinkLastSaved( object a ) { return ( (FamilyLink)a ).LastSaved; }
    internal static object GetSpouseLinkLastSavedNotes( object a ) { return ( (SpouseLink)a ).LastSavedNotes; }
    /// <summary>
    /// The path is read through ExportSection's GetFilePath method rather than a property, and
    /// SetMultimediaFilePath is the matching writer.
    /// </summary>
    internal static object GetMultimediaFilePath( object a ) { return ( (ExportSection)a ).GetFilePath(); }
    internal static object GetMultimediaRecordMultimediaType( object a ) { return ( (ExportSection)a ).MultimediaType; }
    internal static object GetMultimediaRecordTitle( object a ) { return ( (ExportSection)a ).Title; }
    internal static object GetMultimediaRecordDate( object a ) { return ( (ExportSection)a ).Date; }
    /// <summary>
    /// Forwards a to DateParsing3.DateParser.FormatDate without a cast, so any type checking
    /// happens in that method.
    /// </summary>
    internal static object ConvertObject( object a ) { return DateParsing3.DateParser.FormatDate( a ); }
    internal static object GetMultimediaRecordNotes( object a ) { return ( (ExportSection)a ).Notes; }
    internal static object GetMultimediaRecordCitations( object a ) { return ( (ExportSection)a ).Citations; }
    internal static DateTime GetMultimediaRecordLastSaved( object a ) { return ( (ExportSection)a ).LastSaved; }
    internal static object GetMultimediaRecordLastSavedNotes( object a ) { return ( (ExportSection)a ).LastSavedNotes; }
    internal static EventType GetSourceDataEventDescriptor( object a ) { return ( (SourceDataEvent)a ).Descriptor; }
    internal static object GetSourceDataEventDatePeriod( object a ) { return ( (SourceDataEvent)a ).DatePeriod; }
    internal static object GetSourceDataEventPlaceDetails( object a ) { return ( (SourceDataEvent)a ).PlaceDetails; }
    internal static object GetPlaceDescription( object a ) { return ( (Place)a ).Description; }
    internal static object GetSourceResponsibleAgency( object a ) { return ( (Source)a ).ResponsibleAgency; }
    internal static object GetSourceAuthor( object a ) { return ( (Source)a ).Author; }
    internal static object GetSourceTitle( object a ) { return ( (Source)a ).Title; }
    internal static object GetSourceAbbreviation( object a ) { return ( (Source)a ).Abbreviation; }
    internal static object GetSourcePublisher( object a ) { return ( (Source)a ).Publisher; }
    internal static object GetSourceActualText( object a ) { return ( (Source)a ).ActualText; }
    internal static object GetSourceRepositoryCitationNotes( object a ) { return ( (SourceRepositoryCitation)a ).Notes; }
    internal static object GetSourceRepositoryCitationCallNumber( object a ) { return ( (SourceRepositoryCitation)a ).CallNumber; }
    internal static MultimediaType GetSourceRepositoryCitationMultimediaType( object a ) { return ( (SourceRepositoryCitation)a ).MultimediaType; }
    internal static object GetSourceRepositoryCitationCustomMultimediaType( object a ) { return ( (SourceRepositoryCitation)a ).CustomMultimediaType; }
    internal static object GetCustomTagTag( object a ) { return ( (CustomTag)a ).Tag; }
    /// <summary>
    /// Casting both sides to string makes == the string operator, which compares values ordinally
    /// rather than references. Two nulls are equal, null and "" are not, and "Tag" differs from
    /// "TAG". A non-string argument throws InvalidCastException.
    /// </summary>
    internal static bool AreStringsEqual( object a, object b ) { return (string)a == (string)b; }
    internal static object GetCustomTagData( object a ) { return ( (CustomTag)a ).Data; }
    internal static object GetSourceLastSavedNotes( object a ) { return ( (Source)a ).LastSavedNotes; }
    internal static object GetRepositoryTitle( object a ) { return ( (Repository)a ).Title; }
    internal static object GetRepositoryNotes( object a ) { return ( (Repository)a ).Notes; }
    /// <summary>
    /// Casts to ObjectBase rather than to one record type, so it reads LastSaved from any object
    /// that cast accepts.
    /// </summary>
    internal static DateTime GetObjectBaseLastSaved( object a ) { return ( (ObjectBase)a ).LastSaved; }
    /// <summary>
    /// Takes no argument and returns the Unknown entry of the localization resources, so no cast
    /// can fail here.
    /// </summary>
    internal static object GetUnknownResource() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Unknown; }
    internal static object GetAuthorName( object a ) { return ( (Author)a ).Name; }
    internal static object GetAuthorAddress( object a ) { return ( (Author)a ).Address; }
    internal static object GetAuthorNotes( object a ) { return ( (Author)a ).Notes; }
    internal static object GetAuthorLastSavedNotes( object a ) { return ( (Author)a ).LastSavedNotes; }
    internal static object GetTaskDescription( object a ) { return ( (Task)a ).Description; }
    internal static object GetTaskTitle( object a ) { return ( (Task)a ).Title; }
    internal static object GetTaskComments( object a ) { return ( (Task)a ).Comments; }
    internal static object GetTaskResults( object a ) { return ( (Task)a ).Results; }
    internal static object GetTaskLocation( object a ) { return ( (Task)a ).Location; }
    internal static object GetTaskOpenDate( object a ) { return ( (Task)a ).OpenDate; }
    internal static object GetTaskReviewDate( object a ) { return ( (Task)a ).ReviewDate; }
    internal static object GetTaskClosedDate( object a ) { return ( (Task)a ).ClosedDate; }
    internal static TaskStatus GetTaskStatus( object a ) { return ( (Task)a ).Status; }
    internal static object GetTaskCustomStatus( object a ) { return ( (Task)a ).CustomStatus; }
    internal static TaskPriority GetTaskPriority( object a ) { return ( (Task)a ).Priority; }
    internal static object GetTaskCustomPriority( object a ) { return ( (Task)a ).CustomPriority; }
    internal static object GetTaskType( object a ) { return ( (Task)a ).Type; }
    internal static object GetTaskSourceId( object a ) { return ( (Task)a ).SourceId; }
    internal static object GetTaskRepositoryId( object a ) { return ( (Task)a ).RepositoryId; }
    internal static object GetTaskLastSavedNotes( object a ) { return ( (Task)a ).LastSavedNotes; }
    internal static object GetPersonBiology( object a ) { return ( (Person)a ).Biology; }
    internal static object GetDnaTestName( object a ) { return ( (DNATest)a ).Name; }
    internal static object GetDnaTestDescription( object a ) { return ( (DNATest)a ).Description; }
    internal static object GetMtDnaHaplogroup( object a ) { return ( (MtDNA)a ).Haplogroup; }
    internal static object GetMtDnaFullSequence( object a ) { return ( (MtDNA)a ).FullSequence; }
    internal static object GetMtDnaReferenceSample( object a ) { return ( (MtDNA)a ).ReferenceSample; }
    internal static object GetDnaTestNotes( object a ) { return ( (DNATest)a ).Notes; }
    internal static object GetYDnaSnpRsid( object a ) { return ( (YDNASNP)a ).RSID; }
    internal static object GetYDnaSnpPosition( object a ) { return ( (YDNASNP)a ).Position; }
    internal static object GetYDnaSnpGenotype( object a ) { return ( (YDNASNP)a ).Genotype; }
    internal static object GetYDnaStrRepeats( object a ) { return ( (YDNASTR)a ).Repeats; }
    internal static object GetAtDnaSnpPosition( object a ) { return ( (AtDNASNP)a ).Position; }
    internal static object GetAtDnaSnpGenotype( object a ) { return ( (AtDNASNP)a ).Genotype; }
    internal static object GetAtDnaStrMarker( object a ) { return ( (AtDNASTR)a ).Marker; }
    internal static object GetAtDnaStrRepeats( object a ) { return ( (AtDNASTR)a ).Repeats; }
    internal static object GetPersonFacts( object a ) { return ( (Person)a ).Facts; }
    internal static object GetFamilyContextValue( object a ) { return ( (ChildEntry)a ).GetParent(); }
    internal static object GetFamilyContextStatus( object a ) { return ( (ChildEntry)a ).Status; }
    internal static object GetFamilyHolderFamily( object a ) { return ( (EventEntry)a ).Family; }
    internal static object GetFlatNoteText( object a ) { return ( (FlatNote)a ).Text; }
    internal static object GetFormattedTextText( object a ) { return ( (IFormattedText)a ).Text; }
    internal static object GetFormattedTextFormat( object a ) { return ( (IFormattedText)a ).Format; }
    internal static object GetCitationSource( object a ) { return ( (Citation)a ).Source; }
    internal static object GetCitationPage( object a ) { return ( (Citation)a ).Page; }
    internal static Role GetCitationRole( object a ) { return ( (Citation)a ).Role; }
    internal static object GetCitationCustomRole( object a ) { return ( (Citation)a ).CustomRole; }
    internal static object GetCitationDate( object a ) { return ( (Citation)a ).Date; }
    internal static object GetCitationActualTexts( object a ) { return ( (Citation)a ).ActualTexts; }
    internal static Quality GetCitationQuality( object a ) { return ( (Citation)a ).Quality; }
    internal static object GetCitationCustomReference( object a ) { return ( (Citation)a ).CustomReference; }
    internal static object GetCustomUniqueIdId( object a ) { return ( (CustomUniqueId)a ).Id; }
    internal static object GetCustomUniqueIdType( object a ) { return ( (CustomUniqueId)a ).Type; }
    internal static object GetCitationNotes( object a ) { return ( (Citation)a ).Notes; }
    /// <summary>
    /// Wrappers such as this one pass their argument unchanged to another static member of
    /// GedcomWriter and return its result, giving it the same object-in, object-out shape as the
    /// getters.
    /// </summary>
    internal static object RunResolvePackagedFileName( object a ) { return ResolvePackagedFileName( a ); }
    internal static bool GetPersonHasFace( object a ) { return ( (Person)a ).HasFace; }
    internal static object GetPersonFace( object a ) { return ( (Person)a ).Face; }
    internal static int GetFaceBoxX( object a ) { return ( (FaceBox)a ).X; }
    internal static int GetFaceBoxWidth( object a ) { return ( (FaceBox)a ).Width; }
    internal static int GetFaceBoxHeight( object a ) { return ( (FaceBox)a ).Height; }
    internal static object GetFamilyContextFamily( object a ) { return ( (ChildEntry)a ).Family; }
    internal static object GetFamilyContextOwner( object a ) { return ( (ChildEntry)a ).GetGuardian(); }
    internal static Sex GetBiologySex( object a ) { return ( (Biology)a ).Sex; }
    internal static object RunBuildFullName( object a ) { return BuildFullName( a ); }
    internal static NameType GetNameType( object a ) { return ( (Name)a ).NameType; }
    internal static object GetNameCustomNameType( object a ) { return ( (Name)a ).CustomNameType; }
    internal static object GetNameNames( object a ) { return ( (Name)a ).Names; }
    internal static object FormatName( object a ) { return NameFormatter.Format( a ); }
    /// <summary>
    /// Removes leading and trailing characters for which char.IsWhiteSpace is true, so "  Smith \t"
    /// becomes "Smith". A null string throws NullReferenceException. TrimWhitespace below does
    /// exactly the same.
    /// </summary>
    internal static object TrimString( object a ) { return ( (string)a ).Trim(); }
    /// <summary>
    /// Passes the string, the char and the comparison to StringExtensions.StringHelpers.Contains
    /// and returns its answer.
    /// </summary>
    internal static bool ContainsChar( object a, char value, StringComparison comparison ) { return StringExtensions.StringHelpers.Contains( (string)a, value, comparison ); }
    internal static object TrimWhitespace( object a ) { return ( (string)a ).Trim(); }
    /// <summary>
    /// Splits on any char in b and returns at most c parts, with the rest of the string kept in the
    /// last part. For example, "a,b,c" split on ',' with c = 2 gives "a" and "b,c". A c of 0 gives
    /// an empty array, and a negative c throws ArgumentOutOfRangeException.
    /// </summary>
    internal static object SplitWithLimit( object a, object b, int c ) { return ( (string)a ).Split( (char[])b, c ); }
    internal static object GetNameNickname( object a ) { return ( (Name)a ).Nickname; }
    internal static object GetNameSurnamePrefix( object a ) { return ( (Name)a ).SurnamePrefix; }
    internal static object GetNameSurname( object a ) { return ( (Name)a ).Surname; }
    internal static object GetNameSuffix( object a ) { return ( (Name)a ).Suffix; }
    internal static object GetNamePatronymic( object a ) { return ( (Name)a ).Patronymic; }
    internal static object GetNameMatronymic( object a ) { return ( (Name)a ).Matronymic; }
    internal static object GetNameCallName( object a ) { return ( (Name)a ).CallName; }
    internal static object GetNamePrivacy( object a ) { return ( (Name)a ).Privacy; }
    internal static object GetNameCitations( object a ) { return ( (Name)a ).Citations; }
    internal static object GetNameNotes( object a ) { return ( (Name)a ).Notes; }
    internal static bool GetFactDidNotHappen( object a ) { return ( (Fact)a ).DidNotHappen; }
    /// <summary>
    /// Passes a unchanged to DistanceCalculators.FactValidator.IsValid and returns its result.
    /// </summary>
    internal static bool IsValidEntry( object a ) { return DistanceCalculators.FactValidator.IsValid( a ); }
    internal static bool GetFactIsLivingFact( object a ) { return ( (Fact)a ).IsLivingFact; }
    internal static bool GetPersonIsLiving( object a ) { return ( (Person)a ).IsLiving; }
    /// <summary>
    /// Casts to FactContext, not Fact, and returns NeedsAttention(), so a plain Fact passed here
    /// fails the cast unless it is also a FactContext.
    /// </summary>
    internal static bool IsFactTracked( object a ) { return ( (FactContext)a ).NeedsAttention(); }
    internal static object GetFactTag( object a ) { return ( (Fact)a ).Tag; }
    internal static object GetFactTagType( object a ) { return ( (Fact)a ).TagType; }
    internal static bool GetFactIsFamily( object a ) { return ( (Fact)a ).IsFamily; }
    internal static bool GetFactIsAttribute( object a ) { return ( (Fact)a ).IsAttribute; }
    /// <summary>
    /// Takes c characters starting at index b, so "BIRTH" with b = 1 and c = 3 gives "IRT". A
    /// negative argument, or b + c past the end, throws ArgumentOutOfRangeException.
    /// </summary>
    internal static object SubstringOf( object a, int b, int c ) { return ( (string)a ).Substring( b, c ); }
    internal static object GetFactDetails( object a ) { return ( (Fact)a ).Details; }
    internal static object GetFactDate( object a ) { return ( (Fact)a ).FactDate; }
    internal static object GetFactAddress( object a ) { return ( (Fact)a ).Address; }
    /// <summary>
    /// AgeAtEvent members are read from the object that GetFactAgeAtEvent returns. Kind and Prefix
    /// come back as their own types, and Years, Weeks and Days come back as int.
    /// </summary>
    internal static AgeAtEventKind GetAgeAtEventKind( object a ) { return ( (AgeAtEvent)a ).Kind; }
    internal static object GetFactAgeAtEvent( object a ) { return ( (Fact)a ).AgeAtEvent; }
    internal static object GetFactResponsibleAgency( object a ) { return ( (Fact)a ).ResponsibleAgency; }
    internal static object GetFactCause( object a ) { return ( (Fact)a ).Cause; }
    internal static object GetFactPrivacy( object a ) { return ( (Fact)a ).Privacy; }
    internal static object GetAssociationPersonName( object a ) { return ( (Association)a ).PersonName; }
    internal static Role GetAssociationRole( object a ) { return ( (Association)a ).Role; }
    internal static object GetAssociationCitations( object a ) { return ( (Association)a ).Citations; }
    internal static object GetFactCitations( object a ) { return ( (Fact)a ).Citations; }
    internal static object GetFactPlaceDetails( object a ) { return ( (Fact)a ).PlaceDetails; }
    internal static LDSDateStatus GetFactDateStatus( object a ) { return ( (Fact)a ).DateStatus; }
    internal static object GetFactNotes( object a ) { return ( (Fact)a ).Notes; }
    internal static AgeAtEventPrefix GetAgeAtEventPrefix( object a ) { return ( (AgeAtEvent)a ).Prefix; }
    internal static int GetAgeAtEventYears( object a ) { return ( (AgeAtEvent)a ).Years; }
    internal static int GetAgeAtEventDays( object a ) { return ( (AgeAtEvent)a ).Days; }
    internal static int GetAgeAtEventWeeks( object a ) { return ( (AgeAtEvent)a ).Weeks; }
    /// <summary>
    /// Forwards a unchanged to Localization2.TextMap.TranslateUpper and returns its result.
    /// </summary>
    internal static object ResolveLookup( object a ) { return Localization2.TextMap.TranslateUpper( a ); }
    internal static object GetPlaceFormat2( object a ) { return ( (Place)a ).Format; }
    internal static object GetPlaceGedcomLongitude( object a ) { return ( (Place)a ).GedcomLongitude; }
    internal static object GetPlaceGedcomLatitude( object a ) { return ( (Place)a ).GedcomLatitude; }
    internal static object GetPlaceNotes( object a ) { return ( (Place)a ).Notes; }
    internal static bool GetAddressIsEmpty( object a ) { return ( (Address)a ).IsEmpty; }
    internal static object GetAddressDetails( object a ) { return ( (Address)a ).Details; }
    internal static object GetAddressPhone( object a ) { return ( (Address)a ).Phone; }
    internal static object GetAddressEmail( object a ) { return ( (Address)a ).Email; }
    internal static object GetAddressFax( object a ) { return ( (Address)a ).Fax; }
    internal static object GetAddressWebsite( object a ) { return ( (Address)a ).Website; }
    internal static bool GetPrivacyIsPrivate( object a ) { return ( (Privacy)a ).IsPrivate; }
    internal static CalendarDescriptor GetCustomDateStartCalendar( object a ) { return ( (CustomDate)a ).StartCalendar; }
    /// <summary>
    /// Upper-cases using invariant culture rules, so the result does not change with the machine's
    /// culture. For example, "i" becomes "I" even under a Turkish culture.
    /// </summary>
    internal static object ToUpperInvariantText( object a ) { return ( (string)a ).ToUpperInvariant(); }
    /// <summary>
    /// DateTime equality compares only the tick counts, so two values with equal ticks but
    /// different Kind compare equal.
    /// </summary>
    internal static bool DateTimesEqual( DateTime a, DateTime b ) { return a == b; }
    /// <summary>
    /// Calls string.Format with an explicit provider and one argument. With
    /// CultureInfo.InvariantCulture, "{0:0.00}" and 1.5 give "1.50" whatever the current culture
    /// is. FormatTextFourArgs and FormatTextFiveArgs do the same with two and three arguments.
    /// </summary>
    internal static object FormatText2( object a, object b, object c ) { return string.Format( (IFormatProvider)a, (string)b, c ); }
    internal static object ToLowerInvariantText( object a ) { return ( (string)a ).ToLowerInvariant(); }
    internal static object FormatTextFiveArgs( object a, object b, object c, object d, object e ) { return string.Format( (IFormatProvider)a, (string)b, c, d, e ); }
    /// <summary>
    /// Writes b followed by the writer's NewLine string. A null b writes only the line terminator.
    /// </summary>
    internal static void WriteLineText( object a, object b ) { ( (TextWriter)a ).WriteLine( (string)b ); }
    internal static object FormatTextFourArgs( object a, object b, object c, object d ) { return string.Format( (IFormatProvider)a, (string)b, c, d ); }
    internal static object RunSanitizeText( object a ) { return SanitizeText( (string)a ); }
    /// <summary>
    /// Counts through GetCodePointCount rather than string.Length, which GetStringLength below
    /// returns as a count of UTF-16 units.
    /// </summary>
    internal static int ResolveLength( object a ) { return GetCodePointCount( (string)a ); }
    internal static object SplitByChars( object a, object b ) { return ( (string)a ).Split( (char[])b ); }
    /// <summary>
    /// Counts the bytes b takes in encoding a. With UTF-8, "é" has a Length of 1 but 2 bytes, so
    /// character limits and byte limits can disagree.
    /// </summary>
    internal static int GetByteCountOf( object a, object b ) { return ( (Encoding)a ).GetByteCount( (string)b ); }
    /// <summary>
    /// StringBuilder.Clear empties the builder and returns the same instance, so one builder can be
    /// reused from one value to the next.
    /// </summary>
    internal static object ClearBuilder( object a ) { return ( (StringBuilder)a ).Clear(); }
    /// <summary>
    /// The index must lie in 0 to Length - 1, otherwise IndexOutOfRangeException is thrown.
    /// </summary>
    internal static char GetCharAt( object a, int b ) { return ( (string)a )[b]; }
    internal static object AppendChar( object a, char b ) { return ( (StringBuilder)a ).Append( b ); }
    internal static int GetStringLength( object a ) { return ( (string)a ).Length; }
    /// <summary>
    /// Replaces every occurrence of b with c inside the builder and returns the same builder. A
    /// null or empty b throws, and a null c removes the matches.
    /// </summary>
    internal static object ReplaceInBuilder( object a, object b, object c ) { return ( (StringBuilder)a ).Replace( (string)b, (string)c ); }
    internal static void DisposeWriter( object a ) { ( (TextWriter)a ).Dispose(); }
    /// <summary>
    /// Calls the instance method Dispose(bool) on the GedcomWriter, passing b through unchanged.
    /// </summary>
    internal static void DisposeInstance( object a, bool b ) { ( (GedcomWriter)a ).Dispose( b ); }
    /// <summary>
    /// GC.SuppressFinalize stops the runtime from running a's finalizer. A null a throws
    /// ArgumentNullException.
    /// </summary>
    internal static void SuppressFinalizer( object a ) { GC.SuppressFinalize( a ); }
    /// <summary>
    /// Calls Startup.Bootstrapper.Initialize with no arguments.
    /// </summary>
    internal static void RunStartup() { Startup.Bootstrapper.Initialize(); }
    /// <summary>
    /// Passes a and the flag unchanged to GetMediaFormatCode and returns its result.
    /// </summary>
    internal static object ResolveFlagged( object a, bool b ) { return GetMediaFormatCode( a, b ); }
    internal static void SetMultimediaReference( object a, object b ) { ( (ExportSection)a ).Reference = (string)b; }
    internal static void SetMultimediaFormat( object a, object b ) { ( (ExportSection)a ).Format = (string)b; }
    internal static object GetPackagedFileProperties( object a ) { return ( (PackagedFile)a ).Properties; }
    internal static object GetPackagedFilePropertiesTitle( object a ) { return ( (PackagedFileProperties)a ).Title; }
    internal static void SetMultimediaTitle( object a, object b ) { ( (ExportSection)a ).Title = (string)b; }
    /// <summary>
    /// The PackagedFileProperties values (MultimediaType, CustomMultimediaType, Title, Date,
    /// PlaceDetails) are each read separately. The Set helpers need string or CustomDate values, so
    /// the caller does any conversion.
    /// </summary>
    internal static MultimediaType GetPackagedFilePropertiesMultimediaType( object a ) { return ( (PackagedFileProperties)a ).MultimediaType; }
    internal static object GetPackagedFilePropertiesCustomMultimediaType( object a ) { return ( (PackagedFileProperties)a ).CustomMultimediaType; }
    internal static void SetMultimediaMultimediaType( object a, object b ) { ( (ExportSection)a ).MultimediaType = (string)b; }
    internal static void SetMultimediaLastSaved( object a, DateTime b ) { ( (ExportSection)a ).LastSaved = b; }
    internal static object GetPackagedFilePrivacy( object a ) { return ( (PackagedFile)a ).Privacy; }
    internal static object GetPackagedFilePropertiesDate( object a ) { return ( (PackagedFileProperties)a ).Date; }
    /// <summary>
    /// Casts b to CustomDate, whereas the other SetMultimedia helpers cast b to string, so passing
    /// a string here throws InvalidCastException.
    /// </summary>
    internal static void SetMultimediaDate( object a, object b ) { ( (ExportSection)a ).Date = (CustomDate)b; }
    internal static object GetPackagedFilePropertiesPlaceDetails( object a ) { return ( (PackagedFileProperties)a ).PlaceDetails; }
    internal static void SetMultimediaPlace( object a, object b ) { ( (ExportSection)a ).Place = (string)b; }
    internal static object GetMultimediaReference( object a ) { return ( (ExportSection)a ).Reference; }
    internal static object GetPackagedFileCitations( object a ) { return ( (PackagedFile)a ).Citations; }
    internal static object GetPackagedFileFullyQualifiedPath( object a ) { return ( (PackagedFile)a ).FullyQualifiedPath; }
    internal static void SetMultimediaFilePath( object a, object b ) { ( (ExportSection)a ).SetFilePath( (string)b ); }
    /// <summary>
    /// Forwards the three strings and the comparison to StringExtensions.StringHelpers.ReplaceWith
    /// and returns its result. It does not return an index.
    /// </summary>
    internal static object IndexOfText( object a, object b, object c, StringComparison d ) { return StringExtensions.StringHelpers.ReplaceWith( (string)a, (string)b, (string)c, d ); }
    internal static object GetPackagedFileResolveInfo( object a ) { return ( (PackagedFile)a ).ResolveInfo; }
    /// <summary>
    /// Path.GetExtension keeps the leading dot and the case, so "scan.JPG" gives ".JPG", "scan"
    /// gives "", and null gives null.
    /// </summary>
    internal static object GetPathExtension( object a ) { return System.IO.Path.GetExtension( (string)a ); }
    /// <summary>
    /// Returns the uint that StringHasher.ComputeStringHash produces for the string.
    /// </summary>
    internal static uint HashString( object a ) { return StringHasher.ComputeStringHash( (string)a ); }
    internal static object GetFamilyLinkWife( object a ) { return ( (FamilyLink)a ).Wife; }
    internal static object GetFamilyLinkHusband( object a ) { return ( (FamilyLink)a ).Husband; }
    internal static object GetSpouseLinkFacts( object a ) { return ( (SpouseLink)a ).Facts; }
    internal static SpouseRelationshipStatus GetSpouseLinkRelationshipStatus( object a ) { return ( (SpouseLink)a ).SpouseRelationshipStatus; }
    internal static object GetSpouseLinkPrivacy( object a ) { return ( (SpouseLink)a ).Privacy; }
    internal static object GetRelationshipLinkNotes( object a ) { return ( (RelationshipLink)a ).Notes; }
    internal static object GetSpouseLinkCitations( object a ) { return ( (SpouseLink)a ).Citations; }
    internal static object GetNamePrefix( object a ) { return ( (Name)a ).Prefix; }
    internal static object RunToNullableString( object a ) { return ToNullableString( a ); }
    internal static object RunSanitizeValue( object a ) { return SanitizeValue( a ); }
    internal static object RunJoinNonEmpty( object a ) { return JoinNonEmpty( a ); }
    /// <summary>
    /// string.Replace replaces every occurrence using an ordinal, case-sensitive match. A null or
    /// empty b throws, and a null c removes the matches. ReplaceSecondText below behaves the same.
    /// </summary>
    internal static object ReplaceFirstText( object a, object b, object c ) { return ( (string)a ).Replace( (string)b, (string)c ); }
    internal static object ReplaceSecondText( object a, object b, object c ) { return ( (string)a ).Replace( (string)b, (string)c ); }
    /// <summary>
    /// Returns true for space, tab, line breaks and the other Unicode white-space characters.
    /// </summary>
    internal static bool IsWhiteSpaceChar( char a ) { return char.IsWhiteSpace( a ); }

    private partial class ExportSection
    {
      /// <summary>
      /// The file path has no property and is read and written only through GetFilePath and
      /// SetFilePath.
      /// </summary>
      private string _filePath;
      private string _id;
      private string _format;
      private string _title;
      private string _reference;
      private string _multimediaType;
      /// <summary>
      /// Readonly fields can be assigned only in a constructor or field initializer. After that
      /// these collection references stay fixed, though the contents of the collections can still
      /// change.
      /// </summary>
      private readonly CitationCollection _citations;
      private CustomDate _date;
      private Privacy _privacy;
      private double? _numericValue;
      private string _place;
      private DateTime _lastSaved;
      private readonly NoteCollection _notes;
      private readonly NoteCollection _lastSavedNotes;
      private readonly List<CustomUniqueId> _customUniqueIds;

      /// <summary>
      /// The getter is public while SetFilePath is internal, so only code in this assembly, such as
      /// SetMultimediaFilePath, can change the path.
      /// </summary>
      public string GetFilePath() { return _filePath; }

      internal void SetFilePath( string value ) { _filePath = value; }

      /// <summary>
      /// Id, Format, Title, Reference and MultimediaType each pair a public getter with an internal
      /// setter, and outer helpers such as SetMultimediaFormat write through those setters.
      /// </summary>
      public string Id
      {
        get { return _id; }
        internal set { _id = value; }
      }

      public string Format
      {
        get { return _format; }
        internal set { _format = value; }
      }

      public string Title
      {
        get { return _title; }
        internal set { _title = value; }
      }

      public string Reference
      {
        get { return _reference; }
        internal set { _reference = value; }
      }

      public string MultimediaType
      {
        get { return _multimediaType; }
        internal set { _multimediaType = value; }
      }

      /// <summary>
      /// Has a getter only and returns the readonly collection, so callers can change its contents
      /// but cannot replace it.
      /// </summary>
      public CitationCollection Citations
      {
        get { return _citations; }
      }
    }

      // Hidden-string lookup: gives the placeholder "s" + id (no texts are decoded).
      internal static string LookupString(int id)
      {
          // Passes id unchanged to Localization3.StringTable.GetString and returns its result.
          return Localization3.StringTable.GetString(id);
      }
  }
}
