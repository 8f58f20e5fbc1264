/*
 * Non-inlined wrappers over string, array and regex operations that take and return object, so
 * callers cast at each use and a wrong type throws InvalidCastException. Two wrappers forward to
 * helpers in other classes. One maps an integer key to a value that every caller shown casts to
 * string. The other checks a span of the char buffer for ReadValue. LineCursor carries the read
 * position, the cleaned length and the buffer through the Read steps.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;

namespace Telvozo.Mocks
{
    internal partial class GedcomLineParser
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool VerifyDistributedMapping()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool LoginDistributedMapping()
        {
            return false;
        }

        /// <summary>
        /// Copies the cleaned line into the shared buffer and returns how many chars were written;
        /// a null line gives 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int WriteDistributedMapping(object a)
        {
            return CleanLine(a);
        }

        /// <summary>
        /// Returns true for null and for an empty string; a non-string argument throws on the cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CheckDistributedMapping(object a)
        {
            return string.IsNullOrEmpty((string)a);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RateDistributedMapping(object a, int b, int c)
        {
            Array.Clear((Array)a, b, c);
        }

        /// <summary>
        /// With an empty array, TrimStart removes leading white space, which is how CleanLine uses
        /// it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InstantiateDistributedMapping(object a, object b)
        {
            return ((string)a).TrimStart((char[])b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static char ForgotDistributedMapping(object a, int b)
        {
            return ((string)a)[b];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int CalculateDistributedMapping(object a)
        {
            return ((string)a).Length;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InvokeDistributedMapping()
        {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }

        /// <summary>
        /// Each call site passes a fixed integer key, and every caller shown treats the result as a
        /// string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CountDistributedMapping(int info_Y)
        {
            return global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(info_Y);
        }

        /// <summary>
        /// Forwards the char array, a start index, an end index and a char to ConcatList; ReadValue
        /// treats a result of zero as a match.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int RegisterDistributedMapping(object a, int lengthpred, int column_c, char spec2)
        {
            return global::MyFamilyTree.Messages.TextExtensions.ConcatList(a, lengthpred, column_c, spec2);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RevertDistributedMapping(object a)
        {
            return ((string)a).Trim();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AssetDistributedAccount(object a, System.Text.NormalizationForm b)
        {
            return ((string)a).Normalize(b);
        }

        /// <summary>
        /// Compares with string ==, which is ordinal and case-sensitive, so two nulls are equal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PrepareDistributedAccount(object a, object b)
        {
            return (string)a == (string)b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChangeDistributedAccount(object a, object b)
        {
            return ((System.Text.RegularExpressions.Regex)a).Split((string)b);
        }

        /// <summary>
        /// Has the same body as PatchDistributedAccount; Replace throws when the search string b is
        /// null or empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DefineDistributedAccount(object a, object b, object c)
        {
            return ((string)a).Replace((string)b, (string)c);
        }

        /// <summary>
        /// String concatenation treats null as empty, so a null Data plus a part yields just the
        /// part.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DeleteDistributedAccount(object a, object b)
        {
            return ((string)a) + ((string)b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PatchDistributedAccount(object a, object b, object c)
        {
            return ((string)a).Replace((string)b, (string)c);
        }

        /// <summary>
        /// Passed by ref through the Read methods so each one advances the caller's Position; Auto
        /// layout lets the runtime choose the field order.
        /// </summary>
        [StructLayout(LayoutKind.Auto)]
        private struct LineCursor
        {
            public int Position;
            public int Length;
            public char[] Buffer;
        }
    }
}
