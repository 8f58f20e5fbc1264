/*
 * Holds a set of position-based rules for the encoder, all driven by the shared cursor
 * exceptionProcess and the bound _TaskProcess. CallTemplate and StopTemplate are dispatchers that
 * try bool handlers in a fixed order and stop at the first one that returns true, so an earlier
 * handler shadows any later one that would also accept the same position. PushTemplate,
 * InsertTemplate, TestTemplate and ListTemplate advance exceptionProcess only on the paths that
 * return true. DeleteTemplate, FindTemplate, CompareTemplate, LogoutTemplate and CreateTemplate
 * never assign it; they only feed DestroyTemplate's choice of how far to move. Output goes through
 * ValidateProccesor with strings from ComputeDistributedRepository, and every string list given to
 * AwakeRecord here ends with string.Empty.
 */
using System.Runtime.CompilerServices;
namespace MyFamilyTree.Identifiers
{
    internal partial class Metaphone3Encoder
    {
        /// <summary>
        /// Tries PushTemplate, InsertTemplate and TestTemplate, then a TestDistributedRepository
        /// check, then ListTemplate, and returns at the first success. When all of them decline,
        /// DestroyTemplate moves the cursor and a fixed string is passed to ValidateProccesor,
        /// whichever DestroyTemplate branch ran. PushTemplate and InsertTemplate both act only at
        /// position 0, so a position-0 match in PushTemplate keeps InsertTemplate from being tried.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CallTemplate()
        {
            if (PushTemplate())
            {
                return;
            }
            if (InsertTemplate())
            {
                return;
            }
            if (TestTemplate())
            {
                return;
            }
            // Its result is not used; only the following TestDistributedRepository decides whether
            // to stop here.
            ConnectDistributedRepository();
            if (TestDistributedRepository())
            {
                return;
            }
            if (ListTemplate())
            {
                return;
            }
            DestroyTemplate();
            ValidateProccesor((string)ComputeDistributedRepository(25446));
        }
        /// <summary>
        /// Accepts only at position 0, when TestDistributedRepository is true or the two-position
        /// AwakeRecord check at 0 holds, and then moves the cursor from 0 to 1. Both false exits
        /// leave the cursor unchanged, so CallTemplate can go on to InsertTemplate at the same
        /// position.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool PushTemplate()
        {
            if (exceptionProcess != 0)
            {
                return false;
            }
            if (!TestDistributedRepository() && !AwakeRecord(exceptionProcess, 2, new string[] { (string)ComputeDistributedRepository(114310), string.Empty }))
            {
                return false;
            }
            exceptionProcess++;
            return true;
        }
        /// <summary>
        /// Also restricted to position 0. It picks between a two-position step and a three-position
        /// step, and passes one of four fixed strings to ValidateProccesor before moving the
        /// cursor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool InsertTemplate()
        {
            if (exceptionProcess != 0)
            {
                return false;
            }
            // When ConnectDistributedRepository is false, control goes straight to the
            // two-position tail below with no AwakeRecord test at all.
            if (ConnectDistributedRepository())
            {
                if (!AwakeRecord(exceptionProcess, 2, new string[] { (string)ComputeDistributedRepository(51414), string.Empty }))
                {
                    return false;
                }
                // messageProcess 2 together with a repeat of the same check leads to the
                // two-position tail. messageProcess 3 enters the block below. Any other
                // messageProcess returns false with the cursor still at 0.
                if (messageProcess != 2 || !AwakeRecord(exceptionProcess, 2, new string[] { (string)ComputeDistributedRepository(51414), string.Empty }))
                {
                    if (messageProcess != 3)
                    {
                        return false;
                    }
                    // Worked case: messageProcess is 3, TestDistributedRepository is false, the
                    // three-position check matches and classProcess is false. The 114360 string is
                    // passed on and the cursor goes from 0 to 3. If TestDistributedRepository is
                    // true or classProcess is set, the 114346 string is used instead, still with a
                    // step of 3.
                    if (!TestDistributedRepository())
                    {
                        if (!AwakeRecord(exceptionProcess, 3, new string[] { (string)ComputeDistributedRepository(51404), string.Empty }))
                        {
                            return false;
                        }
                        if (!classProcess)
                        {
                            ValidateProccesor((string)ComputeDistributedRepository(114360));
                            exceptionProcess += 3;
                            return true;
                        }
                    }
                    ValidateProccesor((string)ComputeDistributedRepository(114346));
                    exceptionProcess += 3;
                    return true;
                }
            }
            // classProcess only selects which of two strings is passed on; the step is 2 either
            // way.
            if (!classProcess)
            {
                ValidateProccesor((string)ComputeDistributedRepository(114334));
            }
            else
            {
                ValidateProccesor((string)ComputeDistributedRepository(114318));
            }
            exceptionProcess += 2;
            return true;
        }
        /// <summary>
        /// skipPrimary jumps straight to the final four-position check without passing anything to
        /// ValidateProccesor. checkPrimary demands a two-position match at index 0 before anything
        /// is passed on. The only false exits are that failed demand and a nonzero cursor when
        /// ConnectDistributedRepository is true. Every other path returns true after advancing by 2
        /// or 3.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool TestTemplate()
        {
            bool skipPrimary = false;
            bool checkPrimary = false;
            if (ConnectDistributedRepository())
            {
                if (exceptionProcess != 0)
                {
                    return false;
                }
                // A match of either the seven- or the eight-position list at 0 leaves both flags
                // false, so the primary block below runs without the two-position demand.
                if (!AwakeRecord(0, 7, new string[] { (string)ComputeDistributedRepository(114370), (string)ComputeDistributedRepository(114388), string.Empty }) && !AwakeRecord(0, 8, new string[] { (string)ComputeDistributedRepository(114406), (string)ComputeDistributedRepository(114426), string.Empty }))
                {
                    // ConnectDistributedRepository is consulted a second time here. A false result
                    // skips the primary block; a true one makes the demand depend on the
                    // nine-position check failing.
                    if (!ConnectDistributedRepository())
                    {
                        skipPrimary = true;
                    }
                    else
                    {
                        TestDistributedRepository();
                        checkPrimary = !AwakeRecord(0, 9, new string[] { (string)ComputeDistributedRepository(54374), string.Empty });
                    }
                }
            }
            else
            {
                // With ConnectDistributedRepository false the cursor is not required to be 0, but
                // the checks that follow still look at absolute index 0.
                checkPrimary = true;
            }
            if (!skipPrimary)
            {
                if (checkPrimary && !AwakeRecord(0, 2, new string[] { (string)ComputeDistributedRepository(97332), string.Empty }))
                {
                    return false;
                }
                if (!classProcess)
                {
                    ValidateProccesor((string)ComputeDistributedRepository(114456));
                }
                else
                {
                    ValidateProccesor((string)ComputeDistributedRepository(114446));
                }
                // Worked case: ConnectDistributedRepository is false, the two-position match at 0
                // holds and classProcess is false, so the 114456 string is passed on. The
                // one-position check at cursor+2 then fails, so the cursor advances by 2. Had
                // checkPrimary been false and the two-position match absent, the step would be 3.
                if (!AwakeRecord(0, 2, new string[] { (string)ComputeDistributedRepository(97332), string.Empty }))
                {
                    exceptionProcess += 3;
                    return true;
                }
                if (!AwakeRecord(exceptionProcess + 2, 1, new string[] { (string)ComputeDistributedRepository(42792), (string)ComputeDistributedRepository(97058), (string)ComputeDistributedRepository(97064), string.Empty }))
                {
                    exceptionProcess += 2;
                    return true;
                }
            }
            // Reached through skipPrimary or when the one-position check at cursor+2 matched. A
            // four-position match starting at cursor+2 gives a step of 2, otherwise the step is 3.
            if (AwakeRecord(exceptionProcess + 2, 4, new string[] { (string)ComputeDistributedRepository(114464), string.Empty }))
            {
                exceptionProcess += 2;
                return true;
            }
            exceptionProcess += 3;
            return true;
        }
        /// <summary>
        /// When TestDistributedRepository is false on both calls, it requires an eight-position
        /// match two back or a seven-position match four back, and passes the 58828 string on
        /// success. Example: cursor 5 tests starting indexes 3 and 1. A true
        /// TestDistributedRepository skips both the requirement and the output, but the cursor
        /// still advances by 2; only the false exit leaves it in place.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ListTemplate()
        {
            ConnectDistributedRepository();
            if (!TestDistributedRepository() && !TestDistributedRepository())
            {
                if (!AwakeRecord(exceptionProcess - 2, 8, new string[] { (string)ComputeDistributedRepository(114476), string.Empty }) && !AwakeRecord(exceptionProcess - 4, 7, new string[] { (string)ComputeDistributedRepository(114496), string.Empty }))
                {
                    return false;
                }
                ValidateProccesor((string)ComputeDistributedRepository(58828));
            }
            exceptionProcess += 2;
            return true;
        }
        /// <summary>
        /// Predicate for DestroyTemplate that never moves the cursor. With
        /// ConnectDistributedRepository true, cursor 3 can succeed only through the five-position
        /// check at index 0, cursor 2 falls through to the final check, and any other cursor
        /// returns false. With it false, only the final four-position check at cursor-2 decides.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool DeleteTemplate()
        {
            if (ConnectDistributedRepository())
            {
                // The cursor does not change inside this loop, so it repeats only while
                // TestDistributedRepository keeps returning true and the five-position check keeps
                // failing.
                while (exceptionProcess == 3)
                {
                    if (AwakeRecord(exceptionProcess - 3, 5, new string[] { (string)ComputeDistributedRepository(114514), string.Empty }))
                    {
                        return true;
                    }
                    if (!TestDistributedRepository())
                    {
                        break;
                    }
                }
                if (exceptionProcess != 2)
                {
                    return false;
                }
            }
            return AwakeRecord(exceptionProcess - 2, 4, new string[] { (string)ComputeDistributedRepository(114528), (string)ComputeDistributedRepository(114540), (string)ComputeDistributedRepository(114552), (string)ComputeDistributedRepository(114564), (string)ComputeDistributedRepository(114576), (string)ComputeDistributedRepository(114588), string.Empty });
        }
        /// <summary>
        /// Predicate that never moves the cursor. Its loop body runs again only when the
        /// five-string check passes and ConnectDistributedRepository returns false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool FindTemplate()
        {
            while (true)
            {
                if (AwakeRecord(exceptionProcess - 2, 6, new string[] { (string)ComputeDistributedRepository(114600), string.Empty }))
                {
                    return true;
                }
                bool checkFallback = true;
                // When the one-position check at cursor+2 matches, a true
                // TestDistributedRepository suppresses the fallback check below. A false one
                // returns true unless the seven-position check at cursor-2 also matches.
                if (AwakeRecord(exceptionProcess + 2, 1, new string[] { (string)ComputeDistributedRepository(92294), string.Empty }))
                {
                    if (TestDistributedRepository())
                    {
                        checkFallback = false;
                    }
                    else if (!AwakeRecord(exceptionProcess - 2, 7, new string[] { (string)ComputeDistributedRepository(114616), string.Empty }))
                    {
                        return true;
                    }
                }
                if (checkFallback && AwakeRecord(exceptionProcess + 2, 1, new string[] { (string)ComputeDistributedRepository(98844), string.Empty }))
                {
                    return true;
                }
                if (!AwakeRecord(exceptionProcess - 2, 6, new string[] { (string)ComputeDistributedRepository(114634), (string)ComputeDistributedRepository(114650), (string)ComputeDistributedRepository(114666), (string)ComputeDistributedRepository(114682), (string)ComputeDistributedRepository(114698), string.Empty }))
                {
                    return false;
                }
                if (ConnectDistributedRepository())
                {
                    return true;
                }
            }
        }
        /// <summary>
        /// Requires 'B' at cursor+1 and a cursor of at least 2. With ConnectDistributedRepository
        /// true, it then accepts early on several right-side cases, some tied to _TaskProcess.
        /// Example: with cursor 4, _TaskProcess 5 and 'B' at index 5, it returns true at once.
        /// Never moves the cursor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CompareTemplate()
        {
            if (SetRecord(exceptionProcess + 1) != 'B')
            {
                return false;
            }
            if (exceptionProcess <= 1)
            {
                return false;
            }
            TestDistributedRepository();
            if (ConnectDistributedRepository())
            {
                if (exceptionProcess + 1 == _TaskProcess)
                {
                    return true;
                }
                if (AwakeRecord(exceptionProcess + 2, 3, new string[] { (string)ComputeDistributedRepository(92270), (string)ComputeDistributedRepository(114714), string.Empty }))
                {
                    return true;
                }
                if (AwakeRecord(exceptionProcess + 2, 4, new string[] { (string)ComputeDistributedRepository(114724), string.Empty }))
                {
                    return true;
                }
                if (SetRecord(exceptionProcess + 2) == 'S' && exceptionProcess + 2 == _TaskProcess)
                {
                    return true;
                }
                if (AwakeRecord(exceptionProcess - 5, 7, new string[] { (string)ComputeDistributedRepository(114736), string.Empty }))
                {
                    return true;
                }
                // Past the early accepts, a true ConnectDistributedRepository result needs a
                // two-position match at cursor+2 and cursor+3 equal to _TaskProcess, or the method
                // fails.
                if (!AwakeRecord(exceptionProcess + 2, 2, new string[] { (string)ComputeDistributedRepository(92262), (string)ComputeDistributedRepository(46412), string.Empty }))
                {
                    return false;
                }
                TestDistributedRepository();
                if (exceptionProcess + 3 != _TaskProcess)
                {
                    return false;
                }
            }
            // Reached directly when ConnectDistributedRepository was false. It fails when the
            // five-position check at cursor-1 matches but the one at 0 does not; otherwise it
            // returns the negation of the six-position check at cursor-2.
            if (!AwakeRecord(0, 5, new string[] { (string)ComputeDistributedRepository(114754), (string)ComputeDistributedRepository(114768), string.Empty }) && AwakeRecord(exceptionProcess - 1, 5, new string[] { (string)ComputeDistributedRepository(114782), (string)ComputeDistributedRepository(114796), (string)ComputeDistributedRepository(114810), (string)ComputeDistributedRepository(114824), string.Empty }))
            {
                return false;
            }
            return !AwakeRecord(exceptionProcess - 2, 6, new string[] { (string)ComputeDistributedRepository(114838), (string)ComputeDistributedRepository(114854), string.Empty });
        }
        /// <summary>
        /// True when the five-position check at cursor-1 or the four-position check at cursor-3
        /// matches. DestroyTemplate uses it to choose a step of 1 instead of 2.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool LogoutTemplate()
        {
            if (AwakeRecord(exceptionProcess - 1, 5, new string[] { (string)ComputeDistributedRepository(114870), (string)ComputeDistributedRepository(114884), (string)ComputeDistributedRepository(114898), string.Empty }))
            {
                return true;
            }
            if (AwakeRecord(exceptionProcess - 3, 4, new string[] { (string)ComputeDistributedRepository(114912), string.Empty }))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// With TestDistributedRepository false, requires 'N' at cursor+1, and a missing 'N'
        /// returns false. It then accepts several cases tied to _TaskProcess, for instance cursor+1
        /// equal to _TaskProcess. When none accepts, or when TestDistributedRepository is true, the
        /// nine-position check at cursor-5 decides. Never moves the cursor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CreateTemplate()
        {
            if (!TestDistributedRepository())
            {
                if (SetRecord(exceptionProcess + 1) != 'N')
                {
                    return false;
                }
                if (exceptionProcess + 1 == _TaskProcess)
                {
                    return true;
                }
                // The three-position match only counts when cursor+4 equals _TaskProcess.
                if (AwakeRecord(exceptionProcess + 2, 3, new string[] { (string)ComputeDistributedRepository(92270), (string)ComputeDistributedRepository(114924), string.Empty }) && exceptionProcess + 4 == _TaskProcess)
                {
                    return true;
                }
                if (SetRecord(exceptionProcess + 2) == 'S' && exceptionProcess + 2 == _TaskProcess)
                {
                    return true;
                }
                if (AwakeRecord(exceptionProcess + 2, 2, new string[] { (string)ComputeDistributedRepository(92882), (string)ComputeDistributedRepository(46412), (string)ComputeDistributedRepository(92262), string.Empty }))
                {
                    TestDistributedRepository();
                    if (exceptionProcess + 3 == _TaskProcess)
                    {
                        return true;
                    }
                }
                if (AwakeRecord(exceptionProcess - 2, 9, new string[] { (string)ComputeDistributedRepository(114934), string.Empty }))
                {
                    return true;
                }
            }
            return AwakeRecord(exceptionProcess - 5, 9, new string[] { (string)ComputeDistributedRepository(114956), string.Empty });
        }
        /// <summary>
        /// Fallback step for CallTemplate; it chooses the advance by trying the predicates in
        /// order. DeleteTemplate followed by a false FindTemplate gives 2. A true FindTemplate
        /// gives 1 when TestDistributedRepository is false and no move when it is true.
        /// CompareTemplate gives 1 or 2 depending on LogoutTemplate. CreateTemplate gives 2, an 'M'
        /// at cursor+1 gives 2, and anything else gives 1. Example: CompareTemplate true and
        /// LogoutTemplate false move cursor 3 to 5.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DestroyTemplate()
        {
            if (DeleteTemplate())
            {
                if (!FindTemplate())
                {
                    exceptionProcess += 2;
                    ConnectDistributedRepository();
                }
                else if (!TestDistributedRepository())
                {
                    exceptionProcess++;
                }
            }
            else if (CompareTemplate())
            {
                if (LogoutTemplate())
                {
                    exceptionProcess++;
                }
                else
                {
                    exceptionProcess += 2;
                }
            }
            else if (CreateTemplate())
            {
                exceptionProcess += 2;
                TestDistributedRepository();
            }
            else if (SetRecord(exceptionProcess + 1) == 'M')
            {
                exceptionProcess += 2;
            }
            else
            {
                exceptionProcess++;
            }
        }
        /// <summary>
        /// With TestDistributedRepository false and ConnectDistributedRepository true,
        /// AssetTemplate gets the first chance. If it declines, the cursor moves by 2 when 'N'
        /// follows and by 1 otherwise, and the checks below use the moved cursor. With
        /// ConnectDistributedRepository false, the loop is skipped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ViewTemplate()
        {
            bool checkRecord = true;
            if (!TestDistributedRepository())
            {
                if (ConnectDistributedRepository())
                {
                    if (AssetTemplate())
                    {
                        return;
                    }
                    if (SetRecord(exceptionProcess + 1) != 'N')
                    {
                        exceptionProcess++;
                    }
                    else
                    {
                        exceptionProcess += 2;
                    }
                }
                else
                {
                    checkRecord = false;
                }
            }
            if (checkRecord)
            {
                // The cursor is fixed within this loop, so it repeats only while
                // ConnectDistributedRepository returns false and the eight-position check at
                // cursor-3 fails. A match ends the method with nothing passed on.
                while (true)
                {
                    if (AwakeRecord(exceptionProcess - 3, 8, new string[] { (string)ComputeDistributedRepository(114978), string.Empty }))
                    {
                        return;
                    }
                    if (ConnectDistributedRepository())
                    {
                        break;
                    }
                }
            }
            // The 58828 string is passed on unless the six-position check at cursor-3 matches.
            if (!AwakeRecord(exceptionProcess - 3, 6, new string[] { (string)ComputeDistributedRepository(114998), string.Empty }))
            {
                ValidateProccesor((string)ComputeDistributedRepository(58828));
            }
        }
        /// <summary>
        /// Requires one-position matches at cursor+1 and cursor+2 before anything changes, so a
        /// false result from those checks leaves the cursor in place. When
        /// ConnectDistributedRepository is true and cursor+2 is not _TaskProcess, a second true
        /// ConnectDistributedRepository call demands cursor+3 equal to _TaskProcess with 'S' there
        /// before the 115014 string is passed on. Success always moves the cursor by 2.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool AssetTemplate()
        {
            if (!AwakeRecord(exceptionProcess + 1, 1, new string[] { (string)ComputeDistributedRepository(97052), (string)ComputeDistributedRepository(42812), string.Empty }))
            {
                return false;
            }
            if (!AwakeRecord(exceptionProcess + 2, 1, new string[] { (string)ComputeDistributedRepository(98850), (string)ComputeDistributedRepository(51194), (string)ComputeDistributedRepository(44202), string.Empty }))
            {
                return false;
            }
            TestDistributedRepository();
            if (ConnectDistributedRepository())
            {
                if (exceptionProcess + 2 != _TaskProcess && ConnectDistributedRepository())
                {
                    if (exceptionProcess + 3 != _TaskProcess)
                    {
                        return false;
                    }
                    if (SetRecord(exceptionProcess + 3) != 'S')
                    {
                        return false;
                    }
                }
                ValidateProccesor((string)ComputeDistributedRepository(115014));
            }
            exceptionProcess += 2;
            ConnectDistributedRepository();
            return true;
        }
        /// <summary>
        /// Second dispatcher: tries ResetTemplate, LoginTemplate, PatchTemplate, VisitTemplate and
        /// ValidateTemplate first. Only when TestDistributedRepository is false does it then try
        /// ChangeTemplate, StartTemplate and QueryTemplate, returning at the first true. If
        /// ConcatTemplate also declines, InvokeTemplate runs and the 42830 string is passed to
        /// ValidateProccesor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StopTemplate()
        {
            if (ResetTemplate())
            {
                return;
            }
            if (LoginTemplate())
            {
                return;
            }
            if (PatchTemplate())
            {
                return;
            }
            if (VisitTemplate())
            {
                return;
            }
            if (ValidateTemplate())
            {
                return;
            }
            ConnectDistributedRepository();
            if (!TestDistributedRepository())
            {
                if (ChangeTemplate())
                {
                    return;
                }
                if (StartTemplate())
                {
                    return;
                }
                if (QueryTemplate())
                {
                    return;
                }
            }
            if (!ConcatTemplate())
            {
                InvokeTemplate();
                ValidateProccesor((string)ComputeDistributedRepository(42830));
            }
        }
        /// <summary>
        /// Fails only when ConnectDistributedRepository is true away from position 0, or when the
        /// two-position check at the cursor finds none of its four strings. On success the cursor
        /// moves by 1, so with ConnectDistributedRepository false this rule can apply at any
        /// position.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ResetTemplate()
        {
            if (ConnectDistributedRepository() && exceptionProcess != 0)
            {
                return false;
            }
            if (!AwakeRecord(exceptionProcess, 2, new string[] { (string)ComputeDistributedRepository(115024), (string)ComputeDistributedRepository(115032), (string)ComputeDistributedRepository(115040), (string)ComputeDistributedRepository(67842), string.Empty }))
            {
                return false;
            }
            exceptionProcess++;
            return true;
        }
    }
}
