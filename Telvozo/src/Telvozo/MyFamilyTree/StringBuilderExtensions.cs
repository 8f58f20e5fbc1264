/*
 * Trims trailing whitespace from a StringBuilder in place and returns the same instance, passing
 * null and empty builders straight through.
 */
using System.Runtime.CompilerServices;
using System.Text;

namespace Telvozo.MyFamilyTree
{
    internal static class StringBuilderExtensions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static StringBuilder TrimEnd(this object builder)
        {
            int index;
            if (builder == null) return (StringBuilder)builder;
            if (GetLength(builder) == 0) return (StringBuilder)builder;
            // Walks back from the last character: for "ab  " the index stops at 1, and for
            // all-whitespace text it reaches -1.
            for (index = GetLength(builder) - 1; index >= 0 && IsWhiteSpace(GetChar(builder, index)); index--);
            // Length is only cut when trailing whitespace was found, here to 2 or to 0.
            if (index < GetLength(builder) - 1) SetLength(builder, index + 1);
            return (StringBuilder)builder;
        }

        [MethodImpl(MethodImplOptions.NoInlining)] internal static int GetLength(object builder) { return ((StringBuilder)builder).Length; }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static char GetChar(object builder, int index) { return ((StringBuilder)builder)[index]; }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static bool IsWhiteSpace(char value) { return char.IsWhiteSpace(value); }
        [MethodImpl(MethodImplOptions.NoInlining)] internal static void SetLength(object builder, int length) { ((StringBuilder)builder).Length = length; }
    }
}
