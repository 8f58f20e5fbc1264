using System;
using System.Collections.Generic;
using System.Linq;
using Telvozo.MyFamilyTree;
using Telvozo.Listeners;
using Telvozo.Shared;

namespace Telvozo.Stubs
{
    partial class DecoratorPublisherStub : PropertyChangedBase
    {
        /// <summary>
        /// All figures are held in static fields, so every instance, including Instance, reads the
        /// same values.
        /// </summary>
        private static readonly object m_ServiceProxy;
        private static readonly object errorProxy;
        private static PersonCount _PrototypeProxy;
        private static PersonCount m_PredicateProxy;
        private static IEnumerable<NameCount> m_InvocationProxy;
        private static IEnumerable<NameCount> m_ProcessProxy;
        private static IEnumerable<NameCount> accountProxy;
        private static ClassBridge m_WriterProxy;
        private static ClassBridge structProxy;
        private static ClassBridge m_TokenizerProxy;
        private static ClassBridge m_CollectionProxy;
        private static PersonCount m_BroadcasterProxy;
        private static PersonCount m_ThreadProxy;
        private static PersonCount connectionProxy;
        private static PersonCount _ProxyProxy;
        private static DecoratorPublisherStub _AdapterProxy;

        public PersonCount MostMarriedMale
        {
            get { return _PrototypeProxy; }
        }
        public PersonCount MostMarriedFemale
        {
            get { return m_PredicateProxy; }
        }

        public IEnumerable<NameCount> MarriagesByDecade
        {
            get
            {
                // The decade list is used only when it exists and has fewer than 25 entries;
                // otherwise the other list is shown. Count() enumerates the sequence on every
                // read.
                return (m_ProcessProxy != null && m_ProcessProxy.Count() < 25) ? m_ProcessProxy : m_InvocationProxy;
            }
        }

        public IEnumerable<NameCount> MarriagesByMonth
        {
            get { return accountProxy; }
        }

        public PersonCount YoungestMaleWhenMarried
        {
            get { return m_BroadcasterProxy; }
        }
        public PersonCount YoungestFemaleWhenMarried
        {
            get { return m_ThreadProxy; }
        }
        public PersonCount OldestMaleWhenMarried
        {
            get { return connectionProxy; }
        }
        public PersonCount OldestFemaleWhenMarried
        {
            get { return _ProxyProxy; }
        }
        public IEnumerable<IEnumerable<NameCount>> AgeAtFirstMarriageCount
        {
            get
            {
                // A new two-item list is built on every read, with m_TokenizerProxy always first,
                // so consumers can rely on that position.
                return new List<ClassBridge>() { m_TokenizerProxy, m_CollectionProxy };
            }
        }
        public IEnumerable<IEnumerable<NameCount>> MarriageCount
        {
            get
            {
                // Like AgeAtFirstMarriageCount, this builds a fresh list each time, with
                // m_WriterProxy first and structProxy second.
                return new List<ClassBridge>() { m_WriterProxy, structProxy };
            }
        }

        public static DecoratorPublisherStub Instance
        {
            // Created on first access and reused afterwards. There is no locking around the
            // creation.
            get { return _AdapterProxy ?? (_AdapterProxy = new DecoratorPublisherStub()); }
        }

        internal void VerifyReader()
        {
            CustomizeDistributedBase(this, ExcludeDistributedBase(175978));
            CustomizeDistributedBase(this, ExcludeDistributedBase(176014));
            CustomizeDistributedBase(this, ExcludeDistributedBase(176052));
            CustomizeDistributedBase(this, ExcludeDistributedBase(176086));
            CustomizeDistributedBase(this, ExcludeDistributedBase(176124));
            CustomizeDistributedBase(this, ExcludeDistributedBase(176174));
            CustomizeDistributedBase(this, ExcludeDistributedBase(176228));
            CustomizeDistributedBase(this, ExcludeDistributedBase(176274));
            CustomizeDistributedBase(this, ExcludeDistributedBase(176324));
            CustomizeDistributedBase(this, ExcludeDistributedBase(176374));
        }
        internal static void FlushReader()
        {
            // Each figure is replaced with a new empty object before the builders run. The getters
            // then never return null, and a builder that finds nothing leaves an empty figure
            // instead of last run's value.
            connectionProxy = new PersonCount();
            m_BroadcasterProxy = new PersonCount();
            _PrototypeProxy = new PersonCount();
            m_TokenizerProxy = new ClassBridge();
            m_InvocationProxy = new List<NameCount>();
            _ProxyProxy = new PersonCount();
            m_PredicateProxy = new PersonCount();
            m_ThreadProxy = new PersonCount();
            m_CollectionProxy = new ClassBridge();
            m_ProcessProxy = new List<NameCount>();
            structProxy = new ClassBridge();
            accountProxy = new List<NameCount>();
            m_WriterProxy = new ClassBridge();
            // The builders are passed in this fixed order. Each one assigns its own static field,
            // so none depends on another's result.
            ViewDistributedBase(new Action[]
            {
                IncludeReader, UpdateReader, CallReader, PushReader, FillReader, RemoveReader,
                CollectReader, CalculateReader, ReadReader, InstantiateReader, InterruptReader, CheckReader
            });
        }

        static void FillReader()
        {
            // The three filters run first, then the people are sorted by count, highest first.
            // OrderByDescending is stable, so on a tie the person earliest in People wins. If
            // nobody passes the filters, FirstOrDefault gives null.
            var person = BridgeSystemListener.Instance.People
                .Where(PolicySchemaDeSerializer.instanceValue.SelectObject)
                .Where(PolicySchemaDeSerializer.instanceValue.StopObject)
                .Where(PolicySchemaDeSerializer.instanceValue.ResetObject)
                .OrderByDescending(PolicySchemaDeSerializer.instanceValue.LoginObject).FirstOrDefault();
            // With no match, the heading has no number. Otherwise the count of spouses fills the
            // format placeholder.
            var peopleLabel1 = (person == null) ? (MyFamilyTreeLocalization.LocalizationManager.GetStringWithFallBack("MostPopularHusband")) : string.Format(MyFamilyTreeLocalization.LocalizationManager.GetStringWithFallBack("MostPopularHusbandMarriages"), person.Spouses);
            // The name and relationship labels stay null when no person matched, so the screen
            // shows only the heading.
            var peopleLabel2 = (person == null) ? (null as string) : person.PrimaryName.NamesSurname;
            var nameCount = new PersonCount();
            nameCount.Label1 = peopleLabel1;
            nameCount.Label2 = peopleLabel2;
            nameCount.Label3 = (person == null) ? (null as string) : person.SpousesRelationshipText;
            // Assigned last, so the property only ever sees a fully filled PersonCount.
            _PrototypeProxy = nameCount;
        }

        static void RemoveReader()
        {
            // Same pattern as FillReader, with a different set of filters and sort key. On a tie,
            // the first match in People is kept.
            var person = BridgeSystemListener.Instance.People
                .Where(PolicySchemaDeSerializer.instanceValue.PatchObject)
                .Where(PolicySchemaDeSerializer.instanceValue.VisitObject)
                .Where(PolicySchemaDeSerializer.instanceValue.ValidateObject)
                .OrderByDescending(PolicySchemaDeSerializer.instanceValue.ChangeObject).FirstOrDefault();
            var peopleLabel1 = (person == null) ? (MyFamilyTreeLocalization.LocalizationManager.GetStringWithFallBack("MostPopularHusband")) : string.Format(MyFamilyTreeLocalization.LocalizationManager.GetStringWithFallBack("MostPopularHusbandMarriages"), person.Spouses);
            var peopleLabel2 = (person == null) ? (null as string) : person.PrimaryName.NamesSurname;
            var nameCount = new PersonCount();
            nameCount.Label1 = peopleLabel1;
            nameCount.Label2 = peopleLabel2;
            nameCount.Label3 = (person == null) ? (null as string) : person.SpousesRelationshipText;
            // Replaces the empty object that FlushReader placed here, and is only assigned once
            // all labels are set.
            m_PredicateProxy = nameCount;
        }
    }
}
