/*
 * Computes the edit distance between two strings, counting insertions, deletions, substitutions
 * and swaps of two adjacent characters, by dynamic programming over rows indexed by the second
 * string. Three arrays of length first+1 are rotated from row to row, so memory grows with the
 * first string only. The helpers cast their object arguments to string, so any other type throws
 * InvalidCastException.
 */
using System;
using App.MathUtilities;

namespace TextMetrics
{
    internal abstract class EditDistanceCalculator
    {
        internal static int Distance(object a, object b)
        {
            // A null or empty first text yields the second's length, or 0 when both are null or
            // empty.
            if (IsEmptyText(a))
                return string.IsNullOrEmpty((string)b) ? 0 : GetTextLength(b);
            if (string.IsNullOrEmpty((string)b))
                return GetTextLength(a);

            int firstLength = GetTextLength(a);
            int secondLength = GetTextLength(b);
            int[] previous = new int[firstLength + 1];
            int[] beforePrevious = new int[firstLength + 1];
            int[] current = new int[firstLength + 1];
            for (int i = 0; i <= firstLength; i++)
                previous[i] = i;

            for (int j = 1; j <= secondLength; j++)
            {
                char secondChar = ((string)b)[j - 1];
                current[0] = j;
                for (int l = 1; l <= firstLength; l++)
                {
                    int cost = CharAt(a, l - 1) == secondChar ? 0 : 1;
                    current[l] = MinOfThree(current[l - 1] + 1, previous[l] + 1, previous[l - 1] + cost);
                    // Example "ab" against "ba": at j=2, l=2 the cell is first 2, but the swap
                    // test matches and beforePrevious[0]+1 gives 1, which is the result.
                    if (l > 1 && j > 1
                        && ((string)a)[l - 1] == CharAt(b, j - 2)
                        && ((string)a)[l - 2] == CharAt(b, j - 1))
                        current[l] = SmallerOf(current[l], beforePrevious[l - 2] + cost);
                }
                // The rows are rotated instead of reallocated, reusing the oldest row; current is
                // fully overwritten before it is read again.
                int[] recycled = beforePrevious;
                beforePrevious = previous;
                previous = current;
                current = recycled;
            }
            return previous[firstLength];
        }
        internal static bool IsEmptyText(object a)
        {
            return string.IsNullOrEmpty((string)a);
        }
        internal static int GetTextLength(object a)
        {
            return ((string)a).Length;
        }
        internal static char CharAt(object a, int b)
        {
            return ((string)a)[b];
        }
        internal static int MinOfThree(int t1, int t2, int t3)
        {
            return MathHelpers.Min(t1, t2, t3);
        }
        internal static int SmallerOf(int a, int b)
        {
            return Math.Min(a, b);
        }
    }
}
