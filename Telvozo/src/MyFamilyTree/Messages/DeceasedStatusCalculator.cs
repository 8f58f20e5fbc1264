/*
 * Decides whether a Person should be treated as deceased by checking the living flag, the stated
 * age and a series of dated facts and relatives against cutoffs fixed when the calculator is
 * built. The constructor reads today's value from CalendarDateHelpers.Today, subtracts the maximum
 * age at 365.2425 units per year, and shifts that base cutoff by a separate number of years for
 * each kind of evidence. IsDeceased runs the checks in a fixed order and returns true at the first
 * one that fires. Each relation check wraps every item with the nullable number from
 * CalendarDateHelpers.GetMaxFixedDate, filters with a predicate that compares that number to its
 * cutoff, and asks Any. The nested ExpressionEvent class holds the mapping methods, and the
 * delegates built from them are cached in its static fields.
 */
using Telvozo.Dispatcher;
using Telvozo.MyFamilyTree;
using Telvozo.States;
using Telvozo.Stubs;
using Telvozo.Watchers;
using MyFamilyTree.Configurations;
using MyFamilyTree.Identifiers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MyFamilyTree.Messages
{
    internal partial class DeceasedStatusCalculator
    {
        #region private field
        /// <summary>
        /// Base cutoff: today minus the full maximum age. IncludeAttribute counts a fact dated
        /// before it. With vsize 110 this is today minus 40176.675.
        /// </summary>
        private readonly double _SingletonConnection;
        /// <summary>
        /// Cutoff for marriages of natural children: base plus row_ivk years (default 16). With
        /// vsize 110 that is 94 years back, today minus 34332.795.
        /// </summary>
        private readonly double m_RuleConnection;
        /// <summary>
        /// Cutoff for marriages of natural parents: base minus no__rule years (default 30). With
        /// vsize 110 that is 140 years back, today minus 51133.95.
        /// </summary>
        private readonly double m_IndexerConnection;
        /// <summary>
        /// Cutoff for births of natural children: base plus sizepol2 years (default 12). With vsize
        /// 110 that is 98 years back, today minus 35793.765.
        /// </summary>
        private readonly double reponseConnection;
        /// <summary>
        /// Cutoff for births of natural parents: base minus reference3_start years (default 51).
        /// With vsize 110 that is 161 years back, today minus 58804.0425.
        /// </summary>
        private readonly double m_ParserConnection;
        /// <summary>
        /// Cutoff for births of spouses: base minus remove_RES4At years (default 5). With vsize 110
        /// that is 115 years back, today minus 42002.8875.
        /// </summary>
        private readonly double _MapperConnection;
        /// <summary>
        /// Cutoff for births of natural siblings: base minus indexOf_asset5 years (default 40).
        /// With vsize 110 that is 150 years back, today minus 54786.375.
        /// </summary>
        private readonly double m_TagConnection;
        /// <summary>
        /// Maximum age in years, kept as passed and compared directly with Person.Age in
        /// FillAttribute.
        /// </summary>
        private readonly int m_ContextConnection;
        #endregion
        #region constructor
        /// <summary>
        /// Every cutoff is fixed here from the day of construction, so an instance kept across days
        /// still compares against that day. row_ivk and sizepol2 are added, which moves their
        /// cutoffs later. The other offsets are subtracted, which moves theirs earlier. No argument
        /// is range-checked, and a negative offset reverses the direction of its shift.
        /// </summary>
        public DeceasedStatusCalculator(int vsize, int row_ivk = 16, int no__rule = 30, int sizepol2 = 12, int reference3_start = 51, int remove_RES4At = 5, int indexOf_asset5 = 40)
        {
            double workParam;
            double insertSize;
            // Runs before today's value is read, so whatever it does happens before any cutoff
            // exists.
            ExcludeDistributedWatcher();
            CustomizeDistributedWatcher(this);
            workParam = ViewDistributedWatcher();
            // Converts the maximum age from years to the date scale. For vsize 110 this is 110 ×
            // 365.2425 = 40176.675.
            insertSize = 365.2425 * vsize;
            m_ContextConnection = vsize;
            _SingletonConnection = workParam - insertSize;
            // Each cutoff repeats workParam - insertSize instead of reading _SingletonConnection,
            // but the base value is the same. For example, 16 years adds 5843.88.
            m_RuleConnection = workParam - insertSize + row_ivk * 365.2425;
            m_IndexerConnection = workParam - insertSize - no__rule * 365.2425;
            reponseConnection = workParam - insertSize + sizepol2 * 365.2425;
            m_ParserConnection = workParam - insertSize - reference3_start * 365.2425;
            _MapperConnection = workParam - insertSize - remove_RES4At * 365.2425;
            m_TagConnection = workParam - insertSize - indexOf_asset5 * 365.2425;
        }

        internal static void CustomizeDistributedWatcher(object instance)
        {
        }
        #endregion
        #region private method
        /// <summary>
        /// Returns false when Age is null, so a person with no recorded age falls through to the
        /// date checks. The comparison is strict: with vsize 110, age 111 returns true and age 110
        /// returns false.
        /// </summary>
        private bool FillAttribute(Person config)
        {
            int? workAge = config.Age;
            if (workAge != null)
            {
                workAge = config.Age;
                int workAmount = m_ContextConnection;
                return workAge > workAmount;
            }
            return false;
        }
        /// <summary>
        /// True when any individual fact has a date value below the base cutoff. An empty fact list
        /// gives false, and Any stops at the first match. The closing Select back to Fact does not
        /// change the result.
        /// </summary>
        private bool RemoveAttribute(Person res)
        {
            return res.AllIndividualFacts.Select(DeceasedStatusCalculator.ExpressionEvent._RecordEvent ?? (DeceasedStatusCalculator.ExpressionEvent._RecordEvent = new Func<Fact, ProducerBridgeID<Fact, Nullable<double>>>(DeceasedStatusCalculator.ExpressionEvent.proccesorEvent.RegisterResolver))).Where(IncludeAttribute).Select(DeceasedStatusCalculator.ExpressionEvent.m_TemplateEvent ?? (DeceasedStatusCalculator.ExpressionEvent.m_TemplateEvent = new Func<ProducerBridgeID<Fact, Nullable<double>>, Fact>(DeceasedStatusCalculator.ExpressionEvent.proccesorEvent.PublishResolver))).Any();
        }
        /// <summary>
        /// Pairs each natural child with each of that child's spouse relationships. Each pair is
        /// dated by the relationship's PrimaryMarriage fact, and the result is true if any such
        /// date falls before m_RuleConnection. A child with no relationships contributes no pairs.
        /// </summary>
        private bool CancelAttribute(Person person)
        {
            return person.NaturalChildren.SelectMany(DeceasedStatusCalculator.ExpressionEvent._ObserverEvent ?? (DeceasedStatusCalculator.ExpressionEvent._ObserverEvent = new Func<Person, IEnumerable<SpouseRelationship>>(DeceasedStatusCalculator.ExpressionEvent.proccesorEvent.ExcludeResolver)), DeceasedStatusCalculator.ExpressionEvent.m_DefinitionEvent ?? (DeceasedStatusCalculator.ExpressionEvent.m_DefinitionEvent = new Func<Person, SpouseRelationship, CustomerErrorMessage<Person, SpouseRelationship>>(DeceasedStatusCalculator.ExpressionEvent.proccesorEvent.SearchResolver))).Select(DeceasedStatusCalculator.ExpressionEvent._DecoratorEvent ?? (DeceasedStatusCalculator.ExpressionEvent._DecoratorEvent = new Func<CustomerErrorMessage<Person, SpouseRelationship>, ExpressionOrderDispatcher<CustomerErrorMessage<Person, SpouseRelationship>, Nullable<double>>>(DeceasedStatusCalculator.ExpressionEvent.proccesorEvent.SortResolver))).Where(UpdateAttribute).Select(DeceasedStatusCalculator.ExpressionEvent.m_ProducerEvent ?? (DeceasedStatusCalculator.ExpressionEvent.m_ProducerEvent = new Func<ExpressionOrderDispatcher<CustomerErrorMessage<Person, SpouseRelationship>, Nullable<double>>, SpouseRelationship>(DeceasedStatusCalculator.ExpressionEvent.proccesorEvent.ManageResolver))).Any();
        }
        /// <summary>
        /// Same shape as CancelAttribute, but it walks the natural parents' spouse relationships
        /// and tests against m_IndexerConnection, the earlier 30-year-shifted cutoff by default.
        /// </summary>
        private bool CalculateAttribute(Person subject)
        {
            return subject.NaturalParents.SelectMany(DeceasedStatusCalculator.ExpressionEvent.m_PolicyEvent ?? (DeceasedStatusCalculator.ExpressionEvent.m_PolicyEvent = new Func<Person, IEnumerable<SpouseRelationship>>(DeceasedStatusCalculator.ExpressionEvent.proccesorEvent.GetResolver)), DeceasedStatusCalculator.ExpressionEvent.registryEvent ?? (DeceasedStatusCalculator.ExpressionEvent.registryEvent = new Func<Person, SpouseRelationship, InterceptorErrorMessage<Person, SpouseRelationship>>(DeceasedStatusCalculator.ExpressionEvent.proccesorEvent.CustomizeResolver))).Select(DeceasedStatusCalculator.ExpressionEvent._EventEvent ?? (DeceasedStatusCalculator.ExpressionEvent._EventEvent = new Func<InterceptorErrorMessage<Person, SpouseRelationship>, ExpressionOrderDispatcher<InterceptorErrorMessage<Person, SpouseRelationship>, Nullable<double>>>(DeceasedStatusCalculator.ExpressionEvent.proccesorEvent.VerifyResolver))).Where(CallAttribute).Select(DeceasedStatusCalculator.ExpressionEvent._ClientEvent ?? (DeceasedStatusCalculator.ExpressionEvent._ClientEvent = new Func<ExpressionOrderDispatcher<InterceptorErrorMessage<Person, SpouseRelationship>, Nullable<double>>, SpouseRelationship>(DeceasedStatusCalculator.ExpressionEvent.proccesorEvent.FlushResolver))).Any();
        }
        /// <summary>
        /// True when any natural child's birth date value is before reponseConnection. Children
        /// whose birth date gives no value are skipped by PushAttribute.
        /// </summary>
        private bool CollectAttribute(Person value)
        {
            return value.NaturalChildren.Select(DeceasedStatusCalculator.ExpressionEvent.creatorEvent ?? (DeceasedStatusCalculator.ExpressionEvent.creatorEvent = new Func<Person, StubSystem<Person, Nullable<double>>>(DeceasedStatusCalculator.ExpressionEvent.proccesorEvent.FillResolver))).Where(PushAttribute).Select(DeceasedStatusCalculator.ExpressionEvent.poolEvent ?? (DeceasedStatusCalculator.ExpressionEvent.poolEvent = new Func<StubSystem<Person, Nullable<double>>, Person>(DeceasedStatusCalculator.ExpressionEvent.proccesorEvent.RemoveResolver))).Any();
        }
        /// <summary>
        /// True when any natural parent's birth date value is before m_ParserConnection. An empty
        /// parent list yields false.
        /// </summary>
        private bool ReadAttribute(Person instance)
        {
            return instance.NaturalParents.Select(DeceasedStatusCalculator.ExpressionEvent._ValueEvent ?? (DeceasedStatusCalculator.ExpressionEvent._ValueEvent = new Func<Person, PolicyBridgeID<Person, Nullable<double>>>(DeceasedStatusCalculator.ExpressionEvent.proccesorEvent.CancelResolver))).Where(InsertAttribute).Select(DeceasedStatusCalculator.ExpressionEvent.dicEvent ?? (DeceasedStatusCalculator.ExpressionEvent.dicEvent = new Func<PolicyBridgeID<Person, Nullable<double>>, Person>(DeceasedStatusCalculator.ExpressionEvent.proccesorEvent.CalculateResolver))).Any();
        }
        /// <summary>
        /// True when any spouse's birth date value is before _MapperConnection. By default that is
        /// five years earlier than the base cutoff.
        /// </summary>
        private bool InstantiateAttribute(Person key)
        {
            return key.Spouses.Select(DeceasedStatusCalculator.ExpressionEvent.m_ListenerEvent ?? (DeceasedStatusCalculator.ExpressionEvent.m_ListenerEvent = new Func<Person, RulesErrorMessage<Person, Nullable<double>>>(DeceasedStatusCalculator.ExpressionEvent.proccesorEvent.CollectResolver))).Where(TestAttribute).Select(DeceasedStatusCalculator.ExpressionEvent._CustomerEvent ?? (DeceasedStatusCalculator.ExpressionEvent._CustomerEvent = new Func<RulesErrorMessage<Person, Nullable<double>>, Person>(DeceasedStatusCalculator.ExpressionEvent.proccesorEvent.ReadResolver))).Any();
        }
        /// <summary>
        /// True when any natural sibling's birth date value is before m_TagConnection. This is the
        /// last check IsDeceased runs.
        /// </summary>
        private bool InterruptAttribute(Person param)
        {
            return param.NaturalSiblings.Select(DeceasedStatusCalculator.ExpressionEvent.m_InterceptorEvent ?? (DeceasedStatusCalculator.ExpressionEvent.m_InterceptorEvent = new Func<Person, PredicateSystem<Person, Nullable<double>>>(DeceasedStatusCalculator.ExpressionEvent.proccesorEvent.InstantiateResolver))).Where(ListAttribute).Select(DeceasedStatusCalculator.ExpressionEvent._RulesEvent ?? (DeceasedStatusCalculator.ExpressionEvent._RulesEvent = new Func<PredicateSystem<Person, Nullable<double>>, Person>(DeceasedStatusCalculator.ExpressionEvent.proccesorEvent.InterruptResolver))).Any();
        }
        #endregion
        #region internal method
        /// <summary>
        /// Returns false only when the living flag is set and every later check fails. A person
        /// with no age and no dated facts or relatives therefore counts as alive. The cheap flag
        /// and age checks run before the collection scans, and each scan runs only if every earlier
        /// one returned false.
        /// </summary>
        internal bool IsDeceased(Person spec)
        {
            // InitDistributedWatcher yields IsLiving, so a person not flagged as living is
            // reported deceased without any further check.
            if (!InitDistributedWatcher(spec))
            {
                return true;
            }
            if (FillAttribute(spec))
            {
                return true;
            }
            if (RemoveAttribute(spec))
            {
                return true;
            }
            if (CancelAttribute(spec))
            {
                return true;
            }
            if (CalculateAttribute(spec))
            {
                return true;
            }
            if (CollectAttribute(spec))
            {
                return true;
            }
            if (ReadAttribute(spec))
            {
                return true;
            }
            if (InstantiateAttribute(spec))
            {
                return true;
            }
            // The sibling check is last, so its result becomes the answer.
            return InterruptAttribute(spec);
        }
        #endregion
        #region private predicate
        /// <summary>
        /// The value from ViewSystem is tested against null first, so facts whose date yields no
        /// number never count. Equal to the cutoff is not enough, because the comparison is strict.
        /// </summary>
        private bool IncludeAttribute(ProducerBridgeID<Fact, Nullable<double>> instance)
        {
            Nullable<double> workParam = instance.ViewSystem();
            if (workParam != null)
            {
                workParam = instance.ViewSystem();
                double reportSize = _SingletonConnection;
                return workParam < reportSize;
            }
            return false;
        }
        /// <summary>
        /// Filter for CancelAttribute. A pair whose marriage date gives no value is dropped;
        /// otherwise it passes when the value is strictly below m_RuleConnection.
        /// </summary>
        private bool UpdateAttribute(ExpressionOrderDispatcher<CustomerErrorMessage<Person, SpouseRelationship>, Nullable<double>> item)
        {
            Nullable<double> workParam = item.AddField();
            if (workParam != null)
            {
                workParam = item.AddField();
                double reportSize = m_RuleConnection;
                return workParam < reportSize;
            }
            return false;
        }
        /// <summary>
        /// Filter for CalculateAttribute, using the same null-then-strict rule against
        /// m_IndexerConnection.
        /// </summary>
        private bool CallAttribute(ExpressionOrderDispatcher<InterceptorErrorMessage<Person, SpouseRelationship>, Nullable<double>> info)
        {
            Nullable<double> workParam = info.AddField();
            if (workParam != null)
            {
                workParam = info.AddField();
                double reportSize = m_IndexerConnection;
                return workParam < reportSize;
            }
            return false;
        }
        /// <summary>
        /// Filter for CollectAttribute. It compares the child's birth value with reponseConnection,
        /// and a null value rejects the entry.
        /// </summary>
        private bool PushAttribute(StubSystem<Person, Nullable<double>> entry)
        {
            Nullable<double> workParam = entry.ConcatSystem();
            if (workParam != null)
            {
                workParam = entry.ConcatSystem();
                double reportSize = reponseConnection;
                return workParam < reportSize;
            }
            return false;
        }
        /// <summary>
        /// Filter for ReadAttribute. It compares the parent's birth value with m_ParserConnection.
        /// </summary>
        private bool InsertAttribute(PolicyBridgeID<Person, Nullable<double>> asset)
        {
            Nullable<double> workParam = asset.RateSystem();
            if (workParam != null)
            {
                workParam = asset.RateSystem();
                double reportSize = m_ParserConnection;
                return workParam < reportSize;
            }
            return false;
        }
        /// <summary>
        /// Filter for InstantiateAttribute. It compares the spouse's birth value with
        /// _MapperConnection.
        /// </summary>
        private bool TestAttribute(RulesErrorMessage<Person, Nullable<double>> info)
        {
            Nullable<double> workParam = info.DisableSystem();
            if (workParam != null)
            {
                workParam = info.DisableSystem();
                double reportSize = _MapperConnection;
                return workParam < reportSize;
            }
            return false;
        }
        /// <summary>
        /// Filter for InterruptAttribute. It compares the sibling's birth value with
        /// m_TagConnection.
        /// </summary>
        private bool ListAttribute(PredicateSystem<Person, Nullable<double>> info)
        {
            Nullable<double> workParam = info.OrderInitializer();
            if (workParam != null)
            {
                workParam = info.OrderInitializer();
                double reportSize = m_TagConnection;
                return workParam < reportSize;
            }
            return false;
        }
        #endregion
        #region internal predicate
        /// <summary>
        /// The constructor calls this first, and FillFailurePrinter makes the same call from
        /// ExpressionEvent's constructors.
        /// </summary>
        internal static void ExcludeDistributedWatcher()
        {
            ContextPublisherStub.VerifyFailureUtils();
        }
        /// <summary>
        /// Supplies the single "today" value that anchors all seven cutoffs.
        /// </summary>
        internal static double ViewDistributedWatcher()
        {
            return CalendarDateHelpers.Today();
        }
        internal static bool DestroyDistributedWatcher()
        {
            return true;
        }
        internal static bool PopDistributedWatcher()
        {
            return false;
        }
        /// <summary>
        /// Takes object but casts to Person, so a non-Person argument would throw
        /// InvalidCastException. IsDeceased always passes a Person.
        /// </summary>
        internal static bool InitDistributedWatcher(object value)
        {
            return ((Person)value).IsLiving;
        }
        #endregion
        #region nested type
        [Serializable]
        private sealed partial class ExpressionEvent
        {
            /// <summary>
            /// Single shared instance, created by the static constructor. Every cached delegate is
            /// bound to its instance methods.
            /// </summary>
            public static readonly DeceasedStatusCalculator.ExpressionEvent proccesorEvent;
            /// <summary>
            /// Each cached delegate stays null until its attribute method first runs. The ??
            /// assignment there creates it once, and later calls reuse it.
            /// </summary>
            public static Func<Fact, ProducerBridgeID<Fact, Nullable<double>>> _RecordEvent;
            public static Func<ProducerBridgeID<Fact, Nullable<double>>, Fact> m_TemplateEvent;
            public static Func<Person, IEnumerable<SpouseRelationship>> _ObserverEvent;
            public static Func<Person, SpouseRelationship, CustomerErrorMessage<Person, SpouseRelationship>> m_DefinitionEvent;
            public static Func<CustomerErrorMessage<Person, SpouseRelationship>, ExpressionOrderDispatcher<CustomerErrorMessage<Person, SpouseRelationship>, Nullable<double>>> _DecoratorEvent;
            public static Func<ExpressionOrderDispatcher<CustomerErrorMessage<Person, SpouseRelationship>, Nullable<double>>, SpouseRelationship> m_ProducerEvent;
            public static Func<Person, IEnumerable<SpouseRelationship>> m_PolicyEvent;
            public static Func<Person, SpouseRelationship, InterceptorErrorMessage<Person, SpouseRelationship>> registryEvent;
            public static Func<InterceptorErrorMessage<Person, SpouseRelationship>, ExpressionOrderDispatcher<InterceptorErrorMessage<Person, SpouseRelationship>, Nullable<double>>> _EventEvent;
            public static Func<ExpressionOrderDispatcher<InterceptorErrorMessage<Person, SpouseRelationship>, Nullable<double>>, SpouseRelationship> _ClientEvent;
            public static Func<Person, StubSystem<Person, Nullable<double>>> creatorEvent;
            public static Func<StubSystem<Person, Nullable<double>>, Person> poolEvent;
            public static Func<Person, PolicyBridgeID<Person, Nullable<double>>> _ValueEvent;
            public static Func<PolicyBridgeID<Person, Nullable<double>>, Person> dicEvent;
            public static Func<Person, RulesErrorMessage<Person, Nullable<double>>> m_ListenerEvent;
            public static Func<RulesErrorMessage<Person, Nullable<double>>, Person> _CustomerEvent;
            public static Func<Person, PredicateSystem<Person, Nullable<double>>> m_InterceptorEvent;
            public static Func<PredicateSystem<Person, Nullable<double>>, Person> _RulesEvent;

            /// <summary>
            /// FillFailurePrinter runs before the shared instance is built, and the instance
            /// constructor then calls it again.
            /// </summary>
            static ExpressionEvent()
            {
                ExpressionEvent.FillFailurePrinter();
                proccesorEvent = new DeceasedStatusCalculator.ExpressionEvent();
            }
            public ExpressionEvent()
            {
                ExpressionEvent.FillFailurePrinter();
                ExpressionEvent.PrintFailurePrinter(this);
            }

            internal static void PrintFailurePrinter(object instance)
            {
            }
            /// <summary>
            /// Dates a fact by passing its FactDate.DisplayDate to GetMaxFixedDate;
            /// IncludeAttribute compares the result with the base cutoff.
            /// </summary>
            internal ProducerBridgeID<Fact, Nullable<double>> RegisterResolver(Fact v)
            {
                return new ProducerBridgeID<Fact, Nullable<double>>(v, CalendarDateHelpers.GetMaxFixedDate(v.FactDate.DisplayDate));
            }
            /// <summary>
            /// Unwraps the fact again. RemoveAttribute only asks Any, so the unwrapped value is
            /// never inspected.
            /// </summary>
            internal Fact PublishResolver(ProducerBridgeID<Fact, Nullable<double>> ident)
            {
                return ident.CreateSystem();
            }
            /// <summary>
            /// Returns the relationships unfiltered. GetResolver does the same for parents, but
            /// each has its own delegate cache.
            /// </summary>
            internal IEnumerable<SpouseRelationship> ExcludeResolver(Person init)
            {
                return init.SpouseRelationships;
            }
            internal CustomerErrorMessage<Person, SpouseRelationship> SearchResolver(Person reference, SpouseRelationship pred)
            {
                return new CustomerErrorMessage<Person, SpouseRelationship>(reference, pred);
            }
            internal ExpressionOrderDispatcher<CustomerErrorMessage<Person, SpouseRelationship>, Nullable<double>> SortResolver(CustomerErrorMessage<Person, SpouseRelationship> spec)
            {
                // Dates the pair by the relationship's PrimaryMarriage fact, which ResetSystem
                // returns as a SpouseRelationship. UpdateAttribute then tests that value.
                return new ExpressionOrderDispatcher<CustomerErrorMessage<Person, SpouseRelationship>, Nullable<double>>(spec, CalendarDateHelpers.GetMaxFixedDate(spec.ResetSystem().PrimaryMarriage.FactDate.DisplayDate));
            }
            /// <summary>
            /// Maps a filtered pair back to its relationship. CancelAttribute discards it after
            /// Any.
            /// </summary>
            internal SpouseRelationship ManageResolver(ExpressionOrderDispatcher<CustomerErrorMessage<Person, SpouseRelationship>, Nullable<double>> init)
            {
                return init.ConnectField().ResetSystem();
            }
            internal IEnumerable<SpouseRelationship> GetResolver(Person init)
            {
                return init.SpouseRelationships;
            }
            internal InterceptorErrorMessage<Person, SpouseRelationship> CustomizeResolver(Person ident, SpouseRelationship pred)
            {
                return new InterceptorErrorMessage<Person, SpouseRelationship>(ident, pred);
            }
            internal ExpressionOrderDispatcher<InterceptorErrorMessage<Person, SpouseRelationship>, Nullable<double>> VerifyResolver(InterceptorErrorMessage<Person, SpouseRelationship> task)
            {
                // Mirrors SortResolver for the parent side, going through ValidateSystem to the
                // relationship's PrimaryMarriage date.
                return new ExpressionOrderDispatcher<InterceptorErrorMessage<Person, SpouseRelationship>, Nullable<double>>(task, CalendarDateHelpers.GetMaxFixedDate(task.ValidateSystem().PrimaryMarriage.FactDate.DisplayDate));
            }
            internal SpouseRelationship FlushResolver(ExpressionOrderDispatcher<InterceptorErrorMessage<Person, SpouseRelationship>, Nullable<double>> setup)
            {
                return setup.ConnectField().ValidateSystem();
            }
            /// <summary>
            /// Pairs a natural child with its birth date value for CollectAttribute, which compares
            /// that value with reponseConnection.
            /// </summary>
            internal StubSystem<Person, Nullable<double>> FillResolver(Person init)
            {
                // BirthDate may be null. The null then goes through GetMaxFixedDate, and the
                // predicates skip any entry with no value.
                return new StubSystem<Person, Nullable<double>>(init, CalendarDateHelpers.GetMaxFixedDate(init.BirthDate?.DisplayDate));
            }
            internal Person RemoveResolver(StubSystem<Person, Nullable<double>> first)
            {
                return first.StartSystem();
            }
            /// <summary>
            /// Pairs a natural parent with its birth date value for ReadAttribute. A missing
            /// BirthDate yields a null argument, as in FillResolver.
            /// </summary>
            internal PolicyBridgeID<Person, Nullable<double>> CancelResolver(Person reference)
            {
                return new PolicyBridgeID<Person, Nullable<double>>(reference, CalendarDateHelpers.GetMaxFixedDate(reference.BirthDate?.DisplayDate));
            }
            internal Person CalculateResolver(PolicyBridgeID<Person, Nullable<double>> instance)
            {
                return instance.WriteSystem();
            }
            /// <summary>
            /// Pairs a spouse with its birth date value for InstantiateAttribute.
            /// </summary>
            internal RulesErrorMessage<Person, Nullable<double>> CollectResolver(Person ident)
            {
                return new RulesErrorMessage<Person, Nullable<double>>(ident, CalendarDateHelpers.GetMaxFixedDate(ident.BirthDate?.DisplayDate));
            }
            internal Person ReadResolver(RulesErrorMessage<Person, Nullable<double>> item)
            {
                return item.ForgotSystem();
            }
            /// <summary>
            /// Pairs a sibling with its birth date value for InterruptAttribute.
            /// </summary>
            internal PredicateSystem<Person, Nullable<double>> InstantiateResolver(Person asset)
            {
                return new PredicateSystem<Person, Nullable<double>>(asset, CalendarDateHelpers.GetMaxFixedDate(asset.BirthDate?.DisplayDate));
            }
            internal Person InterruptResolver(PredicateSystem<Person, Nullable<double>> init)
            {
                return init.ComputeSystem();
            }
            /// <summary>
            /// Makes the same call as ExcludeDistributedWatcher, here on behalf of both
            /// ExpressionEvent constructors.
            /// </summary>
            internal static void FillFailurePrinter()
            {
                ContextPublisherStub.VerifyFailureUtils();

            }
            internal static bool PushFailurePrinter()
            {
                return true;

            }
            internal static bool RunFailurePrinter()
            {
                return false;

            }
        }
        #endregion
    }

}
