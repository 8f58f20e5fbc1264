using MyFamilyTree.Factories;
using MyFamilyTree.Filter;
using MyFamilyTree.Licensing;
using MyFamilyTree.Messages;
using MyFamilyTree.Properties;
using MyFamilyTree.Workers;
using MyFamilyTree;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using System;
using Telvozo.Authentication;
using Telvozo.Dispatcher;
using Telvozo.Listeners;
using Telvozo.Mocks;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization.Properties;
using Telvozo.MyFamilyTreeLocalization;
using Telvozo.Services;
using Telvozo.Watchers;

namespace MyFamilyTree.Serialization
{
    internal partial class WebReportExporter
    {
        private sealed partial class PageEvent
        {
            // The cached delegates over m_AttrEvent's methods, each made on first use.
            public static Func<string, string> _ItemCreator;
            public static Func<string, string> _DispatcherCreator;
            public static Func<BroadcasterPrototypeFilter<Person, Fact>, bool> _AlgoClient;
            public static Func<DatedPerson<Person, Nullable<double>>, IEnumerable<Fact>> _AttrCreator;
            public static Func<Person, VisitorSystem<Person, Nullable<double>>> _AuthenticationPool;
            public static Func<DatedPerson<Person, Nullable<double>>, IEnumerable<Fact>> _BaseCreator;
            public static Func<DatedPerson<Person, Nullable<double>>, Fact, ProccesorOrderDispatcher<DatedPerson<Person, Nullable<double>>, Fact>> _CallbackCreator;
            public static Func<ReportDataItem, string> _ClientClient;
            public static Func<Person, object> _ComparatorClient;
            public static Func<Person, bool> _ContainerCreator;
            public static Func<Person, object> _CustomerClient;
            public static Func<Person, IEnumerable<Fact>> _DecoratorClient;
            public static Func<MessageSchemaConfig<BroadcasterPrototypeFilter<Person, Fact>, CustomDate>, ReportDataItem> _ExpressionClient;
            public static Func<ProccesorOrderDispatcher<DatedPerson<Person, Nullable<double>>, Fact>, bool> _FacadeCreator;
            public static Func<ProccesorOrderDispatcher<DatedPerson<Person, Nullable<double>>, Fact>, MethodStubService<ProccesorOrderDispatcher<DatedPerson<Person, Nullable<double>>, Fact>, Nullable<double>>> _InfoCreator;
            public static Func<Person, object> _InterceptorClient;
            public static Func<Person, object> _ListenerClient;
            public static Func<Mapping<Person, Fact>, ReportDataItem> _PolicyClient;
            public static Func<SpouseRelationship, double> _PrinterClient;
            public static Func<ReportDataItem, double> _ProccesorClient;
            public static Func<Person, Fact, Mapping<Person, Fact>> _ProducerClient;
            public static Func<MyFamilyTree.Properties.TokenizerSystem<Person, int?>, bool> _ReaderCreator;
            public static Func<DatedPerson<Person, Nullable<double>>, Fact, ProccesorOrderDispatcher<DatedPerson<Person, Nullable<double>>, Fact>> _RefCreator;
            public static Func<Person, MyFamilyTree.Properties.TokenizerSystem<Person, int?>> _RegCreator;
            public static Func<Person, object> _RulesClient;
            public static Func<Person, MyFamilyTree.Properties.TokenizerSystem<Person, int?>> _SingletonCreator;
            public static Func<ReportDataItem, Tuple<int, int?, int>> _TemplateClient;
            public static Func<MethodStubService<ProccesorOrderDispatcher<DatedPerson<Person, Nullable<double>>, Fact>, Nullable<double>>, Fact> _ValCreator;
            public static Func<Person, object> _ValueClient;
            public static Func<DatedPerson<Person, Nullable<double>>, bool> configCreator;
            public static Func<Person, bool> contextCreator;
            public static Func<IGrouping<string, ReportDataItem>, object> eventClient;
            public static Func<Person, Fact, BroadcasterPrototypeFilter<Person, Fact>> factoryClient;
            public static Func<MethodStubService<ProccesorOrderDispatcher<DatedPerson<Person, Nullable<double>>, Fact>, Nullable<double>>, bool> identifierCreator;
            public static Func<VisitorSystem<Person, Nullable<double>>, ProductPredicateLicense<VisitorSystem<Person, Nullable<double>>, Nullable<double>>> issuerPool;
            public static Func<IGrouping<Person, Fact>, PersonFactsPair<Person, List<Fact>>> m_AdvisorCreator;
            public static Func<ReportDataItem, string> m_CreatorClient;
            public static Func<MethodStubService<ProccesorOrderDispatcher<DatedPerson<Person, Nullable<double>>, Fact>, Nullable<double>>, Fact> m_DatabaseCreator;
            public static Func<Person, bool> m_DefinitionClient;
            public static Func<Person, object> m_DicClient;
            public static Func<BroadcasterPrototypeFilter<Person, Fact>, bool> m_DispatcherClient;
            public static Func<Person, DatedPerson<Person, Nullable<double>>> m_ExporterCreator;
            public static Func<ProductPredicateLicense<VisitorSystem<Person, Nullable<double>>, Nullable<double>>, Person> m_FactoryPool;
            public static Func<ProductPredicateLicense<VisitorSystem<Person, Nullable<double>>, Nullable<double>>, bool> m_GetterPool;
            public static Func<Person, bool> m_ImporterPool;
            public static Func<MyFamilyTree.Properties.TokenizerSystem<Person, int?>, Person> m_IndexerCreator;
            public static Func<ProccesorOrderDispatcher<DatedPerson<Person, Nullable<double>>, Fact>, bool> m_InterpreterCreator;
            public static Func<BroadcasterPrototypeFilter<Person, Fact>, MessageSchemaConfig<BroadcasterPrototypeFilter<Person, Fact>, CustomDate>> m_IteratorClient;
            public static Func<MethodStubService<ProccesorOrderDispatcher<DatedPerson<Person, Nullable<double>>, Fact>, Nullable<double>>, bool> m_ManagerCreator;
            public static Func<MyFamilyTree.Properties.TokenizerSystem<Person, int?>, Person> m_MerchantCreator;
            public static Func<Telvozo.Stubs.GetterPublisherStub<MyFamilyTree.Identifiers.EventBridgeID<MyFamilyTree.Configurations.DecoratorSystem<WebReportExporter.CalendarItem, double>, Telvozo.MyFamilyTree.Date>, Telvozo.MyFamilyTree.Date>, bool> m_ObjectEvent;
            public static Func<DatedPerson<Person, Nullable<double>>, bool> m_PageCreator;
            public static Func<Person, Person, Telvozo.Stubs.AuthenticationPublisherStub<Person, Person>> m_ParserCreator;
            public static Func<ProccesorOrderDispatcher<DatedPerson<Person, Nullable<double>>, Fact>, MethodStubService<ProccesorOrderDispatcher<DatedPerson<Person, Nullable<double>>, Fact>, Nullable<double>>> m_ProductCreator;
            public static Func<ReportDataItem, double> m_RecordClient;
            public static Func<Person, IEnumerable<Person>> m_ReponseCreator;
            public static Func<Person, object> m_SetterClient;
            public static Func<MethodStubService<ProccesorOrderDispatcher<DatedPerson<Person, Nullable<double>>, Fact>, Nullable<double>>, Person> m_WatcherCreator;
            public static Func<MyFamilyTree.Messages.ComparatorErrorMessage<Telvozo.Stubs.AuthenticationPublisherStub<Person, Person>, Age>, bool> mapperCreator;
            public static Func<Person, DatedPerson<Person, Nullable<double>>> mockCreator;
            public static Func<IGrouping<Tuple<int, int?, int>, ReportDataItem>, IGrouping<Tuple<int, int?, int>, ReportDataItem>> observerClient;
            public static Func<ReportDataItem, double> poolClient;
            public static Func<IGrouping<string, ReportDataItem>, object> registryClient;
            public static Func<MyFamilyTree.Properties.TokenizerSystem<Person, int?>, bool> ruleCreator;
            public static Func<MethodStubService<ProccesorOrderDispatcher<DatedPerson<Person, Nullable<double>>, Fact>, Nullable<double>>, Person> serverCreator;
            public static Func<MyFamilyTree.Messages.ComparatorErrorMessage<Telvozo.Stubs.AuthenticationPublisherStub<Person, Person>, Age>, Person> tagCreator;
            public static Func<IGrouping<Person, Fact>, PersonFactsPair<Person, List<Fact>>> tokenCreator;
        }
    }
}
