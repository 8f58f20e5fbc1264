using System;
using System.Buffers;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Telvozo.Maps
{
    internal partial class ReponseService
    {
        // The import state: the open file, its record tables (one list per record type, in file
        // order) and the maps from a record's 1-based row number to the id of the object made
        // from it. The readers in ReponseService.cs fill the lists; the passes in .2 and .3 read
        // them.
        private static object m_ParserService;
        private static object m_ProductService;
        private static string facadeService;
        private static Stream watcherService;
        private static BinaryReader _ValService;
        private static long tokenService;
        private static Encoding _ManagerService;
        private static ArrayPool<byte> _MappingService;
        private static StringBuilder _StatusService;
        private static List<TestsCodeWatcher> _MapperService;
        private static List<PoolAlgo> tagService;
        private static List<AlgoSchemaDeSerializer> containerService;
        private static List<HelperOrderDispatcher> _ExporterService;
        private static List<EventProcessException> _PageService;
        private static List<ValAlgo> attrService;
        private static List<GlobalAlgo> _CallbackService;
        private static List<MethodPredicateLicense> _InterpreterService;
        private static List<ExceptionAlgo> infoService;
        private static List<ParamsSystemRecord> _IdentifierService;
        private static List<TaskStubService> _ServerService;
        private static IEnumerable<string> _SerializerService;
        private static Dictionary<int, string> m_ConfigService;
        private static Dictionary<int, string> advisorService;
        private static Dictionary<int, string> _MockService;
        private static Dictionary<int, string> baseService;
        private static Dictionary<string, string> _RefService;

        /// <summary>
        /// A source record (479 bytes).
        /// </summary>
        private class EventProcessException
        {
            private bool m_ArchivedAlgo;
            private string m_PublishingAlgo;
            private int m_NoteAlgo;
            private int m_MultimediaAlgo;
            public string Author { get; set; }
            public string Title { get; set; }
            public string CallNumber { get; set; }
            public int Repository { get; set; }
            public bool CustomizeWorker() => m_ArchivedAlgo;
            public void VerifyWorker(bool value) => m_ArchivedAlgo = value;
            public string AddWorker() => m_PublishingAlgo;
            public void PrintWorker(string value) => m_PublishingAlgo = value;
            public void RegisterWorker(int value) => m_NoteAlgo = value;
            public void SearchWorker(int value) => m_MultimediaAlgo = value;
        }

        /// <summary>
        /// A repository record (299 bytes): name, three address lines, city and phone.
        /// </summary>
        private class ValAlgo
        {
            private bool m_ArchivedAlgo;
            private string m_Line1Algo;
            private string m_Line2Algo;
            private string m_Line3Algo;
            private string m_CityAlgo;
            public int Id { get; set; }
            public string Name { get; set; }
            public string Phone { get; set; }
            public bool CompareWorker() => m_ArchivedAlgo;
            public void LogoutWorker(bool value) => m_ArchivedAlgo = value;
            public string CollectWorker() => m_Line1Algo;
            public void ReadWorker(string value) => m_Line1Algo = value;
            public string InterruptWorker() => m_Line2Algo;
            public void CheckWorker(string value) => m_Line2Algo = value;
            public string UpdateWorker() => m_Line3Algo;
            public void CallWorker(string value) => m_Line3Algo = value;
            public string InsertWorker() => m_CityAlgo;
            public void TestWorker(string value) => m_CityAlgo = value;
        }

        /// <summary>
        /// An event record (84 bytes); LoginWorker is the 1-based row of its fact type in
        /// _InterpreterService.
        /// </summary>
        private class GlobalAlgo
        {
            private int m_NumberAlgo;
            private string m_ModifierAlgo;
            public int Id { get; set; }
            public string Type { get; set; }
            public string Description { get; set; }
            public ContainerInitializerAuth Date { get; set; }
            public ContainerInitializerAuth EndDate { get; set; }
            public string Place { get; set; }
            public int Citation { get; set; }
            public int LoginWorker() => m_NumberAlgo;
            public void PatchWorker(int value) => m_NumberAlgo = value;
            public string RateWorker() => m_ModifierAlgo;
            public void MapWorker(string value) => m_ModifierAlgo = value;
        }

        /// <summary>
        /// A fact-type record (60 bytes): ResolveMapping is the fact tag, AddMapping the date kind
        /// (1 a single date, 2 a range).
        /// </summary>
        private class MethodPredicateLicense
        {
            private string m_EventTypeAlgo;
            private string m_PluralAlgo;
            private string m_ShortAlgo;
            private string m_SentenceAlgo;
            private int m_DateTypeAlgo;
            private int m_FlagsAlgo;
            public int Id { get; set; }
            public string Title { get; set; }
            public string Abbreviation { get; set; }
            public string Type { get; set; }
            public string ResolveMapping() => m_EventTypeAlgo;
            public void OrderMapping(string value) => m_EventTypeAlgo = value;
            public void InitMapping(string value) => m_PluralAlgo = value;
            public void PopMapping(string value) => m_ShortAlgo = value;
            public void ConnectMapping(string value) => m_SentenceAlgo = value;
            public int AddMapping() => m_DateTypeAlgo;
            public void PrintMapping(int value) => m_DateTypeAlgo = value;
            public void PrepareMapping(int value) => m_FlagsAlgo = value;
        }

        private partial class ExceptionAlgo
        {
            private DateTime _TaskAlgo;
            private int m_ContactAlgo;
            private string _FieldDispatcher;
            private string _SystemDispatcher;
            private string _InitializerDispatcher;
            private string m_PublisherDispatcher;
            private string _CodeDispatcher;
            private string m_AnnotationDispatcher;
            public int Multimedia { get; set; }
            public string Nickname { get; set; }
            public DateTime ExcludeMapping() => _TaskAlgo;
            public void SearchMapping(DateTime value) => _TaskAlgo = value;
            public int CustomizeMapping() => m_ContactAlgo;
            public void VerifyMapping(int value) => m_ContactAlgo = value;
        }
    }
}
