using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Telvozo.MyFamilyTree;
using MyFamilyTree.Messages;
using Telvozo.Maps;
using MyFamilyTree.Filter;
using MyFamilyTree.Classes;
using Telvozo.Mocks;
using Telvozo.Authentication;
namespace Telvozo.Dispatcher
{
    partial class Gedcom5Reader
    {
[MethodImpl(MethodImplOptions.NoInlining)]
private static void FindSetter(object task)
{
List<Citation> citations = new List<Citation>();
// Each selector delegate is built on first use and stored in a ThreadRegistry field, so later
// calls reuse the cached instance instead of allocating a new one.
IEnumerable<Citation> nameCitations = ((DataCollection)task).PeopleCollection.SelectMany(ThreadRegistry._InterceptorRegistry ?? (ThreadRegistry._InterceptorRegistry = new Func<Person, IEnumerable<Name>>(ThreadRegistry.m_ConnectionRegistry.NewClass)), ThreadRegistry.rulesRegistry ?? (ThreadRegistry.rulesRegistry = new Func<Person, Name, PersonItemPair<Person, Name>>(ThreadRegistry.m_ConnectionRegistry.MoveClass))).SelectMany(ThreadRegistry._SetterRegistry ?? (ThreadRegistry._SetterRegistry = new Func<PersonItemPair<Person, Name>, IEnumerable<Citation>>(ThreadRegistry.m_ConnectionRegistry.PrepareClass)), ThreadRegistry.m_ComparatorRegistry ?? (ThreadRegistry.m_ComparatorRegistry = new Func<PersonItemPair<Person, Name>, Citation, Citation>(ThreadRegistry.m_ConnectionRegistry.DefineClass)));
IEnumerable<Citation> associationCitations = ((DataCollection)task).PeopleCollection.SelectMany(ThreadRegistry.printerRegistry ?? (ThreadRegistry.printerRegistry = new Func<Person, IEnumerable<Association>>(ThreadRegistry.m_ConnectionRegistry.RegisterClass)), ThreadRegistry.m_AttributeRegistry ?? (ThreadRegistry.m_AttributeRegistry = new Func<Person, Association, BridgeStubMap<Person, Association>>(ThreadRegistry.m_ConnectionRegistry.PublishClass))).SelectMany(ThreadRegistry.m_HelperRegistry ?? (ThreadRegistry.m_HelperRegistry = new Func<BridgeStubMap<Person, Association>, IEnumerable<Citation>>(ThreadRegistry.m_ConnectionRegistry.ExcludeClass)), ThreadRegistry.m_RegRegistry ?? (ThreadRegistry.m_RegRegistry = new Func<BridgeStubMap<Person, Association>, Citation, Citation>(ThreadRegistry.m_ConnectionRegistry.SearchClass)));
IEnumerable<Citation> factCitations = ((DataCollection)task).PeopleCollection.SelectMany(ThreadRegistry.m_ReaderRegistry ?? (ThreadRegistry.m_ReaderRegistry = new Func<Person, IEnumerable<Fact>>(ThreadRegistry.m_ConnectionRegistry.SortClass)), ThreadRegistry.m_MerchantRegistry ?? (ThreadRegistry.m_MerchantRegistry = new Func<Person, Fact, BroadcasterPrototypeFilter<Person, Fact>>(ThreadRegistry.m_ConnectionRegistry.ManageClass))).SelectMany(ThreadRegistry.singletonRegistry ?? (ThreadRegistry.singletonRegistry = new Func<BroadcasterPrototypeFilter<Person, Fact>, IEnumerable<Citation>>(ThreadRegistry.m_ConnectionRegistry.GetClass)), ThreadRegistry.m_RuleRegistry ?? (ThreadRegistry.m_RuleRegistry = new Func<BroadcasterPrototypeFilter<Person, Fact>, Citation, Citation>(ThreadRegistry.m_ConnectionRegistry.CustomizeClass)));
IEnumerable<Citation> personCitations = ((DataCollection)task).PeopleCollection.SelectMany(ThreadRegistry.indexerRegistry ?? (ThreadRegistry.indexerRegistry = new Func<Person, IEnumerable<Citation>>(ThreadRegistry.m_ConnectionRegistry.VerifyClass)), ThreadRegistry._ReponseRegistry ?? (ThreadRegistry._ReponseRegistry = new Func<Person, Citation, Citation>(ThreadRegistry.m_ConnectionRegistry.FlushClass)));
IEnumerable<Citation> spouseCitations = ((DataCollection)task).PeopleCollection.SelectMany(ThreadRegistry.parserRegistry ?? (ThreadRegistry.parserRegistry = new Func<Person, IEnumerable<SpouseRelationship>>(ThreadRegistry.m_ConnectionRegistry.FillClass)), ThreadRegistry.m_MapperRegistry ?? (ThreadRegistry.m_MapperRegistry = new Func<Person, SpouseRelationship, ListInvocationClass<Person, SpouseRelationship>>(ThreadRegistry.m_ConnectionRegistry.RemoveClass))).SelectMany(ThreadRegistry._TagRegistry ?? (ThreadRegistry._TagRegistry = new Func<ListInvocationClass<Person, SpouseRelationship>, IEnumerable<Citation>>(ThreadRegistry.m_ConnectionRegistry.CancelClass)), ThreadRegistry.m_ContextRegistry ?? (ThreadRegistry.m_ContextRegistry = new Func<ListInvocationClass<Person, SpouseRelationship>, Citation, Citation>(ThreadRegistry.m_ConnectionRegistry.CalculateClass)));
IEnumerable<Citation> fileCitations = ((DataCollection)task).PackagedFileCollection.SelectMany(ThreadRegistry.containerRegistry ?? (ThreadRegistry.containerRegistry = new Func<PackagedFile, IEnumerable<Citation>>(ThreadRegistry.m_ConnectionRegistry.CollectClass)), ThreadRegistry.exporterRegistry ?? (ThreadRegistry.exporterRegistry = new Func<PackagedFile, Citation, Citation>(ThreadRegistry.m_ConnectionRegistry.ReadClass)));
IEnumerable<Citation> candidateCitations = _StatusThread.SelectMany(ThreadRegistry.m_PageRegistry ?? (ThreadRegistry.m_PageRegistry = new Func<CandidatePolicy, IEnumerable<Citation>>(ThreadRegistry.m_ConnectionRegistry.InstantiateClass)), ThreadRegistry.m_AttrRegistry ?? (ThreadRegistry.m_AttrRegistry = new Func<CandidatePolicy, Citation, Citation>(ThreadRegistry.m_ConnectionRegistry.InterruptClass)));
// The lazy queries are drained into one list in a fixed order: names, associations, facts, person,
// spouse, files, then candidates. Each source is walked once, and all citations are collected
// before any of them is changed.
citations.AddRange(nameCitations);
citations.AddRange(associationCitations);
citations.AddRange(factCitations);
citations.AddRange(personCitations);
citations.AddRange(spouseCitations);
citations.AddRange(fileCitations);
citations.AddRange(candidateCitations);
foreach (Citation citation in citations)
{
// Every lookup pair is tested against every citation. A citation that matches several keys
// receives each matching value in m_ValThread order.
foreach (KeyValuePair<string, string> pair in m_ValThread)
{
// When InitDistributedParser reports true, a citation with no mapped value is skipped before
// AreEqual is asked about it.
if (InitDistributedParser() && CustomizeDistributedMapping(citation) == null) continue;
if (!TextExtensions.AreEqual(CustomizeDistributedMapping(citation), pair.Key, false)) continue;
InvokeDistributedPool(citation, pair.Value);
}
}
IEnumerator<Source> sources = ((DataCollection)task).SourceCollection.GetEnumerator();
InitDistributedParser();
// people is assigned only on the path that walks sources. Otherwise it stays null when it reaches
// the loop below.
IEnumerator<Person> people = null;
if (!FindDistributedParser())
{
try
{
while (ComputeDistributedParser(sources))
{
Source source = sources.Current;
foreach (KeyValuePair<string, string> pair in m_ValThread)
{
// A fresh repository enumerator is taken for each lookup pair, so every pair sees the full
// repository list of the source.
IEnumerator<SourceRepositoryCitation> repositories = source.Repositories.GetEnumerator();
try
{
while (ComputeDistributedParser(repositories))
{
SourceRepositoryCitation repository = repositories.Current;
FindDistributedParser();
if (InitDistributedParser() && ViewDistributedMapping(repository) == null) continue;
if (!TextExtensions.AreEqual(ViewDistributedMapping(repository), pair.Key, false)) continue;
CheckDistributedPool(repository, pair.Value);
}
}
finally
{
// Releasing the enumerator in finally happens even when a pair's handling throws partway through.
if (repositories != null) PushDistributedParser(repositories);
}
}
}
}
finally
{
if (sources != null) PushDistributedParser(sources);
}
people = ((DataCollection)task).PeopleCollection.GetEnumerator();
}
try
{
while (ComputeDistributedParser(people))
{
Person person = people.Current;
foreach (KeyValuePair<string, string> pair in m_ValThread)
{
foreach (Association association in person.Associations)
{
// Associations without a mapped value are never passed on, whatever the parser state.
if (InitDistributedMapping(association) == null) continue;
// When FindDistributedParser is true, the key match is bypassed and every association with a
// mapped value is updated.
if (!FindDistributedParser() && !TextExtensions.AreEqual(InitDistributedMapping(association), pair.Key, false)) continue;
StopDistributedCallback(association, pair.Value);
}
}
}
}
finally
{
if (people != null) PushDistributedParser(people);
}
foreach (CandidatePolicy candidate in _StatusThread)
{
// The rewritten paths are copied into a new list first, so ReplaceContents does not replace the
// collection while it is being enumerated.
List<string> multimedia = candidate.Multimedia.Select(ThreadRegistry.callbackRegistry ?? (ThreadRegistry.callbackRegistry = new Func<string, string>(ThreadRegistry.m_ConnectionRegistry.CheckClass))).ToList();
CollectionHelpers.ReplaceContents(candidate.Multimedia, multimedia);
}
}
[MethodImpl(MethodImplOptions.NoInlining)]
private static void CompareSetter()
{
ResolveDistributedPool(m_ServerThread);
InitDistributedParser();
bool resetState = true;
if (!FindDistributedParser())
{
ResolveDistributedPool(_DatabaseThread);
NewDistributedPool(_AdvisorThread);
FindDistributedMapping(_MockThread);
if (InitDistributedParser())
{
ResolveDistributedPool(_ConfigThread);
ResolveDistributedPool(baseThread);
ResolveDistributedPool(m_RefThread);
ResolveDistributedPool(m_FacadeThread);
// The body runs at least once and repeats until InitDistributedParser reports true.
do
{
ResolveDistributedPool(m_ValThread);
UpdateDistributedMapping(managerThread);
ValidateDistributedMapping(productThread);
UpdateDistributedMapping(watcherThread);
}
while (!InitDistributedParser());
ReadDistributedPool(_StatusThread);
_TokenThread = string.Empty;
}
else
{
// This branch skips the field reset below, and reflect keeps its default of true.
resetState = false;
}
}
bool reflect = true;
if (resetState)
{
_SerializerThread = 0L;
m_SpecificationThread = true;
m_InstanceThread = "global_var_contents_mode_key";
// Returning here leaves the remaining fields untouched and skips the candidate reflection.
// QueryDistributedMapping still runs first.
if (FindDistributedParser())
{
QueryDistributedMapping();
return;
}
_ModelThread = "pin_C";
if (InitDistributedParser())
{
_GlobalThread = null;
m_UtilsThread = string.Empty;
}
m_ConfigurationThread = false;
m_WrapperThread = 0L;
m_RequestThread = 0L;
// After a reset, candidates are reflected only when the parser check passes.
reflect = InitDistributedParser();
}
if (reflect) ReflectDistributedMapping(_CandidateThread);
// The field is read once into a local, so the value checked for null is the same one that is
// passed on.
object parameters = paramsThread;
if (parameters != null) ResetDistributedMapping(parameters);
object interpreter = interpreterThread;
if (interpreter != null) IncludeDistributedMapping(interpreter);
QueryDistributedMapping();
}
[MethodImpl(MethodImplOptions.NoInlining)]
private static void LogoutSetter()
{
// A call made while the flag is clear only re-arms it. CreateSetter clears it for any nonzero
// level, so the next call here becomes a no-op.
if (!m_SpecificationThread)
{
m_SpecificationThread = true;
return;
}
while (true)
{
// Queries pushed back onto the candidate stack are taken first, newest first. The info source is
// read only when the stack is empty.
string query = _CandidateThread.Any() ? _CandidateThread.Pop() : (string)ConnectDistributedMapping(m_InfoThread);
TestDistributedMapping(query);
bool view = false;
while (!view)
{
if (ReadDistributedParser())
{
string connection = (string)ConnectDistributedMapping(m_InfoThread);
DisableDistributedMapping(_MappingThread, connection);
if (GetDistributedParser(ManageDistributedParser(_MappingThread)))
{
query = (string)PatchDistributedExporter(query, connection);
FindDistributedParser();
if (InitDistributedParser())
TestDistributedMapping(query);
else
view = true;
continue;
}
// The connection is kept on the stack so a later pass of the outer loop picks it up as its query.
_CandidateThread.Push(connection);
}
if (GetDistributedParser(query))
{
view = true;
}
else if (InitDistributedParser())
{
if (!GetDistributedParser(ManageDistributedParser(_WorkerThread))) return;
view = true;
}
}
// ViewSetter repeats until a read succeeds, which starts the outer loop again, or until the parser
// check passes, which ends the method.
while (true)
{
ViewSetter("", (long?)null);
if (ReadDistributedParser()) break;
if (InitDistributedParser()) return;
}
}
}
[MethodImpl(MethodImplOptions.NoInlining)]
private static bool CreateSetter(int? res)
{
// A null res makes the lifted comparison false, so the method returns false and changes no state.
if (((GedcomLineBase)_WorkerThread).Level <= res)
{
// Level 0 sets the composer flag, and any other level within range clears the specification flag.
if (((GedcomLineBase)_WorkerThread).Level == 0) m_ComposerThread = true;
if (((GedcomLineBase)_WorkerThread).Level != 0) m_SpecificationThread = false;
return true;
}
return false;
}
[MethodImpl(MethodImplOptions.NoInlining)]
private static bool DestroySetter() => !CollectDistributedMapping(m_InfoThread) || _CandidateThread.Any();
/// <summary>
/// The value of the current line with the continuation lines under it: the first tag adds a
/// line break before its text, the second joins its text on. Any other line ends the value and
/// is left for the caller's loop.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
private static string MoveSetter()
{
int? level = ((GedcomLineBase)_WorkerThread).Level;
string text = ((GedcomLineBase)_WorkerThread).Data;
bool isMultiLine = false;
while (DestroySetter() && !m_ComposerThread)
{
LogoutSetter();
if (CreateSetter(level)) break;
string tag = ((GedcomLineBase)_WorkerThread).Tag;
bool isLine = LoginDistributedParser(tag, VerifyDistributedParser(70904));
if (!isLine && !LoginDistributedParser(tag, VerifyDistributedParser(157804)))
{
m_SpecificationThread = false;
break;
}
if (!isMultiLine)
{
paramsThread.Clear();
paramsThread.Append(text);
isMultiLine = true;
}
if (isLine) paramsThread.AppendLine();
paramsThread.Append(((GedcomLineBase)_WorkerThread).Data);
}
return isMultiLine ? paramsThread.ToString() : text;
}
    }
}
