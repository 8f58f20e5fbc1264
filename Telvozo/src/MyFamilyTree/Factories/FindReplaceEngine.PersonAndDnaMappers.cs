/*
 * Walks a person record and the records hanging off it (DNA tests, relationships, associations),
 * plus author and family-property records, for a find-and-replace search. Every hit goes into one
 * results collection passed by reference. SearchPerson is the entry for a person. It fans out in a
 * fixed order to facts, names, associations, story, notes, the three DNA test kinds, spouse and
 * parent relationships, citations and address. Leaf fields go to Match with a label built by
 * StopDistributedRules and an owning object, while notes, citations and addresses go to sibling
 * helpers. Several sections are gated by flags on the static m_DispatcherFilter options, which
 * must be assigned before any of these methods run.
 */
using Telvozo.MyFamilyTree;

namespace MyFamilyTree.Factories
{
    internal static partial class FindReplaceEngine
    {
        static System.Text.RegularExpressions.RegexOptions _GetterFilter;
        static object _FactoryFilter;
        static object _AlgoFilter;
        /// <summary>
        /// Shared options read by the gated methods below; if it is still null when one of them
        /// runs, reading its Include flags throws NullReferenceException.
        /// </summary>
        static FindReplaceOptions m_DispatcherFilter;
        static object m_IteratorFilter;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void SearchPerson(object init, ref ObservableCollectionBase<FindReplaceItem> attr)
        {
            // Each fact gets the person as its owner. The casts in this method throw
            // InvalidCastException unless init really is a Person.
            foreach (var fact in ((Person)init).AllIndividualFacts)
            {
                SearchFact(fact, ref attr, init);
            }
            // Names come from RevertDistributedFactory cast to NameCollection. SearchName gets no
            // owner argument, unlike facts and notes.
            foreach (var name in ((NameCollection)RevertDistributedFactory(init)).Names)
            {
                SearchName(name, ref attr);
            }
            foreach (var association in ((Person)init).Associations)
            {
                SearchAssociation(association, ref attr);
            }
            // A null story short-circuits the test, so the Story cast is never reached. OrderTag
            // receives a fresh call to AssetDistributedRules rather than the local.
            var story = AssetDistributedRules(init);
            if (story != null && ((Story)story).HasStory)
            {
                OrderTag(AssetDistributedRules(init), ref attr, init);
            }
            // The person's own notes; the second loop searches the notes on the biology object
            // returned by ChangeDistributedRules.
            foreach (var note in ((NoteCollection)PrepareDistributedRules(init)).Notes)
            {
                SearchNote(note, ref attr, init);
            }
            foreach (var note in ((NoteCollection)PrepareDistributedRules(ChangeDistributedRules(init))).Notes)
            {
                SearchNote(note, ref attr, init);
            }
            // Per-test notes are searched here, outside the IncludeBiology check inside
            // SearchAtDna. They are therefore still reported when biology is excluded, and they
            // carry the person as owner.
            foreach (var atDna in ((Biology)ChangeDistributedRules(init)).AtDNA)
            {
                SearchAtDna(atDna, ref attr, init);
                foreach (var note in ((NoteCollection)PrepareDistributedRules(atDna)).Notes)
                {
                    SearchNote(note, ref attr, init);
                }
            }
            foreach (var mtDna in ((Biology)ChangeDistributedRules(init)).MtDNA)
            {
                SearchMtDna(mtDna, ref attr, init);
                foreach (var note in ((NoteCollection)PrepareDistributedRules(mtDna)).Notes)
                {
                    SearchNote(note, ref attr, init);
                }
            }
            foreach (var yDna in ((Biology)ChangeDistributedRules(init)).YDNA)
            {
                SearchYDna(yDna, ref attr, init);
                foreach (var note in ((NoteCollection)PrepareDistributedRules(yDna)).Notes)
                {
                    SearchNote(note, ref attr, init);
                }
            }
            // The relationship helpers check IncludeRelationships themselves, so these loops still
            // iterate when relationships are excluded but add nothing.
            foreach (var spouse in ((Person)init).SpouseRelationships)
            {
                SearchSpouseRelationship(spouse, ref attr);
            }
            foreach (var parent in ((Person)init).ParentRelationships)
            {
                SearchParentRelationship(parent, ref attr);
            }
            foreach (var citation in ((CitationCollection)DefineDistributedRules(init)).Citations)
            {
                SearchCitation(citation, ref attr, init);
            }
            // The address is searched last, so its hits follow every other section of this person.
            SearchAddress(DeleteDistributedRules(init), ref attr, init);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void SearchYDna(object def, ref ObservableCollectionBase<FindReplaceItem> visitor, object control)
        {
            // Returning here skips every field and STR/SNP of this test; notes attached to the
            // test are handled by the caller, not here.
            if (!m_DispatcherFilter.IncludeBiology)
            {
                return;
            }
            // The first two fields use the same getter, label number and second argument for Y, Mt
            // and At tests. A YDNA test and an AtDNA test therefore report these fields under the
            // same labels.
            Match(PatchDistributedRules(def), ref visitor, StopDistributedRules(51030), ConcatDistributedRules(), def, (ObjectBase)control);
            Match(PostDistributedRules(def), ref visitor, StopDistributedRules(37186), CompareDistributedRules(), def, (ObjectBase)control);
            // The third field shares label 51070 with the MtDNA form but is read through
            // CallDistributedRules instead of AwakeDistributedRules.
            Match(CallDistributedRules(def), ref visitor, StopDistributedRules(51070), CreateDistributedRules(), def, (ObjectBase)control);
            // Each STR and SNP is passed as the source object while the person stays the owner. A
            // test with 3 STRs and 2 SNPs makes 3 + 3×2 + 2×3 = 15 Match calls.
            foreach (var str in ((YDNA)def).STRs)
            {
                Match(InterruptDistributedRules(str), ref visitor, StopDistributedRules(51014), PublishDistributedRules(), str, (ObjectBase)control);
                Match(AddDistributedRules(str), ref visitor, StopDistributedRules(50996), InsertDistributedRules(), str, (ObjectBase)control);
            }
            foreach (var snp in ((YDNA)def).SNPs)
            {
                // YDNA SNPs have three fields. The AtDNA loop uses the same three labels and adds
                // a fourth, 50898.
                Match(CalcDistributedRules(snp), ref visitor, StopDistributedRules(50886), OrderDistributedRules(), snp, (ObjectBase)control);
                Match(CancelDistributedRules(snp), ref visitor, StopDistributedRules(50922), CloneDistributedRules(), snp, (ObjectBase)control);
                Match(EnableDistributedRules(snp), ref visitor, StopDistributedRules(50942), RestartDistributedRules(), snp, (ObjectBase)control);
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void SearchMtDna(object def, ref ObservableCollectionBase<FindReplaceItem> attr, object proc)
        {
            if (!m_DispatcherFilter.IncludeBiology)
            {
                return;
            }
            Match(PatchDistributedRules(def), ref attr, StopDistributedRules(51030), ConcatDistributedRules(), def, (ObjectBase)proc);
            Match(PostDistributedRules(def), ref attr, StopDistributedRules(37186), CompareDistributedRules(), def, (ObjectBase)proc);
            // MtDNA has no STR loop; the third field here is read through AwakeDistributedRules.
            Match(AwakeDistributedRules(def), ref attr, StopDistributedRules(51070), CreateDistributedRules(), def, (ObjectBase)proc);
            // Each mtDNA SNP contributes one field, labelled 51154, a number not used by the other
            // test kinds.
            foreach (var snp in ((MtDNA)def).SNPs)
            {
                Match(MoveDistributedRules(snp), ref attr, StopDistributedRules(51154), ListDistributedRules(), snp, (ObjectBase)proc);
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void SearchAtDna(object asset, ref ObservableCollectionBase<FindReplaceItem> result, object serv)
        {
            if (!m_DispatcherFilter.IncludeBiology)
            {
                return;
            }
            Match(PatchDistributedRules(asset), ref result, StopDistributedRules(51030), ConcatDistributedRules(), asset, (ObjectBase)serv);
            Match(PostDistributedRules(asset), ref result, StopDistributedRules(37186), CompareDistributedRules(), asset, (ObjectBase)serv);
            // AtDNA reads STR fields through DestroyDistributedRules and PopDistributedRules, but
            // keeps the YDNA labels 51014 and 50996. A test with 1 STR and 2 SNPs makes 2 + 2 +
            // 2×4 = 12 Match calls.
            foreach (var str in ((AtDNA)asset).STRs)
            {
                Match(DestroyDistributedRules(str), ref result, StopDistributedRules(51014), PublishDistributedRules(), str, (ObjectBase)serv);
                Match(PopDistributedRules(str), ref result, StopDistributedRules(50996), InsertDistributedRules(), str, (ObjectBase)serv);
            }
            foreach (var snp in ((AtDNA)asset).SNPs)
            {
                Match(ExcludeDistributedRules(snp), ref result, StopDistributedRules(50886), OrderDistributedRules(), snp, (ObjectBase)serv);
                Match(CustomizeDistributedRules(snp), ref result, StopDistributedRules(50898), ViewDistributedRules(), snp, (ObjectBase)serv);
                Match(InitDistributedRules(snp), ref result, StopDistributedRules(50922), CloneDistributedRules(), snp, (ObjectBase)serv);
                Match(FindDistributedRules(snp), ref result, StopDistributedRules(50942), RestartDistributedRules(), snp, (ObjectBase)serv);
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void SearchAuthor(object value, ref ObservableCollectionBase<FindReplaceItem> pred)
        {
            if (!m_DispatcherFilter.IncludeAuthors)
            {
                return;
            }
            // Author fields are matched with a null owner, yet the author's notes and address
            // below receive the author itself as owner.
            Match(UpdateDistributedRules(value), ref pred, StopDistributedRules(51030), ValidateDistributedRules(), value, null);
            foreach (var note in ((NoteCollection)PrepareDistributedRules(value)).Notes)
            {
                SearchNote(note, ref pred, value);
            }
            Match(ReflectDistributedRules(value), ref pred, StopDistributedRules(134668), ResetDistributedRules(), value, null);
            // The address is searched after both field matches and the notes, so its hits come
            // last for this author.
            SearchAddress(IncludeDistributedRules(value), ref pred, value);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void SearchAssociation(object task, ref ObservableCollectionBase<FindReplaceItem> reg)
        {
            // No Include flag is checked. Every association of a searched person is matched, with
            // a null owner for the field itself.
            Match(QueryDistributedRules(task), ref reg, StopDistributedRules(51314), ConnectDistributedRules(), task, null);
            foreach (var note in ((NoteCollection)PrepareDistributedRules(task)).Notes)
            {
                SearchNote(note, ref reg, task);
            }
            foreach (var citation in ((CitationCollection)TestDistributedRules(task)).Citations)
            {
                SearchCitation(citation, ref reg, task);
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void SearchSpouseRelationship(object info, ref ObservableCollectionBase<FindReplaceItem> token)
        {
            if (!m_DispatcherFilter.IncludeRelationships)
            {
                return;
            }
            // Two distinct note collections are searched, from PrepareDistributedRules and
            // DisableDistributedRules, followed by the relationship's citations. Each is passed
            // the relationship as owner.
            foreach (var note in ((NoteCollection)PrepareDistributedRules(info)).Notes)
            {
                SearchNote(note, ref token, info);
            }
            foreach (var note in ((NoteCollection)DisableDistributedRules(info)).Notes)
            {
                SearchNote(note, ref token, info);
            }
            foreach (var citation in ((CitationCollection)CollectDistributedRules(info)).Citations)
            {
                SearchCitation(citation, ref token, info);
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void SearchParentRelationship(object last, ref ObservableCollectionBase<FindReplaceItem> pol)
        {
            if (!m_DispatcherFilter.IncludeRelationships)
            {
                return;
            }
            // Only the collection from FlushDistributedRules is searched here, not the
            // PrepareDistributedRules notes used by the other methods.
            foreach (var note in ((NoteCollection)FlushDistributedRules(last)).Notes)
            {
                SearchNote(note, ref pol, last);
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void SearchFamilyProperties(object last, ref ObservableCollectionBase<FindReplaceItem> map)
        {
            if (!m_DispatcherFilter.IncludeFamilyProperties)
            {
                return;
            }
            // Four property fields are matched with a null owner. Label 37186 is also used for the
            // second field of every DNA test kind.
            Match(SortDistributedRules(last), ref map, StopDistributedRules(37172), VisitDistributedRules(), last, null);
            Match(GetDistributedRules(last), ref map, StopDistributedRules(37186), SearchDistributedRules(), last, null);
            Match(SetupDistributedRules(last), ref map, StopDistributedRules(134708), ComputeDistributedRules(), last, null);
            Match(PushDistributedRules(last), ref map, StopDistributedRules(134730), RunDistributedRules(), last, null);
            // The notes get the family-properties object as owner, unlike the four field matches
            // above.
            foreach (var note in ((NoteCollection)PrepareDistributedRules(last)).Notes)
            {
                SearchNote(note, ref map, last);
            }
        }
    }
}
