using System.Linq;
using System.Threading.Tasks;
using Telvozo.MyFamilyTree;
using global::MyFamilyTree.Licensing;
using EventCollection = System.Collections.Generic.IEnumerable<Telvozo.MyFamilyTree.Fact>;
using MessageCollection = System.Collections.Generic.IEnumerable<Telvozo.MyFamilyTree.Citation>;
using MultimediaBaseSet = System.Collections.Generic.List<Telvozo.MyFamilyTree.ObjectWithMultimediaItemBase>;
using RateCollection = System.Collections.Generic.IEnumerable<Telvozo.MyFamilyTree.SpouseRelationship>;

namespace Telvozo.Mocks
{
    internal partial class FtwTextReader
    {
        /// <summary>
        /// NoInlining keeps this method a separate frame in the call stack.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void StopAdapter(object info)
        {
            MultimediaBaseSet items;
            MessageCollection nameCitations, factCitations, personCitations, relationshipCitations;
            EventCollection facts;
            System.Collections.Generic.IEnumerable<Person> people;
            System.Collections.Generic.IEnumerable<Source> sources;
            System.Collections.Generic.IEnumerable<Author> authors;
            RateCollection relationships;
            System.Collections.Generic.IEnumerator<PackagedFile> files;

            // All record kinds are gathered into one list of ObjectWithMultimediaItemBase so that
            // the linking pass below can treat them in the same way.
            items = new MultimediaBaseSet();

            // names
            nameCitations = ((DataCollection)info).PeopleCollection.
                SelectMany(
                StatusIssuer.m_RequestIssuer ?? (StatusIssuer.m_RequestIssuer = StatusIssuer._WorkerIssuer.PatchConfig),
                StatusIssuer.m_CandidateIssuer ?? (StatusIssuer.m_CandidateIssuer = StatusIssuer._WorkerIssuer.VisitConfig)).
                SelectMany(
                StatusIssuer.methodIssuer ?? (StatusIssuer.methodIssuer = StatusIssuer._WorkerIssuer.ValidateConfig),
                StatusIssuer.m_UtilsIssuer ?? (StatusIssuer.m_UtilsIssuer = StatusIssuer._WorkerIssuer.ChangeConfig));

            // facts
            factCitations = ((DataCollection)info).PeopleCollection.
                SelectMany(
                StatusIssuer._QueueIssuer ?? (StatusIssuer._QueueIssuer = StatusIssuer._WorkerIssuer.StartConfig),
                StatusIssuer._StateIssuer ?? (StatusIssuer._StateIssuer = StatusIssuer._WorkerIssuer.QueryConfig)).
                SelectMany(
                StatusIssuer._ParamsIssuer ?? (StatusIssuer._ParamsIssuer = StatusIssuer._WorkerIssuer.ConcatConfig),
                StatusIssuer._ConfigurationIssuer ?? (StatusIssuer._ConfigurationIssuer = StatusIssuer._WorkerIssuer.InvokeConfig));

            // people
            personCitations = ((DataCollection)info).PeopleCollection.
                SelectMany(
                StatusIssuer.m_VisitorIssuer ?? (StatusIssuer.m_VisitorIssuer = StatusIssuer._WorkerIssuer.WriteConfig),
                StatusIssuer.m_PropertyIssuer ?? (StatusIssuer.m_PropertyIssuer = StatusIssuer._WorkerIssuer.EnableConfig));

            // relationships
            relationshipCitations = ((DataCollection)info).PeopleCollection.
                SelectMany(
                StatusIssuer._MessageIssuer ?? (StatusIssuer._MessageIssuer = StatusIssuer._WorkerIssuer.RateConfig),
                StatusIssuer._ConsumerIssuer ?? (StatusIssuer._ConsumerIssuer = StatusIssuer._WorkerIssuer.MapConfig)).
                SelectMany(
                StatusIssuer._ClassIssuer ?? (StatusIssuer._ClassIssuer = StatusIssuer._WorkerIssuer.ForgotConfig),
                StatusIssuer.m_ResolverIssuer ?? (StatusIssuer.m_ResolverIssuer = StatusIssuer._WorkerIssuer.CloneConfig));

            // The facts and relationships queries below, like the citation queries above, are
            // deferred LINQ queries; they are first run by AddRange, so the people collection must
            // not change before then.
            facts = ((DataCollection)info).PeopleCollection.
                SelectMany(
                StatusIssuer._DescriptorIssuer ?? (StatusIssuer._DescriptorIssuer = StatusIssuer._WorkerIssuer.DisableConfig),
                StatusIssuer.roleIssuer ?? (StatusIssuer.roleIssuer = StatusIssuer._WorkerIssuer.CountConfig));

            people = ((DataCollection)info).PeopleCollection.
                Select(StatusIssuer._TestsIssuer ?? (StatusIssuer._TestsIssuer = StatusIssuer._WorkerIssuer.ComputeConfig));

            // sources
            sources = ((DataCollection)info).SourceCollection.
                Select(StatusIssuer.exceptionIssuer ?? (StatusIssuer.exceptionIssuer = StatusIssuer._WorkerIssuer.RevertConfig));

            // authors
            authors = ((System.Collections.Generic.IEnumerable<Author>)CollectSupportedProcess(info)).
                Select(StatusIssuer.m_TaskIssuer ?? (StatusIssuer.m_TaskIssuer = StatusIssuer._WorkerIssuer.OrderBase));

            relationships = ((DataCollection)info).PeopleCollection.
                SelectMany(
                StatusIssuer._RepositoryIssuer ?? (StatusIssuer._RepositoryIssuer = StatusIssuer._WorkerIssuer.SetupBase),
                StatusIssuer._ObjectIssuer ?? (StatusIssuer._ObjectIssuer = StatusIssuer._WorkerIssuer.SetBase));

            // The order of AddRange decides the order in which records receive a file, so a file
            // is added to people before it is added to sources, authors and the other record
            // kinds.
            items.AddRange(people);
            items.AddRange(sources);
            items.AddRange(authors);
            items.AddRange(relationships);
            items.AddRange(nameCitations);
            items.AddRange(factCitations);
            items.AddRange(relationshipCitations);
            items.AddRange(personCitations);
            items.AddRange(facts);

            files = ((DataCollection)info).PackagedFileCollection.GetEnumerator();
            try
            {
                while (CheckSupportedFacade(files))
                {
                    PackagedFile file = files.Current;

                    // mock up meta data for well known file types!

                    if (_FacadeSchema.ContainsKey((string)CalculateSupportedFacade(file)))
                    {
                        string kind = _FacadeSchema[(string)CalculateSupportedFacade(file)];

                        // Tags every packaged file with the key part before the first '|' of each
                        // m_RefSchema entry whose value matches the file's kind, so the second
                        // pass can link the file to every record carrying that tag.
                        foreach (var entry in m_RefSchema)
                            if (ConcatSupportedRecord(entry.Value, kind))
                                ((PackagedFileProperties)AddSupportedParser(file)).Tags.Add((string)((object[])SetSupportedParser(entry.Key, new[] { '|' }))[0]);
                    }
                }
            }
            finally
            {
                if (files != null)
                    RateSupportedFacade(files);
            }

            // collecting multimedia
            files = ((DataCollection)info).PackagedFileCollection.GetEnumerator();
            try
            {
                while (CheckSupportedFacade(files))
                {
                    PackagedFile file = files.Current;

                    // Each file is checked against every collected record, so this pass costs
                    // files times records; a file whose tags match several records is added to the
                    // Multimedia list of each of them.
                    foreach (var item in items)
                        if (((PackagedFileProperties)AddSupportedParser(file)).Tags.Contains((string)CalculateSupportedFacade(item)))
                            item.Multimedia.Add((string)CalculateSupportedFacade(file));
                }
            }
            finally
            {
                if (files != null)
                    RateSupportedFacade(files);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void ResetAdapter(object param)
        {
            // Both loops share the partitioning from MapSupportedParser and the options from
            // ManageSupportedParser; the customer set is processed to the end before the people
            // collection starts, because Parallel.ForEach blocks until all its work has finished.
            Parallel.ForEach(EnumerableExtensions.SplitRoundRobin(
                ((DataCollection)param).ResolveCustomer(),
                MapSupportedParser()),
                (ParallelOptions)ManageSupportedParser(),
                 StatusIssuer._ProcIssuer ?? (StatusIssuer._ProcIssuer = StatusIssuer._WorkerIssuer.InitBase));

            Parallel.ForEach(EnumerableExtensions.SplitRoundRobin(
                ((DataCollection)param).PeopleCollection,
                MapSupportedParser()),
                (ParallelOptions)ManageSupportedParser(),
                StatusIssuer.systemGetter ?? (StatusIssuer.systemGetter = StatusIssuer._WorkerIssuer.AwakeBase));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void LoginAdapter()
        {
            RemoveSupportedParser(_DatabaseSchema);
            RemoveSupportedParser(advisorSchema);
            VerifySupportedParser(m_MockSchema);
            LoginSupportedParser(configSchema);
            RemoveSupportedParser(baseSchema);
            RemoveSupportedParser(m_RefSchema);
            RemoveSupportedParser(_FacadeSchema);
            RemoveSupportedParser(m_ProductSchema);
            WriteSupportedParser(_WatcherSchema);
            CheckSupportedParser(managerSchema);
            WriteSupportedParser(m_ValSchema);
            RateSupportedParser(m_StatusSchema);

            // These fields are set back to fixed start values after the collections above have
            // been cleared, and _SpecificationSchema starts as true so that PatchAdapter runs its
            // loop.
            tokenSchema = string.Empty;
            _SerializerSchema = 0L;
            _SpecificationSchema = true;
            instanceSchema = string.Empty;
            modelSchema = string.Empty;
            _UtilsSchema = string.Empty;
            configurationSchema = false;
            m_WrapperSchema = 0L;
            m_RequestSchema = 0L;

            InstantiateSupportedParser(candidateSchema);

            // _ParamsSchema and _InfoSchema are only handled when they are present; when either is
            // null, its step is skipped.
            if (_ParamsSchema != null)
                ForgotSupportedParser(_ParamsSchema);

            if (_InfoSchema != null)
                CalculateSupportedParser(_InfoSchema);

            InvokeSupportedParser();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void PatchAdapter()
        {
            string entry, candidate;

            // When _SpecificationSchema is false, this call only sets it back to true and does
            // nothing else, so the next call runs the loop.
            if (!_SpecificationSchema)
            {
                _SpecificationSchema = true;
                return;
            }

            do
            {
                // Candidates pushed back earlier are used again before a new one is drawn from
                // m_IdentifierSchema.
                if (candidateSchema.Any())
                    entry = candidateSchema.Pop();
                else
                    entry = (string)CountSupportedParser(m_IdentifierSchema);

                RegisterSupportedParser(entry);

                while (ChangeSupportedRecord())
                {
                    candidate = (string)CountSupportedParser(m_IdentifierSchema);
                    RevertSupportedParser(mappingSchema, candidate);

                    // A candidate that fails the check is saved for the next pass rather than
                    // dropped, and the inner loop stops so that the entry built so far is kept.
                    if (!NewSupportedRecord(DeleteSupportedRecord(mappingSchema)))
                    {
                        candidateSchema.Push(candidate);
                        break;
                    }

                    // The entry grows by joining each accepted candidate, and every new form is
                    // registered again.
                    entry = (string)AwakeSupportedRecord(entry, candidate);
                    RegisterSupportedParser(entry);
                }

                // The loop stops only when both the joined entry and the value taken from
                // _WorkerSchema fail the check.
                if (!NewSupportedRecord(entry) && !NewSupportedRecord(DeleteSupportedRecord(_WorkerSchema)))
                    return;

                ChangeAdapter("", null);
            }
            while (ChangeSupportedRecord());
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool VisitAdapter(int? v)
        {
            // if license allows it...

            if (((Telvozo.Authentication.GedcomLineBase)_WorkerSchema).Level <= v)
            {
                // Level 0 sets m_ComposerSchema, and any other allowed level clears
                // _SpecificationSchema, which makes the next PatchAdapter call return early.
                if (((Telvozo.Authentication.GedcomLineBase)_WorkerSchema).Level == 0)
                    m_ComposerSchema = true;

                if (((Telvozo.Authentication.GedcomLineBase)_WorkerSchema).Level != 0)
                    _SpecificationSchema = false;

                return true;
            }

            return false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool ValidateAdapter()
        {
            return !AssetSupportedExporter(m_IdentifierSchema);
        }
    }
}
