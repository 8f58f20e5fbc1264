/*
 * Decides how the current position is handled by running pattern checks, each a bool method of
 * this partial class that returns true once it has handled the position. DefineRecord calls
 * RegisterRecord, PublishRecord, ExcludeRecord, SearchRecord and further handlers in a fixed order
 * and stops at the first true result. SearchRecord runs a second chain of its own. The checks call
 * AwakeRecord with a start derived from the shared field exceptionProcess, a length and candidate
 * strings, then call ValidateProccesor, ChangeProccesor or SetupRecord and often move
 * exceptionProcess forward. In each method an integer c and a switch pick the next labelled block.
 */
using System.Runtime.CompilerServices;
namespace MyFamilyTree.Identifiers
{
    internal partial class Metaphone3Encoder
    {
        /// <summary>
        /// Returns true after calling ValidateProccesor and adding 2 to exceptionProcess when a
        /// check matches, else false. The checks run in this order: length 4 at exceptionProcess -
        /// 2 (p), length 5 at the same start (g), length 6 (l), then length 5 at exceptionProcess -
        /// 3 (n). Results of TestDistributedRepository and ConnectDistributedRepository can reroute
        /// this order. NoInlining stops the JIT from inlining this method into its callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        bool PrepareRecord()
        {
            // c names the next block for the switch at label a. Starting at 5 sends control to p
            // whether or not TestDistributedRepository returns true, because p also follows
            // directly.
            int c = 5;
            if (!TestDistributedRepository())
                goto a;
            // Every candidate array in this file ends with string.Empty as its last element. Keep
            // that form when a list is edited.
            p:
            if (AwakeRecord(exceptionProcess - 2, 4, new string[] {
                (string)ComputeDistributedRepository(96996),
                string.Empty
            }))
                goto i;
            // On a miss at p, a true TestDistributedRepository sends control through m, which sets
            // c to 2 and reaches i, so the method succeeds without the later checks. Otherwise c =
            // 7 leads to g.
            ConnectDistributedRepository();
            if (TestDistributedRepository())
                goto m;
            c = 7;
            goto a;
            l:
            if (AwakeRecord(exceptionProcess - 2, 6, new string[] {
                (string)ComputeDistributedRepository(97022),
                string.Empty
            }))
                goto i;
            // A true ConnectDistributedRepository sets c to 0 and sends control to the last check
            // at n. A false one falls straight into g and repeats the length-5 check.
            c = 0;
            if (ConnectDistributedRepository())
                goto a;
            g:
            if (!AwakeRecord(exceptionProcess - 2, 5, new string[] {
                (string)ComputeDistributedRepository(97008),
                string.Empty
            })) {
                c = 3;
                goto a;
            }
            // Shared success path. c = 6 routes to j, which adds 2 to exceptionProcess, and c = 8
            // then routes to b and returns true. Example: a match at p with exceptionProcess 10
            // leaves it at 12. 0 == 0 is always true, so the jump below always happens.
            i:
            ValidateProccesor((string)ComputeDistributedRepository(42824));
            c = 6;
            if (0 == 0)
                goto a;
            j:
            exceptionProcess += 2;
            c = 8;
            goto a;
            // Last check. A miss here is the only route to false, through o. A match goes via k to
            // i.
            n:
            if (!AwakeRecord(exceptionProcess - 3, 5, new string[] {
                (string)ComputeDistributedRepository(97038),
                string.Empty
            })) {
                goto o;
            }
            goto k;
            // Case 4 breaks out of the switch and falls into k, which jumps to i. Cases 1 and 7
            // both lead to g.
            a:
            switch (c) {
                case 0:
                    goto n;
                case 1:
                    goto g;
                case 2:
                    goto i;
                case 3:
                    goto l;
                case 4:
                    break;
                case 5:
                    goto p;
                case 6:
                    goto j;
                case 7:
                    goto g;
                case 8:
                    goto b;
            }
            k:
            goto i;
            m:
            c = 2;
            goto a;
            b:
            return true;
            o:
            return false;
        }
        /// <summary>
        /// Tries the handlers in a fixed order and returns as soon as one reports true:
        /// RegisterRecord, PublishRecord, ExcludeRecord, SearchRecord, CalculateRecord,
        /// CollectRecord, ReadRecord, InstantiateRecord, CallRecord, PushRecord, then InsertRecord.
        /// The order is carried by the c values 4, 0, 15, 6, 19, 9, 16, 3, 10, 8, 13. Inserting a
        /// handler therefore means giving it a c value and updating both the assignment and the
        /// switch. Each true result jumps to l and returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void DefineRecord()
        {
            int c = 4;
            // 0 == 0 is always true, so the method always starts at the switch with c = 4, which
            // calls RegisterRecord.
            if (0 == 0)
                goto d;
            x:
            if (SearchRecord())
                goto l;
            c = 19;
            goto d;
            p:
            if (PushRecord())
                goto l;
            c = 13;
            goto d;
            h:
            if (InstantiateRecord())
                goto l;
            c = 10;
            if (0 == 0)
                goto d;
            g:
            return;
            j:
            exceptionProcess++;
            c = 24;
            if (1 != 0)
                goto d;
            f:
            return;
            // Length-1 check at exceptionProcess + 1 against three candidates. A miss adds 1 to
            // exceptionProcess at j and returns through case 24 and t. A match sets c = 12 and
            // continues at k.
            q:
            if (!AwakeRecord(exceptionProcess + 1, 1, new string[] {
                (string)ComputeDistributedRepository(97052),
                (string)ComputeDistributedRepository(42792),
                (string)ComputeDistributedRepository(97064),
                string.Empty
            })) {
                goto j;
            }
            c = 12;
            goto d;
            // A length-2 match at exceptionProcess + 1 adds 1 through j and returns. A miss sets c
            // = 20, whose case adds 2 and moves to case 14, so the checks there see the new
            // position.
            k:
            if (AwakeRecord(exceptionProcess + 1, 2, new string[] {
                (string)ComputeDistributedRepository(24268),
                (string)ComputeDistributedRepository(97094),
                string.Empty
            }))
                goto j;
            c = 20;
            goto d;
            l:
            return;
            // Reached when InsertRecord returns false. A length-1 match at exceptionProcess - 1
            // against four candidates goes straight to n. A miss passes through s, which calls
            // ValidateProccesor first and then sets c = 23 to reach n.
            b:
            if (AwakeRecord(exceptionProcess - 1, 1, new string[] {
                (string)ComputeDistributedRepository(97052),
                (string)ComputeDistributedRepository(42792),
                (string)ComputeDistributedRepository(97058),
                (string)ComputeDistributedRepository(97064),
                string.Empty
            }))
                goto n;
            goto s;
            // Any c value without its own case is rewritten to 22, which leads to s.
            d:
            switch (c) {
                case 6:
                    goto x;
                case 8:
                    goto p;
                case 3:
                    goto h;
                case 7:
                    goto g;
                case 18:
                    goto f;
                case 12:
                    goto k;
                case 2:
                    goto l;
                case 11:
                    goto l;
                default:
                    c = 22;
                    goto d;
                case 0:
                    if (PublishRecord())
                        goto l;
                    c = 15;
                    goto d;
                case 9:
                    break;
                case 15:
                    goto r;
                case 14:
                    // Runs after k missed and exceptionProcess moved by 2. A length-1 miss at the
                    // new exceptionProcess ends the method at t. A match goes to case 1, which
                    // ends at t on a length-2 match at exceptionProcess + 1. Otherwise case 1 adds
                    // 1 through u before returning via v and g.
                    if (!AwakeRecord(exceptionProcess, 1, new string[] {
                        (string)ComputeDistributedRepository(97052),
                        (string)ComputeDistributedRepository(42792),
                        (string)ComputeDistributedRepository(97064),
                        string.Empty
                    })) {
                        goto t;
                    }
                    c = 1;
                    goto d;
                case 4:
                    if (RegisterRecord())
                        goto l;
                    c = 0;
                    goto d;
                case 19:
                    if (CalculateRecord())
                        goto l;
                    c = 9;
                    goto d;
                case 10:
                    if (CallRecord())
                        goto l;
                    c = 8;
                    goto d;
                case 20:
                    exceptionProcess += 2;
                    c = 14;
                    goto d;
                case 23:
                    goto n;
                case 13:
                    // InsertRecord is the last handler. When it returns true, a true
                    // ConnectDistributedRepository reaches l through c = 2. A false one reaches g
                    // through e and c = 7. Both routes return. When InsertRecord returns false,
                    // the fallback at b runs.
                    if (!InsertRecord()) {
                        goto b;
                    }
                    if (!ConnectDistributedRepository()) {
                        goto e;
                    }
                    c = 2;
                    goto d;
                case 17:
                    goto u;
                case 21:
                    goto v;
                case 1:
                    if (AwakeRecord(exceptionProcess + 1, 2, new string[] {
                        (string)ComputeDistributedRepository(24268),
                        (string)ComputeDistributedRepository(97094),
                        string.Empty
                    })) {
                        goto t;
                    }
                    c = 17;
                    goto d;
                case 22:
                    goto s;
                case 5:
                    exceptionProcess += 2;
                    c = 18;
                    goto d;
                case 16:
                    goto a;
                case 24:
                    goto t;
            }
            // Reached when case 9 breaks out of the switch. CollectRecord runs here, then c = 16
            // leads to ReadRecord at a.
            if (CollectRecord())
                goto l;
            c = 16;
            if (1 != 0)
                goto d;
            r:
            if (ExcludeRecord())
                goto l;
            c = 6;
            goto d;
            // Length-2 check at exceptionProcess + 1 against three candidates. A match sets c = 5,
            // whose case adds 2 to exceptionProcess and returns through f; for example 4 becomes
            // 6. A miss goes to q.
            n:
            if (!AwakeRecord(exceptionProcess + 1, 2, new string[] {
                (string)ComputeDistributedRepository(97070),
                (string)ComputeDistributedRepository(97078),
                (string)ComputeDistributedRepository(97086),
                string.Empty
            })) {
                goto q;
            }
            c = 5;
            TestDistributedRepository();
            goto d;
            u:
            exceptionProcess++;
            v:
            goto g;
            e:
            c = 7;
            goto d;
            s:
            ValidateProccesor((string)ComputeDistributedRepository(42792));
            c = 23;
            goto d;
            // If ConnectDistributedRepository returns false after ReadRecord, control falls into
            // t. The method then returns without trying InstantiateRecord or the handlers after
            // it.
            a:
            if (ReadRecord())
                goto l;
            c = 3;
            if (ConnectDistributedRepository())
                goto d;
            t:
            return;
        }
        /// <summary>
        /// Acts only when exceptionProcess is 0; any other value returns false at once through t.
        /// At 0, a true ConnectDistributedRepository leads to a length-2 check at position 0
        /// against two candidates. A miss returns false, and a match adds 1 to exceptionProcess
        /// through r and o before returning true, so 0 becomes 1. A false
        /// ConnectDistributedRepository goes to p, which returns true and adds 1 only when
        /// TestDistributedRepository returns false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        bool RegisterRecord()
        {
            int c = 4;
            if (1 != 0)
                goto q;
            o:
            exceptionProcess++;
            c = 5;
            goto q;
            v:
            if (exceptionProcess != 0)
                goto t;
            TestDistributedRepository();
            if (!ConnectDistributedRepository())
                goto p;
            c = 0;
            goto q;
            n:
            if (!AwakeRecord(exceptionProcess, 2, new string[] {
                (string)ComputeDistributedRepository(72650),
                (string)ComputeDistributedRepository(26554),
                string.Empty
            }))
                goto t;
            goto r;
            q:
            switch (c) {
                case 0:
                    goto n;
                case 1:
                    goto n;
                case 2:
                    break;
                case 3:
                    goto o;
                case 4:
                    goto v;
                case 5:
                    goto s;
            }
            r:
            goto o;
            p:
            c = 3;
            if (!TestDistributedRepository())
                goto q;
            s:
            return true;
            t:
            return false;
        }
        /// <summary>
        /// Returns true after ValidateProccesor and SetupRecord(2, 1) when a check matches, and
        /// false only at the end of m. It starts at s when exceptionProcess is not 0. At 0 it
        /// starts at n, q or m, depending on TestDistributedRepository and
        /// ConnectDistributedRepository. The checks at s, n and m use a fixed start of 0 with
        /// lengths 8, 6 and 9. q starts at exceptionProcess itself with length 4. exceptionProcess
        /// is not changed here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        bool PublishRecord()
        {
            int c = 0;
            goto d;
            i:
            SetupRecord(2, 1);
            c = 9;
            goto d;
            // A miss at s falls through k to n, and a miss at n goes to m. The fixed-start checks
            // therefore run in the order length 8, 6, 9.
            s:
            if (AwakeRecord(0, 8, new string[] {
                (string)ComputeDistributedRepository(97138),
                (string)ComputeDistributedRepository(97158),
                (string)ComputeDistributedRepository(97178),
                string.Empty
            }))
                goto j;
            k:
            goto n;
            l:
            c = 8;
            goto d;
            // On a miss, a false TestDistributedRepository sends control via c = 6 to s. A true
            // one falls into j and succeeds anyway.
            q:
            if (!AwakeRecord(exceptionProcess, 4, new string[] {
                (string)ComputeDistributedRepository(97102),
                (string)ComputeDistributedRepository(97114),
                (string)ComputeDistributedRepository(97126),
                string.Empty
            })) {
                c = 6;
                if (!TestDistributedRepository())
                    goto d;
            }
            // c = 5 and then c = 9 fix the order: ValidateProccesor, then SetupRecord(2, 1), then
            // return true.
            j:
            ValidateProccesor((string)ComputeDistributedRepository(42812));
            c = 5;
            goto d;
            n:
            if (AwakeRecord(0, 6, new string[] {
                (string)ComputeDistributedRepository(97198),
                string.Empty
            }))
                goto j;
            goto m;
            d:
            switch (c) {
                case 5:
                    goto i;
                case 6:
                    goto s;
                case 3:
                    goto k;
                case 1:
                    goto q;
                case 7:
                    goto q;
                case 4:
                    goto j;
                case 8:
                    goto n;
                // c values without a case become 2 and lead to m.
                default:
                    c = 2;
                    goto d;
                case 0:
                    break;
                case 2:
                    goto m;
                case 9:
                    return true;
            }
            if (exceptionProcess != 0)
                goto s;
            if (TestDistributedRepository())
                goto l;
            c = 7;
            if (ConnectDistributedRepository())
                goto d;
            // A match sets c = 4 to reach j. The result of TestDistributedRepository is not used.
            m:
            if (AwakeRecord(0, 9, new string[] {
                (string)ComputeDistributedRepository(96450),
                (string)ComputeDistributedRepository(97214),
                string.Empty
            })) {
                c = 4;
                TestDistributedRepository();
                goto d;
            }
            return false;
        }
        /// <summary>
        /// Returns true through s, which calls ValidateProccesor and then SetupRecord(3, 1), and
        /// false only at x. The usual order starts with a length-4 check at exceptionProcess (y). A
        /// match there calls RevertProccesor(exceptionProcess + 4); a miss goes to the length-5
        /// check at e. Then come a length-8 check at start 0 (o) and a length-6 check at start 0
        /// (d). exceptionProcess is not changed here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        bool ExcludeRecord()
        {
            TestDistributedRepository();
            // If ConnectDistributedRepository returns false, z sets c = 1 and control starts at m,
            // skipping the check at y.
            if (!ConnectDistributedRepository()) {
                goto z;
            }
            int c = 8;
            goto b;
            y:
            if (!AwakeRecord(exceptionProcess, 4, new string[] {
                (string)ComputeDistributedRepository(97236),
                string.Empty
            }))
                goto e;
            c = 9;
            goto b;
            m:
            if (exceptionProcess + 3 == _TaskProcess)
                goto s;
            c = 5;
            goto b;
            // Last check. A miss returns false through x, and a match reaches s via c = 3.
            d:
            if (!AwakeRecord(0, 6, new string[] {
                (string)ComputeDistributedRepository(97316),
                string.Empty
            }))
                goto x;
            c = 3;
            if (0 == 0)
                goto b;
            e:
            if (AwakeRecord(exceptionProcess, 5, new string[] {
                (string)ComputeDistributedRepository(97248),
                (string)ComputeDistributedRepository(97262),
                string.Empty
            }))
                goto s;
            c = 7;
            goto b;
            o:
            if (AwakeRecord(0, 8, new string[] {
                (string)ComputeDistributedRepository(97276),
                (string)ComputeDistributedRepository(97296),
                string.Empty
            }))
                goto s;
            goto d;
            b:
            switch (c) {
                case 0:
                    goto y;
                case 8:
                    goto y;
                case 1:
                    goto m;
                case 6:
                    goto d;
                case 5:
                    goto e;
                case 7:
                    goto o;
                // c values without a case become 6 and go to d.
                default:
                    c = 6;
                    goto b;
                case 4:
                    SetupRecord(3, 1);
                    c = 10;
                    goto b;
                case 9:
                    break;
                case 2:
                    goto h;
                case 3:
                    goto s;
                case 10:
                    return true;
            }
            // Reached only after the check at y matched (c = 9). A false result continues through
            // h to the comparison at m.
            if (RevertProccesor(exceptionProcess + 4))
                goto s;
            h:
            goto m;
            z:
            c = 1;
            goto b;
            s:
            ValidateProccesor((string)ComputeDistributedRepository(42812));
            c = 4;
            goto b;
            x:
            return false;
        }
        /// <summary>
        /// Returns false only when the length-2 check at exceptionProcess in block B misses; after
        /// that every route returns true. It then tries SortRecord, ManageRecord, GetRecord,
        /// FillRecord, CustomizeRecord, VerifyRecord, FlushRecord, RemoveRecord and CancelRecord in
        /// turn, stopping at the first true result. If all of them return false, a fallback at j
        /// calls ValidateProccesor or ChangeProccesor, and U adds 2 to exceptionProcess before
        /// returning true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        bool SearchRecord()
        {
            int c = 18;
            goto H;
            S:
            if (FlushRecord())
                goto l;
            c = 2;
            goto H;
            O:
            if (!AwakeRecord(0, 2, new string[] {
                (string)ComputeDistributedRepository(97332),
                string.Empty
            }))
                goto K;
            c = 9;
            goto H;
            D:
            if (VerifyRecord())
                goto l;
            c = 8;
            goto H;
            z:
            if (GetRecord())
                goto l;
            o:
            goto F;
            r:
            c = 14;
            if (1 != 0)
                goto H;
            G:
            if (CustomizeRecord())
                goto l;
            c = 17;
            goto H;
            q:
            if (!CancelRecord()) {
                goto j;
            }
            c = 5;
            goto H;
            // When TestDistributedRepository returns true after ManageRecord, r sends control to
            // FillRecord at F, skipping GetRecord.
            m:
            if (ManageRecord())
                goto l;
            if (TestDistributedRepository())
                goto r;
            c = 7;
            TestDistributedRepository();
            goto H;
            J:
            if (exceptionProcess != 1)
                goto K;
            c = 0;
            goto H;
            N:
            goto U;
            X:
            ValidateProccesor((string)ComputeDistributedRepository(42818));
            c = 16;
            goto H;
            L:
            if (RemoveRecord()) {
                goto l;
            }
            // A false RemoveRecord leads to CancelRecord at q. A true CancelRecord sets c = 5,
            // whose case breaks into l and returns true without moving exceptionProcess.
            goto q;
            H:
            switch (c) {
                case 8:
                    goto S;
                case 6:
                    goto O;
                case 17:
                    goto D;
                case 3:
                    goto z;
                case 7:
                    goto z;
                case 4:
                    goto o;
                case 11:
                    goto G;
                case 10:
                    goto q;
                case 15:
                    goto m;
                case 9:
                    goto J;
                case 12:
                    goto N;
                case 2:
                    goto L;
                // c values without a case become 10 and reach CancelRecord.
                default:
                    c = 10;
                    goto H;
                case 5:
                    break;
                case 1:
                    goto U;
                case 0:
                    ValidateProccesor((string)ComputeDistributedRepository(42792));
                    c = 1;
                    goto H;
                case 14:
                    goto F;
                case 13:
                    goto Q;
                case 16:
                    goto U;
                case 18:
                    goto B;
                case 19:
                    goto T;
            }
            l:
            return true;
            // Fallback when every handler returned false. With exceptionProcess at 0 or below it
            // calls ValidateProccesor at X. Otherwise a length-2 check at start 0 decides: a miss
            // calls ChangeProccesor at K. A match calls ValidateProccesor in case 0 when
            // exceptionProcess is exactly 1, and goes to K otherwise. All routes then add 2 at U.
            // Example: exceptionProcess 5 with a match at O fails the equality at J, so it ends at
            // K and becomes 7.
            j:
            if (exceptionProcess <= 0) {
                goto X;
            }
            c = 6;
            goto H;
            K:
            ChangeProccesor((string)ComputeDistributedRepository(42818), (string)ComputeDistributedRepository(42792));
            c = 12;
            goto H;
            F:
            if (FillRecord())
                goto l;
            c = 11;
            if (0 == 0)
                goto H;
            Q:
            if (SortRecord())
                goto l;
            c = 15;
            goto H;
            U:
            exceptionProcess += 2;
            c = 19;
            goto H;
            B:
            if (!AwakeRecord(exceptionProcess, 2, new string[] {
                (string)ComputeDistributedRepository(67658),
                string.Empty
            }))
                goto k;
            c = 13;
            if (0 == 0)
                goto H;
            T:
            return true;
            k:
            return false;
        }
        /// <summary>
        /// Succeeds only after a length-2 match at exceptionProcess + 2 (block h), and otherwise
        /// returns false at o. When ConnectDistributedRepository returns true, it first requires
        /// exceptionProcess above 0. After the match, a length-7 check at start 0 chooses the next
        /// step. A match calls ValidateProccesor at f. A miss runs the length-1 check at b, which
        /// calls ValidateProccesor with a different string only on its own miss. Every success ends
        /// with SetupRecord(4, 2) and true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        bool SortRecord()
        {
            TestDistributedRepository();
            if (!ConnectDistributedRepository()) {
                goto a;
            }
            int c = 3;
            if (1 != 0)
                goto g;
            // c = 9 makes the switch return true. If TestDistributedRepository returns true
            // instead, control falls into m and comes back to n.
            n:
            SetupRecord(4, 2);
            c = 9;
            if (!TestDistributedRepository())
                goto g;
            m:
            goto n;
            b:
            if (AwakeRecord(exceptionProcess - 1, 1, new string[] {
                (string)ComputeDistributedRepository(97052),
                (string)ComputeDistributedRepository(42792),
                (string)ComputeDistributedRepository(97058),
                (string)ComputeDistributedRepository(97064),
                string.Empty
            })) {
                goto n;
            }
            c = 7;
            goto g;
            f:
            ValidateProccesor((string)ComputeDistributedRepository(42818));
            goto m;
            g:
            switch (c) {
                case 6:
                    goto n;
                case 8:
                    goto m;
                case 2:
                    goto f;
                // c values without a case become 8 and go through m to n.
                default:
                    c = 8;
                    goto g;
                case 7:
                    ValidateProccesor((string)ComputeDistributedRepository(42792));
                    c = 6;
                    goto g;
                case 0:
                    break;
                case 3:
                    break;
                case 1:
                    goto e;
                case 4:
                    goto h;
                case 5:
                    if (!AwakeRecord(0, 7, new string[] {
                        (string)ComputeDistributedRepository(97348),
                        string.Empty
                    }))
                        goto b;
                    c = 2;
                    goto g;
                case 9:
                    return true;
            }
            if (exceptionProcess <= 0)
                goto o;
            e:
            goto h;
            a:
            c = 4;
            if (1 != 0)
                goto g;
            h:
            if (AwakeRecord(exceptionProcess + 2, 2, new string[] {
                (string)ComputeDistributedRepository(97340),
                string.Empty
            })) {
                c = 5;
                goto g;
            }
            o:
            return false;
        }
        /// <summary>
        /// Returns true after SetupRecord(3, 2), sometimes preceded by ValidateProccesor at n, and
        /// false only at q. When exceptionProcess is not 0, it goes straight to a length-7 check at
        /// exceptionProcess - 3 (s). At 0, a false ConnectDistributedRepository succeeds at once
        /// through o and t. Otherwise it checks exceptionProcess + 2 with lengths 3, 4, 5, 6 and 7
        /// in that order (w, v, the switch tail, l, u) before falling back to s. exceptionProcess
        /// is not changed here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        bool ManageRecord()
        {
            int c = 7;
            if (0 == 0)
                goto d;
            n:
            ValidateProccesor((string)ComputeDistributedRepository(42836));
            m:
            goto t;
            o:
            c = 0;
            goto d;
            s:
            if (!AwakeRecord(exceptionProcess - 3, 7, new string[] {
                (string)ComputeDistributedRepository(97592),
                string.Empty
            }))
                goto q;
            c = 6;
            goto d;
            w:
            if (AwakeRecord(exceptionProcess + 2, 3, new string[] {
                (string)ComputeDistributedRepository(97366),
                (string)ComputeDistributedRepository(97376),
                (string)ComputeDistributedRepository(97386),
                string.Empty
            }))
                goto n;
            c = 9;
            goto d;
            t:
            SetupRecord(3, 2);
            c = 11;
            goto d;
            r:
            if (exceptionProcess != 0)
                goto s;
            TestDistributedRepository();
            if (!ConnectDistributedRepository()) {
                goto o;
            }
            c = 4;
            goto d;
            v:
            if (AwakeRecord(exceptionProcess + 2, 4, new string[] {
                (string)ComputeDistributedRepository(97396),
                (string)ComputeDistributedRepository(97408),
                string.Empty
            }))
                goto n;
            c = 2;
            goto d;
            u:
            if (AwakeRecord(exceptionProcess + 2, 7, new string[] {
                (string)ComputeDistributedRepository(97538),
                (string)ComputeDistributedRepository(97556),
                (string)ComputeDistributedRepository(97574),
                string.Empty
            }))
                goto n;
            // On a miss at u, a false TestDistributedRepository sends control to s through c = 3.
            // A true one falls into l again.
            c = 3;
            if (!TestDistributedRepository())
                goto d;
            l:
            if (AwakeRecord(exceptionProcess + 2, 6, new string[] {
                (string)ComputeDistributedRepository(97490),
                (string)ComputeDistributedRepository(97506),
                (string)ComputeDistributedRepository(97522),
                string.Empty
            }))
                goto n;
            goto u;
            d:
            while (true) {
                switch (c) {
                    case 0:
                        goto t;
                    case 1:
                        goto w;
                    case 2:
                        break;
                    case 3:
                        goto s;
                    case 4:
                        goto w;
                    case 5:
                        goto l;
                    case 6:
                        goto n;
                    case 7:
                        goto r;
                    case 8:
                        goto m;
                    case 9:
                        goto v;
                    case 10:
                        goto u;
                    case 11:
                        goto y;
                    // c values without a case become 10 and go to u.
                    default:
                        c = 10;
                        continue;
                }
                if (AwakeRecord(exceptionProcess + 2, 5, new string[] {
                    (string)ComputeDistributedRepository(97420),
                    (string)ComputeDistributedRepository(97434),
                    (string)ComputeDistributedRepository(97448),
                    (string)ComputeDistributedRepository(97462),
                    (string)ComputeDistributedRepository(97476),
                    string.Empty
                }))
                    goto n;
                c = 5;
            }
            y:
            return true;
            q:
            return false;
        }
        /// <summary>
        /// A match reaches o, which adds 2 to exceptionProcess and returns true when
        /// ConnectDistributedRepository also returns true. The checks run as length 7 at
        /// exceptionProcess - 2, then length 5 at the same start (p), then length 8 at start 0 (n,
        /// then f), then length 6 at exceptionProcess - 3 (i). A miss at i returns false. A match
        /// at i succeeds only if the following length-7 check at exceptionProcess - 3 misses.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        bool GetRecord()
        {
            int c = 7;
            goto g;
            i:
            if (!AwakeRecord(exceptionProcess - 3, 6, new string[] {
                (string)ComputeDistributedRepository(97682),
                string.Empty
            }))
                goto x;
            c = 0;
            if (ConnectDistributedRepository())
                goto g;
            f:
            if (AwakeRecord(0, 8, new string[] {
                (string)ComputeDistributedRepository(97662),
                string.Empty
            }))
                goto o;
            goto i;
            g:
            switch (c) {
                case 6:
                    goto i;
                case 1:
                    goto f;
                case 7:
                    break;
                case 2:
                    goto n;
                case 8:
                    goto n;
                case 3:
                    goto k;
                case 5:
                    goto o;
                case 4:
                    goto p;
                case 0:
                    // A match here rejects the position and returns false through x. A miss sets c
                    // = 5 and succeeds at o.
                    if (AwakeRecord(exceptionProcess - 3, 7, new string[] {
                        (string)ComputeDistributedRepository(97698),
                        string.Empty
                    }))
                        goto x;
                    c = 5;
                    goto g;
                case 9:
                    return true;
                // c values without a case become 6 and go to i.
                default:
                    c = 6;
                    if (0 == 0)
                        goto g;
                    break;
            }
            if (AwakeRecord(exceptionProcess - 2, 7, new string[] {
                (string)ComputeDistributedRepository(97610),
                string.Empty
            }))
                goto o;
            c = 4;
            goto g;
            n:
            if (AwakeRecord(0, 8, new string[] {
                (string)ComputeDistributedRepository(97642),
                string.Empty
            }))
                goto o;
            k:
            goto f;
            h:
            c = 1;
            goto g;
            // Example: a match with exceptionProcess 6 leaves it at 8. Because p follows o, a
            // false ConnectDistributedRepository reruns the check at p against the new position.
            o:
            exceptionProcess += 2;
            c = 9;
            if (ConnectDistributedRepository())
                goto g;
            p:
            if (AwakeRecord(exceptionProcess - 2, 5, new string[] {
                (string)ComputeDistributedRepository(97628),
                string.Empty
            }))
                goto o;
            // A false ConnectDistributedRepository goes through h to f, skipping the first
            // fixed-start check at n.
            if (!ConnectDistributedRepository())
                goto h;
            c = 8;
            goto g;
            x:
            return false;
        }
        /// <summary>
        /// Returns true after adding 2 to exceptionProcess at o, usually after ValidateProccesor at
        /// j, and returns false only at x. If TestDistributedRepository returns true on entry, it
        /// adds 2 and returns true at once. Otherwise it runs a chain of AwakeRecord checks with
        /// starts from exceptionProcess - 5 to exceptionProcess, plus one at start 0, and lengths 4
        /// to 8. It also compares exceptionProcess + 2 and + 3 with _TaskProcess. Most matches jump
        /// to j.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        bool CustomizeRecord()
        {
            int c = 17;
            if (!TestDistributedRepository())
                goto b;
            o:
            exceptionProcess += 2;
            c = 21;
            if (1 != 0)
                goto b;
            l:
            if (exceptionProcess + 3 == _TaskProcess)
                goto j;
            c = 5;
            if (1 != 0)
                goto b;
            f:
            if (!AwakeRecord(exceptionProcess - 1, 4, new string[] {
                (string)ComputeDistributedRepository(97874),
                string.Empty
            }))
                goto n;
            c = 3;
            if (1 != 0)
                goto b;
            // k is the only check whose miss leads to e. On a match, a false
            // ConnectDistributedRepository reaches o through a without calling ValidateProccesor,
            // and a true one goes on to w.
            k:
            if (!AwakeRecord(exceptionProcess - 3, 5, new string[] {
                (string)ComputeDistributedRepository(98022),
                string.Empty
            }))
                goto e;
            TestDistributedRepository();
            if (!ConnectDistributedRepository())
                goto a;
            c = 7;
            goto b;
            g:
            if (AwakeRecord(exceptionProcess - 1, 4, new string[] {
                (string)ComputeDistributedRepository(97814),
                (string)ComputeDistributedRepository(97826),
                string.Empty
            }))
                goto j;
            c = 20;
            goto b;
            n:
            if (AwakeRecord(exceptionProcess - 4, 6, new string[] {
                (string)ComputeDistributedRepository(97900),
                (string)ComputeDistributedRepository(97916),
                (string)ComputeDistributedRepository(97932),
                string.Empty
            }))
                goto j;
            goto h;
            b:
            switch (c) {
                case 10:
                    goto o;
                case 16:
                    goto l;
                case 5:
                    goto f;
                case 12:
                    goto k;
                case 9:
                    goto g;
                case 14:
                    goto n;
                case 17:
                    break;
                case 19:
                    goto p;
                case 2:
                    if (AwakeRecord(exceptionProcess - 5, 8, new string[] {
                        (string)ComputeDistributedRepository(98002),
                        string.Empty
                    }))
                        goto j;
                    c = 12;
                    goto b;
                case 6:
                    goto q;
                case 3:
                    goto r;
                case 11:
                    goto e;
                case 1:
                    goto s;
                case 13:
                    goto t;
                case 8:
                    goto j;
                case 18:
                    goto u;
                case 20:
                    goto v;
                case 7:
                    goto w;
                case 15:
                    goto w;
                case 4:
                    goto h;
                case 0:
                    if (AwakeRecord(exceptionProcess - 4, 8, new string[] {
                        (string)ComputeDistributedRepository(97982),
                        string.Empty
                    }))
                        goto j;
                    c = 2;
                    goto b;
                case 21:
                    return true;
                // c values without a case become 4 and go to h when ConnectDistributedRepository
                // returns true. Otherwise they break into the first check below.
                default:
                    c = 4;
                    if (ConnectDistributedRepository())
                        goto b;
                    break;
            }
            // First check: length 4 at exceptionProcess - 2 against seven candidates. A match goes
            // through c = 1 to s, and a miss goes to p.
            if (AwakeRecord(exceptionProcess - 2, 4, new string[] {
                (string)ComputeDistributedRepository(97716),
                (string)ComputeDistributedRepository(97728),
                (string)ComputeDistributedRepository(97740),
                (string)ComputeDistributedRepository(97752),
                (string)ComputeDistributedRepository(97764),
                (string)ComputeDistributedRepository(97776),
                (string)ComputeDistributedRepository(97788),
                string.Empty
            })) {
                c = 1;
                goto b;
            }
            // p and r go on to g or q only when exceptionProcess + 2 equals _TaskProcess. With
            // _TaskProcess 9, exceptionProcess must be 7. l tests exceptionProcess + 3 instead.
            p:
            if (exceptionProcess + 2 != _TaskProcess)
                goto v;
            c = 9;
            goto b;
            q:
            if (!AwakeRecord(exceptionProcess - 2, 5, new string[] {
                (string)ComputeDistributedRepository(97886),
                string.Empty
            }))
                goto j;
            c = 14;
            if (1 != 0)
                goto b;
            r:
            if (exceptionProcess + 2 != _TaskProcess)
                goto n;
            c = 6;
            goto b;
            // A length-6 miss at exceptionProcess - 2 here is the only route to false, at x.
            e:
            if (!AwakeRecord(exceptionProcess - 2, 6, new string[] {
                (string)ComputeDistributedRepository(98048),
                string.Empty
            }))
                goto x;
            c = 8;
            if (ConnectDistributedRepository())
                goto b;
            // s is also entered by falling through from e when e matched and
            // ConnectDistributedRepository returned false.
            s:
            if (!AwakeRecord(exceptionProcess - 3, 5, new string[] {
                (string)ComputeDistributedRepository(97800),
                string.Empty
            }))
                goto j;
            c = 19;
            goto b;
            // A match at t jumps to j. A miss runs case 0 (length 8 at exceptionProcess - 4), then
            // case 2 (length 8 at exceptionProcess - 5), then k. Each of these jumps to j on a
            // match.
            t:
            if (!AwakeRecord(0, 6, new string[] {
                (string)ComputeDistributedRepository(97966),
                string.Empty
            })) {
                c = 0;
                if (0 == 0)
                    goto b;
            }
            // Shared success path: ValidateProccesor, then u jumps to o, which adds 2 and returns
            // true.
            j:
            ValidateProccesor((string)ComputeDistributedRepository(42818));
            u:
            goto o;
            a:
            c = 10;
            goto b;
            v:
            if (!AwakeRecord(exceptionProcess, 4, new string[] {
                (string)ComputeDistributedRepository(97838),
                (string)ComputeDistributedRepository(97850),
                (string)ComputeDistributedRepository(97862),
                string.Empty
            }))
                goto f;
            c = 16;
            goto b;
            w:
            if (!AwakeRecord(exceptionProcess - 1, 4, new string[] {
                (string)ComputeDistributedRepository(98036),
                string.Empty
            }))
                goto j;
            c = 11;
            if (1 != 0)
                goto b;
            h:
            if (AwakeRecord(exceptionProcess - 5, 7, new string[] {
                (string)ComputeDistributedRepository(97948),
                string.Empty
            }))
                goto j;
            c = 13;
            goto b;
            x:
            return false;
        }
        /// <summary>
        /// Returns true after ChangeProccesor at h and adding 2 to exceptionProcess in case 3, and
        /// false only at y. It starts with SetDistributedRepository tests. When exceptionProcess is
        /// 1 it passes descriptorProcess itself. When exceptionProcess is above 3 it passes
        /// GetDistributedRepository(descriptorProcess, exceptionProcess - 1). Then come fixed-start
        /// checks of lengths 3, 4 and 5, and checks at exceptionProcess - 1, - 2, - 4 and - 5.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        bool VerifyRecord()
        {
            int c = 12;
            goto k;
            q:
            if (AwakeRecord(0, 5, new string[] {
                (string)ComputeDistributedRepository(92204),
                (string)ComputeDistributedRepository(98086),
                (string)ComputeDistributedRepository(98100),
                string.Empty
            }))
                goto h;
            goto l;
            k:
            switch (c) {
                case 9:
                    goto q;
                case 6:
                    goto w;
                case 7:
                    goto w;
                case 3:
                    exceptionProcess += 2;
                    c = 15;
                    goto k;
                case 14:
                    if (exceptionProcess <= 3)
                        goto w;
                    c = 1;
                    goto k;
                case 1:
                    goto d;
                case 5:
                    goto m;
                case 8:
                    goto h;
                case 13:
                    if (AwakeRecord(0, 4, new string[] {
                        (string)ComputeDistributedRepository(54602),
                        (string)ComputeDistributedRepository(98074),
                        string.Empty
                    }))
                        goto h;
                    c = 9;
                    goto k;
                case 12:
                    // With exceptionProcess 1, case 2 runs first, and a false result there moves
                    // to case 14, where 1 <= 3 sends control to w. With exceptionProcess 5, case
                    // 14 sends control to d.
                    if (exceptionProcess != 1)
                        goto case 14;
                    c = 2;
                    goto k;
                case 4:
                    if (AwakeRecord(exceptionProcess - 2, 7, new string[] {
                        (string)ComputeDistributedRepository(98126),
                        string.Empty
                    }))
                        goto h;
                    c = 5;
                    goto k;
                case 0:
                    if (AwakeRecord(0, 3, new string[] {
                        (string)ComputeDistributedRepository(98064),
                        string.Empty
                    }))
                        goto h;
                    c = 13;
                    goto k;
                case 2:
                    if (SetDistributedRepository(descriptorProcess, ComputeDistributedRepository(98036)))
                        goto h;
                    c = 14;
                    goto k;
                case 10:
                    goto a;
                case 11:
                    goto e;
                case 15:
                    return true;
            }
            // Reached after the length-5 check at q misses. A false ConnectDistributedRepository
            // reaches h through z and succeeds. A true one continues at w.
            l:
            TestDistributedRepository();
            if (!ConnectDistributedRepository()) {
                goto z;
            }
            c = 6;
            goto k;
            w:
            if (AwakeRecord(exceptionProcess - 1, 4, new string[] {
                (string)ComputeDistributedRepository(98114),
                string.Empty
            }))
                goto h;
            c = 4;
            goto k;
            // A false result goes to w. A true one starts the fixed-start checks at case 0 when
            // TestDistributedRepository returns false, or falls into m when it returns true.
            d:
            if (!SetDistributedRepository(GetDistributedRepository(descriptorProcess, exceptionProcess - 1), ComputeDistributedRepository(98036))) {
                goto w;
            }
            c = 0;
            if (!TestDistributedRepository()) {
                goto k;
            }
            // A miss at m moves via c = 10 to a, the last check, whose miss returns false at y. A
            // match at either check reaches h.
            m:
            if (!AwakeRecord(exceptionProcess - 4, 7, new string[] {
                (string)ComputeDistributedRepository(98144),
                string.Empty
            })) {
                c = 10;
                goto k;
            }
            // c = 3 runs the case that adds 2 to exceptionProcess, and its c = 15 then returns
            // true. Example: 7 becomes 9.
            h:
            ChangeProccesor((string)ComputeDistributedRepository(42792), (string)ComputeDistributedRepository(42818));
            c = 3;
            goto k;
            a:
            if (!AwakeRecord(exceptionProcess - 5, 7, new string[] {
                (string)ComputeDistributedRepository(98162),
                string.Empty
            }))
                goto y;
            e:
            goto h;
            z:
            c = 8;
            goto k;
            y:
            return false;
        }
    }
}
