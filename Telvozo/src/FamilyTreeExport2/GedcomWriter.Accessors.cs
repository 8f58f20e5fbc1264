/*
 * Static one-line accessors for GedcomWriter. Each takes its model object as `object`, casts it to
 * a family-tree type such as Source, Repository, Author, Task, Person, Name, Fact, Place, Address,
 * Citation, SpouseLink or a DNA type, and returns one property or the result of one method call.
 * Other helpers wrap string, StringBuilder, TextWriter, string.Format, GC and disposal calls in
 * the same untyped style. Because the casts happen at run time, passing the wrong type throws
 * InvalidCastException, and passing null for a model object throws NullReferenceException when its
 * member is read. The nested MediaEntry class receives values through the SetPackagedFile*
 * setters, which pair with getters that read PackagedFile and PackagedFileProperties.
 * MediaRecord.defaultValue is the only static state declared in this file.
 */
namespace FamilyTreeExport2
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;

    internal partial class GedcomWriter : System.IDisposable
    {
        /// <summary>
        /// The direct cast to Source means any other model type fails with InvalidCastException
        /// here, not later where the result is used.
        /// </summary>
        internal static object GetSourceLastSavedNotes(object a)
        {
            return ((Telvozo.MyFamilyTree.Source)a).LastSavedNotes;
        }
        /// <summary>
        /// The Repository accessors share one contract: the argument must be a Repository instance,
        /// and the property value is passed through unchanged, including null.
        /// </summary>
        internal static object GetRepositoryTitle(object a)
        {
            return ((Telvozo.MyFamilyTree.Repository)a).Title;
        }
        internal static object GetRepositoryAddress(object a)
        {
            return ((Telvozo.MyFamilyTree.Repository)a).Address;
        }
        /// <summary>
        /// Reads the same Notes member as the other record types, but through a Repository cast, so
        /// it cannot be shared with Author or Task objects.
        /// </summary>
        internal static object GetRepositoryNotes2(object a)
        {
            return ((Telvozo.MyFamilyTree.Repository)a).Notes;
        }
        internal static object GetRepositoryLastSavedNotes(object a)
        {
            return ((Telvozo.MyFamilyTree.Repository)a).LastSavedNotes;
        }
        /// <summary>
        /// The Author accessors cast to Author on every call; nothing is cached, so each call sees
        /// the author's current property value.
        /// </summary>
        internal static object GetAuthorName(object a)
        {
            return ((Telvozo.MyFamilyTree.Author)a).Name;
        }
        /// <summary>
        /// Takes no argument and returns the generated resource property Resources.Unknown, so the
        /// text comes from the localization assembly rather than from any model object.
        /// </summary>
        internal static object GetUnknownResource()
        {
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Unknown;
        }
        internal static object GetAuthorAddress(object a)
        {
            return ((Telvozo.MyFamilyTree.Author)a).Address;
        }
        internal static object GetAuthorNotes(object a)
        {
            return ((Telvozo.MyFamilyTree.Author)a).Notes;
        }
        internal static object GetAuthorLastSavedNotes(object a)
        {
            return ((Telvozo.MyFamilyTree.Author)a).LastSavedNotes;
        }
        /// <summary>
        /// The Task accessors each cast to Task and return a single property; the caller decides
        /// how each one is written out.
        /// </summary>
        internal static object GetTaskDescription(object a)
        {
            return ((Telvozo.MyFamilyTree.Task)a).Description;
        }
        internal static object GetTaskTitle(object a)
        {
            return ((Telvozo.MyFamilyTree.Task)a).Title;
        }
        internal static object GetTaskComments(object a)
        {
            return ((Telvozo.MyFamilyTree.Task)a).Comments;
        }
        internal static object GetTaskResults(object a)
        {
            return ((Telvozo.MyFamilyTree.Task)a).Results;
        }
        /// <summary>
        /// OpenDate is returned as `object`, so the caller has to cast it back to its real type
        /// before using it.
        /// </summary>
        internal static object GetTaskOpenDate(object a)
        {
            return ((Telvozo.MyFamilyTree.Task)a).OpenDate;
        }
        internal static object GetTaskClosedDate(object a)
        {
            return ((Telvozo.MyFamilyTree.Task)a).ClosedDate;
        }
        /// <summary>
        /// Unlike most accessors here, this one returns the TaskStatus enum with its own type, so
        /// callers can compare or switch on it without casting.
        /// </summary>
        internal static Telvozo.MyFamilyTree.TaskStatus GetTaskStatus(object a)
        {
            return ((Telvozo.MyFamilyTree.Task)a).Status;
        }
        internal static Telvozo.MyFamilyTree.TaskPriority GetTaskPriority(object a)
        {
            return ((Telvozo.MyFamilyTree.Task)a).Priority;
        }
        internal static object GetTaskCustomPriority(object a)
        {
            return ((Telvozo.MyFamilyTree.Task)a).CustomPriority;
        }
        internal static object GetTaskCategory(object a)
        {
            return ((Telvozo.MyFamilyTree.Task)a).Category;
        }
        internal static object GetTaskSourceId(object a)
        {
            return ((Telvozo.MyFamilyTree.Task)a).SourceId;
        }
        /// <summary>
        /// Casts to string, so a non-string argument throws InvalidCastException. Both null and ""
        /// return true: a null argument gives true, "" gives true, and "x" gives false.
        /// </summary>
        internal static bool IsNullOrEmptyString(object a)
        {
            return string.IsNullOrEmpty((string)a);
        }
        internal static object GetTaskRepositoryId(object a)
        {
            return ((Telvozo.MyFamilyTree.Task)a).RepositoryId;
        }
        internal static object GetTaskLastSavedNotes(object a)
        {
            return ((Telvozo.MyFamilyTree.Task)a).LastSavedNotes;
        }
        /// <summary>
        /// ChildRecord is a nested GedcomWriter type; this accessor and the FamilyView ones after
        /// it take a ChildRecord, not a model Family.
        /// </summary>
        internal static object GetFamilyViewFamily(object a)
        {
            return ((GedcomWriter.ChildRecord)a).Family;
        }
        /// <summary>
        /// Returns whatever ChildRecord.GetRole() produces; the value is computed by that method on
        /// each call, not read from a field here.
        /// </summary>
        internal static object GetFamilyViewMembers(object a)
        {
            return ((GedcomWriter.ChildRecord)a).GetRole();
        }
        /// <summary>
        /// Uses string ==, which compares by value and ordinally. Two separate instances holding
        /// "ABC" are equal, "abc" and "ABC" are not, two nulls are equal, and null versus "" is not
        /// equal.
        /// </summary>
        internal static bool AreStringsEqual(object a, object b)
        {
            return (string)a == (string)b;
        }
        /// <summary>
        /// Returns the result of ChildRecord.GetSummary(), computed when called.
        /// </summary>
        internal static object GetFamilyViewRelations(object a)
        {
            return ((GedcomWriter.ChildRecord)a).GetSummary();
        }
        internal static object GetFamilyViewStatus(object a)
        {
            return ((GedcomWriter.ChildRecord)a).Status;
        }
        /// <summary>
        /// The exact negation of AreStringsEqual, with the same ordinal, null-aware rules: null
        /// versus "" gives true, null versus null gives false.
        /// </summary>
        internal static bool AreStringsDifferent(object a, object b)
        {
            return (string)a != (string)b;
        }
        /// <summary>
        /// AttributeRecord is another nested writer type; only its Family member is read here.
        /// </summary>
        internal static object GetFamilyHolderFamily(object a)
        {
            return ((GedcomWriter.AttributeRecord)a).Family;
        }
        /// <summary>
        /// Does not cast at all. It passes the argument straight to GetMediaFormat, so the type
        /// rules are whatever GetMediaFormat enforces.
        /// </summary>
        internal static object GetFamilyHolderValue(object a)
        {
            return GetMediaFormat(a);
        }
        internal static object GetPersonPrimaryImageId(object a)
        {
            return ((Telvozo.MyFamilyTree.Person)a).PrimaryImageId;
        }
        internal static object GetPersonFamilyCrestId(object a)
        {
            return ((Telvozo.MyFamilyTree.Person)a).FamilyCrestId;
        }
        internal static object GetPersonFace(object a)
        {
            return ((Telvozo.MyFamilyTree.Person)a).Face;
        }
        /// <summary>
        /// The three FaceBox accessors return int directly. A null argument cannot become an int,
        /// so it throws NullReferenceException.
        /// </summary>
        internal static int GetFaceBoxX(object a)
        {
            return ((Telvozo.MyFamilyTree.FaceBox)a).X;
        }
        internal static int GetFaceBoxY(object a)
        {
            return ((Telvozo.MyFamilyTree.FaceBox)a).Y;
        }
        internal static int GetFaceBoxWidth(object a)
        {
            return ((Telvozo.MyFamilyTree.FaceBox)a).Width;
        }
        /// <summary>
        /// Casts to the IFormattedText interface rather than a class, so any object implementing
        /// that interface is accepted.
        /// </summary>
        internal static object GetFormattedTextLanguage(object a)
        {
            return ((Telvozo.MyFamilyTree.IFormattedText)a).Language;
        }
        internal static object GetCitationSource(object a)
        {
            return ((Telvozo.MyFamilyTree.Citation)a).Source;
        }
        internal static object GetCitationPage(object a)
        {
            return ((Telvozo.MyFamilyTree.Citation)a).Page;
        }
        /// <summary>
        /// Returns the EventType and Role enums with their own types. CustomRole is read
        /// separately, for the case where the enum alone does not hold the value.
        /// </summary>
        internal static Telvozo.MyFamilyTree.EventType GetCitationEvent(object a)
        {
            return ((Telvozo.MyFamilyTree.Citation)a).Event;
        }
        internal static Telvozo.MyFamilyTree.Role GetCitationRole(object a)
        {
            return ((Telvozo.MyFamilyTree.Citation)a).Role;
        }
        internal static object GetCitationCustomRole(object a)
        {
            return ((Telvozo.MyFamilyTree.Citation)a).CustomRole;
        }
        internal static object GetCitationDate(object a)
        {
            return ((Telvozo.MyFamilyTree.Citation)a).Date;
        }
        internal static object GetCitationActualTexts(object a)
        {
            return ((Telvozo.MyFamilyTree.Citation)a).ActualTexts;
        }
        internal static Telvozo.MyFamilyTree.Quality GetCitationQuality(object a)
        {
            return ((Telvozo.MyFamilyTree.Citation)a).Quality;
        }
        internal static object GetCitationCustomReference(object a)
        {
            return ((Telvozo.MyFamilyTree.Citation)a).CustomReference;
        }
        internal static object GetCitationNotes(object a)
        {
            return ((Telvozo.MyFamilyTree.Citation)a).Notes;
        }
        internal static object GetFamilyViewLinks(object a)
        {
            return ((GedcomWriter.ChildRecord)a).GetOrigin();
        }
        /// <summary>
        /// Reads Biology from a Person; GetBiologySex then needs that Biology object, not the
        /// Person, so the two calls must be chained in that order.
        /// </summary>
        internal static object GetPersonBiology(object a)
        {
            return ((Telvozo.MyFamilyTree.Person)a).Biology;
        }
        internal static Telvozo.MyFamilyTree.Sex GetBiologySex(object a)
        {
            return ((Telvozo.MyFamilyTree.Biology)a).Sex;
        }
        internal static object GetNameSurname(object a)
        {
            return ((Telvozo.MyFamilyTree.Name)a).Surname;
        }
        internal static object GetNamePrefix(object a)
        {
            return ((Telvozo.MyFamilyTree.Name)a).Prefix;
        }
        internal static object GetNameGivenNames(object a)
        {
            return ((Telvozo.MyFamilyTree.Name)a).Names;
        }
        internal static object GetNameCallName(object a)
        {
            return ((Telvozo.MyFamilyTree.Name)a).CallName;
        }
        internal static object GetNamePatronymic(object a)
        {
            return ((Telvozo.MyFamilyTree.Name)a).Patronymic;
        }
        /// <summary>
        /// Despite its name, this takes a string, not a Name. It casts the argument to string and
        /// returns StringHelpers.CollapseWhitespace applied to it, so passing a Name object throws
        /// InvalidCastException.
        /// </summary>
        internal static object GetNameFormatted(object a)
        {
            return StringExtensions.StringHelpers.CollapseWhitespace((string)a);
        }
        internal static Telvozo.MyFamilyTree.NameType GetNameNameType(object a)
        {
            return ((Telvozo.MyFamilyTree.Name)a).NameType;
        }
        /// <summary>
        /// ToUpperInvariant ignores the current culture, so "istanbul" becomes "ISTANBUL" on every
        /// machine. A null string throws NullReferenceException.
        /// </summary>
        internal static object ToUpperInvariantText(object a)
        {
            return ((string)a).ToUpperInvariant();
        }
        internal static object GetNameCustomNameType(object a)
        {
            return ((Telvozo.MyFamilyTree.Name)a).CustomNameType;
        }
        /// <summary>
        /// String.Trim removes leading and trailing white space only: "  Smith  " becomes "Smith".
        /// A null string throws NullReferenceException.
        /// </summary>
        internal static object TrimText(object a)
        {
            return ((string)a).Trim();
        }
        /// <summary>
        /// String.Split with a count c returns at most c pieces, and the last piece keeps the rest
        /// of the text. For example, "John Paul Smith" split on {' '} with c = 2 gives "John" and
        /// "Paul Smith". A negative c throws ArgumentOutOfRangeException, and a null or empty
        /// separator array splits on white space.
        /// </summary>
        internal static object SplitText(object a, object b, int c)
        {
            return ((string)a).Split((char[])b, c);
        }
        /// <summary>
        /// Passes the argument to NameFormatter.Format as is; the shape of the result depends
        /// entirely on that formatter.
        /// </summary>
        internal static object FormatName(object a)
        {
            return Telvozo.MyFamilyTree.NameFormatter.Format(a);
        }
        internal static object GetNameSurnamePrefix(object a)
        {
            return ((Telvozo.MyFamilyTree.Name)a).SurnamePrefix;
        }
        internal static object GetNameMatronymic(object a)
        {
            return ((Telvozo.MyFamilyTree.Name)a).Matronymic;
        }
        internal static object GetNameSuffix(object a)
        {
            return ((Telvozo.MyFamilyTree.Name)a).Suffix;
        }
        /// <summary>
        /// NameTranslation has its own Name and Language, so a translated name is read from this
        /// type rather than from Name.
        /// </summary>
        internal static object GetNameTranslationName(object a)
        {
            return ((Telvozo.MyFamilyTree.NameTranslation)a).Name;
        }
        internal static object GetNameTranslationLanguage(object a)
        {
            return ((Telvozo.MyFamilyTree.NameTranslation)a).Language;
        }
        internal static object GetNameCitations(object a)
        {
            return ((Telvozo.MyFamilyTree.Name)a).Citations;
        }
        internal static object GetNameNotes(object a)
        {
            return ((Telvozo.MyFamilyTree.Name)a).Notes;
        }
        internal static object GetNamePrivacy(object a)
        {
            return ((Telvozo.MyFamilyTree.Name)a).Privacy;
        }
        /// <summary>
        /// The Fact flags return bool, so the caller can test them directly. As with the other
        /// value-typed accessors, a null fact throws NullReferenceException.
        /// </summary>
        internal static bool GetFactDidNotHappen(object a)
        {
            return ((Telvozo.MyFamilyTree.Fact)a).DidNotHappen;
        }
        internal static bool GetFactIsLdsFact(object a)
        {
            return ((Telvozo.MyFamilyTree.Fact)a).IsLdsFact;
        }
        internal static bool GetPersonIsLiving(object a)
        {
            return ((Telvozo.MyFamilyTree.Person)a).IsLiving;
        }
        /// <summary>
        /// Calls CheckableItem.HasFactData(), so the flag is computed by that method on each call
        /// rather than stored.
        /// </summary>
        internal static bool GetCheckableItemFlag(object a)
        {
            return ((GedcomWriter.CheckableItem)a).HasFactData();
        }
        internal static object GetFactTag(object a)
        {
            return ((Telvozo.MyFamilyTree.Fact)a).Tag;
        }
        /// <summary>
        /// Delegates to StringHasher.ComputeStringHash and returns a uint. Equal strings always
        /// give equal values, but unequal strings can collide, so a match on the hash alone does
        /// not prove the strings are the same.
        /// </summary>
        internal static uint ComputeStringHashValue(object a)
        {
            return StringHasher.ComputeStringHash((string)a);
        }
        internal static object GetFactTagType(object a)
        {
            return ((Telvozo.MyFamilyTree.Fact)a).TagType;
        }
        /// <summary>
        /// string.Concat treats a null argument as empty, so Concat(null, "X") is "X" and two nulls
        /// give "", with no exception.
        /// </summary>
        internal static object ConcatenateStrings(object a, object b)
        {
            return string.Concat((string)a, (string)b);
        }
        /// <summary>
        /// Substring(b, c) takes c characters starting at index b: "ABCDEF" with b = 1 and c = 3
        /// gives "BCD". It throws ArgumentOutOfRangeException when b or c is negative or b + c is
        /// greater than the length.
        /// </summary>
        internal static object SubstringText(object a, int b, int c)
        {
            return ((string)a).Substring(b, c);
        }
        internal static object GetFactDetails(object a)
        {
            return ((Telvozo.MyFamilyTree.Fact)a).Details;
        }
        /// <summary>
        /// Returns the result of FactValidator.IsCustomTag for the given value, so the method name
        /// and the check it runs differ; the behaviour is that of IsCustomTag.
        /// </summary>
        internal static bool IsAllowedValue(object a)
        {
            return DistanceCalculators.FactValidator.IsCustomTag(a);
        }
        internal static object GetFactDate(object a)
        {
            return ((Telvozo.MyFamilyTree.Fact)a).FactDate;
        }
        internal static object GetFactAddress(object a)
        {
            return ((Telvozo.MyFamilyTree.Fact)a).Address;
        }
        /// <summary>
        /// FamilyLink is a nested writer type; this reads its Id, and GetFamilyRelationWife reads
        /// its Wife from the same object.
        /// </summary>
        internal static object GetFamilyRelationId(object a)
        {
            return ((GedcomWriter.FamilyLink)a).Id;
        }
        /// <summary>
        /// AgeAtEventKind is read from an AgeAtEvent; the Prefix, Years, Months, Weeks and Days
        /// accessors below take the same object.
        /// </summary>
        internal static Telvozo.MyFamilyTree.AgeAtEventKind GetAgeKind(object a)
        {
            return ((Telvozo.MyFamilyTree.AgeAtEvent)a).Kind;
        }
        internal static object GetFactResponsibleAgency(object a)
        {
            return ((Telvozo.MyFamilyTree.Fact)a).ResponsibleAgency;
        }
        internal static object GetFactReligiousAffiliation(object a)
        {
            return ((Telvozo.MyFamilyTree.Fact)a).ReligiousAffiliation;
        }
        internal static object GetFactCause(object a)
        {
            return ((Telvozo.MyFamilyTree.Fact)a).Cause;
        }
        internal static object GetFactNotes(object a)
        {
            return ((Telvozo.MyFamilyTree.Fact)a).Notes;
        }
        internal static object GetFactCitations(object a)
        {
            return ((Telvozo.MyFamilyTree.Fact)a).Citations;
        }
        internal static object GetFactDatePeriod(object a)
        {
            return ((Telvozo.MyFamilyTree.Fact)a).FactDatePeriod;
        }
        /// <summary>
        /// Calls FactDataChecker.HasDataFlags(), so the result is computed by that method on each
        /// call.
        /// </summary>
        internal static bool GetTrackableItemFlag(object a)
        {
            return ((GedcomWriter.FactDataChecker)a).HasDataFlags();
        }
        internal static object GetFactTemple(object a)
        {
            return ((Telvozo.MyFamilyTree.Fact)a).Temple;
        }
        internal static object GetFactPlaceDetails(object a)
        {
            return ((Telvozo.MyFamilyTree.Fact)a).PlaceDetails;
        }
        /// <summary>
        /// DateStatus is an LDSDateStatus enum, and StatusDate is a DateTime. Both are returned
        /// with their real types, so no unboxing is needed.
        /// </summary>
        internal static Telvozo.MyFamilyTree.LDSDateStatus GetFactDateStatus(object a)
        {
            return ((Telvozo.MyFamilyTree.Fact)a).DateStatus;
        }
        internal static System.DateTime GetFactStatusDate(object a)
        {
            return ((Telvozo.MyFamilyTree.Fact)a).StatusDate;
        }
        internal static Telvozo.MyFamilyTree.AgeAtEventPrefix GetAgeAtEventPrefix(object a)
        {
            return ((Telvozo.MyFamilyTree.AgeAtEvent)a).Prefix;
        }
        /// <summary>
        /// Each age component is a separate int, read without any conversion between units here;
        /// for example, Years = 2 and Months = 6 stay two values and are never turned into 30
        /// months.
        /// </summary>
        internal static int GetAgeYears(object a)
        {
            return ((Telvozo.MyFamilyTree.AgeAtEvent)a).Years;
        }
        internal static int GetAgeMonths(object a)
        {
            return ((Telvozo.MyFamilyTree.AgeAtEvent)a).Months;
        }
        internal static int GetAgeWeeks(object a)
        {
            return ((Telvozo.MyFamilyTree.AgeAtEvent)a).Weeks;
        }
        internal static int GetAgeDays(object a)
        {
            return ((Telvozo.MyFamilyTree.AgeAtEvent)a).Days;
        }
        /// <summary>
        /// The Place accessors read Description and Language from the Place itself, while the
        /// PlaceTranslation pair reads the same two members from a translation object.
        /// </summary>
        internal static object GetPlaceDescription(object a)
        {
            return ((Telvozo.MyFamilyTree.Place)a).Description;
        }
        internal static object GetPlaceLanguage(object a)
        {
            return ((Telvozo.MyFamilyTree.Place)a).Language;
        }
        internal static object GetPlaceTranslationDescription(object a)
        {
            return ((Telvozo.MyFamilyTree.PlaceTranslation)a).Description;
        }
        internal static object GetPlaceTranslationLanguage(object a)
        {
            return ((Telvozo.MyFamilyTree.PlaceTranslation)a).Language;
        }
        /// <summary>
        /// Coordinates are returned as `object`, exactly as the Place holds them, with no parsing
        /// or formatting here.
        /// </summary>
        internal static object GetPlaceGedcomLatitude(object a)
        {
            return ((Telvozo.MyFamilyTree.Place)a).GedcomLatitude;
        }
        internal static object GetPlaceGedcomLongitude(object a)
        {
            return ((Telvozo.MyFamilyTree.Place)a).GedcomLongitude;
        }
        /// <summary>
        /// IsEmpty is read from the Address itself, so callers can skip the Details, Email and Fax
        /// reads when it returns true.
        /// </summary>
        internal static bool IsAddressEmpty(object a)
        {
            return ((Telvozo.MyFamilyTree.Address)a).IsEmpty;
        }
        internal static object GetAddressDetails(object a)
        {
            return ((Telvozo.MyFamilyTree.Address)a).Details;
        }
        internal static object GetAddressEmail(object a)
        {
            return ((Telvozo.MyFamilyTree.Address)a).Email;
        }
        internal static object GetAddressFax(object a)
        {
            return ((Telvozo.MyFamilyTree.Address)a).Fax;
        }
        /// <summary>
        /// The two Privacy flags are read independently; nothing here makes one imply the other.
        /// </summary>
        internal static bool IsPrivacyPrivate(object a)
        {
            return ((Telvozo.MyFamilyTree.Privacy)a).IsPrivate;
        }
        internal static bool IsPrivacyReadOnly(object a)
        {
            return ((Telvozo.MyFamilyTree.Privacy)a).IsReadOnly;
        }
        /// <summary>
        /// Delegates to DateFormatter.FormatCustomDate, and the alternate below to
        /// FormatDateSummary; the argument is passed through untouched in both.
        /// </summary>
        internal static object ResolveDqValue(object a)
        {
            return DateFormatting.DateFormatter.FormatCustomDate(a);
        }
        internal static object ResolveDqAlternate(object a)
        {
            return DateFormatting.DateFormatter.FormatDateSummary(a);
        }
        /// <summary>
        /// Delegates to DateParser.FormatDate with the same untyped argument.
        /// </summary>
        internal static object ResolveGzValue(object a)
        {
            return DateParsing3.DateParser.FormatDate(a);
        }
        /// <summary>
        /// Returns the DateDescriptor enum of a CustomDate with its own type, for comparison
        /// without casting.
        /// </summary>
        internal static Telvozo.MyFamilyTree.DateDescriptor GetCustomDateDescriptor(object a)
        {
            return ((Telvozo.MyFamilyTree.CustomDate)a).DateDescriptor;
        }
        /// <summary>
        /// DateTime equality compares Ticks only and ignores Kind, so a Utc and a Local value with
        /// the same ticks are equal.
        /// </summary>
        internal static bool AreDateTimesEqual(System.DateTime a, System.DateTime b)
        {
            return a == b;
        }
        /// <summary>
        /// Returns LanguageTagValidator.IsValidLanguageTag for the argument; the method name and
        /// the check it runs differ, and the behaviour is that of IsValidLanguageTag.
        /// </summary>
        internal static bool IsClValid(object a)
        {
            return Gedcom.Validation.LanguageTagValidator.IsValidLanguageTag(a);
        }
        /// <summary>
        /// Name, Description and Notes are read through the DNATest type, while FullSequence and
        /// ReferenceSample need an MtDNA cast, so each accessor accepts only its own type.
        /// </summary>
        internal static object GetDnaTestName(object a)
        {
            return ((Telvozo.MyFamilyTree.DNATest)a).Name;
        }
        internal static object GetDnaTestDescription(object a)
        {
            return ((Telvozo.MyFamilyTree.DNATest)a).Description;
        }
        internal static object GetMtDnaFullSequence(object a)
        {
            return ((Telvozo.MyFamilyTree.MtDNA)a).FullSequence;
        }
        internal static object GetMtDnaReferenceSample(object a)
        {
            return ((Telvozo.MyFamilyTree.MtDNA)a).ReferenceSample;
        }
        internal static object GetDnaTestNotes(object a)
        {
            return ((Telvozo.MyFamilyTree.DNATest)a).Notes;
        }
        /// <summary>
        /// The YDNA, YDNASNP, YDNASTR, AtDNASNP and AtDNASTR accessors each cast to a different
        /// class, so a value read from one DNA type cannot be passed to an accessor of another.
        /// </summary>
        internal static object GetYDnaHaplogroup(object a)
        {
            return ((Telvozo.MyFamilyTree.YDNA)a).Haplogroup;
        }
        internal static object GetYDnaSnpRsid(object a)
        {
            return ((Telvozo.MyFamilyTree.YDNASNP)a).RSID;
        }
        internal static object GetYDnaSnpPosition(object a)
        {
            return ((Telvozo.MyFamilyTree.YDNASNP)a).Position;
        }
        internal static object GetYDnaSnpGenotype(object a)
        {
            return ((Telvozo.MyFamilyTree.YDNASNP)a).Genotype;
        }
        internal static object GetYDnaStrRepeats(object a)
        {
            return ((Telvozo.MyFamilyTree.YDNASTR)a).Repeats;
        }
        internal static object GetAtDnaSnpRsid(object a)
        {
            return ((Telvozo.MyFamilyTree.AtDNASNP)a).RSID;
        }
        internal static object GetAtDnaSnpPosition(object a)
        {
            return ((Telvozo.MyFamilyTree.AtDNASNP)a).Position;
        }
        internal static object GetAtDnaStrMarker(object a)
        {
            return ((Telvozo.MyFamilyTree.AtDNASTR)a).Marker;
        }
        /// <summary>
        /// string.Format with an explicit provider fills {0} and {1} from c and d. For example,
        /// provider InvariantCulture, format "{0} {1}", c = 1 and d = "NAME" give "1 NAME". A
        /// placeholder beyond {1} throws FormatException.
        /// </summary>
        internal static object FormatWithProviderFour(object a, object b, object c, object d)
        {
            return string.Format((System.IFormatProvider)a, (string)b, c, d);
        }
        /// <summary>
        /// TextWriter.WriteLine writes the text followed by the writer's NewLine string. A null
        /// string writes only the line break.
        /// </summary>
        internal static void WriteLineText(object a, object b)
        {
            ((System.IO.TextWriter)a).WriteLine((string)b);
        }
        /// <summary>
        /// Same as the four-argument form, but {0}, {1} and {2} come from c, d and e.
        /// </summary>
        internal static object FormatWithProviderFive(object a, object b, object c, object d, object e)
        {
            return string.Format((System.IFormatProvider)a, (string)b, c, d, e);
        }
        /// <summary>
        /// Passes the argument to TrimLeadingAt unchanged and returns its result.
        /// </summary>
        internal static object RunTrimLeadingAt(object a)
        {
            return TrimLeadingAt(a);
        }
        /// <summary>
        /// Despite its name, this calls StringHelpers.StartsWithChar, so it tests the start of the
        /// string for the given character.
        /// </summary>
        internal static bool ContainsCharacter(object a, char b)
        {
            return StringExtensions.StringHelpers.StartsWithChar((string)a, b);
        }
        /// <summary>
        /// StringBuilder.Clear empties the builder and returns the same instance, so one builder
        /// can be reused for each piece of output and chained from here.
        /// </summary>
        internal static object ClearBuilder(object a)
        {
            return ((System.Text.StringBuilder)a).Clear();
        }
        /// <summary>
        /// The string indexer throws IndexOutOfRangeException for any b outside 0 to Length - 1;
        /// for "ABC", b = 3 throws.
        /// </summary>
        internal static char GetCharAt(object a, int b)
        {
            return ((string)a)[b];
        }
        /// <summary>
        /// Append returns the same builder, so calls can be chained.
        /// </summary>
        internal static object AppendChar(object a, char b)
        {
            return ((System.Text.StringBuilder)a).Append(b);
        }
        internal static int GetStringLength(object a)
        {
            return ((string)a).Length;
        }
        /// <summary>
        /// Together with GetBuilderCharAt, this lets a caller read back what has been built without
        /// converting the builder to a string.
        /// </summary>
        internal static int GetBuilderLength(object a)
        {
            return ((System.Text.StringBuilder)a).Length;
        }
        internal static char GetBuilderCharAt(object a, int b)
        {
            return ((System.Text.StringBuilder)a)[b];
        }
        internal static object ReplaceInBuilder(object a, object b, object c)
        {
            return ((System.Text.StringBuilder)a).Replace((string)b, (string)c);
        }
        /// <summary>
        /// Calls the writer's Dispose(bool). In the standard dispose pattern, Dispose(true) is
        /// followed by GC.SuppressFinalize on the same object, which the next helper wraps.
        /// </summary>
        internal static void DisposeWithFlag(object a, bool b)
        {
            ((GedcomWriter)a).Dispose(b);
        }
        /// <summary>
        /// Tells the runtime not to run the object's finalizer. It should only follow a dispose
        /// that has already released the resources.
        /// </summary>
        internal static void SuppressFinalization(object a)
        {
            System.GC.SuppressFinalize(a);
        }
        /// <summary>
        /// Runs Startup.Bootstrapper.cwdq(), the same call the MediaEntry constructor makes before
        /// it builds its collections.
        /// </summary>
        internal static void EnsureInitialized()
        {
            Startup.Bootstrapper.cwdq();
        }
        /// <summary>
        /// The SetPackagedFile* helpers each cast to MediaEntry and reach its internal setters.
        /// Some go through a property, others through a Set method, according to how MediaEntry
        /// exposes that member.
        /// </summary>
        internal static void SetPackagedFileId(object a, object b)
        {
            ((MediaEntry)a).Id = (string)b;
        }
        internal static void SetPackagedFileAlias(object a, object b)
        {
            ((MediaEntry)a).SetAlias((string)b);
        }
        internal static void SetPackagedFileName(object a, object b)
        {
            ((MediaEntry)a).SetName((string)b);
        }
        internal static void SetPackagedFileFormat(object a, object b)
        {
            ((MediaEntry)a).Format = (string)b;
        }
        /// <summary>
        /// Title and PlaceDetails are read from PackagedFileProperties, while Privacy, Citations
        /// and LastSavedNotes come from PackagedFile, so the two source objects must not be
        /// swapped.
        /// </summary>
        internal static object GetPackagedFilePropertiesTitle(object a)
        {
            return ((Telvozo.MyFamilyTree.PackagedFileProperties)a).Title;
        }
        internal static void SetPackagedFileTitle(object a, object b)
        {
            ((MediaEntry)a).Title = (string)b;
        }
        internal static void SetPackagedFileMultimediaType(object a, object b)
        {
            ((MediaEntry)a).MultimediaType = (string)b;
        }
        internal static void SetPackagedFileSourceName(object a, object b)
        {
            ((MediaEntry)a).SetSourceName((string)b);
        }
        internal static void SetPackagedFileLastModified(object a, System.DateTime b)
        {
            ((MediaEntry)a).SetLastModified(b);
        }
        internal static void SetPackagedFileCreated(object a, System.DateTime b)
        {
            ((MediaEntry)a).Created = b;
        }
        internal static object GetPackagedFilePrivacy(object a)
        {
            return ((Telvozo.MyFamilyTree.PackagedFile)a).Privacy;
        }
        /// <summary>
        /// Stores the given Privacy reference in the entry, so the entry and the source end up
        /// pointing at the same object.
        /// </summary>
        internal static void SetPackagedFilePrivacy(object a, object b)
        {
            ((MediaEntry)a).Privacy = (Telvozo.MyFamilyTree.Privacy)b;
        }
        /// <summary>
        /// Stores the CustomDate as given; a null is allowed and leaves the entry without a date.
        /// </summary>
        internal static void SetPackagedFileDate(object a, object b)
        {
            ((MediaEntry)a).Date = (Telvozo.MyFamilyTree.CustomDate)b;
        }
        internal static object GetPackagedFilePropertiesPlaceDetails(object a)
        {
            return ((Telvozo.MyFamilyTree.PackagedFileProperties)a).PlaceDetails;
        }
        internal static void SetPackagedFileLocation(object a, object b)
        {
            ((MediaEntry)a).Location = (string)b;
        }
        internal static object GetPackagedFileCitations(object a)
        {
            return ((Telvozo.MyFamilyTree.PackagedFile)a).Citations;
        }
        /// <summary>
        /// AddRange appends b's citations to a. This is how MediaEntry.Citations gets its contents,
        /// since that collection is readonly and has no setter.
        /// </summary>
        internal static void AddCitationCollection(object a, object b)
        {
            ((Telvozo.MyFamilyTree.CitationCollection)a).AddRange((Telvozo.MyFamilyTree.CitationCollection)b);
        }
        internal static object GetPackagedFileLastSavedNotes(object a)
        {
            return ((Telvozo.MyFamilyTree.PackagedFile)a).LastSavedNotes;
        }
        /// <summary>
        /// The one-value form of the provider-based Format helpers: only {0} may appear, and it is
        /// filled from c.
        /// </summary>
        internal static object FormatWithProviderThree(object a, object b, object c)
        {
            return string.Format((System.IFormatProvider)a, (string)b, c);
        }
        internal static object GetFamilyRelationWife(object a)
        {
            return ((GedcomWriter.FamilyLink)a).Wife;
        }
        /// <summary>
        /// Returns the SpouseRelationshipStatus enum with its own type. Facts, Privacy and
        /// Citations are read from the same SpouseLink.
        /// </summary>
        internal static Telvozo.MyFamilyTree.SpouseRelationshipStatus GetSpouseRelationshipStatus(object a)
        {
            return ((Telvozo.MyFamilyTree.SpouseLink)a).SpouseRelationshipStatus;
        }
        internal static object GetSpouseLinkFacts(object a)
        {
            return ((Telvozo.MyFamilyTree.SpouseLink)a).Facts;
        }
        internal static object GetSpouseLinkPrivacy(object a)
        {
            return ((Telvozo.MyFamilyTree.SpouseLink)a).Privacy;
        }
        internal static object GetSpouseLinkCitations(object a)
        {
            return ((Telvozo.MyFamilyTree.SpouseLink)a).Citations;
        }
        /// <summary>
        /// A write target for one media item. Scalars are set through internal setters or Set
        /// methods, and the collections are created once and then filled in place.
        /// </summary>
        private class MediaEntry
        {
            /// <summary>
            /// Name, alias and source name are exposed through Get/Set method pairs rather than
            /// properties; SetName, SetAlias and SetSourceName are the only writers.
            /// </summary>
            private string name;

            private string id;

            private string format;

            private string title;

            private string alias;

            private string multimediaType;

            private string sourceName;

            /// <summary>
            /// This collection and the other readonly collections below are created in the
            /// constructor and never replaced, so they are never null, and they are filled by
            /// adding to them.
            /// </summary>
            private readonly Telvozo.MyFamilyTree.CitationCollection citationCollection;

            /// <summary>
            /// Holds the Privacy reference passed to the setter and is null until that setter runs.
            /// </summary>
            private Telvozo.MyFamilyTree.Privacy privacy;

            private readonly Telvozo.MyFamilyTree.NoteCollection notes;

            /// <summary>
            /// Both DateTime fields stay at DateTime.MinValue until SetLastModified or Created is
            /// called.
            /// </summary>
            private System.DateTime lastModified;

            private readonly Telvozo.MyFamilyTree.NoteCollection recordNotes;

            private System.DateTime created;

            /// <summary>
            /// Returned directly by GetUniqueIds, so callers add to this live list rather than to a
            /// copy.
            /// </summary>
            private readonly System.Collections.Generic.List<Telvozo.MyFamilyTree.CustomUniqueId> uniqueIds;

            /// <summary>
            /// Holds MediaRecord entries, each with its own Format, and is returned as the live
            /// list by GetFormatEntries.
            /// </summary>
            private readonly System.Collections.Generic.List<GedcomWriter.MediaRecord> formatEntries;

            private Telvozo.MyFamilyTree.CustomDate date;

            /// <summary>
            /// Nullable, so "no rating" is null rather than 0; a rating of 0.0 stays different from
            /// an unset one.
            /// </summary>
            private System.Nullable<double> rating;

            private string location;

            public string GetName2()
            {
                return name;
            }

            internal void SetName(string a)
            {
                name = a;
            }

            public string Id
            {
                get
                {
                    return id;
                }

                internal set
                {
                    id = value;
                }
            }

            public string Format
            {
                get
                {
                    return format;
                }

                internal set
                {
                    format = value;
                }
            }

            public string Title
            {
                get
                {
                    return title;
                }

                internal set
                {
                    title = value;
                }
            }

            public string GetAlias()
            {
                return alias;
            }

            internal void SetAlias(string a)
            {
                alias = a;
            }

            public string MultimediaType
            {
                get
                {
                    return multimediaType;
                }

                internal set
                {
                    multimediaType = value;
                }
            }

            public string GetSourceName()
            {
                return sourceName;
            }

            internal void SetSourceName(string a)
            {
                sourceName = a;
            }

            /// <summary>
            /// Get-only: the same CitationCollection instance is returned on every call, and
            /// callers change it through AddRange or its other members.
            /// </summary>
            public Telvozo.MyFamilyTree.CitationCollection Citations
            {
                get
                {
                    return citationCollection;
                }
            }

            public Telvozo.MyFamilyTree.Privacy Privacy
            {
                get
                {
                    return privacy;
                }

                internal set
                {
                    privacy = value;
                }
            }

            /// <summary>
            /// Notes and the record notes from GetRecordNotes are two separate collections, so a
            /// note added to one does not appear in the other.
            /// </summary>
            public Telvozo.MyFamilyTree.NoteCollection Notes
            {
                get
                {
                    return notes;
                }
            }

            public System.DateTime GetLastModified()
            {
                return lastModified;
            }

            internal void SetLastModified(System.DateTime a)
            {
                lastModified = a;
            }

            public Telvozo.MyFamilyTree.NoteCollection GetRecordNotes()
            {
                return recordNotes;
            }

            public System.DateTime Created
            {
                get
                {
                    return created;
                }

                internal set
                {
                    created = value;
                }
            }

            public System.Collections.Generic.List<Telvozo.MyFamilyTree.CustomUniqueId> GetUniqueIds()
            {
                return uniqueIds;
            }

            public System.Collections.Generic.List<GedcomWriter.MediaRecord> GetFormatEntries()
            {
                return formatEntries;
            }

            public Telvozo.MyFamilyTree.CustomDate Date
            {
                get
                {
                    return date;
                }

                internal set
                {
                    date = value;
                }
            }

            /// <summary>
            /// Has an internal setter only; nothing in this file assigns it, so it stays null
            /// unless set elsewhere.
            /// </summary>
            public System.Nullable<double> Rating
            {
                get
                {
                    return rating;
                }

                internal set
                {
                    rating = value;
                }
            }

            public string Location
            {
                get
                {
                    return location;
                }

                internal set
                {
                    location = value;
                }
            }

            /// <summary>
            /// The collections must be created here because their fields are readonly and the
            /// getters hand them out without null checks.
            /// </summary>
            public MediaEntry()
            {
                // Runs before any field is set, the same call EnsureInitialized makes.
                Startup.Bootstrapper.cwdq();
                citationCollection = new Telvozo.MyFamilyTree.CitationCollection();
                notes = new Telvozo.MyFamilyTree.NoteCollection();
                recordNotes = new Telvozo.MyFamilyTree.NoteCollection();
                uniqueIds = new System.Collections.Generic.List<Telvozo.MyFamilyTree.CustomUniqueId>();
                formatEntries = new System.Collections.Generic.List<GedcomWriter.MediaRecord>();
            }
        }

        private partial class MediaRecord
        {
            /// <summary>
            /// Format is the only field of MediaRecord given a property here. Caption has a getter
            /// but no setter in this file.
            /// </summary>
            private string format;

            private string caption;

            private string detail;

            private string description;

            /// <summary>
            /// Static, so a single value is shared by every MediaRecord instance, and it is null
            /// until something assigns it.
            /// </summary>
            internal static object defaultValue;

            public string Format
            {
                get
                {
                    return format;
                }

                internal set
                {
                    format = value;
                }
            }

            /// <summary>
            /// Returns the caption field, which is null unless it has been assigned.
            /// </summary>
            public string GetCaption()
            {
                return caption;
            }
        }
    }
}
