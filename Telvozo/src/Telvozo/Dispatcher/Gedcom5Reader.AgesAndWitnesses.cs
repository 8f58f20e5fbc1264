using System;
using CompilerServices = System.Runtime.CompilerServices;
using Telvozo.Authentication;
using Telvozo.MyFamilyTree;

namespace Telvozo.Dispatcher
{
    partial class Gedcom5Reader
    {
        [CompilerServices.MethodImpl(CompilerServices.MethodImplOptions.NoInlining)]
        private static void RegisterSetter(Object spec)
        {
            // Each case sets the next state and loops; the method ends only through a return, so
            // every reachable path must set m to a value that leads to a return.
            int m = 20;
            string fn = null;
            int invokeValue = 0, countValue = 0, registerValue = 0;
            while (true)
            {
                switch (m)
                {
                    case 17:
                    case 9:
                    case 21:
                        // Values that are missing or not plain digits leave the target at 0,
                        // because TryParse writes 0 on failure and NumberStyles.None rejects
                        // signs, spaces and separators.
                        int.TryParse((string)CalculateDistributedMessage(ForgotDistributedMessage(InstantiateDistributedMessage(ConcatDistributedExporter(_WorkerThread), VerifyDistributedParser(59048))), VerifyDistributedParser(45660), string.Empty), System.Globalization.NumberStyles.None, (IFormatProvider)InsertDistributedPool(), out invokeValue);
                        m = 18;
                        FindDistributedParser();
                        continue;
                    case 18:
                        int.TryParse((string)CalculateDistributedMessage(ForgotDistributedMessage(InstantiateDistributedMessage(ConcatDistributedExporter(_WorkerThread), VerifyDistributedParser(59072))), VerifyDistributedParser(59096), string.Empty), System.Globalization.NumberStyles.None, (IFormatProvider)InsertDistributedPool(), out countValue);
                        m = 23;
                        continue;
                    case 23:
                        int.TryParse((string)CalculateDistributedMessage(ForgotDistributedMessage(InstantiateDistributedMessage(ConcatDistributedExporter(_WorkerThread), VerifyDistributedParser(59102))), VerifyDistributedParser(45736), string.Empty), System.Globalization.NumberStyles.None, (IFormatProvider)InsertDistributedPool(), out registerValue);
                        m = 24;
                        continue;
                    // The three parsed numbers are applied in this order and always together, even
                    // if some were never parsed.
                    case 19:
                    case 24:
                        InvokeDistributedMessage(spec, invokeValue);
                        m = 8;
                        continue;
                    case 8:
                        CountDistributedMessage(spec, countValue);
                        m = 5;
                        continue;
                    case 5:
                        RegisterDistributedMessage(spec, registerValue);
                        m = 11;
                        if (FindDistributedParser())
                            m = 10;
                        continue;
                    case 10:
                        if (LoginDistributedParser(fn, VerifyDistributedParser(57630)))
                        {
                            LoginDistributedMessage(spec, AgeAtEventType.Child);
                            m = 0;
                        }
                        else
                            m = 3;
                        continue;
                    case 3:
                        if (LoginDistributedParser(fn, VerifyDistributedParser(59032)))
                        {
                            LoginDistributedMessage(spec, AgeAtEventType.Infant);
                            m = 2;
                        }
                        else
                            m = 13;
                        continue;
                    case 13:
                        // Calculated is not terminal: unlike the other kinds it goes on to check
                        // whether a custom age with a prefix is stored.
                        LoginDistributedMessage(spec, AgeAtEventType.Calculated);
                        m = 7;
                        continue;
                    case 7:
                        // A nonzero value already on the target stops here, so the Custom kind and
                        // prefix below are set only when that value is zero.
                        if ((int)WriteDistributedMessage(spec) != 0)
                            return;
                        m = 4;
                        continue;
                    case 4:
                        // If the check fails, the view is cleared and the method returns without
                        // marking the age as Custom.
                        if (!CheckDistributedMessage(m_StateThread, ConcatDistributedExporter(_WorkerThread)))
                        {
                            ViewSetter("", (long?)null);
                            m = 25;
                        }
                        else
                            m = 6;
                        continue;
                    case 6:
                        LoginDistributedMessage(spec, AgeAtEventType.Custom);
                        m = 12;
                        continue;
                    // Two stored values are compared in turn: the first match gives LessThan, the
                    // second GreaterThan, and neither gives Blank.
                    case 12:
                        if (!ValidateDistributedMessage(ConcatDistributedExporter(_WorkerThread), VerifyDistributedParser(53794)))
                        {
                            if (!ValidateDistributedMessage(ConcatDistributedExporter(_WorkerThread), VerifyDistributedParser(53800)))
                            {
                                RateDistributedMessage(spec, AgeAtEventPrefix.Blank);
                                m = 17;
                            }
                            else
                                m = 16;
                        }
                        else
                            m = 15;
                        continue;
                    case 15:
                        RateDistributedMessage(spec, AgeAtEventPrefix.LessThan);
                        m = 21;
                        continue;
                    case 16:
                        RateDistributedMessage(spec, AgeAtEventPrefix.GreaterThan);
                        m = 9;
                        continue;
                    // Entry state. fn holds the stored text that decides the age kind; it is read
                    // once here and compared against fixed values in states 14, 10 and 3.
                    case 20:
                        fn = (string)FillDistributedPool(ConcatDistributedExporter(_WorkerThread));
                        InitDistributedParser();
                        // When FindDistributedParser reports true, the kind-of-age reading is
                        // skipped and the three numeric values go to the setters still at zero.
                        if (FindDistributedParser())
                            m = 24;
                        else
                        {
                            m = 14;
                            FindDistributedParser();
                        }
                        continue;
                    case 1:
                    // The kind is tried in a fixed order: Stillborn, then Child, then Infant, with
                    // Calculated as the fallback when none matches.
                    case 14:
                        if (LoginDistributedParser(fn, VerifyDistributedParser(59010)))
                        {
                            LoginDistributedMessage(spec, AgeAtEventType.Stillborn);
                            m = 22;
                        }
                        else
                            m = 10;
                        continue;
                    case 0:
                    case 2:
                    case 11:
                    case 22:
                    case 25:
                        return;
                    // Any unexpected state falls back to LessThan and then goes through the
                    // numeric parsing path.
                    default:
                        m = 15;
                        continue;
                }
            }
        }

        [CompilerServices.MethodImpl(CompilerServices.MethodImplOptions.NoInlining)]
        private static void PublishSetter(Object v)
        {
            int m;
            int? level = null, compareLevel = null;
            int expected = 0;
            string fn = null;
            FactWitness witness = null;
            // The starting state depends on the results of FindDistributedParser and
            // InitDistributedParser; only the path through state 6 creates a witness.
            if (FindDistributedParser())
            {
                m = 5;
                FindDistributedParser();
            }
            else
            {
                m = 6;
                if (!InitDistributedParser())
                    m = 3;
            }
            while (true)
            {
                switch (m)
                {
                    case 3:
                        if (compareLevel != expected)
                        {
                            ViewSetter("", (long?)null);
                            m = 7;
                        }
                        else
                            m = 17;
                        continue;
                    case 17:
                        fn = (string)ManageDistributedParser(_WorkerThread);
                        m = 14;
                        continue;
                    // The role is set only when the stored text matches the fixed value; otherwise
                    // the view is cleared and the witness keeps its default role.
                    case 14:
                        if (LoginDistributedParser(fn, VerifyDistributedParser(157254)))
                            m = 12;
                        else
                        {
                            ViewSetter("", (long?)null);
                            m = 1;
                        }
                        continue;
                    case 12:
                        // SortSetter is given FactWitnessType.Witness, so that role is used as the
                        // fallback.
                        AssetDistributedCallback(witness, SortSetter<FactWitnessType>(ConcatDistributedExporter(_WorkerThread), FactWitnessType.Witness));
                        m = 10;
                        continue;
                    case 1:
                    case 7:
                    case 8:
                    case 10:
                        if (!ReadDistributedParser())
                            m = 4;
                        else
                            m = 15;
                        continue;
                    case 5:
                    case 15:
                        if (!m_ComposerThread)
                        {
                            MapDistributedParser();
                            m = 16;
                            if (FindDistributedParser())
                                m = 10;
                        }
                        else
                            m = 4;
                        continue;
                    // Every path that reaches this state has a witness created in state 11, so the
                    // fact is never given a null entry.
                    case 4:
                        ((Fact)v).Witnesses.Add(witness);
                        m = 19;
                        continue;
                    // A false result from CreateSetter leads to a level check; a true one attaches
                    // the witness right away.
                    case 16:
                        if (CreateSetter(level))
                            m = 4;
                        else
                            m = 18;
                        continue;
                    case 18:
                        compareLevel = ((GedcomLineBase)_WorkerThread).Level;
                        m = 13;
                        continue;
                    // The level must equal 3 before the role is read; any other level clears the
                    // view and skips setting the role.
                    case 13:
                        expected = 3;
                        m = 3;
                        continue;
                    case 0:
                    case 6:
                        // A key not yet in m_ServerThread is given an id now, as associations
                        // are, so a witness whose person is read later is still kept.
                        if (!m_ServerThread.ContainsKey((string)AddDistributedExporter(_WorkerThread)))
                            m_ServerThread.Add((string)AddDistributedExporter(_WorkerThread), (string)InsertDistributedExporter());
                        witness = new FactWitness();
                        m = 11;
                        continue;
                    case 11:
                        // The witness is filled from the m_ServerThread entry for the same key
                        // that was checked just above.
                        RevertDistributedMessage(witness, m_ServerThread[(string)AddDistributedExporter(_WorkerThread)]);
                        m = 2;
                        // Returning here leaves the new witness unattached to the fact.
                        if (FindDistributedParser())
                            return;
                        continue;
                    case 2:
                        level = ((GedcomLineBase)_WorkerThread).Level;
                        m = 8;
                        continue;
                    case 9:
                    case 19:
                        return;
                    // Unknown states restart at the role lookup.
                    default:
                        m = 17;
                        continue;
                }
            }
        }
    }
}
