/*
 * Writes the record sections of an output document from the data collection held in
 * customerThread. It produces a header block of counts, then one block per person, pooled family
 * unit, watched media entry, key/value pair, source and repository, and finally a closing block.
 * Each record opens with a call whose first argument is 0. Later calls pass 1, 2 or 3 to place a
 * line under the one before it, so the order of calls inside each method is the order of the
 * output. The flags _HelperThread, regThread and m_ContextThread decide whether optional lines are
 * written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Telvozo.MyFamilyTree;

namespace MyFamilyTree.Identifiers
{
    internal partial class GedcomFileWriter : IDisposable
    {
        /// <summary>
        /// Appends the general rules.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddRules()
        {
            // Opens a level-1 group. Every VisitRules call below sits at level 2 beneath it and
            // pairs a string key with a number formatted through the provider from
            // AddDistributedRecord.
            ResetRules(1, (string)CallDistributedRecord(156048));
            // Each field and key pair used here comes back later as a record head. decoratorThread
            // with 70612 heads records in PrintRules, _ProducerThread with 54674 in DefineRules,
            // and m_PolicyThread with 156060 in RegisterRules, so each count lines up with one
            // record kind.
            VisitRules(2, (string)CallDistributedRecord(70612), QueryDistributedRecord(decoratorThread).ToString((IFormatProvider)AddDistributedRecord()), 255, false);
            // This line uses ConnectDistributedRecord rather than QueryDistributedRecord on
            // _PoolThread, the same field NewRules casts to a Dictionary of FamilyUnit entries.
            VisitRules(2, (string)CallDistributedRecord(70636), ConnectDistributedRecord(_PoolThread).ToString((IFormatProvider)AddDistributedRecord()), 255, false);
            VisitRules(2, (string)CallDistributedRecord(156060), QueryDistributedRecord(m_PolicyThread).ToString((IFormatProvider)AddDistributedRecord()), 255, false);
            VisitRules(2, (string)CallDistributedRecord(54674), QueryDistributedRecord(_ProducerThread).ToString((IFormatProvider)AddDistributedRecord()), 255, false);
            VisitRules(2, (string)CallDistributedRecord(55426), QueryDistributedRecord(m_RegistryThread).ToString((IFormatProvider)AddDistributedRecord()), 255, false);
            // If the Author sequence from RevertDistributedFacade(customerThread) is empty, the
            // fixed string from key 29092 is written in place of the _ClientThread count. Any()
            // stops at the first element, so the sequence is not fully enumerated.
            VisitRules(2, (string)CallDistributedRecord(70692),
              ((IEnumerable<Author>)RevertDistributedFacade(customerThread)).Any() ? QueryDistributedRecord(_ClientThread).ToString((IFormatProvider)AddDistributedRecord()) : (string)CallDistributedRecord(29092),
              255,
              false);
            VisitRules(2, (string)CallDistributedRecord(156072), QueryDistributedRecord(m_EventThread).ToString((IFormatProvider)AddDistributedRecord()), 255, false);
            // Unlike the other counts, this value comes from the data collection's TaskCollection
            // through TestDistributedRecord.
            VisitRules(2, (string)CallDistributedRecord(156084), TestDistributedRecord(((DataCollection)customerThread).TaskCollection).ToString((IFormatProvider)AddDistributedRecord()), 255, false);
        }

        /// <summary>
        /// Appends the rules for each person in the database.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PrintRules()
        {
            // Each person becomes one record, and its lines follow the call order in this loop
            // body.
            foreach (Person person in ((DataCollection)customerThread).PeopleCollection)
            {
                // A new instance per person keeps the rulePolicy value set below from carrying
                // over to the next person.
                SpecificationServiceFactory s = new SpecificationServiceFactory();

                // The record identifier is mapped through decoratorThread, the same field and key
                // 70612 used for the person count in AddRules.
                StopRules(0, (string)CountDistributedFacade(decoratorThread, InvokeDistributedFacade(person)), (string)CallDistributedRecord(70612));
                ManageRules(person);

                DestroyRules((Privacy)DisableDistributedRecord(person), 1);

                // The name from CollectDistributedRecord is written before all other names.
                PushRules((Name)CollectDistributedRecord(person), 1);
                foreach (Name name in ((NameCollection)FlushDistributedRecord(person)).Names)
                {
                    // This is a reference comparison after the cast to object. Only the exact Name
                    // instance already written is skipped, so a separate but equal Name object is
                    // written again.
                    if ((object)name != CollectDistributedRecord(person))
                    {
                        PushRules(name, 1);
                    }
                }
                CreateRules(person);
                GetRules(person);

                CustomizeRules(person);
                CallRules(person);
                VerifyRules(person);
                FlushRules(person);
                FillRules(person);

                // When SortDistributedRecord returns true for the person, one extra level-1 line
                // made of two fixed strings is added.
                if (SortDistributedRecord(person))
                {
                    VisitRules(1, (string)CallDistributedRecord(156098), (string)CallDistributedRecord(51194), 255, false);
                }

                // The third argument is true here and false for repository addresses in
                // RegisterRules.
                FindRules((Address)VisitDistributedRecord(person), 1, true);

                // Each association writes a level-1 reference line mapped through decoratorThread.
                // Its value, notes and citations follow at level 2.
                foreach (Association association in person.Associations)
                {
                    LoginRules(1, (string)CallDistributedRecord(156112), (string)CountDistributedFacade(decoratorThread, GetDistributedRecord(association)));
                    VisitRules(2, (string)CallDistributedRecord(156124), (string)SearchDistributedRecord(association), 25, false);
                    ViewRules((NoteCollection)SetupDistributedRecord(association), 2);
                    CancelRules((CitationCollection)ComputeDistributedRecord(association), 2);
                }

                // Author and interest references are written only when _HelperThread is set. All
                // three kinds map their strings through _ClientThread, the same field the header
                // uses for its author count.
                if (_HelperThread)
                {
                    foreach (string author in person.Authors)
                    {
                        LoginRules(1, (string)CallDistributedRecord(70692), (string)CountDistributedFacade(_ClientThread, author));
                    }

                    foreach (string interest in person.AncestralInterests)
                    {
                        LoginRules(1, (string)CallDistributedRecord(156136), (string)CountDistributedFacade(_ClientThread, interest));
                    }

                    foreach (string interest in person.DescendantInterests)
                    {
                        LoginRules(1, (string)CallDistributedRecord(156148), (string)CountDistributedFacade(_ClientThread, interest));
                    }
                }

                // These two level-1 lines appear only when regThread is set.
                if (regThread)
                {
                    VisitRules(1, (string)CallDistributedRecord(57116), (string)PushDistributedRecord(person), 12, false);
                    VisitRules(1, (string)CallDistributedRecord(70800), (string)RunDistributedRecord(person), 90, false);
                }

                // The value comes from PrepareDistributedRecord(person), the same input passed to
                // GetAllAnnotations below.
                string ruleGuid = (string)ChangeDistributedRecord(PrepareDistributedRecord(person));
                
                s.rulePolicy = ruleGuid;
                
                // All calls s.UpdateConsumer on the notes in order and stops at the first false.
                // AssetRules runs only when every call returned true, which includes a person with
                // no notes. It writes s.rulePolicy as read after those calls.
                if (((NoteCollection)SetupDistributedRecord(person)).Notes.All(s.UpdateConsumer))
                {
                    AssetRules(s.rulePolicy, 1);
                }

                ViewRules((NoteCollection)SetupDistributedRecord(person), 1);

                // Each annotation string becomes its own level-1 line, after the notes.
                foreach (string data in MyFamilyTree.Factories.StoryRichText.GetAllAnnotations(PrepareDistributedRecord(person)))
                {
                    AssetRules(data, 1);
                }
                
                // Citations, then the CollectRules lines, then the SelectRules lines close the
                // person record. DefineRules and RegisterRules end their records with the same
                // closing pattern.
                CancelRules((CitationCollection)FillDistributedRecord(person), 1);
                CollectRules(person, 1);
                SelectRules(PrintDistributedRecord(person), 1);
            }
        }

        /// <summary>
        /// Appends the rules for each pooled entry.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NewRules()
        {
            // Only the dictionary values are written; keys are not used.
            foreach (FamilyUnit file in ((Dictionary<string, FamilyUnit>)_PoolThread).Values)
            {
                CheckRules(file);
            }
        }

        /// <summary>
        /// Appends the rules for each watched entry.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MoveRules()
        {
            // Only each entry's value is passed on; the key is ignored.
            foreach (KeyValuePair<string, Telvozo.Watchers.GedcomMediaObject> mru in _DicThread)
            {
                ReadRules(mru.Value);
            }
        }

        /// <summary>
        /// Appends the rules for each key and value pair.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PrepareRules()
        {
            foreach (KeyValuePair<string, string> paperSize in valueThread)
            {
                // Each pair is its own level-0 record: the key as identifier, then the fixed
                // string from key 55426, then the value. Key 55426 is the same one the header
                // pairs with m_RegistryThread.
                PatchRules(0, paperSize.Key, (string)CallDistributedRecord(55426), paperSize.Value);
            }
        }

        /// <summary>
        /// Appends the rules for each source in the database.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DefineRules()
        {
            foreach (Source source in ((DataCollection)customerThread).SourceCollection)
            {
                // The record identifier is mapped through _ProducerThread, matching the source
                // count in AddRules.
                StopRules(0, (string)CountDistributedFacade(_ProducerThread, InvokeDistributedFacade(source)), (string)CallDistributedRecord(54674));
                ManageRules(source);

                // Opens a level-1 group. Each data event adds a level-2 line with its date and one
                // more value at level 3.
                ResetRules(1, (string)CallDistributedRecord(57600));

                foreach (SourceDataEvent dataEvent in source.DataEvents)
                {
                    // The final argument is true here, as it is for one line in PublishRules;
                    // every other VisitRules call in these methods passes false.
                    VisitRules(2, (string)CallDistributedRecord(29286), SelectDistributedRecord(dataEvent).ToString(), 90, true);
                    RemoveRules((CustomDate)LogoutDistributedRecord(dataEvent), 3, false);
                    VisitRules(3, (string)CallDistributedRecord(71544), (string)SetDistributedRecord(dataEvent), 120, false);
                }

                VisitRules(2, (string)CallDistributedRecord(156160), (string)StartDistributedRecord(source), 120, false);

                ViewRules((NoteCollection)ResolveDistributedRecord(source), 2);
                VisitRules(1, (string)CallDistributedRecord(156172), (string)NewDistributedRecord(source), 255, false);
                VisitRules(1, (string)CallDistributedRecord(58982), (string)ReadDistributedRecord(source), 255, false);
                VisitRules(1, (string)CallDistributedRecord(156184), (string)MapDistributedRecord(source), 60, false);
                VisitRules(1, (string)CallDistributedRecord(156196), (string)ManageDistributedRecord(source), 255, false);
                VisitRules(1, (string)CallDistributedRecord(57588), (string)RemoveDistributedRecord(source), 255, false);

                foreach (SourceRepositoryCitation sourceRepository in source.Repositories)
                {
                    // A repository citation is written only when RepositoryCollection.Find locates
                    // its identifier. If not, the citation is dropped along with its notes and
                    // call numbers, and nothing else is written for it.
                    if (((DataCollection)customerThread).RepositoryCollection.Find((string)VerifyDistributedRecord(sourceRepository), null) != null)
                    {
                        LoginRules(1, (string)CallDistributedRecord(156060), (string)CountDistributedFacade(m_PolicyThread, VerifyDistributedRecord(sourceRepository)));
                        
                        ViewRules((NoteCollection)SetupDistributedRecord(sourceRepository), 2);

                        foreach (CallNumber callNumber in sourceRepository.CallNumbers)
                        {
                            // Call numbers for which PatchDistributedRecord returns true are
                            // skipped. This is the same test RegisterRules uses to choose a
                            // fallback value.
                            if (PatchDistributedRecord(LoginDistributedRecord(callNumber)))
                            {
                                continue;
                            }

                            VisitRules(2, (string)CallDistributedRecord(156208), (string)LoginDistributedRecord(callNumber), 120, false);

                            // The media type is written at level 3 under its call number, and only
                            // when it is not SourceMediaType.Blank.
                            if (WriteDistributedRecord(callNumber) != SourceMediaType.Blank)
                            {
                                VisitRules(3, (string)CallDistributedRecord(156220), (string)CheckDistributedRecord((Enum)WriteDistributedRecord(callNumber)), 255, false);
                            }
                        }
                    }
                }

                foreach (CustomTag customTag in source.CustomTags)
                {
                    string tagValue = (string)RateDistributedRecord(customTag);
                    // A custom tag is written only when InstantiateDistributedRecord accepts its
                    // value against key 156232. That same key is then used as the written tag.
                    if (InstantiateDistributedRecord(tagValue, CallDistributedRecord(156232)))
                    {
                        VisitRules(1, (string)CallDistributedRecord(156232), (string)ForgotDistributedRecord(customTag), 255, false);
                    }
                }

                CollectRules(source, 1);
                ViewRules((NoteCollection)SetupDistributedRecord(source), 1);
                SelectRules(PrintDistributedRecord(source), 1);
            }
        }

        /// <summary>
        /// Appends the rules for each repository in the database.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RegisterRules()
        {
            foreach (Repository repository in ((DataCollection)customerThread).RepositoryCollection)
            {
                StopRules(0, (string)CountDistributedFacade(m_PolicyThread, InvokeDistributedFacade(repository)), (string)CallDistributedRecord(156060));
                ManageRules(repository);

                // When the test passes, the value from the parameterless InvokeDistributedRecord
                // is written in place of the repository's own value.
                if (PatchDistributedRecord(CalculateDistributedRecord(repository)))
                {
                    VisitRules(1, (string)CallDistributedRecord(53988), (string)InvokeDistributedRecord(), 90, false);
                }
                else
                {
                    VisitRules(1, (string)CallDistributedRecord(53988), (string)CalculateDistributedRecord(repository), 90, false);
                }

                FindRules((Address)CountDistributedRecord(repository), 1, false); 
                ViewRules((NoteCollection)SetupDistributedRecord(repository), 1);
                SelectRules(PrintDistributedRecord(repository), 1);
            }
        }

        /// <summary>
        /// Appends the closing rules for the database.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PublishRules()
        {
            // Without _HelperThread, no closing block is written at all.
            if (!_HelperThread)
            {
                return;
            }

            StopRules(0, (string)CallDistributedRecord(58828), (string)CallDistributedRecord(155958));

            // The author reference comes from the object CustomizeDistributedRecord returns for
            // RevertDistributedFacade(customerThread), mapped through _ClientThread. When that
            // object is null, the fixed string from key 73068 is used.
            string author = CustomizeDistributedRecord(RevertDistributedFacade(customerThread)) != null
                ? (string)CountDistributedFacade(_ClientThread, InvokeDistributedFacade(CustomizeDistributedRecord(RevertDistributedFacade(customerThread))))
                : (string)CallDistributedRecord(73068);
            LoginRules(1, (string)CallDistributedRecord(70692), author);

            VisitRules(1, (string)CallDistributedRecord(156246), (string)EnableDistributedRecord(interceptorThread), 120, true);

            // The number is written only when m_ContextThread is set and RegisterDistributedRecord
            // returns a value other than zero.
            if (m_ContextThread && (int)RegisterDistributedRecord(DestroyDistributedRecord(customerThread)) != 0)
            {
                VisitRules(1, (string)CallDistributedRecord(71556), RegisterDistributedRecord(DestroyDistributedRecord(customerThread)).ToString(), 255, false);
            }

            string rootPersonGuid;
            // When the test on the stored identifier is true, the collection's Current person is
            // used instead. If there is no current person, rootPersonGuid becomes null.
            if (PatchDistributedRecord(RevertDistributedRecord(DestroyDistributedRecord(customerThread))))
            {
                Person currentPerson = ((DataCollection)customerThread).PeopleCollection.Current;
                rootPersonGuid = currentPerson != null ? (string)currentPerson.Id : null;
            }
            else
            {
                rootPersonGuid = (string)RevertDistributedRecord(DestroyDistributedRecord(customerThread));
            }

            // Both generation counts come from the same PeopleCollection.Find result and both pass
            // int.MaxValue. They are written as separate lines below.
            int rootPersonGeneration = RelationshipCalculator.GetMaxAncestorGenerations(((DataCollection)customerThread).PeopleCollection.Find(rootPersonGuid, null), int.MaxValue);

            int rootPersonPrintGeneration = RelationshipCalculator.GetMaxGenerations(((DataCollection)customerThread).PeopleCollection.Find(rootPersonGuid, null), int.MaxValue);

            VisitRules(1, (string)CallDistributedRecord(118538), rootPersonGeneration.ToString((IFormatProvider)AddDistributedRecord()), 255, false);

            VisitRules(1, (string)CallDistributedRecord(58912), rootPersonPrintGeneration.ToString((IFormatProvider)AddDistributedRecord()), 255, false);

            if (m_ContextThread)
            {
                // Which of two fixed strings is written depends on AssetDistributedProcess; the
                // line appears only when m_ContextThread is set.
                VisitRules(1, (string)CallDistributedRecord(58672), (string)(AssetDistributedProcess(DestroyDistributedRecord(customerThread)) ? CallDistributedRecord(138152) : CallDistributedRecord(156258)), 255, false);
            }

            VisitRules(1, (string)CallDistributedRecord(156266), (string)PrepareDistributedProcess(DestroyDistributedRecord(customerThread)), 12, false);

            ViewRules((NoteCollection)SetupDistributedRecord(DestroyDistributedRecord(customerThread)), 1);

            SelectRules(PrintDistributedRecord(DestroyDistributedRecord(customerThread)), 1);
        }
    }
}
