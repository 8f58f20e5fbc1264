/*
 * Gives untyped access to file paths, text encoding, assembly version parts, writers, and the
 * properties of people, sources, repositories, authors, tasks, notes, media objects and genetic
 * records. Most methods cast their object argument to one concrete type and return one property,
 * or the result of one framework or helper call, as an object or a plain value. None of the
 * methods keeps state of its own, so they can be called in any order; values only chain, as when a
 * path read from a loader is split into its folder and base name. A wrong argument type throws
 * InvalidCastException at the cast.
 */
namespace MyFamilyTree.Identifiers
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Text;
    using Telvozo.Dispatcher;
    using Telvozo.MyFamilyTree;
    using Telvozo.MyFamilyTreeLocalization.Properties;
    using Telvozo.Services;
    using Telvozo.Watchers;
    using MyFamilyTree.Factories;
    using MyFamilyTree.Workers;

    internal partial class GedcomFileWriter : IDisposable
    {
        internal static object RemoveDistributedFacade(object a)
        {
            // The file name comes back as an object, so a caller must cast it to string again,
            // which VerifyDistributedFacade and LoginDistributedFacade do with their argument.
            return ((FileLoader)a).FullyQualifiedFileName;
        }

        internal static object VerifyDistributedFacade(object a)
        {
            // Path.GetDirectoryName drops the last segment, e.g. "C:\Trees\smith.ged" gives
            // "C:\Trees"; it returns null for null input or a root path such as "C:\", so callers
            // must allow for null here.
            return Path.GetDirectoryName((string)a);
        }

        internal static object LoginDistributedFacade(object a)
        {
            // Drops both folder and extension, e.g. "C:\Trees\smith.ged" gives "smith"; only the
            // last extension goes, so "smith.backup.ged" gives "smith.backup".
            return Path.GetFileNameWithoutExtension((string)a);
        }

        internal static void WriteDistributedFacade(object a)
        {
            // The argument is passed on unchanged, so any type it must have is set by
            // MockServiceFactory.SortValue, not by a cast here.
            MockServiceFactory.SortValue(a);
        }

        internal static object CheckDistributedFacade()
        {
            // Encoding.UTF8 is the shared instance whose preamble is a byte-order mark, so a
            // StreamWriter built with it writes that mark at the start of a new file.
            return Encoding.UTF8;
        }

        internal static void RateDistributedFacade(object a)
        {
            ((TextWriter)a).Close();
        }

        /// <summary>
        /// Works for any IDisposable, while RateDistributedFacade accepts only a TextWriter; a null
        /// argument throws NullReferenceException on the call.
        /// </summary>
        internal static void InstantiateDistributedFacade(object a)
        {
            ((IDisposable)a).Dispose();
        }

        internal static void ForgotDistributedFacade(object a)
        {
            FileSystemHelper.DeleteFolderContents(a);
        }

        internal static void CalculateDistributedFacade(object a)
        {
            FileSystemHelper.DeleteFile(a);
        }

        internal static bool GetDistributedFacade()
        {
            // Constant result returned from a method call rather than a literal;
            // SearchDistributedFacade is the matching false.
            return true;
        }

        internal static bool SearchDistributedFacade()
        {
            return false;
        }

        internal static object InvokeDistributedFacade(object a)
        {
            return ((ObjectBase)a).Id;
        }

        internal static object CountDistributedFacade(object a, object b)
        {
            // The key must be a string; a non-string fails at the cast before the cache is
            // consulted.
            return ((PrefixedIdCache)a).GetOrFormat((string)b);
        }

        internal static bool RegisterDistributedFacade(object a)
        {
            // False means the enumerator has moved past the last element and Current must not be
            // read, so a loop driven by this stops on the first false.
            return ((IEnumerator)a).MoveNext();
        }

        internal static object RevertDistributedFacade(object a)
        {
            return ((DataCollection)a).AuthorCollection;
        }

        // Note

        internal static object AssetDistributedRecord(object a)
        {
            return ((Note)a).Text;
        }

        internal static object PrepareDistributedRecord(object a)
        {
            return ((Person)a).Story;
        }

        internal static object ChangeDistributedRecord(object a)
        {
            // The argument goes to StoryRichText.GetAllText uncast, so what it accepts is set by
            // that method.
            return StoryRichText.GetAllText(a);
        }

        internal static bool DefineDistributedRecord(object a)
        {
            // IsNullOrEmpty treats "   " as having content, whereas PatchDistributedRecord, which
            // uses IsNullOrWhiteSpace, returns true for the same value.
            return string.IsNullOrEmpty((string)a);
        }

        /// <summary>
        /// Argument order matters: the first must be the FamilyUnitMap and the second the
        /// DataCollection it processes; swapping them throws InvalidCastException.
        /// </summary>
        internal static void DeleteDistributedRecord(object a, object b)
        {
            ((FamilyUnitMap)a).Process((DataCollection)b);
        }

        internal static bool PatchDistributedRecord(object a)
        {
            return string.IsNullOrWhiteSpace((string)a);
        }

        internal static object StopDistributedRecord(object a)
        {
            return ((GedcomMediaObject)a).GetMediaForm();
        }

        internal static object ConcatDistributedRecord(object a)
        {
            return ((GedcomMediaObject)a).GetMediaFile();
        }

        /// <summary>
        /// Sets the id on the object passed in, so every holder of that reference sees the new
        /// value; InvokeDistributedFacade reads the same Id back.
        /// </summary>
        internal static void PostDistributedRecord(object a, object b)
        {
            ((ObjectBase)a).Id = (string)b;
        }

        internal static object CompareDistributedRecord(object a)
        {
            return ((GedcomMediaObject)a).GetSourcePath();
        }

        internal static object CallDistributedRecord(int info_Y)
        {
            return CustomerCustomer.DeleteGenericInitializer(info_Y);
        }

        internal static object CreateDistributedRecord()
        {
            // GetExecutingAssembly gives the assembly that contains this class, so the version
            // read through InterruptDistributedRecord and PublishDistributedRecord is this
            // library's version, not the host program's.
            return Assembly.GetExecutingAssembly();
        }

        internal static object InterruptDistributedRecord(object a)
        {
            return ((Assembly)a).GetName();
        }

        internal static object PublishDistributedRecord(object a)
        {
            return ((AssemblyName)a).Version;
        }

        internal static object AddDistributedRecord()
        {
            return CultureInfo.InvariantCulture;
        }

        internal static int InsertDistributedRecord(object a)
        {
            return ((Version)a).Major;
        }

        internal static int CalcDistributedRecord(object a)
        {
            return ((Version)a).Minor;
        }

        internal static int OrderDistributedRecord(object a)
        {
            // Build and Revision are -1 when the version was built with fewer parts, e.g. new
            // Version(2, 5) gives Major 2, Minor 5, Build -1 and Revision -1.
            return ((Version)a).Build;
        }

        internal static int CancelDistributedRecord(object a)
        {
            return ((Version)a).Revision;
        }

        internal static object CloneDistributedRecord(object a, object b, object c)
        {
            // Formats with the given provider; with the invariant culture from
            // AddDistributedRecord the output is the same on any machine, e.g. "{0}.{1}" with 2
            // and 5 gives "2.5". A placeholder index past the array length throws FormatException.
            return string.Format((IFormatProvider)a, (string)b, (object[])c);
        }

        internal static object EnableDistributedRecord(object a)
        {
            // Returns the text after the last separator, e.g. "C:\Media\photo.jpg" gives
            // "photo.jpg"; a path ending in a separator gives an empty string.
            return Path.GetFileName((string)a);
        }

        internal static DateTime RestartDistributedRecord()
        {
            // DateTime.Now is local time, so the result depends on the machine's clock and time
            // zone.
            return DateTime.Now;
        }

        internal static object AwakeDistributedRecord(object a)
        {
            // Invariant casing ignores culture-specific rules, so "gedcom" becomes "GEDCOM" on
            // every machine.
            return ((string)a).ToUpperInvariant();
        }

        internal static object MoveDistributedRecord(object a)
        {
            return ((DataCollection)a).FileProperties;
        }

        internal static DateTime ListDistributedRecord(object a)
        {
            return ((FileProperties)a).CreationDate;
        }

        internal static object DestroyDistributedRecord(object a)
        {
            return ((DataCollection)a).FamilyProperties;
        }

        internal static object PopDistributedRecord(object a)
        {
            return ((FamilyProperties)a).Copyright;
        }

        internal static object ExcludeDistributedRecord(object a)
        {
            return ((FamilyProperties)a).Destination;
        }

        internal static object CustomizeDistributedRecord(object a)
        {
            return ((AuthorCollection)a).PrimaryAuthor;
        }

        internal static object ViewDistributedRecord(object a)
        {
            return ((FamilyProperties)a).LanguageOfText;
        }

        internal static object InitDistributedRecord(object a)
        {
            return ((FamilyProperties)a).Description;
        }

        internal static object FindDistributedRecord(object a)
        {
            return ((FamilyProperties)a).Title;
        }

        internal static bool UpdateDistributedRecord(object a)
        {
            // Only reports the flag; ValidateDistributedRecord reads the crest on its own without
            // checking it.
            return ((FamilyProperties)a).HasFamilyCrest;
        }

        internal static object ValidateDistributedRecord(object a)
        {
            return ((FamilyProperties)a).FamilyCrest;
        }

        // PackagedFile

        internal static object ReflectDistributedRecord(object a)
        {
            return ((PackagedFile)a).FileName;
        }

        internal static object ResetDistributedRecord(object a, object b)
        {
            // Path.Combine adds a separator when needed, e.g. "C:\Media" and "photo.jpg" give
            // "C:\Media\photo.jpg"; if the second part is rooted, the first is dropped.
            return Path.Combine((string)a, (string)b);
        }

        internal static object IncludeDistributedRecord(object a)
        {
            return ((PackagedFile)a).FullyQualifiedPath;
        }

        internal static int QueryDistributedRecord(object a)
        {
            return ((PrefixedIdCache)a).Count;
        }

        internal static int ConnectDistributedRecord(object a)
        {
            // The cast needs exactly Dictionary<string, FamilyUnit>; a dictionary with other type
            // arguments fails here.
            return ((Dictionary<string, FamilyUnit>)a).Count;
        }

        internal static int TestDistributedRecord(object a)
        {
            // As with the dictionary count, only a Collection<Task> is accepted; a plain list of
            // tasks fails at the cast.
            return ((Collection<Task>)a).Count;
        }

        // Person

        internal static object DisableDistributedRecord(object a) // Privacy
        {
            return ((Person)a).Privacy;
        }

        internal static object CollectDistributedRecord(object a)
        {
            return ((Person)a).PrimaryName;
        }

        internal static object FlushDistributedRecord(object a)
        {
            return ((Person)a).Names;
        }

        internal static bool SortDistributedRecord(object a)
        {
            return ((Person)a).IsEndOfTree;
        }

        internal static object VisitDistributedRecord(object a)
        {
            return ((Person)a).ContactAddress;
        }

        internal static object GetDistributedRecord(object a)
        {
            return ((Association)a).PersonId;
        }

        internal static object SearchDistributedRecord(object a)
        {
            return ((Association)a).Type;
        }

        internal static object SetupDistributedRecord(object a)
        {
            // Accepts any object derived from ObjectBaseWithNote, not only an Association, so it
            // reads notes from every such record type.
            return ((ObjectBaseWithNote)a).Notes;
        }

        internal static object ComputeDistributedRecord(object a)
        {
            return ((Association)a).Citations;
        }

        // Person

        internal static object PushDistributedRecord(object a)
        {
            return ((Person)a).AncestralFileNumber;
        }

        internal static object RunDistributedRecord(object a)
        {
            return ((Person)a).RecordFileNumber;
        }

        internal static object FillDistributedRecord(object a)
        {
            return ((Person)a).Citations;
        }

        internal static DateTime PrintDistributedRecord(object a)
        {
            // DateTime is a value type, so the caller gets its own copy of the saved time.
            return ((ObjectBase)a).LastSaved;
        }

        internal static EventType SelectDistributedRecord(object a)
        {
            // Returns the descriptor as an EventType rather than boxing it into object as most
            // accessors here do.
            return ((SourceDataEvent)a).Descriptor;
        }

        internal static object LogoutDistributedRecord(object a)
        {
            return ((SourceDataEvent)a).DatePeriod;
        }

        internal static object SetDistributedRecord(object a)
        {
            return ((SourceDataEvent)a).Place;
        }

        internal static object StartDistributedRecord(object a)
        {
            return ((Source)a).ResponsibleAgency;
        }

        internal static object ResolveDistributedRecord(object a)
        {
            return ((Source)a).DataNotes;
        }

        internal static object NewDistributedRecord(object a)
        {
            return ((Source)a).Author;
        }

        internal static object ReadDistributedRecord(object a)
        {
            return ((Source)a).Title;
        }

        internal static object MapDistributedRecord(object a)
        {
            return ((Source)a).Abbreviation;
        }

        internal static object ManageDistributedRecord(object a)
        {
            return ((Source)a).Publisher;
        }

        internal static object RemoveDistributedRecord(object a)
        {
            return ((Source)a).Text;
        }

        internal static object VerifyDistributedRecord(object a)
        {
            return ((SourceRepositoryCitation)a).Repository;
        }

        internal static object LoginDistributedRecord(object a)
        {
            return ((CallNumber)a).Number;
        }

        internal static SourceMediaType WriteDistributedRecord(object a)
        {
            return ((CallNumber)a).MediaType;
        }

        internal static object CheckDistributedRecord(Enum source)
        {
            // Any enum value can be passed, boxed as Enum; the text returned depends on
            // EnumLocalizationExtensions.LocalizedValue.
            return EnumLocalizationExtensions.LocalizedValue(source);
        }

        internal static object RateDistributedRecord(object a)
        {
            return ((CustomTag)a).Tag;
        }

        internal static bool InstantiateDistributedRecord(object a, object b)
        {
            // String equality here is ordinal and case-sensitive: two nulls are equal and "NAME"
            // differs from "name", so tag matches built on it are case-sensitive.
            return (string)a == (string)b;
        }

        internal static object ForgotDistributedRecord(object a)
        {
            return ((CustomTag)a).Data;
        }

        // Repository

        internal static object CalculateDistributedRecord(object a)
        {
            return ((Repository)a).Title;
        }

        internal static object InvokeDistributedRecord()
        {
            // Reading a generated resource property looks up the text for the current UI culture,
            // so the same call can return different text on different machines.
            return Resources.Repositories_NoTitle;
        }

        internal static object CountDistributedRecord(object a)
        {
            return ((Repository)a).FullAddress;
        }

        internal static LDSTempleCode RegisterDistributedRecord(object a)
        {
            // Returns the temple code typed as LDSTempleCode rather than as object.
            return ((FamilyProperties)a).TempleCode;
        }

        internal static object RevertDistributedRecord(object a)
        {
            return ((FamilyProperties)a).HomePersonId;
        }

        internal static bool AssetDistributedProcess(object a)
        {
            return ((FamilyProperties)a).IsTempleReady;
        }

        internal static object PrepareDistributedProcess(object a)
        {
            return ((ObjectBase)a).RecordIdentifier;
        }

        internal static object ChangeDistributedProcess()
        {
            // Like InvokeDistributedRecord, this reads a resource string whose text follows the
            // current UI culture.
            return Resources.Unknown;
        }

        // Author

        internal static object DefineDistributedProcess(object a)
        {
            return ((Author)a).Name;
        }

        internal static object DeleteDistributedProcess(object a)
        {
            return ((Author)a).FullAddress;
        }

        internal static object PatchDistributedProcess(object a)
        {
            return ((Author)a).LanguagePreference;
        }

        internal static object StopDistributedProcess(object a, object b)
        {
            // With a null or empty separator array the string is split on whitespace; adjacent
            // separators give empty entries, e.g. "a,,b" split on ',' gives "a", "", "b".
            return ((string)a).Split((char[])b);
        }

        internal static int ConcatDistributedProcess(object a)
        {
            // Only a List<string> is accepted; a string array such as the one
            // StopDistributedProcess returns fails this cast.
            return ((List<string>)a).Count;
        }

        internal static object PostDistributedProcess(object a)
        {
            // Trim removes leading and trailing whitespace only, so "  A  B  " becomes "A  B".
            return ((string)a).Trim();
        }

        internal static object CompareDistributedProcess(object a)
        {
            return ((Author)a).RecordFileNumber;
        }

        internal static object CallDistributedProcess(object a)
        {
            return ((Task)a).TaskDescription;
        }

        internal static object CreateDistributedProcess(object a)
        {
            return ((Task)a).TaskSummary;
        }

        internal static TaskStatus InterruptDistributedProcess(object a)
        {
            return ((Task)a).TaskStatus;
        }

        internal static TaskPriority PublishDistributedProcess(object a)
        {
            return ((Task)a).TaskPriority;
        }

        internal static object AddDistributedProcess(object a)
        {
            return ((CustomUniqueId)a).Id;
        }

        internal static object InsertDistributedProcess(object a)
        {
            return ((CustomUniqueId)a).Type;
        }

        /// <summary>
        /// Returns the person's Biology object, whose parts OrderDistributedProcess through
        /// EnableDistributedProcess read.
        /// </summary>
        internal static object CalcDistributedProcess(object a)
        {
            return ((Person)a).Biology;
        }

        internal static HairColor OrderDistributedProcess(object a)
        {
            return ((Biology)a).HairColor;
        }

        internal static EyeColor CancelDistributedProcess(object a)
        {
            // Left and right eye colours are read separately, so this method and
            // CloneDistributedProcess must each be called for both sides.
            return ((Biology)a).LeftEyeColor;
        }

        internal static EyeColor CloneDistributedProcess(object a)
        {
            return ((Biology)a).RightEyeColor;
        }

        internal static BloodGroup EnableDistributedProcess(object a)
        {
            return ((Biology)a).BloodGroup;
        }

        internal static object RestartDistributedProcess(object a) // DNA
        {
            return ((DNATest)a).Name;
        }

        internal static object AwakeDistributedProcess(object a)
        {
            return ((DNATest)a).Description;
        }

        internal static object MoveDistributedProcess(object a)
        {
            // MtDNA and YDNA each expose a Haplogroup, and each needs its own method because each
            // casts to its own type.
            return ((MtDNA)a).Haplogroup;
        }

        internal static object ListDistributedProcess(object a)
        {
            return ((MtDNA)a).FullSequence;
        }

        internal static object DestroyDistributedProcess(object a)
        {
            // Like the other mtDNA reads, a YDNA object passed here fails at the cast.
            return ((MtDNA)a).ReferenceSample;
        }

        internal static object PopDistributedProcess(object a)
        {
            return ((MtDNASNP)a).Difference;
        }

        internal static object ExcludeDistributedProcess(object a)
        {
            // Passing an MtDNA here throws InvalidCastException; use MoveDistributedProcess for
            // that type.
            return ((YDNA)a).Haplogroup;
        }
    }
}
