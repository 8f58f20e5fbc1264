/*
 * These methods test the text around the shared cursor exceptionProcess against candidate strings
 * and report whether they handled the current position. Candidates are fetched by number through
 * ComputeDistributedRepository and passed to AwakeRecord with a position, a count and an array
 * ending in String.Empty. A method that handles the position emits one value through
 * ValidateProccesor or a pair through ChangeProccesor. It then moves on, either by adding to
 * exceptionProcess or by calling SetupRecord. Most methods return false only before emitting or
 * moving, so a caller can try another method from the same position.
 */
using System;
using System.Runtime.CompilerServices;

namespace MyFamilyTree.Identifiers
{
    internal partial class Metaphone3Encoder
    {
        /// <summary>
        /// Loops until ConnectDistributedRepository reports true: each pass emits one value and
        /// advances the cursor by 4. Only the first pass may skip the AwakeRecord test. For
        /// example, from 5 the first pass moves to 9, and the second pass tests at 9. So a false
        /// return after the first pass comes with the cursor already moved.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Boolean RunObserver()
        {
            // The result of this call is discarded; only the later calls inside the loop decide
            // when to stop.
            ConnectDistributedRepository();
            Boolean bSkipCheck = TestDistributedRepository();
            while (true)
            {
                if (bSkipCheck == false && AwakeRecord(exceptionProcess, 4, new String[2] { (String)ComputeDistributedRepository(117974), String.Empty }) == false)
                {
                    return false;
                }
                bSkipCheck = false;
                ValidateProccesor((String)ComputeDistributedRepository(115482));
                exceptionProcess += 4;
                if (ConnectDistributedRepository())
                {
                    return true;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Boolean ReflectObserver()
        {
            ConnectDistributedRepository();
            if (TestDistributedRepository())
            {
                exceptionProcess += 2;
                return true;
            }
            Boolean bNeedsCheck = ConnectDistributedRepository() == false;
            while (bNeedsCheck == false)
            {
                if (AwakeRecord(0, 8, new String[2] { (String)ComputeDistributedRepository(53222), String.Empty }))
                {
                    if (SetDistributedRepository(descriptorProcess, ComputeDistributedRepository(53222)))
                    {
                        break;
                    }
                    bNeedsCheck = true;
                }
                else
                {
                    // Both tests look behind the cursor, at two and three places back; only when
                    // neither matches does the method give up.
                    if (AwakeRecord(exceptionProcess - 2, 6, new String[6] { (String)ComputeDistributedRepository(118012), (String)ComputeDistributedRepository(118028), (String)ComputeDistributedRepository(118044), (String)ComputeDistributedRepository(118060), (String)ComputeDistributedRepository(118076), String.Empty }) == false
                        && AwakeRecord(exceptionProcess - 3, 7, new String[2] { (String)ComputeDistributedRepository(118092), String.Empty }) == false)
                    {
                        return false;
                    }
                    ValidateProccesor((String)ComputeDistributedRepository(42812));
                    if (ConnectDistributedRepository() == false)
                    {
                        break;
                    }
                    exceptionProcess += 2;
                    if (ConnectDistributedRepository())
                    {
                        return true;
                    }
                }
            }
            // With bNeedsCheck set, a failed test at position 0 emits a single value instead of
            // the pair below.
            if (bNeedsCheck && AwakeRecord(0, 11, new String[2] { (String)ComputeDistributedRepository(117986), String.Empty }) == false)
            {
                ValidateProccesor((String)ComputeDistributedRepository(67914));
                exceptionProcess += 2;
                return true;
            }
            ChangeProccesor((String)ComputeDistributedRepository(42812), (String)ComputeDistributedRepository(67914));
            exceptionProcess += 2;
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Boolean PostObserver()
        {
            // Gate test at the cursor; on no match nothing is emitted and the cursor stays put.
            if (AwakeRecord(exceptionProcess, 5, new String[2] { (String)ComputeDistributedRepository(118110), String.Empty }) == false)
            {
                return false;
            }
            if (TestDistributedRepository())
            {
                // Called again with its result discarded, so this branch emits nothing and only
                // the shared advance by 1 below applies.
                TestDistributedRepository();
            }
            else
            {
                ValidateProccesor((String)ComputeDistributedRepository(42818));
            }
            exceptionProcess++;
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Boolean PopObserver()
        {
            // Result discarded.
            TestDistributedRepository();
            if (AwakeRecord(exceptionProcess, 2, new String[2] { (String)ComputeDistributedRepository(116556), String.Empty }) == false)
            {
                return false;
            }
            Boolean bFound;
            // A match three places back, two behind the cursor, takes a separate path that emits
            // 42842 and may finish at once with an advance of 2.
            if (AwakeRecord(exceptionProcess - 2, 8, new String[2] { (String)ComputeDistributedRepository(118124), String.Empty }))
            {
                ValidateProccesor((String)ComputeDistributedRepository(42842));
                ConnectDistributedRepository();
                if (TestDistributedRepository() == false)
                {
                    exceptionProcess += 2;
                    TestDistributedRepository();
                    return true;
                }
                // Falling through from the branch above leaves bFound false, so the chain of
                // candidate tests below still runs.
                bFound = false;
            }
            else
            {
                // At or before the start of the text, the method emits a single value and advances
                // by 2 without testing further candidates.
                if (exceptionProcess <= 0)
                {
                    ValidateProccesor((String)ComputeDistributedRepository(42818));
                    exceptionProcess += 2;
                    return true;
                }
                // Counts as found only if the three-character match also ends exactly at
                // _TaskProcess; for example a cursor of 4 needs _TaskProcess of 7.
                bFound = AwakeRecord(exceptionProcess + 1, 3, new String[2] { (String)ComputeDistributedRepository(118144), String.Empty }) && exceptionProcess + 3 == _TaskProcess;
            }
            if (bFound == false)
            {
                // Two candidate lists starting one past the cursor, of lengths 4 and 5; either
                // match sets bFound.
                bFound = AwakeRecord(exceptionProcess + 1, 4, new String[15] { (String)ComputeDistributedRepository(118154), (String)ComputeDistributedRepository(118166), (String)ComputeDistributedRepository(118178), (String)ComputeDistributedRepository(118190), (String)ComputeDistributedRepository(118202), (String)ComputeDistributedRepository(54602), (String)ComputeDistributedRepository(118214), (String)ComputeDistributedRepository(118226), (String)ComputeDistributedRepository(116656), (String)ComputeDistributedRepository(92192), (String)ComputeDistributedRepository(118238), (String)ComputeDistributedRepository(118250), (String)ComputeDistributedRepository(92144), (String)ComputeDistributedRepository(118262), String.Empty })
                    || AwakeRecord(exceptionProcess + 1, 5, new String[6] { (String)ComputeDistributedRepository(92204), (String)ComputeDistributedRepository(118274), (String)ComputeDistributedRepository(92218), (String)ComputeDistributedRepository(92232), (String)ComputeDistributedRepository(118288), String.Empty });
            }
            if (bFound == false && AwakeRecord(exceptionProcess + 2, 3, new String[2] { (String)ComputeDistributedRepository(98064), String.Empty }))
            {
                TestDistributedRepository();
                bFound = exceptionProcess + 4 == _TaskProcess;
            }
            if (bFound == false && AwakeRecord(exceptionProcess + 2, 3, new String[2] { (String)ComputeDistributedRepository(115208), String.Empty }))
            {
                // If the test two places back fails, the position counts as found; if it matches
                // and ConnectDistributedRepository is false, the method finishes early with an
                // advance of 2 and no output.
                if (AwakeRecord(exceptionProcess - 2, 7, new String[2] { (String)ComputeDistributedRepository(118302), String.Empty }) == false)
                {
                    bFound = true;
                }
                else if (ConnectDistributedRepository() == false)
                {
                    exceptionProcess += 2;
                    return true;
                }
            }
            if (bFound == false && AwakeRecord(exceptionProcess + 1, 4, new String[2] { (String)ComputeDistributedRepository(118320), String.Empty }))
            {
                // Repeats while neither test at position 0 matches, leaving only when one of them
                // matches or ConnectDistributedRepository returns true; only the latter exit can
                // set bFound.
                while (AwakeRecord(0, 7, new String[2] { (String)ComputeDistributedRepository(118332), String.Empty }) == false
                    && AwakeRecord(0, 8, new String[2] { (String)ComputeDistributedRepository(118350), String.Empty }) == false)
                {
                    if (ConnectDistributedRepository())
                    {
                        if (AwakeRecord(0, 6, new String[2] { (String)ComputeDistributedRepository(118370), String.Empty }) == false)
                        {
                            bFound = true;
                        }
                        else
                        {
                            TestDistributedRepository();
                        }
                        break;
                    }
                }
            }
            // With no earlier match and neither candidate list two past the cursor matching, the
            // fallback emits 42818 instead of 42812.
            if (bFound == false
                && AwakeRecord(exceptionProcess + 2, 5, new String[9] { (String)ComputeDistributedRepository(118386), (String)ComputeDistributedRepository(110446), (String)ComputeDistributedRepository(118400), (String)ComputeDistributedRepository(118414), (String)ComputeDistributedRepository(118428), (String)ComputeDistributedRepository(118442), (String)ComputeDistributedRepository(118456), (String)ComputeDistributedRepository(110432), String.Empty }) == false
                && AwakeRecord(exceptionProcess + 2, 6, new String[4] { (String)ComputeDistributedRepository(118470), (String)ComputeDistributedRepository(118486), (String)ComputeDistributedRepository(118502), String.Empty }) == false)
            {
                ValidateProccesor((String)ComputeDistributedRepository(42818));
                exceptionProcess += 2;
                return true;
            }
            // 42812 is not emitted when the single character just before the cursor already equals
            // that same looked-up value; the advance by 2 happens either way.
            if (AwakeRecord(exceptionProcess - 1, 1, new String[2] { (String)ComputeDistributedRepository(42812), String.Empty }) == false)
            {
                ValidateProccesor((String)ComputeDistributedRepository(42812));
            }
            exceptionProcess += 2;
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Boolean CalcObserver()
        {
            // Gate test one past the cursor; the next check can return true without emitting or
            // moving the cursor.
            if (AwakeRecord(exceptionProcess + 1, 2, new String[2] { (String)ComputeDistributedRepository(67658), String.Empty }) == false)
            {
                return false;
            }
            if (ConnectDistributedRepository() == false)
            {
                return true;
            }
            TestDistributedRepository();
            if (exceptionProcess > 0)
            {
                Boolean bMatched = AwakeRecord(exceptionProcess + 3, 3, new String[3] { (String)ComputeDistributedRepository(118518), (String)ComputeDistributedRepository(118528), String.Empty });
                if (bMatched == false)
                {
                    TestDistributedRepository();
                    bMatched = AwakeRecord(exceptionProcess + 3, 4, new String[3] { (String)ComputeDistributedRepository(118538), (String)ComputeDistributedRepository(118550), String.Empty })
                        || AwakeRecord(0, 6, new String[2] { (String)ComputeDistributedRepository(118562), String.Empty });
                }
                if (bMatched)
                {
                    ValidateProccesor((String)ComputeDistributedRepository(42812));
                    exceptionProcess++;
                    if (TestDistributedRepository())
                    {
                        exceptionProcess += 3;
                    }
                    return true;
                }
            }
            // A two-character match three past the cursor counts only when the six-character list
            // at the cursor does not also match.
            Boolean bKnown = AwakeRecord(exceptionProcess + 3, 2, new String[11] { (String)ComputeDistributedRepository(118578), (String)ComputeDistributedRepository(46412), (String)ComputeDistributedRepository(105386), (String)ComputeDistributedRepository(118586), (String)ComputeDistributedRepository(92262), (String)ComputeDistributedRepository(105378), (String)ComputeDistributedRepository(104994), (String)ComputeDistributedRepository(118594), (String)ComputeDistributedRepository(118602), (String)ComputeDistributedRepository(118610), String.Empty })
                && AwakeRecord(exceptionProcess, 6, new String[4] { (String)ComputeDistributedRepository(118618), (String)ComputeDistributedRepository(118634), (String)ComputeDistributedRepository(118650), String.Empty }) == false;
            if (bKnown == false)
            {
                bKnown = AwakeRecord(exceptionProcess + 3, 3, new String[2] { (String)ComputeDistributedRepository(118666), String.Empty });
            }
            if (bKnown == false)
            {
                bKnown = AwakeRecord(exceptionProcess - 1, 6, new String[6] { (String)ComputeDistributedRepository(118676), (String)ComputeDistributedRepository(118692), (String)ComputeDistributedRepository(118708), (String)ComputeDistributedRepository(118724), (String)ComputeDistributedRepository(118740), String.Empty })
                    && AwakeRecord(exceptionProcess - 2, 8, new String[2] { (String)ComputeDistributedRepository(118756), String.Empty }) == false;
            }
            // A match one place back either ends the method at once with no output or counts only
            // when cursor + 3 equals _TaskProcess.
            if (bKnown == false && AwakeRecord(exceptionProcess - 1, 5, new String[2] { (String)ComputeDistributedRepository(118776), String.Empty }))
            {
                if (TestDistributedRepository())
                {
                    return true;
                }
                bKnown = exceptionProcess + 3 == _TaskProcess;
            }
            // When nothing matched and the character three past the cursor is not 'Y', a single
            // 42818 is emitted with an advance of 3.
            if (bKnown == false && SetRecord(exceptionProcess + 3) != 'Y')
            {
                ValidateProccesor((String)ComputeDistributedRepository(42818));
                exceptionProcess += 3;
                return true;
            }
            Boolean bChange;
            // Chooses between a pair and the single value 102102: no match here gives the single
            // value, while a match ending at _TaskProcess, for example a cursor of 6 with
            // _TaskProcess of 10, gives the pair.
            if (AwakeRecord(exceptionProcess + 3, 2, new String[4] { (String)ComputeDistributedRepository(46412), (String)ComputeDistributedRepository(105386), (String)ComputeDistributedRepository(118602), String.Empty }) == false)
            {
                bChange = false;
            }
            else if (exceptionProcess + 4 == _TaskProcess)
            {
                bChange = true;
            }
            else if (ConnectDistributedRepository() == false)
            {
                exceptionProcess += 3;
                return true;
            }
            else
            {
                bChange = AwakeRecord(exceptionProcess + 3, 3, new String[4] { (String)ComputeDistributedRepository(118790), (String)ComputeDistributedRepository(118800), (String)ComputeDistributedRepository(118810), String.Empty });
            }
            if (bChange)
            {
                ChangeProccesor((String)ComputeDistributedRepository(42818), (String)ComputeDistributedRepository(102102));
            }
            else
            {
                ValidateProccesor((String)ComputeDistributedRepository(102102));
            }
            exceptionProcess += 3;
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Boolean ResolveObserver()
        {
            // Gate test one past the cursor against a three-entry candidate list.
            if (AwakeRecord(exceptionProcess + 1, 3, new String[4] { (String)ComputeDistributedRepository(118820), (String)ComputeDistributedRepository(118830), (String)ComputeDistributedRepository(118840), String.Empty }) == false)
            {
                return false;
            }
            // At position 0 the earlier-text tests are skipped and 42818 is chosen directly.
            Boolean bPrimary = exceptionProcess == 0;
            if (bPrimary == false)
            {
                if (TestDistributedRepository() == false)
                {
                    bPrimary = AwakeRecord(exceptionProcess - 1, 1, new String[3] { (String)ComputeDistributedRepository(58828), (String)ComputeDistributedRepository(42792), String.Empty });
                }
                if (bPrimary == false)
                {
                    bPrimary = AwakeRecord(exceptionProcess - 2, 2, new String[2] { (String)ComputeDistributedRepository(95018), String.Empty });
                }
            }
            if (bPrimary)
            {
                ValidateProccesor((String)ComputeDistributedRepository(42818));
            }
            else
            {
                ValidateProccesor((String)ComputeDistributedRepository(42842));
            }
            // Unlike the methods above, this one moves on through SetupRecord rather than changing
            // exceptionProcess directly.
            SetupRecord(2, 1);
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Boolean ConnectObserver()
        {
            if (AwakeRecord(exceptionProcess + 1, 2, new String[3] { (String)ComputeDistributedRepository(118850), (String)ComputeDistributedRepository(118858), String.Empty }) == false)
            {
                return false;
            }
            // Even with the gate matched, position 0 is rejected and false is returned before
            // anything is emitted.
            if (exceptionProcess == 0)
            {
                return false;
            }
            // When TestDistributedRepository is true nothing is emitted, but SetupRecord still
            // runs and true is returned.
            if (TestDistributedRepository() == false)
            {
                TestDistributedRepository();
                if (AwakeRecord(exceptionProcess - 1, 4, new String[2] { (String)ComputeDistributedRepository(118866), String.Empty }))
                {
                    ValidateProccesor((String)ComputeDistributedRepository(42812));
                }
                else if (RevertProccesor(exceptionProcess - 1))
                {
                    ChangeProccesor((String)ComputeDistributedRepository(42842), (String)ComputeDistributedRepository(42812));
                }
                else
                {
                    ChangeProccesor((String)ComputeDistributedRepository(42818), (String)ComputeDistributedRepository(42812));
                    // Can emit a second pair after the first, so this path may add two pairs in
                    // one call.
                    if (TestDistributedRepository())
                    {
                        ChangeProccesor((String)ComputeDistributedRepository(42842), (String)ComputeDistributedRepository(42812));
                    }
                }
            }
            SetupRecord(3, 1);
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Boolean RestartObserver()
        {
            // Starts true so that when ConnectDistributedRepository is false the emission checks
            // run without the gate test.
            Boolean bInspect = true;
            if (ConnectDistributedRepository())
            {
                if (AwakeRecord(exceptionProcess + 1, 4, new String[2] { (String)ComputeDistributedRepository(118878), String.Empty }) == false)
                {
                    return false;
                }
                TestDistributedRepository();
                // Recomputed after the gate matched; false skips both emissions but still reaches
                // SetupRecord.
                bInspect = ConnectDistributedRepository();
            }
            if (bInspect)
            {
                // The test two places back takes precedence; RevertProccesor on the previous
                // position is consulted only when it fails, and if neither holds nothing is
                // emitted.
                if (AwakeRecord(exceptionProcess - 2, 2, new String[2] { (String)ComputeDistributedRepository(97094), String.Empty }))
                {
                    ValidateProccesor((String)ComputeDistributedRepository(42842));
                }
                else if (RevertProccesor(exceptionProcess - 1))
                {
                    ValidateProccesor((String)ComputeDistributedRepository(42818));
                }
            }
            SetupRecord(4, 2);
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Boolean AddObserver()
        {
            // Requires TestDistributedRepository to be false and a five-character match starting
            // one place before the cursor.
            Boolean bRecognized = TestDistributedRepository() == false
                && AwakeRecord(exceptionProcess - 1, 5, new String[5] { (String)ComputeDistributedRepository(118890), (String)ComputeDistributedRepository(118904), (String)ComputeDistributedRepository(118918), (String)ComputeDistributedRepository(118932), String.Empty });
            if (bRecognized == false)
            {
                // Fallback six-character candidates from the same start; without a match the
                // method returns false before emitting anything.
                if (AwakeRecord(exceptionProcess - 1, 6, new String[7] { (String)ComputeDistributedRepository(118946), (String)ComputeDistributedRepository(118962), (String)ComputeDistributedRepository(118978), (String)ComputeDistributedRepository(118994), (String)ComputeDistributedRepository(119010), (String)ComputeDistributedRepository(119026), String.Empty }) == false)
                {
                    return false;
                }
                // Returns true with nothing emitted and without calling SetupRecord, so the cursor
                // is left where it was.
                if (TestDistributedRepository())
                {
                    return true;
                }
            }
            ValidateProccesor((String)ComputeDistributedRepository(42818));
            SetupRecord(3, 2);
            return true;
        }
    }
}
