/*
 * Static one-line forwarders that the report exporter can call with untyped object arguments. Each
 * one casts its argument to a concrete type (YDNASNP and YDNASTR records, sources, repositories,
 * call numbers, settings, a Metaphone3Encoder, an XElement) and then reads one member, calls one
 * method, or returns a resource. The methods keep no state of their own, so anything that must
 * last across calls, such as the word and options given to an encoder, lives in the instance the
 * caller passes and must be passed again to the later calls. Text is built with Convert.ToString,
 * which turns a null argument into an empty string instead of throwing. A cast argument of the
 * wrong runtime type throws InvalidCastException, and a null one throws when its member is used.
 * Every method is marked NoInlining, so the JIT keeps each one a separate call.
 */
using Telvozo.Authentication;
using Telvozo.Dispatcher;
using Telvozo.MyFamilyTree;
using Settings = Telvozo.MyFamilyTree.Properties.Settings;
using Resources = Telvozo.MyFamilyTreeLocalization.Properties.Resources;
using Telvozo.Services;
using Telvozo.Shared;
using MyFamilyTree.Identifiers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Linq;

namespace MyFamilyTree.Serialization
{
        internal partial class WebReportExporter
        {
            /// <summary>
            /// Returns the Genotype member of a YDNASNP typed as object, so a caller that needs its
            /// real type must cast it back.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object CompareDistributedReader(object a) {
                return ((YDNASNP)(a)).Genotype;
            }
            /// <summary>
            /// CallDistributedReader and CreateDistributedReader both cast to YDNASTR and return
            /// Marker and Repeats. The argument must be a YDNASTR or a subclass of it; passing a
            /// YDNASNP to either throws InvalidCastException.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object CallDistributedReader(object a) {
                return ((YDNASTR)(a)).Marker;
            }

            /// <summary>
            /// Repeats is read from the same record type as Marker, so a caller pairing the two
            /// passes the same YDNASTR instance to both.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object CreateDistributedReader(object a) {
                return ((YDNASTR)(a)).Repeats;
            }


            /// <summary>
            /// Resource getters like this take no arguments and return the resource property typed
            /// as object. A caller building text converts the value with Convert.ToString, as
            /// TestDistributedReader and VisitDistributedReader do with their format argument.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object InterruptDistributedReader() {
                return Resources.ParentAdopted;
            }



            /// <summary>
            /// The label getters for Reports_Soundex, Reports_Metaphone, Reports_Doublemetaphone
            /// and Reports_Metaphone3 each return one resource and do no computation. They sit
            /// beside the encoder wrappers below, but nothing in them ties a label to an encoder.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object PublishDistributedReader() {
                return Resources.Reports_Soundex;
            }


            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object AddDistributedReader() {
                return Resources.Reports_Metaphone;
            }



            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object InsertDistributedReader() {
                return Resources.Reports_Doublemetaphone;
            }


            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object CalcDistributedReader() {
                return Resources.Reports_Metaphone3;
            }


            /// <summary>
            /// Converts b with Convert.ToString before SetWord sees it. A null b is set as the
            /// empty string rather than null, and a non-string value is set as its text, so 42
            /// becomes "42". CancelDistributedReader below does exactly the same.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void OrderDistributedReader(object a, object b) {
                ((Metaphone3Encoder)(a)).SetWord(Convert.ToString(b));
            }
            /// <summary>
            /// Identical to OrderDistributedReader. Editing one leaves the other unchanged, so keep
            /// both in step if the conversion of b must change.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void CancelDistributedReader(object a, object b) {
                ((Metaphone3Encoder)(a)).SetWord(Convert.ToString(b));
            }

            /// <summary>
            /// Passes end_reference to SetKeyLength unchanged and returns its bool result without
            /// looking at it. Any range rule on the length, and what false means, are left to the
            /// encoder, so the caller must check the return value itself.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool CloneDistributedReader(object a, int end_reference) {
                return ((Metaphone3Encoder)(a)).SetKeyLength(end_reference);
            }
            /// <summary>
            /// Sets the vowel option on encoder a. The wrapper stores nothing, so the option
            /// reaches only the encoder instance that is later passed to RestartDistributedReader.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void EnableDistributedReader(object a, bool isspec) {
                ((Metaphone3Encoder)(a)).SetEncodeVowels(isspec);
            }
            /// <summary>
            /// Calls Encode as a statement, so any value Encode returns is dropped. Results can be
            /// read afterwards only through ListDistributedReader, DestroyDistributedReader,
            /// CustomizeDistributedReader or ViewDistributedReader on the same instance.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void RestartDistributedReader(object a) {
                ((Metaphone3Encoder)(a)).Encode();
            }
            /// <summary>
            /// Hands a to SoundexEncoder.Encode without a cast or a conversion, unlike
            /// MoveDistributedReader. Whatever the encoder does with a null or non-string argument
            /// therefore applies here unchanged.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object AwakeDistributedReader(object a) {
                return SoundexEncoder.Encode(a);
            }
            /// <summary>
            /// Converts a to a string first, so a null a becomes "" before GenerateMetaphone sees
            /// it. This is a static call and shares no state with the Metaphone3Encoder wrappers.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object MoveDistributedReader(object a) {
                return Metaphone.GenerateMetaphone(Convert.ToString(a));
            }
            /// <summary>
            /// Reads the primary key from encoder a; CustomizeDistributedReader makes the same
            /// call.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ListDistributedReader(object a) {
                return ((Metaphone3Encoder)(a)).GetMetaphone();
            }
            /// <summary>
            /// Reads the alternate key from encoder a; ViewDistributedReader makes the same call.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object DestroyDistributedReader(object a) {
                return ((Metaphone3Encoder)(a)).GetAlternateMetaphone();
            }
            /// <summary>
            /// Concatenates three values after Convert.ToString, which maps null to the empty
            /// string, so a missing part drops out instead of throwing. For example, "A", null and
            /// "C" give "AC". No separator is inserted, so callers must put any spaces into the
            /// parts themselves.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object PopDistributedReader(object a, object b, object c) {
                return Convert.ToString(a) + Convert.ToString(b) + Convert.ToString(c);
            }


            /// <summary>
            /// Trims leading and trailing white space, so "  Smith " gives "Smith". A null a
            /// becomes "" first, which makes null input yield "" rather than an exception. Inner
            /// runs of spaces are kept.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ExcludeDistributedReader(object a) {
                return Convert.ToString(a).Trim();
            }
            /// <summary>
            /// Same call as ListDistributedReader; pass it the encoder that
            /// RestartDistributedReader was run on.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object CustomizeDistributedReader(object a) {
                return ((Metaphone3Encoder)(a)).GetMetaphone();
            }
            /// <summary>
            /// Same call as DestroyDistributedReader, on the same encoder instance.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ViewDistributedReader(object a) {
                return ((Metaphone3Encoder)(a)).GetAlternateMetaphone();
            }
            /// <summary>
            /// Counts a Collection&lt;Source&gt;; an empty collection gives 0. The cast needs that
            /// type or a subclass, so a List&lt;Source&gt; throws InvalidCastException even though
            /// it also has Count.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static int InitDistributedReader(object a) {
                return ((Collection<Source>)(a)).Count;
            }
            /// <summary>
            /// Passes the source to SourceTitleFormatter.DisplayTitle without a cast, so checking
            /// the argument is left to the formatter. UpdateDistributedReader instead returns the
            /// raw Title member.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object FindDistributedReader(object a) {
                return SourceTitleFormatter.DisplayTitle(a);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object UpdateDistributedReader(object a) {
                return ((Source)(a)).Title;
            }
            /// <summary>
            /// ValidateDistributedReader, ResetDistributedReader, QueryDistributedReader,
            /// SearchDistributedReader and ComputeDistributedReader each read one Source member in
            /// the same way. Each returns the member as object with no null or empty check, so
            /// deciding whether to emit a field is up to the caller.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ValidateDistributedReader(object a) {
                return ((Source)(a)).Author;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ReflectDistributedReader() {
                return Resources.Reports_Author;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ResetDistributedReader(object a) {
                return ((Source)(a)).Publisher;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object IncludeDistributedReader() {
                return Resources.Reports_PublicationFacts;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object QueryDistributedReader(object a) {
                return ((Source)(a)).Text;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ConnectDistributedReader() {
                return Resources.Reports_Text;
            }
            /// <summary>
            /// Formats the text of a with the array b as arguments. b must be an object[] or null;
            /// a string[] also passes the cast because arrays of reference types are covariant, but
            /// a single string does not. A null b makes string.Format throw ArgumentNullException,
            /// and a placeholder index at or past the array length throws FormatException. For
            /// example, "{0} by {1}" with { "Title", "Author" } gives "Title by Author".
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object TestDistributedReader(object a, object b) {
                return string.Format(Convert.ToString(a), (object[])(b));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object DisableDistributedReader() {
                return Resources.Reports_SourceDetails;
            }
            /// <summary>
            /// Returns the Descriptor of a SourceDataEvent typed as EventType rather than object,
            /// so the caller needs no cast. FlushDistributedReader and SortDistributedReader read
            /// DatePeriod and Place from the same kind of event.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static EventType CollectDistributedReader(object a) {
                return ((SourceDataEvent)(a)).Descriptor;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object FlushDistributedReader(object a) {
                return ((SourceDataEvent)(a)).DatePeriod;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object SortDistributedReader(object a) {
                return ((SourceDataEvent)(a)).Place;
            }
            /// <summary>
            /// Formats exactly three arguments into the text of a. A null argument appears as empty
            /// text, and a placeholder above {2} throws FormatException. For example, "{0} {1} {2}"
            /// with "Census", null and "Town" gives "Census  Town" with a double space, which
            /// ExcludeDistributedReader would not remove because it trims only the ends.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object VisitDistributedReader(object a, object b, object c, object d) {
                return string.Format(Convert.ToString(a), b, c, d);
            }
            /// <summary>
            /// Two-part form of PopDistributedReader with the same null handling, so "Notes: " and
            /// null give "Notes: ".
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object GetDistributedReader(object a, object b) {
                return Convert.ToString(a) + Convert.ToString(b);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object SearchDistributedReader(object a) {
                return ((Source)(a)).DataNotes;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object SetupDistributedReader() {
                return Resources.Reports_Events;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ComputeDistributedReader(object a) {
                return ((Source)(a)).ResponsibleAgency;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object PushDistributedReader() {
                return Resources.Reports_SourceData;
            }
            /// <summary>
            /// Reads Repository from a SourceRepositoryCitation as object. If that value is a
            /// Repository, it can be passed to FillDistributedReader, ReadDistributedReader or
            /// MapDistributedReader, which take it back as object. A null value makes
            /// FillDistributedReader and MapDistributedReader throw when they read their member.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object RunDistributedReader(object a) {
                return ((SourceRepositoryCitation)(a)).Repository;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object FillDistributedReader(object a) {
                return ((Repository)(a)).Title;
            }
            /// <summary>
            /// PrintDistributedReader and SelectDistributedReader read Number and MediaType from
            /// one CallNumber. MediaType comes back as SourceMediaType rather than object.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object PrintDistributedReader(object a) {
                return ((CallNumber)(a)).Number;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static SourceMediaType SelectDistributedReader(object a) {
                return ((CallNumber)(a)).MediaType;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object LogoutDistributedReader() {
                return Resources.Reports_CallNumbers;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object SetDistributedReader() {
                return Resources.Reports_SourceRepositories;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object StartDistributedReader() {
                return Resources.Reports_References;
            }
            /// <summary>
            /// Counts a Collection&lt;Repository&gt;, with the same cast rule as
            /// InitDistributedReader: a List&lt;Repository&gt; throws InvalidCastException.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static int ResolveDistributedReader(object a) {
                return ((Collection<Repository>)(a)).Count;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object NewDistributedReader() {
                return Resources.Reports_Repositories;
            }
            /// <summary>
            /// Uses RepositoryTitleFormatter on the uncast argument, whereas FillDistributedReader
            /// returns the raw Title.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ReadDistributedReader(object a) {
                return RepositoryTitleFormatter.DisplayTitle(a);
            }

            /// <summary>
            /// Returns FullAddress exactly as stored, with no formatting or null check.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object MapDistributedReader(object a) {
                return ((Repository)(a)).FullAddress;
            }
            /// <summary>
            /// Reads a discrepancy switch from the Settings instance a rather than from a shared
            /// default, so the caller decides which settings object is consulted. Many of the
            /// getters from here on come in pairs: a bool Reports_Discrepancies switch followed by
            /// a resource with a matching name, such as ManageDistributedReader and
            /// RemoveDistributedReader. The code links each pair only by where it sits.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool ManageDistributedReader(object a) {
                return ((Settings)(a)).Reports_DiscrepanciesPeopleMarriedVeryOld;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object RemoveDistributedReader() {
                return Resources.Reports_PeopleMarriedVeryOld;
            }
            /// <summary>
            /// The flag getters are typed bool, so if the Settings property changed to a type with
            /// no implicit conversion to bool, compilation would fail here rather than at run time.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool VerifyDistributedReader(object a) {
                return ((Settings)(a)).Reports_DiscrepanciesPeopleMarriedVeryYoung;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object LoginDistributedReader() {
                return Resources.Reports_PeopleMarriedVeryYoung;
            }

            /// <summary>
            /// Same pattern: the switch for spouse age gaps, then its label in
            /// CheckDistributedReader.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool WriteDistributedReader(object a) {
                return ((Settings)(a)).Reports_DiscrepanciesPeopleMuchOlderThanTheirSpouse;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object CheckDistributedReader() {
                return Resources.Reports_PeopleMuchOlderThanTheirSpouse;
            }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool RateDistributedReader(object a) {
                return ((Settings)(a)).Reports_DiscrepanciesPeopleWithMoreThan2NaturalParents;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object InstantiateDistributedReader() {
                return Resources.Reports_PeopleWithMoreThan2NaturalParents;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool ForgotDistributedReader(object a) {
                return ((Settings)(a)).Reports_DiscrepanciesPeopleWithOnlyOneParent;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object CalculateDistributedReader() {
                return Resources.Reports_PeopleWithOnlyOneParent;
            }

            /// <summary>
            /// Reads the events-before-birth switch; CountDistributedReader returns the label that
            /// goes with it.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool InvokeDistributedReader(object a) {
                return ((Settings)(a)).Reports_DiscrepanciesEventsBeforeBirth;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object CountDistributedReader() {
                return Resources.Reports_PeopleWithEventsBeforeBirth;
            }

            /// <summary>
            /// Returns the no-results resource, which is not paired with any one switch.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object RegisterDistributedReader() {
                return Resources.Reports_NoResultsFound;
            }
            /// <summary>
            /// Counts a List&lt;Fact&gt;; the cast needs a List&lt;Fact&gt;, so a
            /// Collection&lt;Fact&gt; throws InvalidCastException.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static int RevertDistributedReader(object a) {
                return ((List<Fact>)(a)).Count;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool AssetDistributedCandidate(object a) {
                return ((Settings)(a)).Reports_DiscrepanciesEventsAfterDeath;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object PrepareDistributedCandidate() {
                return Resources.Reports_PeopleWithEventsAfterDeath;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool ChangeDistributedCandidate(object a) {
                return ((Settings)(a)).Reports_DiscrepanciesDeathEventsBeforeDeath;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object DefineDistributedCandidate() {
                return Resources.Reports_PeopleWithDeceasedEventsBeforeDeath;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool DeleteDistributedCandidate(object a) {
                return ((Settings)(a)).Reports_DiscrepanciesPeopleWithNoParents;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object PatchDistributedCandidate() {
                return Resources.Reports_PeopleWithNoParents;
            }
            /// <summary>
            /// The ancestral-loop switch is followed by two loop labels, the IsTheParentOf and
            /// WhoIsTheParentOf resources, and a List&lt;Person&gt; counter. Nothing here connects
            /// them beyond their place in the file.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool StopDistributedCandidate(object a) {
                return ((Settings)(a)).Reports_DiscrepanciesAncestralLoops;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ConcatDistributedCandidate() {
                return Resources.Reports_AncestralLoops;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object PostDistributedCandidate() {
                return Resources.Reports_AncestralLoop;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object CompareDistributedCandidate() {
                return Resources.Definitive_Reports_IsTheParentOf;
            }
            /// <summary>
            /// Counts a List&lt;Person&gt; and returns 0 when it is empty. A different collection
            /// type throws InvalidCastException.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static int CallDistributedCandidate(object a) {
                return ((List<Person>)(a)).Count;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object CreateDistributedCandidate() {
                return Resources.Definitive_Reports_WhoIsTheParentOf;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool InterruptDistributedCandidate(object a) {
                return ((Settings)(a)).Reports_DiscrepanciesPeopleWithDuplicatelyNamedChildren;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object PublishDistributedCandidate() {
                return Resources.Reports_PeopleWithDuplicatelyNamedChildren;
            }

            /// <summary>
            /// AddDistributedCandidate through DestroyDistributedCandidate repeat the
            /// switch-then-label pattern for the mother and parent checks. Each getter reads its
            /// own Settings property, so renaming one property affects only its own getter.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool AddDistributedCandidate(object a) {
                return ((Settings)(a)).Reports_DiscrepanciesMothersWhoBoreChildrenTooOld;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object InsertDistributedCandidate() {
                return Resources.Reports_MothersWhoBoreChildrenTooOld;
            }


            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool CalcDistributedCandidate(object a) {
                return ((Settings)(a)).Reports_DiscrepanciesMothersWhoBoreChildrenTooYoung;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object OrderDistributedCandidate() {
                return Resources.Reports_MothersWhoBoreChildrenTooYoung;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool CancelDistributedCandidate(object a) {
                return ((Settings)(a)).Reports_DiscrepanciesChildrenBornAfterMothersDeath;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object CloneDistributedCandidate() {
                return Resources.Reports_ChildrenBornAfterMothersDeath;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool EnableDistributedCandidate(object a) {
                return ((Settings)(a)).Reports_DiscrepanciesChildrenBornBeforeMothersBirth;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object RestartDistributedCandidate() {
                return Resources.Reports_ChildrenBornBeforeMothersBirth;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool AwakeDistributedCandidate(object a) {
                return ((Settings)(a)).Reports_DiscrepanciesMothersWhoDiedBeforeHavingChildren;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object MoveDistributedCandidate() {
                return Resources.Reports_MothersWhoDiedBeforeHavingChildren;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool ListDistributedCandidate(object a) {
                return ((Settings)(a)).Reports_DiscrepanciesParentsBornAfterHavingChildren;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object DestroyDistributedCandidate() {
                return Resources.Reports_ParentsBornAfterHavingChildren;
            }
            /// <summary>
            /// Returns the Reports_LifeExpectancy setting as an int unchanged. It sits beside the
            /// too-large-age switch, but this code applies no limit, rounding or check to it.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static int PopDistributedCandidate(object a) {
                return ((Settings)(a)).Reports_LifeExpectancy;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool ExcludeDistributedCandidate(object a) {
                return ((Settings)(a)).Reports_DiscrepanciesDeceasedPeopleWhoseAgeIsTooLarge;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object CustomizeDistributedCandidate() {
                return Resources.Reports_DeceasedPeopleWhoseAgeIsTooLarge;
            }
            /// <summary>
            /// ViewDistributedCandidate through ReflectDistributedCandidate return six integer
            /// limits straight from the settings: minimum and maximum marriage age, minimum and
            /// maximum parent age, and the maximum spouse and sibling age differences. Nothing here
            /// checks that a minimum is at most its maximum or that a value is non-negative.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static int ViewDistributedCandidate(object a) {
                return ((Settings)(a)).Reports_MinMarriageAge;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static int InitDistributedCandidate(object a) {
                return ((Settings)(a)).Reports_MaxMarriageAge;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static int FindDistributedCandidate(object a) {
                return ((Settings)(a)).Reports_MinParentAge;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static int UpdateDistributedCandidate(object a) {
                return ((Settings)(a)).Reports_MaxParentAge;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static int ValidateDistributedCandidate(object a) {
                return ((Settings)(a)).Reports_MaxSpouseAgeDifference;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static int ReflectDistributedCandidate(object a) {
                return ((Settings)(a)).Reports_MaxSiblingAgeDifference;
            }
            /// <summary>
            /// Reads the living-people-who-may-be-deceased switch; IncludeDistributedCandidate
            /// returns its label.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool ResetDistributedCandidate(object a) {
                return ((Settings)(a)).Reports_DiscrepanciesLivingPeopleWhoMayBeDeceased;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object IncludeDistributedCandidate() {
                return Resources.Reports_LivingPeopleWhoMayBeDeceased;
            }
            /// <summary>
            /// Reads the born-after-death switch; ConnectDistributedCandidate returns its label.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool QueryDistributedCandidate(object a) {
                return ((Settings)(a)).Reports_DiscrepanciesPeopleBornAfterTheyDied;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ConnectDistributedCandidate() {
                return Resources.Reports_PeopleBornAfterTheyDied;
            }
            /// <summary>
            /// b must already be an XName, because a cast from object does not run the implicit
            /// string-to-XName conversion, so a plain string throws InvalidCastException.
            /// SetAttributeValue adds the attribute or replaces its value, and a null c removes the
            /// attribute instead of writing an empty one.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void TestDistributedCandidate(object a, object b, object c) {
                ((XElement)(a)).SetAttributeValue((XName)(b), c);
            }
            /// <summary>
            /// Lower-cases using the current culture, so the result can depend on the culture;
            /// under Turkish culture, for example, "I" becomes a dotless i. Unlike the
            /// Convert.ToString helpers, a non-string a throws InvalidCastException and a null a
            /// throws NullReferenceException.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object DisableDistributedCandidate(object a) {
                return ((string)(a)).ToLower();
            }
            /// <summary>
            /// Reads HasPrimaryImage from a Person and returns it typed as bool, so the caller
            /// needs no cast.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool CollectDistributedCandidate(object a) {
                return ((Person)(a)).HasPrimaryImage;
            }


        }
}
