using System.Runtime.CompilerServices;
using Telvozo.Authentication;
using Telvozo.MyFamilyTree;

namespace Telvozo.Mocks
{
    internal partial class FtwTextReader
    {
        /// <summary>
        /// Keeps this method as its own stack frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Fact InterruptAdapter(object info, object result)
        {
            Fact fact = new Fact();
            // The level is captured once, before any entry is read. If it is null, level + 1 is
            // also null, and the check at 109 passes only when the current entry's level is null
            // too.
            int? level = ((GedcomLineBase)_WorkerSchema).Level;
            // Filled only by the 53714 branch. The 56104 branch adds it only when it is set and not
            // yet among the fact's ages, so the result depends on which entries came earlier in this same loop.
            AgeAtEvent pending = null;

            RestartSupportedDescriptor(fact, DeleteSupportedRecord(_WorkerSchema));
            // A null result makes the fact an Event, otherwise an Attribute. The same null test
            // later decides whether the 57612 and 53714 branches read ages or skip the entry.
            AwakeSupportedDescriptor(fact, result == null ? FactType.Event : FactType.Attribute);
            // Read before the type is remapped. It is applied at 97 only after that remapping.
            string text = (string)CloneSupportedRecord();

            string key = (string)MoveSupportedDescriptor(fact);
            // The first match wins, so the order of the tests matters. A key that matches nothing
            // keeps the value set at 20. The last pair maps a value to itself.
            if (ConcatSupportedRecord(key, StopSupportedRecord(57826)))
                RestartSupportedDescriptor(fact, StopSupportedRecord(58816));
            else if (ConcatSupportedRecord(key, StopSupportedRecord(55816)))
                RestartSupportedDescriptor(fact, StopSupportedRecord(58648));
            else if (ConcatSupportedRecord(key, StopSupportedRecord(55770)))
                RestartSupportedDescriptor(fact, StopSupportedRecord(58636));
            else if (ConcatSupportedRecord(key, StopSupportedRecord(55128)))
                RestartSupportedDescriptor(fact, StopSupportedRecord(29286));
            else if (ConcatSupportedRecord(key, StopSupportedRecord(57644)))
                RestartSupportedDescriptor(fact, StopSupportedRecord(29320));
            else if (ConcatSupportedRecord(key, StopSupportedRecord(53242)))
                RestartSupportedDescriptor(fact, StopSupportedRecord(53488));
            else if (ConcatSupportedRecord(key, StopSupportedRecord(55682)))
                RestartSupportedDescriptor(fact, StopSupportedRecord(45636));
            else if (ConcatSupportedRecord(key, StopSupportedRecord(57666)))
                RestartSupportedDescriptor(fact, StopSupportedRecord(58768));
            else if (ConcatSupportedRecord(key, StopSupportedRecord(55790)))
                RestartSupportedDescriptor(fact, StopSupportedRecord(53478));
            else if (ConcatSupportedRecord(key, StopSupportedRecord(55718)))
                RestartSupportedDescriptor(fact, StopSupportedRecord(53524));
            else if (ConcatSupportedRecord(key, StopSupportedRecord(56022)))
                RestartSupportedDescriptor(fact, StopSupportedRecord(58720));
            else if (ConcatSupportedRecord(key, StopSupportedRecord(57738)))
                RestartSupportedDescriptor(fact, StopSupportedRecord(58780));
            else if (ConcatSupportedRecord(key, StopSupportedRecord(57768)))
                RestartSupportedDescriptor(fact, StopSupportedRecord(58792));
            else if (ConcatSupportedRecord(key, StopSupportedRecord(53364)))
                RestartSupportedDescriptor(fact, StopSupportedRecord(53560));
            else if (ConcatSupportedRecord(key, StopSupportedRecord(53398)))
                RestartSupportedDescriptor(fact, StopSupportedRecord(52838));
            else if (ConcatSupportedRecord(key, StopSupportedRecord(56080)))
                RestartSupportedDescriptor(fact, StopSupportedRecord(58744));
            else if (ConcatSupportedRecord(key, StopSupportedRecord(55882)))
                RestartSupportedDescriptor(fact, StopSupportedRecord(58660));
            else if (ConcatSupportedRecord(key, StopSupportedRecord(55996)))
                RestartSupportedDescriptor(fact, StopSupportedRecord(58708));
            else if (ConcatSupportedRecord(key, StopSupportedRecord(53348)))
                RestartSupportedDescriptor(fact, StopSupportedRecord(53548));
            else if (ConcatSupportedRecord(key, StopSupportedRecord(55916)))
                RestartSupportedDescriptor(fact, StopSupportedRecord(58672));
            else if (ConcatSupportedRecord(key, StopSupportedRecord(53314)))
                RestartSupportedDescriptor(fact, StopSupportedRecord(53536));
            else if (ConcatSupportedRecord(key, StopSupportedRecord(57798)))
                RestartSupportedDescriptor(fact, StopSupportedRecord(58804));
            else if (ConcatSupportedRecord(key, StopSupportedRecord(56056)))
                RestartSupportedDescriptor(fact, StopSupportedRecord(58732));
            else if (ConcatSupportedRecord(key, StopSupportedRecord(57696)))
                RestartSupportedDescriptor(fact, StopSupportedRecord(29310));
            else if (ConcatSupportedRecord(key, StopSupportedRecord(57714)))
                RestartSupportedDescriptor(fact, StopSupportedRecord(29298));
            else if (ConcatSupportedRecord(key, StopSupportedRecord(55696)))
                RestartSupportedDescriptor(fact, StopSupportedRecord(58624));
            else if (ConcatSupportedRecord(key, StopSupportedRecord(55854)))
                RestartSupportedDescriptor(fact, StopSupportedRecord(53500));
            else if (ConcatSupportedRecord(key, StopSupportedRecord(55744)))
                RestartSupportedDescriptor(fact, StopSupportedRecord(53512));
            else if (ConcatSupportedRecord(key, StopSupportedRecord(55940)))
                RestartSupportedDescriptor(fact, StopSupportedRecord(58684));
            else if (ConcatSupportedRecord(key, StopSupportedRecord(56406)))
                RestartSupportedDescriptor(fact, StopSupportedRecord(58756));
            else if (ConcatSupportedRecord(key, StopSupportedRecord(55972)))
                RestartSupportedDescriptor(fact, StopSupportedRecord(58696));
            else if (ConcatSupportedRecord(key, StopSupportedRecord(53334)))
                RestartSupportedDescriptor(fact, StopSupportedRecord(45648));
            else if (ConcatSupportedRecord(key, StopSupportedRecord(56044)))
                RestartSupportedDescriptor(fact, StopSupportedRecord(56044));

            MoveSupportedDescriptor(fact);
            if (!NewSupportedRecord(text)
                && RegisterSupportedProcess(VisitSupportedProcess(text), StopSupportedRecord(51194))
                && RegisterSupportedProcess(VisitSupportedProcess(text), StopSupportedRecord(58828)))
            {
                ListSupportedDescriptor(fact, text);
            }

            while (ChangeSupportedRecord())
            {
                // Checked at the top of every pass. When it is set, the fact is returned as it
                // stands, even part way through its entries.
                if (m_ComposerSchema)
                    return fact;

                DefineSupportedRecord();
                // Checked after advancing and before the level test. When it reports true for the
                // starting level, the fact is returned as built so far, and the current entry is
                // left for the caller.
                if (VisitAdapter(level))
                    return fact;

                // Only entries exactly one level below the fact's starting entry belong to it.
                // Deeper or sibling-level entries are passed to ChangeAdapter and skipped, so
                // their own children never reach the branches below.
                if (level + 1 != ((GedcomLineBase)_WorkerSchema).Level)
                {
                    ChangeAdapter("", default(long?));
                    continue;
                }

                key = (string)DeleteSupportedRecord(_WorkerSchema);
                if (ConcatSupportedRecord(key, StopSupportedRecord(57200)))
                {
                    RateSupportedRecord(IncludeSupportedDescriptor(fact));
                }
                else if (ConcatSupportedRecord(key, StopSupportedRecord(58006)))
                {
                    // An empty string is stored when the value equals the fact's current type, so
                    // the type is not repeated. Otherwise the value is stored as read.
                    DestroySupportedDescriptor(fact, ConcatSupportedRecord(MoveSupportedDescriptor(fact), ListSupportedRecord(_WorkerSchema)) ? string.Empty : ListSupportedRecord(_WorkerSchema));
                }
                else if (ConcatSupportedRecord(key, StopSupportedRecord(55438)))
                {
                    SelectSupportedRecord(info, fact);
                }
                else if (ConcatSupportedRecord(key, StopSupportedRecord(58834)))
                {
                    ReflectSupportedDescriptor(fact, CloneSupportedRecord());
                }
                else if (ConcatSupportedRecord(key, StopSupportedRecord(55264)))
                {
                    RateSupportedRecord(IncludeSupportedDescriptor(fact));
                }
                else if (ConcatSupportedRecord(key, StopSupportedRecord(57256)))
                {
                    InstantiateSupportedRecord(IncludeSupportedDescriptor(fact));
                }
                else if (ConcatSupportedRecord(key, StopSupportedRecord(57612)))
                {
                    if (result != null)
                    {
                        ChangeAdapter("", default(long?));
                    }
                    else
                    {
                        // This advances one more entry. That entry is consumed whether or not it
                        // turns out to be an age.
                        DefineSupportedRecord();
                        if (ConcatSupportedRecord(DeleteSupportedRecord(_WorkerSchema), StopSupportedRecord(58848)))
                        {
                            AgeAtEvent age = new AgeAtEvent();
                            TestSupportedDescriptor(age, StopSupportedRecord(53702));
                            ConnectSupportedDescriptor(age);
                            fact.Ages.Add(age);
                            // Records whether the extra entry read at 148 was an age, so later
                            // code can tell.
                            _SpecificationSchema = true;
                        }
                        else
                        {
                            // The entry read at 148 was not an age, so the flag is cleared.
                            _SpecificationSchema = false;
                        }
                    }
                }
                else if (ConcatSupportedRecord(key, StopSupportedRecord(58848)))
                {
                    ConnectSupportedDescriptor(QuerySupportedDescriptor(fact));
                }
                else if (ConcatSupportedRecord(key, StopSupportedRecord(57246)))
                {
                    RateSupportedRecord(IncludeSupportedDescriptor(fact));
                }
                else if (ConcatSupportedRecord(key, StopSupportedRecord(57236)))
                {
                    RateSupportedRecord(IncludeSupportedDescriptor(fact));
                }
                else if (ConcatSupportedRecord(key, StopSupportedRecord(55426)))
                {
                    PrintSupportedRecord(info, fact);
                }
                else if (ConcatSupportedRecord(key, StopSupportedRecord(56104)))
                {
                    key = (string)MoveSupportedDescriptor(fact);
                    // Only these three type values accept the descriptor. Any other type has this
                    // entry skipped.
                    if (ConcatSupportedRecord(key, StopSupportedRecord(45636))
                        || ConcatSupportedRecord(key, StopSupportedRecord(53478))
                        || ConcatSupportedRecord(key, StopSupportedRecord(53536)))
                    {
                        // Adds the age kept by an earlier 53714 entry, if there is one and it is
                        // not already in the list.
                        DisableSupportedDescriptor(fact, result);
                        if (pending != null && !fact.Ages.Contains(pending))
                            fact.Ages.Add(pending);
                        _SpecificationSchema = true;
                    }
                    else
                    {
                        ChangeAdapter("", default(long?));
                    }
                }
                else if (ConcatSupportedRecord(key, StopSupportedRecord(54000)))
                {
                    ((CitationCollection)ResetSupportedDescriptor(fact)).Citations.Add((Citation)VerifySupportedRecord(info));
                }
                else if (ConcatSupportedRecord(key, StopSupportedRecord(54042)))
                {
                    // The date is parsed first, and its qualifier is then normalised. The later
                    // tests see what the earlier ones set, so they must stay in this order: Range
                    // first, then FromOnly to After, then ToOnly to Before.
                    PopSupportedDescriptor(fact, DestroySupportedRecord(ListSupportedRecord(_WorkerSchema)));
                    if (CustomizeSupportedDescriptor(ExcludeSupportedDescriptor(fact)))
                        ViewSupportedDescriptor(ExcludeSupportedDescriptor(fact), DateDescriptor.Range);
                    if (InitSupportedDescriptor(ExcludeSupportedDescriptor(fact)) == DateDescriptor.FromOnly)
                        ViewSupportedDescriptor(ExcludeSupportedDescriptor(fact), DateDescriptor.After);
                    if (InitSupportedDescriptor(ExcludeSupportedDescriptor(fact)) == DateDescriptor.ToOnly)
                        ViewSupportedDescriptor(ExcludeSupportedDescriptor(fact), DateDescriptor.Before);
                }
                else if (ConcatSupportedRecord(key, StopSupportedRecord(55646)))
                {
                    CollectSupportedDescriptor(fact, FlushSupportedRecord(ListSupportedRecord(_WorkerSchema)));
                }
                else if (ConcatSupportedRecord(key, StopSupportedRecord(53714)))
                {
                    if (result != null)
                    {
                        ChangeAdapter("", default(long?));
                    }
                    else
                    {
                        DefineSupportedRecord();
                        if (ConcatSupportedRecord(DeleteSupportedRecord(_WorkerSchema), StopSupportedRecord(58848)))
                        {
                            AgeAtEvent age = new AgeAtEvent();
                            TestSupportedDescriptor(age, StopSupportedRecord(53714));
                            // Kept so that a later 56104 entry can add this same age object.
                            pending = age;
                            ConnectSupportedDescriptor(pending);
                            fact.Ages.Add(pending);
                            _SpecificationSchema = true;
                        }
                        else
                        {
                            _SpecificationSchema = false;
                        }
                    }
                }
                else if (ConcatSupportedRecord(key, StopSupportedRecord(58132)))
                {
                    ValidateSupportedDescriptor(fact, CloneSupportedRecord());
                }
                else if (ConcatSupportedRecord(key, StopSupportedRecord(55596)))
                {
                    UpdateSupportedDescriptor(info, FindSupportedDescriptor(fact));
                }
                else if (ConcatSupportedRecord(key, StopSupportedRecord(57172)))
                {
                    RateSupportedRecord(IncludeSupportedDescriptor(fact));
                }
                else if (ConcatSupportedRecord(key, StopSupportedRecord(57214)))
                {
                    RateSupportedRecord(IncludeSupportedDescriptor(fact));
                }
                else
                {
                    // Unknown keys are skipped rather than failing, so the loop carries on with
                    // the next entry.
                    ChangeAdapter("", default(long?));
                }
            }

            // Reached when ChangeSupportedRecord reports no more entries.
            return fact;
        }
    }
}
