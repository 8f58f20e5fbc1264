/*
 * These nested classes inside MarriageStatistics each hold a little state in public fields (a
 * CalendarDescriptor, an ILookup, a reference value or an age) and expose small per-element
 * methods that act as selectors, filters and projections over people and spouse relationships.
 * PolicySchemaDeSerializer pairs a person with the result of AgeCalculations.GetFirstMarriage,
 * then filters on and projects from that pair. The grouping classes turn dated entries into
 * century, decade or month keys and turn each lookup key back into a NameCount label with a count.
 * The age classes test a stored age against a minimum. None of the constructors set a field, so
 * the fields must be assigned before any Proc method runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Telvozo.Authentication;
using Telvozo.Listeners;
using Telvozo.Maps;
using Telvozo.Mocks;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization;
using Telvozo.Shared;
using Telvozo.States;
using Telvozo.Watchers;
using MyFamilyTree.Exceptions;
using MyFamilyTree.Licensing;
using MyFamilyTree.Messages;
using MyFamilyTree.Workers;

namespace Telvozo.Stubs
{
    internal partial class MarriageStatistics : PropertyChangedBase
    {
        private sealed partial class PolicySchemaDeSerializer
        {
            /// <summary>
            /// Pairs the person with its first-marriage tuple in an IteratorInitializer, so that
            /// ListProc, DeleteProc and FindProc get the person and that result together.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal IteratorInitializer<Person, Tuple<Person, double, double>> TestProc(Person person)
            {
                return new(person, Telvozo.Shared.AgeCalculations.GetFirstMarriage(person));
            }

            /// <summary>
            /// Filter step: true only when the first-marriage tuple is non-null. DeleteProc and
            /// FindProc dereference TestCode() with no null check, so they must only receive items
            /// that passed here.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool ListProc(IteratorInitializer<Person, Tuple<Person, double, double>> item)
            {
                return item.TestCode() is not null;
            }

            /// <summary>
            /// Projects the tuple's Item2, its first double, out of an item that has already passed
            /// ListProc.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal double DeleteProc(IteratorInitializer<Person, Tuple<Person, double, double>> item)
            {
                return item.TestCode().Item2;
            }

            /// <summary>
            /// Combines the original person (item.p) with the tuple's Item1 person and its Item3
            /// double. Item2 is not carried into the result. TestCode() is called once for each
            /// field read.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal StrategyProcessException<Person, Person, double> FindProc(IteratorInitializer<Person, Tuple<Person, double, double>> item)
            {
                return new StrategyProcessException<Person, Person, double>(item.p, item.TestCode().Item1, item.TestCode().Item3);
            }

            /// <summary>
            /// Returns nothing and does nothing except delegate to
            /// ContextPublisherStub.VerifyFailureUtils.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void CalcFailureValue()
            {
                ContextPublisherStub.VerifyFailureUtils();
            }

            /// <summary>
            /// The obfuscator's instance hook; it reads and changes nothing.
            /// </summary>
            internal static void OrderFailureValue(object instance)
            {
            }

            /// <summary>
            /// Returns the constant true; it has no inputs and no side effects.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool AddFailureValue()
            {
                return true;
            }

            /// <summary>
            /// Returns the constant false; it has no inputs and no side effects.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool InsertFailureValue()
            {
                return false;
            }

            /// <summary>
            /// Passes the object unchanged to PrivacyVisibility.IsPersonVisible and returns its
            /// answer as is.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool CancelFailureValue(object value)
            {
                return PrivacyVisibility.IsPersonVisible(value);
            }

            /// <summary>
            /// Casts to Person and returns its Biology as an object. A non-Person argument throws
            /// InvalidCastException and null throws NullReferenceException. The result has the
            /// shape EnableFailureValue expects.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object CloneFailureValue(object value)
            {
                return ((Person)value).Biology;
            }

            /// <summary>
            /// Casts to Biology and reads Gender, so it fails the same way as CloneFailureValue on
            /// a wrong type or null.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Gender EnableFailureValue(object value)
            {
                return ((Biology)value).Gender;
            }

            /// <summary>
            /// Returns the element count of a List&lt;Person&gt;. Any other type throws on the
            /// cast, and null throws on the Count access.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static int RestartFailureValue(object value)
            {
                return ((List<Person>)value).Count;
            }

            /// <summary>
            /// True for null, for an empty string or for whitespace only. A non-string argument
            /// throws InvalidCastException.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool AwakeFailureValue(object value)
            {
                return string.IsNullOrWhiteSpace((string)value);
            }
        }

        private sealed partial class FactoryStubMap
        {
            /// <summary>
            /// The calendar used both to compute century keys in CompareProc and to format labels
            /// in LogoutProc, so keys and labels are read with the same calendar.
            /// </summary>
            public CalendarDescriptor _DefinitionDic;
            /// <summary>
            /// Groups keyed by the century tuple; LogoutProc reads the size of each group. Tuple
            /// keys compare component by component, so equal triples share a group.
            /// </summary>
            public ILookup<Tuple<int,int?,int>, AlgoPublisherStub<SpouseRelationship, Tuple<int,int?,int>>> m_DecoratorDic;

            /// <summary>
            /// Runs the static DestroyFailureValue step, then the empty instance hook. Both fields
            /// stay null until a caller assigns them.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public FactoryStubMap()
            {
                DestroyFailureValue();
                PopFailureValue(this);
            }

            internal static void PopFailureValue(object instance)
            {
            }

            /// <summary>
            /// Tags the entry with a century key computed from its date entry.d under
            /// _DefinitionDic; that key is what the entries are grouped on.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal PublisherCodeState<WriterInitializer<InvocationInitializer<Person, SpouseRelationship>, CustomDate>, Tuple<int,int?,int>> CompareProc(WriterInitializer<InvocationInitializer<Person, SpouseRelationship>, CustomDate> entry)
            {
                return new(entry, Telvozo.Watchers.CalendarDateHelpers.Century(_DefinitionDic, entry.d));
            }

            /// <summary>
            /// Only key.Item1 and key.Item2 reach the formatter, with zeros for its first two
            /// arguments. A null from the formatter becomes string.Empty, so Name is never null.
            /// Count is the size of the matching group.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal NameCount LogoutProc(Tuple<int, int?, int> key)
            {
                return new()
                {
                    Name = CalendarDateFormatter.FormatDateParts(0, 0, key.Item2, key.Item1, false, false, _DefinitionDic, true, 1) ?? string.Empty,
                    Count = m_DecoratorDic[key].Count()
                };
            }

            /// <summary>
            /// Delegates to ContextPublisherStub.VerifyFailureUtils; the constructor calls it
            /// before the instance hook.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void DestroyFailureValue()
            {
                ContextPublisherStub.VerifyFailureUtils();
            }

            /// <summary>
            /// Returns the constant true.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool MoveFailureValue()
            {
                return true;
            }

            /// <summary>
            /// Returns the constant false.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool ListFailureValue()
            {
                return false;
            }
        }

        private sealed partial class ConsumerParamWorker
        {
            /// <summary>
            /// Calendar shared by the decade bucketing in CreateProc and the label formatting in
            /// DestroyProc.
            /// </summary>
            public CalendarDescriptor _ProducerDic;
            /// <summary>
            /// Groups keyed by the decade tuple; DestroyProc counts the entries under each key.
            /// </summary>
            public ILookup<Tuple<int,int?,int>, TagAnnotationMock<SpouseRelationship, Tuple<int,int?,int>>> _PolicyDic;

            /// <summary>
            /// Same construction order as the other classes here: a static check through
            /// ViewFailureValue, then the empty hook. No field is set.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public ConsumerParamWorker()
            {
                ViewFailureValue();
                InitFailureValue(this);
            }

            internal static void InitFailureValue(object instance)
            {
            }

            /// <summary>
            /// Works like FactoryStubMap.CompareProc, but the key comes from
            /// CalendarDateHelpers.Decade rather than Century.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal PrinterErrorMessage<WriterInitializer<InvocationInitializer<Person, SpouseRelationship>, CustomDate>, Tuple<int,int?,int>> CreateProc(WriterInitializer<InvocationInitializer<Person, SpouseRelationship>, CustomDate> entry)
            {
                return new(entry, Telvozo.Watchers.CalendarDateHelpers.Decade(_ProducerDic, entry.d));
            }

            /// <summary>
            /// Builds the label from key.Item2 and key.Item1 with the same formatter arguments as
            /// LogoutProc, and uses an empty string in place of null. Count is the size of the
            /// _PolicyDic group.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal NameCount DestroyProc(Tuple<int, int?, int> key)
            {
                return new()
                {
                    Name = CalendarDateFormatter.FormatDateParts(0, 0, key.Item2, key.Item1, false, false, _ProducerDic, true, 1) ?? string.Empty,
                    Count = _PolicyDic[key].Count()
                };
            }

            /// <summary>
            /// Delegates to ContextPublisherStub.VerifyFailureUtils.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void ViewFailureValue()
            {
                ContextPublisherStub.VerifyFailureUtils();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool ExcludeFailureValue()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool CustomizeFailureValue()
            {
                return false;
            }
        }

        private sealed partial class ParserOrderDispatcher
        {
            /// <summary>
            /// Calendar that both ViewProc and AssetProc pass to the date helpers.
            /// </summary>
            public CalendarDescriptor m_RegistryDic;
            /// <summary>
            /// Groups keyed by the month label string that AssetProc produces; SelectProc counts
            /// them.
            /// </summary>
            public ILookup<string, CodeCodeState<SpouseRelationship, string>> eventDic;

            /// <summary>
            /// Calls ValidateFailureValue and then the empty hook; m_RegistryDic and eventDic stay
            /// unset.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public ParserOrderDispatcher()
            {
                ValidateFailureValue();
                ReflectFailureValue(this);
            }

            internal static void ReflectFailureValue(object instance)
            {
            }

            /// <summary>
            /// Filter step that negates HasNoSingleMonth. It is true when the helper reports that
            /// item.date has a single month under m_RegistryDic, and such items go on to AssetProc.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool ViewProc(ManagerPredicateLicense<InvocationInitializer<Person, SpouseRelationship>, CustomDate> item)
            {
                return !Telvozo.Watchers.CalendarDateHelpers.HasNoSingleMonth(m_RegistryDic, item.date);
            }

            /// <summary>
            /// Pairs the item with a month label formatted from item.date.FirstDate only. Two dates
            /// that format to the same label share one group in eventDic.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal TestAnnotationMock<ManagerPredicateLicense<InvocationInitializer<Person, SpouseRelationship>, CustomDate>, string> AssetProc(ManagerPredicateLicense<InvocationInitializer<Person, SpouseRelationship>, CustomDate> item)
            {
                return new(item, Telvozo.Authentication.CalendarDateFormatter.GetChartMonthRelativeMonthFormat(m_RegistryDic, item.date.FirstDate));
            }

            /// <summary>
            /// The label is the grouping key itself, unchanged. Count is the size of that key's
            /// group in eventDic.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal NameCount SelectProc(string name)
            {
                NameCount k = default(NameCount);

                k.Name = name;

                k.Count = eventDic[name].Count();

                return k;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void ValidateFailureValue()
            {
                // Delegates to ContextPublisherStub.VerifyFailureUtils.
                ContextPublisherStub.VerifyFailureUtils();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool FindFailureValue()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool UpdateFailureValue()
            {
                return false;
            }
        }

        private sealed partial class ClassPredicateLicense
        {
            /// <summary>
            /// The one value whose label gets the extra suffix text in StopProc.
            /// </summary>
            public int _ClientDic;
            /// <summary>
            /// Groups of ints keyed by int; StopProc reads the size of each group.
            /// </summary>
            public ILookup<int, int> _CreatorDic;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public ClassPredicateLicense()
            {
                QueryFailureValue();
                ConnectFailureValue(this);
            }

            internal static void ConnectFailureValue(object instance)
            {
            }

            /// <summary>
            /// Formats the value with the current UI culture and appends the text for resource
            /// 35492 only when the value equals _ClientDic. For example, with _ClientDic 3, value 3
            /// gives "3" plus that text and value 2 gives just "2". Count is the size of the
            /// value's group.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal NameCount StopProc(int value)
            {
                NameCount name = default(NameCount);

                name.Name = (string)CollectFailureValue(value.ToString((IFormatProvider)TestFailureValue()), value == _ClientDic ? DisableFailureValue(35492) : string.Empty);

                name.Count = _CreatorDic[value].Count();

                return name;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void QueryFailureValue()
            {
                // Delegates to ContextPublisherStub.VerifyFailureUtils.
                ContextPublisherStub.VerifyFailureUtils();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool ResetFailureValue()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool IncludeFailureValue()
            {
                return false;
            }

            /// <summary>
            /// Returns CurrentUICulture as an object. StopProc casts it back to IFormatProvider,
            /// which throws if the culture object does not implement that interface.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object TestFailureValue()
            {
                return LocalizationManager.CurrentUICulture;
            }

            /// <summary>
            /// Passes resourceId unchanged to CustomerCustomer.DeleteGenericInitializer.
            /// CollectFailureValue casts the result to string.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object DisableFailureValue(int resourceId)
            {
                return CustomerCustomer.DeleteGenericInitializer(resourceId);
            }

            /// <summary>
            /// Concatenates the two values as strings. A null operand adds nothing, but a
            /// non-string throws InvalidCastException.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object CollectFailureValue(object first, object second)
            {
                return ((string)first) + ((string)second);
            }
        }

        private sealed partial class RegistrySchemaDeSerializer
        {
            /// <summary>
            /// Captured age that ResetProc compares; it stays 0 until assigned.
            /// </summary>
            public int age;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public RegistrySchemaDeSerializer()
            {
                VisitFailureValue();
                GetFailureValue(this);
            }

            internal static void GetFailureValue(object instance)
            {
            }

            /// <summary>
            /// Inclusive test: age 18 with minimumAge 18 gives true, and age 17 gives false.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool ResetProc(int minimumAge)
            {
                return age >= minimumAge;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void VisitFailureValue()
            {
                // Delegates to ContextPublisherStub.VerifyFailureUtils.
                ContextPublisherStub.VerifyFailureUtils();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool FlushFailureValue()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool SortFailureValue()
            {
                return false;
            }
        }

        private sealed partial class PoolDic
        {
            /// <summary>
            /// Value that receives the suffix in LoginProc, the same role as
            /// ClassPredicateLicense._ClientDic.
            /// </summary>
            public int m_ValueDic;
            /// <summary>
            /// Int groups keyed by int; LoginProc counts the entries under each key.
            /// </summary>
            public ILookup<int, int> dicDic;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public PoolDic()
            {
                ComputeFailureValue();
                PushFailureValue(this);
            }

            internal static void PushFailureValue(object instance)
            {
            }

            /// <summary>
            /// Builds the label and count the same way as ClassPredicateLicense.StopProc, using
            /// this class's own static helpers and fields.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal NameCount LoginProc(int value)
            {
                NameCount name = default(NameCount);

                name.Name = (string)PrintFailureValue(value.ToString((IFormatProvider)RunFailureValue()), value == m_ValueDic ? FillFailureValue(35492) : string.Empty);

                name.Count = dicDic[value].Count();

                return name;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void ComputeFailureValue()
            {
                // Delegates to ContextPublisherStub.VerifyFailureUtils.
                ContextPublisherStub.VerifyFailureUtils();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool SearchFailureValue()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool SetupFailureValue()
            {
                return false;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object RunFailureValue()
            {
                // The UI culture, which LoginProc casts to IFormatProvider.
                return LocalizationManager.CurrentUICulture;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object FillFailureValue(int resourceId)
            {
                return CustomerCustomer.DeleteGenericInitializer(resourceId);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object PrintFailureValue(object first, object second)
            {
                // Joins the number text and the suffix, where the suffix is string.Empty unless
                // the value matched m_ValueDic.
                return ((string)first) + ((string)second);
            }
        }

        private sealed partial class ItemSystemListener
        {
            /// <summary>
            /// Captured age tested by PatchProc; it is 0 unless assigned.
            /// </summary>
            public int age;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public ItemSystemListener()
            {
                SetFailureValue();
                StartFailureValue(this);
            }

            internal static void StartFailureValue(object instance)
            {
            }

            /// <summary>
            /// Inclusive minimum check, like RegistrySchemaDeSerializer.ResetProc.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool PatchProc(int minimumAge)
            {
                return age >= minimumAge;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void SetFailureValue()
            {
                ContextPublisherStub.VerifyFailureUtils();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool SelectFailureValue()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool LogoutFailureValue()
            {
                return false;
            }
        }

        private sealed partial class ListenerDic
        {
            /// <summary>
            /// The decade that gets the single-argument label in VisitProc; every other decade gets
            /// a range label.
            /// </summary>
            public int m_CustomerDic;
            /// <summary>
            /// Nullable-int groups keyed by decade; VisitProc counts them.
            /// </summary>
            public ILookup<int, int?> m_InterceptorDic;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public ListenerDic()
            {
                ReadFailureValue();
                MapFailureValue(this);
            }

            internal static void MapFailureValue(object instance)
            {
            }

            /// <summary>
            /// When decade equals m_CustomerDic, resource 217584 is formatted with one argument.
            /// Otherwise resource 217566 is formatted with the decade start and end, so 1950 gives
            /// arguments 1950 and 1959. string.Format throws FormatException if a format string
            /// refers to more arguments than are passed.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal NameCount VisitProc(int decade)
            {
                return new()
                {
                    Name = (string)((decade == m_CustomerDic) ? (
                    VerifyFailureValue(ManageFailureValue(), RemoveFailureValue(217584), new object[] { decade })
                    ) : (
                    VerifyFailureValue(ManageFailureValue(), RemoveFailureValue(217566), new object[] { decade, decade + 9 })
                    )),
                    Count = m_InterceptorDic[decade].Count()
                };
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void ReadFailureValue()
            {
                // Delegates to ContextPublisherStub.VerifyFailureUtils.
                ContextPublisherStub.VerifyFailureUtils();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool ResolveFailureValue()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool NewFailureValue()
            {
                return false;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ManageFailureValue()
            {
                // Culture used by VerifyFailureValue to format numbers in the decade labels.
                return LocalizationManager.CurrentUICulture;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object RemoveFailureValue(int resourceId)
            {
                return CustomerCustomer.DeleteGenericInitializer(resourceId);
            }

            /// <summary>
            /// Unboxes the provider, format and argument array and calls string.Format. args must
            /// be an object[] or the cast throws.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object VerifyFailureValue(object provider, object format, object args)
            {
                return string.Format((IFormatProvider)provider, (string)format, (object[])args);
            }
        }

        private sealed partial class RulesDic
        {
            /// <summary>
            /// Nullable age, so a person whose age is unknown is represented as null.
            /// </summary>
            public int? age;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public RulesDic()
            {
                CheckFailureValue();
                RateFailureValue(this);
            }

            internal static void RateFailureValue(object instance)
            {
            }

            /// <summary>
            /// Lifted comparison: when age is null the result is false for every minimumAge, even
            /// 0, so an unknown age never meets a threshold.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool ValidateProc(int minimumAge)
            {
                return age >= minimumAge;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void CheckFailureValue()
            {
                // Delegates to ContextPublisherStub.VerifyFailureUtils.
                ContextPublisherStub.VerifyFailureUtils();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool LoginFailureValue()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool WriteFailureValue()
            {
                return false;
            }
        }

        private sealed partial class InitializerAnnotationWatcher
        {
            /// <summary>
            /// Decade given the one-argument label in ChangeProc.
            /// </summary>
            public int _SetterDic;
            /// <summary>
            /// Nullable-int groups keyed by decade; ChangeProc counts them.
            /// </summary>
            public ILookup<int, int?> _ComparatorDic;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public InitializerAnnotationWatcher()
            {
                CalculateFailureValue();
                InvokeFailureValue(this);
            }

            internal static void InvokeFailureValue(object instance)
            {
            }

            /// <summary>
            /// Same labeling rule as ListenerDic.VisitProc: the matching decade uses resource
            /// 217584 with one argument, and any other decade d uses resource 217566 with d and d +
            /// 9.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal NameCount ChangeProc(int decade)
            {
                return new()
                {
                    Name = (string)((decade == _SetterDic) ? (
                    RevertFailureValue(CountFailureValue(), RegisterFailureValue(217584), new object[] { decade })
                    ) : (
                    RevertFailureValue(CountFailureValue(), RegisterFailureValue(217566), new object[] { decade, decade + 9 })
                    )),
                    Count = _ComparatorDic[decade].Count()
                };
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void CalculateFailureValue()
            {
                // Delegates to ContextPublisherStub.VerifyFailureUtils.
                ContextPublisherStub.VerifyFailureUtils();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool InstantiateFailureValue()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool ForgotFailureValue()
            {
                return false;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object CountFailureValue()
            {
                return LocalizationManager.CurrentUICulture;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object RegisterFailureValue(int resourceId)
            {
                return CustomerCustomer.DeleteGenericInitializer(resourceId);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object RevertFailureValue(object provider, object format, object args)
            {
                // Formats with the supplied provider, and fails just as VerifyFailureValue does on
                // a wrong argument type.
                return string.Format((IFormatProvider)provider, (string)format, (object[])args);
            }
        }

        private sealed partial class PrinterDic
        {
            /// <summary>
            /// Nullable age tested by StartProc; null means no value.
            /// </summary>
            public int? age;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public PrinterDic()
            {
                // Runs the static ChangeFailureListener check and then the empty hook; age stays
                // null until assigned.
                ChangeFailureListener();
                DefineFailureListener(this);
            }

            internal static void DefineFailureListener(object instance)
            {
            }

            /// <summary>
            /// Same null handling as RulesDic.ValidateProc: a null age returns false, and otherwise
            /// the test is inclusive, so 30 against 30 is true.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool StartProc(int minimumAge)
            {
                return age >= minimumAge;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void ChangeFailureListener()
            {
                // Delegates to ContextPublisherStub.VerifyFailureUtils.
                ContextPublisherStub.VerifyFailureUtils();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool AssetFailureListener()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool PrepareFailureListener()
            {
                return false;
            }
        }
    }
}
