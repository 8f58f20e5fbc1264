using Telvozo.Authentication;
using Telvozo.MyFamilyTree;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Telvozo.Dispatcher
{
    internal partial class Gedcom5Reader
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void RevertRules(object spec)
        {
            int? level = ((GedcomLineBase)_WorkerThread).Level;

            while (ReadDistributedParser())
            {
                if (m_ComposerThread)
                    return;

                MapDistributedParser();

                int? current = ((GedcomLineBase)_WorkerThread).Level;
                if (current <= level)
                    return;

                int? depth = ((GedcomLineBase)_WorkerThread).Level;
                if (depth != 1)
                {
                    ViewSetter("", null);
                    continue;
                }

                string name = (string)ManageDistributedParser(_WorkerThread);

                if (LoginDistributedParser(name, VerifyDistributedParser(156246))
                    || LoginDistributedParser(name, VerifyDistributedParser(58912))
                    || LoginDistributedParser(name, VerifyDistributedParser(118538)))
                {
                    continue;
                }

                if (LoginDistributedParser(name, VerifyDistributedParser(70692)))
                {
                    if (!m_FacadeThread.ContainsKey((string)AddDistributedExporter(_WorkerThread)))
                        m_FacadeThread.Add((string)AddDistributedExporter(_WorkerThread), (string)InsertDistributedExporter());

                    PushDistributedPool(FillDistributedParser(spec), m_FacadeThread[(string)AddDistributedExporter(_WorkerThread)]);
                }
                else if (LoginDistributedParser(name, VerifyDistributedParser(55426)))
                {
                    DisableDistributedExporter(spec, FillDistributedParser(spec));
                }
                else if (LoginDistributedParser(name, VerifyDistributedParser(157482)))
                {
                    GetSetter((ObjectBase)FillDistributedParser(spec));
                }
                else if (LoginDistributedParser(name, VerifyDistributedParser(71556)))
                {
                    RunDistributedPool(FillDistributedParser(spec), SortSetter<LDSTempleCode>(ConcatDistributedExporter(_WorkerThread), LDSTempleCode.BLANK));
                }
                else if (LoginDistributedParser(name, VerifyDistributedParser(156266)))
                {
                    SetDistributedExporter(FillDistributedParser(spec), ConcatDistributedExporter(_WorkerThread));
                }
                else if (LoginDistributedParser(name, VerifyDistributedParser(58672)))
                {
                    string value = (string)FillDistributedPool(ConcatDistributedExporter(_WorkerThread));
                    bool flag = LoginDistributedParser(value, VerifyDistributedParser(51194))
                        || LoginDistributedParser(value, VerifyDistributedParser(58122));

                    PrintDistributedPool(FillDistributedParser(spec), flag);
                }
                else
                {
                    ViewSetter("", null);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OrderSetter(object collection)
        {
            Task task = new Task();
            int? level = ((GedcomLineBase)_WorkerThread).Level;

            while (ReadDistributedParser() && !m_ComposerThread)
            {
                MapDistributedParser();

                int? current = ((GedcomLineBase)_WorkerThread).Level;
                if (current <= level)
                    break;

                int? depth = ((GedcomLineBase)_WorkerThread).Level;
                if (depth != 1)
                {
                    ViewSetter("", null);
                    continue;
                }

                string name = (string)ManageDistributedParser(_WorkerThread);

                if (LoginDistributedParser(name, VerifyDistributedParser(156370)))
                {
                    StartDistributedPool(task, SortSetter<TaskPriority>(ConcatDistributedExporter(_WorkerThread), TaskPriority.Low));
                }
                else if (LoginDistributedParser(name, VerifyDistributedParser(156276)))
                {
                    SelectDistributedPool(task, ChangeDistributedExporter());
                }
                else if (LoginDistributedParser(name, VerifyDistributedParser(156356)))
                {
                    SetDistributedPool(task, SortSetter<TaskStatus>(ConcatDistributedExporter(_WorkerThread), TaskStatus.NotStarted));
                }
                else if (LoginDistributedParser(name, VerifyDistributedParser(156304)))
                {
                    task.StartDate = global::MyFamilyTree.Messages.GedcomValueParser.ParseGedcomJDate(ConcatDistributedExporter(_WorkerThread));
                }
                else if (LoginDistributedParser(name, VerifyDistributedParser(156396)))
                {
                    StartDistributedExporter(task, ConcatDistributedExporter(_WorkerThread));
                }
                else if (LoginDistributedParser(name, VerifyDistributedParser(157482)))
                {
                    GetSetter(task);
                }
                else if (LoginDistributedParser(name, VerifyDistributedParser(156342)))
                {
                    task.CompletedDate = global::MyFamilyTree.Messages.GedcomValueParser.ParseGedcomJDate(ConcatDistributedExporter(_WorkerThread));
                }
                else if (LoginDistributedParser(name, VerifyDistributedParser(156290)))
                {
                    LogoutDistributedPool(task, ChangeDistributedExporter());
                }
                else
                {
                    ViewSetter("", null);
                }
            }

            ((DataCollection)collection).TaskCollection.Add(task);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetupSetter()
        {
            int? level = ((GedcomLineBase)_WorkerThread).Level;

            while (ReadDistributedParser() && !m_ComposerThread)
            {
                MapDistributedParser();

                if (CreateSetter(level))
                    return;

                string name = (string)ManageDistributedParser(_WorkerThread);
                int count;

                if (LoginDistributedParser(name, VerifyDistributedParser(70636)))
                {
                    int.TryParse((string)ConcatDistributedExporter(_WorkerThread), out count);
                    ReadDistributedPool(_StatusThread);
                    _StatusThread = new List<CandidatePolicy>(ToTableCapacity(count));
                }
                else if (LoginDistributedParser(name, VerifyDistributedParser(54674)))
                {
                    int.TryParse((string)ConcatDistributedExporter(_WorkerThread), out count);
                    ResolveDistributedPool(_DatabaseThread);
                    _DatabaseThread = new Dictionary<string, string>(ToTableCapacity(count));
                }
                else if (LoginDistributedParser(name, VerifyDistributedParser(70612)))
                {
                    int.TryParse((string)ConcatDistributedExporter(_WorkerThread), out count);
                    ResolveDistributedPool(m_ServerThread);
                    m_ServerThread = new Dictionary<string, string>(ToTableCapacity(count));
                }
                else if (LoginDistributedParser(name, VerifyDistributedParser(156084)))
                {
                    int.TryParse((string)ConcatDistributedExporter(_WorkerThread), out count);
                }
                else if (LoginDistributedParser(name, VerifyDistributedParser(70692)))
                {
                    int.TryParse((string)ConcatDistributedExporter(_WorkerThread), out count);
                    ResolveDistributedPool(m_FacadeThread);
                    m_FacadeThread = new Dictionary<string, string>(ToTableCapacity(count));
                }
                else if (LoginDistributedParser(name, VerifyDistributedParser(55426)))
                {
                    int.TryParse((string)ConcatDistributedExporter(_WorkerThread), out count);
                    NewDistributedPool(_AdvisorThread);
                    _AdvisorThread = new Dictionary<string, Note>(ToTableCapacity(count));
                }
                else if (LoginDistributedParser(name, VerifyDistributedParser(156072)))
                {
                    int.TryParse((string)ConcatDistributedExporter(_WorkerThread), out count);
                    ResolveDistributedPool(m_RefThread);
                    m_RefThread = new Dictionary<string, string>(ToTableCapacity(count));
                }
                else if (LoginDistributedParser(name, VerifyDistributedParser(156060)))
                {
                    int.TryParse((string)ConcatDistributedExporter(_WorkerThread), out count);
                    ResolveDistributedPool(_ConfigThread);
                    _ConfigThread = new Dictionary<string, string>(ToTableCapacity(count));
                }
            }
        }

        private static int ToTableCapacity(int count)
        {
            return count > 0 && count <= int.MaxValue / 4 ? count * 4 : 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetSetter(object asset, object ivk)
        {
            if (!MapDistributedPool(ivk))
                return;

            string name = (string)ManageDistributedPool(ivk);

            if (m_ValThread.ContainsKey(name))
                return;

            m_ValThread.Add((string)SearchDistributedParser(asset), name);
            ViewDistributedExporter(asset, name);
        }
    }
}
