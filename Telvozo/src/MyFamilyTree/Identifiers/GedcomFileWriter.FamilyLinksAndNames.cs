/*
 * Writes out family units, spouse relationships, a person's family-linked facts and a name by
 * calling the Rules writers, whose first argument is a level number. IncludeRules writes one
 * level-1 line per child. UpdateRules writes a line for each spouse present, and adds the
 * relationship's facts and attachments only when both spouses exist, list each other as spouses
 * and the relationship lookup is non-null. CallRules matches a person's sorted facts against the
 * family-child pairs of every unit in _PoolThread, then writes matched facts, unmatched pairs and
 * leftover facts in that order. PushRules joins thirteen name parts into one string and then
 * writes each name part one level deeper.
 */
#pragma warning disable 1591

namespace MyFamilyTree.Identifiers {
    using System.Collections.Generic;
    using System.Linq;
    using Litterers = Telvozo.Maps.ServiceStubMap<GedcomFileWriter.FamilyUnit, GedcomFileWriter.FamilyUnitChild, Telvozo.MyFamilyTree.Fact>;
    using Visitors = Telvozo.Mocks.FamilyChildPair<GedcomFileWriter.FamilyUnit, GedcomFileWriter.FamilyUnitChild>;

    partial class GedcomFileWriter : System.IDisposable
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void IncludeRules(FamilyUnit asset)
        {
            // Children are written in the dictionary's enumeration order, and an empty Children
            // dictionary writes nothing.
            foreach (KeyValuePair<string, FamilyUnitChild> orb in asset.Children)
            {
                // The value is passed through three steps, starting from the child:
                // ConcatDistributedDescriptor, then InvokeDistributedFacade, then
                // CountDistributedFacade with decoratorThread.
                LoginRules(1, (string)CallDistributedRecord(58440), (string)CountDistributedFacade(this.decoratorThread, InvokeDistributedFacade(ConcatDistributedDescriptor(orb.Value))));
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateRules(FamilyUnit config)
        {
            // The relationship is read before any checks; PatchDistributedDescriptor is called
            // again below to stop the method when it returns null.
            var firstSpouse = (Telvozo.MyFamilyTree.Person)ComputeDistributedProcess(config);
            var secondSpouse = (Telvozo.MyFamilyTree.Person)SearchDistributedProcess(config);
            var relationship = (Telvozo.MyFamilyTree.SpouseRelationship)PatchDistributedDescriptor(config);

            // The second spouse is written before the first, and each line is written only when
            // that spouse is non-null, so a unit with one spouse still gets that one line.
            if (secondSpouse != null)
                LoginRules(1, (string)CallDistributedRecord(53702), (string)CountDistributedFacade(this.decoratorThread, InvokeDistributedFacade(secondSpouse)));

            if (firstSpouse != null)
                LoginRules(1, (string)CallDistributedRecord(53714), (string)CountDistributedFacade(this.decoratorThread, InvokeDistributedFacade(firstSpouse)));

            // Everything after this point needs both spouses.
            if (secondSpouse == null || firstSpouse == null)
                return;

            // The spouse link must hold in both directions; if either Spouses list lacks the other
            // person, no relationship data is written.
            if (!secondSpouse.Spouses.Contains(firstSpouse) || !firstSpouse.Spouses.Contains(secondSpouse))
                return;

            if (PatchDistributedDescriptor(config) == null)
                return;

            // Enumerable.OrderBy is a stable sort, so facts with equal TestConsumer keys keep
            // their source order.
            var spouseFacts = ((IEnumerable<Telvozo.MyFamilyTree.Fact>)PostDistributedDescriptor(relationship))
                .OrderBy<Telvozo.MyFamilyTree.Fact, double>(CodeParamService._IndexerPolicy.TestConsumer);

            foreach (Telvozo.MyFamilyTree.Fact fact in spouseFacts)
            {
                string factType = (string)CompareDistributedDescriptor(fact);

                // Facts whose type matches either of the two keyed strings are written only when
                // the relationship modifier is Former. Every other fact is always written. All of
                // them are written against the second spouse with the flag false.
                if (InstantiateDistributedRecord(factType, CallDistributedRecord(58768)) || InstantiateDistributedRecord(factType, CallDistributedRecord(29320)))
                {
                    if (CallDistributedDescriptor(relationship) == Telvozo.MyFamilyTree.SpouseModifier.Former)
                        InsertRules(fact, 1, secondSpouse, false);
                }
                else
                {
                    InsertRules(fact, 1, secondSpouse, false);
                }
            }

            // These facts are ordered by a different key (ListConsumer) and passed to DeleteRules
            // with no person.
            var relationshipFacts = ((IEnumerable<Telvozo.MyFamilyTree.Fact>)CreateDistributedDescriptor(relationship))
                .OrderBy<Telvozo.MyFamilyTree.Fact, double>(CodeParamService._IndexerPolicy.ListConsumer);

            foreach (Telvozo.MyFamilyTree.Fact fact in relationshipFacts)
            {
                DeleteRules(fact, 1, null);
            }

            // Privacy, citations, notes and the relationship itself follow the facts, all at level
            // 1, in this fixed order.
            DestroyRules((Telvozo.MyFamilyTree.Privacy)InterruptDistributedDescriptor(relationship), 1);
            CancelRules((Telvozo.MyFamilyTree.CitationCollection)PublishDistributedDescriptor(relationship), 1);
            ViewRules((Telvozo.MyFamilyTree.NoteCollection)SetupDistributedRecord(relationship), 1);
            CollectRules(relationship, 1);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CallRules(Telvozo.MyFamilyTree.Person res)
        {
            // The receiver carries the person and this writer so that its ResetConsumer and
            // PatchConsumer methods can reach both.
            var receiver = new RuleOrderDispatcher();
            receiver.person = res;
            receiver.m_MockPolicy = this;

            // This sequence is deferred. It is enumerated again by the Except below, so it walks
            // every unit's pairs in dictionary order each time.
            receiver.advisorPolicy = ((Dictionary<string, FamilyUnit>)this._PoolThread).Values
                .SelectMany<FamilyUnit, Visitors>(receiver.ResetConsumer);

            // ToList runs the filter and sort once; the sorted list is then read by both
            // SelectMany and Except.
            List<Telvozo.MyFamilyTree.Fact> diagnosis = receiver.person.AllIndividualFacts
                .Where(CodeParamService._IndexerPolicy.DeleteConsumer)
                .OrderBy<Telvozo.MyFamilyTree.Fact, double>(CodeParamService._IndexerPolicy.FindConsumer)
                .ToList();

            // PatchConsumer maps each fact to zero or more (family, child, fact) triples, so one
            // fact can produce several triples.
            List<Litterers> structure = diagnosis
                .SelectMany<Telvozo.MyFamilyTree.Fact, Litterers>(receiver.PatchConsumer)
                .ToList();

            // Facts that produced no triple. Except returns distinct elements, so a fact that
            // appears twice in the list is kept once.
            IEnumerable<Telvozo.MyFamilyTree.Fact> logger = diagnosis.Except(structure.Select<Litterers, Telvozo.MyFamilyTree.Fact>(CodeParamService._IndexerPolicy.CreateConsumer));

            // Family-child pairs not claimed by any fact's triple; evaluated lazily in the second
            // loop.
            IEnumerable<Visitors> serial = receiver.advisorPolicy.Except(structure.Select<Litterers, Visitors>(CodeParamService._IndexerPolicy.DestroyConsumer));

            // Each triple writes its fact at level 1 with the flag true, then the family at level
            // 2 and the child at level 3. A fact matched to two families is therefore written
            // twice.
            foreach (var supervisor in structure)
            {
                InsertRules(supervisor.Fact, 1, receiver.person, true);

                LoginRules(2, (string)CallDistributedRecord(70740), (string)CollectDistributedProcess(supervisor.Family));

                VisitRules(3, (string)CallDistributedRecord(53536), (string)AddDistributedDescriptor(supervisor.Child), 255, false);
            }

            foreach (var scalar in serial)
            {
                // An unmatched pair gets a level-1 line with no fact, followed by the same level-2
                // and level-3 lines as a matched one.
                ResetRules(1, (string)CallDistributedRecord(53536));

                LoginRules(2, (string)CallDistributedRecord(70740), (string)CollectDistributedProcess(scalar.Family));

                VisitRules(3, (string)CallDistributedRecord(53536), (string)AddDistributedDescriptor(scalar.Child), 255, false);
            }

            // Facts that matched no family come last and are written with the flag false.
            foreach (var delay in logger)
            {
                InsertRules(delay, 1, receiver.person, false);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void PushRules(Telvozo.MyFamilyTree.Name ident, int flags_visitor)
        {
            object formatProvider = AddDistributedRecord();
            object format = CallDistributedRecord(156986);
            object[] nameParts = new object[13];
            // Even indexes hold a name part and odd indexes the separator after it. When the check
            // on a part is true, both are empty, which avoids a stray separator. For example, an
            // empty part at index 2 makes indexes 2 and 3 empty strings.
            nameParts[0] = PatchDistributedRecord(InsertDistributedDescriptor(ident)) ? string.Empty : InsertDistributedDescriptor(ident);
            nameParts[1] = PatchDistributedRecord(InsertDistributedDescriptor(ident)) ? string.Empty : CallDistributedRecord(35294);
            nameParts[2] = PatchDistributedRecord(CalcDistributedDescriptor(ident)) ? string.Empty : CalcDistributedDescriptor(ident);
            nameParts[3] = PatchDistributedRecord(CalcDistributedDescriptor(ident)) ? string.Empty : CallDistributedRecord(35294);
            nameParts[4] = PatchDistributedRecord(OrderDistributedDescriptor(ident)) ? string.Empty : OrderDistributedDescriptor(ident);
            nameParts[5] = PatchDistributedRecord(OrderDistributedDescriptor(ident)) ? string.Empty : CallDistributedRecord(35294);
            nameParts[6] = PatchDistributedRecord(CancelDistributedDescriptor(ident)) ? string.Empty : CancelDistributedDescriptor(ident);
            nameParts[7] = PatchDistributedRecord(CancelDistributedDescriptor(ident)) ? string.Empty : CallDistributedRecord(35294);
            // Index 8 is always used as is. The separator at 9 appears only when the checks on
            // both 8 and 10 are false, and the separator at 11 depends only on 12.
            nameParts[8] = CloneDistributedDescriptor(ident);
            nameParts[9] = PatchDistributedRecord(CloneDistributedDescriptor(ident))
                ? string.Empty
                : (PatchDistributedRecord(EnableDistributedDescriptor(ident)) ? string.Empty : CallDistributedRecord(35294));
            nameParts[10] = EnableDistributedDescriptor(ident);
            nameParts[11] = PatchDistributedRecord(RestartDistributedDescriptor(ident)) ? string.Empty : CallDistributedRecord(35294);
            nameParts[12] = RestartDistributedDescriptor(ident);
            // The format object and the thirteen parts are combined into the single string written
            // at flags_visitor.
            string candleFacade = (string)CloneDistributedRecord(formatProvider, format, nameParts);

            VisitRules(flags_visitor, (string)CallDistributedRecord(53988), candleFacade, 120, false);

            // For a Custom name type, the custom value is written, or the string for key 157078
            // when the check on that value is true. Any other type writes the enum's name.
            if (AwakeDistributedDescriptor(ident) != Telvozo.MyFamilyTree.NameType.Custom)
                VisitRules(flags_visitor + 1, (string)CallDistributedRecord(58006), AwakeDistributedDescriptor(ident).ToString(), 30, false);
            else
                VisitRules(flags_visitor + 1, (string)CallDistributedRecord(58006), (string)(PatchDistributedRecord(MoveDistributedDescriptor(ident)) ? CallDistributedRecord(157078) : MoveDistributedDescriptor(ident)), 30, false);

            // Each name part is then written by itself, one level below the combined name.
            VisitRules(flags_visitor + 1, (string)CallDistributedRecord(157094), (string)InsertDistributedDescriptor(ident), 30, false);

            VisitRules(flags_visitor + 1, (string)CallDistributedRecord(157106), (string)CalcDistributedDescriptor(ident), 120, false);

            VisitRules(flags_visitor + 1, (string)CallDistributedRecord(157118), (string)ListDistributedDescriptor(ident), 30, false);

            VisitRules(flags_visitor + 1, (string)CallDistributedRecord(157130), (string)CloneDistributedDescriptor(ident), 30, false);

            VisitRules(flags_visitor + 1, (string)CallDistributedRecord(157142), (string)EnableDistributedDescriptor(ident), 120, false);

            VisitRules(flags_visitor + 1, (string)CallDistributedRecord(157154), (string)RestartDistributedDescriptor(ident), 30, false);

            VisitRules(flags_visitor + 1, (string)CallDistributedRecord(157166), (string)OrderDistributedDescriptor(ident), 120, false);

            VisitRules(flags_visitor + 1, (string)CallDistributedRecord(157180), (string)CancelDistributedDescriptor(ident), 120, false);

            VisitRules(flags_visitor + 1, (string)CallDistributedRecord(157194), (string)DestroyDistributedDescriptor(ident), 120, false);

            // Citations and notes are written last, at the same level as the parts.
            CancelRules((Telvozo.MyFamilyTree.CitationCollection)PopDistributedDescriptor(ident), flags_visitor + 1);

            ViewRules((Telvozo.MyFamilyTree.NoteCollection)SetupDistributedRecord(ident), flags_visitor + 1);
        }
    }
}
