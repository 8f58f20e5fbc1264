namespace Telvozo.Mocks
{
    using Telvozo.MyFamilyTree;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;

    internal partial class FtwTextReader
    {
        /// <summary>
        /// Maps a stored relationship label to a parent-child kind; a null instance or an unmatched
        /// label yields Natural.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ParentChildModifier ViewAdapter(object instance)
        {
            if (instance != null)
            {
                string str = (string)SortSupportedParser(instance);
                // The first label is tested on its own and returns Adopted; the remaining labels
                // are tried in order, so the first match wins.
                if (!ConcatSupportedRecord(str, StopSupportedRecord(59616)))
                {
                    if (ConcatSupportedRecord(str, StopSupportedRecord(55682)))
                    {
                        return ParentChildModifier.Natural;
                    }
                    if (ConcatSupportedRecord(str, StopSupportedRecord(59634)))
                    {
                        return ParentChildModifier.Guardian;
                    }
                    if (ConcatSupportedRecord(str, StopSupportedRecord(59652)))
                    {
                        return ParentChildModifier.Foster;
                    }
                }
                else
                {
                    return ParentChildModifier.Adopted;
                }
            }
            return ParentChildModifier.Natural;
        }

        /// <summary>
        /// Adds a spouse link from instance to cont built from pool, but first records ages on
        /// pool's matching facts even when the link already exists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AssetAdapter(object instance, object cont, object pool, object counter2, SpouseModifier config3, object def4)
        {
            StubGetter getter = new StubGetter();
            // The filter on ages reads this value, so it must be set before the fact loop runs.
            getter.paramGetter = (string)def4;

            // Notes stored under the key built from instance and pool are reused; otherwise an
            // empty collection stands in so the later copy has something to read.
            NoteCollection notes;
            if (managerSchema.ContainsKey((string)AwakeSupportedRecord(CalculateSupportedFacade(instance), ReflectSupportedParser(pool))))
            {
                notes = (NoteCollection)InitSupportedProcess(managerSchema[(string)AwakeSupportedRecord(CalculateSupportedFacade(instance), ReflectSupportedParser(pool))]);
            }
            else
            {
                notes = new NoteCollection();
            }

            IEnumerator<Fact> enumerator = ((IEnumerable<Fact>)CompareSupportedProcess(pool)).Where(StatusIssuer.m_WrapperIssuer ?? (StatusIssuer.m_WrapperIssuer = new Func<Fact, bool>(StatusIssuer._WorkerIssuer.LoginConfig))).GetEnumerator();
            try
            {
                while (CheckSupportedFacade(enumerator))
                {
                    Fact fact = enumerator.Current;
                    AgeAtEvent age = fact.Ages.FirstOrDefault(getter.m_BridgeGetter ?? (getter.m_BridgeGetter = new Func<AgeAtEvent, bool>(getter.PopBase)));
                    // An age already matching def4 is updated in place; otherwise a new age is
                    // added, so each matching fact gets at most one new entry per call.
                    if (age != null && ConcatSupportedRecord(VisitSupportedParser(age), getter.paramGetter))
                    {
                        TestSupportedDescriptor(age, CalculateSupportedFacade(instance));
                    }
                    else
                    {
                        AgeAtEvent added = new AgeAtEvent();
                        TestSupportedDescriptor(added, CalculateSupportedFacade(instance));
                        fact.Ages.Add(added);
                    }
                }
            }
            finally
            {
                // The enumerator is released even when updating an age throws.
                if (enumerator != null)
                {
                    RateSupportedFacade(enumerator);
                }
            }

            // An existing link between instance and cont stops here, so repeated calls never add a
            // duplicate relationship.
            if (GetSupportedParser(instance, cont) != null)
            {
                return;
            }

            SpouseRelationship relationship = new SpouseRelationship((Person)cont, config3);
            ((Person)instance).Relationships.Add(relationship);
            CollectionHelpers.AddItems<Fact>((ICollection<Fact>)SearchSupportedParser(relationship), (IEnumerable<Fact>)CallSupportedProcess(pool));
            CollectionHelpers.AddItems<Fact>((ICollection<Fact>)SetupSupportedParser(relationship), (IEnumerable<Fact>)CompareSupportedProcess(pool));
            CollectionHelpers.AddItems<Note>(((NoteCollection)InitSupportedProcess(relationship)).Notes, ((NoteCollection)InitSupportedProcess(pool)).Notes);
            FillSupportedParser(ComputeSupportedParser(relationship), RunSupportedParser(PushSupportedParser(pool)));
            SelectSupportedParser(ComputeSupportedParser(relationship), PrintSupportedParser(PushSupportedParser(pool)));
            CollectionHelpers.AddItems<string>(relationship.Multimedia, ((ObjectWithMultimediaItemBase)pool).Multimedia);
            relationship.NumberOfChildren = ((InterpreterErrorMessage)pool).NumberOfChildren;
            CollectionHelpers.AddItems<Note>(((NoteCollection)LogoutSupportedParser(relationship)).Notes, notes.Notes);

            // The schema is copied with ToList because entries are added to it inside the loop.
            foreach (KeyValuePair<string, string> entry in m_RefSchema.ToList())
            {
                // Only entries whose key begins, before the first '|', with pool's identifier are
                // copied over.
                if (!ConcatSupportedRecord(((object[])SetSupportedParser(entry.Key, new char[] { '|' }))[0], CalculateSupportedFacade(pool)))
                {
                    continue;
                }
                string key = (string)EnableSupportedRecord(CalculateSupportedFacade(relationship), StopSupportedRecord(40724), entry.Value);
                // A key already present is skipped, which keeps Add from throwing on a duplicate.
                if (m_RefSchema.ContainsKey(key))
                {
                    continue;
                }
                m_RefSchema.Add(key, entry.Value);
            }

            relationship.Authors.AddRange((IEnumerable<string>)((InterpreterErrorMessage)pool).Authors);
            // Citations are copied only when the check on pool's citation collection passes.
            if (StartSupportedParser(CreateSupportedProcess(pool)))
            {
                CollectionHelpers.AddItems<Citation>(((CitationCollection)ResolveSupportedParser(relationship)).Citations, ((CitationCollection)CreateSupportedProcess(pool)).Citations);
            }
            ExcludeSupportedProcess(relationship, PopSupportedProcess(pool));
        }

        /// <summary>
        /// Adds a matched pair of links: a child link on init pointing to ivk and a parent link on
        /// ivk pointing to init, both of kind comp.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SelectAdapter(object init, object ivk, ParentChildModifier comp, object def2, ParentChildStatus param3, object pol4)
        {
            // A person is never linked as their own parent or child.
            if (init == ivk)
            {
                return;
            }
            ChildRelationship relationship = new ChildRelationship((Person)ivk, comp);
            ExcludeSupportedProcess(relationship, PopSupportedProcess(def2));
            ((Person)init).Relationships.Add(relationship);

            ParentRelationship counter = new ParentRelationship((Person)init, comp);
            ExcludeSupportedProcess(counter, PopSupportedProcess(def2));
            // Only the parent-side link receives the status and the notes from pol4.
            NewSupportedParser(counter, param3);
            CollectionHelpers.AddItems<Note>(((NoteCollection)ReadSupportedParser(counter)).Notes, ((NoteCollection)pol4).Notes);
            ((Person)ivk).Relationships.Add(counter);
        }
    }
}
