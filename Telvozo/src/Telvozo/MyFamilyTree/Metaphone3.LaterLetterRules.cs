/*
 * Rule methods that each test the text around the position ulk through uma, uly and ulv and, when
 * their pattern applies, emit one code through ulo or two through ulp, then move ulk forward
 * either directly or through ulx. Each bool method returns false without emitting anything or
 * moving ulk when its pattern does not apply, so a caller can try several in turn. usg does this
 * with thirteen methods joined by ||, and the first one that returns true ends the chain. The
 * fields ulk and ull are shared, and comparisons such as ulk + 3 == ull tie some rules to the end
 * of the text. Every pattern list given to uma ends with string.Empty.
 */
namespace Telvozo.MyFamilyTree
{
	public partial class Metaphone3
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool urv()
		{
			// The first check gates the whole method: if it fails, nothing else in urv runs.
			if (!uma(ulk + 1, 2, new string[] { uue(60960), string.Empty }))
			{
				return false;
			}

			// The ulk > 0 test keeps this branch from firing at the first position. When it does
			// fire, it emits one code and moves ulk on by only one, not by three like the later
			// paths.
			if (ulk > 0
				&& (uma(ulk + 3, 3, new string[] { uue(111488), uue(111498), string.Empty })
					|| uma(ulk + 3, 4, new string[] { uue(111508), uue(111520), string.Empty })
					|| uma(0, 6, new string[] { uue(111532), string.Empty })))
			{
				ulo(uue(35998));
				ulk++;
				return true;
			}

			// matched combines five alternatives. Two of them have exclusions: the lists at ulk
			// and ulk - 2 veto an otherwise good match. One alternative holds only when ulk + 3
			// equals ull, and another holds only when the character at ulk + 3 is 'Y'.
			bool matched = (uma(ulk + 3, 2, new string[]
				{
					uue(111548),
					uue(39598),
					uue(98356),
					uue(111556),
					uue(85232),
					uue(98348),
					uue(97964),
					uue(111564),
					uue(111572),
					uue(111580),
					string.Empty
				}) && !uma(ulk, 6, new string[] { uue(111588), uue(111604), uue(111620), string.Empty }))
				|| uma(ulk + 3, 3, new string[] { uue(111636), string.Empty })
				|| (uma(ulk - 1, 6, new string[]
				{
					uue(111646),
					uue(111662),
					uue(111678),
					uue(111694),
					uue(111710),
					string.Empty
				}) && !uma(ulk - 2, 8, new string[] { uue(111726), string.Empty }))
				|| (uma(ulk - 1, 5, new string[] { uue(111746), string.Empty }) && ulk + 3 == ull)
				|| uly(ulk + 3) == 'Y';

			// When none of the alternatives match, a single code is emitted and three positions
			// are skipped.
			if (!matched)
			{
				ulo(uue(36004));
				ulk += 3;
				return true;
			}

			// Within the matched cases, only a narrower subset gets two alternatives through ulp.
			// For example, with ulk 2 and ull 6, ulk + 4 == ull holds, so any of the three
			// patterns at position 5 qualifies without the second list being checked.
			if (uma(ulk + 3, 2, new string[] { uue(39598), uue(98356), uue(111572), string.Empty })
				&& (ulk + 4 == ull || uma(ulk + 3, 3, new string[] { uue(111760), uue(111770), uue(111780), string.Empty })))
			{
				ulp(uue(36004), uue(95072));
			}
			else
			{
				ulo(uue(95072));
			}
			ulk += 3;
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool urw()
		{
			if (!uma(ulk + 1, 3, new string[] { uue(111790), uue(111800), uue(111810), string.Empty }))
			{
				return false;
			}

			// At ulk 0, || short-circuits, so the checks at ulk - 1 and ulk - 2 are never
			// evaluated. Both branches end in the same ulx(2, 1).
			if (ulk == 0
				|| uma(ulk - 1, 1, new string[] { uue(52130), uue(35978), string.Empty })
				|| uma(ulk - 2, 2, new string[] { uue(87988), string.Empty }))
			{
				ulo(uue(36004));
			}
			else
			{
				ulo(uue(36028));
			}
			ulx(2, 1);
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool urx()
		{
			if (!uma(ulk + 1, 2, new string[] { uue(111820), uue(111828), string.Empty }))
			{
				return false;
			}
			// The pattern can match at the first position and urx still returns false there,
			// leaving that position to other rules.
			if (ulk == 0)
			{
				return false;
			}

			// The branches are tried in order. The four-wide check before ulk takes precedence
			// over the ulv test on the previous position.
			if (uma(ulk - 1, 4, new string[] { uue(111836), string.Empty }))
			{
				ulo(uue(35998));
			}
			else if (ulv(ulk - 1))
			{
				ulp(uue(36028), uue(35998));
			}
			else
			{
				ulp(uue(36004), uue(35998));
			}
			ulx(3, 1);
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool ury()
		{
			if (!uma(ulk + 1, 4, new string[] { uue(111848), string.Empty }))
			{
				return false;
			}

			// If neither condition holds, nothing is emitted, yet ulx(4, 2) still runs and true is
			// returned, so the pattern is consumed silently.
			if (uma(ulk - 2, 2, new string[] { uue(90064), string.Empty }))
			{
				ulo(uue(36028));
			}
			else if (ulv(ulk - 1))
			{
				ulo(uue(36004));
			}
			ulx(4, 2);
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool urz()
		{
			// urz looks only backward from ulk - 1, using two widths of lists, and it does not
			// check what lies at ulk itself.
			if (uma(ulk - 1, 5, new string[]
				{
					uue(111860),
					uue(111874),
					uue(111888),
					uue(111902),
					string.Empty
				})
				|| uma(ulk - 1, 6, new string[]
				{
					uue(111916),
					uue(111932),
					uue(111948),
					uue(111964),
					uue(111980),
					uue(111996),
					string.Empty
				}))
			{
				ulo(uue(36004));
				ulx(3, 2);
				return true;
			}
			return false;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool usa()
		{
			if (uma(ulk - 2, 5, new string[] { uue(112012), string.Empty })
				|| uma(ulk - 1, 5, new string[] { uue(112026), string.Empty }))
			{
				ulo(uue(36004));
				ulx(3, 1);
				return true;
			}

			// The first alternative needs ulk to be exactly 3, and it is also vetoed by a
			// nine-wide check anchored at position 0.
			if ((uma(0, 6, new string[]
				{
					uue(112040),
					uue(112056),
					uue(112072),
					uue(112088),
					string.Empty
				}) && ulk == 3 && !uma(0, 9, new string[] { uue(112104), string.Empty }))
				|| uma(ulk - 5, 9, new string[] { uue(112126), string.Empty })
				|| uma(ulk - 5, 8, new string[] { uue(112148), string.Empty }))
			{
				ulp(uue(36004), uue(35998));
				ulx(3, 1);
				return true;
			}

			// With ull 7, the first alternative needs ulk 5 and the second needs ulk 4. The third
			// alternative has no end condition.
			bool ending = (uma(ulk, 3, new string[] { uue(112168), string.Empty }) && ulk + 2 == ull)
				|| (uma(ulk, 4, new string[] { uue(112178), string.Empty }) && ulk + 3 == ull)
				|| uma(ulk - 5, 9, new string[] { uue(112190), string.Empty });

			if (!ending)
			{
				return false;
			}

			// The test on the previous position must hold, and a run of start-of-text exclusions
			// (widths 5 to 9, plus one at ulk - 4) must all fail, for the first code to be chosen.
			if ((ulv(ulk - 1) || uma(ulk - 1, 1, new string[] { uue(88044), string.Empty }))
				&& !uma(0, 5, new string[]
				{
					uue(112212),
					uue(112226),
					uue(112240),
					uue(112254),
					string.Empty
				})
				&& !uma(0, 6, new string[]
				{
					uue(112268),
					uue(105704),
					uue(112284),
					uue(112300),
					string.Empty
				})
				&& !uma(0, 7, new string[] { uue(112316), uue(112334), string.Empty })
				&& !uma(0, 8, new string[] { uue(112352), uue(112372), string.Empty })
				&& !uma(0, 9, new string[] { uue(112392), uue(112414), string.Empty })
				&& !uma(ulk - 4, 5, new string[] { uue(112436), string.Empty }))
			{
				ulo(uue(36028));
			}
			else
			{
				ulo(uue(35998));
			}
			ulx(2, 1);
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool usb()
		{
			// The check at position 0 comes before anything at ulk, so a match at the start wins
			// wherever ulk is.
			if (uma(0, 7, new string[] { uue(112450), string.Empty }))
			{
				ulo(uue(36004));
				ulx(3, 1);
				return true;
			}

			if (!uma(ulk + 1, 3, new string[] { uue(112468), string.Empty }))
			{
				return false;
			}

			if (ulv(ulk - 1) || uma(ulk - 2, 2, new string[] { uue(39598), uue(112478), string.Empty }))
			{
				ulo(uue(36028));
			}
			else
			{
				ulo(uue(36004));
			}
			ulx(3, 1);
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool usc()
		{
			// Three patterns qualify only at ulk 0, while a fourth qualifies anywhere. Only that
			// fourth pattern makes ulk advance by two instead of one.
			if ((ulk == 0 && uma(ulk + 1, 1, new string[] { uue(18682), uue(52130), uue(91826), string.Empty }))
				|| uma(ulk + 1, 1, new string[] { uue(96018), string.Empty }))
			{
				ulp(uue(35998), uue(36004));
				if (uma(ulk + 1, 1, new string[] { uue(96018), string.Empty }))
				{
					ulk += 2;
				}
				else
				{
					ulk++;
				}
				return true;
			}
			return false;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool usd()
		{
			if (!uma(ulk, 2, new string[] { uue(112486), string.Empty }))
			{
				return false;
			}

			// This branch moves ulk on by one and returns true without emitting any code.
			if (uma(ulk - 2, 8, new string[] { uue(112494), string.Empty }))
			{
				ulk++;
				return true;
			}

			// When the character after the two-wide match is none of the three listed, one code is
			// emitted and the pair is skipped.
			if (!uma(ulk + 2, 1, new string[] { uue(37388), uue(91820), uue(44380), string.Empty }))
			{
				ulo(uue(95072));
				ulk += 2;
				return true;
			}

			// The lists are tested in order, so a match in the first group wins even when a later
			// group would also match. Every branch ends in ulk += 2.
			if (uma(ulk + 2, 4, new string[] { uue(95948), string.Empty })
				|| uma(ulk + 2, 3, new string[] { uue(112514), string.Empty })
				|| uma(ulk - 4, 9, new string[] { uue(112524), string.Empty })
				|| uma(ulk - 3, 8, new string[] { uue(112546), uue(112566), uue(112586), string.Empty })
				|| uma(ulk - 2, 6, new string[] { uue(112606), string.Empty }))
			{
				ulo(uue(36004));
			}
			else if (uma(ulk, 7, new string[] { uue(112622), uue(112640), string.Empty })
				|| uma(ulk, 5, new string[] { uue(112658), uue(112672), string.Empty })
				|| uma(ulk, 6, new string[] { uue(112686), string.Empty })
				|| uma(ulk - 2, 10, new string[] { uue(112702), string.Empty }))
			{
				ulo(uue(95072));
			}
			else
			{
				ulo(uue(35998));
			}
			ulk += 2;
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool use()
		{
			// The middle alternative has no exclusions. The third alternative is vetoed by two
			// start-of-text checks and by a list at ulk - 2.
			if ((uma(ulk - 3, 6, new string[] { uue(112726), string.Empty }) && ulk + 2 == ull)
				|| uma(ulk - 2, 5, new string[] { uue(112742), string.Empty })
				|| (uma(ulk - 1, 5, new string[] { uue(112756), uue(112770), string.Empty })
					&& !uma(0, 6, new string[] { uue(112784), string.Empty })
					&& !uma(0, 5, new string[] { uue(112756), string.Empty })
					&& !uma(ulk - 2, 6, new string[]
					{
						uue(112800),
						uue(112816),
						uue(112832),
						uue(112848),
						string.Empty
					})))
			{
				ulp(uue(36028), uue(36004));
				ulx(3, 1);
				return true;
			}
			return false;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool usf()
		{
			// The first alternative is anchored at position 0 and needs ulk + 3 == ull. The second
			// is vetoed by a longer check at the same offset.
			if ((uma(0, 4, new string[] { uue(112864), string.Empty }) && ulk + 3 == ull)
				|| (uma(ulk - 3, 6, new string[] { uue(112876), string.Empty })
					&& !uma(ulk - 3, 7, new string[] { uue(112892), string.Empty })))
			{
				ulo(uue(36004));
				ulx(3, 1);
				return true;
			}
			return false;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void usg()
		{
			// When no rule claims the position, ulk advances by two if the next character is one
			// of the two listed and by one otherwise, and a code is emitted either way.
			if (ush() || usi() || usj() || usk() || usl() || usm() || usn()
				|| uso() || usp() || usq() || usr() || uss() || ust())
			{
				return;
			}

			if (uma(ulk + 1, 1, new string[] { uue(36010), uue(64834), string.Empty }))
			{
				ulk += 2;
			}
			else
			{
				ulk++;
			}
			ulo(uue(36010));
		}

		// Hidden-string lookup: gives the placeholder "s" + id (no texts are decoded).
		internal string uue(int id)
		{
			return (string)btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(id);
		}
	}
}
