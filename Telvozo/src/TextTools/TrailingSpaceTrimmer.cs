/*
 * Removes trailing whitespace from a StringBuilder in place and returns that same builder. A null
 * or empty builder is returned unchanged.
 */
using System.Text;

namespace TextTools
{
    internal static class TrailingSpaceTrimmer
    {
        public static StringBuilder TrimTrailingWhitespace(this object text)
        {
            StringBuilder builder = (StringBuilder)text;
            if (builder == null || builder.Length == 0)
            {
                return builder;
            }

            int index = builder.Length - 1;
            while (index >= 0 && char.IsWhiteSpace(builder[index]))
            {
                index--;
            }

            // The builder is shortened only when some trailing whitespace was found.
            // All-whitespace text ends with index -1, which gives length 0.
            if (index < builder.Length - 1)
            {
                builder.Length = index + 1;
            }
            return builder;
        }
    }
}
