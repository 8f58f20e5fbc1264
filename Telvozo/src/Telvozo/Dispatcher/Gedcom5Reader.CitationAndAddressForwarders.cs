using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Runtime.CompilerServices;
using System.Windows.Threading;
using Microsoft.CSharp.RuntimeBinder;
using Binder = Microsoft.CSharp.RuntimeBinder.Binder;
using System.Windows;
using System.Windows.Controls;
using Telvozo.MyFamilyTree;

namespace Telvozo.Dispatcher
{
    partial class Gedcom5Reader
    {
        #region FamilyTreeUtility

        // clear a dictionary of notes
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NewDistributedPool(object a) {
            ((Dictionary<string, Note>)a).Clear();
        }

        // clear a list of candidate policies
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ReadDistributedPool(object a) {
            ((List<CandidatePolicy>)a).Clear();
        }

        /// <summary>
        /// NoInlining keeps each of these wrappers as its own call in stack traces, so a failed
        /// cast is reported inside the wrapper and not in the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MapDistributedPool(object a) {
            // The argument is passed on unchanged, so any checking or casting happens in the
            // callee.
            return PoolOrderDispatcher.LogoutList(a);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ManageDistributedPool(object a) {
            return PoolOrderDispatcher.CompareList(a);
        }

        // set the id for a custom unique id
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemoveDistributedPool(object a, object b) {
            ((CustomUniqueId)a).Id = (string)b;
        }

        // set the type for a custom unique id
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void VerifyDistributedPool(object a, object b) {
            ((CustomUniqueId)a).Type = (string)b;
        }

        // set the responsible agency of a source
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LoginDistributedPool(object a, object b) {
            ((Source)a).ResponsibleAgency = (string)b;
        }

        // retrieve the data notes for a source
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object WriteDistributedPool(object a) {
            // This returns the collection the source holds, so changes made through the returned
            // object reach the source.
            return ((Source)a).DataNotes;
        }

        // set the repository for a source citation
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CheckDistributedPool(object a, object b) {
            ((SourceRepositoryCitation)a).Repository = (string)b;
        }

        // set the media type for a call number
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RateDistributedPool(object a, SourceMediaType res) {
            ((CallNumber)a).MediaType = res;
        }

        // set the description of a place
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InstantiateDistributedPool(object a, object b) {
            ((Place)a).Description = (string)b;
        }

        // set the latitude of a place
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ForgotDistributedPool(object a, object b) {
            ((Place)a).Latitude = (string)b;
        }

        // set the longitude of a place
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CalculateDistributedPool(object a, object b) {
            ((Place)a).Longitude = (string)b;
        }

        // set the source for a citation
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InvokeDistributedPool(object a, object b) {
            ((Citation)a).Source = (string)b;
        }

        // set the page for a citation
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CountDistributedPool(object a, object b) {
            ((Citation)a).Page = (string)b;
        }

        #endregion
        #region PrimeUtility

        /// <summary>
        /// The argument is passed straight to ResolveSetter, with no cast or null check here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RegisterDistributedPool(object a) {
            ResolveSetter(a);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Quality RevertDistributedPool(object a) {
            // The Quality value comes from the callee unchanged; this wrapper adds no default.
            return global::MyFamilyTree.Messages.GedcomValueParser.ParseGedcomQualityAssessment(a);
        }

        // set the data quality for a citation

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AssetDistributedMessage(object a, Quality item) {
            ((Citation)a).Quality = item;
        }

        // retrieve the length of a String
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int PrepareDistributedMessage(object a) {
            // A null argument throws NullReferenceException, and any object that is not a string
            // throws InvalidCastException.
            return ((string)a).Length;
        }

        // set the role in event for a citation
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ChangeDistributedMessage(object a, CitationRole info) {
            ((Citation)a).RoleInEvent = info;
        }

        // does this string start with the string given?
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DefineDistributedMessage(object a, object b) {
            // The one-argument StartsWith compares with the current culture, so the result can
            // differ between machines with different culture settings. A null prefix throws
            // ArgumentNullException, and an empty prefix always matches.
            return ((string)a).StartsWith((string)b);
        }

        // does this string end with the string given?
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DeleteDistributedMessage(object a, object b) {
            // As with StartsWith, the one-argument EndsWith compares with the current culture. A
            // null suffix throws, and an empty suffix always returns true.
            return ((string)a).EndsWith((string)b);
        }

        // retrieve the length of a string
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int PatchDistributedMessage(object a) {
            // This behaves the same as the other length wrapper above. Null or a non-string
            // argument throws.
            return ((string)a).Length;
        }

        // retrieve a substring of the specified string
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object StopDistributedMessage(object a, int b, int c) {
            // c is a length, not an end index. The call throws ArgumentOutOfRangeException unless
            // 0 <= b, 0 <= c and b + c <= Length. For example, with "abcdef", b=2 and c=3 give
            // "cde", while b=4 and c=3 throw.
            return ((string)a).Substring(b, c);
        }

        // set a custom role in event for a citation
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ConcatDistributedMessage(object a, object b) {
            ((Citation)a).CustomRole = (string)b;
        }

        // set the source event for a citation
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PostDistributedMessage(object a, Telvozo.MyFamilyTree.EventType first) {
            ((Citation)a).Event = first;
        }

        // set the actual text for a citation
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CompareDistributedMessage(object a, object b) {
            ((Citation)a).Text = (string)b;
        }

        // set the date a citation refers to
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallDistributedMessage(object a, object b) {
            ((Citation)a).Date = (CustomDate)b;
        }

        // retrieve the date a citation refers to
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateDistributedMessage(object a) {
            // This may return null when no date has been set. Callers that cast the result should
            // allow for that.
            return ((Citation)a).Date;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InterruptDistributedMessage(object a, object b) {
            // Both arguments are passed on unchanged to the callee.
            global::MyFamilyTree.Messages.GedcomValueParser.OrderList(a, b);
        }

        // retrieve the text summary for a mailing address
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PublishDistributedMessage(object a) {
            // The summary is whatever the Address property builds; nothing is cached in this
            // wrapper.
            return ((Address)a).TextSummary;
        }

        // retrieve the localized text for multiple addresses
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AddDistributedMessage() {
            // The resource lookup uses the current UI culture, so the returned text is localized.
            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Gedcom_MultipleAddresses;
        }

        // are the two strings different?
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool InsertDistributedMessage(object a, object b) {
            // The string operator compares values ordinally and accepts nulls. Two nulls count as
            // equal, and null differs from "". A non-string argument still throws on the cast.
            return (string)a != (string)b;
        }

        // retrieve the phone for a mailing address
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CalcDistributedMessage(object a) {
            // A null Address throws NullReferenceException, and the cast never turns a wrong type
            // into null.
            return ((Address)a).Phone;
        }

        // set the phone for a mailing address
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void OrderDistributedMessage(object a, object b) {
            ((Address)a).Phone = (string)b;
        }

        // return the fax of the given mailing address
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CancelDistributedMessage(object a) {
            // Like the other Address getters, this only reads the property.
            return ((Address)a).Fax;
        }

        // set the fax of the given mailing address
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloneDistributedMessage(object a, object b) {
            ((Address)a).Fax = (string)b;
        }

        // return the email of the given mailing address
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object EnableDistributedMessage(object a) {
            // This reads the email stored on the address as it is.
            return ((Address)a).Email;
        }

        // set the email of the given mailing address
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RestartDistributedMessage(object a, object b) {
            ((Address)a).Email = (string)b;
        }

        // return the WWW of the given mailing address
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AwakeDistributedMessage(object a) {
            // The WWW value is returned exactly as stored.
            return ((Address)a).WWW;
        }

        // set the WWW of the given mailing address
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MoveDistributedMessage(object a, object b) {
            ((Address)a).WWW = (string)b;
        }

        // set the first line of the given mailing address
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ListDistributedMessage(object a, object b) {
            ((Address)a).Line1 = (string)b;
        }

        // For the mailing address given, set the contact name to the name given
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DestroyDistributedMessage(object a, object b) {
            ((Address)a).ContactName = (string)b;
        }

        // retrieve the first line of the given mailing address
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PopDistributedMessage(object a) {
            // This returns the first line only; Line2 and Line3 have their own getters below.
            return ((Address)a).Line1;
        }

        // set the second line of the given mailing address
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ExcludeDistributedMessage(object a, object b) {
            ((Address)a).Line2 = (string)b;
        }

        // set the third line of the given mailing address
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CustomizeDistributedMessage(object a, object b) {
            ((Address)a).Line3 = (string)b;
        }

        // set the city for a mailing address
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ViewDistributedMessage(object a, object b) {
            ((Address)a).City = (string)b;
        }

        // For the mailing address given, set the state to the name given
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitDistributedMessage(object a, object b) {
            ((Address)a).State = (string)b;
        }

        // set the postal code for a mailing address
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FindDistributedMessage(object a, object b) {
            ((Address)a).PostalCode = (string)b;
        }

        // set the country for a mailing address
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UpdateDistributedMessage(object a, object b) {
            ((Address)a).Country = (string)b;
        }

        // does this string contain the string given?
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ValidateDistributedMessage(object a, object b) {
            // Contains is an ordinal, case-sensitive comparison, unlike StartsWith and EndsWith
            // above. A null needle throws, and an empty needle always returns true.
            return ((string)a).Contains((string)b);
        }

        // split the string by the given separators
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReflectDistributedMessage(object a, object b, StringSplitOptions c) {
            // b must be a char array; null or an empty array splits on white space. With
            // RemoveEmptyEntries, "a,,b" split on ',' gives two parts, while None gives three,
            // including an empty one.
            return ((string)a).Split((char[])b, c);
        }

        // retrieve the second line of the given mailing address
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ResetDistributedMessage(object a) {
            // This reads the second line of the mailing address.
            return ((Address)a).Line2;
        }

        // retrieve the third line of the given mailing address
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object IncludeDistributedMessage(object a) {
            // This reads the third line of the mailing address.
            return ((Address)a).Line3;
        }

        // Append a line terminator to the string builder
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object QueryDistributedMessage(object a) {
            // This appends Environment.NewLine and returns the same builder, so callers can chain
            // further calls.
            return ((StringBuilder)a).AppendLine();
        }

        // Append the given string to the string builder
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConnectDistributedMessage(object a, object b) {
            // Appending a null string adds nothing. The same builder instance is returned.
            return ((StringBuilder)a).Append((string)b);
        }

        // set whether a note is a chart note
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void TestDistributedMessage(object a, bool isinfo) {
            ((Note)a).IsChartNote = isinfo;
        }

        // clear the string builder
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DisableDistributedMessage(object a) {
            // This empties the builder and keeps its capacity. The returned object is the same
            // instance, not a new builder.
            return ((StringBuilder)a).Clear();
        }

        // set the tag for a fact
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CollectDistributedMessage(object a, object b) {
            ((Fact)a).Tag = (string)b;
        }

        // set the type for a fact
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FlushDistributedMessage(object a, FactType last) {
            ((Fact)a).FactType = last;
        }

        // retrieve the tag for a fact
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SortDistributedMessage(object a) {
            // This returns the fact's tag as stored.
            return ((Fact)a).Tag;
        }

        // set the details for a fact
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void VisitDistributedMessage(object a, object b) {
            ((Fact)a).Details = (string)b;
        }

        // set the custom tag for a fact
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void GetDistributedMessage(object a, object b) {
            ((Fact)a).CustomFactTag = (string)b;
        }

        // set the date for a fact
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SearchDistributedMessage(object a, object b) {
            ((Fact)a).FactDate = (CustomDate)b;
        }

        // retrieve the date for a fact
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SetupDistributedMessage(object a) {
            // This may be null when the fact has no date.
            return ((Fact)a).FactDate;
        }

        // is this custom date a double date?
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ComputeDistributedMessage(object a) {
            // A null CustomDate throws here before IsDoubleDate is read.
            return ((CustomDate)a).IsDoubleDate;
        }

        // set the date descriptor for a custom date
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PushDistributedMessage(object a, DateDescriptor param) {
            ((CustomDate)a).DateDescriptor = param;
        }

        // retrieve the date descriptor for a custom date
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateDescriptor RunDistributedMessage(object a) {
            // DateDescriptor is returned by value, straight from the property.
            return ((CustomDate)a).DateDescriptor;
        }

        // retrieve the place details for a fact
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FillDistributedMessage(object a) {
            // This returns the place details object held by the fact, not a copy made here.
            return ((Fact)a).PlaceDetails;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PrintDistributedMessage(object a, object b) {
            // Both arguments go to PostSetter without any cast in this method.
            PostSetter(a, b);
        }

        // set the responsible agency for a fact
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SelectDistributedMessage(object a, object b) {
            ((Fact)a).ResponsibleAgency = (string)b;
        }

        // set the cause for a fact
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LogoutDistributedMessage(object a, object b) {
            ((Fact)a).Cause = (string)b;
        }

        // retrieve the citations for a fact
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SetDistributedMessage(object a) {
            // The returned citations collection belongs to the fact.
            return ((Fact)a).Citations;
        }

        // retrieve the full address for a fact
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object StartDistributedMessage(object a) {
            // This returns the fact's full address as stored.
            return ((Fact)a).FullAddress;
        }

        // retrieve the age at event for a fact
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ResolveDistributedMessage(object a) {
            // This may be null when no age was recorded.
            return ((Fact)a).AgeAtEvent;
        }

        #endregion
        #region FactUtility

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NewDistributedMessage(object a) {
            // The argument is passed on unchanged.
            RegisterSetter(a);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ReadDistributedMessage(object a) {
            // The argument is passed on unchanged.
            PublishSetter(a);
        }

        // set the person id for an age at event
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MapDistributedMessage(object a, object b) {
            ((AgeAtEvent)a).PersonId = (string)b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ManageDistributedMessage(object a, object b) {
            // Both arguments are passed on unchanged.
            FlushSetter(a, b);
        }

        // set the privacy for a fact
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemoveDistributedMessage(object a, object b) {
            ((Fact)a).Privacy = (Privacy)b;
        }

        // set the religious affiliation for a fact
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void VerifyDistributedMessage(object a, object b) {
            ((Fact)a).ReligiousAffiliation = (string)b;
        }

        // set the type for an age at event
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LoginDistributedMessage(object a, AgeAtEventType init) {
            ((AgeAtEvent)a).Type = init;
        }

        // retrieve the type for an age at event
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static AgeAtEventType WriteDistributedMessage(object a) {
            // The type is returned by value from the AgeAtEvent.
            return ((AgeAtEvent)a).Type;
        }

        // check if the regular expression matches the string given
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CheckDistributedMessage(object a, object b) {
            // a must already be a Regex instance. A null input string throws
            // ArgumentNullException.
            return ((System.Text.RegularExpressions.Regex)a).IsMatch((string)b);
        }

        // set the prefix for an age at event
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RateDistributedMessage(object a, AgeAtEventPrefix init) {
            ((AgeAtEvent)a).Prefix = init;
        }

        // find the first match of the given pattern in the string given
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InstantiateDistributedMessage(object a, object b) {
            // Note that the input comes first and the pattern second. The static Match parses the
            // pattern on each call, relying on the Regex cache. A pattern that does not parse
            // throws ArgumentException. When nothing matches, a Match whose Success is false is
            // returned, not null.
            return System.Text.RegularExpressions.Regex.Match((string)a, (string)b);
        }

        // retrieve the value of a regular expression capture
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ForgotDistributedMessage(object a) {
            // A Match or Group can be passed here, since both derive from Capture. For an
            // unsuccessful match, Value is the empty string.
            return ((System.Text.RegularExpressions.Capture)a).Value;
        }

        // replace all occurrences of a string with another string
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CalculateDistributedMessage(object a, object b, object c) {
            // This replaces every occurrence, ordinally. A null or empty old value throws, and a
            // null new value removes the matches. For example, "a-b-c" with "-" and "" gives
            // "abc".
            return ((string)a).Replace((string)b, (string)c);
        }

        // set the years for an age at event
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InvokeDistributedMessage(object a, int maxi) {
            ((AgeAtEvent)a).Years = maxi;
        }

        // set the months for an age at event
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CountDistributedMessage(object a, int lastend) {
            ((AgeAtEvent)a).Months = lastend;
        }

        // set the days for an age at event
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RegisterDistributedMessage(object a, int key) {
            ((AgeAtEvent)a).Days = key;
        }

        #endregion
        #region UniversalUtility

        // set the person id for a fact witness
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RevertDistributedMessage(object a, object b) {
            ((FactWitness)a).PersonId = (string)b;
        }

        // set the type for a fact witness
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AssetDistributedCallback(object a, FactWitnessType ident) {
            ((FactWitness)a).Type = ident;
        }
        #endregion
        #region MapUtility
        /// <summary>
        /// Get the type object by its numerical token
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RuntimeTypeHandle PrepareDistributedCallback(int token) {
            // The handle comes from the map for this token; any check on the token is left to the
            // map.
            return Telvozo.Maps.DispatcherStubMap.LoginFailureUtils(token);
        }
        /// <summary>
        /// Get a type object from a runtime type handle
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        internal static Type ChangeDistributedCallback(RuntimeTypeHandle handle) {
            // An empty handle yields null rather than throwing.
            return Type.GetTypeFromHandle(handle);
        }
        /// <summary>
        /// Create an argument info for the runtime binder
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        internal static object DefineDistributedCallback(CSharpArgumentInfoFlags info, object name) {
            // name may be null, for example for arguments that are not named.
            return CSharpArgumentInfo.Create(info, (string)name);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static LDSTempleCode DeleteDistributedCallback() {
            // The value comes straight from SearchSetter.
            return SearchSetter();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PatchDistributedCallback(CSharpBinderFlags flags, Type type, Type context) {
            // This builds a conversion binder for the dynamic-binding call sites. type is the
            // target type, and context is the type whose accessibility the binding uses.
            return Binder.Convert(flags, type, context);
        }

        #endregion
        #region ConfigUtility

        // set the person id for an association
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StopDistributedCallback(object a, object b) {
            ((Association)a).PersonId = (string)b;
        }

        // set the type for an association
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ConcatDistributedCallback(object a, object b) {
            ((Association)a).Type = (string)b;
        }

        // retrieve the citations for an association
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PostDistributedCallback(object a) {
            // The returned citations collection belongs to the association.
            return ((Association)a).Citations;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CompareDistributedCallback(object a, object b) {
            // Both arguments are passed on unchanged.
            global::MyFamilyTree.Messages.GedcomValueParser.RevertSetter(a, b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CallDistributedCallback(object a) {
            // The result comes straight from the callee.
            return Telvozo.Watchers.CalendarDateHelpers.IsSingleDay(a);
        }

        // Return the current time in UTC
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime CreateDistributedCallback() {
            // This is UTC, so values from here should not be mixed with local times without
            // converting first.
            return DateTime.UtcNow;
        }
        #endregion
        #region ConfigMethodUtility
        /// <summary>
        /// In this and the following ConfigInvocationClass wrappers, a is cast and b is cast to
        /// string, so a wrong type throws InvalidCastException before the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InterruptDistributedCallback(object a, object b) {
            ((ConfigInvocationClass)a).CountConsumer((string)b);
        }

        /// <summary>
        /// The string is passed through after the cast; null stays null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PublishDistributedCallback(object a, object b) {
            ((ConfigInvocationClass)a).ForgotConsumer((string)b);
        }

        /// <summary>
        /// The string is passed through after the cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddDistributedCallback(object a, object b) {
            ((ConfigInvocationClass)a).OrderMap((string)b);
        }

        // set the status of the configuration invocation
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InsertDistributedCallback(object a, object b) {
            ((ConfigInvocationClass)a).Status = (string)b;
        }

        /// <summary>
        /// The return value is passed back as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CalcDistributedCallback(object a) {
            return ((ConfigInvocationClass)a).MapConsumer();
        }

        /// <summary>
        /// The return value is passed back as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object OrderDistributedCallback(object a) {
            return ((ConfigInvocationClass)a).DisableConsumer();
        }

        /// <summary>
        /// The string is passed through after the cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CancelDistributedCallback(object a, object b) {
            ((ConfigInvocationClass)a).RunMap((string)b);
        }

        /// <summary>
        /// The string is passed through after the cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloneDistributedCallback(object a, object b) {
            ((ConfigInvocationClass)a).PopMap((string)b);
        }

        /// <summary>
        /// The flag is forwarded as given.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void EnableDistributedCallback(object a, bool evaluateinfo) {
            ((ConfigInvocationClass)a).ConnectMap(evaluateinfo);
        }

        /// <summary>
        /// The string is passed through after the cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RestartDistributedCallback(object a, object b) {
            ((ConfigInvocationClass)a).PrintMap((string)b);
        }
        #endregion

    }
}
