using Telvozo.Authentication;
using Telvozo.MyFamilyTree;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;

namespace Telvozo.Dispatcher
{
    partial class Gedcom5Reader
    {
        /// <summary>
        /// Keeps this method as its own call frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CountRules(object data)
        {
            // One record is built per call. It is added to RepositoryCollection exactly once,
            // after the loop, whether the loop ended by level, by the flag or by end of input.
            Repository repository = new Repository();
            int? startLevel = ((GedcomLineBase)_WorkerThread).Level;
            string key = string.Empty;

            while (ReadDistributedParser())
            {
                // The flag is checked before each entry. On break, the record built so far is
                // still added to the collection.
                if (m_ComposerThread)
                {
                    break;
                }

                // Only a level-0 header of this kind sets the key. If the key was seen before, the
                // record takes the identifier already assigned to it. Otherwise the record's own
                // identifier is stored under the key, so later references resolve to this record.
                if (LoginDistributedParser(ManageDistributedParser(_WorkerThread), VerifyDistributedParser(156060))
                    && ((GedcomLineBase)_WorkerThread).Level == 0)
                {
                    key = (string)CustomizeDistributedExporter(_WorkerThread);
                    if (_ConfigThread.ContainsKey(key))
                    {
                        ViewDistributedExporter(repository, _ConfigThread[key]);
                    }
                    else
                    {
                        _ConfigThread.Add(key, (string)SearchDistributedParser(repository));
                    }
                }

                // This step runs before the level check, so the level tests below see the state
                // after it.
                MapDistributedParser();

                // The section ends when an entry's level is at or above the level where the method
                // started. The loop breaks before that entry is handled, and the partial record is
                // still added below. If Level is null, the comparison is false, so the loop runs
                // until the reader is exhausted.
                if (((GedcomLineBase)_WorkerThread).Level <= startLevel)
                {
                    break;
                }

                // Entries below level 1 belong to a child that no branch here reads, so they are
                // passed to ViewSetter and skipped.
                if (((GedcomLineBase)_WorkerThread).Level != 1)
                {
                    ViewSetter("", default(long?));
                    continue;
                }

                string name = (string)ManageDistributedParser(_WorkerThread);

                if (LoginDistributedParser(name, VerifyDistributedParser(55228)))
                {
                    LoginDistributedExporter(DisableDistributedPool(repository));
                }
                else if (LoginDistributedParser(name, VerifyDistributedParser(70810)))
                {
                    ResolveDistributedExporter(repository, ConcatDistributedExporter(_WorkerThread));
                }
                else if (LoginDistributedParser(name, VerifyDistributedParser(53988)))
                {
                    TestDistributedPool(repository, ChangeDistributedExporter());
                }
                else if (LoginDistributedParser(name, VerifyDistributedParser(55426)))
                {
                    DisableDistributedExporter(data, repository);
                }
                else if (LoginDistributedParser(name, VerifyDistributedParser(156396)))
                {
                    StartDistributedExporter(repository, ConcatDistributedExporter(_WorkerThread));
                    // This branch can change the record's identifier, so the map entry for the
                    // current key is overwritten. Without this, the key would still point at the
                    // identifier stored at the header.
                    _ConfigThread[key] = (string)SearchDistributedParser(repository);
                }
                else if (LoginDistributedParser(name, VerifyDistributedParser(157482)))
                {
                    GetSetter(repository);
                }
                else if (LoginDistributedParser(name, VerifyDistributedParser(156266)))
                {
                    SetDistributedExporter(repository, ConcatDistributedExporter(_WorkerThread));
                }
                else if (LoginDistributedParser(name, VerifyDistributedParser(159720))
                    || LoginDistributedParser(name, VerifyDistributedParser(159746))
                    || LoginDistributedParser(name, VerifyDistributedParser(55278))
                    || LoginDistributedParser(name, VerifyDistributedParser(55264))
                    || LoginDistributedParser(name, VerifyDistributedParser(55288))
                    || LoginDistributedParser(name, VerifyDistributedParser(159758))
                    || LoginDistributedParser(name, VerifyDistributedParser(159734))
                    || LoginDistributedParser(name, VerifyDistributedParser(70916))
                    || LoginDistributedParser(name, VerifyDistributedParser(57246))
                    || LoginDistributedParser(name, VerifyDistributedParser(159770))
                    || LoginDistributedParser(name, VerifyDistributedParser(159786)))
                {
                    // All of these entry names share one handler, which receives the record's
                    // value from DisableDistributedPool.
                    VerifyDistributedExporter(DisableDistributedPool(repository));
                }
                else
                {
                    // Unrecognised level-1 entries are skipped the same way as deeper ones, so the
                    // record is left unchanged.
                    ViewSetter("", default(long?));
                }
            }

            ((DataCollection)data).RepositoryCollection.Add(repository);
        }

        /// <summary>
        /// Same reading scheme as CountRules, but it builds an Author and keys identifiers in
        /// m_FacadeThread instead of _ConfigThread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ComputeRules(object data)
        {
            Author author = new Author();
            int? startLevel = ((GedcomLineBase)_WorkerThread).Level;
            string key = string.Empty;

            while (ReadDistributedParser())
            {
                if (m_ComposerThread)
                {
                    break;
                }

                if (LoginDistributedParser(ManageDistributedParser(_WorkerThread), VerifyDistributedParser(70692))
                    && ((GedcomLineBase)_WorkerThread).Level == 0)
                {
                    key = (string)CustomizeDistributedExporter(_WorkerThread);
                    if (m_FacadeThread.ContainsKey(key))
                    {
                        ViewDistributedExporter(author, m_FacadeThread[key]);
                    }
                    else
                    {
                        m_FacadeThread.Add(key, (string)SearchDistributedParser(author));
                    }

                    // When the record's identifier equals _TokenThread, CollectDistributedPool is
                    // called with true. This happens only at the header, after the identifier is
                    // settled.
                    if (LoginDistributedParser(SearchDistributedParser(author), _TokenThread))
                    {
                        CollectDistributedPool(author, true);
                    }
                }

                MapDistributedParser();

                if (((GedcomLineBase)_WorkerThread).Level <= startLevel)
                {
                    break;
                }

                if (((GedcomLineBase)_WorkerThread).Level != 1)
                {
                    ViewSetter("", default(long?));
                    continue;
                }

                string name = (string)ManageDistributedParser(_WorkerThread);

                if (LoginDistributedParser(name, VerifyDistributedParser(55228)))
                {
                    LoginDistributedExporter(SortDistributedPool(author));
                }
                else if (LoginDistributedParser(name, VerifyDistributedParser(70892))
                    || LoginDistributedParser(name, VerifyDistributedParser(55426)))
                {
                    DisableDistributedExporter(data, author);
                }
                else if (LoginDistributedParser(name, VerifyDistributedParser(53988)))
                {
                    FlushDistributedPool(author, ChangeDistributedExporter());
                }
                else if (LoginDistributedParser(name, VerifyDistributedParser(70800)))
                {
                    SetupDistributedPool(author, ConcatDistributedExporter(_WorkerThread));
                }
                else if (LoginDistributedParser(name, VerifyDistributedParser(156396)))
                {
                    StartDistributedExporter(author, ConcatDistributedExporter(_WorkerThread));
                    // Same as for repositories: the identifier may change here, so m_FacadeThread
                    // is updated under the current key.
                    m_FacadeThread[key] = (string)SearchDistributedParser(author);
                }
                else if (LoginDistributedParser(name, VerifyDistributedParser(157482)))
                {
                    GetSetter(author);
                }
                else if (LoginDistributedParser(name, VerifyDistributedParser(106720)))
                {
                    // If GetDistributedParser accepts the current value, the entry's value is
                    // stored directly. Otherwise the current and new values are joined through the
                    // format from VerifyDistributedParser(38380), so earlier content is kept
                    // rather than replaced.
                    if (GetDistributedParser(VisitDistributedPool(author)))
                    {
                        SearchDistributedPool(author, ConcatDistributedExporter(_WorkerThread));
                    }
                    else
                    {
                        SearchDistributedPool(author, GetDistributedPool(VerifyDistributedParser(38380), new string[] { (string)VisitDistributedPool(author), (string)ConcatDistributedExporter(_WorkerThread) }));
                    }
                }
                else if (LoginDistributedParser(name, VerifyDistributedParser(156266)))
                {
                    SetDistributedExporter(author, ConcatDistributedExporter(_WorkerThread));
                }
                else if (LoginDistributedParser(name, VerifyDistributedParser(156072)))
                {
                    CollectDistributedExporter(data, author);
                }
                else if (LoginDistributedParser(name, VerifyDistributedParser(159720))
                    || LoginDistributedParser(name, VerifyDistributedParser(159746))
                    || LoginDistributedParser(name, VerifyDistributedParser(55278))
                    || LoginDistributedParser(name, VerifyDistributedParser(55264))
                    || LoginDistributedParser(name, VerifyDistributedParser(55288))
                    || LoginDistributedParser(name, VerifyDistributedParser(159758))
                    || LoginDistributedParser(name, VerifyDistributedParser(159734))
                    || LoginDistributedParser(name, VerifyDistributedParser(70916))
                    || LoginDistributedParser(name, VerifyDistributedParser(57246))
                    || LoginDistributedParser(name, VerifyDistributedParser(159770))
                    || LoginDistributedParser(name, VerifyDistributedParser(159786)))
                {
                    // Same grouped handler as for repositories, given the value from
                    // SortDistributedPool.
                    VerifyDistributedExporter(SortDistributedPool(author));
                }
                else
                {
                    ViewSetter("", default(long?));
                }
            }

            ((Collection<Author>)ComputeDistributedPool(data)).Add(author);
        }
    }
}
