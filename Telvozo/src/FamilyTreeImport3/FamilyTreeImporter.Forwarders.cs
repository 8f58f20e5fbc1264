/*
 * Provides the partial FamilyTreeImporter with static helpers that take and return object. Each
 * one either casts its arguments to a concrete type and reads or assigns one member, calls one
 * library routine, or forwards to another static member of this class such as the Load, Convert,
 * Create and Parse methods. Records.DataContext types are only read or cleared here, while
 * Telvozo.MyFamilyTree types are both read and written. The only shared state touched is the
 * static field syncState, which HasNoCachedInstance and GetCachedInstance read. A wrong argument
 * type fails at the cast with InvalidCastException, and a null object whose member is accessed
 * throws NullReferenceException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace FamilyTreeImport3
{
    internal partial class FamilyTreeImporter
    {
        /// <summary>
        /// Hands its argument to LoadDatabase without casting it, so any check on the argument's
        /// type is left to LoadDatabase.
        /// </summary>
        internal static void RunLoadDatabase(object a)
        {
            FamilyTreeImport3.FamilyTreeImporter.LoadDatabase(a);
        }

        /// <summary>
        /// The parameterless Run methods each call one Load method and return nothing, so whatever
        /// those loaders produce is not passed back through these forwarders. The order in which a
        /// caller invokes them is the order in which the loads run.
        /// </summary>
        internal static void RunLoadPackagedFiles()
        {
            FamilyTreeImport3.FamilyTreeImporter.LoadPackagedFiles();
        }

        internal static void RunLoadRepositories()
        {
            FamilyTreeImport3.FamilyTreeImporter.LoadRepositories();
        }

        internal static void RunLoadSources()
        {
            FamilyTreeImport3.FamilyTreeImporter.LoadSources();
        }

        internal static void RunLoadPeople()
        {
            FamilyTreeImport3.FamilyTreeImporter.LoadPeople();
        }

        internal static void RunLoadAuthors()
        {
            FamilyTreeImport3.FamilyTreeImporter.LoadAuthors();
        }

        internal static void RunLoadTasks()
        {
            FamilyTreeImport3.FamilyTreeImporter.LoadTasks();
        }

        /// <summary>
        /// Empties a map keyed by long with string values. A null argument throws
        /// NullReferenceException. A map with another value type throws InvalidCastException,
        /// because Dictionary&lt;long, string&gt; and Dictionary&lt;long, X&gt; are unrelated types
        /// even though both use long keys. Clearing a map that is already empty does nothing.
        /// </summary>
        internal static void ClearStringMap(object a)
        {
            ((Dictionary<long, string>)a).Clear();
        }

        /// <summary>
        /// The Clear methods from here down follow the same pattern, and each is bound to exactly
        /// one Records.DataContext value type. Passing a map to the wrong clearer throws at the
        /// cast and leaves that map unchanged.
        /// </summary>
        internal static void ClearAddressLinkMap(object a)
        {
            ((Dictionary<long, Records.DataContext.AddressLink>)a).Clear();
        }

        internal static void ClearAddressMap(object a)
        {
            ((Dictionary<long, Records.DataContext.Address>)a).Clear();
        }

        internal static void ClearChildMap(object a)
        {
            ((Dictionary<long, Records.DataContext.Child>)a).Clear();
        }

        internal static void ClearCitationMap(object a)
        {
            ((Dictionary<long, Records.DataContext.Citation>)a).Clear();
        }

        internal static void ClearCitationLinkMap(object a)
        {
            ((Dictionary<long, Records.DataContext.CitationLink>)a).Clear();
        }

        internal static void ClearDataRecordMap(object a)
        {
            ((Dictionary<long, Records.DataContext.DataRecord>)a).Clear();
        }

        internal static void ClearExclusionMap(object a)
        {
            ((Dictionary<long, Records.DataContext.Exclusion>)a).Clear();
        }

        internal static void ClearFactTypeMap(object a)
        {
            ((Dictionary<long, Records.DataContext.FactType>)a).Clear();
        }

        internal static void ClearFamilyMap(object a)
        {
            ((Dictionary<long, Records.DataContext.Family>)a).Clear();
        }

        internal static void ClearGroupRangeMap(object a)
        {
            ((Dictionary<long, Records.DataContext.GroupRange>)a).Clear();
        }

        internal static void ClearTagMap(object a)
        {
            ((Dictionary<long, Records.DataContext.Tag>)a).Clear();
        }

        internal static void ClearMediaLinkMap(object a)
        {
            ((Dictionary<long, Records.DataContext.MediaLink>)a).Clear();
        }

        /// <summary>
        /// The value type here is Media2, so only a Dictionary&lt;long,
        /// Records.DataContext.Media2&gt; passes this cast.
        /// </summary>
        internal static void ClearMediaMap(object a)
        {
            ((Dictionary<long, Records.DataContext.Media2>)a).Clear();
        }

        internal static void ClearNameMap(object a)
        {
            ((Dictionary<long, Records.DataContext.Name>)a).Clear();
        }

        internal static void ClearPersonMap(object a)
        {
            ((Dictionary<long, Records.DataContext.Person>)a).Clear();
        }

        internal static void ClearPlaceMap(object a)
        {
            ((Dictionary<long, Records.DataContext.Place>)a).Clear();
        }

        internal static void ClearTaskMap(object a)
        {
            ((Dictionary<long, Records.DataContext.Task>)a).Clear();
        }

        internal static void ClearRoleMap(object a)
        {
            ((Dictionary<long, Records.DataContext.Role>)a).Clear();
        }

        internal static void ClearSourceMap(object a)
        {
            ((Dictionary<long, Records.DataContext.Source>)a).Clear();
        }

        internal static void ClearSourceTemplateMap(object a)
        {
            ((Dictionary<long, Records.DataContext.SourceTemplate>)a).Clear();
        }

        /// <summary>
        /// The value type here is Witness2, so a map typed with any other witness type fails the
        /// cast.
        /// </summary>
        internal static void ClearWitnessMap(object a)
        {
            ((Dictionary<long, Records.DataContext.Witness2>)a).Clear();
        }

        internal static void ClearResearchLogMap(object a)
        {
            ((Dictionary<long, Records.DataContext.ResearchLog>)a).Clear();
        }

        internal static void ClearExternalLinkMap(object a)
        {
            ((Dictionary<long, Records.DataContext.ExternalLink>)a).Clear();
        }

        /// <summary>
        /// True only while the static field syncState is null. Check this before calling
        /// GetCachedInstance, which does not create an instance.
        /// </summary>
        internal static bool HasNoCachedInstance()
        {
            // This only compares the field with null by reference and does not check the type of
            // the stored object. A false result therefore does not guarantee that the cast in
            // GetCachedInstance succeeds.
            return FamilyTreeImport3.FamilyTreeImporter.syncState == null;
        }

        internal static FamilyTreeImport3.FamilyTreeImporter GetCachedInstance()
        {
            // Returns null when syncState is null. Throws InvalidCastException if syncState holds an object
            // that is not a FamilyTreeImporter.
            return (FamilyTreeImport3.FamilyTreeImporter)FamilyTreeImport3.FamilyTreeImporter.syncState;
        }

        /// <summary>
        /// Returns the invariant culture boxed as object. Its result fits the first parameter of
        /// FormatWithCulture, which casts it back to IFormatProvider, so text formatted with it
        /// does not depend on the current thread culture.
        /// </summary>
        internal static object GetInvariantCulture()
        {
            return CultureInfo.InvariantCulture;
        }

        /// <summary>
        /// Formats b with the single argument c using provider a. Example: with the invariant
        /// culture, b = "{0:0.0}" and c = 1.5, the result is "1.5" whatever the machine's decimal
        /// separator. A null b throws ArgumentNullException. A b that refers to {1} throws
        /// FormatException, because only one argument is supplied.
        /// </summary>
        internal static object FormatWithCulture(object a, object b, object c)
        {
            return string.Format((IFormatProvider)a, (string)b, c);
        }

        internal static void ReleaseResource(object a)
        {
            // Only forwards a to CheckAccessWindow. Nothing is disposed here; DisposeObject below
            // is the helper that calls Dispose.
            FamilyTreeImport3.FamilyTreeImporter.CheckAccessWindow(a);
        }

        internal static object LookupString(int a)
        {
            // Looks up the int a in Localization3.StringTable unchanged, so the meaning of the key
            // is set entirely by that table. Compare GetKeyValue, which uses a different lookup.
            return Localization3.StringTable.GetString(a);
        }

        /// <summary>
        /// Calls Dispose through the IDisposable interface. A null argument throws
        /// NullReferenceException, and an object that does not implement IDisposable throws
        /// InvalidCastException, so neither case is silently ignored.
        /// </summary>
        internal static void DisposeObject(object a)
        {
            ((IDisposable)a).Dispose();
        }

        internal static bool AreEqualValues(object a, object b)
        {
            // The result comes from FileExtensionFilter.MatchesExtension, not from Equals. The
            // argument order is passed on unchanged, which matters if that matcher treats its two
            // parameters differently.
            return FileExtensions.FileExtensionFilter.MatchesExtension(a, b);
        }

        internal static object GetDataRec(object a)
        {
            return ((Records.DataContext.DataRecord)a).DataRec;
        }

        /// <summary>
        /// The setters here cast b directly to string before assigning it. A null b stores null,
        /// and a non-string b throws InvalidCastException before any assignment is made.
        /// </summary>
        internal static void SetAuthorName(object a, object b)
        {
            ((Telvozo.MyFamilyTree.Author)a).Name = (string)b;
        }

        internal static void SetAddressDetails(object a, object b)
        {
            ((Telvozo.MyFamilyTree.Address)a).Details = (string)b;
        }

        internal static object ConcatThreeStrings(object a, object b, object c)
        {
            // string.Concat treats each null part as empty. So ("Smith", null, "Jr") gives
            // "SmithJr", and three nulls give an empty string, never null.
            return string.Concat((string)a, (string)b, (string)c);
        }

        internal static void SetAddressFax(object a, object b)
        {
            ((Telvozo.MyFamilyTree.Address)a).Fax = (string)b;
        }

        internal static void SetAddressWebsite(object a, object b)
        {
            ((Telvozo.MyFamilyTree.Address)a).Website = (string)b;
        }

        internal static void SetAuthorAddress(object a, object b)
        {
            ((Telvozo.MyFamilyTree.Author)a).Address = (Telvozo.MyFamilyTree.Address)b;
        }

        internal static object GetAuthorCollection(object a)
        {
            return ((Telvozo.MyFamilyTree.DataCollection)a).AuthorCollection;
        }

        /// <summary>
        /// The FamilyProperties object returned here is the type that SetLastSavedPersonId and
        /// SetHomePersonId below expect as their first argument.
        /// </summary>
        internal static object GetFamilyProperties(object a)
        {
            return ((Telvozo.MyFamilyTree.DataCollection)a).FamilyProperties;
        }

        /// <summary>
        /// Both person-id setters store the id as a string, not as a long key, so a numeric id has
        /// to be turned into text before it reaches them.
        /// </summary>
        internal static void SetLastSavedPersonId(object a, object b)
        {
            ((Telvozo.MyFamilyTree.FamilyProperties)a).LastSavedPersonId = (string)b;
        }

        internal static void SetHomePersonId(object a, object b)
        {
            ((Telvozo.MyFamilyTree.FamilyProperties)a).HomePersonId = (string)b;
        }

        internal static object GetDataValue(object a)
        {
            // Calls ConvertRepository and returns its result unchanged, with no cast on either
            // side.
            return FamilyTreeImport3.FamilyTreeImporter.ConvertRepository(a);
        }

        internal static long GetAddressId(object a)
        {
            return ((Records.DataContext.Address)a).AddressId;
        }

        internal static object GetNameValue(object a)
        {
            // Calls CreateMediaFile with a; the returned object is whatever that method produces.
            return FamilyTreeImport3.FamilyTreeImporter.CreateMediaFile(a);
        }

        internal static object GetPlaceValue(object a)
        {
            // Calls ConvertSource with a and returns its result.
            return FamilyTreeImport3.FamilyTreeImporter.ConvertSource(a);
        }

        internal static object GetObjectId(object a)
        {
            return ((Telvozo.MyFamilyTree.ObjectBase)a).Id;
        }

        internal static object GetPersonValue(object a)
        {
            // Reads UniqueId from the source Person record. GetPersonId further down reads that
            // record's long PersonId, a separate member.
            return ((Records.DataContext.Person)a).UniqueId;
        }

        internal static object Substring5(object a, int b, int c)
        {
            // Takes c characters starting at index b. Example: ("abcdef", 2, 3) gives "cde". A
            // negative b or c, or b + c past the end of the string, throws
            // ArgumentOutOfRangeException, and a null string throws NullReferenceException.
            return ((string)a).Substring(b, c);
        }

        internal static Guid ParseGuid(object a)
        {
            // Guid.Parse accepts the standard textual forms, such as 32 hex digits with or without
            // hyphens or braces. A null string throws ArgumentNullException and any other text
            // throws FormatException, and nothing here catches either.
            return Guid.Parse((string)a);
        }

        internal static object GetTagValue(object a)
        {
            // Calls CreatePerson with a. CreatePersonWithEmptyName below builds a Person without
            // any input.
            return FamilyTreeImport3.FamilyTreeImporter.CreatePerson(a);
        }

        internal static long GetFamilyKey(object a)
        {
            return ((Records.DataContext.Family)a).FamilyId;
        }

        internal static App.Values.TextValue GetFamilyNote(object a)
        {
            // Returns an App.Values.TextValue, not a string. The other note, text, comments,
            // details, results and description getters in this class return the same type.
            return ((Records.DataContext.Family)a).Note;
        }

        internal static object GetRoleValue(object a)
        {
            // Calls CreateNote2. GetSourceValue further down calls CreateNote, which is a
            // different member.
            return FamilyTreeImport3.FamilyTreeImporter.CreateNote2(a);
        }

        internal static long GetFamilyLinkId(object a)
        {
            // Reads FatherId of the Family record; the next helper reads MotherId. Both are long
            // keys.
            return ((Records.DataContext.Family)a).FatherId;
        }

        internal static long GetFamilyCount(object a)
        {
            return ((Records.DataContext.Family)a).MotherId;
        }

        internal static void SetRoleLink(long a, long b, object c)
        {
            // Passes the two long keys and c to AddCitations in the order given, with no check on
            // them here.
            FamilyTreeImport3.FamilyTreeImporter.AddCitations(a, b, c);
        }

        internal static void SetFactTag(object a, object b)
        {
            ((Telvozo.MyFamilyTree.Fact)a).Tag = (string)b;
        }

        internal static void SetFactAddress(object a, object b)
        {
            ((Telvozo.MyFamilyTree.Fact)a).Address = (Telvozo.MyFamilyTree.Address)b;
        }

        internal static object GetFlatNoteText(object a)
        {
            return ((Telvozo.MyFamilyTree.FlatNote)a).Text;
        }

        internal static bool IsNullOrEmpty(object a)
        {
            // Returns true for null and for "", but false for "  ". IsNullOrWhiteSpace below also
            // treats whitespace-only text as empty.
            return string.IsNullOrEmpty((string)a);
        }

        internal static object CreatePersonWithEmptyName()
        {
            return Telvozo.MyFamilyTree.Person.NewPersonWithEmptyName();
        }

        internal static object GetPersonBiology(object a)
        {
            return ((Telvozo.MyFamilyTree.Person)a).Biology;
        }

        internal static void SetBiologySex(object a, Telvozo.MyFamilyTree.Sex value)
        {
            ((Telvozo.MyFamilyTree.Biology)a).Sex = value;
        }

        internal static object FormatSpouseRelationship(Telvozo.MyFamilyTree.SpouseRelationshipType a)
        {
            // Returns the label that SpouseRelationships2.GetRelationshipTypeLabel gives for the
            // enum value.
            return RelationshipTagging.SpouseRelationships2.GetRelationshipTypeLabel(a);
        }

        internal static double GetFamilyRatio(object a)
        {
            // Reads the Family record's UtcModDate, a double. Every UtcModDate getter in this
            // class returns a double, which is the parameter type of ToDateTime.
            return ((Records.DataContext.Family)a).UtcModDate;
        }

        internal static DateTime ToDateTime(double a)
        {
            // Converts the double through ConvertOleDate. The resulting DateTime fits
            // SetLastSaved.
            return FamilyTreeImport3.FamilyTreeImporter.ConvertOleDate(a);
        }

        internal static long GetChildId(object a)
        {
            // Reads RelMother of the Child record, a long.
            return ((Records.DataContext.Child)a).RelMother;
        }

        internal static double GetChildValue(object a)
        {
            return ((Records.DataContext.Child)a).UtcModDate;
        }

        internal static bool MoveNextEnumerator(object a)
        {
            // Uses the non-generic IEnumerator. True means Current now holds the next element, and
            // false means the end has been passed. For standard collection enumerators, changing
            // the collection after the enumerator was created makes this throw
            // InvalidOperationException.
            return ((System.Collections.IEnumerator)a).MoveNext();
        }

        internal static long GetPersonId(object a)
        {
            return ((Records.DataContext.Person)a).PersonId;
        }

        internal static void SetObjectId(object a, object b)
        {
            ((Telvozo.MyFamilyTree.ObjectBase)a).Id = (string)b;
        }

        internal static long GetPersonSex(object a)
        {
            // Returns the source record's Sex as a long, unlike the Sex enum that SetBiologySex
            // assigns.
            return ((Records.DataContext.Person)a).Sex;
        }

        internal static bool GetPersonIsLiving(object a)
        {
            return ((Records.DataContext.Person)a).IsLiving;
        }

        internal static void SetPersonIsLiving(object a, bool value)
        {
            ((Telvozo.MyFamilyTree.Person)a).IsLiving = value;
        }

        internal static long GetNameKey(object a)
        {
            return ((Records.DataContext.Name)a).NameId;
        }

        internal static void AddRelation(object a, object b, object c)
        {
            // Calls MapNameRecord with all three arguments in their original order.
            FamilyTreeImport3.FamilyTreeImporter.MapNameRecord(a, b, c);
        }

        internal static object GetPersonNames(object a)
        {
            return ((Telvozo.MyFamilyTree.Person)a).Names;
        }

        internal static object GetPersonFacts(object a)
        {
            return ((Telvozo.MyFamilyTree.Person)a).Facts;
        }

        internal static void ResetPersonState(object a)
        {
            ((Telvozo.MyFamilyTree.Person)a).ResetState();
        }

        internal static App.Values.TextValue GetPersonNote(object a)
        {
            return ((Records.DataContext.Person)a).Note;
        }

        internal static bool IsNullOrWhiteSpace(object a)
        {
            // Returns true for null, "" and whitespace-only text such as " \t", and false for " a
            // ".
            return string.IsNullOrWhiteSpace((string)a);
        }

        internal static object GetPersonStory(object a)
        {
            return ((Telvozo.MyFamilyTree.Person)a).Story;
        }

        internal static object GetStoryImport(object a)
        {
            return ((Telvozo.MyFamilyTree.Story)a).Import;
        }

        internal static void SetFlatNoteText(object a, object b)
        {
            ((Telvozo.MyFamilyTree.FlatNote)a).Text = (string)b;
        }

        internal static void SetFlatNoteFormat(object a, object b)
        {
            ((Telvozo.MyFamilyTree.FlatNote)a).Format = (string)b;
        }

        internal static void AddLink(long a, long b, object c)
        {
            // Calls AddPersonMedia with the two long keys and c, in that order.
            FamilyTreeImport3.FamilyTreeImporter.AddPersonMedia(a, b, c);
        }

        internal static object GetPersonCitations(object a)
        {
            return ((Telvozo.MyFamilyTree.Person)a).Citations;
        }

        internal static void SetLastSaved(object a, DateTime value)
        {
            ((Telvozo.MyFamilyTree.ObjectBase)a).LastSaved = value;
        }

        internal static char GetCharAt(object a, int b)
        {
            // Uses the string indexer. b must be between 0 and Length − 1, otherwise
            // IndexOutOfRangeException is thrown. Example: ("1850", 0) gives '1'.
            return ((string)a)[b];
        }

        internal static void SetCustomDateDescriptor(object a, Telvozo.MyFamilyTree.DateDescriptor value)
        {
            ((Telvozo.MyFamilyTree.CustomDate)a).DateDescriptor = value;
        }

        internal static Telvozo.MyFamilyTree.DateDescriptor GetDateDescriptorAt(object a, int b)
        {
            // Calls ParseDateDescriptor with a and b. GetEndDateDescriptor below takes the same
            // parameter shape but calls ParseDateQualifier, so start and end descriptors come from
            // different parsers.
            return FamilyTreeImport3.FamilyTreeImporter.ParseDateDescriptor(a, b);
        }

        internal static int GetIntAt(object a, int b)
        {
            // Calls GetDateSign with a and b and returns its int result.
            return FamilyTreeImport3.FamilyTreeImporter.GetDateSign(a, b);
        }

        internal static void SetStartEra(object a, int value)
        {
            ((Telvozo.MyFamilyTree.CustomDate)a).StartEra = value;
        }

        internal static void SetStartYearDual(object a, bool value)
        {
            ((Telvozo.MyFamilyTree.CustomDate)a).IsStartYearDual = value;
        }

        internal static bool GetStartYearDual(object a)
        {
            return ((Telvozo.MyFamilyTree.CustomDate)a).IsStartYearDual;
        }

        internal static Telvozo.MyFamilyTree.CalendarDescriptor GetStartCalendar(object a)
        {
            return ((Telvozo.MyFamilyTree.CustomDate)a).StartCalendar;
        }

        internal static Telvozo.MyFamilyTree.DateDescriptor GetCustomDateDescriptor(object a)
        {
            return ((Telvozo.MyFamilyTree.CustomDate)a).DateDescriptor;
        }

        internal static Telvozo.MyFamilyTree.DateDescriptor GetEndDateDescriptor(object a, int b)
        {
            return FamilyTreeImport3.FamilyTreeImporter.ParseDateQualifier(a, b);
        }

        internal static void SetEndEra(object a, int value)
        {
            ((Telvozo.MyFamilyTree.CustomDate)a).EndEra = value;
        }

        internal static void SetEndMonth(object a, int value)
        {
            ((Telvozo.MyFamilyTree.CustomDate)a).EndMonth = value;
        }

        internal static bool GetEndYearDual(object a)
        {
            return ((Telvozo.MyFamilyTree.CustomDate)a).IsEndYearDual;
        }

        internal static Telvozo.MyFamilyTree.CalendarDescriptor GetEndCalendar(object a)
        {
            return ((Telvozo.MyFamilyTree.CustomDate)a).EndCalendar;
        }

        internal static void SetEndYearDual(object a, bool value)
        {
            ((Telvozo.MyFamilyTree.CustomDate)a).IsEndYearDual = value;
        }

        internal static void SetStartCalendar(object a, Telvozo.MyFamilyTree.CalendarDescriptor value)
        {
            ((Telvozo.MyFamilyTree.CustomDate)a).StartCalendar = value;
        }

        internal static long GetPlaceLatitude(object a)
        {
            // Returns a long from the source Place record, while SetPlaceLatitude takes a string.
            // The number has to be turned into text before it reaches the model Place; the same
            // holds for longitude.
            return ((Records.DataContext.Place)a).Latitude;
        }

        internal static long GetPlaceLongitude(object a)
        {
            return ((Records.DataContext.Place)a).Longitude;
        }

        internal static void SetPlaceLatitude(object a, object b)
        {
            ((Telvozo.MyFamilyTree.Place)a).Latitude = (string)b;
        }

        internal static double GetPlaceCoordinate(object a)
        {
            // Reads the Place record's UtcModDate.
            return ((Records.DataContext.Place)a).UtcModDate;
        }

        internal static long GetPlaceId(object a)
        {
            // Reads PlaceType, a long. GetPlaceFlag below reads the same record's PlaceId.
            return ((Records.DataContext.Place)a).PlaceType;
        }

        internal static object GetKeyValue(object a)
        {
            // Passes a to Localization2.TextMap.Translate. This is a different table from the
            // Localization3.StringTable that LookupString uses with an int key.
            return Localization2.TextMap.Translate(a);
        }

        internal static App.Values.TextValue GetPlaceNote(object a)
        {
            return ((Records.DataContext.Place)a).Note;
        }

        internal static void AddNote(object a, object b)
        {
            ((Telvozo.MyFamilyTree.NoteCollection)a).Add((Telvozo.MyFamilyTree.Note)b);
        }

        internal static object GetSourceName(object a)
        {
            return ((Records.DataContext.Source)a).Name;
        }

        internal static App.Values.TextValue GetSourceText(object a)
        {
            return ((Records.DataContext.Source)a).ActualText;
        }

        internal static object GetSourceValue(object a)
        {
            // Calls CreateNote with a. GetRoleValue uses CreateNote2 instead.
            return FamilyTreeImport3.FamilyTreeImporter.CreateNote(a);
        }

        internal static object GetSourceDetail(object a)
        {
            return ((Records.DataContext.Source)a).Fields;
        }

        internal static void SetSourcePublisher(object a, object b)
        {
            ((Telvozo.MyFamilyTree.Source)a).Publisher = (string)b;
        }

        internal static long GetSourceFlag(object a)
        {
            // Reads TemplateId of the Source record.
            return ((Records.DataContext.Source)a).TemplateId;
        }

        internal static App.Values.TextValue GetSourceComments(object a)
        {
            return ((Records.DataContext.Source)a).Comments;
        }

        internal static long GetSourceId(object a)
        {
            return ((Records.DataContext.Source)a).SourceId;
        }

        internal static object GetSourceExtra(object a)
        {
            // Returns RefNumber as object without any cast. GetCitationExtra and GetTaskExtra do
            // the same for their records.
            return ((Records.DataContext.Source)a).RefNumber;
        }

        internal static void SetCustomUniqueIdType(object a, object b)
        {
            ((Telvozo.MyFamilyTree.CustomUniqueId)a).Type = (string)b;
        }

        internal static object GetAddressName(object a)
        {
            return ((Records.DataContext.Address)a).Name;
        }

        internal static void SetRepositoryTitle(object a, object b)
        {
            ((Telvozo.MyFamilyTree.Repository)a).Title = (string)b;
        }

        internal static object GetRepositoryValue(object a)
        {
            // Calls ConvertAddress with a and returns its result.
            return FamilyTreeImport3.FamilyTreeImporter.ConvertAddress(a);
        }

        internal static void SetRepositoryAddress(object a, object b)
        {
            ((Telvozo.MyFamilyTree.Repository)a).Address = (Telvozo.MyFamilyTree.Address)b;
        }

        internal static double GetAddressCoordinate(object a)
        {
            return ((Records.DataContext.Address)a).UtcModDate;
        }

        internal static object GetRepositoryNotes(object a)
        {
            return ((Telvozo.MyFamilyTree.Repository)a).Notes;
        }

        internal static App.Values.TextValue GetAddressNote(object a)
        {
            return ((Records.DataContext.Address)a).Note;
        }

        internal static object GetAddressPart(object a)
        {
            // The address getters from here to Phone2 return Street1, City, State, Zip, Country,
            // Phone1 and Phone2 as object. The model Address has one Phone setter here, so how the
            // two phone fields are combined is left to the caller.
            return ((Records.DataContext.Address)a).Street1;
        }

        internal static object GetAddressDetail(object a)
        {
            return ((Records.DataContext.Address)a).City;
        }

        internal static object GetAddressExtra(object a)
        {
            return ((Records.DataContext.Address)a).State;
        }

        internal static object GetAddressField(object a)
        {
            return ((Records.DataContext.Address)a).Zip;
        }

        internal static object GetAddressInfo(object a)
        {
            return ((Records.DataContext.Address)a).Country;
        }

        internal static object GetAddressData(object a)
        {
            return ((Records.DataContext.Address)a).Phone1;
        }

        internal static object GetAddressMeta(object a)
        {
            return ((Records.DataContext.Address)a).Phone2;
        }

        internal static void SetAddressPhone(object a, object b)
        {
            ((Telvozo.MyFamilyTree.Address)a).Phone = (string)b;
        }

        internal static object GetAddressEmail(object a)
        {
            return ((Records.DataContext.Address)a).Email;
        }

        internal static void SetAddressEmail(object a, object b)
        {
            ((Telvozo.MyFamilyTree.Address)a).Email = (string)b;
        }

        internal static object GetAddressUrl(object a)
        {
            // Reads URL from the source Address. The model counterpart is set through
            // SetAddressWebsite.
            return ((Records.DataContext.Address)a).URL;
        }

        internal static double GetCitationCoordinate(object a)
        {
            return ((Records.DataContext.Citation)a).UtcModDate;
        }

        internal static App.Values.TextValue GetCitationText(object a)
        {
            return ((Records.DataContext.Citation)a).ActualText;
        }

        internal static object GetCitationValue(object a)
        {
            // Calls ReplaceAbbreviations with a.
            return FamilyTreeImport3.FamilyTreeImporter.ReplaceAbbreviations(a);
        }

        internal static App.Values.TextValue GetCitationComments(object a)
        {
            return ((Records.DataContext.Citation)a).Comments;
        }

        internal static Telvozo.MyFamilyTree.Quality GetCitationQuality(object a)
        {
            // Calls ParseQuality, which returns the Quality enum. The raw Quality value from the
            // next helper is returned as object and is not this enum.
            return FamilyTreeImport3.FamilyTreeImporter.ParseQuality(a);
        }

        internal static object GetCitationQualityValue(object a)
        {
            return ((Records.DataContext.Citation)a).Quality;
        }

        internal static long GetCitationFlag(object a)
        {
            // Reads CitationId of the Citation record.
            return ((Records.DataContext.Citation)a).CitationId;
        }

        internal static object GetCitationExtra(object a)
        {
            return ((Records.DataContext.Citation)a).RefNumber;
        }

        internal static void SetCustomUniqueIdValue(object a, object b)
        {
            ((Telvozo.MyFamilyTree.CustomUniqueId)a).Id = (string)b;
        }

        internal static void SetCustomUniqueIdKind(object a, Telvozo.MyFamilyTree.IdKind value)
        {
            ((Telvozo.MyFamilyTree.CustomUniqueId)a).Kind = value;
        }

        internal static long GetCitationSourceId(object a)
        {
            // Reads the record's SourceId as a long, while SetCitationSource below assigns a
            // string, so the key has to be converted to text in between.
            return ((Records.DataContext.Citation)a).SourceId;
        }

        internal static void SetCitationSource(object a, object b)
        {
            ((Telvozo.MyFamilyTree.Citation)a).Source = (string)b;
        }

        internal static long GetEventType(object a)
        {
            return ((Records.DataContext.Event)a).EventType;
        }

        internal static object GetEventDate(object a)
        {
            return ((Records.DataContext.Event)a).Date;
        }

        internal static object GetEventValue(object a)
        {
            // Calls ParseCustomDate with a. GetEventDate above returns the raw Date without
            // parsing it.
            return FamilyTreeImport3.FamilyTreeImporter.ParseCustomDate(a);
        }

        internal static void SetFactDate(object a, object b)
        {
            ((Telvozo.MyFamilyTree.Fact)a).FactDate = (Telvozo.MyFamilyTree.CustomDate)b;
        }

        internal static double GetEventCoordinate(object a)
        {
            return ((Records.DataContext.Event)a).UtcModDate;
        }

        internal static long GetEventFlag(object a)
        {
            // Reads PlaceId of the Event record. GetPlaceFlag reads the member of the same name on
            // the Place record.
            return ((Records.DataContext.Event)a).PlaceId;
        }

        internal static void SetFactPlaceDetails(object a, object b)
        {
            ((Telvozo.MyFamilyTree.Fact)a).PlaceDetails = (Telvozo.MyFamilyTree.Place)b;
        }

        internal static void SetFactTemple(object a, object b)
        {
            ((Telvozo.MyFamilyTree.Fact)a).Temple = (string)b;
        }

        internal static long GetPlaceFlag(object a)
        {
            return ((Records.DataContext.Place)a).PlaceId;
        }

        internal static object GetFactTemple(object a)
        {
            return ((Telvozo.MyFamilyTree.Fact)a).Temple;
        }

        internal static object GetPlaceDescription(object a)
        {
            return ((Telvozo.MyFamilyTree.Place)a).Description;
        }

        internal static object GetFactPlaceDetails(object a)
        {
            return ((Telvozo.MyFamilyTree.Fact)a).PlaceDetails;
        }

        internal static void SetPlaceDescription(object a, object b)
        {
            ((Telvozo.MyFamilyTree.Place)a).Description = (string)b;
        }

        internal static object GetPlaceLongitudeValue(object a)
        {
            return ((Telvozo.MyFamilyTree.Place)a).Longitude;
        }

        internal static object GetPlaceLatitudeValue(object a)
        {
            return ((Telvozo.MyFamilyTree.Place)a).Latitude;
        }

        internal static void SetPlaceLongitude(object a, object b)
        {
            ((Telvozo.MyFamilyTree.Place)a).Longitude = (string)b;
        }

        internal static object GetPlaceNotes(object a)
        {
            return ((Telvozo.MyFamilyTree.Place)a).Notes;
        }

        internal static long GetEventCount(object a)
        {
            // Reads EventId of the Event record.
            return ((Records.DataContext.Event)a).EventId;
        }

        internal static object GetFactCitations(object a)
        {
            return ((Telvozo.MyFamilyTree.Fact)a).Citations;
        }

        internal static void SetFactIsFamily(object a, bool value)
        {
            ((Telvozo.MyFamilyTree.Fact)a).IsFamily = value;
        }

        internal static long GetFactTypeUseValue(object a)
        {
            return ((Records.DataContext.FactType)a).UseValue;
        }

        internal static object GetEventDetails(object a)
        {
            return ((Records.DataContext.Event)a).Details;
        }

        internal static bool CanSetFactAsPrimary(object a)
        {
            // Reads CanSetAsPrimary from the model Fact. SetFactIsPrimary below does not consult
            // it before assigning.
            return ((Telvozo.MyFamilyTree.Fact)a).CanSetAsPrimary;
        }

        internal static bool GetEventIsPrimary(object a)
        {
            return ((Records.DataContext.Event)a).IsPrimary;
        }

        internal static void SetFactIsPrimary(object a, bool value)
        {
            ((Telvozo.MyFamilyTree.Fact)a).IsPrimary = value;
        }

        internal static object GetFactPrivacy(object a)
        {
            // Returns the Fact's Privacy object. SetPrivacyIsPrivate acts on that object, so a
            // null Privacy makes the setter throw NullReferenceException.
            return ((Telvozo.MyFamilyTree.Fact)a).Privacy;
        }

        internal static bool GetEventIsPrivate(object a)
        {
            return ((Records.DataContext.Event)a).IsPrivate;
        }

        internal static void SetPrivacyIsPrivate(object a, bool value)
        {
            ((Telvozo.MyFamilyTree.Privacy)a).IsPrivate = value;
        }

        internal static App.Values.TextValue GetEventNote(object a)
        {
            return ((Records.DataContext.Event)a).Note;
        }

        internal static object GetFactTypeGedcomTag(object a)
        {
            return ((Records.DataContext.FactType)a).GedcomTag;
        }

        internal static long GetEventStatus(object a)
        {
            // Reads Status of the Event record as a long.
            return ((Records.DataContext.Event)a).Status;
        }

        internal static decimal ToDecimal(long a)
        {
            // The implicit conversion from long to decimal is exact for every long. For example,
            // 9223372036854775807 stays exactly that value, whereas converting it to double would
            // round it to 9223372036854775808.
            return a;
        }

        internal static object ResolveLabelFor(object a, decimal b)
        {
            // Calls ResolveLabel with a and the decimal b.
            return FamilyTreeImport3.FamilyTreeImporter.ResolveLabel(a, b);
        }

        internal static object GetFactDate(object a)
        {
            return ((Telvozo.MyFamilyTree.Fact)a).FactDate;
        }

        internal static object GetCustomDateText(object a)
        {
            return ((Telvozo.MyFamilyTree.CustomDate)a).Text;
        }

        internal static object ConcatTwoStrings(object a, object b)
        {
            // A null part counts as empty, so ("12 Jan", null) gives "12 Jan".
            return string.Concat((string)a, (string)b);
        }

        internal static void SetCustomDateText(object a, object b)
        {
            ((Telvozo.MyFamilyTree.CustomDate)a).Text = (string)b;
        }

        internal static object CombinePath(object a, object b)
        {
            // Path.Combine discards a when b is rooted. ("media", "a.jpg") gives "media" plus the
            // platform separator plus "a.jpg", and a rooted b comes back unchanged. A null a or b
            // throws ArgumentNullException.
            return Path.Combine((string)a, (string)b);
        }

        internal static object GetPackagedFileProperties(object a)
        {
            // The Properties object returned here is the one that SetPackagedFileDate and
            // SetPackagedFileTitle expect as their first argument.
            return ((Telvozo.MyFamilyTree.PackagedFile)a).Properties;
        }

        internal static void SetPackagedFileDate(object a, object b)
        {
            ((Telvozo.MyFamilyTree.PackagedFileProperties)a).Date = (Telvozo.MyFamilyTree.CustomDate)b;
        }

        internal static App.Values.TextValue GetMediaDescription(object a)
        {
            // Returns the Media2 record's Description as a TextValue, while SetPackagedFileTitle
            // takes a string.
            return ((Records.DataContext.Media2)a).Description;
        }

        internal static void SetPackagedFileTitle(object a, object b)
        {
            ((Telvozo.MyFamilyTree.PackagedFileProperties)a).Title = (string)b;
        }

        internal static double GetMediaUtcModDate(object a)
        {
            return ((Records.DataContext.Media2)a).UtcModDate;
        }

        internal static object GetTaskName(object a)
        {
            return ((Records.DataContext.Task)a).Name;
        }

        internal static App.Values.TextValue GetTaskDetails(object a)
        {
            return ((Records.DataContext.Task)a).Details;
        }

        internal static void SetTaskDescription(object a, object b)
        {
            ((Telvozo.MyFamilyTree.Task)a).Description = (string)b;
        }

        internal static App.Values.TextValue GetTaskResults(object a)
        {
            return ((Records.DataContext.Task)a).Results;
        }

        internal static object GetTaskDate1(object a)
        {
            // Date1, Date2 and Date3 (GetTaskValue) come back as raw objects. The model Task
            // setters cast their value to CustomDate, so a raw value of any other type throws
            // InvalidCastException there.
            return ((Records.DataContext.Task)a).Date1;
        }

        internal static void SetTaskOpenDate(object a, object b)
        {
            ((Telvozo.MyFamilyTree.Task)a).OpenDate = (Telvozo.MyFamilyTree.CustomDate)b;
        }

        internal static object GetTaskDate2(object a)
        {
            return ((Records.DataContext.Task)a).Date2;
        }

        internal static void SetTaskReviewDate(object a, object b)
        {
            ((Telvozo.MyFamilyTree.Task)a).ReviewDate = (Telvozo.MyFamilyTree.CustomDate)b;
        }

        internal static object GetTaskValue(object a)
        {
            // Reads Date3 of the Task record.
            return ((Records.DataContext.Task)a).Date3;
        }

        internal static void SetTaskClosedDate(object a, object b)
        {
            ((Telvozo.MyFamilyTree.Task)a).ClosedDate = (Telvozo.MyFamilyTree.CustomDate)b;
        }

        internal static double GetTaskMeasure(object a)
        {
            return ((Records.DataContext.Task)a).UtcModDate;
        }

        internal static object GetTaskExtra(object a)
        {
            return ((Records.DataContext.Task)a).RefNumber;
        }

        internal static void SetTaskType(object a, object b)
        {
            ((Telvozo.MyFamilyTree.Task)a).Type = (string)b;
        }

        internal static void SetTaskPriority(object a, Telvozo.MyFamilyTree.TaskPriority value)
        {
            ((Telvozo.MyFamilyTree.Task)a).Priority = value;
        }

        internal static long GetTaskPriorityValue(object a)
        {
            return ((Records.DataContext.Task)a).Priority;
        }

        internal static void SetTaskCustomPriority(object a, object b)
        {
            ((Telvozo.MyFamilyTree.Task)a).CustomPriority = (string)b;
        }

        internal static long GetTaskStatusValue(object a)
        {
            // Reads Status as a long. SetTaskStatus takes the TaskStatus enum, so the two need a
            // conversion in between.
            return ((Records.DataContext.Task)a).Status;
        }

        internal static void SetTaskStatus(object a, Telvozo.MyFamilyTree.TaskStatus value)
        {
            ((Telvozo.MyFamilyTree.Task)a).Status = value;
        }

        internal static long GetAddressLinkAddressId(object a)
        {
            // Reads AddressId from an AddressLink record. GetAddressSlot below reads AddressType
            // from an Address record instead.
            return ((Records.DataContext.AddressLink)a).AddressId;
        }

        internal static long GetAddressSlot(object a)
        {
            return ((Records.DataContext.Address)a).AddressType;
        }

        internal static void AddCitation(object a, object b)
        {
            ((Telvozo.MyFamilyTree.CitationCollection)a).Add((Telvozo.MyFamilyTree.Citation)b);
        }
    }
}
