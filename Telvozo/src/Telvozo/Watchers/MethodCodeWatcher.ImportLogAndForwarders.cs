/*
 * Writes the log for a GEDCOM import, keeps the static state the import shares, and offers thin
 * forwarders that cast object arguments to model types. FillFilter opens the log writer at the
 * path in schemaService and writes its opening sections. For each line read, CancelFilter advances
 * the line count and a running total from descriptorSchema, then passes lines on to VerifyFilter.
 * FlushFilter writes the closing part and passes the writer on. The unsupported-lines header is
 * written once, on the first such entry, and FlushFilter reads the same flag to choose what to
 * append. Writes go through ?. on roleSchema, so before FillFilter opens it they are skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using Telvozo.Watchers;
using MyFamilyTree.Messages;

namespace Telvozo.Watchers
{
    partial class MethodCodeWatcher
    {
        /// <summary>
        /// Adds one row to the unsupported-lines log with four columns (line number, level, tag,
        /// data), as the header lays them out; the tab goes in as the last format argument. Which
        /// row is written depends on the arguments: an explicit line number wins, then non-blank
        /// text alone, then the line currently held in m_ObjectSchema.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void VerifyFilter(string text = "", long? lineNumber = null)
        {
            if (!_BridgeService)
            {
                return;
            }

            // The header block is written only before the first row. Setting m_ErrorService also
            // tells FlushFilter that at least one unsupported line was logged.
            if (!m_ErrorService)
            {
                m_ErrorService = true;
                ((System.IO.StreamWriter)roleSchema)?.WriteLine(MyFamilyTreeLocalization.Properties.Resources.Gedcom_UnsupportedLines);
                ((System.IO.StreamWriter)roleSchema)?.WriteLine();
                ((System.IO.StreamWriter)roleSchema)?.WriteLine((string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(59742), MyFamilyTreeLocalization.Properties.Resources.Gedcom_Line,
                    MyFamilyTreeLocalization.Properties.Resources.Gedcom_Level, MyFamilyTreeLocalization.Properties.Resources.Gedcom_Tag, MyFamilyTreeLocalization.Properties.Resources.Gedcom_Data, '\t');
            }

            // With a line number, the text goes in the data column and the level and tag columns
            // get the same filler value from id 23056. CancelFilter takes this path, passing its
            // running line count.
            if (lineNumber.HasValue)
            {
                ((System.IO.StreamWriter)roleSchema)?.WriteLine((string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(59742), lineNumber, global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(23056), global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(23056), text,
                    '\t');
                return;
            }

            // Text without a number also gets the filler in the line-number column.
            // Whitespace-only text falls through to the current-line cases below.
            if (!string.IsNullOrWhiteSpace(text))
            {
                ((System.IO.StreamWriter)roleSchema)?.WriteLine((string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(59742), global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(23056), global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(23056), global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(23056), text, '\t');
                return;
            }

            // A current line with a blank tag is logged under the count in fieldService, with the
            // invalid-line message in place of its data.
            if (string.IsNullOrWhiteSpace(((Telvozo.Authentication.GedcomLineBase)m_ObjectSchema).Tag))
            {
                ((System.IO.StreamWriter)roleSchema)?.WriteLine((string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(59742), fieldService, global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(23056), global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(23056), MyFamilyTreeLocalization.Properties.Resources.Gedcom_InvalidLine, '\t');
                return;
            }

            ((System.IO.StreamWriter)roleSchema)?.WriteLine((string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(59742), fieldService, ((Telvozo.Authentication.GedcomLineBase)m_ObjectSchema).Level, ((Telvozo.Authentication.GedcomLineBase)m_ObjectSchema).Tag, ((Telvozo.Authentication.GedcomLineBase)m_ObjectSchema).Data, '\t');
        }

        /// <summary>
        /// Closes out the log. The section from SortSupportedMessage is written only while
        /// m_ErrorService is still false, that is when VerifyFilter never wrote its header; the
        /// writer is then passed to GetSupportedMessage if it exists.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void FlushFilter()
        {
            if (!_BridgeService)
            {
                return;
            }

            if (!m_ErrorService && roleSchema != null)
            {
                VisitSupportedMessage(roleSchema, SortSupportedMessage());
            }

            if (roleSchema != null)
            {
                GetSupportedMessage(roleSchema);
            }
        }

        /// <summary>
        /// Opens the log and writes its opening sections in a fixed order. These are: a first
        /// block; a line built from the short date, a looked-up text and the short time; a
        /// PushSupportedMessage call; another block; a line with the file's encoding plus an
        /// optional part; a line from NewSupportedMessage(instance); and a final
        /// PushSupportedMessage call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void FillFilter(object instance)
        {
            if (!_BridgeService)
            {
                return;
            }

            // Passing false for append means an existing file at schemaService is overwritten
            // rather than extended. The encoding comes from SearchSupportedMessage, and
            // schemaService must name the log file before this runs.
            roleSchema = new System.IO.StreamWriter((string)schemaService, false, (System.Text.Encoding)SearchSupportedMessage());

            if (roleSchema != null)
            {
                VisitSupportedMessage(roleSchema, SetupSupportedMessage());
            }

            if (roleSchema != null)
            {
                VisitSupportedMessage(roleSchema, DisableSupportedPool(ComputeSupportedMessage().ToShortDateString(), MapSupportedExporter(35294), ComputeSupportedMessage().ToShortTimeString()));
            }

            if (roleSchema != null)
            {
                PushSupportedMessage(roleSchema);
            }

            if (roleSchema != null)
            {
                VisitSupportedMessage(roleSchema, RunSupportedMessage());
            }

            if (roleSchema != null)
            {
                // ComputeSupportedExporter casts instance to GedcomFileInfo to read its Encoding,
                // so instance must be of that type. The last part is an empty string unless
                // SelectSupportedMessage(instance) is true.
                StartSupportedMessage(roleSchema, MapSupportedExporter(59836), FillSupportedMessage(), PrintSupportedMessage(ComputeSupportedExporter(instance)),
                    SelectSupportedMessage(instance) ? SetSupportedMessage(MapSupportedExporter(59868), LogoutSupportedMessage()) : string.Empty);
            }

            if (roleSchema != null)
            {
                ReadSupportedMessage(roleSchema, MapSupportedExporter(59810), ResolveSupportedMessage(), NewSupportedMessage(instance));
            }

            if (roleSchema != null)
            {
                PushSupportedMessage(roleSchema);
            }
        }

        /// <summary>
        /// Each instance runs MapSupportedMessage, which the static constructor also runs, and then
        /// hands itself to ManageSupportedMessage, whose body is empty.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MethodCodeWatcher()
        {
            MapSupportedMessage();
            ManageSupportedMessage(this);
        }

        internal static void ManageSupportedMessage(object instance)
        {
        }

        // The import's shared state. The collections are made by the static constructor below;
        // the rest are set as the import reads the file.
        private static global::Telvozo.Authentication.GedcomLineBase m_ObjectSchema;
        private static global::Telvozo.Authentication.GedcomLineBase m_ProcSchema;
        /// <summary>
        /// CancelFilter reads this through RemoveSupportedMessage to get the running total that
        /// annotationService and stubService are derived from.
        /// </summary>
        private static global::Telvozo.MyFamilyTree.GedcomByteReader descriptorSchema;
        private static System.IO.Stream resolverSchema;
        /// <summary>
        /// Log writer opened by FillFilter; every write checks it with ?., so a null writer skips
        /// logging without error.
        /// </summary>
        private static System.IO.StreamWriter roleSchema;
        private static Dictionary<string, SerializerParamWorker> taskSchema;
        private static Dictionary<string, ProductServiceFactory> m_ExceptionSchema;
        private static Dictionary<string, string> testsSchema;
        private static List<StructGetter> repositorySchema;
        private static Stack<string> paramService;
        private static char[] serviceService;
        private static bool m_SystemService;
        private static bool codeService;
        /// <summary>
        /// Set by VerifyFilter once the unsupported-lines header is written; FlushFilter reads it.
        /// </summary>
        private static bool m_ErrorService;
        /// <summary>
        /// Gate for all logging: VerifyFilter, FlushFilter and FillFilter return at once while it
        /// is false.
        /// </summary>
        private static bool _BridgeService;
        /// <summary>
        /// Count of lines handled. CancelFilter increments it before logging, and VerifyFilter
        /// writes it as the line number of the current line.
        /// </summary>
        private static long fieldService;
        /// <summary>
        /// How much the reader's total grew during the last CancelFilter call.
        /// </summary>
        private static long annotationService;
        /// <summary>
        /// Previous reader total. CancelFilter adds annotationService to it, which leaves it equal
        /// to the latest total.
        /// </summary>
        private static long stubService;
        private static string schemaService;
        private static string m_InitializerService;
        private static string publisherService;

        /// <summary>
        /// Runs MapSupportedMessage once for the type, then creates the empty collections and the
        /// stack so later code can add to them directly. m_SystemService starts true, while the
        /// logging flags keep their default false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static MethodCodeWatcher()
        {
            MapSupportedMessage();
            schemaService = string.Empty;
            paramService = new Stack<string>();
            m_SystemService = true;
            taskSchema = new Dictionary<string, SerializerParamWorker>();
            m_ExceptionSchema = new Dictionary<string, ProductServiceFactory>();
            testsSchema = new Dictionary<string, string>();

            repositorySchema = new List<StructGetter>();
            serviceService = new char[] { '\r', '\n' };
        }

        /// <summary>
        /// Returns true when any of four collections is non-empty: the facts from either
        /// StructGetter source, the notes on second.m_DecoratorGetter, or the multimedia items. Any
        /// short-circuits left to right, so later casts run only when earlier checks find nothing.
        /// At that point reference must also cast to ObjectWithMultimediaItemBase, or an
        /// InvalidCastException is thrown. second is taken by ref but is not changed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static bool RemoveFilter(object reference, ref InterceptorPublisherStub second)
        {
            if (
                ((IEnumerable<MyFamilyTree.Fact>)ReflectSupportedPool(reference)).Any() || ((IEnumerable<MyFamilyTree.Fact>)UpdateSupportedPool(reference)).Any() ||
                ((IEnumerable<MyFamilyTree.Note>)((MyFamilyTree.NoteCollection)CancelSupportedPool(second.m_DecoratorGetter)).Notes).Any() ||
                ((IEnumerable<string>)((MyFamilyTree.ObjectWithMultimediaItemBase)reference).Multimedia).Any())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Handles one read line. It passes m_ObjectSchema and info to CollectSupportedMessage,
        /// bumps the line count, and measures how far the reader's total moved. Example: with
        /// stubService at 100 and the reader reporting 142, annotationService becomes 42 and
        /// stubService 142. That delta picks the line text through VerifySupportedMessage. If
        /// LoginSupportedMessage accepts the text, nothing is logged; otherwise the text goes to
        /// VerifyFilter under the new line count.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CancelFilter(object info)
        {
            string line;
            CollectSupportedMessage(m_ObjectSchema, info);
            fieldService++;
            annotationService = RemoveSupportedMessage(descriptorSchema) - stubService;
            stubService += annotationService;
            if (LoginSupportedMessage(line = (string)VerifySupportedMessage(annotationService)))
            {
                return;
            }
            VerifyFilter(line, fieldService);
        }

        /// <summary>
        /// From here on, each method forwards to one call or casts its object arguments and reads
        /// or sets one member. A wrong argument type therefore fails with InvalidCastException at
        /// the cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void VisitSupportedExporter()
        {
            SortFilter();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetSupportedExporter(object value)
        {
            return global::MyFamilyTree.Factories.MockServiceFactory.SearchValue(value);
        }

        /// <summary>
        /// Starts the log for a file; target must be a GedcomFileInfo, as FillFilter requires.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SearchSupportedExporter(object target)
        {
            FillFilter(target);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SetupSupportedExporter(object target)
        {
            return ((Telvozo.MyFamilyTree.GedcomFileInfo)target).GetFilePath();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ComputeSupportedExporter(object target)
        {
            return ((Telvozo.MyFamilyTree.GedcomFileInfo)target).Encoding;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PushSupportedExporter(object target, object value)
        {
            Telvozo.Dispatcher.GedcomEncodingChecker.OpenWithEncoding(target, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RunSupportedExporter(object target)
        {
            AwakeFilter(target);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FillSupportedExporter(object target)
        {
            PublishFilter(target);
        }

        /// <summary>
        /// Number of people in the collection; target must be a Collection&lt;Person&gt;.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int PrintSupportedExporter(object target)
        {
            return ((System.Collections.ObjectModel.Collection<Telvozo.MyFamilyTree.Person>)target).Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SelectSupportedExporter(object target)
        {
            return ((Telvozo.MyFamilyTree.DataCollection)target).FamilyProperties;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object LogoutSupportedExporter(object target)
        {
            return ((Telvozo.MyFamilyTree.ObjectBase)target).Id;
        }

        /// <summary>
        /// Sets the home person id; value is cast to string, so a non-string value throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSupportedExporter(object target, object value)
        {
            ((Telvozo.MyFamilyTree.FamilyProperties)target).HomePersonId = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StartSupportedExporter()
        {
            // Ends the log through FlushFilter.
            FlushFilter();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AlwaysTrue()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AlwaysFalse()
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ResolveSupportedExporter()
        {
            return CustomizeFilter();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NewSupportedExporter()
        {
            ManageFilter();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReadSupportedExporter(object target)
        {
            return ((Telvozo.Authentication.GedcomLineBase)target).Tag;
        }

        /// <summary>
        /// Looks up a value by numeric id through CustomerCustomer. FillFilter and VerifyFilter get
        /// their format and fixed texts the same way.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object MapSupportedExporter(int id)
        {
            return global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(id);
        }

        /// <summary>
        /// String == compares by value, ordinally and case-sensitively, so two nulls are equal and
        /// a null never equals a non-null string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ManageSupportedExporter(object first, object second)
        {
            return (string)first == (string)second;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemoveSupportedExporter(object target)
        {
            ReflectFilter(target);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void VerifySupportedExporter()
        {
            PostFilter();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LoginSupportedExporter(object target)
        {
            RunFilter(target);
        }

        /// <summary>
        /// Computes a 32-bit FNV-1a hash over the string's UTF-16 code units. It starts from the
        /// offset basis, then for each char XORs the char in and multiplies by the FNV prime,
        /// wrapping modulo 2^32 in the default unchecked context. Null or zero-length text returns
        /// the starting value unchanged. The result depends on exact char values, so different
        /// casing gives a different hash.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static uint WriteSupportedExporter(object value)
        {
            string text = (string)value;
            uint hash = 2166136261u;
            if (text != null)
            {
                for (int i = 0; i < text.Length; i++)
                {
                    hash = (text[i] ^ hash) * 16777619u;
                }
            }
            return hash;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CheckSupportedExporter(object target)
        {
            return ((Telvozo.MyFamilyTree.DataCollection)target).AuthorCollection;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RateSupportedExporter()
        {
            return CalcFilter();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InstantiateSupportedExporter(object target)
        {
            return ((Telvozo.MyFamilyTree.Person)target).Biology;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ForgotSupportedExporter(object target, Telvozo.MyFamilyTree.Gender gender)
        {
            ((Telvozo.MyFamilyTree.Biology)target).Gender = gender;
        }

        /// <summary>
        /// Returns the person's fact collection, which InvokeSupportedExporter can fill with
        /// default facts.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CalculateSupportedExporter(object target)
        {
            return ((Telvozo.MyFamilyTree.Person)target).Facts;
        }

        /// <summary>
        /// Adds the collection's default facts to it in place.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InvokeSupportedExporter(object target)
        {
            ((Telvozo.MyFamilyTree.FactCollection)target).AddDefaultFacts();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CountSupportedExporter(object target)
        {
            return ((Telvozo.Authentication.GedcomLineBase)target).DefineSchema();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RegisterSupportedExporter(object target, object value)
        {
            ((Telvozo.MyFamilyTree.ObjectBase)target).Id = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RevertSupportedExporter(object target)
        {
            return ((Telvozo.Authentication.GedcomLineBase)target).ManageSchema();
        }

        /// <summary>
        /// string.Concat treats a null part as empty, so a null argument never throws here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AssetSupportedPool(object first, object second)
        {
            return string.Concat((string)first, (string)second);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PrepareSupportedPool(object target, object value)
        {
            ((MethodCodeWatcher.ProductServiceFactory)target).PersonId = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ChangeSupportedPool(object target, object value)
        {
            ((MethodCodeWatcher.ProductServiceFactory)target).GetBase((string)value);
        }

        /// <summary>
        /// Inverse of ManageSupportedExporter: true when the strings differ, including when exactly
        /// one of them is null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DefineSupportedPool(object first, object second)
        {
            return (string)first != (string)second;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DeleteSupportedPool()
        {
            return DefineFilter();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PatchSupportedPool(object target, object value)
        {
            ((MethodCodeWatcher.SerializerParamWorker)target).MoveBase((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object StopSupportedPool(object target)
        {
            return ((MethodCodeWatcher.SerializerParamWorker)target).NewBase();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatSupportedPool(object target)
        {
            return ((MethodCodeWatcher.SerializerParamWorker)target).RestartBase();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PostSupportedPool(object target)
        {
            return ((Telvozo.MyFamilyTree.Person)target).Names;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CompareSupportedPool()
        {
            return PrintFilter();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CallSupportedPool(object target)
        {
            return ((Telvozo.MyFamilyTree.Person)target).PrimaryName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateSupportedPool(object target)
        {
            return ((Telvozo.Authentication.GedcomLineBase)target).Data;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InterruptSupportedPool(object target, object value)
        {
            ((Telvozo.MyFamilyTree.Name)target).Prefix = (string)value;
        }

        /// <summary>
        /// Turns the value into a Gender through GedcomValueParser.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Telvozo.MyFamilyTree.Gender PublishSupportedPool(object target)
        {
            return GedcomValueParser.ParseGedcomGender(target);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AddSupportedPool(Telvozo.MyFamilyTree.FactType factType)
        {
            return MoveFilter(factType);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InsertSupportedPool(object target, bool isPrimary)
        {
            ((MyFamilyTree.Fact)target).IsPrimary = isPrimary;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CalcSupportedPool(object target, bool isLiving)
        {
            ((MyFamilyTree.Person)target).IsLiving = isLiving;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object OrderSupportedPool(Telvozo.MyFamilyTree.FactType factType)
        {
            return PrepareFilter(factType);
        }

        /// <summary>
        /// Returns the object's notes, which RemoveFilter casts to NoteCollection before testing
        /// them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CancelSupportedPool(object target)
        {
            return ((MyFamilyTree.ObjectBaseWithNote)target).Notes;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CloneSupportedPool()
        {
            return NewFilter();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void EnableSupportedPool(object target, object value)
        {
            ((MyFamilyTree.Person)target).RecordFileNumber = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RestartSupportedPool()
        {
            return ResolveFilter();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AwakeSupportedPool(object target, object value)
        {
            ((MyFamilyTree.Person)target).ContactAddress = (Telvozo.MyFamilyTree.Address)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MoveSupportedPool(object target, object value)
        {
            ((MyFamilyTree.Person)target).Story = (Telvozo.MyFamilyTree.Story)value;
        }

        /// <summary>
        /// Reads back the story set by MoveSupportedPool; DestroySupportedPool then sets its
        /// ImportText.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ListSupportedPool(object target)
        {
            return ((MyFamilyTree.Person)target).Story;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DestroySupportedPool(object target, object value)
        {
            ((MyFamilyTree.Story)target).ImportText = (string)value;
        }

        /// <summary>
        /// Replaces the StructGetter's Facts collection; ReflectSupportedPool reads it back and
        /// RemoveFilter tests it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PopSupportedPool(object target, object value)
        {
            ((MethodCodeWatcher.StructGetter)target).Facts = (MyFamilyTree.FactCollection)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ExcludeSupportedPool(object target, object value)
        {
            ((MethodCodeWatcher.StructGetter)target).ListBase((MyFamilyTree.FactCollection)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CustomizeSupportedPool(object target, object value)
        {
            ((MethodCodeWatcher.StructGetter)target).RemoveBase((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ViewSupportedPool(object target, bool value)
        {
            ((MethodCodeWatcher.StructGetter)target).UpdateBase(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitSupportedPool(object target, object value)
        {
            ((MethodCodeWatcher.StructGetter)target).CollectBase((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FindSupportedPool(object target, object value)
        {
            ((MethodCodeWatcher.StructGetter)target).InterruptBase((string)value);
        }

        /// <summary>
        /// RemoveFilter treats this result as a sequence of facts when deciding whether anything is
        /// present.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object UpdateSupportedPool(object target)
        {
            return ((MethodCodeWatcher.StructGetter)target).TestBase();
        }

        /// <summary>
        /// Removes leading and trailing white space; a null target throws NullReferenceException
        /// because Trim is called on it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ValidateSupportedPool(object target)
        {
            return ((string)target).Trim();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReflectSupportedPool(object target)
        {
            return ((MethodCodeWatcher.StructGetter)target).Facts;
        }

        /// <summary>
        /// Marks an author as primary or not, casting target to Author.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResetSupportedPool(object target, bool isPrimary)
        {
            ((MyFamilyTree.Author)target).IsPrimary = isPrimary;
        }
    }
}
