/*
 * Encodes the input held in descriptorProcess into two output buffers, _RoleProcess and
 * m_TestsProcess, one character position at a time. Encode resets the cursor exceptionProcess and
 * dispatches each character to a handler. The loop stops once the input is used up or either
 * buffer grows past consumerProcess. The helpers here test spans of the input against candidate
 * strings through AwakeRecord and decide whether the 92294 string is emitted. They share the
 * cursor, the last-index field _TaskProcess and the _RepositoryProcess flag, so each relies on
 * Encode having set these first.
 */
namespace MyFamilyTree.Identifiers
{
    partial class Metaphone3Encoder
    {
        /// <summary>
        /// Rejects a start outside 0..messageProcess-1 or a span running past the last index. For
        /// example, with messageProcess 5, start 2 and length 4, 2+4-1 = 5 exceeds 4, so it returns
        /// false. Otherwise it fetches the span once and returns true at the first candidate
        /// FillDistributedRepository accepts.
        /// </summary>
        bool AwakeRecord(int previousi, int remove_REGAt, params string[] compareStrings)
        {
            if (previousi < 0 || previousi > messageProcess - (1))
                return false;

            if (remove_REGAt + previousi - 1 > messageProcess - 1)
                return false;

            string letter = (string)PrintDistributedRepository(descriptorProcess, previousi, remove_REGAt);
            for (int i = 0; i < compareStrings.Length; i++)
            {
                string compareString = compareStrings[i];
                if (FillDistributedRepository(letter, compareString))
                    return true;
            }

            return false;
        }

        public void Encode()
        {
            // The flag and the cursor are reset before the length check. The output buffers are
            // only emptied after that check passes.
            _RepositoryProcess = false;
            exceptionProcess = 0;

            if (messageProcess < 1)
                return;

            // _TaskProcess is the index of the last character, which the end-of-word tests in
            // CalcRecord compare the cursor against.
            _TaskProcess = messageProcess - 1;
            SelectDistributedRepository(_RoleProcess, 0);
            SelectDistributedRepository(m_TestsProcess, 0);

            // The buffer lengths are checked before each character. Output can overshoot
            // consumerProcess inside one iteration, and the trimming after the loop cuts it back.
            while (LogoutDistributedRepository(_RoleProcess) <= consumerProcess && LogoutDistributedRepository(m_TestsProcess) <= consumerProcess)
            {
                // The named handlers below are not followed by an increment here. The loop only
                // ends or advances through the cursor they leave behind or through this bound.
                if (exceptionProcess >= messageProcess)
                    break;

                char remove_REG = SetRecord(exceptionProcess);
                switch (remove_REG)
                {
                    case 'N':
                        {
                            ViewTemplate();
                            break;
                        }
                    case 'B':
                        {
                            MoveRecord();
                            break;
                        }
                    case 'M':
                        {
                            CallTemplate();
                            break;
                        }
                    case 'V':
                        {
                            ReadObserver();
                            break;
                        }
                    case 'G':
                        {
                            ViewRecord();
                            break;
                        }
                    case 'X':
                        {
                            ListObserver();
                            break;
                        }
                    case 'F':
                        {
                            DestroyRecord();
                            break;
                        }
                    case 'S':
                        {
                            CloneTemplate();
                            break;
                        }
                    case 'C':
                        {
                            DefineRecord();
                            break;
                        }
                    case 'W':
                        {
                            InstantiateObserver();
                            break;
                        }
                    case 'Z':
                        {
                            ViewObserver();
                            break;
                        }
                    case 'L':
                        {
                            SortTemplate();
                            break;
                        }
                    case 'P':
                        {
                            StopTemplate();
                            break;
                        }
                    case 'H':
                        {
                            PostTemplate();
                            break;
                        }
                    case 'K':
                        {
                            ExcludeTemplate();
                            break;
                        }
                    case 'T':
                        {
                            PublishObserver();
                            break;
                        }
                    case 'D':
                        {
                            TestRecord();
                            break;
                        }
                    case 'Q':
                        {
                            WriteTemplate();
                            break;
                        }
                    case 'J':
                        {
                            AddTemplate();
                            break;
                        }
                    case 'R':
                        {
                            EnableTemplate();
                            break;
                        }
                    // These characters each emit a fixed string through ValidateProccesor and
                    // consume exactly one position.
                    case '\u00C7':
                    case '\u00DF':
                    case '\u017D':
                        {
                            ValidateProccesor((string)ComputeDistributedRepository(42812));
                            exceptionProcess++;
                            break;
                        }
                    case '\u00D0':
                    case '\u00DE':
                        {
                            ValidateProccesor((string)ComputeDistributedRepository(37602));
                            exceptionProcess++;
                            break;
                        }
                    case '\u00D1':
                        {
                            ValidateProccesor((string)ComputeDistributedRepository(58828));
                            exceptionProcess++;
                            break;
                        }
                    case '\u0160':
                        {
                            ValidateProccesor((string)ComputeDistributedRepository(42818));
                            exceptionProcess++;
                            break;
                        }
                    default:
                        {
                            // Characters that PushDistributedRepository accepts go to
                            // ReflectRecord, which moves the cursor itself. Any other character is
                            // skipped by one position and emits nothing.
                            if (PushDistributedRepository(SetRecord(exceptionProcess)))
                                ReflectRecord();
                            else
                                exceptionProcess++;

                            break;
                        }
                }
            }

            // Either buffer may exceed consumerProcess by the end of the final iteration, so each
            // is cut back to that length.
            if (LogoutDistributedRepository(_RoleProcess) > consumerProcess)
                SelectDistributedRepository(_RoleProcess, consumerProcess);

            if (LogoutDistributedRepository(m_TestsProcess) > consumerProcess)
                SelectDistributedRepository(m_TestsProcess, consumerProcess);

            // When both buffers hold equal text, the second is reset to length zero, leaving only
            // the first.
            if (FillDistributedRepository(_RoleProcess.ToString(), m_TestsProcess.ToString()))
                SelectDistributedRepository(m_TestsProcess, 0);
        }

        /// <summary>
        /// The 92294 string is emitted unconditionally at index 0. Elsewhere it is emitted only
        /// when classProcess is set, and then only after the 'E', NewRecord and PopRecord cases
        /// have been ruled out. If classProcess is clear at a non-zero index, nothing is emitted
        /// and only the cursor moves.
        /// </summary>
        private void ReflectRecord()
        {
            if (exceptionProcess == 0)
            {
                ValidateProccesor((string)ComputeDistributedRepository(92294));
            }
            else if (classProcess)
            {
                if (SetRecord(exceptionProcess) == 'E')
                {
                    PostRecord();
                }
                else if (NewRecord())
                {
                    // Returns without running the cursor logic below, so the position stays
                    // wherever NewRecord left it.
                    return;
                }
                else if (PopRecord())
                {
                    exceptionProcess++;
                    return;
                }
                else
                {
                    ValidateProccesor((string)ComputeDistributedRepository(92294));
                }
            }

            // The cursor advances either by one, when the 4-character span starting one position
            // back matches, or to whatever OrderRecord returns. The RevertProccesor check two
            // positions back takes precedence over the span test.
            if (RevertProccesor(exceptionProcess - 2))
                exceptionProcess = OrderRecord(exceptionProcess);
            else if (AwakeRecord(exceptionProcess - 1, 4, (string)ComputeDistributedRepository(92300), (string)ComputeDistributedRepository(92312), (string)ComputeDistributedRepository(92324), string.Empty))
                exceptionProcess++;
            else
                exceptionProcess = OrderRecord(exceptionProcess);
        }

        /// <summary>
        /// The 'O' tests all begin two positions before the cursor. The 6-character candidate
        /// excludes a match before the 4- and 5-character ones are tried.
        /// </summary>
        private bool PopRecord()
        {
            if (SetRecord(exceptionProcess) == 'O' && !AwakeRecord(exceptionProcess - 2, 6, (string)ComputeDistributedRepository(92450), string.Empty))
            {
                if (AwakeRecord(exceptionProcess - 2, 4, (string)ComputeDistributedRepository(92466), string.Empty))
                    return true;

                if (AwakeRecord(exceptionProcess - 2, 5, (string)ComputeDistributedRepository(92478), string.Empty))
                    return true;
            }

            // The last test applies only at cursor 3. There exceptionProcess-3 is 0, so it checks
            // a 9-character prefix of the input.
            if (exceptionProcess != 3)
                return false;

            return AwakeRecord(exceptionProcess - 3, 9, (string)ComputeDistributedRepository(92492), string.Empty);
        }

        /// <summary>
        /// Returns true for a set of positions at or near the end of the input, and always returns
        /// false when ResolveRecord holds.
        /// </summary>
        private bool CalcRecord()
        {
            if (ResolveRecord())
                return false;

            if (exceptionProcess == _TaskProcess)
                return true;

            // This case applies only when the cursor is at the second-to-last index, past index 1,
            // and the last character matches. For messageProcess 6, for example, _TaskProcess is 5
            // and the cursor must be 4. Any matching span before the cursor or any listed prefix
            // cancels it.
            if (AwakeRecord(_TaskProcess, 1, (string)ComputeDistributedRepository(42812), (string)ComputeDistributedRepository(71532), string.Empty)
                && exceptionProcess > 1
                && exceptionProcess + 1 == _TaskProcess)
            {
                if (!AwakeRecord(exceptionProcess - 1, 3, (string)ComputeDistributedRepository(92514), (string)ComputeDistributedRepository(92524), (string)ComputeDistributedRepository(92534), string.Empty)
                    && !AwakeRecord(0, 9, (string)ComputeDistributedRepository(92544), (string)ComputeDistributedRepository(92566), string.Empty)
                    && !AwakeRecord(0, 8, (string)ComputeDistributedRepository(92588), (string)ComputeDistributedRepository(92608), (string)ComputeDistributedRepository(92628), string.Empty)
                    && !AwakeRecord(0, 7, (string)ComputeDistributedRepository(92648), string.Empty)
                    && !AwakeRecord(0, 6, (string)ComputeDistributedRepository(92666),
                        (string)ComputeDistributedRepository(92682),
                        (string)ComputeDistributedRepository(92698),
                        (string)ComputeDistributedRepository(92714),
                        (string)ComputeDistributedRepository(92730),
                        (string)ComputeDistributedRepository(92746),
                        (string)ComputeDistributedRepository(92762), string.Empty)
                    && !AwakeRecord(0, 5, (string)ComputeDistributedRepository(92778), (string)ComputeDistributedRepository(92792), (string)ComputeDistributedRepository(92806), (string)ComputeDistributedRepository(92820), string.Empty)
                    && !AwakeRecord(0, 4, (string)ComputeDistributedRepository(92834), (string)ComputeDistributedRepository(92846), string.Empty))
                    return true;
            }

            // A 4-character span after the cursor with cursor+4 equal to _TaskProcess ends exactly
            // at the last character. For example, cursor 2 with a last index of 6 covers indices 3
            // to 6.
            if (AwakeRecord(exceptionProcess + 1, 4, (string)ComputeDistributedRepository(92858),
                (string)ComputeDistributedRepository(92870),
                string.Empty)
                && exceptionProcess + 4 == _TaskProcess)
                return true;

            // Likewise, the 2-character span must end on the last character. The result is then
            // vetoed only by the 6-character prefix test.
            if (!AwakeRecord(exceptionProcess + 1, 2, (string)ComputeDistributedRepository(92882), string.Empty))
                return false;

            if (exceptionProcess + 2 != _TaskProcess)
                return false;

            return !AwakeRecord(0, 6, (string)ComputeDistributedRepository(92890), string.Empty);
        }

        /// <summary>
        /// PostRecord handles the 'E' case for ReflectRecord. The first tests are whole-input
        /// matches, where prefix length equals messageProcess, and cursor-5 prefix matches. Each
        /// writes a fixed result and returns early, which skips the flag reset at the end.
        /// </summary>
        private void PostRecord()
        {
            if (AwakeRecord(0, 4, (string)ComputeDistributedRepository(92336), (string)ComputeDistributedRepository(92348), (string)ComputeDistributedRepository(92360), string.Empty)
                && messageProcess == 4)
            {
                // An empty string is passed as the first argument and the 92294 string as the
                // second. The branch at 310 passes them the other way round.
                ChangeProccesor(string.Empty, (string)ComputeDistributedRepository(92294));
                return;
            }

            if (AwakeRecord(0, 5, (string)ComputeDistributedRepository(92372), string.Empty) && messageProcess == 5)
            {
                ChangeProccesor(string.Empty, (string)ComputeDistributedRepository(92294));
                return;
            }

            if (exceptionProcess == 5 && AwakeRecord(0, 6, (string)ComputeDistributedRepository(92386), string.Empty))
            {
                ChangeProccesor(string.Empty, (string)ComputeDistributedRepository(92294));
                return;
            }

            if (AwakeRecord(0, 4, (string)ComputeDistributedRepository(92402), string.Empty) && messageProcess == 4)
            {
                ChangeProccesor((string)ComputeDistributedRepository(92294), string.Empty);
                return;
            }

            // At cursor 5 this 7-character prefix extends one position past the cursor. The cursor
            // advances by 2 here, and ReflectRecord then moves it further.
            if (exceptionProcess == 5 && AwakeRecord(0, 7, (string)ComputeDistributedRepository(92414), (string)ComputeDistributedRepository(92432), string.Empty))
            {
                StartProccesor((string)ComputeDistributedRepository(71532), (string)ComputeDistributedRepository(28444), (string)ComputeDistributedRepository(42824), (string)ComputeDistributedRepository(67618));
                exceptionProcess += 2;
                return;
            }

            // When any of the three conditions holds, emission additionally requires PrintRecord.
            // Otherwise the 92294 string is emitted directly.
            if (CalcRecord() || _RepositoryProcess || ConnectRecord())
            {
                if (PrintRecord())
                    ValidateProccesor((string)ComputeDistributedRepository(92294));
            }
            else
            {
                ValidateProccesor((string)ComputeDistributedRepository(92294));
            }

            // Clearing here keeps a flag set during this character from carrying into the next
            // call on this path. The early returns above leave it as it was.
            _RepositoryProcess = false;
        }
    }
}
