/*
 * Six methods each build one list of people for the exported web report and hand it to CheckHelper
 * together with the XElement they receive. Each starts from the People collection returned by
 * CloneDistributedCreator and narrows and reshapes it through a chain of Where, Select and
 * SelectMany delegates held by PageEvent.m_AttrEvent. The queries are deferred, so no delegate
 * runs until CheckHelper enumerates the sequence.
 */
using System.Linq;

namespace MyFamilyTree.Serialization
{
    using Telvozo.Listeners;
    using Telvozo.MyFamilyTree;
    using MyFamilyTree.Properties;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Xml.Linq;

    internal partial class WebReportExporter
    {
        /// <summary>
        /// NoInlining keeps this method as its own frame, so it stays visible in stack traces.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FlushHelper(XElement first)
        {
            // Filters and projections alternate, so their order matters: each Where sees the
            // output of the Select before it, and moving one changes which object it tests.
            IEnumerable<Person> people = CloneDistributedCreator().People
                .Where(PageEvent.m_AttrEvent.QueryException)
                .Select(PageEvent.m_AttrEvent.ConcatException)
                .Where(PageEvent.m_AttrEvent.InvokeException)
                .Select(PageEvent.m_AttrEvent.WriteException);
            // The XElement goes through unchanged; the first argument is derived from
            // SelectDistributedWatcher, and the string comes from a separate accessor.
            CheckHelper(AddDistributedCandidate(SelectDistributedWatcher()), first, people, (string)InsertDistributedCandidate(), true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FillHelper(XElement last)
        {
            // The query has the same Where, Select, Where, Select shape as FlushHelper, but it
            // uses a different set of delegates.
            IEnumerable<Person> people = CloneDistributedCreator().People
                .Where(PageEvent.m_AttrEvent.EnableException)
                .Select(PageEvent.m_AttrEvent.RateException)
                .Where(PageEvent.m_AttrEvent.MapException)
                .Select(PageEvent.m_AttrEvent.ForgotException);
            CheckHelper(CalcDistributedCandidate(SelectDistributedWatcher()), last, people, (string)OrderDistributedCandidate(), true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RemoveHelper(XElement instance)
        {
            IEnumerable<Person> people = CloneDistributedCreator().People
                .Select(PageEvent.m_AttrEvent.CloneException)
                .Where(PageEvent.m_AttrEvent.DisableException)
                .SelectMany(PageEvent.m_AttrEvent.CountException, PageEvent.m_AttrEvent.ComputeException)
                .Where(PageEvent.m_AttrEvent.RevertException)
                .Where(PageEvent.m_AttrEvent.OrderTask)
                .Select(PageEvent.m_AttrEvent.SetupTask)
                .Where(PageEvent.m_AttrEvent.SetTask)
                .Select(PageEvent.m_AttrEvent.InitTask);
            // Across all six methods, only the watcher-based helper, the string accessor and the
            // query differ; the final true is passed every time.
            CheckHelper(CancelDistributedCandidate(SelectDistributedWatcher()), instance, people, (string)CloneDistributedCandidate(), true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CancelHelper(XElement spec)
        {
            IEnumerable<Person> people = CloneDistributedCreator().People
                .Select(PageEvent.m_AttrEvent.AwakeTask)
                .Where(PageEvent.m_AttrEvent.RunTask)
                .SelectMany(PageEvent.m_AttrEvent.ReflectTask, PageEvent.m_AttrEvent.PostTask)
                .Where(PageEvent.m_AttrEvent.PopTask)
                .Select(PageEvent.m_AttrEvent.CalcTask)
                .Where(PageEvent.m_AttrEvent.ResolveTask)
                .Select(PageEvent.m_AttrEvent.ConnectTask);
            CheckHelper(EnableDistributedCandidate(SelectDistributedWatcher()), spec, people, (string)RestartDistributedCandidate(), true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CalculateHelper(XElement i)
        {
            IEnumerable<Person> people = CloneDistributedCreator().People
                .Where(PageEvent.m_AttrEvent.RestartTask)
                .Select(PageEvent.m_AttrEvent.PrintTask)
                .Where(PageEvent.m_AttrEvent.NewTask)
                .SelectMany(PageEvent.m_AttrEvent.MoveTask, PageEvent.m_AttrEvent.PrepareTask)
                .Select(PageEvent.m_AttrEvent.DefineTask)
                .Where(PageEvent.m_AttrEvent.RegisterTask)
                .Select(PageEvent.m_AttrEvent.PublishTask);
            CheckHelper(AwakeDistributedCandidate(SelectDistributedWatcher()), i, people, (string)MoveDistributedCandidate(), true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CollectHelper(XElement v)
        {
            IEnumerable<Person> people = CloneDistributedCreator().People
                .Select(PageEvent.m_AttrEvent.ExcludeTask)
                .Where(PageEvent.m_AttrEvent.SearchTask)
                .SelectMany(PageEvent.m_AttrEvent.SortTask, PageEvent.m_AttrEvent.ManageTask)
                .Select(PageEvent.m_AttrEvent.GetTask)
                .Where(PageEvent.m_AttrEvent.CustomizeTask)
                .Select(PageEvent.m_AttrEvent.VerifyTask);
            // As in the other methods, the query is still unevaluated when CheckHelper receives
            // it.
            CheckHelper(ListDistributedCandidate(SelectDistributedWatcher()), v, people, (string)DestroyDistributedCandidate(), true);
        }
    }
}
