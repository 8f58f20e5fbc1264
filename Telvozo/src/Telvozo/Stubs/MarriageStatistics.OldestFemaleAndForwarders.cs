/*
 * Finds one record in the shared family tree data and turns it into three localized labels in the
 * static oldestFemaleWhenMarried field, or into a single question-mark label when nothing matches.
 * The search is a LINQ pipeline over FamilyTreeData.Instance.People: a filter, a projection, a
 * second filter, a descending sort on a double key, a final projection and FirstOrDefault. Each
 * stage's delegate is built once from the singleton of the nested PolicySchemaDeSerializer class
 * and cached in one of its static fields. The other internal static helpers each wrap a single
 * call, such as a resource lookup, the UI culture, string.Format, Parallel.Invoke or a
 * property-change notification, and return their result as object or as a plain value. The
 * constructor only calls SetupDistributedBase.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Telvozo.MyFamilyTree;
using MyFamilyTree.Licensing;
using MyFamilyTree.Exceptions;
using MyFamilyTree.Messages;
using MyFamilyTree.Properties;
using MyFamilyTree.Workers;
using Telvozo.Maps;
using Telvozo.Listeners;
using Telvozo.States;
using Telvozo.Mocks;
using Telvozo.Shared;
using Telvozo.MyFamilyTreeLocalization;
using Telvozo.Authentication;

namespace Telvozo.Stubs
{
    partial class MarriageStatistics : PropertyChangedBase
    {
        /// <summary>
        /// Creating an instance calls SetupDistributedBase, which runs
        /// ContextPublisherStub.VerifyFailureUtils; it sets no instance state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MarriageStatistics()
        {
            SetupDistributedBase();
        }

        /// <summary>
        /// Writes the static oldestFemaleWhenMarried field on both paths, so whichever record the
        /// last call produced is the one left in that field.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void CalculateOldestFemaleWhenMarried()
        {
            // Each delegate is built from instanceValue on first use and stored in its static
            // field, so later calls reuse it. The pipeline keeps people that pass expressionDic
            // and projects them with _ProccesorDic. It then keeps projections that pass
            // m_RecordDic, sorts them with the largest _TemplateDic value first and maps each
            // through observerDic. FirstOrDefault takes the top item, which gives null when People
            // is empty or nothing passes both filters. For example, keys 61.5 and 48.0 make the
            // 61.5 item the result.
            var person = ((FamilyTreeData)InitDistributedBase()).People
                .Where(PolicySchemaDeSerializer.expressionDic ?? (PolicySchemaDeSerializer.expressionDic = PolicySchemaDeSerializer.instanceValue.InsertProc))
                .Select(PolicySchemaDeSerializer._ProccesorDic ?? (PolicySchemaDeSerializer._ProccesorDic = PolicySchemaDeSerializer.instanceValue.TestProc))
                .Where(PolicySchemaDeSerializer.m_RecordDic ?? (PolicySchemaDeSerializer.m_RecordDic = PolicySchemaDeSerializer.instanceValue.ListProc))
                .OrderByDescending(PolicySchemaDeSerializer._TemplateDic ?? (PolicySchemaDeSerializer._TemplateDic = PolicySchemaDeSerializer.instanceValue.DeleteProc))
                .Select(PolicySchemaDeSerializer.observerDic ?? (PolicySchemaDeSerializer.observerDic = PolicySchemaDeSerializer.instanceValue.FindProc))
                .FirstOrDefault();

            PersonCount count = default(PersonCount);
            // Only Label1 is set on this path, to the question-mark text, so the statistic shows a
            // placeholder rather than an age, a name and a spouse.
            if (person == null)
            {
                count.Label1 = MyFamilyTreeLocalization.Properties.Resources.QuestionMark;
                // The record is written to oldestFemaleWhenMarried only once per path, after it is fully
                // built, so the shared field never holds a half-filled record.
                oldestFemaleWhenMarried = count;
                return;
            }

            // The age is formatted with the current UI culture into the Statistics_MarriedAtXYears
            // resource. For example, an Age of 34 fills that resource's placeholder with the
            // culture's form of 34.
            string ageText = string.Format(LocalizationManager.CurrentUICulture,
                                           MyFamilyTreeLocalization.Properties.Resources.Statistics_MarriedAtXYears, person.Age);

            // When the record has no Person, nameText is null and Label2 carries that null.
            string nameText = person.Person == null ? null : person.Person.PrimaryName.NamesSurname;

            // When IsPersonVisible rejects the spouse, the line uses the PrivateRecord text and
            // the Unknown gender form instead of the spouse's name, so nothing about that spouse
            // is shown.
            string spouseText = PrivacyVisibility.IsPersonVisible(person.Spouse) ?
                string.Format(LocalizationManager.CurrentUICulture, (string)ExcludeDistributedBase(29816),
                              DefiniteArticleText.To(person.Spouse?.Biology?.Gender ?? Gender.Unknown,
                                                        MyFamilyTreeLocalization.Properties.Resources.Definitive_To),
                              person.Spouse == null ? null : person.Spouse.PrimaryName.NamesSurname) :
                string.Format(LocalizationManager.CurrentUICulture, (string)ExcludeDistributedBase(29816),
                              DefiniteArticleText.To(Gender.Unknown, MyFamilyTreeLocalization.Properties.Resources.Definitive_To),
                              MyFamilyTreeLocalization.Properties.Resources.PrivateRecord);

            // The record is built fresh from the three texts and stored in a single assignment.
            count = default(PersonCount);
            count.Label1 = ageText;
            count.Label2 = nameText;
            count.Label3 = spouseText;
            oldestFemaleWhenMarried = count;
        }

        #region Stubs

        #region Utility functions

        /// <summary>
        /// Returns the constant true with no side effects; NoInlining keeps it as a real call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AlwaysTrue()
        {
            return true;
        }

        /// <summary>
        /// Returns the constant false with no side effects; NoInlining keeps it as a real call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AlwaysFalse()
        {
            return false;
        }

        /// <summary>
        /// Looks up a value by integer key through CustomerCustomer.DeleteGenericInitializer and
        /// returns it untyped. CalculateOldestFemaleWhenMarried casts the result for key 29816 to
        /// string and uses it as a format.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ExcludeDistributedBase(int key)
        {
            return CustomerCustomer.DeleteGenericInitializer(key);
        }

        /// <summary>
        /// Raises PropertyChanged for the given name on the target. The casts throw
        /// InvalidCastException if target is not a PropertyChangedBase or the name is not a string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CustomizeDistributedBase(object target, object propertyName)
        {
            ((PropertyChangedBase)target).OnPropertyChanged((string)propertyName);
        }

        /// <summary>
        /// Parallel.Invoke runs the actions concurrently and returns only after all of them finish.
        /// Exceptions thrown by the actions come back wrapped in an AggregateException, and the
        /// cast fails unless the argument is an Action[].
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ViewDistributedBase(object actions)
        {
            Parallel.Invoke((Action[])actions);
        }

        /// <summary>
        /// Returns the shared FamilyTreeData singleton as object, and
        /// CalculateOldestFemaleWhenMarried casts it back to reach People.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InitDistributedBase()
        {
            return FamilyTreeData.Instance;
        }

        /// <summary>
        /// Returns the question-mark resource text that stands in when a statistic has no result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FindDistributedBase()
        {
            return MyFamilyTreeLocalization.Properties.Resources.QuestionMark;
        }

        /// <summary>
        /// Returns the current UI culture, the same format provider that the label formatting uses.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object UpdateDistributedBase()
        {
            return LocalizationManager.CurrentUICulture;
        }

        /// <summary>
        /// Returns the Statistics_MarriedXTimes format resource, untyped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ValidateDistributedBase()
        {
            return MyFamilyTreeLocalization.Properties.Resources.Statistics_MarriedXTimes;
        }

        /// <summary>
        /// The argument must be a List&lt;Person&gt;; the result is its element count.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ReflectDistributedBase(object people)
        {
            return ((List<Person>)people).Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ResetDistributedBase(object provider, object format, object args)
        {
            // The third argument is passed as string.Format's params array, so each element fills
            // one placeholder in order, formatted with the given provider.
            return string.Format((IFormatProvider)provider, (string)format, (object[])args);
        }

        /// <summary>
        /// Reads the surname from a Name passed as object; a null argument throws when the property
        /// is read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object IncludeDistributedBase(object name)
        {
            return ((Name)name).NamesSurname;
        }

        /// <summary>
        /// Returns the calendar descriptor that CalendarDateFormatter currently uses, the one that
        /// CollectDistributedBase accepts.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static CalendarDescriptor QueryDistributedBase()
        {
            return CalendarDateFormatter.CurrentCalendarDescriptor;
        }

        /// <summary>
        /// ILookup.Count counts distinct keys, so this returns the number of groups, not the number
        /// of elements inside them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ConnectDistributedBase(object lookup)
        {
            return ((ILookup<Tuple<int, Nullable<int>, int>, AlgoPublisherStub<SpouseRelationship, Tuple<int, Nullable<int>, int>>>)lookup).Count;
        }

        /// <summary>
        /// Same group count as ConnectDistributedBase, for a lookup whose elements are
        /// TagAnnotationMock values instead of AlgoPublisherStub values.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int TestDistributedBase(object lookup)
        {
            return ((ILookup<Tuple<int, Nullable<int>, int>, TagAnnotationMock<SpouseRelationship, Tuple<int, Nullable<int>, int>>>)lookup).Count;
        }

        /// <summary>
        /// Recomputes the marriages-by-century statistic by calling CalculateMarriagesByCentury.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisableDistributedBase()
        {
            CalculateMarriagesByCentury();
        }

        /// <summary>
        /// Returns the month names that CalendarDateFormatter gives for the supplied calendar
        /// descriptor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CollectDistributedBase(CalendarDescriptor setup)
        {
            return CalendarDateFormatter.GetMonthNames(setup);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FlushDistributedBase()
        {
            // Returns the Statistics_MarriedAtXYears format resource, the same one used for the
            // age label.
            return MyFamilyTreeLocalization.Properties.Resources.Statistics_MarriedAtXYears;
        }

        /// <summary>
        /// Applies the same privacy check that decides whether a spouse's name may be shown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SortDistributedBase(object connection)
        {
            return PrivacyVisibility.IsPersonVisible(connection);
        }

        /// <summary>
        /// Returns the Definitive_To resource, the text that DefiniteArticleText.To combines with a
        /// gender.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object VisitDistributedBase()
        {
            return MyFamilyTreeLocalization.Properties.Resources.Definitive_To;
        }

        /// <summary>
        /// Combines a gender with the given text through DefiniteArticleText.To; the label code
        /// passes Gender.Unknown when a spouse is hidden or has no gender.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDistributedBase(Gender g, object pr)
        {
            return DefiniteArticleText.To(g, pr);
        }

        /// <summary>
        /// Returns the PrivateRecord text that replaces a hidden spouse's name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SearchDistributedBase()
        {
            return MyFamilyTreeLocalization.Properties.Resources.PrivateRecord;
        }

        /// <summary>
        /// This is the call the constructor depends on; it forwards to
        /// ContextPublisherStub.VerifyFailureUtils.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetupDistributedBase()
        {
            ContextPublisherStub.VerifyFailureUtils();
        }

        /// <summary>
        /// RuntimeHelpers.InitializeArray fills the array from the static data of the given field;
        /// the array's element type and length must match that data.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ComputeDistributedBase(object array, RuntimeFieldHandle fieldToInit)
        {
            RuntimeHelpers.InitializeArray((Array)array, fieldToInit);
        }

        #endregion

        [Serializable]
        private sealed partial class PolicySchemaDeSerializer
        {
            /// <summary>
            /// Assigned once in the static constructor; every cached delegate in this class is
            /// bound to this instance.
            /// </summary>
            public static readonly PolicySchemaDeSerializer instanceValue;

            /// <summary>
            /// These static delegate caches stay null until a call site assigns them with the ??
            /// pattern that CalculateOldestFemaleWhenMarried uses.
            /// </summary>
            public static Func<Person, bool> modelValue;
            public static Func<Person, bool> globalValue;
            public static Func<Person, bool> composerValue;
            public static Func<Person, int> wrapperValue;
            public static Func<Person, bool> _RequestValue;
            public static Func<Person, bool> _CandidateValue;
            public static Func<Person, bool> m_MethodValue;
            public static Func<Person, int> m_UtilsValue;
            public static Func<Person, IEnumerable<SpouseRelationship>> _QueueValue;

            /// <summary>
            /// This group's delegates map a Person and a SpouseRelationship to a pair, then a pair
            /// to a WriterInitializer keyed by CustomDate.
            /// </summary>
            public static Func<Person, SpouseRelationship, InvocationInitializer<Person, SpouseRelationship>> stateValue;
            public static Func<InvocationInitializer<Person, SpouseRelationship>, WriterInitializer<InvocationInitializer<Person, SpouseRelationship>, CustomDate>> paramsValue;

            public static Func<PublisherCodeState<WriterInitializer<InvocationInitializer<Person, SpouseRelationship>, CustomDate>, Tuple<int, Nullable<int>, int>>, bool> _ConfigurationValue;
            public static Func<PublisherCodeState<WriterInitializer<InvocationInitializer<Person, SpouseRelationship>, CustomDate>, Tuple<int, Nullable<int>, int>>, int> _VisitorValue;
            public static Func<PublisherCodeState<WriterInitializer<InvocationInitializer<Person, SpouseRelationship>, CustomDate>, Tuple<int, Nullable<int>, int>>, int> _PropertyValue;
            public static Func<PublisherCodeState<WriterInitializer<InvocationInitializer<Person, SpouseRelationship>, CustomDate>, Tuple<int, Nullable<int>, int>>, AlgoPublisherStub<SpouseRelationship, Tuple<int, Nullable<int>, int>>> m_MessageValue;
            public static Func<AlgoPublisherStub<SpouseRelationship, Tuple<int, Nullable<int>, int>>, Tuple<int, Nullable<int>, int>> consumerValue;

            public static Func<Person, IEnumerable<SpouseRelationship>> m_ClassValue;
            public static Func<Person, SpouseRelationship, InvocationInitializer<Person, SpouseRelationship>> resolverValue;
            public static Func<InvocationInitializer<Person, SpouseRelationship>, WriterInitializer<InvocationInitializer<Person, SpouseRelationship>, CustomDate>> descriptorValue;

            public static Func<PrinterErrorMessage<WriterInitializer<InvocationInitializer<Person, SpouseRelationship>, CustomDate>, Tuple<int, Nullable<int>, int>>, bool> m_RoleValue;
            public static Func<PrinterErrorMessage<WriterInitializer<InvocationInitializer<Person, SpouseRelationship>, CustomDate>, Tuple<int, Nullable<int>, int>>, int> m_TestsValue;
            public static Func<PrinterErrorMessage<WriterInitializer<InvocationInitializer<Person, SpouseRelationship>, CustomDate>, Tuple<int, Nullable<int>, int>>, int> exceptionValue;
            public static Func<PrinterErrorMessage<WriterInitializer<InvocationInitializer<Person, SpouseRelationship>, CustomDate>, Tuple<int, Nullable<int>, int>>, TagAnnotationMock<SpouseRelationship, Tuple<int, Nullable<int>, int>>> _TaskValue;
            public static Func<TagAnnotationMock<SpouseRelationship, Tuple<int, Nullable<int>, int>>, Tuple<int, Nullable<int>, int>> _RepositoryValue;

            public static Func<Person, IEnumerable<SpouseRelationship>> objectValue;
            public static Func<Person, SpouseRelationship, InvocationInitializer<Person, SpouseRelationship>> procValue;
            public static Func<InvocationInitializer<Person, SpouseRelationship>, ManagerPredicateLicense<InvocationInitializer<Person, SpouseRelationship>, CustomDate>> fieldDic;

            public static Func<TestAnnotationMock<ManagerPredicateLicense<InvocationInitializer<Person, SpouseRelationship>, CustomDate>, string>, bool> _SystemDic;
            public static Func<TestAnnotationMock<ManagerPredicateLicense<InvocationInitializer<Person, SpouseRelationship>, CustomDate>, string>, CodeCodeState<SpouseRelationship, string>> initializerDic;

            public static Func<CodeCodeState<SpouseRelationship, string>, string> m_PublisherDic;
            public static Func<string, bool> m_CodeDic;

            public static Func<Person, bool> _AnnotationDic;
            public static Func<Person, FactoryInitializer<Person, int>> stubDic;
            public static Func<FactoryInitializer<Person, int>, int> m_ParamDic;
            public static Func<int, int> m_BridgeDic;

            public static Func<Person, bool> m_SchemaDic;
            public static Func<Person, FactoryInitializer<Person, int>> m_ServiceDic;
            public static Func<FactoryInitializer<Person, int>, int> m_ErrorDic;
            public static Func<int, int> prototypeDic;

            public static Func<Person, bool> _PredicateDic;
            public static Func<Person, TokenizerSystem<Person, Nullable<int>>> invocationDic;
            public static Func<TokenizerSystem<Person, Nullable<int>>, bool> m_ProcessDic;
            public static Func<TokenizerSystem<Person, Nullable<int>>, Nullable<int>> _AccountDic;
            public static Func<Nullable<int>, int> m_WriterDic;

            public static Func<Person, bool> m_StructDic;
            public static Func<Person, TokenizerSystem<Person, Nullable<int>>> _TokenizerDic;
            public static Func<TokenizerSystem<Person, Nullable<int>>, bool> m_CollectionDic;
            public static Func<TokenizerSystem<Person, Nullable<int>>, Nullable<int>> _BroadcasterDic;
            public static Func<Nullable<int>, int> _ThreadDic;

            public static Func<Person, bool> _ConnectionDic;
            public static Func<Person, IteratorInitializer<Person, Tuple<Person, double, double>>> proxyDic;
            public static Func<IteratorInitializer<Person, Tuple<Person, double, double>>, bool> adapterDic;
            public static Func<IteratorInitializer<Person, Tuple<Person, double, double>>, double> filterDic;
            public static Func<IteratorInitializer<Person, Tuple<Person, double, double>>, StrategyProcessException<Person, Person, double>> _ItemDic;

            public static Func<Person, bool> m_ParameterDic;
            public static Func<Person, IteratorInitializer<Person, Tuple<Person, double, double>>> strategyDic;
            public static Func<IteratorInitializer<Person, Tuple<Person, double, double>>, bool> importerDic;
            public static Func<IteratorInitializer<Person, Tuple<Person, double, double>>, double> authenticationDic;
            public static Func<IteratorInitializer<Person, Tuple<Person, double, double>>, StrategyProcessException<Person, Person, double>> _IssuerDic;

            public static Func<Person, bool> m_GetterDic;
            public static Func<Person, IteratorInitializer<Person, Tuple<Person, double, double>>> m_FactoryDic;
            public static Func<IteratorInitializer<Person, Tuple<Person, double, double>>, bool> _AlgoDic;
            public static Func<IteratorInitializer<Person, Tuple<Person, double, double>>, double> m_DispatcherDic;
            public static Func<IteratorInitializer<Person, Tuple<Person, double, double>>, StrategyProcessException<Person, Person, double>> _IteratorDic;

            /// <summary>
            /// These five delegates are the stages of the search in
            /// CalculateOldestFemaleWhenMarried, in order: filter, projection, filter, sort key and
            /// final projection.
            /// </summary>
            public static Func<Person, bool> expressionDic;
            public static Func<Person, IteratorInitializer<Person, Tuple<Person, double, double>>> _ProccesorDic;
            public static Func<IteratorInitializer<Person, Tuple<Person, double, double>>, bool> m_RecordDic;
            public static Func<IteratorInitializer<Person, Tuple<Person, double, double>>, double> _TemplateDic;
            public static Func<IteratorInitializer<Person, Tuple<Person, double, double>>, StrategyProcessException<Person, Person, double>> observerDic;

            /// <summary>
            /// The runtime runs this static constructor once, before the class is first used.
            /// CalcFailureValue runs before instanceValue is assigned, so instanceValue is still
            /// null while that call runs.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            static PolicySchemaDeSerializer()
            {
                CalcFailureValue();
                instanceValue = new PolicySchemaDeSerializer();
            }
        }

        #endregion
    }
}
