/*
 * Gives Paf4Reader a set of one-statement static helpers. Each takes loosely typed object
 * arguments, casts them to a model, list, string or culture type, and then does one thing: reads
 * or writes a property, calls a method, or runs a standard string operation. The getters read
 * values from RefAnnotationMock, EventProcessException, ValAlgo, TaskStubService,
 * ParamsSystemRecord, CustomDate and ContainerInitializerAuth. The setters write strings, ints and
 * descriptors into Author, Address, Source, Repository, CallNumber, PackagedFileProperties and
 * CustomDate. None of the static helpers keeps state, and the file imposes no call order; the only
 * state is the fields of the nested ContainerInitializerAuth. Every member carries NoInlining, so
 * the JIT keeps each one as its own call.
 */
namespace Telvozo.Maps
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Runtime.CompilerServices;
    using System.Text;
    using Telvozo.MyFamilyTree;
    using Telvozo.Stubs;
    using global::MyFamilyTree.Classes;
    using global::MyFamilyTree.Properties;
    using Telvozo.MyFamilyTreeLocalization;

    internal partial class Paf4Reader
    {
        /// <summary>
        /// Casts author to Author and sets IsPrimary. An argument of any other type throws
        /// InvalidCastException, and a null author throws NullReferenceException on the assignment.
        /// Because the parameter is object, a mismatch surfaces only at run time, which holds for
        /// every helper here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CheckSupportedWatcher(object author, bool isPrimary)
        {
            ((Author)author).IsPrimary = isPrimary;
        }

        /// <summary>
        /// Returns the result of CheckVal on a RefAnnotationMock. Like the other RefAnnotationMock
        /// readers below, it accepts that class or any subclass and throws InvalidCastException for
        /// anything else.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RateSupportedWatcher(object instance) { return ((RefAnnotationMock)instance).CheckVal(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InstantiateSupportedWatcher(object instance) { return ((RefAnnotationMock)instance).Surname; }
        /// <summary>
        /// A null separator acts as an empty string and null array elements become empty, but a
        /// null array throws ArgumentNullException. For example, ", " with {"Smith", "John"} gives
        /// "Smith, John".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]

        internal static object ForgotSupportedWatcher(object separator, object values) { return string.Join((string)separator, (string[])values); }

        /// <summary>
        /// Removes leading and trailing whitespace, so "  Smith " becomes "Smith". Passing null
        /// throws NullReferenceException, because the cast lets null through and Trim is then
        /// called on it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CalculateSupportedWatcher(object text) { return ((string)text).Trim(); }

        /// <summary>
        /// Casting a null value to string succeeds, so Name can be set to null here. A non-string
        /// value throws InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InvokeSupportedWatcher(object author, object value)
        {
            ((Author)author).Name = (string)value;
        }

        /// <summary>
        /// Returns FullAddress as object, so callers must cast it back to whatever type Author
        /// declares for it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CountSupportedWatcher(object author) { return ((Author)author).FullAddress; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RegisterSupportedWatcher(object instance) { return ((RefAnnotationMock)instance).InsertVal(); }

        /// <summary>
        /// Writes Line1. PrepareSupportedVal and DefineSupportedVal below write Line2 and Line3 the
        /// same way. Each accepts a string or null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RevertSupportedWatcher(object address, object value)
        {
            ((Address)address).Line1 = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AssetSupportedVal(object instance) { return ((RefAnnotationMock)instance).DeleteVal(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PrepareSupportedVal(object address, object value)
        {
            ((Address)address).Line2 = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChangeSupportedVal(object instance) { return ((RefAnnotationMock)instance).LogoutVal(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefineSupportedVal(object address, object value)
        {
            ((Address)address).Line3 = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DeleteSupportedVal(object instance) { return ((RefAnnotationMock)instance).Country; }
        /// <summary>
        /// Writes Country on an Address; DeleteSupportedVal above reads Country from a
        /// RefAnnotationMock instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]

        internal static void PatchSupportedVal(object address, object value) { ((Address)address).Country = (string)value; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object StopSupportedVal(object instance) { return ((RefAnnotationMock)instance).Phone; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ConcatSupportedVal(object address, object value)
        {
            ((Address)address).Phone = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PostSupportedVal(object instance) { return ((RefAnnotationMock)instance).Email; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CompareSupportedVal(object address, object value)
        {
            ((Address)address).Email = (string)value;
        }

        /// <summary>
        /// Returns the AuthorCollection of a DataCollection, typed as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CallSupportedVal(object collection) { return ((DataCollection)collection).AuthorCollection; }

        /// <summary>
        /// The cast needs exactly List&lt;EventProcessException&gt;. Because generic classes are
        /// invariant, a List of a base or derived element type, or any other IList implementation,
        /// throws InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int CreateSupportedVal(object list) { return ((List<EventProcessException>)list).Count; }
        [MethodImpl(MethodImplOptions.NoInlining)]

        internal static bool InterruptSupportedVal(object instance) { return ((EventProcessException)instance).CustomizeWorker(); }
        /// <summary>
        /// Casts to ObjectBase rather than EventProcessException, so Id can be read from any
        /// ObjectBase-derived instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]

        internal static object PublishSupportedVal(object instance) { return ((ObjectBase)instance).Id; }
        [MethodImpl(MethodImplOptions.NoInlining)]

        internal static object AddSupportedVal(object instance) { return ((EventProcessException)instance).Title; }

        /// <summary>
        /// Sets Title on a Source. Publisher and Author are set the same way by OrderSupportedVal
        /// and CloneSupportedVal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InsertSupportedVal(object source, object value)
        {
            ((Source)source).Title = (string)value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]

        internal static object CalcSupportedVal(object instance) { return ((EventProcessException)instance).AddWorker(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void OrderSupportedVal(object source, object value)
        {
            ((Source)source).Publisher = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CancelSupportedVal(object instance) { return ((EventProcessException)instance).Author; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloneSupportedVal(object source, object value)
        {
            ((Source)source).Author = (string)value;
        }
        /// <summary>
        /// Returns Repository as an int with no boxing. The RestartSupportedVal setter below takes
        /// a string for SourceRepositoryCitation.Repository, so the two values are not
        /// interchangeable.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]

        internal static int EnableSupportedVal(object instance) { return ((EventProcessException)instance).Repository; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RestartSupportedVal(object citation, object value)
        {
            ((SourceRepositoryCitation)citation).Repository = (string)value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]

        internal static object AwakeSupportedVal(object instance) { return ((EventProcessException)instance).CallNumber; }

        /// <summary>
        /// Unlike the other string helpers, this one never throws on null. It is true for null, ""
        /// and "   ", and false for " a ".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MoveSupportedVal(object text) { return string.IsNullOrWhiteSpace((string)text); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ListSupportedVal(object callNumber, object value)
        {
            ((CallNumber)callNumber).Number = (string)value;
        }

        /// <summary>
        /// The same exact-type rule applies here: the list must be a List&lt;ValAlgo&gt; itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int DestroySupportedVal(object list) { return ((List<ValAlgo>)list).Count; }
        [MethodImpl(MethodImplOptions.NoInlining)]

        internal static bool PopSupportedVal(object instance) { return ((ValAlgo)instance).CompareWorker(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ExcludeSupportedVal(object instance) { return ((ValAlgo)instance).Name; }

        /// <summary>
        /// Sets Title on a Repository; ViewSupportedVal reads the Repository's FullAddress back as
        /// object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CustomizeSupportedVal(object repository, object value)
        {
            ((Repository)repository).Title = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ViewSupportedVal(object repository) { return ((Repository)repository).FullAddress; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InitSupportedVal(object instance) { return ((ValAlgo)instance).CollectWorker(); }
        [MethodImpl(MethodImplOptions.NoInlining)]

        internal static object FindSupportedVal(object instance) { return ((ValAlgo)instance).InterruptWorker(); }
        [MethodImpl(MethodImplOptions.NoInlining)]

        internal static object UpdateSupportedVal(object instance) { return ((ValAlgo)instance).UpdateWorker(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ValidateSupportedVal(object instance) { return ((ValAlgo)instance).InsertWorker(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ReflectSupportedVal(object address, object value)
        {
            ((Address)address).City = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ResetSupportedVal(object instance) { return ((ValAlgo)instance).Phone; }

        /// <summary>
        /// The list must be exactly a List&lt;TaskStubService&gt;, or the cast throws
        /// InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int IncludeSupportedVal(object list) { return ((List<TaskStubService>)list).Count; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object QuerySupportedVal(object instance) { return ((TaskStubService)instance).FileName; }
        /// <summary>
        /// Passes value through without a cast, so any type checking happens inside
        /// FileExtensionChecks. TestSupportedVal and DisableSupportedVal forward the same way.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]

        internal static bool ConnectSupportedVal(object value) { return FileExtensionChecks.IsNotExcludedExtension(value); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool TestSupportedVal(object value) { return PackagedFile.ResolveInterceptor(value); }
        [MethodImpl(MethodImplOptions.NoInlining)]

        internal static bool DisableSupportedVal(object value) { return FileExtensionChecks.IsSecondaryExtension(value); }

        /// <summary>
        /// Returns the PackagedFileProperties object that SortSupportedVal and GetSupportedVal
        /// expect as their first argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CollectSupportedVal(object file) { return ((PackagedFile)file).Properties; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FlushSupportedVal(object instance) { return ((TaskStubService)instance).Caption; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SortSupportedVal(object properties, object value)
        {
            ((PackagedFileProperties)properties).Title = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object VisitSupportedVal(object instance) { return ((TaskStubService)instance).Description; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void GetSupportedVal(object properties, object value)
        {
            ((PackagedFileProperties)properties).Description = (string)value;
        }

        /// <summary>
        /// Uppercases using the invariant culture, so the result does not depend on the current
        /// culture; for example, "i" always becomes "I", even under a Turkish culture. Null throws
        /// NullReferenceException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SearchSupportedVal(object text) { return ((string)text).ToUpperInvariant(); }

        /// <summary>
        /// Returns the string length unboxed; null throws NullReferenceException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int SetupSupportedVal(object text) { return ((string)text).Length; }

        /// <summary>
        /// Starts the ParamsSystemRecord readers (ContactName, City, State, Country, PostalCode,
        /// Email, Phone and three mapping calls). Each needs a ParamsSystemRecord and returns
        /// object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ComputeSupportedVal(object record) { return ((ParamsSystemRecord)record).ContactName; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PushSupportedVal(object address, object value)
        {
            ((Address)address).ContactName = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RunSupportedVal(object record) { return ((ParamsSystemRecord)record).ViewMapping(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FillSupportedVal(object record) { return ((ParamsSystemRecord)record).StopMapping(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PrintSupportedVal(object record) { return ((ParamsSystemRecord)record).City; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SelectSupportedVal(object record) { return ((ParamsSystemRecord)record).State; }

        /// <summary>
        /// Sets State on an Address. Like the other Address setters, a null value is stored as
        /// null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LogoutSupportedVal(object address, object value)
        {
            ((Address)address).State = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SetSupportedVal(object record) { return ((ParamsSystemRecord)record).Country; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object StartSupportedVal(object record) { return ((ParamsSystemRecord)record).PostalCode; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResolveSupportedVal(object address, object value)
        {
            ((Address)address).PostalCode = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object NewSupportedVal(object record) { return ((ParamsSystemRecord)record).Email; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReadSupportedVal(object record) { return ((ParamsSystemRecord)record).Phone; }
        [MethodImpl(MethodImplOptions.NoInlining)]

        internal static object MapSupportedVal(object record) { return ((ParamsSystemRecord)record).ForgotMapping(); }
        /// <summary>
        /// Sets the WWW member of Address from a string or null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]

        internal static void ManageSupportedVal(object address, object value) { ((Address)address).WWW = (string)value; }

        /// <summary>
        /// Reads Line2 back from an Address; WriteSupportedVal does the same for Line3.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RemoveSupportedVal(object address) { return ((Address)address).Line2; }

        /// <summary>
        /// An ordinal, case-sensitive search: "High St" contains "St" but not "st". An empty part
        /// returns true, and a null part throws ArgumentNullException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool VerifySupportedVal(object text, object part) { return ((string)text).Contains((string)part); }

        /// <summary>
        /// Null or empty separators split on whitespace. With ',' on "a,,b", None gives {"a", "",
        /// "b"}, while RemoveEmptyEntries gives {"a", "b"}. The result is a string[] returned as
        /// object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object LoginSupportedVal(object text, object separators, StringSplitOptions options) { return ((string)text).Split((char[])separators, options); }
        [MethodImpl(MethodImplOptions.NoInlining)]

        internal static object WriteSupportedVal(object address) { return ((Address)address).Line3; }

        /// <summary>
        /// Null pieces count as empty, so ("12 ", null, "High St") gives "12 High St".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CheckSupportedVal(object first, object second, object third) { return string.Concat((string)first, (string)second, (string)third); }
        [MethodImpl(MethodImplOptions.NoInlining)]

        internal static object RateSupportedVal(object value) { return CustomizeParameter(value); }

        /// <summary>
        /// Returns the DateDescriptor itself rather than object, and InvokeSupportedVal takes it
        /// the same way.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateDescriptor InstantiateSupportedVal(object date) { return ((CustomDate)date).DateDescriptor; }
        /// <summary>
        /// Hands the value uncast to GedcomDateFormatter.Write, so any type checks happen there.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]

        internal static object ForgotSupportedVal(object value) { return GedcomDateFormatter.Write(value); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CalculateSupportedVal(object date) { return ((CustomDate)date).Text; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InvokeSupportedVal(object date, DateDescriptor descriptor)
        {
            ((CustomDate)date).DateDescriptor = descriptor;
        }

        /// <summary>
        /// Takes no argument and reads LocalizationManager.CurrentUICulture on every call, so the
        /// result follows later changes to it. RegisterSupportedVal needs this value to be a
        /// CultureInfo.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CountSupportedVal() { return LocalizationManager.CurrentUICulture; }
        [MethodImpl(MethodImplOptions.NoInlining)]

        internal static object RegisterSupportedVal(object culture) { return ((CultureInfo)culture).TextInfo; }

        /// <summary>
        /// Lowercases with the invariant culture. This matters before ToTitleCase, which leaves
        /// all-uppercase words unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RevertSupportedVal(object text) { return ((string)text).ToLowerInvariant(); }

        /// <summary>
        /// Capitalises the first letter of each word and lowercases the rest, using the culture's
        /// rules. Words that are entirely uppercase are left as they are, so "SMITH" stays "SMITH",
        /// while "smith" becomes "Smith".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AssetSupportedCreator(object textInfo, object text) { return ((TextInfo)textInfo).ToTitleCase((string)text); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PrepareSupportedCreator(object date, object value)
        {
            ((CustomDate)date).Text = (string)value;
        }

        /// <summary>
        /// Reads StartMonth, while the setter below writes EndMonth. Nothing here keeps the two
        /// months, or StartEra and EndEra, in step.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ChangeSupportedCreator(object date) { return ((CustomDate)date).StartMonth; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefineSupportedCreator(object date, int endMonth)
        {
            ((CustomDate)date).EndMonth = endMonth;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int DeleteSupportedCreator(object date) { return ((CustomDate)date).StartEra; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PatchSupportedCreator(object date, int endEra)
        {
            ((CustomDate)date).EndEra = endEra;
        }

        /// <summary>
        /// These readers cast to the nested ContainerInitializerAuth and return its Text, Year, Day
        /// and Month. Year, Day and Month are plain ints that are 0 until set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object StopSupportedCreator(object instance) { return ((ContainerInitializerAuth)instance).Text; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ConcatSupportedCreator(object instance) { return ((ContainerInitializerAuth)instance).Year; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int PostSupportedCreator(object instance) { return ((ContainerInitializerAuth)instance).Day; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int CompareSupportedCreator(object instance) { return ((ContainerInitializerAuth)instance).Month; }

        /// <summary>
        /// Writes StartMonth as given; no range check is made, so 0 or 13 is stored unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallSupportedCreator(object date, int startMonth)
        {
            ((CustomDate)date).StartMonth = startMonth;
        }

        /// <summary>
        /// Reads the value stored by GetVal. InterruptSupportedCreator and PublishSupportedCreator
        /// read the values stored by FlushVal and CancelVal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int CreateSupportedCreator(object instance) { return ((ContainerInitializerAuth)instance).ManageVal(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int InterruptSupportedCreator(object instance) { return ((ContainerInitializerAuth)instance).VerifyVal(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int PublishSupportedCreator(object instance) { return ((ContainerInitializerAuth)instance).RemoveVal(); }

        /// <summary>
        /// Formats two arguments: "{0}/{1}" with 3 and 1850 gives "3/1850". A placeholder such as
        /// {2} throws FormatException, and a null format throws ArgumentNullException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AddSupportedCreator(object format, object arg0, object arg1) { return string.Format((string)format, arg0, arg1); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InsertSupportedCreator(object date, int startEra)
        {
            ((CustomDate)date).StartEra = startEra;
        }

        /// <summary>
        /// Returns the int from RevertMapping on a TaskStubService. The two ReaderAlgo helpers
        /// below forward to RemoveStatus and IncludeStatus the same way.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int CalcSupportedCreator(object instance) { return ((TaskStubService)instance).RevertMapping(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int OrderSupportedCreator(object instance) { return ((ReaderAlgo)instance).RemoveStatus(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CancelSupportedCreator(object instance) { return ((ReaderAlgo)instance).IncludeStatus(); }

        /// <summary>
        /// Append returns the same StringBuilder instance, so the result can be chained. Null text
        /// appends nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CloneSupportedCreator(object builder, object text) { return ((StringBuilder)builder).Append((string)text); }

        /// <summary>
        /// Calls ContextPublisherStub.VerifyFailureUtils with no arguments and returns nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void EnableSupportedCreator() { ContextPublisherStub.VerifyFailureUtils(); }

        private partial class ContainerInitializerAuth
        {
            /// <summary>
            /// ContainerInitializerAuth holds plain mutable state: the Year, Month and Day
            /// properties, and three get/set method pairs over int fields. None of them validates
            /// input, and a new instance reads 0 throughout. Because the class is private and
            /// nested, its public members can be reached only from Paf4Reader code.
            /// </summary>
            private int _PublisherAlgo;
            private int m_CodeAlgo;
            private int m_AnnotationAlgo;
            private int stubAlgo;
            private int _ParamAlgo;
            private int _BridgeAlgo;
            private bool m_SchemaAlgo;
            private string serviceAlgo;

            /// <summary>
            /// Year stores whatever it is given, including negative values.
            /// </summary>
            public int Year
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return _PublisherAlgo; }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set { _PublisherAlgo = value; }
            }

            public int Month
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return m_CodeAlgo; }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set { m_CodeAlgo = value; }
            }

            public int Day
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return m_AnnotationAlgo; }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set { m_AnnotationAlgo = value; }
            }

            /// <summary>
            /// ManageVal returns the value last passed to GetVal, or 0 if GetVal was never called.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public int ManageVal() { return stubAlgo; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void GetVal(int value) { stubAlgo = value; }

            /// <summary>
            /// VerifyVal returns the value last passed to FlushVal.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public int VerifyVal() { return _ParamAlgo; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void FlushVal(int value) { _ParamAlgo = value; }

            /// <summary>
            /// RemoveVal returns the value last passed to CancelVal. Each of these three pairs owns
            /// its own field.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public int RemoveVal() { return _BridgeAlgo; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void CancelVal(int value) { _BridgeAlgo = value; }
        }
    }
}
