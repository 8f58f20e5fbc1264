using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using Telvozo.Authentication;
using Telvozo.MyFamilyTree;

namespace Telvozo.Dispatcher
{
    internal partial class Gedcom5Reader
    {
        /// <summary>
        /// Builds one record from the current header line and its nested lines, and adds it to the
        /// record list once its block ends.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void MapRules(object info)
        {
            CandidatePolicy capsule = new CandidatePolicy();
            // The two fact collections and the privacy value are set before reading, so a record
            // with no nested lines still has empty collections and a privacy value.
            PatchDistributedPool(capsule, new FactCollection());
            StopDistributedPool(capsule, new FactCollection());
            ConcatDistributedPool(capsule, new Privacy());
            // Level of the header line. Reading stops at the first later line at this level or
            // above, which begins the next block.
            Int32? sourceLevel = ((GedcomLineBase)_WorkerThread).Level;
            while (ReadDistributedParser() && !m_ComposerThread)
            {
                Int32? outlineLevel;
                // Checked before the reader moves, so it applies only to the header line itself,
                // and only when that line is at level 0.
                if (LoginDistributedParser(ManageDistributedParser(_WorkerThread), VerifyDistributedParser(70636)))
                {
                    outlineLevel = ((GedcomLineBase)_WorkerThread).Level;
                    if (outlineLevel == 0)
                    {
                        PostDistributedPool(capsule, CustomizeDistributedExporter(_WorkerThread));
                    }
                }
                MapDistributedParser();
                outlineLevel = ((GedcomLineBase)_WorkerThread).Level;
                // Comparing null with a number gives false in C#, so a line without a level does
                // not end the block here.
                if (outlineLevel <= sourceLevel)
                {
                    break;
                }
                // Only direct children at level 1 are handled. Deeper lines and lines without a
                // level go to ViewSetter and the loop moves on.
                Int32? verboseLevel = ((GedcomLineBase)_WorkerThread).Level;
                if (!(verboseLevel == 1))
                {
                    ViewSetter("", default(Int64?));
                    continue;
                }
                String complexCode = (String)ManageDistributedParser(_WorkerThread);
                if (LoginDistributedParser(complexCode, VerifyDistributedParser(52838)) ||
                    LoginDistributedParser(complexCode, VerifyDistributedParser(29310)) ||
                    LoginDistributedParser(complexCode, VerifyDistributedParser(29320)) ||
                    LoginDistributedParser(complexCode, VerifyDistributedParser(29298)) ||
                    LoginDistributedParser(complexCode, VerifyDistributedParser(29286)) ||
                    LoginDistributedParser(complexCode, VerifyDistributedParser(58756)) ||
                    LoginDistributedParser(complexCode, VerifyDistributedParser(58768)) ||
                    LoginDistributedParser(complexCode, VerifyDistributedParser(58780)) ||
                    LoginDistributedParser(complexCode, VerifyDistributedParser(58792)) ||
                    LoginDistributedParser(complexCode, VerifyDistributedParser(58804)) ||
                    LoginDistributedParser(complexCode, VerifyDistributedParser(58816)) ||
                    LoginDistributedParser(complexCode, VerifyDistributedParser(53548)) ||
                    LoginDistributedParser(complexCode, VerifyDistributedParser(159524)) ||
                    LoginDistributedParser(complexCode, VerifyDistributedParser(159846)))
                {
                    ((Collection<Fact>)InterruptDistributedPool(capsule)).Add((Fact)ReflectDistributedExporter(info, null));
                }
                else if (LoginDistributedParser(complexCode, VerifyDistributedParser(29274)))
                {
                    ((Collection<Fact>)PublishDistributedPool(capsule)).Add((Fact)SortDistributedExporter(info, null));
                }
                else if (LoginDistributedParser(complexCode, VerifyDistributedParser(70810)))
                {
                    // Same handler and argument as in the note reader, so this tag is treated the
                    // same way in both record kinds.
                    ResolveDistributedExporter(capsule, ConcatDistributedExporter(_WorkerThread));
                }
                else if (LoginDistributedParser(complexCode, VerifyDistributedParser(70832)))
                {
                    CalcDistributedPool(capsule, true);
                }
                else if (LoginDistributedParser(complexCode, VerifyDistributedParser(54674)))
                {
                    ((CitationCollection)AddDistributedPool(capsule)).Citations.Add((Citation)ReadDistributedExporter(info));
                }
                else if (LoginDistributedParser(complexCode, VerifyDistributedParser(159474)) ||
                    LoginDistributedParser(complexCode, VerifyDistributedParser(157360)))
                {
                    // Replaces the privacy value set before the loop. If the tag appears more than
                    // once, the last one wins.
                    ConcatDistributedPool(capsule, InitDistributedExporter(ConcatDistributedExporter(_WorkerThread)));
                }
                else if (LoginDistributedParser(complexCode, VerifyDistributedParser(53702)))
                {
                    CompareDistributedPool(capsule, AddDistributedExporter(_WorkerThread));
                }
                else if (LoginDistributedParser(complexCode, VerifyDistributedParser(70692)))
                {
                    // The author table is shared across calls, so each author key keeps the first
                    // value stored for it. Later records with the same key reuse that value
                    // instead of storing a new one.
                    if (!m_FacadeThread.ContainsKey((String)AddDistributedExporter(_WorkerThread)))
                    {
                        m_FacadeThread.Add((String)AddDistributedExporter(_WorkerThread), (String)InsertDistributedExporter());
                    }
                    capsule.Authors.Add(m_FacadeThread[(String)AddDistributedExporter(_WorkerThread)]);
                }
                else if (LoginDistributedParser(complexCode, VerifyDistributedParser(58440)))
                {
                    CreateDistributedPool(capsule);
                }
                else if (LoginDistributedParser(complexCode, VerifyDistributedParser(58888)))
                {
                    Int32 num;
                    // NumberStyles.None accepts only plain digits. A sign, spaces or a thousands
                    // separator, as in "-1" or " 3", fail the parse. The count is then left unset
                    // and the line goes to ViewSetter.
                    if (Int32.TryParse((String)ConcatDistributedExporter(_WorkerThread), NumberStyles.None, (IFormatProvider)InsertDistributedPool(), out num))
                    {
                        capsule.NumberOfChildren = new Int32?(num);
                    }
                    else
                    {
                        ViewSetter("", default(Int64?));
                    }
                }
                else if (LoginDistributedParser(complexCode, VerifyDistributedParser(55426)))
                {
                    DisableDistributedExporter(info, capsule);
                }
                else if (LoginDistributedParser(complexCode, VerifyDistributedParser(157482)))
                {
                    GetSetter(capsule);
                }
                else if (LoginDistributedParser(complexCode, VerifyDistributedParser(53714)))
                {
                    CallDistributedPool(capsule, AddDistributedExporter(_WorkerThread));
                }
                else if (LoginDistributedParser(complexCode, VerifyDistributedParser(156266)))
                {
                    SetDistributedExporter(capsule, ConcatDistributedExporter(_WorkerThread));
                }
                else if (LoginDistributedParser(complexCode, VerifyDistributedParser(156072)))
                {
                    CollectDistributedExporter(info, capsule);
                }
                else
                {
                    // Unknown level-1 tags are passed to ViewSetter, and reading goes on.
                    ViewSetter("", default(Int64?));
                }
            }
            // Runs only after every fact is collected, so the first fact of each kind in file
            // order becomes primary. Only the collection read through InterruptDistributedPool is
            // scanned, and only for these four kinds.
            ForgotRules((IEnumerable<Fact>)InterruptDistributedPool(capsule), VerifyDistributedParser(52838));
            ForgotRules((IEnumerable<Fact>)InterruptDistributedPool(capsule), VerifyDistributedParser(29310));
            ForgotRules((IEnumerable<Fact>)InterruptDistributedPool(capsule), VerifyDistributedParser(29320));
            ForgotRules((IEnumerable<Fact>)InterruptDistributedPool(capsule), VerifyDistributedParser(29298));
            // Added even when the loop ended early because of the stop flag, so a cancelled read
            // can leave a partly filled record in the list.
            _StatusThread.Add(capsule);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        static void ForgotRules(IEnumerable<Fact> instance, object vis)
        {
            RulePublisherStub retainSpine = new RulePublisherStub();
            retainSpine.tag = (String)vis;
            // The stub holds the tag so its ViewMap method can serve as the match test.
            Fact currentFact = System.Linq.Enumerable.FirstOrDefault(instance, new Func<Fact, Boolean>(retainSpine.ViewMap));
            if (null != currentFact)
            {
                currentFact.IsPrimary = true;
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        static void CloneRules(object item) {
            Note info = new Note();
            Int32? level = ((GedcomLineBase)_WorkerThread).Level;
            // Stays empty when no level-0 header matches, so the note is then stored under the
            // empty key.
            String key = string.Empty;
            while (ReadDistributedParser() && !m_ComposerThread)
            {
                Int32? selfLevel;
                if (LoginDistributedParser(ManageDistributedParser(_WorkerThread), VerifyDistributedParser(55426)))
                {
                    selfLevel = ((GedcomLineBase)_WorkerThread).Level;
                    if (selfLevel == 0)
                    {
                        key = (String)CustomizeDistributedExporter(_WorkerThread);
                        // The header line's own text goes through the same call as the tag at 197,
                        // before any nested text.
                        CancelDistributedPool(info, PatchDistributedExporter(OrderDistributedPool(info), ConcatDistributedExporter(_WorkerThread)));
                    }
                }
                MapDistributedParser();
                selfLevel = ((GedcomLineBase)_WorkerThread).Level;
                if (selfLevel <= level)
                {
                    break;
                }
                Int32? verboseLevel = ((GedcomLineBase)_WorkerThread).Level;
                if (!(verboseLevel == 1))
                {
                    ViewSetter("", default(long?));
                    continue;
                }
                String complexCode = (String)ManageDistributedParser(_WorkerThread);
                if (LoginDistributedParser(complexCode, VerifyDistributedParser(70904)))
                {
                    // Unlike the call at 197, this one passes an extra value between the current
                    // text and the new line's text.
                    CancelDistributedPool(info, DefineDistributedExporter(OrderDistributedPool(info), VerifyDistributedParser(57972), ConcatDistributedExporter(_WorkerThread)));
                }
                else if (LoginDistributedParser(complexCode, VerifyDistributedParser(157804)))
                {
                    CancelDistributedPool(info, PatchDistributedExporter(OrderDistributedPool(info), ConcatDistributedExporter(_WorkerThread)));
                }
                else if (LoginDistributedParser(complexCode, VerifyDistributedParser(157482)))
                {
                    GetSetter(info);
                }
                else if (LoginDistributedParser(complexCode, VerifyDistributedParser(156266)))
                {
                    SetDistributedExporter(info, ConcatDistributedExporter(_WorkerThread));
                }
                else if (LoginDistributedParser(complexCode, VerifyDistributedParser(70810)))
                {
                    ResolveDistributedExporter(info, ConcatDistributedExporter(_WorkerThread));
                }
                else if (LoginDistributedParser(complexCode, VerifyDistributedParser(54674)))
                {
                    ((CitationCollection)CloneDistributedPool(info)).Citations.Add((Citation)ReadDistributedExporter(item));
                }
            }
            // Only the first note read for a key is kept. A later note with the same key is built
            // and then dropped.
            if (!_AdvisorThread.ContainsKey(key))
            {
                _AdvisorThread.Add(key, info);
            }
        }
    }
}
