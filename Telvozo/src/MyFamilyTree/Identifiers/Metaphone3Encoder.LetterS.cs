/*
 * Runs an ordered chain of rules around a cursor index, exceptionProcess, and each rule either
 * appends output or appends nothing before moving the cursor. CloneTemplate is the dispatcher: it
 * tries the rules in a fixed order, stops at the first that returns true, and otherwise applies
 * its own default output and step. Every rule defined here that returns true has already moved
 * exceptionProcess forward, by 1 to 3; one that returns false leaves it unchanged, so the next
 * rule sees the same position. Output goes through ValidateProccesor (one string) or
 * ChangeProccesor (two strings). InitObserver can also set the shared _RepositoryProcess flag.
 */
using System.Runtime.CompilerServices;

namespace MyFamilyTree.Identifiers
{
    internal partial class Metaphone3Encoder
    {
        /// <summary>
        /// Accepts only after passing every guard below, emits one string and returns true without
        /// moving exceptionProcess, so any advance is left to whoever calls it. Every failed guard
        /// returns false with no output.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ForgotTemplate()
        {
            if (!classProcess)
                return false;
            if (SetRecord(exceptionProcess + 1) != 'E')
                return false;
            // messageProcess must be above 3. A separate exclusion below also rejects it at
            // exactly 4 when a particular four-character check at position 0 holds.
            if (messageProcess <= 3)
                return false;
            if (AwakeRecord(0, 5, new string[] { (string)ComputeDistributedRepository(93316), (string)ComputeDistributedRepository(93456), (string)ComputeDistributedRepository(93470), string.Empty }))
                return false;
            if (AwakeRecord(0, 4, new string[] { (string)ComputeDistributedRepository(96676), (string)ComputeDistributedRepository(116460), string.Empty }))
            {
                if (messageProcess == 4)
                    return false;
            }
            if (AwakeRecord(exceptionProcess - 2, 5, new string[] { (string)ComputeDistributedRepository(116472), (string)ComputeDistributedRepository(116486), (string)ComputeDistributedRepository(116500), (string)ComputeDistributedRepository(116514), (string)ComputeDistributedRepository(116528), (string)ComputeDistributedRepository(116542), string.Empty }))
                return false;
            // When this check holds, the rule is only kept if exceptionProcess + 1 is at or past
            // _TaskProcess.
            if (AwakeRecord(exceptionProcess - 2, 4, new string[] { (string)ComputeDistributedRepository(116460), string.Empty }))
            {
                if (exceptionProcess + 1 < _TaskProcess)
                    return false;
            }
            if (RevertProccesor(exceptionProcess - 1))
                return false;
            // Rejects when RevertProccesor holds two places back and the character one place back
            // is 'H'.
            if (RevertProccesor(exceptionProcess - 2))
            {
                if (SetRecord(exceptionProcess - 1) == 'H')
                    return false;
            }
            // The rule is kept only in two cases. One is exceptionProcess + 1 == _TaskProcess. The
            // other is exceptionProcess + 2 == _TaskProcess together with the one-character check
            // at that last position. For example, with exceptionProcess 5: _TaskProcess 6 passes,
            // 7 depends on the check at 7, and 8 returns false.
            if (exceptionProcess + 1 != _TaskProcess)
            {
                if (exceptionProcess + 2 != _TaskProcess)
                    return false;
                if (!AwakeRecord(exceptionProcess + 2, 1, new string[] { (string)ComputeDistributedRepository(71532), (string)ComputeDistributedRepository(42812), string.Empty }))
                    return false;
            }
            ValidateProccesor((string)ComputeDistributedRepository(72746));
            return true;
        }

        /// <summary>
        /// The rules run in this order and the first to return true ends the call, so a rule placed
        /// earlier hides any later rule that would match the same input. Reordering them changes
        /// the output.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CloneTemplate()
        {
            if (ComputeTemplate()) return;
            if (DisableTemplate()) return;
            if (CountTemplate()) return;
            if (RevertTemplate()) return;
            if (OrderObserver()) return;
            if (SetupObserver()) return;
            if (SetObserver()) return;
            if (InitObserver()) return;
            if (AwakeObserver()) return;
            if (RunObserver()) return;
            if (ReflectObserver()) return;
            if (PostObserver()) return;
            if (PopObserver()) return;
            if (CalcObserver()) return;
            if (ResolveObserver()) return;
            if (ConnectObserver()) return;
            if (RestartObserver()) return;
            if (AddObserver()) return;
            if (PrintObserver()) return;
            if (NewObserver()) return;
            if (MoveObserver()) return;
            if (PrepareObserver()) return;
            if (DefineObserver()) return;
            if (RegisterObserver()) return;

            // Default when no rule matched. It emits the same keyed string that several rules also
            // use as their first or only output.
            ValidateProccesor((string)ComputeDistributedRepository(42812));
            // Skips two positions when the next position passes the one-character check and the
            // two-character check at that spot fails; otherwise it skips one. For example, with
            // the cursor at 5, it goes to 7 in the first case and to 6 in the second.
            if (AwakeRecord(exceptionProcess + 1, 1, new string[] { (string)ComputeDistributedRepository(42812), (string)ComputeDistributedRepository(103048), string.Empty })
                && !AwakeRecord(exceptionProcess + 1, 2, new string[] { (string)ComputeDistributedRepository(116556), string.Empty }))
                exceptionProcess += 2;
            else
                exceptionProcess++;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool DisableTemplate()
        {
            // Two checks anchored at position 0. The eight-character one emits a single string and
            // steps 2. The three-character one emits a pair through ChangeProccesor and steps only
            // 1.
            if (AwakeRecord(0, 8, new string[] { (string)ComputeDistributedRepository(116564), string.Empty }))
            {
                ValidateProccesor((string)ComputeDistributedRepository(42812));
                exceptionProcess += 2;
                return true;
            }
            if (!AwakeRecord(0, 3, new string[] { (string)ComputeDistributedRepository(116584), (string)ComputeDistributedRepository(116594), string.Empty }))
                return false;
            ChangeProccesor((string)ComputeDistributedRepository(42818), (string)ComputeDistributedRepository(42812));
            exceptionProcess++;
            return true;
        }

        /// <summary>
        /// Applies only when the cursor is at the very start. Both branches step 2 and pass the
        /// same first string to ChangeProccesor, differing only in the second. PatchObserver is
        /// tried before VisitObserver.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CountTemplate()
        {
            if (exceptionProcess != 0)
                return false;
            if (PatchObserver())
            {
                ChangeProccesor((string)ComputeDistributedRepository(42812), (string)ComputeDistributedRepository(116604));
                exceptionProcess += 2;
                return true;
            }
            if (!VisitObserver())
                return false;
            ChangeProccesor((string)ComputeDistributedRepository(42812), (string)ComputeDistributedRepository(116612));
            exceptionProcess += 2;
            return true;
        }

        /// <summary>
        /// Needs the four-character check at the cursor and RevertProccesor at cursor + 3. It then
        /// emits and consumes three positions at once.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ComputeTemplate()
        {
            if (!AwakeRecord(exceptionProcess, 4, new string[] { (string)ComputeDistributedRepository(116620), (string)ComputeDistributedRepository(116632), string.Empty }))
                return false;
            if (!RevertProccesor(exceptionProcess + 3))
                return false;
            ValidateProccesor((string)ComputeDistributedRepository(42818));
            exceptionProcess += 3;
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool RevertTemplate()
        {
            // Any cursor position passes as long as the two-character check at position 0 holds.
            // The rule emits and steps 2.
            if (!AwakeRecord(0, 2, new string[] { (string)ComputeDistributedRepository(52258), string.Empty }))
                return false;
            ValidateProccesor((string)ComputeDistributedRepository(42818));
            exceptionProcess += 2;
            return true;
        }

        /// <summary>
        /// The first branch requires both the five-character check at position 0 and the cursor
        /// sitting at _TaskProcess. It hands ChangeProccesor an empty second string and steps 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool OrderObserver()
        {
            if (AwakeRecord(0, 5, new string[] { (string)ComputeDistributedRepository(69078), string.Empty })
                && exceptionProcess == _TaskProcess)
            {
                ChangeProccesor((string)ComputeDistributedRepository(42812), string.Empty);
                exceptionProcess++;
                return true;
            }
            // The rest of this method only runs when exceptionProcess equals _TaskProcess. Both
            // later branches step 1 and emit nothing.
            if (exceptionProcess != _TaskProcess)
                return false;
            // Any one check in this chain is enough. One of them also requires the cursor to be
            // exactly 3. The offsets shift the start back so that the tested stretch ends at or
            // just past the cursor.
            if (AwakeRecord(0, 4, new string[] { (string)ComputeDistributedRepository(116644), string.Empty })
                || (AwakeRecord(0, 4, new string[] { (string)ComputeDistributedRepository(116656), string.Empty }) && exceptionProcess == 3)
                || AwakeRecord(exceptionProcess - 4, 5, new string[] { (string)ComputeDistributedRepository(116668), (string)ComputeDistributedRepository(116682), string.Empty })
                || AwakeRecord(exceptionProcess - 5, 6, new string[] { (string)ComputeDistributedRepository(116696), (string)ComputeDistributedRepository(116712), (string)ComputeDistributedRepository(116728), (string)ComputeDistributedRepository(116744), (string)ComputeDistributedRepository(116760), string.Empty })
                || AwakeRecord(exceptionProcess - 6, 7, new string[] { (string)ComputeDistributedRepository(116776), (string)ComputeDistributedRepository(116794), (string)ComputeDistributedRepository(96972), (string)ComputeDistributedRepository(116812), (string)ComputeDistributedRepository(116830), (string)ComputeDistributedRepository(116848), (string)ComputeDistributedRepository(116866), string.Empty })
                || AwakeRecord(0, 8, new string[] { (string)ComputeDistributedRepository(116884), (string)ComputeDistributedRepository(97138), (string)ComputeDistributedRepository(116904), (string)ComputeDistributedRepository(116924), string.Empty })
                || AwakeRecord(0, 9, new string[] { (string)ComputeDistributedRepository(116944), (string)ComputeDistributedRepository(116966), (string)ComputeDistributedRepository(116988), (string)ComputeDistributedRepository(117010), (string)ComputeDistributedRepository(117032), string.Empty })
                || AwakeRecord(0, 10, new string[] { (string)ComputeDistributedRepository(117054), string.Empty })
                || AwakeRecord(0, 11, new string[] { (string)ComputeDistributedRepository(117078), (string)ComputeDistributedRepository(117104), string.Empty }))
            {
                exceptionProcess++;
                return true;
            }
            // Final fallback. The two-character check two places back must hold and the
            // four-character check at position 0 must not.
            if (!AwakeRecord(exceptionProcess - 2, 2, new string[] { (string)ComputeDistributedRepository(117130), (string)ComputeDistributedRepository(117138), (string)ComputeDistributedRepository(117146), string.Empty }))
                return false;
            if (AwakeRecord(0, 4, new string[] { (string)ComputeDistributedRepository(117154), (string)ComputeDistributedRepository(117166), string.Empty }))
                return false;
            exceptionProcess++;
            return true;
        }

        /// <summary>
        /// Nine alternative checks at offsets behind the cursor. Any hit skips one position with no
        /// output, which blocks every later rule in CloneTemplate.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool SetupObserver()
        {
            if (AwakeRecord(exceptionProcess - 2, 9, new string[] { (string)ComputeDistributedRepository(116944), string.Empty })
                || AwakeRecord(exceptionProcess - 2, 7, new string[] { (string)ComputeDistributedRepository(117178), (string)ComputeDistributedRepository(116866), (string)ComputeDistributedRepository(117196), (string)ComputeDistributedRepository(117214), (string)ComputeDistributedRepository(117232), (string)ComputeDistributedRepository(117250), (string)ComputeDistributedRepository(117268), (string)ComputeDistributedRepository(117286), (string)ComputeDistributedRepository(117304), string.Empty })
                || AwakeRecord(exceptionProcess - 2, 6, new string[] { (string)ComputeDistributedRepository(116696), string.Empty })
                || AwakeRecord(exceptionProcess - 5, 8, new string[] { (string)ComputeDistributedRepository(117322), (string)ComputeDistributedRepository(117342), string.Empty })
                || AwakeRecord(exceptionProcess - 7, 10, new string[] { (string)ComputeDistributedRepository(117362), string.Empty })
                || AwakeRecord(exceptionProcess - 3, 7, new string[] { (string)ComputeDistributedRepository(117386), string.Empty })
                || AwakeRecord(exceptionProcess - 3, 9, new string[] { (string)ComputeDistributedRepository(117404), string.Empty })
                || AwakeRecord(exceptionProcess - 4, 10, new string[] { (string)ComputeDistributedRepository(117426), string.Empty })
                || AwakeRecord(exceptionProcess - 7, 10, new string[] { (string)ComputeDistributedRepository(117450), string.Empty }))
            {
                exceptionProcess++;
                return true;
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool SetObserver()
        {
            // Steps 1 silently when the check two places back holds and the wider check three
            // places back does not.
            if (AwakeRecord(exceptionProcess - 2, 4, new string[] { (string)ComputeDistributedRepository(117474), (string)ComputeDistributedRepository(117486), (string)ComputeDistributedRepository(117498), string.Empty })
                && !AwakeRecord(exceptionProcess - 3, 7, new string[] { (string)ComputeDistributedRepository(117510), (string)ComputeDistributedRepository(117528), (string)ComputeDistributedRepository(117546), (string)ComputeDistributedRepository(117564), (string)ComputeDistributedRepository(117582), string.Empty }))
            {
                exceptionProcess++;
                return true;
            }
            // The second path applies only at cursor 1, so exceptionProcess - 1 below is always
            // position 0.
            if (exceptionProcess != 1)
                return false;
            if (!AwakeRecord(exceptionProcess - 1, 4, new string[] { (string)ComputeDistributedRepository(114284), string.Empty })
                && !AwakeRecord(exceptionProcess - 1, 5, new string[] { (string)ComputeDistributedRepository(117600), string.Empty }))
                return false;
            if (AwakeRecord(exceptionProcess - 1, 5, new string[] { (string)ComputeDistributedRepository(117614), (string)ComputeDistributedRepository(117628), string.Empty }))
                return false;
            exceptionProcess++;
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool InitObserver()
        {
            // Continues in two cases. One is when the four-character check at the cursor holds and
            // the check at cursor + 2 fails. The other is when either fallback check in the inner
            // condition holds; otherwise it returns false.
            if (!AwakeRecord(exceptionProcess, 4, new string[] { (string)ComputeDistributedRepository(117642), (string)ComputeDistributedRepository(117654), string.Empty })
                || AwakeRecord(exceptionProcess + 2, 4, new string[] { (string)ComputeDistributedRepository(92870), (string)ComputeDistributedRepository(114724), (string)ComputeDistributedRepository(94486), string.Empty }))
            {
                if (!AwakeRecord(exceptionProcess - 3, 7, new string[] { (string)ComputeDistributedRepository(117666), (string)ComputeDistributedRepository(117684), (string)ComputeDistributedRepository(117702), string.Empty })
                    && !AwakeRecord(exceptionProcess - 1, 5, new string[] { (string)ComputeDistributedRepository(117720), string.Empty }))
                    return false;
            }
            // Any of these checks emits one string and steps 2, ahead of the three-step paths
            // below.
            if (AwakeRecord(0, 7, new string[] { (string)ComputeDistributedRepository(117734), (string)ComputeDistributedRepository(117752), (string)ComputeDistributedRepository(117770), (string)ComputeDistributedRepository(117788), string.Empty })
                || AwakeRecord(0, 11, new string[] { (string)ComputeDistributedRepository(117806), (string)ComputeDistributedRepository(117832), string.Empty })
                || AwakeRecord(exceptionProcess - 3, 9, new string[] { (string)ComputeDistributedRepository(117858), string.Empty })
                || AwakeRecord(exceptionProcess - 2, 8, new string[] { (string)ComputeDistributedRepository(117880), (string)ComputeDistributedRepository(117900), string.Empty }))
            {
                ValidateProccesor((string)ComputeDistributedRepository(67914));
                exceptionProcess += 2;
                return true;
            }
            // Every condition must hold here: the flag classProcess, 'E' at cursor + 3, no 'R' at
            // cursor + 4, and both checks at cursor + 3 failing. Only this path sets
            // _RepositoryProcess, and it is never cleared in this method.
            if (classProcess
                && SetRecord(exceptionProcess + 3) == 'E'
                && SetRecord(exceptionProcess + 4) != 'R'
                && !AwakeRecord(exceptionProcess + 3, 4, new string[] { (string)ComputeDistributedRepository(117920), (string)ComputeDistributedRepository(117932), string.Empty })
                && !AwakeRecord(exceptionProcess + 3, 2, new string[] { (string)ComputeDistributedRepository(104350), string.Empty }))
            {
                ValidateProccesor((string)ComputeDistributedRepository(117944));
                _RepositoryProcess = true;
            }
            else
            {
                ValidateProccesor((string)ComputeDistributedRepository(67882));
            }
            // Both branches above consume three positions.
            exceptionProcess += 3;
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool AwakeObserver()
        {
            // The eight-character check starts four places behind the cursor. A hit emits and
            // steps 3.
            if (!AwakeRecord(exceptionProcess - 4, 8, new string[] { (string)ComputeDistributedRepository(117954), string.Empty }))
                return false;
            ValidateProccesor((string)ComputeDistributedRepository(115482));
            exceptionProcess += 3;
            return true;
        }
    }
}
