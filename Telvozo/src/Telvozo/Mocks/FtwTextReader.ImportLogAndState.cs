using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using Telvozo.MyFamilyTreeLocalization.Properties;
using Telvozo.MyFamilyTree;
using Telvozo.Authentication;
using Telvozo.Watchers;
using Telvozo.Dispatcher;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Collections.ObjectModel;
using System.Collections;
using System.Text.RegularExpressions;

namespace Telvozo.Mocks
{
    partial class FtwTextReader
    {
        public FtwTextReader()
        {
            CalcSupportedExporter();
            OrderSupportedExporter(this);
        }

        internal static void OrderSupportedExporter(object instance)
        {
        }

        // The import's shared state. The lookups are made by the static constructor below; the
        // rest are set as the import reads the file.
        private static GedcomLineBase _WorkerSchema;
        private static GedcomLineBase mappingSchema;
        private static GedcomByteReader m_IdentifierSchema;
        private static Stream _InfoSchema;
        private static TextWriter serverSchema;
        private static Dictionary<string, string> _DatabaseSchema;
        private static Dictionary<string, string> advisorSchema;
        private static Dictionary<string, Note> m_MockSchema;
        private static Dictionary<string, GedcomMediaObject> configSchema;
        private static Dictionary<string, string> baseSchema;
        private static Dictionary<string, string> m_RefSchema;
        private static Dictionary<string, string> _FacadeSchema;
        private static Dictionary<string, string> m_ProductSchema;
        private static Dictionary<string, WorkerParamWorker> managerSchema;
        private static Dictionary<string, ParserInitializerAuth> _WatcherSchema;
        private static Dictionary<string, ParserInitializerAuth> m_ValSchema;
        private static List<InterpreterErrorMessage> m_StatusSchema;
        private static Stack<string> candidateSchema;
        private static char[] _QueueSchema;
        private static Regex m_StateSchema;
        private static StringBuilder _ParamsSchema;
        private static bool _SpecificationSchema;
        private static bool m_ComposerSchema;
        private static bool configurationSchema;
        private static bool methodSchema;
        private static long _SerializerSchema;
        private static long m_WrapperSchema;
        private static long m_RequestSchema;
        private static string _UtilsSchema;
        private static string instanceSchema;
        private static string tokenSchema;
        private static string modelSchema;

        /// <summary>
        /// Sets up the shared lookup tables, stacks and buffers once, before any instance or static
        /// member is used.
        /// </summary>
        static FtwTextReader()
        {
            CalcSupportedExporter();
            _DatabaseSchema = new Dictionary<string, string>();
            advisorSchema = new Dictionary<string, string>();
            m_MockSchema = new Dictionary<string, Note>();
            configSchema = new Dictionary<string, GedcomMediaObject>();
            baseSchema = new Dictionary<string, string>();
            m_RefSchema = new Dictionary<string, string>();
            _FacadeSchema = new Dictionary<string, string>();
            m_ProductSchema = new Dictionary<string, string>();
            managerSchema = new Dictionary<string, WorkerParamWorker>();
            _WatcherSchema = new Dictionary<string, ParserInitializerAuth>();
            m_ValSchema = new Dictionary<string, ParserInitializerAuth>();
            m_StatusSchema = new List<InterpreterErrorMessage>();
            _SpecificationSchema = true;
            candidateSchema = new Stack<string>();
            _UtilsSchema = String.Empty;
            // Both line-break characters are kept, so text can be split on either Windows or Unix
            // line endings.
            _QueueSchema = new char[] { '\n', '\r' };
            // The pattern ignores case, so tags match whatever their letter case.
            m_StateSchema = new Regex((string)StopSupportedRecord(59884), RegexOptions.IgnoreCase);
            _ParamsSchema = new StringBuilder();
        }

        // Writes one entry to the unsupported lines report, adding the report heading first.
        private static void ChangeAdapter(string spec = "", long? counter = null)
        {
            // Reporting is off unless the flag is set, and then every write is skipped.
            if (!methodSchema)
                return;

            // The heading is written once, on the first entry, so a file with no unsupported lines
            // gets no heading from this method.
            if (!configurationSchema)
            {
                configurationSchema = true;
                serverSchema?.WriteLine(Resources.Gedcom_UnsupportedLines);
                serverSchema?.WriteLine();
                serverSchema?.WriteLine((string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(59742),
                    Resources.Gedcom_Line, Resources.Gedcom_Level, Resources.Gedcom_Tag, Resources.Gedcom_Data, '\t');
            }

            // A counter means the text came from reading raw input: it is written with that line
            // number and the text in the data column, and nothing else is written for this call.
            if (counter.HasValue)
            {
                serverSchema?.WriteLine((string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(59742),
                    counter,
                    global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(23056),
                    global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(23056),
                    spec, '\t');
                return;
            }

            // Text without a counter is written with line, level and tag columns left blank, so
            // free notes can sit in the report beside line entries.
            if (!string.IsNullOrWhiteSpace(spec))
            {
                serverSchema?.WriteLine((string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(59742),
                    global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(23056),
                    global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(23056),
                    global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(23056),
                    spec, '\t');
                return;
            }

            // A line that parsed but has no tag is reported as invalid, with its counted line
            // number and blank level and tag columns.
            if (string.IsNullOrWhiteSpace(_WorkerSchema.Tag))
            {
                serverSchema?.WriteLine((string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(59742),
                    _SerializerSchema,
                    global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(23056),
                    global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(23056),
                    Resources.Gedcom_InvalidLine, '\t');
                return;
            }

            // Otherwise the current parsed line is written in full: counted line number, level,
            // tag and data, separated by tabs.
            serverSchema?.WriteLine((string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(59742),
                _SerializerSchema, _WorkerSchema.Level, _WorkerSchema.Tag, _WorkerSchema.Data, '\t');
        }

        // Finishes the report and closes it.
        private static void StartAdapter()
        {
            if (!methodSchema)
                return;

            // When no entry was ever written, a closing text is written in place of the heading,
            // so the report never ends up holding only its header.
            if (!configurationSchema)
            {
                if (serverSchema != null)
                    ChangeSupportedExporter(serverSchema, PrepareSupportedExporter());
            }

            // The writer is closed last, after any closing text, so nothing is written to a closed
            // stream.
            if (serverSchema != null)
                DefineSupportedExporter(serverSchema);
        }

        // Opens the report and writes its header.
        private static void QueryAdapter(object fileInfo)
        {
            if (!methodSchema)
                return;

            // The report file is created or overwritten, not appended to, so each import starts a
            // fresh report.
            serverSchema = new StreamWriter(_UtilsSchema, false, (Encoding)DeleteSupportedExporter());

            if (serverSchema != null)
                ChangeSupportedExporter(serverSchema, PatchSupportedExporter());

            // The header carries the local date and time of the import, joined by a separator
            // text.
            if (serverSchema != null)
                ChangeSupportedExporter(serverSchema, EnableSupportedRecord(ExcludeSupportedRecord().ToShortDateString(), StopSupportedRecord(35294), ExcludeSupportedRecord().ToShortTimeString()));

            if (serverSchema != null)
                StopSupportedExporter(serverSchema);

            if (serverSchema != null)
                ChangeSupportedExporter(serverSchema, ConcatSupportedExporter());

            if (serverSchema != null)
                CallSupportedExporter(serverSchema, StopSupportedRecord(59810), PostSupportedExporter(), CompareSupportedExporter(fileInfo));

            // The source file's encoding is recorded, with an extra text appended only when the
            // check on the file info returns true.
            if (serverSchema != null)
                InsertSupportedExporter(serverSchema, StopSupportedRecord(59836), CreateSupportedExporter(),
                    InterruptSupportedExporter(NewSupportedFacade(fileInfo)),
                    PublishSupportedExporter(fileInfo) ? StopSupportedParser(StopSupportedRecord(59868), AddSupportedExporter()) : string.Empty);

            if (serverSchema != null)
                StopSupportedExporter(serverSchema);
        }

        /// <summary>
        /// True when the record holds any facts, notes, media, children count, authors or
        /// citations. Checks stop at the first hit, and the item must cast to each of these types
        /// or the cast throws.
        /// </summary>
        internal static bool ConcatAdapter(object item)
        {
            if (((IEnumerable<Fact>)CompareSupportedProcess(item)).Any())
                return true;

            if (((IEnumerable<Fact>)CallSupportedProcess(item)).Any())
                return true;

            if (((NoteCollection)InitSupportedProcess(item)).Notes.Any())
                return true;

            if (RunSupportedParser(PushSupportedParser(item)))
                return true;

            if (PrintSupportedParser(PushSupportedParser(item)))
                return true;

            if (((ObjectWithMultimediaItemBase)item).Multimedia.Any())
                return true;

            var entry = (InterpreterErrorMessage)item;
            // A children count of zero still counts, since only whether a value is present is
            // tested.
            if (entry.NumberOfChildren.HasValue)
                return true;

            if (entry.Authors.Any())
                return true;

            return ((CitationCollection)CreateSupportedProcess(item)).Citations.Any();
        }

        /// <summary>
        /// Counts one more input line and takes the newly read part of the input since the last
        /// call, reporting it with that line number when it is not empty.
        /// </summary>
        internal static void InvokeAdapter(object line)
        {
            RevertSupportedParser(_WorkerSchema, line);
            _SerializerSchema++;
            // The new length minus the length already seen gives the size of the fresh part; for
            // example 120 read so far against 100 seen gives 20, and the seen total then becomes
            // 120.
            m_WrapperSchema = CancelSupportedExporter(m_IdentifierSchema) - m_RequestSchema;
            m_RequestSchema += m_WrapperSchema;

            string text = (string)CloneSupportedExporter(m_WrapperSchema);
            if (!CancelSupportedRecord(text))
                ChangeAdapter(text, _SerializerSchema);
        }

        internal static void LogoutSupportedFacade()
        {
            LoginAdapter();
        }

        internal static bool SetSupportedFacade(object value)
        {
            return global::MyFamilyTree.Factories.MockServiceFactory.SearchValue(value);
        }

        internal static void StartSupportedFacade(object value)
        {
            QueryAdapter(value);
        }

        internal static object ResolveSupportedFacade(object fileInfo)
        {
            return ((FTWTextFileInfo)fileInfo).GetFilePath();
        }

        internal static object NewSupportedFacade(object fileInfo)
        {
            return ((FTWTextFileInfo)fileInfo).Encoding;
        }

        internal static void ReadSupportedFacade(object first, object second)
        {
            GedcomEncodingChecker.OpenWithEncoding(first, second);
        }

        internal static void MapSupportedFacade(object value)
        {
            ConnectAdapter(value);
        }

        internal static void ManageSupportedFacade(object value)
        {
            CreateAdapter(value);
        }

        internal static void RemoveSupportedFacade(object value)
        {
            DestroyAdapter(value);
        }

        internal static void VerifySupportedFacade(object value)
        {
            ResetAdapter(value);
        }

        internal static void LoginSupportedFacade(object value)
        {
            StopAdapter(value);
        }

        internal static void WriteSupportedFacade(object person, object imageId)
        {
            ((Person)person).PrimaryImageId = (string)imageId;
        }

        /// <summary>
        /// Advances the enumerator and returns false once it has passed the end.
        /// </summary>
        internal static bool CheckSupportedFacade(object enumerator)
        {
            return ((IEnumerator)enumerator).MoveNext();
        }

        internal static void RateSupportedFacade(object disposable)
        {
            ((IDisposable)disposable).Dispose();
        }

        internal static int InstantiateSupportedFacade(object people)
        {
            return ((Collection<Person>)people).Count;
        }

        internal static object ForgotSupportedFacade(object data)
        {
            return ((DataCollection)data).FamilyProperties;
        }

        internal static object CalculateSupportedFacade(object item)
        {
            return ((ObjectBase)item).Id;
        }

        internal static void InvokeSupportedFacade(object properties, object personId)
        {
            ((FamilyProperties)properties).HomePersonId = (string)personId;
        }

        internal static int CountSupportedFacade(object sources)
        {
            return ((Collection<Source>)sources).Count;
        }

        internal static void RegisterSupportedFacade()
        {
            StartAdapter();
        }

        internal static bool PrintSupportedFacade()
        {
            return true;
        }

        internal static bool SelectSupportedFacade()
        {
            return false;
        }

        internal static object RevertSupportedFacade()
        {
            return Telvozo.MyFamilyTree.Properties.Settings.Default;
        }

        internal static bool AssetSupportedRecord(object settings)
        {
            return ((Telvozo.MyFamilyTree.Properties.Settings)settings).FixContinuationSpacing;
        }

        internal static void PrepareSupportedRecord(object mock, bool value)
        {
            ((GedcomLineParser)mock).ForgotSetter(value);
        }

        internal static bool ChangeSupportedRecord()
        {
            return ValidateAdapter();
        }

        internal static void DefineSupportedRecord()
        {
            PatchAdapter();
        }

        internal static object DeleteSupportedRecord(object code)
        {
            return ((GedcomLineBase)code).Tag;
        }

        /// <summary>
        /// 32-bit FNV-1a hash of the text; null gives 0, while an empty string gives the offset
        /// basis 2166136261. Multiplication wraps on overflow, since the project does not check
        /// arithmetic.
        /// </summary>
        internal static uint PatchSupportedRecord(object text)
        {
            var value = (string)text;
            uint hash = 0;
            if (value != null)
            {
                hash = 2166136261u;
                foreach (char ch in value)
                    hash = (hash ^ ch) * 16777619u;
            }
            return hash;
        }

        internal static object StopSupportedRecord(int id)
        {
            return global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(id);
        }

        /// <summary>
        /// Ordinal comparison: letter case counts, and two nulls compare equal.
        /// </summary>
        internal static bool ConcatSupportedRecord(object first, object second)
        {
            return (string)first == (string)second;
        }

        internal static void PostSupportedRecord(object value)
        {
            AddAdapter(value);
        }

        internal static void CompareSupportedRecord(object value)
        {
            NewAdapter(value);
        }

        internal static void CallSupportedRecord(object value)
        {
            PrintAdapter(value);
        }

        internal static void CreateSupportedRecord(object value)
        {
            RestartAdapter(value);
        }

        internal static void InterruptSupportedRecord(object value)
        {
            PrepareAdapter(value);
        }

        internal static void PublishSupportedRecord(object value)
        {
            DefineAdapter(value);
        }

        internal static void AddSupportedRecord(object value)
        {
            RegisterAdapter(value);
        }

        internal static void InsertSupportedRecord(object value)
        {
            PublishAdapter(value);
        }

        internal static void CalcSupportedRecord(object value)
        {
            ExcludeAdapter(value);
        }

        internal static object OrderSupportedRecord(object properties)
        {
            return ((FamilyProperties)properties).Description;
        }

        /// <summary>
        /// Treats both null and empty text as nothing to report.
        /// </summary>
        internal static bool CancelSupportedRecord(object text)
        {
            return string.IsNullOrEmpty((string)text);
        }

        internal static object CloneSupportedRecord()
        {
            return InstantiateAdapter();
        }

        internal static object EnableSupportedRecord(object first, object second, object third)
        {
            return string.Concat((string)first, (string)second, (string)third);
        }

        internal static void RestartSupportedRecord(object properties, object description)
        {
            ((FamilyProperties)properties).Description = (string)description;
        }

        internal static object AwakeSupportedRecord(object first, object second)
        {
            return string.Concat((string)first, (string)second);
        }

        internal static void MoveSupportedRecord(object properties, object copyright)
        {
            ((FamilyProperties)properties).Copyright = (string)copyright;
        }

        internal static object ListSupportedRecord(object code)
        {
            return ((GedcomLineBase)code).Data;
        }

        internal static object DestroySupportedRecord(object value)
        {
            return global::MyFamilyTree.Messages.GedcomValueParser.ParseGedcomDate(value);
        }

        internal static object PopSupportedRecord(object data)
        {
            return ((DataCollection)data).FileProperties;
        }

        internal static DateTime ExcludeSupportedRecord()
        {
            return DateTime.Now;
        }

        internal static int CustomizeSupportedRecord(object date)
        {
            return ((CustomDate)date).StartMonth;
        }

        internal static void ViewSupportedRecord(object properties, DateTime creationDate)
        {
            ((FileProperties)properties).CreationDate = creationDate;
        }

        internal static DateTime InitSupportedRecord(object properties)
        {
            return ((FileProperties)properties).CreationDate;
        }

        internal static object FindSupportedRecord(object code)
        {
            return ((GedcomLineBase)code).ManageSchema();
        }

        internal static object UpdateSupportedRecord()
        {
            return PoolOrderDispatcher.TestList();
        }

        internal static void ValidateSupportedRecord()
        {
            GetAdapter();
        }

        internal static void ReflectSupportedRecord(object properties, object destination)
        {
            ((FamilyProperties)properties).Destination = (string)destination;
        }
    }
}
