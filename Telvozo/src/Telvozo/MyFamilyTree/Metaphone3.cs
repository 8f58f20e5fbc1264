/*
 * Holds a set of rule methods that each look at the text around the cursor ulk and decide whether
 * one special case applies. A rule that declines returns false with ulk unchanged. A rule that
 * accepts may pass strings to ulo, ulp, ulq or ulr, then advances ulk past the positions it
 * consumed and returns true. Context is tested through uma, which takes a start (relative to ulk,
 * or 0), a length and a candidate list ending in string.Empty, along with uly and ulv for single
 * positions and ull and uld as bounds. uoh runs uog first and only tries its own test when uog
 * declines.
 */
namespace Telvozo.MyFamilyTree
{
  public partial class Metaphone3
  {
    #region methods

    /// <summary>
    /// Accepts in two cases: the four-character window from ulk - 4 matches one of two candidates
    /// and ulv is true at ulk + 2, or the nine-character window from ulk - 5 matches. Otherwise it
    /// returns false without touching ulk or the output.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private bool uoc()
    {
      if (!(this.uma(ulk - 4, 4, new string[] { (string) this.uue(96908), (string) this.uue(96920), string.Empty }) && this.ulv(ulk + 2))
        && !this.uma(ulk - 5, 9, new string[] { (string) this.uue(96932), string.Empty }))
        return false;
      this.ulo((string) this.uue(36022));
      // Skips two positions after writing one string, so ulk 5 becomes 7.
      ulk += 2;
      return true;
    }

    /// <summary>
    /// Requires the four-character window from ulk - 1 to match, then picks one of two single
    /// outputs. Every accepted path consumes three positions.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private bool uod()
    {
      if (!this.uma(ulk - 1, 4, new string[] { (string) this.uue(96954), string.Empty }))
        return false;
      // The first output is chosen when the five-character window from ulk - 3 matches and neither
      // longer window (from ulk - 4 or ulk - 3) does, or when the six-character window from ulk -
      // 4 matches. The longer windows act as exceptions to the shorter one.
      if ((this.uma(ulk - 3, 5, new string[] { (string) this.uue(96966), string.Empty })
          && !this.uma(ulk - 4, 7, new string[] { (string) this.uue(96980), string.Empty })
          && !this.uma(ulk - 3, 7, new string[] { (string) this.uue(96998), string.Empty }))
        || this.uma(ulk - 4, 6, new string[] { (string) this.uue(97016), string.Empty }))
        this.ulo((string) this.uue(96678));
      else
        this.ulo((string) this.uue(36010));
      // Three positions are skipped here, not two as in most sibling rules, so ulk 4 becomes 7.
      ulk += 3;
      return true;
    }

    /// <summary>
    /// Matches one of five candidates against the four positions starting at ulk + 1, so the
    /// character at ulk is not part of the test. On a match it writes two strings through ulr and
    /// skips two positions.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private bool uoe()
    {
      if (!this.uma(ulk + 1, 4, new string[] {
        (string) this.uue(97032),
        (string) this.uue(47834),
        (string) this.uue(85162),
        (string) this.uue(97044),
        (string) this.uue(97056),
        string.Empty
      }))
        return false;
      this.ulr((string) this.uue(90028), (string) this.uue(35978));
      ulk += 2;
      return true;
    }

    /// <summary>
    /// Makes no call to ulo, ulp, ulq or ulr, so on success the two consumed positions produce no
    /// output. Three filters apply in order: the context before ulk, the context after it, and a
    /// final list of exception windows.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private bool uof()
    {
      // Each single-character check is guarded so its start stays at zero or above, for example
      // ulk - 3 is read only when ulk > 2. When none of these four preceding tests holds, the
      // nested fallback below decides.
      if (!(ulk > 1 && this.uma(ulk - 2, 1, new string[] {
            (string) this.uue(89960),
            (string) this.uue(36022),
            (string) this.uue(64834),
            (string) this.uue(90028),
            (string) this.uue(91826),
            string.Empty
          }))
        && !(ulk > 2 && this.uma(ulk - 3, 1, new string[] {
            (string) this.uue(89960),
            (string) this.uue(36022),
            (string) this.uue(64834),
            (string) this.uue(35978),
            (string) this.uue(91832),
            (string) this.uue(52130),
            (string) this.uue(36016),
            (string) this.uue(37420),
            string.Empty
          }) && !this.uma(0, 6, new string[] { (string) this.uue(97068), string.Empty }))
        && !(ulk > 3 && this.uma(ulk - 4, 1, new string[] { (string) this.uue(89960), (string) this.uue(36022), string.Empty }))
        && !(ulk > 3 && this.uma(ulk - 4, 2, new string[] { (string) this.uue(66310), (string) this.uue(61184), string.Empty })))
      {
        // With ulk at 0 there is nothing before the cursor to test, so the rule declines.
        if (ulk <= 0)
          return false;
        // Any one of these tests lets the rule skip the last gate below. They include an 'I' at
        // ulk - 1, a match at position 0, and a three-character match from ulk - 1 while ulk + 1
        // equals ull.
        if (this.uly(ulk - 1) != 'I'
          && !this.uma(0, 4, new string[] { (string) this.uue(97084), string.Empty })
          && !(this.uma(ulk - 1, 3, new string[] { (string) this.uue(97096), string.Empty }) && ulk + 1 == ull)
          && !this.uma(ulk - 4, 6, new string[] { (string) this.uue(97106), (string) this.uue(97016), string.Empty })
          && !(this.uma(ulk - 3, 5, new string[] {
              (string) this.uue(97122),
              (string) this.uue(97136),
              (string) this.uue(97150),
              string.Empty
            }) && !this.uma(0, 9, new string[] { (string) this.uue(97164), string.Empty })))
        {
          // This is the last chance for the preceding context. The four-character window from ulk
          // - 2 must match, ulk must exceed 3, and the six-character window from ulk - 4 must hit
          // none of its four exceptions.
          if (!this.uma(ulk - 2, 4, new string[] { (string) this.uue(97186), string.Empty })
            || ulk <= 3
            || this.uma(ulk - 4, 6, new string[] {
              (string) this.uue(97198),
              (string) this.uue(97068),
              (string) this.uue(97214),
              (string) this.uue(97230),
              string.Empty
            }))
            return false;
        }
      }
      // The following context is checked only when neither window before ulk matches and ulk + 1
      // differs from ull.
      if (!this.uma(ulk - 3, 5, new string[] {
            (string) this.uue(97246),
            (string) this.uue(97260),
            (string) this.uue(97274),
            string.Empty
          })
        && !this.uma(ulk - 2, 4, new string[] { (string) this.uue(97288), (string) this.uue(97300), string.Empty })
        && ulk + 1 != ull)
      {
        // A two-character match at ulk + 2 passes this gate only when ulk + 3 equals ull and the
        // nine-character exception from ulk - 5 does not match.
        if (!this.uma(ulk + 2, 2, new string[] {
              (string) this.uue(97312),
              (string) this.uue(97320),
              (string) this.uue(66144),
              (string) this.uue(39598),
              (string) this.uue(85232),
              (string) this.uue(66286),
              string.Empty
            })
          || ulk + 3 != ull
          || this.uma(ulk - 5, 9, new string[] { (string) this.uue(97328), string.Empty }))
        {
          // Each ending counts only at an exact length: one, three or four characters at ulk + 2
          // require ulk + 2, ulk + 4 or ulk + 5 to equal ull. The rule declines only when no
          // ending holds, ulv is true at ulk + 2, and neither exception window matches. If ulv is
          // false here, the rule continues.
          if (!(this.uma(ulk + 2, 1, new string[] { (string) this.uue(44380), string.Empty }) && ulk + 2 == ull)
            && !(this.uma(ulk + 2, 3, new string[] { (string) this.uue(85240), (string) this.uue(97350), string.Empty }) && ulk + 4 == ull)
            && !(this.uma(ulk + 2, 4, new string[] { (string) this.uue(97360), string.Empty }) && ulk + 5 == ull)
            && this.ulv(ulk + 2)
            && !this.uma(ulk - 3, 5, new string[] {
              (string) this.uue(97122),
              (string) this.uue(97136),
              (string) this.uue(97150),
              string.Empty
            })
            && !this.uma(ulk - 4, 8, new string[] { (string) this.uue(97372), string.Empty }))
            return false;
        }
      }
      // Four exception windows, two of them anchored at position 0, still veto the rule after
      // every context gate has passed.
      if (this.uma(0, 6, new string[] { (string) this.uue(97392), (string) this.uue(97408), string.Empty })
        || this.uma(ulk - 2, 7, new string[] { (string) this.uue(97424), string.Empty })
        || this.uma(ulk - 3, 5, new string[] { (string) this.uue(97442), string.Empty })
        || this.uma(ulk - 5, 7, new string[] { (string) this.uue(97456), (string) this.uue(97474), string.Empty }))
        return false;
      ulk += 2;
      return true;
    }

    /// <summary>
    /// Tries five contexts in priority order, each with its own output, and the first match wins.
    /// The first window runs from ulk - 6 with length 8, so it ends at ulk + 1 and covers both
    /// consumed positions. The third branch passes two empty strings to ulq.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private bool uog()
    {
      if (this.uma(ulk - 6, 8, new string[] { (string) this.uue(97492), string.Empty }))
        this.ulo((string) this.uue(36016));
      else if (this.uma(0, 5, new string[] { (string) this.uue(97512), string.Empty }))
        this.ulo((string) this.uue(35978));
      else if (this.uma(0, 6, new string[] { (string) this.uue(97392), string.Empty }))
        this.ulq((string) this.uue(90028), string.Empty, (string) this.uue(35978), string.Empty);
      else if (this.uma(ulk - 3, 8, new string[] {
        (string) this.uue(97526),
        (string) this.uue(97546),
        (string) this.uue(97566),
        string.Empty
      }))
        this.ulp((string) this.uue(35978), (string) this.uue(35984));
      else if (this.uma(ulk - 3, 5, new string[] { (string) this.uue(97586), string.Empty })
        || this.uma(ulk - 7, 9, new string[] { (string) this.uue(97600), string.Empty }))
        this.ulp(string.Empty, (string) this.uue(35984));
      else
        return false;
      // Reached only through a branch that wrote output; the final else returns false before this
      // line.
      ulk += 2;
      return true;
    }

    /// <summary>
    /// Delegates to uog first, so uog's outputs take precedence over this rule's own output.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private bool uoh()
    {
      if (this.uog())
        return true;
      // Requires ulk above 2 so that ulk - 3 is a valid start, a 'U' at ulk - 1, ulv true at ulk -
      // 2, one of seven candidates at ulk - 3, and no match in the eight-character exception
      // window from ulk - 4.
      if (ulk <= 2
        || this.uly(ulk - 1) != 'U'
        || !this.ulv(ulk - 2)
        || !this.uma(ulk - 3, 1, new string[] {
          (string) this.uue(90022),
          (string) this.uue(90028),
          (string) this.uue(91826),
          (string) this.uue(88044),
          (string) this.uue(36010),
          (string) this.uue(52130),
          (string) this.uue(35998),
          string.Empty
        })
        || this.uma(ulk - 4, 8, new string[] { (string) this.uue(97622), (string) this.uue(97642), string.Empty }))
        return false;
      this.ulo((string) this.uue(35984));
      ulk += 2;
      return true;
    }

    /// <summary>
    /// Accepts in two ways. The first is when ulk + 1 equals ull and one of the local windows
    /// matches. The second is when a window at position 0 matches and uld equals that window's
    /// length (5, 6 or 4).
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private bool uoi()
    {
      if (!(ulk + 1 == ull
            && (this.uma(ulk - 1, 3, new string[] {
                  (string) this.uue(97662),
                  (string) this.uue(97672),
                  (string) this.uue(97682),
                  string.Empty
                })
              || this.uma(ulk, 2, new string[] { (string) this.uue(97692), string.Empty })))
        && !(this.uma(0, 5, new string[] { (string) this.uue(97700), string.Empty }) && uld == 5)
        && !(this.uma(0, 6, new string[] {
              (string) this.uue(97714),
              (string) this.uue(97730),
              (string) this.uue(97746),
              string.Empty
            }) && uld == 6)
        && !(this.uma(0, 4, new string[] { (string) this.uue(97762), (string) this.uue(97774), string.Empty }) && uld == 4))
        return false;
      // Consumes a single position and writes nothing, so ulk 3 becomes 4 and the position after
      // it is left unconsumed.
      ulk++;
      return true;
    }

    /// <summary>
    /// Applies only when uly at ulk + 1 is 'N'. Once that holds it always consumes two positions
    /// and only chooses between a four-string ulq form and a two-string ulr form.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private bool uoj()
    {
      if (this.uly(ulk + 1) != 'N')
        return false;
      // Set only when the preceding context passes and neither the following nor the whole-word
      // exceptions apply.
      bool matched = false;
      // The ulk > 1 guard applies to the whole group of preceding-context windows, not just the
      // first one.
      if (ulk > 1
        && (this.uma(ulk - 1, 1, new string[] {
              (string) this.uue(37388),
              (string) this.uue(66370),
              (string) this.uue(91820),
              string.Empty
            })
          || this.uma(ulk - 3, 9, new string[] { (string) this.uue(97786), string.Empty })
          || this.uma(ulk - 2, 9, new string[] { (string) this.uue(97808), string.Empty })
          || this.uma(ulk - 2, 6, new string[] { (string) this.uue(97830), string.Empty })
          || this.uma(ulk - 3, 7, new string[] { (string) this.uue(97846), string.Empty })
          || this.uma(ulk - 5, 9, new string[] { (string) this.uue(97864), string.Empty })
          || this.uma(ulk - 4, 6, new string[] { (string) this.uue(97886), string.Empty })))
      {
        // Any of these windows at ulk + 2 blocks matched. The two-character list blocks it only
        // when neither of the two windows before ulk (from ulk - 3 and ulk - 2) matches.
        if (!this.uma(ulk + 2, 5, new string[] { (string) this.uue(97902), string.Empty })
          && !this.uma(ulk + 2, 4, new string[] { (string) this.uue(97916), string.Empty })
          && !this.uma(ulk + 2, 3, new string[] { (string) this.uue(97928), (string) this.uue(97938), string.Empty })
          && !(this.uma(ulk + 2, 2, new string[] {
                (string) this.uue(97948),
                (string) this.uue(97956),
                (string) this.uue(97964),
                (string) this.uue(97972),
                string.Empty
              })
            && !this.uma(ulk - 3, 8, new string[] { (string) this.uue(97980), string.Empty })
            && !this.uma(ulk - 2, 6, new string[] { (string) this.uue(97830), string.Empty })))
        {
          // These are whole-word and nearby exceptions; the five-character test at position 0
          // counts only when uld is exactly 5.
          if (!this.uma(0, 7, new string[] { (string) this.uue(98000), (string) this.uue(98018), string.Empty })
            && !(this.uma(0, 5, new string[] { (string) this.uue(86188), string.Empty }) && uld == 5)
            && !this.uma(ulk - 2, 5, new string[] {
              (string) this.uue(98036),
              (string) this.uue(98050),
              (string) this.uue(98064),
              (string) this.uue(98078),
              (string) this.uue(98092),
              (string) this.uue(98106),
              (string) this.uue(98120),
              (string) this.uue(98134),
              (string) this.uue(98148),
              string.Empty
            })
            && !this.uma(ulk - 2, 6, new string[] {
              (string) this.uue(98162),
              (string) this.uue(98178),
              (string) this.uue(98194),
              string.Empty
            })
            && !this.uma(ulk - 1, 5, new string[] { (string) this.uue(98210), string.Empty })
            && !this.uma(ulk - 2, 6, new string[] { (string) this.uue(98224), (string) this.uue(98240), string.Empty }))
            matched = true;
        }
      }
      // Gives a second route to the four-string form: ulk + 2 equals ull, the three characters
      // from ulk match, and none of three windows from ulk - 2 does.
      if (matched
        || (ulk + 2 == ull
          && this.uma(ulk, 3, new string[] { (string) this.uue(98256), (string) this.uue(98266), string.Empty })
          && !this.uma(ulk - 2, 5, new string[] {
            (string) this.uue(98276),
            (string) this.uue(98290),
            (string) this.uue(86188),
            string.Empty
          })))
        this.ulq((string) this.uue(52130), (string) this.uue(96686), (string) this.uue(52130), (string) this.uue(98304));
      else
        this.ulr((string) this.uue(96686), (string) this.uue(98304));
      ulk += 2;
      return true;
    }

    /// <summary>
    /// Requires one of three candidates in the three positions after ulk and ulv true at ulk - 1.
    /// It then writes four strings through ulq and consumes two positions, so ulk 2 becomes 4.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private bool uok()
    {
      if (!this.uma(ulk + 1, 3, new string[] {
          (string) this.uue(87932),
          (string) this.uue(98312),
          (string) this.uue(98322),
          string.Empty
        })
        || !this.ulv(ulk - 1))
        return false;
      this.ulq((string) this.uue(91826), (string) this.uue(98332), (string) this.uue(91826), (string) this.uue(98340));
      ulk += 2;
      return true;
    }

    #endregion
  }
}
