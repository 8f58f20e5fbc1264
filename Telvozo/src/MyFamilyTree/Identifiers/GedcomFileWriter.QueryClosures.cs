/*
 * Supplies the predicate and projection methods that GedcomFileWriter hands to LINQ queries over
 * facts, families, children and notes, plus a test of whether a fact has any of many parts filled
 * in. CodeParamService holds stateless tests and sort-style keys. RuleOrderDispatcher,
 * SpecificationAnnotationMock and FieldAnnotationWatcher carry captured values (a person, a
 * family, a fact) so that their instance methods can act as Where and Select delegates. Every
 * query built here is lazy, so the captured fields must stay set until the result is enumerated.
 * ServiceServiceConfig combines fifteen per-part flags into one answer.
 */
using Telvozo.Maps;
using Telvozo.Mocks;
using Telvozo.MyFamilyTree;
using System.Runtime.CompilerServices;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MyFamilyTree.Identifiers
{
    internal partial class GedcomFileWriter : IDisposable
    {
        private sealed partial class CodeParamService
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool CallConsumer(Fact ident)
            {
                // True when the fact's Tag differs from the value returned by
                // DeleteGenericInitializer(53536). The comparison is a string equality test, so a
                // null Tag counts as different from any non-null value.
                return InitFailureSystem(CustomizeFailureSystem(ident), ViewFailureSystem(53536));
            }

            /// <summary>
            /// The four double-returning methods that use UpdateFailureSystem give the same result.
            /// They read FirstDate from the fact date's DisplayDate, and a missing FirstDate
            /// becomes double.MaxValue. In an ascending ordering, this places undated facts after
            /// every dated one.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal double PushConsumer(Fact info)
            {
                // Throws if the fact or its FactDate is null, or if DisplayDate is not a
                // CustomDate, because each step is a cast or a member access on the previous step.
                return ((CustomDate)UpdateFailureSystem(FindFailureSystem(info))).FirstDate ?? double.MaxValue;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal double InsertConsumer(Fact v)
            {
                // Unlike the neighbouring key methods, this one reads FirstDate from FactDate
                // itself rather than from its DisplayDate. A missing FirstDate still maps to
                // double.MaxValue.
                return ((CustomDate)FindFailureSystem(v)).FirstDate ?? double.MaxValue;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal double TestConsumer(Fact init)
            {
                return ((CustomDate)UpdateFailureSystem(FindFailureSystem(init))).FirstDate ?? double.MaxValue;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal double ListConsumer(Fact key)
            {
                return ((CustomDate)UpdateFailureSystem(FindFailureSystem(key))).FirstDate ?? double.MaxValue;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool DeleteConsumer(Fact last)
            {
                // This is the exact complement of CallConsumer, because it tests the same Tag
                // against the same looked-up value.
                return ValidateFailureSystem(CustomizeFailureSystem(last), ViewFailureSystem(53536));
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal double FindConsumer(Fact item)
            {
                return ((CustomDate)UpdateFailureSystem(FindFailureSystem(item))).FirstDate ?? double.MaxValue;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool CompareConsumer(string instance)
            {
                // Used as a Where predicate that keeps only ids containing a non-space character.
                // Null, empty and all-blank strings are dropped.
                return !ReflectFailureSystem(instance);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool LogoutConsumer(string i)
            {
                // Same test as CompareConsumer. It is cached in a separate delegate field for the
                // fact's own parent ids.
                return !ReflectFailureSystem(i);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal Fact CreateConsumer(ServiceStubMap<FamilyUnit, FamilyUnitChild, Fact> ident)
            {
                // Select projection that unpacks the fact from a family, child and fact triple.
                return ident.Fact;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal FamilyChildPair<FamilyUnit, FamilyUnitChild> DestroyConsumer(ServiceStubMap<FamilyUnit, FamilyUnitChild, Fact> param)
            {
                // Drops the fact from the triple and keeps only the family and child as a new
                // pair.
                return new FamilyChildPair<FamilyUnit, FamilyUnitChild>(param.Family, param.Child);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool ViewConsumer(Note param)
            {
                // True when the note's text is not blank. StartConsumer uses this through Any, so
                // one non-blank note is enough.
                return !ReflectFailureSystem(ResetFailureSystem(param));
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal string AssetConsumer(Note config)
            {
                return (string)ResetFailureSystem(config);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void PopFailureSystem()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool ListFailureSystem()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool DestroyFailureSystem()
            {
                return false;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object CustomizeFailureSystem(object value)
            {
                // Every static helper below takes object and casts it. A wrong runtime type raises
                // InvalidCastException, and a null argument fails on the member access.
                return ((Fact)value).Tag;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ViewFailureSystem(int info_Y)
            {
                return MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(info_Y);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool InitFailureSystem(object value, object other)
            {
                // The string operators compare by value and accept null on either side, so two
                // nulls count as equal here.
                return (string)value != (string)other;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object FindFailureSystem(object value)
            {
                return ((Fact)value).FactDate;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object UpdateFailureSystem(object value)
            {
                return ((CustomDate)value).DisplayDate;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool ValidateFailureSystem(object value, object other)
            {
                return (string)value == (string)other;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool ReflectFailureSystem(object value)
            {
                // A null value passes the cast and is reported as blank rather than throwing.
                return string.IsNullOrWhiteSpace((string)value);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ResetFailureSystem(object value)
            {
                return ((Note)value).Text;
            }
        }

        /// <summary>
        /// Captures a person so that SelectConsumer can match child entries against that person by
        /// id.
        /// </summary>
        private sealed class SerializerAnnotationMock
        {
            public Person person;

            /// <summary>
            /// Delegate cache slot. Code in this document never reads or writes it.
            /// </summary>
            public Func<KeyValuePair<string, FamilyUnitChild>, bool> m_ServerPolicy;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public SerializerAnnotationMock()
            {
                ConnectFailureSystem();
                TestFailureSystem(this);
            }

            internal static void TestFailureSystem(object instance)
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool SelectConsumer(KeyValuePair<string, FamilyUnitChild> item)
            {
                // Compares ids rather than instances, so a different Person object with the same
                // Id also matches. Throws if the entry's Child is null.
                return person.Id == item.Value.Child.Id;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void ConnectFailureSystem()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool IncludeFailureSystem()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool QueryFailureSystem()
            {
                return false;
            }
        }

        /// <summary>
        /// Captures an object carrying a multimedia list, so that StopConsumer can filter packaged
        /// files by membership in it.
        /// </summary>
        private sealed class ParamsParamWorker
        {
            public ObjectWithMultimediaItemBase m_DatabasePolicy;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public ParamsParamWorker()
            {
                FlushFailureSystem();
                SortFailureSystem(this);
            }

            internal static void SortFailureSystem(object instance)
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool StopConsumer(PackagedFile value)
            {
                // True when the file's Id appears in the captured object's Multimedia list. The
                // file must be an ObjectBase, or VisitFailureSystem's cast throws.
                return m_DatabasePolicy.Multimedia.Contains((string)VisitFailureSystem(value));
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void FlushFailureSystem()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool DisableFailureSystem()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool CollectFailureSystem()
            {
                return false;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object VisitFailureSystem(object value)
            {
                return ((ObjectBase)value).Id;
            }
        }

        /// <summary>
        /// Holds the person, the candidate family and child pairs, and the owning writer, so that
        /// its methods can run as query callbacks. All three fields must be assigned before any
        /// returned query is enumerated.
        /// </summary>
        private sealed class RuleOrderDispatcher
        {
            public Person person;

            public IEnumerable<FamilyChildPair<FamilyUnit, FamilyUnitChild>> advisorPolicy;

            public GedcomFileWriter m_MockPolicy;

            /// <summary>
            /// Lazily created delegate wrapping LoginConsumer. It is built once per dispatcher and
            /// then reused by every ResetConsumer call.
            /// </summary>
            public Func<KeyValuePair<string, FamilyUnitChild>, bool> m_ConfigPolicy;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public RuleOrderDispatcher()
            {
                // Each constructor in this document runs its static routine and then an empty
                // hook. The public fields are filled in by the creator afterwards.
                SetupFailureSystem();
                ComputeFailureSystem(this);
            }

            internal static void ComputeFailureSystem(object instance)
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal IEnumerable<FamilyChildPair<FamilyUnit, FamilyUnitChild>> ResetConsumer(FamilyUnit init)
            {
                // A new holder per call keeps each family bound to its own projection. Sharing one
                // holder across calls would let a later family overwrite an earlier, not yet
                // enumerated, query.
                SpecificationAnnotationMock closure = new SpecificationAnnotationMock();
                closure.basePolicy = init;
                // Keeps the family's children that pass LoginConsumer and pairs each with the
                // family. Nothing runs until enumeration, and person is read at that time.
                return closure.basePolicy.Children.Where<KeyValuePair<string, FamilyUnitChild>>(m_ConfigPolicy ?? (m_ConfigPolicy = LoginConsumer)).Select(closure.VisitConsumer);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool LoginConsumer(KeyValuePair<string, FamilyUnitChild> res)
            {
                // A child entry qualifies only when it is this exact person instance and its
                // GetModifier result equals the looked-up value; both conditions must hold.
                return (res.Value.Child == person) && (res.Value.GetModifier() == MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(59616));
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal IEnumerable<ServiceStubMap<FamilyUnit, FamilyUnitChild, Fact>> PatchConsumer(Fact value)
            {
                // The holder gets both this dispatcher and the fact. ValidateConsumer needs the
                // writer's comparer through facadePolicy, and ChangeConsumer needs the fact.
                FieldAnnotationWatcher closure = new FieldAnnotationWatcher();
                closure.facadePolicy = this;
                closure._RefPolicy = value;
                // Filters advisorPolicy to pairs whose family parents match the fact's parent ids,
                // then attaches the fact to each. If advisorPolicy is null, Where throws
                // ArgumentNullException when this method is called.
                return advisorPolicy.Where<FamilyChildPair<FamilyUnit, FamilyUnitChild>>(closure.ValidateConsumer).Select(closure.ChangeConsumer);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void SetupFailureSystem()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool GetFailureSystem()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool SearchFailureSystem()
            {
                return false;
            }
        }

        /// <summary>
        /// Per-call holder for one family, used by ResetConsumer's Select.
        /// </summary>
        private sealed class SpecificationAnnotationMock
        {
            public FamilyUnit basePolicy;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public SpecificationAnnotationMock()
            {
                FillFailureSystem();
                PrintFailureSystem(this);
            }

            internal static void PrintFailureSystem(object instance)
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal FamilyChildPair<FamilyUnit, FamilyUnitChild> VisitConsumer(KeyValuePair<string, FamilyUnitChild> instance)
            {
                // Pairs the captured family with the child entry's value and discards the
                // dictionary key.
                return new FamilyChildPair<FamilyUnit, FamilyUnitChild>(basePolicy, instance.Value);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void FillFailureSystem()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool PushFailureSystem()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool RunFailureSystem()
            {
                return false;
            }
        }

        /// <summary>
        /// Per-call holder pairing a fact with its dispatcher. It decides which family and child
        /// pairs belong to that fact.
        /// </summary>
        private sealed class FieldAnnotationWatcher
        {
            public Fact _RefPolicy;

            public RuleOrderDispatcher facadePolicy;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public FieldAnnotationWatcher()
            {
                SetFailureSystem();
                StartFailureSystem(this);
            }

            internal static void StartFailureSystem(object instance)
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool ValidateConsumer(FamilyChildPair<FamilyUnit, FamilyUnitChild> config)
            {
                // The comparer comes from the writer's field at call time. The dispatcher's
                // m_MockPolicy must therefore be set, and the field must hold a
                // StringCollectionComparer, or the cast below throws.
                object comparer = facadePolicy.m_MockPolicy.m_AttributeThread;
                // Husband and wife are read with ?. so a missing spouse becomes null, and the
                // blank filter then removes it. For example, a family with only a husband "I1"
                // yields just ["I1"].
                IEnumerable<string> familyParents = new List<string>()
                {
                    config.Family.Husband?.Id,
                    config.Family.Wife?.Id
                }
                .Where<string>(CodeParamService._PagePolicy ?? (CodeParamService._PagePolicy = CodeParamService._IndexerPolicy.CompareConsumer));
                // The fact's ParentId and OtherParentId go through the same blank filter before
                // the comparison. So "I1" with an empty second id becomes ["I1"] and can match the
                // one-parent family above. How the two sequences are compared (order, duplicates)
                // depends on StringCollectionComparer.
                return ((StringCollectionComparer)comparer).Equals(familyParents, new List<string>()
                {
                    _RefPolicy.ParentId,
                    _RefPolicy.OtherParentId
                }
                .Where<string>(CodeParamService.m_AttrPolicy ?? (CodeParamService.m_AttrPolicy = CodeParamService._IndexerPolicy.LogoutConsumer)));
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal ServiceStubMap<FamilyUnit, FamilyUnitChild, Fact> ChangeConsumer(FamilyChildPair<FamilyUnit, FamilyUnitChild> v)
            {
                // Builds the triple consumed later by CreateConsumer and DestroyConsumer.
                return new ServiceStubMap<FamilyUnit, FamilyUnitChild, Fact>(v.Family, v.Child, _RefPolicy);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void SetFailureSystem()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool SelectFailureSystem()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool LogoutFailureSystem()
            {
                return false;
            }
        }

        private sealed partial class ServiceServiceConfig
        {
            public Fact productPolicy;

            public GedcomFileWriter managerPolicy;

            public Person person;

            /// <summary>
            /// When true, StartConsumer returns true no matter what the fact holds.
            /// </summary>
            public bool m_WatcherPolicy;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public ServiceServiceConfig()
            {
                ReadFailureSystem();
                MapFailureSystem(this);
            }

            internal static void MapFailureSystem(object instance)
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool StartConsumer()
            {
                // Each flag marks one part of the fact as present. The string-based checks are the
                // negation of VerifyFailureSystem applied to a value taken from productPolicy.
                bool dateSet = !VerifyFailureSystem(RemoveFailureSystem(ManageFailureSystem(productPolicy)));
                // Any one of the three values reached through LoginFailureSystem is enough to set
                // linkSet. The || operator stops at the first one that passes.
                bool linkSet = !VerifyFailureSystem(WriteFailureSystem(LoginFailureSystem(productPolicy)))
                    || !VerifyFailureSystem(CheckFailureSystem(LoginFailureSystem(productPolicy)))
                    || !VerifyFailureSystem(RateFailureSystem(LoginFailureSystem(productPolicy)));
                // The number part counts as set either through its text value or through a
                // non-null NumberDetails.
                bool numberSet = !VerifyFailureSystem(InstantiateFailureSystem(productPolicy)) || productPolicy.NumberDetails.HasValue;
                bool forgotSet = !VerifyFailureSystem(ForgotFailureSystem(productPolicy));
                bool calculateSet = !VerifyFailureSystem(CalculateFailureSystem(productPolicy));
                bool invokeSet = !VerifyFailureSystem(InvokeFailureSystem(productPolicy));
                bool countSet = !VerifyFailureSystem(CountFailureSystem(productPolicy));
                // Uses the shared cached ViewConsumer delegate, so a single note with non-blank
                // text sets the flag.
                bool notesSet = ((NoteCollection)RegisterFailureSystem(productPolicy)).Notes.Any<Note>(CodeParamService.m_InfoPolicy ?? (CodeParamService.m_InfoPolicy = CodeParamService._IndexerPolicy.ViewConsumer));
                // A citation counts only when QueryConsumer finds a matching source, so citations
                // that point to absent sources leave this false.
                bool citationsSet = ((CitationCollection)RevertFailureSystem(productPolicy)).Citations.Any<Citation>(QueryConsumer);
                bool prepareSet = !VerifyFailureSystem(PrepareFailureRole(AssetFailureRole(productPolicy)));
                // ChangeFailureRole is evaluated twice, once for each role test.
                bool roleSet = DefineFailureRole(ChangeFailureRole(productPolicy)) || DeleteFailureRole(ChangeFailureRole(productPolicy));
                // Witnesses and Multimedia are enumerated directly, so either collection being
                // null would throw here.
                bool witnessesSet = productPolicy.Witnesses.Any<FactWitness>();
                bool multimediaSet = productPolicy.Multimedia.Any<string>();
                bool agesSet = false;

                // Non-family facts take their age type from a single value. Family facts instead
                // look for up to two per-person age entries in Ages.
                if (PatchFailureRole(productPolicy) != FactType.Family)
                {
                    agesSet = ConcatFailureRole(StopFailureRole(productPolicy)) != default(AgeAtEventType);
                }
                else
                {
                    // ConcatConsumer and InvokeConsumer both compare an age entry with a value
                    // derived from the captured person. They differ in the role test they apply,
                    // so person must be set for family facts.
                    AgeAtEvent firstAge = productPolicy.Ages.FirstOrDefault<AgeAtEvent>(ConcatConsumer);
                    // Only an age entry present with a Type other than the default counts as
                    // content; a missing entry leaves agesSet unchanged.
                    if (firstAge != null && firstAge.Type != default(AgeAtEventType))
                    {
                        agesSet = true;
                    }

                    AgeAtEvent secondAge = productPolicy.Ages.FirstOrDefault<AgeAtEvent>(InvokeConsumer);
                    // Same rule as the first age: only a present entry with a non-default Type
                    // sets agesSet.
                    if (secondAge != null && secondAge.Type != default(AgeAtEventType))
                    {
                        agesSet = true;
                    }
                }

                // The flags are already computed, so using | instead of || changes nothing. Any
                // single true flag, or a preset m_WatcherPolicy, makes the result true.
                return m_WatcherPolicy | dateSet | linkSet | numberSet | forgotSet | calculateSet | invokeSet | agesSet | countSet | notesSet | citationsSet | prepareSet | roleSet | witnessesSet | multimediaSet;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool QueryConsumer(Citation reference)
            {
                // The && stops before the lookup when the citation's value fails
                // VerifyFailureSystem. Otherwise the value is looked up by string in the writer's
                // source collection, which must be a DataCollection, and a non-null hit means the
                // citation counts.
                return !VerifyFailureSystem(PostFailureRole(reference)) && ((DataCollection)managerPolicy.customerThread).SourceCollection.Find((string)PostFailureRole(reference), null) != null;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool ConcatConsumer(AgeAtEvent last)
            {
                return CreateFailureRole(CompareFailureRole(last), CallFailureRole(person));
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool InvokeConsumer(AgeAtEvent key)
            {
                return InterruptFailureRole(CompareFailureRole(key), CallFailureRole(person));
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool WriteConsumer(AgeAtEvent config)
            {
                // Same test as ConcatConsumer, under a different name.
                return CreateFailureRole(CompareFailureRole(config), CallFailureRole(person));
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool EnableConsumer(AgeAtEvent v)
            {
                // Same test as InvokeConsumer, under a different name.
                return InterruptFailureRole(CompareFailureRole(v), CallFailureRole(person));
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void ReadFailureSystem()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool ResolveFailureSystem()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool NewFailureSystem()
            {
                return false;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ManageFailureSystem(object value)
            {
                // Supplies the date part that StartConsumer hands to RemoveFailureSystem for the
                // dateSet check. A null fact throws here.
                return ((Fact)value).FactDate;
            }
        }
    }
}
