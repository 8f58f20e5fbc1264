/*
 * Decision rules that inspect character windows around a shared cursor, exceptionProcess, and
 * either append output, move the cursor, or reject the case. Each check passes AwakeRecord a start
 * offset, a length and a candidate array closed by string.Empty, or reads one character with
 * SetRecord. Output goes through ValidateProccesor (one string) or ChangeProccesor (two strings).
 * IncludeTemplate tries InterruptTemplate, then CheckTemplate, then a default output, and
 * InstantiateTemplate tries CollectTemplate and then ReadTemplate. Several
 * ConnectDistributedRepository and TestDistributedRepository calls discard their result, so keep
 * them in their place and order: moving or dropping one changes which calls run before each later
 * test.
 */
namespace MyFamilyTree.Identifiers
{
    partial class Metaphone3Encoder
    {
        /// <summary>
        /// NoInlining keeps this method from being inlined by the JIT. Returns false with the
        /// cursor untouched unless the two-character window at the cursor matches; otherwise three
        /// flags decide whether to append one string, and the cursor then always advances by one.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool RemoveTemplate()
        {
            if (!AwakeRecord(exceptionProcess, 2, new string[] { (string)ComputeDistributedRepository(112604), (string)ComputeDistributedRepository(112612), string.Empty }))
                return false;

            // The flags stand in for a chain of jumps: checkFollowing tests the character at
            // cursor + 2 and hands over to checkPreceding when that test fails, and add decides
            // the output.
            bool checkFollowing = false;
            bool checkPreceding = false;
            bool add = false;

            // A match on this four-character window starting two places back goes straight to the
            // following-character test.
            if (AwakeRecord(exceptionProcess - 2, 4, new string[] { (string)ComputeDistributedRepository(112620), (string)ComputeDistributedRepository(112632), (string)ComputeDistributedRepository(112644), (string)ComputeDistributedRepository(112656), (string)ComputeDistributedRepository(112668), string.Empty }))
            {
                checkFollowing = true;
            }
            else
            {
                // checkMore stays true unless the three-character branch below settles the case
                // itself.
                bool checkMore = true;
                if (AwakeRecord(exceptionProcess - 1, 3, new string[] { (string)ComputeDistributedRepository(112680), string.Empty }))
                {
                    // The Connect result is discarded; only the Test result picks the branch. If
                    // Test fails and the cursor is one before _TaskProcess (for example cursor 5
                    // with _TaskProcess 6), the following-character test runs instead.
                    ConnectDistributedRepository();
                    if (TestDistributedRepository())
                    {
                        checkPreceding = true;
                        checkMore = false;
                    }
                    else if (exceptionProcess + 1 == _TaskProcess)
                    {
                        checkFollowing = true;
                        checkMore = false;
                    }
                }

                if (checkMore)
                {
                    // The last alternative applies only when the cursor is exactly 1, so its
                    // window starts at 0. If none of the four windows match, output is chosen at
                    // once, with no following or preceding test.
                    if (AwakeRecord(exceptionProcess - 3, 5, new string[] { (string)ComputeDistributedRepository(112690), (string)ComputeDistributedRepository(112704), string.Empty })
                        || AwakeRecord(exceptionProcess - 2, 6, new string[] { (string)ComputeDistributedRepository(112718), (string)ComputeDistributedRepository(112734), string.Empty })
                        || AwakeRecord(exceptionProcess - 1, 6, new string[] { (string)ComputeDistributedRepository(112750), string.Empty })
                        || (exceptionProcess == 1 && AwakeRecord(exceptionProcess - 1, 4, new string[] { (string)ComputeDistributedRepository(112766), string.Empty })))
                        checkFollowing = true;
                    else
                        add = true;
                }
            }

            if (checkFollowing)
            {
                // A one-character match at cursor + 2 settles the output; any other character
                // falls back to the preceding-window test.
                if (AwakeRecord(exceptionProcess + 2, 1, new string[] { (string)ComputeDistributedRepository(92294), string.Empty }))
                    add = true;
                else
                    checkPreceding = true;
            }

            if (checkPreceding)
            {
                // Assigning rather than OR-ing is sound because add is still false on every path
                // that sets checkPreceding.
                add = AwakeRecord(exceptionProcess - 2, 5, new string[] { (string)ComputeDistributedRepository(112778), string.Empty })
                    || AwakeRecord(exceptionProcess - 2, 6, new string[] { (string)ComputeDistributedRepository(112792), (string)ComputeDistributedRepository(112808), (string)ComputeDistributedRepository(112824), string.Empty })
                    || AwakeRecord(exceptionProcess - 3, 5, new string[] { (string)ComputeDistributedRepository(112840), string.Empty });
            }

            // The cursor moves by one whether or not output was added, so true here means the
            // position was consumed.
            if (add)
                ValidateProccesor((string)ComputeDistributedRepository(98856));
            exceptionProcess = exceptionProcess + 1;
            return true;
        }

        /// <summary>
        /// Appends nothing itself. It returns false with the cursor untouched in each exclusion
        /// case, and otherwise advances the cursor by one and returns true.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool CancelTemplate()
        {
            // checkAfter is set only when the loop finds a confirming window, which enables the
            // first of the final exclusions.
            bool checkAfter = false;

            // The loop runs only if the four-character window before the cursor matches none of
            // the eight candidates, and either misses the ninth or a five-character window
            // matches.
            if (!AwakeRecord(exceptionProcess - 2, 4, new string[] { (string)ComputeDistributedRepository(112854), (string)ComputeDistributedRepository(112866), (string)ComputeDistributedRepository(112878), (string)ComputeDistributedRepository(112890), (string)ComputeDistributedRepository(112902), (string)ComputeDistributedRepository(112914), (string)ComputeDistributedRepository(112926), (string)ComputeDistributedRepository(112938), string.Empty })
                && (!AwakeRecord(exceptionProcess - 2, 4, new string[] { (string)ComputeDistributedRepository(112950), string.Empty })
                    || AwakeRecord(exceptionProcess - 2, 5, new string[] { (string)ComputeDistributedRepository(112962), (string)ComputeDistributedRepository(112976), string.Empty })))
            {
                // SessionAlphabet is the loop's entry step. 0 runs every check, 1 skips the first
                // block, 2 also skips the five-character requirement, and 3 goes straight to the
                // six-character check at cursor - 4.
                int SessionAlphabet;
                // If the ninth window misses, entry is step 2. Otherwise, after a discarded Test
                // call: a false Connect gives 3, a false second Test gives 1, and two true results
                // give 0.
                if (!AwakeRecord(exceptionProcess - 2, 4, new string[] { (string)ComputeDistributedRepository(112990), string.Empty }))
                {
                    SessionAlphabet = 2;
                }
                else
                {
                    TestDistributedRepository();
                    if (!ConnectDistributedRepository())
                        SessionAlphabet = 3;
                    else if (!TestDistributedRepository())
                        SessionAlphabet = 1;
                    else
                        SessionAlphabet = 0;
                }

                while (true)
                {
                    if (SessionAlphabet == 0)
                    {
                        // At step 0 a failed six-character match rejects the whole case. A true
                        // Connect ends the loop with checkAfter set.
                        if (!AwakeRecord(exceptionProcess - 2, 6, new string[] { (string)ComputeDistributedRepository(113130), string.Empty }))
                            return false;
                        if (ConnectDistributedRepository())
                        {
                            checkAfter = true;
                            break;
                        }
                    }

                    // Steps 0 and 1 need this five-character match; without it the loop ends with
                    // checkAfter still false.
                    if (SessionAlphabet <= 1 && !AwakeRecord(exceptionProcess - 2, 5, new string[] { (string)ComputeDistributedRepository(113002), (string)ComputeDistributedRepository(113016), string.Empty }))
                        break;

                    // Step 3 always demands the six-character window at cursor - 4. Other steps
                    // demand it only when the five-character window at cursor - 3 matches, and a
                    // miss ends the loop.
                    if (SessionAlphabet == 3 || AwakeRecord(exceptionProcess - 3, 5, new string[] { (string)ComputeDistributedRepository(113030), (string)ComputeDistributedRepository(113044), (string)ComputeDistributedRepository(113058), (string)ComputeDistributedRepository(113072), string.Empty }))
                    {
                        if (!AwakeRecord(exceptionProcess - 4, 6, new string[] { (string)ComputeDistributedRepository(113086), string.Empty }))
                            break;
                    }

                    // This match confirms the case and enables the checkAfter exclusion.
                    if (AwakeRecord(exceptionProcess - 2, 5, new string[] { (string)ComputeDistributedRepository(113102), (string)ComputeDistributedRepository(113116), string.Empty }))
                    {
                        checkAfter = true;
                        break;
                    }

                    // Later passes start at step 0. The loop repeats only while the Connect call
                    // in that step returns false and no other exit fires.
                    SessionAlphabet = 0;
                }
            }

            // These exclusions apply whether or not the loop ran. The nine-character window at
            // cursor - 5 reaches through cursor + 3.
            if (checkAfter && AwakeRecord(exceptionProcess - 2, 6, new string[] { (string)ComputeDistributedRepository(113146), (string)ComputeDistributedRepository(113162), string.Empty }))
                return false;
            if (AwakeRecord(exceptionProcess - 5, 9, new string[] { (string)ComputeDistributedRepository(113178), (string)ComputeDistributedRepository(96450), string.Empty }))
                return false;
            if (AwakeRecord(exceptionProcess - 2, 6, new string[] { (string)ComputeDistributedRepository(113200), (string)ComputeDistributedRepository(113216), string.Empty }))
                return false;
            if (AwakeRecord(exceptionProcess - 3, 5, new string[] { (string)ComputeDistributedRepository(113232), (string)ComputeDistributedRepository(113246), string.Empty }))
                return false;

            exceptionProcess = exceptionProcess + 1;
            return true;
        }

        /// <summary>
        /// If the five-character window at cursor - 3 matches, the output is written at once.
        /// Otherwise it needs a true Test or a six-character match at cursor - 4, and no
        /// eight-character match at cursor - 4. A match writes two strings and advances the cursor
        /// by two.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool CalculateTemplate()
        {
            if (!AwakeRecord(exceptionProcess - 3, 5, new string[] { (string)ComputeDistributedRepository(113260), (string)ComputeDistributedRepository(113274), string.Empty }))
            {
                // Discarded result; this call comes before the Test whose result is used.
                ConnectDistributedRepository();
                if (!TestDistributedRepository() && !AwakeRecord(exceptionProcess - 4, 6, new string[] { (string)ComputeDistributedRepository(113288), string.Empty }))
                    return false;
                if (AwakeRecord(exceptionProcess - 4, 8, new string[] { (string)ComputeDistributedRepository(113304), string.Empty }))
                    return false;
            }

            ChangeProccesor((string)ComputeDistributedRepository(71532), (string)ComputeDistributedRepository(42824));
            exceptionProcess = exceptionProcess + 2;
            // Runs after the cursor has moved, and its result is discarded.
            TestDistributedRepository();
            return true;
        }

        /// <summary>
        /// Each loop pass may check rules, then advances the cursor by two, and returns true once
        /// Connect is true. A false return after the first pass leaves the cursor already moved by
        /// the earlier passes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool CollectTemplate()
        {
            ConnectDistributedRepository();

            bool checkRules = false;
            // A match on this eight-character window at cursor - 5 leaves checkRules false, so the
            // first pass only advances.
            if (!AwakeRecord(exceptionProcess - 5, 8, new string[] { (string)ComputeDistributedRepository(113324), string.Empty }))
            {
                ConnectDistributedRepository();
                if (!TestDistributedRepository() && !AwakeRecord(exceptionProcess - 8, 11, new string[] { (string)ComputeDistributedRepository(113344), string.Empty }))
                {
                    // Rules are checked if the first five characters miss all three candidates or
                    // the seven-character window at cursor - 3 matches. Otherwise they are checked
                    // only when the first candidate matches at 0 and messageProcess equals 5.
                    if (!AwakeRecord(0, 5, new string[] { (string)ComputeDistributedRepository(113370), (string)ComputeDistributedRepository(113384), (string)ComputeDistributedRepository(113398), string.Empty })
                        || AwakeRecord(exceptionProcess - 3, 7, new string[] { (string)ComputeDistributedRepository(113412), (string)ComputeDistributedRepository(113430), (string)ComputeDistributedRepository(113448), string.Empty }))
                        checkRules = true;
                    else
                        checkRules = AwakeRecord(0, 5, new string[] { (string)ComputeDistributedRepository(113370), string.Empty }) && messageProcess == 5;
                }
            }

            while (true)
            {
                // The checks run only when neither window anchored at position 0 matches.
                if (checkRules
                    && !AwakeRecord(0, 6, new string[] { (string)ComputeDistributedRepository(113466), string.Empty })
                    && !AwakeRecord(0, 7, new string[] { (string)ComputeDistributedRepository(113482), (string)ComputeDistributedRepository(113500), string.Empty }))
                {
                    if (!AwakeRecord(exceptionProcess - 2, 5, new string[] { (string)ComputeDistributedRepository(113518), string.Empty }))
                        return false;
                    // Requires the cursor to sit exactly two before _TaskProcess, for example
                    // cursor 4 with _TaskProcess 6.
                    if (exceptionProcess + 2 != _TaskProcess)
                        return false;
                    TestDistributedRepository();
                    if (AwakeRecord(exceptionProcess - 5, 8, new string[] { (string)ComputeDistributedRepository(113532), string.Empty }))
                        return false;
                }

                // The cursor moves before Connect decides, so a true return leaves it two further
                // on.
                exceptionProcess = exceptionProcess + 2;
                if (ConnectDistributedRepository())
                    return true;

                // Later passes use only the narrower rule: a first-candidate match at 0 and
                // messageProcess equal to 5.
                checkRules = AwakeRecord(0, 5, new string[] { (string)ComputeDistributedRepository(113370), string.Empty }) && messageProcess == 5;
            }
        }

        /// <summary>
        /// On success it writes one string with an empty second and advances the cursor by two.
        /// Otherwise it returns false with the cursor unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool ReadTemplate()
        {
            bool change = false;
            bool skipToPrefix = false;
            bool checkLast = true;

            // When the cursor is three before messageProcess: a four-character match sets change;
            // otherwise a false Test restores the end check, and a true one sets skipToPrefix.
            if (exceptionProcess + 3 == messageProcess)
            {
                checkLast = false;
                if (AwakeRecord(exceptionProcess - 1, 4, new string[] { (string)ComputeDistributedRepository(113552), (string)ComputeDistributedRepository(113564), (string)ComputeDistributedRepository(113576), string.Empty }))
                    change = true;
                else if (!TestDistributedRepository())
                    checkLast = true;
                else
                    skipToPrefix = true;
            }

            if (checkLast)
            {
                // The end counts as matched on a two-character window at _TaskProcess - 1 or at
                // _TaskProcess. Failing that, after a discarded Connect, a true Test or a
                // one-character match at _TaskProcess is enough.
                bool atLast = AwakeRecord(_TaskProcess - 1, 2, new string[] { (string)ComputeDistributedRepository(113588), (string)ComputeDistributedRepository(113596), string.Empty })
                    || AwakeRecord(_TaskProcess, 2, new string[] { (string)ComputeDistributedRepository(113588), (string)ComputeDistributedRepository(113596), string.Empty });
                if (!atLast)
                {
                    ConnectDistributedRepository();
                    atLast = TestDistributedRepository()
                        || AwakeRecord(_TaskProcess, 1, new string[] { (string)ComputeDistributedRepository(92294), (string)ComputeDistributedRepository(98844), string.Empty });
                }

                // A change at the end also needs the two-character window at cursor - 1 to match
                // and the four-character window there to miss.
                if (atLast
                    && AwakeRecord(exceptionProcess - 1, 2, new string[] { (string)ComputeDistributedRepository(67610), (string)ComputeDistributedRepository(113604), string.Empty })
                    && !AwakeRecord(exceptionProcess - 1, 4, new string[] { (string)ComputeDistributedRepository(113612), string.Empty }))
                    change = true;
            }

            if (!change)
            {
                // skipToPrefix bypasses only the five-character test. A match on either the eight-
                // or the three-character window at 0 still reaches the output even though change
                // stays false.
                if (!skipToPrefix && AwakeRecord(0, 5, new string[] { (string)ComputeDistributedRepository(113624), (string)ComputeDistributedRepository(70346), string.Empty }))
                    change = true;
                else if (!AwakeRecord(0, 8, new string[] { (string)ComputeDistributedRepository(113638), (string)ComputeDistributedRepository(113658), (string)ComputeDistributedRepository(113678), (string)ComputeDistributedRepository(113698), (string)ComputeDistributedRepository(113718), string.Empty })
                    && !AwakeRecord(0, 3, new string[] { (string)ComputeDistributedRepository(113738), string.Empty }))
                    return false;
            }

            ChangeProccesor((string)ComputeDistributedRepository(98856), string.Empty);
            exceptionProcess = exceptionProcess + 2;
            return true;
        }

        /// <summary>
        /// Reads the character at cursor + 1. If it is not 'L', the cursor advances by one and the
        /// method returns false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool InstantiateTemplate()
        {
            if (SetRecord(exceptionProcess + 1) != 'L')
            {
                exceptionProcess = exceptionProcess + 1;
                return false;
            }

            // After a discarded Test, a false Connect returns true with the cursor unchanged.
            TestDistributedRepository();
            if (!ConnectDistributedRepository())
                return true;
            if (CollectTemplate())
                return true;
            if (ReadTemplate())
                return true;

            // CollectTemplate may already have moved the cursor before failing, so this two-step
            // advance adds to that.
            exceptionProcess = exceptionProcess + 2;
            ConnectDistributedRepository();
            return false;
        }

        /// <summary>
        /// Guards on classProcess, the position, and the characters around it come first. If Test
        /// is false, a list of exclusion windows is checked. A retry loop then applies more
        /// exclusions, and one string is written only if a final Connect is true, though true is
        /// returned either way.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool InterruptTemplate(int instance_Z)
        {
            if (!classProcess)
                return false;
            // With instance_Z at least 2, the window at instance_Z - 2 starts at 0 or later.
            if (instance_Z <= 1)
                return false;
            if (RevertProccesor(instance_Z - 1))
                return false;
            if (SetRecord(instance_Z + 1) != 'E')
                return false;
            // Rejects when the character before the position is 'L' or 'R'; the character after
            // must be 'E'.
            if (SetRecord(instance_Z - 1) == 'L')
                return false;
            if (SetRecord(instance_Z - 1) == 'R')
                return false;

            // ExtractCategory is the loop's entry step: 2 skips both of the first two checks, 1
            // skips only the first, 0 runs all.
            int ExtractCategory;
            ConnectDistributedRepository();
            if (TestDistributedRepository())
            {
                ExtractCategory = 2;
            }
            else
            {
                // These exclusions are reached only when Test returned false. Windows at
                // instance_Z look forward from the position itself.
                if (RevertProccesor(instance_Z + 2))
                    return false;
                if (AwakeRecord(0, 7, new string[] { (string)ComputeDistributedRepository(113748), (string)ComputeDistributedRepository(113766), (string)ComputeDistributedRepository(113784), (string)ComputeDistributedRepository(113802), string.Empty }))
                    return false;
                if (AwakeRecord(0, 5, new string[] { (string)ComputeDistributedRepository(113820), (string)ComputeDistributedRepository(113834), string.Empty }))
                    return false;
                if (AwakeRecord(0, 6, new string[] { (string)ComputeDistributedRepository(113848), (string)ComputeDistributedRepository(113864), string.Empty }))
                    return false;
                // This applies only when the position is two before _TaskProcess.
                if (instance_Z + 2 == _TaskProcess && AwakeRecord(instance_Z, 3, new string[] { (string)ComputeDistributedRepository(113880), string.Empty }))
                    return false;
                if (AwakeRecord(instance_Z, 7, new string[] { (string)ComputeDistributedRepository(113890), string.Empty }))
                    return false;
                if (AwakeRecord(instance_Z, 6, new string[] { (string)ComputeDistributedRepository(113908), (string)ComputeDistributedRepository(113924), (string)ComputeDistributedRepository(113940), (string)ComputeDistributedRepository(113956), (string)ComputeDistributedRepository(113972), (string)ComputeDistributedRepository(113988), string.Empty }))
                    return false;
                if (AwakeRecord(instance_Z, 5, new string[] { (string)ComputeDistributedRepository(114004), (string)ComputeDistributedRepository(114018), string.Empty }))
                    return false;
                if (AwakeRecord(instance_Z, 4, new string[] { (string)ComputeDistributedRepository(92870), (string)ComputeDistributedRepository(114032), (string)ComputeDistributedRepository(114044), (string)ComputeDistributedRepository(114056), (string)ComputeDistributedRepository(114068), (string)ComputeDistributedRepository(114080), (string)ComputeDistributedRepository(114092), (string)ComputeDistributedRepository(114104), string.Empty }))
                    return false;
                if (AwakeRecord(instance_Z, 3, new string[] { (string)ComputeDistributedRepository(114116), (string)ComputeDistributedRepository(114126), (string)ComputeDistributedRepository(114136), string.Empty }))
                    return false;

                // The six-character match picks the stricter entry step 0; anything else starts at
                // step 1.
                if (AwakeRecord(instance_Z, 6, new string[] { (string)ComputeDistributedRepository(114146), string.Empty }))
                    ExtractCategory = 0;
                else
                    ExtractCategory = 1;
            }

            do
            {
                // Step 0 needs one of these windows before the cursor. Note that these are
                // measured from exceptionProcess, while the rest use instance_Z.
                if (ExtractCategory == 0
                    && !AwakeRecord(exceptionProcess - 5, 6, new string[] { (string)ComputeDistributedRepository(114162), (string)ComputeDistributedRepository(114178), (string)ComputeDistributedRepository(114194), (string)ComputeDistributedRepository(114210), (string)ComputeDistributedRepository(114226), string.Empty })
                    && !AwakeRecord(exceptionProcess - 4, 5, new string[] { (string)ComputeDistributedRepository(114242), string.Empty }))
                    return false;

                if (ExtractCategory <= 1
                    && instance_Z + 2 == _TaskProcess
                    && AwakeRecord(instance_Z - 2, 5, new string[] { (string)ComputeDistributedRepository(95080), (string)ComputeDistributedRepository(95094), (string)ComputeDistributedRepository(95108), string.Empty }))
                    return false;

                if (AwakeRecord(instance_Z - 3, 5, new string[] { (string)ComputeDistributedRepository(114256), (string)ComputeDistributedRepository(114270), string.Empty }))
                    return false;
                if (AwakeRecord(0, 4, new string[] { (string)ComputeDistributedRepository(114284), string.Empty }))
                    return false;
                if (AwakeRecord(0, 6, new string[] { (string)ComputeDistributedRepository(95350), string.Empty }))
                    return false;
                if (AwakeRecord(instance_Z - 4, 7, new string[] { (string)ComputeDistributedRepository(96724), (string)ComputeDistributedRepository(96742), string.Empty }))
                    return false;
                if (AwakeRecord(instance_Z - 3, 6, new string[] { (string)ComputeDistributedRepository(96760), string.Empty }))
                    return false;
                if (AwakeRecord(instance_Z - 2, 4, new string[] { (string)ComputeDistributedRepository(96776), string.Empty }))
                    return false;

                // Every pass after the first runs all checks, until Connect returns true.
                ExtractCategory = 0;
            }
            while (!ConnectDistributedRepository());

            // Checked only after the loop, so the window exclusions are all tried before these
            // single-character ones.
            if (SetRecord(instance_Z - 1) == 'H')
                return false;
            if (SetRecord(instance_Z - 1) == 'W')
                return false;

            // A second Connect decides the output. True is returned even when it is false, so the
            // caller stops without anything written.
            if (ConnectDistributedRepository())
            {
                ValidateProccesor((string)ComputeDistributedRepository(67610));
                _RepositoryProcess = true;
                // The cursor moves only when the character two after is 'L'; for example,
                // instance_Z 4 gives cursor 7.
                if (SetRecord(instance_Z + 2) == 'L')
                    exceptionProcess = instance_Z + 3;
            }
            return true;
        }

        /// <summary>
        /// Passes the same classProcess, RevertProccesor and 'E' guards as InterruptTemplate, plus
        /// end-of-range checks. It then writes one string and sets the cursor from OrderRecord.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool CheckTemplate(int first_counter)
        {
            if (!classProcess)
                return false;
            if (RevertProccesor(first_counter - 1))
                return false;
            if (SetRecord(first_counter + 1) != 'E')
                return false;
            // Connect is always evaluated because it is the left operand; it rejects only when the
            // position is also 1 or less.
            if (ConnectDistributedRepository() && first_counter <= 1)
                return false;
            if (first_counter + 1 == _TaskProcess)
                return false;
            // Rejects when this two-character window after the position matches and the position
            // is two before _TaskProcess.
            if (AwakeRecord(first_counter + 1, 2, new string[] { (string)ComputeDistributedRepository(72842), (string)ComputeDistributedRepository(92262), string.Empty })
                && first_counter + 2 == _TaskProcess)
                return false;
            if (AwakeRecord(first_counter - 1, 5, new string[] { (string)ComputeDistributedRepository(114296), string.Empty }))
                return false;

            ValidateProccesor((string)ComputeDistributedRepository(67746));
            // The new cursor is OrderRecord's result for the current cursor, not a fixed step.
            exceptionProcess = OrderRecord(exceptionProcess);
            return true;
        }

        /// <summary>
        /// After a discarded Connect, a true Test ends the method with nothing written. Then
        /// InterruptTemplate and CheckTemplate are tried in that order, and the default string is
        /// written only when both return false. The order matters because InterruptTemplate makes
        /// its own Connect and Test calls even when it rejects.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void IncludeTemplate(int insert_ITEMAt)
        {
            ConnectDistributedRepository();
            if (TestDistributedRepository())
                return;
            if (InterruptTemplate(insert_ITEMAt))
                return;
            if (CheckTemplate(insert_ITEMAt))
                return;
            ValidateProccesor((string)ComputeDistributedRepository(98856));
        }
    }
}
