/*
 * Builds the XElement tree of a web report from family-tree data, files and export settings.
 * PushHelper is the shared element factory: every other builder calls it to create a named
 * element, normalize its text and attach a list of name/value attribute holders. CallHelper
 * describes one file. It checks multimedia privacy, may copy the file through CompareHelper, then
 * fills its content from a directory lookup or from the file's bytes. InsertHelper assembles a
 * root with settings, header and body children. TestHelper and ListHelper turn sequences into list
 * elements filtered by a byte mask. Most branches depend on flags read from exporterConnection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Telvozo.Listeners;
using Telvozo.MyFamilyTree;
using Telvozo.Services;
using Telvozo.Shared;
using Telvozo.Stubs;
using MyFamilyTree.Licensing;
using MyFamilyTree.Messages;
using MyFamilyTree.Workers;
namespace MyFamilyTree.Serialization
{
    internal partial class WebReportExporter
    {
        /// <summary>
        /// Returns null when a multimedia entry matched for ident fails the visibility check, or
        /// when the key derived from ident fails the StartDistributedCreator test. Otherwise
        /// returns an element with no text and up to five attributes.
        /// SortDistributedCandidate(exporterConnection) chooses how content is filled: when false,
        /// from a lookup in the output directory; when true, from the file's own bytes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private XElement CallHelper(string ident, string ivk = "", string filter = "", string res2 = "")
        {
            var pool = new WebReportExporter.PagePool();
            string content = string.Empty;
            // Stores the derived key on the pool before the FirstOrDefault call below, because
            // pool.StartTask, the match predicate, is an instance member of that same pool.
            pool.m_AttrPool = (string)CloneDistributedIdentifier(ident);
            PackagedFile file = ((FamilyTreeData)CloneDistributedCreator()).Multimedia.FirstOrDefault<PackagedFile>(pool.StartTask);
            // Finding no multimedia entry does not stop the method; only a matched entry that
            // fails IsFileVisible, called with false, returns null.
            if (file != null && !PrivacyVisibility.IsFileVisible(file, false))
            {
                return null;
            }
            if (!SortDistributedCandidate(exporterConnection))
            {
                // CompareHelper derives the same key from ident and returns early on the same
                // StartDistributedCreator test. So a file dropped by the next check is not copied
                // either.
                CompareHelper(ident);
                if (StartDistributedCreator(pool.m_AttrPool))
                {
                    return null;
                }
                // The directory comes from the settings. GetDistributedWatcher picks which of two
                // helpers enumerates it, and the same flag later gates valueAttribute.
                var directory = new DirectoryInfo((string)ManageDistributedWatcher(exporterConnection));
                object files;
                if (GetDistributedWatcher(exporterConnection))
                {
                    files = GetDistributedCandidate(directory);
                }
                else
                {
                    files = VisitDistributedCandidate(directory);
                }
                // Content is produced from the entry that RemoveDistributedWatcher resolves for
                // the key, plus two fixed strings.
                content = (string)SearchDistributedCandidate(RemoveDistributedWatcher(files, pool.m_AttrPool), RunDistributedWatcher(53726), RunDistributedWatcher(71538));
            }
            if (SortDistributedCandidate(exporterConnection))
            {
                // Opened read-only. It is released in the finally block, so an exception while
                // reading still closes it.
                var stream = new FileStream(ident, FileMode.Open, FileAccess.Read);
                try
                {
                    // The buffer length and the read count both come from
                    // SetupDistributedCandidate(stream), so a single read call targets the whole
                    // buffer from offset 0.
                    var buffer = new byte[SetupDistributedCandidate(stream)];
                    ComputeDistributedCandidate(stream, buffer, 0, (int)SetupDistributedCandidate(stream));
                    // The bytes are passed through PushDistributedCandidate and combined with a
                    // fixed string to form the content.
                    content = (string)GetDistributedReader(RunDistributedWatcher(170014), PushDistributedCandidate(buffer));
                }
                finally
                {
                    if (stream != null)
                    {
                        InterruptDistributedVal(stream);
                    }
                }
            }
            // Stays null unless the GetDistributedWatcher flag is set and ivk matches one of six
            // values. The first matching branch wins, and each branch formats a different field
            // with the provider from PushDistributedWatcher. A null entry gives PushHelper a null
            // name for its skip test.
            WebReportExporter.ListenerPrototypeFilter valueAttribute = null;
            if (GetDistributedWatcher(exporterConnection))
            {
                if (PublishDistributedIdentifier(ivk, RunDistributedWatcher(169238)))
                {
                    valueAttribute = new WebReportExporter.ListenerPrototypeFilter((string)RunDistributedWatcher(167488), pageConnection.ToString((IFormatProvider)PushDistributedWatcher()));
                }
                else if (PublishDistributedIdentifier(ivk, RunDistributedWatcher(169222)))
                {
                    valueAttribute = new WebReportExporter.ListenerPrototypeFilter((string)RunDistributedWatcher(167488), _AttrConnection.ToString((IFormatProvider)PushDistributedWatcher()));
                }
                else if (PublishDistributedIdentifier(ivk, RunDistributedWatcher(170062)))
                {
                    valueAttribute = new WebReportExporter.ListenerPrototypeFilter((string)RunDistributedWatcher(167488), _CallbackConnection.ToString((IFormatProvider)PushDistributedWatcher()));
                }
                else if (PublishDistributedIdentifier(ivk, RunDistributedWatcher(170088)))
                {
                    valueAttribute = new WebReportExporter.ListenerPrototypeFilter((string)RunDistributedWatcher(167488), interpreterConnection.ToString((IFormatProvider)PushDistributedWatcher()));
                }
                else if (PublishDistributedIdentifier(ivk, RunDistributedWatcher(169626)))
                {
                    valueAttribute = new WebReportExporter.ListenerPrototypeFilter((string)RunDistributedWatcher(167488), infoConnection.ToString((IFormatProvider)PushDistributedWatcher()));
                }
                else if (PublishDistributedIdentifier(ivk, RunDistributedWatcher(169488)))
                {
                    valueAttribute = new WebReportExporter.ListenerPrototypeFilter((string)RunDistributedWatcher(167488), identifierConnection.ToString((IFormatProvider)PushDistributedWatcher()));
                }
            }
            var contentAttribute = new WebReportExporter.ListenerPrototypeFilter((string)RunDistributedWatcher(170102), content);
            // When filter fails the StartDistributedCreator test, as with the default argument,
            // the value is derived from ident instead.
            var filterAttribute = new WebReportExporter.ListenerPrototypeFilter((string)RunDistributedWatcher(170112), (string)(StartDistributedCreator(filter) ? MoveDistributedIdentifier(ident) : filter));
            // An ivk that fails the test falls back to the value matched by the fourth branch
            // above.
            var typeAttribute = new WebReportExporter.ListenerPrototypeFilter((string)RunDistributedWatcher(169136), (string)(StartDistributedCreator(ivk) ? RunDistributedWatcher(170088) : ivk));
            var extraAttribute = new WebReportExporter.ListenerPrototypeFilter((string)RunDistributedWatcher(167382), res2);
            // Passing iscomp as true makes the element carry no text node. Attributes are applied
            // in the order filter, type, content, value, extra.
            return PushHelper(RunDistributedWatcher(170122), null, true, new WebReportExporter.ListenerPrototypeFilter[] { filterAttribute, typeAttribute, contentAttribute, valueAttribute, extraAttribute });
        }
        /// <summary>
        /// col handling: iscomp true forces null, so no text is added. Otherwise a col that passes
        /// ReadDistributedCreator becomes string.Empty, and then goes through the text steps below.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static XElement PushHelper(object setup, string col = "", bool iscomp = false, params WebReportExporter.ListenerPrototypeFilter[] attributes)
        {
            if (iscomp)
            {
                col = null;
            }
            else if (ReadDistributedCreator(col))
            {
                col = string.Empty;
            }
            // A null col as content adds nothing to the new element.
            var element = new XElement((XName)RestartDistributedIdentifier(setup), (object)col);
            if (col != null)
            {
                RunDistributedCandidate(element, string.Empty);
                // Elements whose name matches this value get col as a single FormC-normalized
                // node. All others get col split by the separators from
                // SelectDistributedCandidate. Each piece is normalized, with
                // LogoutDistributedVal() inserted only between pieces. Example: three pieces give
                // piece, separator, piece, separator, piece, because lineNumber < lines.Length is
                // false for the last one.
                if (PublishDistributedIdentifier(setup, RunDistributedWatcher(169462)))
                {
                    InitDistributedVal(element, FillDistributedCandidate(col, NormalizationForm.FormC));
                }
                else
                {
                    string[] lines = (string[])LogoutDistributedCandidate(col, SelectDistributedCandidate(PrintDistributedCandidate()));
                    int lineNumber = 1;
                    foreach (string line in lines)
                    {
                        InitDistributedVal(element, FillDistributedCandidate(line, NormalizationForm.FormC));
                        if (lineNumber < lines.Length)
                        {
                            InitDistributedVal(element, LogoutDistributedVal());
                        }
                        lineNumber++;
                    }
                }
            }
            // Each attribute whose name fails the StartDistributedCreator test is skipped. The
            // rest are added by name and value through TestDistributedCandidate, in array order.
            foreach (WebReportExporter.ListenerPrototypeFilter attribute in attributes)
            {
                string name = attribute == null ? null : attribute.Name;
                if (StartDistributedCreator(name))
                {
                    continue;
                }
                TestDistributedCandidate(element, RestartDistributedIdentifier(SetDistributedCandidate(attribute)), StartDistributedCandidate(attribute));
            }
            return element;
        }
        /// <summary>
        /// Builds a fixed report skeleton. The header text comes from the settings, and the
        /// settings element holds two constant attributes and no text.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private XElement InsertHelper()
        {
            XElement root = PushHelper(RunDistributedWatcher(170132));
            XElement header = PushHelper(RunDistributedWatcher(170144), (string)QueryDistributedIdentifier(exporterConnection));
            var kindAttribute = new WebReportExporter.ListenerPrototypeFilter((string)RunDistributedWatcher(169150), (string)RunDistributedWatcher(170158));
            var formatAttribute = new WebReportExporter.ListenerPrototypeFilter((string)RunDistributedWatcher(170210), (string)RunDistributedWatcher(170234));
            XElement settings = PushHelper(RunDistributedWatcher(170262), null, true, new WebReportExporter.ListenerPrototypeFilter[] { kindAttribute, formatAttribute });
            // Body text is built by ResolveDistributedCandidate from an empty-string first
            // argument and three parts. The middle part is a fixed string when the
            // GetDistributedWatcher flag is set and empty otherwise; the last part comes from
            // FindAttribute().
            string text = (string)ResolveDistributedCandidate(string.Empty, new string[] { (string)RunDistributedWatcher(170274), (string)(GetDistributedWatcher(exporterConnection) ? RunDistributedWatcher(174236) : string.Empty), FindAttribute() });
            XElement body = PushHelper(RunDistributedWatcher(167368), text);
            // Children are added in the order settings, header, body, even though header and body
            // were created first.
            ChangeDistributedVal(root, new object[] { settings, header, body });
            return root;
        }
        /// <summary>
        /// A null task yields an empty list element. selection, when given, is a byte array read in
        /// step with task: a zero byte drops the item at that position. index advances for every
        /// item, including nulls, so selection and rule stay aligned with task. Example: items [a,
        /// null, c] with mask [1, 1, 0] keep only a.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static XElement TestHelper(IEnumerable<object> task, object selection, string[] rule = null, bool removecounter2 = false)
        {
            XElement list = PushHelper(CustomerCustomer.DeleteGenericInitializer(169268));
            int index = 0;
            // With removecounter2 true, the first kept item is added unwrapped. A string becomes a
            // bare 161772-named element and any other item is added as is. wrapItems then turns
            // true, so every later item is wrapped normally.
            bool wrapItems = !removecounter2;
            if (task == null) return list;
            foreach (object item in task)
            {
                if (item != null)
                {
                    if (selection == null || ((byte[])selection)[index] != 0)
                    {
                        string text = item as string;
                        if (wrapItems)
                        {
                            if (text != null)
                            {
                                // rule supplies an optional per-position attribute value;
                                // rule[index] is read only for kept items.
                                WebReportExporter.ListenerPrototypeFilter ruleAttribute = rule == null ? null : new WebReportExporter.ListenerPrototypeFilter((string)CustomerCustomer.DeleteGenericInitializer(169136), rule[index]);
                                list.Add(PushHelper(CustomerCustomer.DeleteGenericInitializer(169276), text, false, ruleAttribute));
                            }
                            else
                                if (((XElement)item).Name == CustomerCustomer.DeleteGenericInitializer(169276))
                                {
                                    list.Add(item);
                                }
                                else
                                {
                                    WebReportExporter.ListenerPrototypeFilter ruleAttribute = rule == null ? null : new WebReportExporter.ListenerPrototypeFilter((string)CustomerCustomer.DeleteGenericInitializer(169136), rule[index]);
                                    XElement wrapper = PushHelper(CustomerCustomer.DeleteGenericInitializer(169276), null, false, ruleAttribute);
                                    wrapper.Add(item);
                                    list.Add(wrapper);
                                }
                        }
                        else
                        {
                            if (text != null)
                            {
                                WebReportExporter.ListenerPrototypeFilter ruleAttribute = rule == null ? null : new WebReportExporter.ListenerPrototypeFilter((string)CustomerCustomer.DeleteGenericInitializer(169136), rule[index]);
                                list.Add(PushHelper(CustomerCustomer.DeleteGenericInitializer(161772), text, false, ruleAttribute));
                            }
                            else
                            {
                                list.Add(item);
                            }
                            wrapItems = true;
                        }
                    }
                }
                index++;
            }
            return list;
        }
        /// <summary>
        /// Produces a container that holds one list element. Each string whose token byte is
        /// nonzero becomes a child named like TestHelper's unwrapped first item. token follows the
        /// same masking rule as selection in TestHelper: null keeps every value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static XElement ListHelper(IEnumerable<string> v, object token)
        {
            XElement container = PushHelper(CustomerCustomer.DeleteGenericInitializer(169550));
            XElement list = PushHelper(CustomerCustomer.DeleteGenericInitializer(169268));
            int index = 0;
            foreach (string value in v)
            {
                if (token == null || ((byte[])token)[index] != 0)
                {
                    list.Add(PushHelper(CustomerCustomer.DeleteGenericInitializer(161772), value));
                }
                index++;
            }
            container.Add(list);
            return container;
        }
        /// <summary>
        /// Creates an element with one constant type attribute. Because iscomp is false, its empty
        /// col still goes through the ReadDistributedCreator and text steps in PushHelper.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static XElement DeleteHelper()
        {
            WebReportExporter.ListenerPrototypeFilter typeAttribute = new WebReportExporter.ListenerPrototypeFilter((string)RunDistributedWatcher(169136), (string)RunDistributedWatcher(174662));
            return PushHelper(RunDistributedWatcher(169168), null, false, typeAttribute);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static XElement FindHelper()
        {
            return PushHelper(RunDistributedWatcher(169852), null, true);
        }
        /// <summary>
        /// Copies the source file into the output directory under the key derived from param.
        /// Nothing is copied if either exporterConnection flag checked below is set, if the key
        /// fails the StartDistributedCreator test, or if it equals any of the thirteen listed
        /// values.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CompareHelper(string param)
        {
            if (StartDistributedWatcher(exporterConnection))
            {
                return;
            }
            // This flag also selects the byte-reading branch in CallHelper, so in that mode no
            // file is copied.
            if (SortDistributedCandidate(exporterConnection))
            {
                return;
            }
            string key = (string)CloneDistributedIdentifier(param);
            if (StartDistributedCreator(key))
            {
                return;
            }
            if (PublishDistributedIdentifier(key, RunDistributedWatcher(137620))
                || PublishDistributedIdentifier(key, RunDistributedWatcher(137830))
                || PublishDistributedIdentifier(key, RunDistributedWatcher(137666))
                || PublishDistributedIdentifier(key, RunDistributedWatcher(137644))
                || PublishDistributedIdentifier(key, RunDistributedWatcher(137500))
                || PublishDistributedIdentifier(key, RunDistributedWatcher(137538))
                || PublishDistributedIdentifier(key, RunDistributedWatcher(137790))
                || PublishDistributedIdentifier(key, RunDistributedWatcher(137704))
                || PublishDistributedIdentifier(key, RunDistributedWatcher(137594))
                || PublishDistributedIdentifier(key, RunDistributedWatcher(137864))
                || PublishDistributedIdentifier(key, RunDistributedWatcher(137466))
                || PublishDistributedIdentifier(key, RunDistributedWatcher(137748))
                || PublishDistributedIdentifier(key, RunDistributedWatcher(137574)))
            {
                return;
            }
            // The target path is resolved from the output directory and the key with the same
            // helper CallHelper uses on its directory listing.
            string target = (string)RemoveDistributedWatcher(ManageDistributedWatcher(exporterConnection), key);
            FileSystemHelper.CopyFile(param, target, false);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public WebReportExporter()
        {
            ReadDistributedCandidate();
            MapDistributedCandidate(this);
        }

        internal static void MapDistributedCandidate(object instance)
        {
        }
        /// <summary>
        /// Flat-maps every individual fact of last through publisherStub.InterruptTask. The stub
        /// carries this exporter and the person so that callback can reach both. SelectMany is
        /// deferred, so the callback runs only when the result is enumerated.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private IEnumerable<RequestStubService<Fact, Person, FactWitnessType>> LogoutHelper(Person last)
        {
            var publisherStub = new WebReportExporter.ReponsePublisherStub();
            publisherStub.m_RecordPool = this;
            publisherStub._ProccesorPool = last;
            return publisherStub._ProccesorPool.AllIndividualFacts.SelectMany(new Func<Fact, IEnumerable<RequestStubService<Fact, Person, FactWitnessType>>>(publisherStub.InterruptTask));
        }
        /// <summary>
        /// Compares a value derived from the witness with one derived from the settings, using
        /// TextExtensions.AreEqual with its flag set to false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool CreateHelper(FactWitness res)
        {
            var witnessValue = ManageDistributedCandidate(res);
            var connectionValue = PatchDistributedConnection(PopDistributedVal(exporterConnection));
            return TextExtensions.AreEqual(witnessValue, connectionValue, false);
        }
        /// <summary>
        /// Pairs item with the age difference from Interceptor's birth date to Rules' birth date,
        /// computed in the calendar from the settings. The cast to WebReportSettings throws if
        /// exporterConnection holds another type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private ComparatorErrorMessage<AuthenticationPublisherStub<Person, Person>, Age> DestroyHelper(AuthenticationPublisherStub<Person, Person> item)
        {
            return new ComparatorErrorMessage<AuthenticationPublisherStub<Person, Person>, Age>(item, AgeCalculations.CalculateDifference(item.Interceptor.BirthDate, item.Rules.BirthDate, ((WebReportSettings)exporterConnection).CalendarDescriptor));
        }
    }
}
