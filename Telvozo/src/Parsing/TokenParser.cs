/*
 * Turns text into a small integer by trimming and upper-casing it, then comparing it against
 * strings looked up by id in StringTable. Code keys are tried first, then name keys unless names
 * are disallowed. All three parsers share TryMatch, which walks parallel key and value arrays.
 * TryParseCode also changes its values depending on whether an optional year passes a leap test,
 * and every parser returns false with value 0 on null, blank or unmatched input.
 */
using Localization3;

namespace Parsing
{
    internal abstract class TokenParser
    {
        /// <summary>
        /// Values 1 to 13 are returned by position for key arrays with no value table of their own;
        /// UnitCodeKeys has 12 entries, so it only reaches 1 to 12.
        /// </summary>
        private static readonly int[] SequentialValues = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13 };

        private static readonly int[] TokenCodeKeys = { 57314, 57326, 57338, 57350, 57362, 57374, 57386, 57398, 57410, 57422, 57434, 57446, 57458 };
        private static readonly int[] TokenNameKeys = { 93496, 93522, 93542, 93562, 93578, 93598, 93616, 93636, 93654, 93674, 93694, 93716, 93738 };

        private static readonly int[] CycleCodeKeys = { 57590, 57600, 57610, 57620, 57630, 57640, 57650, 57660, 57670, 57680, 57690, 57700, 57710 };
        /// <summary>
        /// There are fourteen names against thirteen codes; in TryParseCode the sixth and seventh
        /// names both yield the sixth value, which depends on the leap test.
        /// </summary>
        private static readonly int[] CycleNameKeys = { 93780, 93796, 93816, 93832, 93846, 93862, 93874, 93900, 93924, 93938, 93950, 93964, 93980, 93988 };

        private static readonly int[] UnitCodeKeys = { 57470, 57480, 57490, 57500, 57510, 57520, 57530, 57540, 57550, 57560, 57570, 57580 };
        private static readonly int[] UnitNameKeys = { 94000, 94018, 94038, 94052, 94066, 94078, 94090, 91546, 94106, 94124, 94144 };
        /// <summary>
        /// Parallel to UnitNameKeys; 5 is skipped, so no unit name yields 5.
        /// </summary>
        private static readonly int[] UnitNameValues = { 1, 2, 3, 4, 6, 7, 8, 9, 10, 11, 12 };

        internal static bool TryReadToken(object text, out int value, bool allowNames = true)
        {
            value = 0;
            if (IsBlank(text))
            {
                return false;
            }

            string token = ((string)TrimText(text)).ToUpperInvariant();
            if (TryMatch(token, TokenCodeKeys, SequentialValues, out value))
            {
                return true;
            }

            return allowNames && TryMatch(token, TokenNameKeys, SequentialValues, out value);
        }

        internal static bool TryParseCode(object text, out int value, int? year = null, bool allowNames = true)
        {
            value = 0;
            if (string.IsNullOrWhiteSpace((string)text))
            {
                return false;
            }

            string token = ((string)text).Trim().ToUpperInvariant();
            // With no year the test is false. Year 3 gives (21+1)%19 = 3, below 7, so the sixth
            // entries yield 6; year 1 gives 8, so they yield 7, the same as the next entry.
            bool isLeapYear = year.HasValue && (year.Value * 7 + 1) % 19 < 7;
            int sixthValue = isLeapYear ? 6 : 7;

            int[] codeValues = { 1, 2, 3, 4, 5, sixthValue, 7, 8, 9, 10, 11, 12, 13 };
            int[] nameValues = { 1, 2, 3, 4, 5, sixthValue, sixthValue, 7, 8, 9, 10, 11, 12, 13 };

            if (TryMatch(token, CycleCodeKeys, codeValues, out value))
            {
                return true;
            }

            return allowNames && TryMatch(token, CycleNameKeys, nameValues, out value);
        }

        internal static bool TryParseUnit(object text, out int value, bool allowNames = true)
        {
            value = 0;
            if (IsBlank(text))
            {
                return false;
            }

            string token = ((string)TrimText(text)).ToUpperInvariant();
            if (TryMatch(token, UnitCodeKeys, SequentialValues, out value))
            {
                return true;
            }

            return allowNames && TryMatch(token, UnitNameKeys, UnitNameValues, out value);
        }

        /// <summary>
        /// Linear scan where the first match wins, and values must be at least as long as keys. The
        /// comparison is exact, which is why callers upper-case the token first.
        /// </summary>
        private static bool TryMatch(string token, int[] keys, int[] values, out int value)
        {
            for (int i = 0; i < keys.Length; i++)
            {
                if (IsEqual(token, ResolveString(keys[i])))
                {
                    value = values[i];
                    return true;
                }
            }

            value = 0;
            return false;
        }

        internal static bool IsBlank(object text)
        {
            // The cast throws for a non-string object; null counts as blank.
            return string.IsNullOrWhiteSpace((string)text);
        }

        internal static object TrimText(object text)
        {
            return ((string)text).Trim();
        }

        internal static object ResolveString(int id)
        {
            return StringTable.cwao(id);
        }

        internal static bool IsEqual(object first, object second)
        {
            return (string)first == (string)second;
        }

        internal static uint HashText(object text)
        {
            return StringHasher.ComputeStringHash((string)text);
        }
    }
}
