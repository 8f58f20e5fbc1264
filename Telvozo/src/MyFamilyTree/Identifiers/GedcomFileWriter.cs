/*
 * Writes a DataCollection to a file at a given path and returns whether this succeeded. Export
 * sets a run of flags and keeps the collection, the path and an optional renamed path in fields.
 * It then opens a StreamWriter on the path and calls a fixed sequence of *Rules steps that share
 * those fields. Most of the steps before RestartRules pass people, sources, repositories, authors,
 * tasks, notes and packaged files through CountDistributedFacade, keyed by a per-kind object, and
 * fill valueThread and _DicThread. RestartRules then writes the header lines. Any exception in
 * these steps is logged and makes Export return false.
 */
using Telvozo.MyFamilyTree;
using MyFamilyTree.Classes;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;

namespace MyFamilyTree.Identifiers
{
    /// <summary>
    /// Класс для назначения идентификаторов импортируемым объектам
    /// </summary>
    internal partial class GedcomFileWriter : IDisposable
    {
        /// <summary>
        /// Each readonly object field below is the first argument that one kind of item is passed
        /// with to CountDistributedFacade: decoratorThread for people, _ProducerThread for sources,
        /// m_PolicyThread for repositories, m_RegistryThread for values in ResolveRules,
        /// m_EventThread for media objects, _ClientThread for authors and creatorThread for tasks.
        /// _PoolThread instead goes to DeleteDistributedRecord together with the whole collection.
        /// </summary>
        private readonly object decoratorThread;
        private readonly object _ProducerThread;
        private readonly object m_PolicyThread;
        private readonly object m_RegistryThread;
        private readonly object m_EventThread;
        private readonly object _ClientThread;
        private readonly object creatorThread;
        private readonly object _PoolThread;

        // Хэш-таблица соответствия новых идентификаторов исходным
        private readonly Dictionary<string, string> valueThread;
        /// <summary>
        /// Holds media objects keyed by CompareDistributedRecord. ConnectRules adds only the first
        /// object for a key, so later objects with the same key are dropped.
        /// </summary>
        private readonly Dictionary<string, Telvozo.Watchers.GedcomMediaObject> _DicThread;

        /// <summary>
        /// While Export's using block runs, listenerThread is the open StreamWriter. customerThread
        /// is the DataCollection passed to Export, and interceptorThread is its output path.
        /// rulesThread is the renamed path, or string.Empty when no rename was made. setterThread
        /// is the value computed at the start of Export.
        /// </summary>
        private object listenerThread;
        private object customerThread;
        private object interceptorThread;
        private object rulesThread;
        private object setterThread;

        /// <summary>
        /// RestartRules writes the collection's ViewDistributedRecord value only if this list
        /// contains it; otherwise it writes a fixed fallback string.
        /// </summary>
        private readonly List<string> _ComparatorThread;
        private static readonly object m_PrinterThread = null;

        private object m_AttributeThread;

        private bool _HelperThread;
        private bool regThread;
        private bool _ReaderThread;
        private bool merchantThread;
        private bool singletonThread;
        private bool ruleThread;
        private bool _IndexerThread;
        private bool reponseThread;
        private bool m_ParserThread;
        private bool mapperThread;
        private bool tagThread;
        private bool m_ContextThread;
        /// <summary>
        /// ConnectRules checks whether a media object's StopDistributedRecord value is a key here.
        /// This check only matters when reponseThread is false.
        /// </summary>
        private readonly Dictionary<string, string> containerThread;

        #region
        /// <summary>
        /// Установка правил переноса данных за пределами конструктора объекта
        /// </summary>
        /// <param name="pol">Путь к файлу журнала</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal bool Export(DataCollection param, string pol, bool skiprule, string vis2 = null)
        {
            // Each flag gets its own fresh SetupDistributedFacade() result. The flags are instance
            // fields, so every call to Export sets them again. RestartRules later reads
            // _HelperThread, and ConnectRules reads reponseThread.
            _HelperThread = ComputeDistributedFacade(SetupDistributedFacade());
            regThread = PushDistributedFacade(SetupDistributedFacade());
            _ReaderThread = RunDistributedFacade(SetupDistributedFacade());
            merchantThread = FillDistributedFacade(SetupDistributedFacade());
            singletonThread = PrintDistributedFacade(SetupDistributedFacade());
            ruleThread = SelectDistributedFacade(SetupDistributedFacade());
            _IndexerThread = LogoutDistributedFacade(SetupDistributedFacade());
            reponseThread = SetDistributedFacade(SetupDistributedFacade());
            m_ParserThread = StartDistributedFacade(SetupDistributedFacade());
            mapperThread = ResolveDistributedFacade(SetupDistributedFacade());
            tagThread = NewDistributedFacade(SetupDistributedFacade());
            // This line reads regThread, so it must stay after the line that assigns regThread.
            // m_ContextThread is true only when both the ReadDistributedFacade result and
            // regThread are true.
            m_ContextThread = ReadDistributedFacade(SetupDistributedFacade()) && regThread;
            customerThread = param;
            interceptorThread = pol;

            // Reset on every call so that, when skiprule is false, the catch block and
            // RestartRules see string.Empty rather than a path left over from an earlier export.
            rulesThread = string.Empty;

            setterThread = RemoveDistributedFacade(ManageDistributedFacade(MapDistributedFacade()));

            // If any step below throws, the catch block passes rulesThread and the output path to
            // two cleanup calls, logs the exception and returns false.
            try
            {
                // When vis2 is null, the target name is derived from pol by
                // LoginDistributedFacade. The resulting path is kept in rulesThread, and
                // RestartRules later uses it to build the photo's destination.
                if (skiprule)
                    rulesThread = Telvozo.Services.FileSystemHelper.Rename(VerifyDistributedFacade(pol), vis2 ?? LoginDistributedFacade(pol), false);

                // Runs on the output path before the writer opens it.
                WriteDistributedFacade(interceptorThread);

                // With append set to false, StreamWriter replaces any existing file at the path.
                // The encoding comes from CheckDistributedFacade.
                using (StreamWriter writer = new StreamWriter((string)interceptorThread, false, (Encoding)CheckDistributedFacade()))
                {
                    listenerThread = writer;

                    // The order matters: every collection pass runs before RestartRules writes the
                    // header. For example, InitRules has already passed each author through
                    // _ClientThread before RestartRules looks up the header's author value in the
                    // same way.
                    PopRules();
                    CalcRules();
                    ReflectRules();
                    RunRules();
                    AwakeRules();
                    SetRules();
                    InitRules();
                    PostRules();
                    RestartRules();
                    PrintRules();
                    NewRules();
                    MoveRules();
                    PrepareRules();
                    DefineRules();
                    RegisterRules();
                    ExcludeRules();
                    PublishRules();
                    SearchRules();
                    SortRules();

                    // Runs while the writer is still open, before the using block disposes it.
                    RateDistributedFacade(listenerThread);

                }

                // Reached only when every step has finished without throwing.
                return true;
            }
            catch (Exception ex) { ForgotDistributedFacade(rulesThread); CalculateDistributedFacade(interceptorThread); global::Telvozo.MyFamilyTree.Logger.Log(ex, true); return false; }
        }

        /// <summary>
        /// Инициализация списка репозиториев
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SetRules()
        {
            // Every repository in RepositoryCollection goes through CountDistributedFacade under
            // m_PolicyThread.
            foreach (Telvozo.MyFamilyTree.Repository repository in ((DataCollection)customerThread).RepositoryCollection)
                CountDistributedFacade(m_PolicyThread, InvokeDistributedFacade(repository));
        }

        /// <summary>
        /// Инициализация списка авторов
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitRules()
        {
            // The author collection comes from RevertDistributedFacade. RestartRules reads the
            // same source to choose the header's author value.
            foreach (var item in (Collection<Telvozo.MyFamilyTree.Author>)RevertDistributedFacade(customerThread))
                CountDistributedFacade(_ClientThread, InvokeDistributedFacade(item));
        }

        /// <summary>
        /// Инициализация списка источников
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AwakeRules()
        {
            foreach (var item in ((DataCollection)customerThread).SourceCollection)
                CountDistributedFacade(_ProducerThread, InvokeDistributedFacade(item));
        }

        /// <summary>
        /// Запись идентификаторов заметок и персон
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RunRules()
        {
            // Items from ResolveCustomer are handled before people. Because ResolveRules keeps the
            // first entry for a key, a note's entry wins when a person's value yields the same
            // key.
            foreach (var item in ((DataCollection)customerThread).ResolveCustomer())
            {
                ResolveRules((string)AssetDistributedRecord(item));
            }
            foreach (var item in ((DataCollection)customerThread).PeopleCollection)
            {
                string s = (string)ChangeDistributedRecord(PrepareDistributedRecord(item));
                // A person's value is skipped when DefineDistributedRecord returns true for it.
                if (!DefineDistributedRecord(s))
                    ResolveRules(s);
            }
        }

        /// <summary>
        /// Установка репозиториев для всех экземпляров мультимедиа
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReflectRules()
        {
            // Each packaged file is converted and, if it qualifies, recorded by ConnectRules.
            foreach (var item in ((DataCollection)customerThread).PackagedFileCollection)
                ConnectRules(item);


        }

        /// <summary>
        /// Инициализация списка задач
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void PostRules()
        {
            foreach (var item in ((DataCollection)customerThread).TaskCollection)
                CountDistributedFacade(creatorThread, InvokeDistributedFacade(item));


        }

        /// <summary>
        /// Инициализация списка персон
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void PopRules()
        {
            // This runs first in Export, so every person is passed through decoratorThread before
            // any other collection.
            var person = ((DataCollection)customerThread).PeopleCollection;
            foreach (var item in person)
                CountDistributedFacade(decoratorThread, InvokeDistributedFacade(item));
        }

        /// <summary>
        /// Unlike the other passes, this one hands the whole collection to DeleteDistributedRecord
        /// in a single call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CalcRules()
        {
            DeleteDistributedRecord(_PoolThread, customerThread);
        }


        /// <summary>
        /// Запись идентификаторов 
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ResolveRules(string instance)
        {
            // Values for which PatchDistributedRecord returns true are ignored. For the others,
            // the key is computed under m_RegistryThread, and only the first value seen for a key
            // is stored. For example, if two values A and B produce the same key K, valueThread
            // keeps K → A.
            if (!PatchDistributedRecord(instance))
            {
                string s2 = (string)CountDistributedFacade(m_RegistryThread, instance);
                if (!valueThread.ContainsKey(s2))
                    valueThread.Add(s2, instance);
            }

        }

        /// <summary>
        /// Установка репозиториев
        /// </summary>
        /// <param name="instance">Упакованный файл</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ConnectRules(PackagedFile instance)
        {
            // A media object is updated and recorded only when reponseThread is set or its
            // StopDistributedRecord value is a key in containerThread. Any other object is left
            // untouched.
            Telvozo.Watchers.GedcomMediaObject accountThread = InterruptRules(instance);
            if (reponseThread || containerThread.ContainsKey((string)StopDistributedRecord(accountThread)))
            {
                PostDistributedRecord(accountThread, CountDistributedFacade(m_EventThread, ConcatDistributedRecord(accountThread)));

                // The key is read after PostDistributedRecord has run, and an existing key keeps
                // its first object.
                if (_DicThread.ContainsKey((string)CompareDistributedRecord(accountThread))) { return; }
                _DicThread.Add((string)CompareDistributedRecord(accountThread), accountThread);
            }
        }

        /// <summary>
        /// Комментирование действий импорта в текстовое окно
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RestartRules()
        {
            // The leading integer passed to ResetRules, VisitRules, LoginRules and LogoutRules
            // ranges from 0 to 3 in this method.
            ResetRules(0, (string)CallDistributedRecord(54602));

            Version vers = (Version)PublishDistributedRecord(InterruptDistributedRecord(CreateDistributedRecord()));

            // veradd is built from four values read from vers and is written on a later header
            // line.
            string veradd = (string)CloneDistributedRecord(AddDistributedRecord(), CallDistributedRecord(149228), new object[]{(object)InsertDistributedRecord(vers),
                     (object)CalcDistributedRecord(vers), (object)OrderDistributedRecord(vers),(object)CancelDistributedRecord(vers), });

            // logPath is derived from the output path and is written later on its own line.
            string logPath = (string)EnableDistributedRecord(interceptorThread);

            DateTime dt = RestartDistributedRecord();
            // dt is formatted with a format string and a format provider, and the result goes
            // through AwakeDistributedRecord. dt itself is also passed to LogoutRules further
            // down.
            string dt2 = (string)AwakeDistributedRecord(dt.ToString((string)CallDistributedRecord(71630), (IFormatProvider)AddDistributedRecord()));

            VisitRules(1, (string)CallDistributedRecord(54674), (string)CallDistributedRecord(155876), 255, false);
            VisitRules(2, (string)CallDistributedRecord(54662), veradd, 255, false);
            VisitRules(2, (string)CallDistributedRecord(53988), (string)CallDistributedRecord(42418), 255, false);
            VisitRules(2, (string)CallDistributedRecord(55252), (string)CallDistributedRecord(155904), 255, false);
            VisitRules(3, (string)CallDistributedRecord(55228), string.Empty, 255, false);

            // The settings lines are written only when DefineDistributedRecord is false for the
            // value computed at the start of Export.
            if (!DefineDistributedRecord(setterThread))
            {
                VisitRules(2, (string)CallDistributedRecord(57600), (string)EnableDistributedRecord(setterThread), 90, false);
                LogoutRules(ListDistributedRecord(MoveDistributedRecord(customerThread)), 3);
                VisitRules(3, (string)CallDistributedRecord(155946), (string)PopDistributedRecord(DestroyDistributedRecord(customerThread)), 90, false);
            }

            // When PatchDistributedRecord is false, the collection's value is written. Otherwise
            // the same fixed string used on an earlier line is written in its place.
            if (!PatchDistributedRecord(ExcludeDistributedRecord(DestroyDistributedRecord(customerThread))))
                VisitRules(1, (string)CallDistributedRecord(54686), (string)ExcludeDistributedRecord(DestroyDistributedRecord(customerThread)), 20, false);
            else
                VisitRules(1, (string)CallDistributedRecord(54686), (string)CallDistributedRecord(42418), 20, false);

            LogoutRules(dt, 1);
            VisitRules(2, (string)CallDistributedRecord(55618), dt2, 255, false);

            object dr;
            // With no authors, a fixed string is written instead of an author lookup.
            if (((IEnumerable<Telvozo.MyFamilyTree.Author>)RevertDistributedFacade(customerThread)).Any())
                dr = CountDistributedFacade(_ClientThread, InvokeDistributedFacade(CustomizeDistributedRecord(RevertDistributedFacade(customerThread))));
            else
                dr = CallDistributedRecord(73068);
            LoginRules(1, (string)CallDistributedRecord(70692), (string)dr);

            // This extra line appears only when the first check made in Export was true.
            if (_HelperThread)
                LoginRules(1, (string)CallDistributedRecord(155958), (string)CallDistributedRecord(58828));

            VisitRules(1, (string)CallDistributedRecord(55584), logPath, 90, false);
            VisitRules(1, (string)CallDistributedRecord(155946), (string)PopDistributedRecord(DestroyDistributedRecord(customerThread)), 90, false);
            ResetRules(1, (string)CallDistributedRecord(54650));
            VisitRules(2, (string)CallDistributedRecord(54662), (string)CallDistributedRecord(38930), 255, false);
            VisitRules(2, (string)CallDistributedRecord(55116), (string)CallDistributedRecord(155970), 255, false);
            VisitRules(1, (string)CallDistributedRecord(54614), (string)CallDistributedRecord(9762), 255, false);
            VisitRules(1, (string)CallDistributedRecord(106720),
                (string)(_ComparatorThread.Contains((string)ViewDistributedRecord(DestroyDistributedRecord(customerThread))) ?
                    ViewDistributedRecord(DestroyDistributedRecord(customerThread)) : CallDistributedRecord(156002)), 255, false);
            VisitRules(1, (string)CallDistributedRecord(55426), (string)InitDistributedRecord(DestroyDistributedRecord(customerThread)), 255, false);
            VisitRules(1, (string)CallDistributedRecord(156020), (string)FindDistributedRecord(DestroyDistributedRecord(customerThread)), 255, false);

            // The photo is copied only when UpdateDistributedRecord is true and
            // PatchDistributedRecord is false for the photo's value.
            if (UpdateDistributedRecord(DestroyDistributedRecord(customerThread)))
            {
                Telvozo.MyFamilyTree.Photo photo = (Telvozo.MyFamilyTree.Photo)ValidateDistributedRecord(DestroyDistributedRecord(customerThread));
                if (!PatchDistributedRecord(ReflectDistributedRecord(photo)))
                {
                    // The destination is built from rulesThread, which is string.Empty unless
                    // Export was called with skiprule set to true.
                    string photoRepDir2 = (string)ResetDistributedRecord(rulesThread, EnableDistributedRecord(ReflectDistributedRecord(photo)));

                    Telvozo.Services.FileSystemHelper.CopyFile(IncludeDistributedRecord(photo), photoRepDir2, false);
                    VisitRules(1, (string)CallDistributedRecord(156034), photoRepDir2, 255, false);
                }
            }

            // Runs last, after all of the header lines above have been written.
            AddRules();
        }
        #endregion
    }
}
