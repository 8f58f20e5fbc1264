using System.Linq;

using Telvozo.MyFamilyTree;

namespace Telvozo.Dispatcher
{
    internal partial class Gedcom5Reader
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static LDSTempleCode SearchSetter()
        {
            AccountRegistry registry = new AccountRegistry();
            registry.m_WriterRegistry = (string)FillDistributedPool(DefineDistributedPool(ConcatDistributedExporter(_WorkerThread)));
            // An exact key match in GetTempleAliases is returned at once, before the longer fallback
            // search.
            if (FamilySearchTempleCodes.GetTempleAliases().ContainsKey(registry.m_WriterRegistry))
                return FamilySearchTempleCodes.GetTempleAliases()[registry.m_WriterRegistry];

            if (PatchDistributedMessage(registry.m_WriterRegistry) > 5)
            {
                // This fallback is reached only when the value is longer than 5 characters; it is
                // tried against GetTempleCodesByName first and then GetTempleAliases, and the first key
                // accepted by the map wins.
                string adapterKey = FamilySearchTempleCodes.GetTempleCodesByName().Keys.FirstOrDefault(registry.AssetMap);
                if (!GetDistributedParser(adapterKey))
                    return FamilySearchTempleCodes.GetTempleCodesByName()[adapterKey];

                string filterKey = FamilySearchTempleCodes.GetTempleAliases().Keys.FirstOrDefault(registry.SelectMap);
                if (!GetDistributedParser(filterKey))
                    return FamilySearchTempleCodes.GetTempleAliases()[filterKey];
            }

            // With no match, the code falls through to BLANK, so a caller always gets a value
            // back.
            ViewSetter("", null);
            return LDSTempleCode.BLANK;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static T SortSetter<T>(object info,
                                       T defaultValue)
            where T : struct
        {
            T outValue;
            // The parse ignores case, so "abc" and "ABC" give the same member; text that does not
            // parse falls back to defaultValue.
            if (System.Enum.TryParse((string)info, true, out outValue))
                return outValue;
            ViewSetter("", null);
            return defaultValue;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void ManageSetter(object context,
                                         Person person = null)
        {
            Association association;
            int? level;
            string tag;

            // Each key is added only once, so a repeated key keeps its first value and later
            // records reuse it.
            if (!m_ServerThread.ContainsKey((string)AddDistributedExporter(_WorkerThread)))
                m_ServerThread.Add((string)AddDistributedExporter(_WorkerThread), (string)InsertDistributedExporter());

            association = new Association();
            StopDistributedCallback(association, m_ServerThread[(string)AddDistributedExporter(_WorkerThread)]);
            // This captures the level of the record's opening line; CreateSetter(level) ends the
            // loop when a line is no longer below it.
            level = ((Telvozo.Authentication.GedcomLineBase)_WorkerThread).Level;

            while (ReadDistributedParser())
            {
                // m_ComposerThread is checked before each line so that the loop can stop early
                // without reading the rest of the record.
                if (m_ComposerThread)
                    break;
                MapDistributedParser();
                if (CreateSetter(level))
                    break;

                tag = (string)ManageDistributedParser(_WorkerThread);
                if (LoginDistributedParser(tag, VerifyDistributedParser(156124)))
                    ConcatDistributedCallback(association, ChangeDistributedExporter());
                else if (LoginDistributedParser(tag, VerifyDistributedParser(55426)))
                    DisableDistributedExporter(context, association);
                else if (LoginDistributedParser(tag, VerifyDistributedParser(54674)))
                    ((CitationCollection)PostDistributedCallback(association)).Citations.Add((Citation)ReadDistributedExporter(context));
                else
                    ViewSetter("", null);
            }

            // Without a person the record is still read to its end, which keeps the reader in
            // place, but the association is dropped.
            if (person != null)
                person.Associations.Add(association);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void GetSetter(ObjectBase item = null)
        {
            int? level;
            CustomDate newdate;
            string tag;

            // A null item does not stop parsing; the lines are still read so the reader moves past
            // the whole record.
            if (item == null)
                ViewSetter("", null);

            level = ((Telvozo.Authentication.GedcomLineBase)_WorkerThread).Level;
            newdate = new CustomDate();

            while (ReadDistributedParser())
            {
                if (m_ComposerThread)
                    break;
                MapDistributedParser();
                if (CreateSetter(level))
                    break;

                tag = (string)ManageDistributedParser(_WorkerThread);
                if (LoginDistributedParser(tag, VerifyDistributedParser(54042)))
                    newdate = (CustomDate)PostDistributedExporter(ConcatDistributedExporter(_WorkerThread));
                else if (LoginDistributedParser(tag, VerifyDistributedParser(55618)))
                    CompareDistributedCallback(ConcatDistributedExporter(_WorkerThread), newdate);
                else if (LoginDistributedParser(tag, VerifyDistributedParser(55426)))
                    ViewSetter("", null);
                else
                    ViewSetter("", null);
            }

            // Nothing is stored when there is no target or when CallDistributedCallback rejects
            // the parsed date.
            if (item == null || !CallDistributedCallback(newdate))
                return;

            // The DateTime constructor throws when the month or day is out of range, for example a
            // day of 31 in a 30-day month, and the catch below stores a fallback value instead.
            try
            {
                // StartYear and StartDay are read with .Value, which throws when either is null;
                // that error is also caught below.
                System.DateTime dateTime = new System.DateTime(newdate.StartYear.Value, CreateDistributedExporter(newdate), newdate.StartDay.Value);
                ReflectDistributedPool(item, dateTime);
            }
            catch
            {
                ReflectDistributedPool(item, CreateDistributedCallback());
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void CustomizeSetter(object context,
                                            object name)
        {
            ConfigInvocationClass group;
            int? level;
            string tag;

            group = new ConfigInvocationClass();
            InterruptDistributedCallback(group, AddDistributedExporter(_WorkerThread));
            PublishDistributedCallback(group, SearchDistributedParser(name));
            level = ((Telvozo.Authentication.GedcomLineBase)_WorkerThread).Level;

            while (ReadDistributedParser())
            {
                if (m_ComposerThread)
                    break;
                MapDistributedParser();
                if (CreateSetter(level))
                    break;

                tag = (string)ManageDistributedParser(_WorkerThread);
                if (LoginDistributedParser(tag, VerifyDistributedParser(156894)))
                    AddDistributedCallback(group, FillDistributedPool(DefineDistributedPool(ConcatDistributedExporter(_WorkerThread))));
                else if (LoginDistributedParser(tag, VerifyDistributedParser(55426)))
                    DisableDistributedExporter(context, group);
                else if (LoginDistributedParser(tag, VerifyDistributedParser(156906)))
                    InsertDistributedCallback(group, FillDistributedPool(DefineDistributedPool(ConcatDistributedExporter(_WorkerThread))));
                else
                    ViewSetter("", null);
            }

            // The key is built from two of the group's values after parsing, so it depends on what
            // the child lines set; an existing key keeps the first group stored under it.
            if (!managerThread.ContainsKey((string)PatchDistributedExporter(CalcDistributedCallback(group), OrderDistributedCallback(group))))
                managerThread.Add((string)PatchDistributedExporter(CalcDistributedCallback(group), OrderDistributedCallback(group)), group);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void VerifySetter(object owner)
        {
            ParserBridgeID bridge;
            int? level;
            string tag;

            bridge = new ParserBridgeID();
            bridge.structRegistry = new ConfigInvocationClass();
            PublishDistributedCallback(bridge.structRegistry, AddDistributedExporter(_WorkerThread));
            level = ((Telvozo.Authentication.GedcomLineBase)_WorkerThread).Level;

            while (ReadDistributedParser())
            {
                if (m_ComposerThread)
                    break;
                MapDistributedParser();
                if (CreateSetter(level))
                    break;

                // Only lines exactly one level below the record's own level are examined; deeper
                // lines are skipped, so their children never reach the tag checks below.
                if (level + 1 != ((Telvozo.Authentication.GedcomLineBase)_WorkerThread).Level)
                    continue;

                tag = (string)ManageDistributedParser(_WorkerThread);
                if (LoginDistributedParser(tag, VerifyDistributedParser(59550)))
                    CancelDistributedCallback(bridge.structRegistry, FillDistributedPool(DefineDistributedPool(ConcatDistributedExporter(_WorkerThread))));
                else if (LoginDistributedParser(tag, VerifyDistributedParser(59564)))
                    CloneDistributedCallback(bridge.structRegistry, FillDistributedPool(DefineDistributedPool(ConcatDistributedExporter(_WorkerThread))));
                else if (LoginDistributedParser(tag, VerifyDistributedParser(53536)))
                    EnableDistributedCallback(bridge.structRegistry, true);
                else
                    ViewSetter("", null);
            }

            // The new entry is added only when bridge.StopMap holds for every existing child,
            // which stops duplicates from being added.
            if (((CandidatePolicy)owner).Children.All(bridge.StopMap))
                ((CandidatePolicy)owner).Children.Add(bridge.structRegistry);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void FlushSetter(object asset,
                                        object result)
        {
            ConfigInvocationClass gp;
            int? level;
            string tag;

            gp = new ConfigInvocationClass();
            PublishDistributedCallback(gp, SearchDistributedParser(result));
            InterruptDistributedCallback(gp, AddDistributedExporter(_WorkerThread));
            RestartDistributedCallback(gp, SearchDistributedParser(asset));
            level = ((Telvozo.Authentication.GedcomLineBase)_WorkerThread).Level;

            while (ReadDistributedParser())
            {
                if (m_ComposerThread)
                    break;
                MapDistributedParser();
                if (CreateSetter(level))
                    break;

                // Only direct children of this record are read; anything nested deeper is passed
                // over without being handled.
                if (level + 1 != ((Telvozo.Authentication.GedcomLineBase)_WorkerThread).Level)
                    continue;

                tag = (string)ManageDistributedParser(_WorkerThread);
                if (!LoginDistributedParser(tag, VerifyDistributedParser(53536)))
                {
                    ViewSetter("", null);
                    continue;
                }

                // The tag is checked a second time, now against the value taken from asset rather
                // than the current line, and only a match stores the value on gp.
                tag = (string)SortDistributedMessage(asset);
                if (LoginDistributedParser(tag, VerifyDistributedParser(53536)))
                    AwakeDistributedCallback(gp, FillDistributedPool(DefineDistributedPool(ConcatDistributedExporter(_WorkerThread))));
                else
                    ViewSetter("", null);
            }

            // The key combines result, asset and one value of gp; the first group stored under a
            // key is kept.
            if (!watcherThread.ContainsKey((string)DefineDistributedExporter(SearchDistributedParser(result), SortDistributedMessage(asset), OrderDistributedCallback(gp))))
                watcherThread.Add((string)DefineDistributedExporter(SearchDistributedParser(result), SortDistributedMessage(asset), OrderDistributedCallback(gp)), gp);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void FillSetter(object context,
                                       object counter)
        {
            int? level;
            WrapperPolicy policy;
            string tag;

            level = ((Telvozo.Authentication.GedcomLineBase)_WorkerThread).Level;
            policy = new WrapperPolicy();
            MoveDistributedCallback(policy, AddDistributedExporter(_WorkerThread));

            while (ReadDistributedParser())
            {
                if (m_ComposerThread)
                    break;
                MapDistributedParser();
                if (CreateSetter(level))
                    break;

                tag = (string)ManageDistributedParser(_WorkerThread);
                if (LoginDistributedParser(tag, VerifyDistributedParser(55426)))
                    DisableDistributedExporter(context, policy);
                else
                    ViewSetter("", null);
            }

            // policy is stored under a key made from counter and one value of the policy; if the
            // key is already present, the earlier policy is kept.
            if (!productThread.ContainsKey((string)PatchDistributedExporter(SearchDistributedParser(counter), ListDistributedCallback(policy))))
                productThread.Add((string)PatchDistributedExporter(SearchDistributedParser(counter), ListDistributedCallback(policy)), policy);
        }
    }
}
