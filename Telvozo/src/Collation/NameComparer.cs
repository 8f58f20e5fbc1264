/*
 * Sorts null or empty strings after non-empty ones and passes every other pair to
 * NativeMethods.StrCmpLogicalW.
 */
using System.Collections.Generic;
//
using qc;

namespace Collation
{
    internal class NameComparer : IComparer<string>
    {
        public int Compare(string s1, string s2)
        {
            if (string.IsNullOrEmpty(s1))
            {
                if (!string.IsNullOrEmpty(s2))
                {
                    return 1;
                }
            }
            else if (string.IsNullOrEmpty(s2))
            {
                return -1;
            }

            // When both strings are null or empty, ?? turns each null into an empty string, so the
            // native call gets two empty strings.
            var s1_ = s1 ?? string.Empty; //-V3080
            var s2_ = s2 ?? string.Empty; //-V3080

            var strCmpLogRes = NativeMethods.StrCmpLogicalW(s1_, s2_);

            return strCmpLogRes;
        }
    }
}
