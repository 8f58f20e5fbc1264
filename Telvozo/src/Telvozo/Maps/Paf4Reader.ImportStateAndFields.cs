using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Telvozo.MyFamilyTree;

namespace Telvozo.Maps
{
    internal partial class Paf4Reader
    {
        // The import state: the open file, its record tables (one list per record type, in file
        // order) and the maps from a record's 1-based row number to the id of the object made
        // from it. The readers in Paf4Reader.cs fill the lists; the passes in .ImportPasses and
        // .PeopleAndRelationships read them.
        private static object m_ParserService;
        private static object m_ProductService;
        private static string facadeService;
        private static Stream watcherService;
        private static BinaryReader _ValService;
        private static long tokenService;
        private static Encoding _ManagerService;
        private static System.Buffers.ArrayPool<byte> _MappingService;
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
        private static List<ReaderAlgo> m_NoteService;

        /// <summary>
        /// A packed PAF date as a CustomDate. A text date keeps its text. A month of 13 or more
        /// is an ordinance status (Paf2Reader.CollectSupportedIdentifier reads it), not a date,
        /// so it gives no date.
        /// </summary>
        private static CustomDate CustomizeParameter(object value)
        {
            ContainerInitializerAuth date = (ContainerInitializerAuth)value;
            CustomDate result = new CustomDate();
            if (date.IsText)
            {
                result.Text = date.Text;
                result.DateDescriptor = DateDescriptor.TextOnly;
                return result;
            }
            if (date.Month >= 13)
            {
                return result;
            }
            result.StartYear = date.Year > 0 ? date.Year : (int?)null;
            result.StartMonth = date.Month;
            result.StartDay = date.Day > 0 ? date.Day : (int?)null;
            return result;
        }

        /// <summary>
        /// A date range: the start date, with the end date's parts as its end. An empty end date
        /// leaves the start date alone.
        /// </summary>
        private static CustomDate GetParameter(object start, object end)
        {
            CustomDate result = CustomizeParameter(start);
            CustomDate last = CustomizeParameter(end);
            if (result.DateDescriptor == DateDescriptor.TextOnly || (!last.StartYear.HasValue && last.StartMonth == 0 && !last.StartDay.HasValue))
            {
                return result;
            }
            result.EndYear = last.StartYear;
            result.EndMonth = last.StartMonth;
            result.EndDay = last.StartDay;
            result.EndEra = last.StartEra;
            result.DateDescriptor = DateDescriptor.Range;
            return result;
        }

        /// <summary>
        /// True when a fact has anything worth keeping: a place or description, a citation, a
        /// text date, or a month or year (a day alone does not count).
        /// </summary>
        private static bool RemoveParameter(object value, string place, int citation, string description)
        {
            ContainerInitializerAuth date = (ContainerInitializerAuth)value;
            return !string.IsNullOrWhiteSpace(place) || !string.IsNullOrWhiteSpace(description) || citation > 0
                || (date.IsText && !string.IsNullOrWhiteSpace(date.Text)) || date.Month > 0 || date.Year > 0;
        }

        /// <summary>
        /// The citation of the 1-based citation row, with its source mapped through advisorService
        /// (sources that were skipped give a citation without a source); row 0 gives none.
        /// </summary>
        private static IEnumerable<Citation> VerifyParameter(int citation)
        {
            List<Citation> result = new List<Citation>();
            if (citation <= 0 || citation > _ExporterService.Count)
            {
                return result;
            }
            HelperOrderDispatcher row = _ExporterService[citation - 1];
            Citation item = new Citation();
            if (advisorService.TryGetValue(row.Source, out string source))
            {
                item.Source = source;
            }
            item.Page = row.StartStatus();
            item.Text = row.Text;
            item.Date = CustomizeParameter(row.Date);
            FlushParameter(row.Multimedia, item);
            result.Add(item);
            return result;
        }

        /// <summary>
        /// The text of a note: the texts of all note parts with that number, in file order.
        /// </summary>
        private static string FillParameter(int note)
        {
            StringBuilder text = new StringBuilder();
            foreach (ReaderAlgo part in m_NoteService)
            {
                if (OrderSupportedCreator(part) == note)
                {
                    CloneSupportedCreator(text, CancelSupportedCreator(part));
                }
            }
            return text.ToString();
        }

        /// <summary>
        /// Links the owner to the files of a multimedia chain: each 1-based multimedia row names
        /// the next one, and 0 ends the chain. Rows whose file was not imported are passed over.
        /// </summary>
        private static void FlushParameter(int multimedia, object owner)
        {
            for (int i = 0; multimedia > 0 && multimedia <= _ServerService.Count && i < _ServerService.Count; i++)
            {
                if (baseService.TryGetValue(multimedia, out string file))
                {
                    ((ObjectWithMultimediaItemBase)owner).Multimedia.Add(file);
                }
                multimedia = CalcSupportedCreator(_ServerService[multimedia - 1]);
            }
        }

        /// <summary>
        /// The address of the 1-based contact row, or null for row 0.
        /// </summary>
        private static Address ManageParameter(int contact)
        {
            if (contact <= 0 || contact > _IdentifierService.Count)
            {
                return null;
            }
            ParamsSystemRecord row = _IdentifierService[contact - 1];
            Address address = new Address();
            PushSupportedVal(address, ComputeSupportedVal(row));
            RevertSupportedWatcher(address, RunSupportedVal(row));
            PrepareSupportedVal(address, FillSupportedVal(row));
            ReflectSupportedVal(address, PrintSupportedVal(row));
            LogoutSupportedVal(address, SelectSupportedVal(row));
            ResolveSupportedVal(address, StartSupportedVal(row));
            PatchSupportedVal(address, SetSupportedVal(row));
            ConcatSupportedVal(address, ReadSupportedVal(row));
            CompareSupportedVal(address, NewSupportedVal(row));
            ManageSupportedVal(address, MapSupportedVal(row));
            return address;
        }

        /// <summary>
        /// An obfuscator check that reads no state: false, so parent and child are always linked.
        /// </summary>
        internal static bool ConcatSupportedParam() => false;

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
