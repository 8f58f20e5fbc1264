/*
 * Holds case handlers that examine the input around the shared cursor exceptionProcess. Each one
 * calls AwakeRecord with a position, a second number and a list of candidate strings ending in an
 * empty string, then writes output through ValidateProccesor or ChangeProccesor, or declines. Most
 * true paths also advance the cursor, either through SetupRecord or by adding to exceptionProcess
 * directly; the false paths in this file never change exceptionProcess. PublishObserver tries a
 * chain of handlers in a fixed order and, on some paths where none claims the position, writes a
 * fallback output itself. Results of ConnectDistributedRepository and TestDistributedRepository
 * steer many branches and loops, together with _TaskProcess and messageProcess.
 */
using System.Management;
using System.Printing;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Media.Animation;

namespace MyFamilyTree.Identifiers;

internal partial class Metaphone3Encoder
{
	/// <summary>
	/// The earliest check matches one or two places before the cursor and returns at once. The
	/// later checks choose between ChangeProccesor output with SetupRecord(3, 1) and
	/// ValidateProccesor output with SetupRecord(2, 1).
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private bool PrintObserver()
	{
		// Both lookbacks use the same second argument, so a match starting either two places or
		// one place before the cursor is enough.
		if (AwakeRecord(exceptionProcess - 2, 5, new string[] { (string)ComputeDistributedRepository(119042), string.Empty }) || AwakeRecord(exceptionProcess - 1, 5, new string[] { (string)ComputeDistributedRepository(119056), string.Empty }))
		{
			ValidateProccesor((string)ComputeDistributedRepository(42818));
			SetupRecord(3, 1);
			return true;
		}
		bool atJunction = false;
		bool checkCount = false;
		// An offset-0 match sets atJunction, and checkCount keeps the result of
		// ConnectDistributedRepository; both feed only the first test inside the loop below.
		if (AwakeRecord(0, 6, new string[] { (string)ComputeDistributedRepository(119070), (string)ComputeDistributedRepository(119086), (string)ComputeDistributedRepository(119102), (string)ComputeDistributedRepository(119118), string.Empty }))
		{
			atJunction = true;
			checkCount = ConnectDistributedRepository();
		}
		bool direct = false;
		// The loop exits with direct set when exceptionProcess + 2 equals _TaskProcess. It breaks
		// instead when the check at the cursor misses or TestDistributedRepository returns false.
		while (true)
		{
			// The junction part holds when checkCount is false or exceptionProcess is exactly 3,
			// unless the offset-0 check with 9 matches. The two lookbacks from five places back
			// are tested on every pass.
			if ((atJunction && (!checkCount || exceptionProcess == 3) && !AwakeRecord(0, 9, new string[] { (string)ComputeDistributedRepository(119134), string.Empty }))
				|| AwakeRecord(exceptionProcess - 5, 9, new string[] { (string)ComputeDistributedRepository(119156), string.Empty })
				|| AwakeRecord(exceptionProcess - 5, 8, new string[] { (string)ComputeDistributedRepository(119178), string.Empty }))
			{
				ChangeProccesor((string)ComputeDistributedRepository(42818), (string)ComputeDistributedRepository(42812));
				SetupRecord(3, 1);
				return true;
			}
			if (!AwakeRecord(exceptionProcess, 3, new string[] { (string)ComputeDistributedRepository(119198), string.Empty }))
			{
				break;
			}
			// Example: with exceptionProcess 4 and _TaskProcess 6, the loop stops with direct set,
			// so the rejection test below is skipped.
			if (exceptionProcess + 2 == _TaskProcess)
			{
				direct = true;
				break;
			}
			if (!TestDistributedRepository())
			{
				break;
			}
			// Later passes keep checkCount true, so only exceptionProcess == 3 can satisfy the
			// junction part of the first test.
			atJunction = true;
			checkCount = true;
		}
		// Without direct, the method declines unless the match at the cursor lies exactly three
		// before _TaskProcess, or the lookback from five places back matches.
		if (!direct && (!AwakeRecord(exceptionProcess, 4, new string[] { (string)ComputeDistributedRepository(119208), string.Empty }) || exceptionProcess + 3 != _TaskProcess) && !AwakeRecord(exceptionProcess - 5, 9, new string[] { (string)ComputeDistributedRepository(119220), string.Empty }))
		{
			return false;
		}
		// plain is true when the previous position fails RevertProccesor and the one-place
		// lookback misses, or when any of the offset-0 checks match.
		bool plain = (!RevertProccesor(exceptionProcess - 1) && !AwakeRecord(exceptionProcess - 1, 1, new string[] { (string)ComputeDistributedRepository(95074), string.Empty }))
			|| AwakeRecord(0, 5, new string[] { (string)ComputeDistributedRepository(119242), (string)ComputeDistributedRepository(119256), (string)ComputeDistributedRepository(119270), (string)ComputeDistributedRepository(119284), string.Empty })
			|| AwakeRecord(0, 6, new string[] { (string)ComputeDistributedRepository(119298), (string)ComputeDistributedRepository(112734), (string)ComputeDistributedRepository(119314), (string)ComputeDistributedRepository(119330), string.Empty })
			|| AwakeRecord(0, 7, new string[] { (string)ComputeDistributedRepository(119346), (string)ComputeDistributedRepository(119364), string.Empty })
			|| AwakeRecord(0, 8, new string[] { (string)ComputeDistributedRepository(119382), (string)ComputeDistributedRepository(119402), string.Empty });
		// The loop repeats until one of the two checks sets plain or ConnectDistributedRepository
		// returns true.
		while (!plain)
		{
			if (AwakeRecord(0, 9, new string[] { (string)ComputeDistributedRepository(119422), (string)ComputeDistributedRepository(119444), string.Empty }) || AwakeRecord(exceptionProcess - 4, 5, new string[] { (string)ComputeDistributedRepository(119466), string.Empty }))
			{
				plain = true;
			}
			else if (ConnectDistributedRepository())
			{
				break;
			}
		}
		// The choice here only changes which output is written; both branches then advance with
		// SetupRecord(2, 1).
		if (plain)
		{
			ValidateProccesor((string)ComputeDistributedRepository(42812));
		}
		else
		{
			ValidateProccesor((string)ComputeDistributedRepository(42842));
		}
		SetupRecord(2, 1);
		return true;
	}

	/// <summary>
	/// An offset-0 match writes output and may call SetupRecord(3, 1) twice. Otherwise the case
	/// needs a match one place ahead of the cursor.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private bool NewObserver()
	{
		if (AwakeRecord(0, 7, new string[] { (string)ComputeDistributedRepository(119480), string.Empty }))
		{
			ValidateProccesor((string)ComputeDistributedRepository(42818));
			SetupRecord(3, 1);
			// The result of ConnectDistributedRepository is discarded. The second SetupRecord runs
			// only when TestDistributedRepository returns true.
			ConnectDistributedRepository();
			if (TestDistributedRepository())
			{
				SetupRecord(3, 1);
			}
			return true;
		}
		if (!AwakeRecord(exceptionProcess + 1, 3, new string[] { (string)ComputeDistributedRepository(119498), string.Empty }))
		{
			return false;
		}
		// RevertProccesor on the previous position, or a two-place lookback, picks the output;
		// both branches advance the same way.
		if (RevertProccesor(exceptionProcess - 1) || AwakeRecord(exceptionProcess - 2, 2, new string[] { (string)ComputeDistributedRepository(46412), (string)ComputeDistributedRepository(119508), string.Empty }))
		{
			ValidateProccesor((string)ComputeDistributedRepository(42842));
		}
		else
		{
			ValidateProccesor((string)ComputeDistributedRepository(42818));
		}
		SetupRecord(3, 1);
		return true;
	}

	/// <summary>
	/// At position 0 extra checks run first; elsewhere the case needs the single-candidate match
	/// one place ahead. On success it writes via ChangeProccesor and skips one or two positions.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private bool MoveObserver()
	{
		if (exceptionProcess == 0)
		{
			TestDistributedRepository();
			if (!AwakeRecord(exceptionProcess + 1, 1, new string[] { (string)ComputeDistributedRepository(25446), (string)ComputeDistributedRepository(58828), (string)ComputeDistributedRepository(98856), string.Empty }))
			{
				// Returning true here ends the case without writing output or moving
				// exceptionProcess.
				if (!ConnectDistributedRepository())
				{
					return true;
				}
				if (!AwakeRecord(exceptionProcess + 1, 1, new string[] { (string)ComputeDistributedRepository(103048), string.Empty }))
				{
					return false;
				}
			}
		}
		else if (!AwakeRecord(exceptionProcess + 1, 1, new string[] { (string)ComputeDistributedRepository(103048), string.Empty }))
		{
			return false;
		}
		ChangeProccesor((string)ComputeDistributedRepository(42812), (string)ComputeDistributedRepository(42818));
		// Example: from position 0, if the single-candidate check one place ahead matches, the
		// cursor ends at 2; otherwise it ends at 1.
		if (AwakeRecord(exceptionProcess + 1, 1, new string[] { (string)ComputeDistributedRepository(103048), string.Empty }))
		{
			exceptionProcess += 2;
		}
		else
		{
			exceptionProcess++;
		}
		return true;
	}

	/// <summary>
	/// This handler moves exceptionProcess directly instead of through SetupRecord. The checkTable
	/// flag selects which test runs at the top of each loop pass.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private bool PrepareObserver()
	{
		bool checkTable = true;
		// When ConnectDistributedRepository returns true, a match at the cursor is required, and
		// lookahead checks two places on may finish the case.
		if (ConnectDistributedRepository())
		{
			if (!AwakeRecord(exceptionProcess, 2, new string[] { (string)ComputeDistributedRepository(119516), string.Empty }))
			{
				return false;
			}
			TestDistributedRepository();
			if (AwakeRecord(exceptionProcess - 2, 8, new string[] { (string)ComputeDistributedRepository(119524), string.Empty }))
			{
				exceptionProcess++;
				return true;
			}
			// When none of the three candidates matches two places ahead, the output is written
			// and two positions are skipped at once.
			if (!AwakeRecord(exceptionProcess + 2, 1, new string[] { (string)ComputeDistributedRepository(44202), (string)ComputeDistributedRepository(98850), (string)ComputeDistributedRepository(51194), string.Empty }))
			{
				ValidateProccesor((string)ComputeDistributedRepository(102102));
				exceptionProcess += 2;
				return true;
			}
			if (AwakeRecord(exceptionProcess + 2, 4, new string[] { (string)ComputeDistributedRepository(102978), string.Empty }) || AwakeRecord(exceptionProcess + 2, 3, new string[] { (string)ComputeDistributedRepository(119544), string.Empty }))
			{
				ValidateProccesor((string)ComputeDistributedRepository(42818));
				exceptionProcess += 2;
				return true;
			}
			// If ConnectDistributedRepository now returns true, the loop starts in the else
			// branch; otherwise it starts with the lookback check.
			checkTable = !ConnectDistributedRepository();
		}
		// A pass either returns or sets checkTable for the next pass. A failed else branch sets it
		// true; after the shared output, it becomes false when ConnectDistributedRepository
		// returns false.
		while (true)
		{
			if (checkTable)
			{
				if (!AwakeRecord(exceptionProcess - 2, 10, new string[] { (string)ComputeDistributedRepository(119732), string.Empty }))
				{
					ValidateProccesor((string)ComputeDistributedRepository(42812));
					exceptionProcess += 2;
					return true;
				}
			}
			else
			{
				if (AwakeRecord(exceptionProcess - 4, 9, new string[] { (string)ComputeDistributedRepository(119554), string.Empty }))
				{
					ValidateProccesor((string)ComputeDistributedRepository(42818));
					exceptionProcess += 2;
					return true;
				}
				if (!ConnectDistributedRepository())
				{
					// This returns true with no further output in this pass and no cursor change.
					return true;
				}
				if (AwakeRecord(exceptionProcess - 3, 8, new string[] { (string)ComputeDistributedRepository(119576), (string)ComputeDistributedRepository(119596), (string)ComputeDistributedRepository(119616), string.Empty }) || AwakeRecord(exceptionProcess - 2, 6, new string[] { (string)ComputeDistributedRepository(119636), string.Empty }))
				{
					ValidateProccesor((string)ComputeDistributedRepository(42818));
					exceptionProcess += 2;
					return true;
				}
				if (!AwakeRecord(exceptionProcess, 7, new string[] { (string)ComputeDistributedRepository(119652), (string)ComputeDistributedRepository(119670), string.Empty }) && !AwakeRecord(exceptionProcess, 5, new string[] { (string)ComputeDistributedRepository(119688), (string)ComputeDistributedRepository(119702), string.Empty }) && !AwakeRecord(exceptionProcess, 6, new string[] { (string)ComputeDistributedRepository(119716), string.Empty }))
				{
					checkTable = true;
					continue;
				}
			}
			// Both branches can reach this point. ConnectDistributedRepository then decides
			// between finishing with a two-position skip and another pass through the else branch.
			ValidateProccesor((string)ComputeDistributedRepository(102102));
			if (ConnectDistributedRepository())
			{
				exceptionProcess += 2;
				return true;
			}
			checkTable = false;
		}
	}

	/// <summary>
	/// toChange jumps straight to the shared ending: ChangeProccesor output, SetupRecord(3, 1) and
	/// a trailing TestDistributedRepository call. skipChecks bypasses only the first rejection
	/// test.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private bool DefineObserver()
	{
		bool toChange = false;
		bool skipChecks = false;
		if (AwakeRecord(exceptionProcess - 3, 6, new string[] { (string)ComputeDistributedRepository(119756), string.Empty }))
		{
			// Example: with exceptionProcess 5 and _TaskProcess 7, a lookback match leads straight
			// to the output.
			if (exceptionProcess + 2 == _TaskProcess)
			{
				toChange = true;
			}
			else if (TestDistributedRepository())
			{
				TestDistributedRepository();
				skipChecks = true;
			}
		}
		if (!toChange && !skipChecks && AwakeRecord(exceptionProcess - 2, 5, new string[] { (string)ComputeDistributedRepository(119772), string.Empty }))
		{
			toChange = true;
		}
		if (!toChange)
		{
			// Unless skipChecks is set, the case is declined when the one-place lookback misses or
			// the offset-0 check matches.
			if (!skipChecks && (!AwakeRecord(exceptionProcess - 1, 5, new string[] { (string)ComputeDistributedRepository(119786), (string)ComputeDistributedRepository(119800), string.Empty }) || AwakeRecord(0, 6, new string[] { (string)ComputeDistributedRepository(119814), string.Empty })))
			{
				return false;
			}
			// This test applies even when skipChecks is set.
			if (AwakeRecord(0, 5, new string[] { (string)ComputeDistributedRepository(119786), string.Empty }) || AwakeRecord(exceptionProcess - 2, 6, new string[] { (string)ComputeDistributedRepository(119830), (string)ComputeDistributedRepository(119846), (string)ComputeDistributedRepository(119862), (string)ComputeDistributedRepository(119878), string.Empty }))
			{
				return false;
			}
		}
		ChangeProccesor((string)ComputeDistributedRepository(42842), (string)ComputeDistributedRepository(42818));
		SetupRecord(3, 1);
		TestDistributedRepository();
		return true;
	}

	/// <summary>
	/// Each pass writes the same output and calls SetupRecord(3, 1), and the loop ends when
	/// ConnectDistributedRepository returns true. check is false only on the first pass, and only
	/// when the offset-0 match lies exactly three before _TaskProcess.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private bool RegisterObserver()
	{
		bool check = true;
		if (AwakeRecord(0, 4, new string[] { (string)ComputeDistributedRepository(119894), string.Empty }))
		{
			TestDistributedRepository();
			check = exceptionProcess + 3 != _TaskProcess;
		}
		while (true)
		{
			if (check)
			{
				if (!AwakeRecord(exceptionProcess - 3, 6, new string[] { (string)ComputeDistributedRepository(119906), string.Empty }))
				{
					return false;
				}
				// ConnectDistributedRepository runs first. The second lookback rejects the case
				// only when that call returns true.
				if (ConnectDistributedRepository() && AwakeRecord(exceptionProcess - 3, 7, new string[] { (string)ComputeDistributedRepository(119922), string.Empty }))
				{
					return false;
				}
			}
			ValidateProccesor((string)ComputeDistributedRepository(42818));
			SetupRecord(3, 1);
			if (ConnectDistributedRepository())
			{
				return true;
			}
			check = true;
		}
	}

	/// <summary>
	/// Handlers are tried in a fixed order, and the method stops at the first one that returns
	/// true. The two flags pick where the inner loop starts.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void PublishObserver()
	{
		while (true)
		{
			if (ExcludeObserver() || SearchObserver())
			{
				return;
			}
			bool skipToSort = false;
			bool startWithCustomize = false;
			// If TestDistributedRepository returns true, the inner loop begins with FillObserver.
			// Otherwise ConnectDistributedRepository chooses: true starts at SortObserver, false
			// at CustomizeObserver.
			if (!TestDistributedRepository())
			{
				if (ConnectDistributedRepository())
				{
					skipToSort = true;
				}
				else
				{
					startWithCustomize = true;
				}
			}
			// Each pass runs the customize group only when startWithCustomize is set, and the fill
			// group unless skipToSort is set. It breaks only when TestDistributedRepository fails
			// after the fill group.
			while (true)
			{
				if (startWithCustomize)
				{
					if (CustomizeObserver() || VerifyObserver())
					{
						return;
					}
					TestDistributedRepository();
					if (FlushObserver())
					{
						return;
					}
				}
				if (!skipToSort)
				{
					if (FillObserver() || RemoveObserver())
					{
						return;
					}
					if (!TestDistributedRepository())
					{
						break;
					}
				}
				if (SortObserver())
				{
					return;
				}
				// skipToSort affects the first pass only. A true TestDistributedRepository
				// restarts at FillObserver; otherwise ManageObserver and GetObserver run and the
				// next pass begins with CustomizeObserver.
				skipToSort = false;
				if (TestDistributedRepository())
				{
					startWithCustomize = false;
					continue;
				}
				if (ManageObserver() || GetObserver())
				{
					return;
				}
				startWithCustomize = true;
			}
			// The outer loop repeats only when CollectObserver returns true and
			// ConnectDistributedRepository returns false.
			if (CancelObserver() || CalculateObserver())
			{
				return;
			}
			if (!CollectObserver())
			{
				break;
			}
			if (ConnectDistributedRepository())
			{
				return;
			}
		}
		// The fallback advances two positions when the two-candidate check one place ahead
		// matches, otherwise one, and only then writes the output.
		if (AwakeRecord(exceptionProcess + 1, 1, new string[] { (string)ComputeDistributedRepository(42824), (string)ComputeDistributedRepository(71532), string.Empty }))
		{
			exceptionProcess += 2;
			TestDistributedRepository();
		}
		else
		{
			exceptionProcess++;
		}
		ValidateProccesor((string)ComputeDistributedRepository(42824));
	}

	/// <summary>
	/// This handler applies only at position 0. messageProcess values 3, 4 and 5 select which
	/// lookahead candidates are tried, and most matches end with SetupRecord(3, 2).
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private bool ExcludeObserver()
	{
		if (exceptionProcess != 0)
		{
			return false;
		}
		bool listed = false;
		// When TestDistributedRepository returns true, every lookahead test in this block is
		// skipped, and only the final two checks can claim the position.
		if (!TestDistributedRepository())
		{
			if (AwakeRecord(exceptionProcess + 1, 3, new string[] { (string)ComputeDistributedRepository(119940), (string)ComputeDistributedRepository(119950), string.Empty }))
			{
				exceptionProcess++;
				return true;
			}
			bool found = false;
			if (AwakeRecord(exceptionProcess + 1, 1, new string[] { (string)ComputeDistributedRepository(42818), string.Empty }))
			{
				if (!TestDistributedRepository())
				{
					ValidateProccesor((string)ComputeDistributedRepository(42818));
					exceptionProcess += 2;
					return true;
				}
			}
			else
			{
				bool checkFour = true;
				// After a miss, ConnectDistributedRepository is called, and checkFour is cleared
				// when TestDistributedRepository then returns true.
				if (messageProcess == 3)
				{
					found = AwakeRecord(exceptionProcess + 1, 2, new string[] { (string)ComputeDistributedRepository(67898), (string)ComputeDistributedRepository(67858), (string)ComputeDistributedRepository(72906), string.Empty });
					if (!found)
					{
						ConnectDistributedRepository();
						checkFour = !TestDistributedRepository();
					}
				}
				if (!found && checkFour && messageProcess == 4)
				{
					found = AwakeRecord(exceptionProcess + 1, 3, new string[] { (string)ComputeDistributedRepository(119960), (string)ComputeDistributedRepository(119970), string.Empty });
				}
			}
			// The messageProcess 5 test also runs when the single-candidate match held but
			// TestDistributedRepository returned true.
			if (!found && messageProcess == 5)
			{
				found = AwakeRecord(exceptionProcess + 1, 4, new string[] { (string)ComputeDistributedRepository(106744), (string)ComputeDistributedRepository(106732), string.Empty });
			}
			if (!found)
			{
				// This branch needs RevertProccesor to hold two places ahead; otherwise the
				// following check may still set found.
				if (AwakeRecord(exceptionProcess + 1, 1, new string[] { (string)ComputeDistributedRepository(42812), string.Empty }) && RevertProccesor(exceptionProcess + 2))
				{
					ChangeProccesor((string)ComputeDistributedRepository(119980), (string)ComputeDistributedRepository(42812));
					SetupRecord(3, 2);
					return true;
				}
				found = AwakeRecord(exceptionProcess + 1, 1, new string[] { (string)ComputeDistributedRepository(42842), string.Empty });
			}
			if (found)
			{
				ValidateProccesor((string)ComputeDistributedRepository(42818));
				SetupRecord(3, 2);
				return true;
			}
			// listed needs either the two-place check with messageProcess equal to 3, or the
			// three-candidate check. When listed is set, the last two tests are skipped.
			listed = (AwakeRecord(exceptionProcess + 1, 2, new string[] { (string)ComputeDistributedRepository(72818), string.Empty }) && messageProcess == 3) || AwakeRecord(exceptionProcess + 1, 3, new string[] { (string)ComputeDistributedRepository(119988), (string)ComputeDistributedRepository(119998), (string)ComputeDistributedRepository(120008), string.Empty });
		}
		if (!listed && !AwakeRecord(exceptionProcess + 1, 4, new string[] { (string)ComputeDistributedRepository(120018), (string)ComputeDistributedRepository(120030), (string)ComputeDistributedRepository(120042), string.Empty }) && !AwakeRecord(exceptionProcess + 1, 5, new string[] { (string)ComputeDistributedRepository(120054), string.Empty }))
		{
			return false;
		}
		ValidateProccesor((string)ComputeDistributedRepository(42824));
		SetupRecord(3, 2);
		return true;
	}

	/// <summary>
	/// The case is declined only when ConnectDistributedRepository returns true and the check one
	/// place ahead misses. TestDistributedRepository runs on every call, and a match moves the
	/// cursor three positions.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private bool SearchObserver()
	{
		TestDistributedRepository();
		if (ConnectDistributedRepository() && !AwakeRecord(exceptionProcess + 1, 2, new string[] { (string)ComputeDistributedRepository(67658), string.Empty }))
		{
			return false;
		}
		ValidateProccesor((string)ComputeDistributedRepository(42818));
		exceptionProcess += 3;
		return true;
	}
}
