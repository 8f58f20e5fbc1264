namespace MyFamilyTree.Messages
{
    using MyFamilyTree.Workers;
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Implements string helpers.
    /// </summary>
    internal static partial class TextExtensions
    {

        /// <summary>
        /// Whether the string is null or empty.
        /// </summary>
        /// <param name="value">The string to check.</param>
        /// <returns>
        /// True if the string is null or empty. False otherwise.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean ViewDistributedIterator(Object value)
        {
            // The argument is cast to String, so a non-string argument throws InvalidCastException
            // rather than returning false.
            return String.IsNullOrEmpty((String)value);
        }

        /// <summary>
        /// This returns the invariant culture typed as Object, so the caller must cast it back to
        /// CultureInfo.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object InitDistributedIterator() { return CultureInfo.InvariantCulture; }

        /// <summary>
        /// Compare the two specified strings.
        /// </summary>
        /// <param name="first">The first string.</param>
        /// <param name="second">The second string.</param>
        /// <param name="culture">The culture info.</param>
        /// <param name="options">The comparison options.</param>
        /// <returns>A negative number, 0, or a positive number depending on whether
        /// the first string precedes, is at the same position in the sort order as,
        /// or follows the second string.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Int32 FindDistributedIterator(Object first, Object second, Object culture, System.Globalization.CompareOptions options)
        {
            // A null string sorts before any other string in String.Compare. A culture argument
            // that is not a CultureInfo fails at the cast.
            return System.String.Compare((String)first, (String)second, (CultureInfo)culture, options);
        }

        /// <summary>
        /// Check whether the two objects are equal.
        /// </summary>
        /// <param name="first">The first string.</param>
        /// <param name="second">The second string.</param>
        /// <param name="comparison">The string comparison options.</param>
        /// <returns>True if equals. False otherwise.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool UpdateDistributedIterator(Object first, Object second, System.StringComparison comparison)
        {
            // Unlike AreEqual, a null first argument throws here instead of being treated as
            // empty.
            return ((String)first).Equals((String)second, comparison);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ExcludeDistributedIterator() { return true; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CustomizeDistributedIterator() { return false; }

        /// <summary>
        /// Indicates whether the object is null or 
        /// contains only white space.
        /// </summary>
        /// <param name="value">The string to check.</param>
        /// <returns>True if the object contains only white space.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ValidateDistributedIterator(Object value)
        {
            // A null value also returns true, so callers cannot tell null from a blank string by
            // this result.
            return String.IsNullOrWhiteSpace((String)value);
        }

        /// <summary>
        /// Get the array of characters for the object.
        /// </summary>
        /// <param name="value">The string to decompose.</param>
        /// <returns>The list of decomposed characters.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object ReflectDistributedIterator(Object value)
        {
            // This returns a new array on each call, so changing it does not change the string.
            return ((String)value).ToCharArray();
        }

        /// <summary>
        /// The first argument must be a SecureString, or the cast throws. AppendChar also throws if
        /// that SecureString has been made read-only or disposed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResetDistributedIterator(Object secureString, char character)
        {
            ((System.Security.SecureString)secureString).AppendChar(character);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object IncludeDistributedIterator(int stringId) { return CustomerCustomer.DeleteGenericInitializer(stringId); }

        /// <summary>
        /// Whether the object string contains the value.
        /// </summary>
        /// <param name="text">The string to check.</param>
        /// <param name="part">The substring to match.</param>
        /// <returns>True if contains value. False otherwise.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool QueryDistributedIterator(Object text, Object part)
        {
            // Contains throws when part is null. An empty part always gives true.
            return ((String)text).Contains((String)part);
        }

        /// <summary>
        /// This reads the current UI culture at the time of the call, not at start-up.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object ConnectDistributedIterator() { return Telvozo.MyFamilyTreeLocalization.LocalizationManager.CurrentUICulture; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object TestDistributedIterator(Object culture) { return ((CultureInfo)culture).TextInfo; }

        /// <summary>
        /// The list separator may be longer than one character. LoginList splits it into characters
        /// and matches any of them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object DisableDistributedIterator(Object textInfo) { return ((TextInfo)textInfo).ListSeparator; }

        /// <summary>
        /// The position of the first of the characters
        /// in the string.
        /// </summary>
        /// <param name="text">The string to check for.</param>
        /// <param name="characters">The char array to check with.</param>
        /// <returns>The index of the first occurrence, or -1.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int CollectDistributedIterator(Object text, Object characters)
        {
            // This returns -1 when no character matches or when the array is empty.
            return ((String)text).IndexOfAny((Char[])characters);
        }

        /// <summary>
        /// Clear returns the same builder, so the result can be chained.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object FlushDistributedIterator(Object builder) { return ((StringBuilder)builder).Clear(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object SortDistributedIterator(Object builder, Object text) { return ((StringBuilder)builder).Append((String)text); }

        /// <summary>
        /// A character.
        /// </summary>
        /// <param name="text">The string.</param>
        /// <param name="index">The index of the character to get.</param>
        /// <returns>The character.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static char VisitDistributedIterator(Object text, int index)
        {
            return ((String)text)[index];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object GetDistributedIterator(Object builder, char character) { return ((StringBuilder)builder).Append(character); }

        /// <summary>
        /// The length of the string.
        /// </summary>
        /// <param name="text">The string whose length is needed.</param>
        /// <returns>The length of the string.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Int32 SearchDistributedIterator(Object text)
        {
            return ((String)text).Length;
        }

        /// <summary>
        /// This replaces in place and returns the same builder. A null or empty old value throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object SetupDistributedIterator(Object builder, Object oldValue, Object newValue) { return ((StringBuilder)builder).Replace((String)oldValue, (String)newValue); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object ComputeDistributedIterator(Object regex, Object input, Object replacement) { return ((System.Text.RegularExpressions.Regex)regex).Replace((String)input, (String)replacement); }

        /// <summary>
        /// The evaluator is called once for each match, in order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object PushDistributedIterator(Object regex, Object input, Object evaluator) { return ((System.Text.RegularExpressions.Regex)regex).Replace((String)input, (MatchEvaluator)evaluator); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object RunDistributedIterator(Object text, int startIndex) { return ((String)text).Substring (startIndex); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object FillDistributedIterator(Object text, int startIndex, int length) { return ((String)text).Substring(startIndex, length); }

        /// <summary>
        /// Comparison of two string lengths.
        /// </summary>
        /// <param name="first">The first length.</param>
        /// <param name="second">The second length.</param>
        /// <returns>The smaller of both.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int PrintDistributedIterator(int first, int second)
        {
            // This is used to keep substring lengths within the remaining text.
            return Math.Min(first, second);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SelectDistributedIterator() { Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils (); }

        /// <summary>
        /// This classifies a single UTF-16 code unit, so a surrogate half is reported as Surrogate.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static UnicodeCategory LogoutDistributedIterator(Char character) { return CharUnicodeInfo.GetUnicodeCategory(character); }
    }
}
