namespace MyFamilyTree.Messages {
    using Telvozo.MyFamilyTreeLocalization;
    using MyFamilyTree.Workers;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Printing;
    using System.Runtime.CompilerServices;
    using System.Security;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;

    /// <summary>
    /// Implements string helpers.
    /// </summary>
    internal static partial class TextExtensions {
        /// <summary>
        /// The pattern used to replace parts of a string.
        /// </summary>
        static readonly Regex stubConnection;
        
        /// <summary>
        /// The per-thread string buffer.
        /// </summary>
        static readonly ThreadLocal<StringBuilder> m_ParamConnection;

        /// <summary>
        /// Determines whether the specified value is equal to.
        /// </summary>
        /// <param name="v">The first string.</param>
        /// <param name="visitor">The second string.</param>
        /// <param name="ignoreCaseAndSymbols">If set to <c>true</c>, compare ignoring case, non-spacing characters and symbols.</param>
        /// <returns>True if the value is equal, false otherwise.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AreEqual(this Object v, object visitor, bool ignoreCaseAndSymbols=false) {
            // Both branches treat null and empty as the same value, so a null and an empty string
            // compare equal, and a null against a non-empty string compares unequal without
            // calling String.Compare.
            if (ignoreCaseAndSymbols) {
                if (String.IsNullOrEmpty((String)v)) {
                    return String.IsNullOrEmpty((String)visitor);
                }
                #pragma warning disable 0436
                // The invariant culture keeps the result the same whatever the user's culture.
                // With these options, strings differing only in case, accents or punctuation
                // compare equal.
                return String.Compare(
                    (String)v,
                    (String)visitor,
                    (CultureInfo)CultureInfo.InvariantCulture,
                    CompareOptions.IgnoreNonSpace |
                    CompareOptions.IgnoreSymbols | CompareOptions.IgnoreCase) == 0;
                #pragma warning restore 0436
            } else {
                // When v is null or empty the ordinal comparison is never reached, so a null v
                // never causes a call on a null reference.
                if (String.IsNullOrEmpty((String)v)) {
                    return String.IsNullOrEmpty((String)visitor);
                }
                #pragma warning disable 0436
                // An ordinal comparison is case and culture sensitive at the code unit level, so
                // "a" and "A" are different here.
                return ((String)v).Equals((String)visitor, StringComparison.Ordinal);
                #pragma warning restore 0436
            }
        }

        /// <summary>
        /// Converts a normal string into a SecureString.
        /// </summary>
        /// <param name="value">The string to convert.</param>
        /// <returns>A SecureString, or null if the string is null or white space.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static SecureString ResetList(this Object value) {
            // A string of only white space gives null rather than an empty SecureString, so
            // callers must check for null.
            if (String.IsNullOrWhiteSpace((String)value)) {
                return null;
            }
            SecureString secureString = new SecureString();
            // The copy is taken before appending, so the loop reads a fixed array rather than
            // indexing the string.
            char[] charArray = ((String)value).ToCharArray();
            // The outer loop always runs exactly once because of the break after the inner loop.
            while (true) {
                for (Int32 charNumber=0;
                     charNumber < charArray.Length;
                     charNumber++) {
                    Char c = charArray[charNumber];
                    secureString.AppendChar(c);
                }
                break;
            }
            return secureString;
        }

        /// <summary>
        /// Encloses the value for use in a separated list when it holds special characters.
        /// </summary>
        /// <param name="i">The object to convert.</param>
        /// <returns>The enclosed value, or the value itself.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        #pragma warning disable 0436
        internal static String LoginList(this Object i) {
        #pragma warning restore 0436
            // A null input is returned as null and no buffer is touched.
            if (i == null) {
                return (String)i;
            }

            // Quoting is needed when the value holds any of these fixed markers or any character
            // of the current UI culture's list separator. The separator is read on each call, so a
            // change of UI language changes the result.
            Boolean needsQuotes =
                ((String)i).Contains((string)CustomerCustomer.DeleteGenericInitializer(38388)) ||
                ((String)i).Contains((string)CustomerCustomer.DeleteGenericInitializer(161804)) ||
                ((String)i).Contains((string)CustomerCustomer.DeleteGenericInitializer(135870)) ||
                ((String)i).Contains((string)CustomerCustomer.DeleteGenericInitializer(58618)) ||
                ((String)i).Contains((string)CustomerCustomer.DeleteGenericInitializer(29346)) ||
                ((String)i).IndexOfAny(((CultureInfo)LocalizationManager.CurrentUICulture).TextInfo.ListSeparator.ToCharArray()) != -1;
            if (!needsQuotes) {
                return (String)i;
            }

            // The buffer is per thread, so concurrent callers never share it. It is cleared first
            // because another method on the same thread may have left text in it.
            StringBuilder location = m_ParamConnection.Value;
            location.Clear();
            location.Append(CustomerCustomer.DeleteGenericInitializer(135870));
            String x = (String)i;
            for (Int32 a = 0; a < x.Length; ++a) {
                Char spec = x[a];
                location.Append(spec);
                // Each double quote is written twice, so a value holding one quote comes out with
                // two inside the enclosing markers.
                if (spec == '"') {
                    location.Append('"');
                }
            }
            location.Append(CustomerCustomer.DeleteGenericInitializer(135870));
            // This replacement runs on the whole built text, including the enclosing markers and
            // doubled quotes, so it must stay after the quoting loop.
            location.Replace((string)CustomerCustomer.DeleteGenericInitializer(161810), (string)CustomerCustomer.DeleteGenericInitializer(35294));
            String result = location.ToString();
            // The buffer is cleared after the result is taken, so text is not held in the
            // per-thread buffer between calls.
            location.Clear();
            return result;
        }

        /// <summary>
        /// Removes every match of the pattern from the string.
        /// </summary>
        /// <returns>A string.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static String PatchList(this Object init) {
            // A null input is passed straight to Regex.Replace, which throws
            // ArgumentNullException.
            return TextExtensions.stubConnection.Replace((String)init, String.Empty);
        }

        /// <summary>
        /// Replaces every match of the pattern with its formatted character code.
        /// </summary>
        /// <returns>The replaced string.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static String VisitList(this Object value)
        {
            // The evaluator is created on the first call and cached in a static field. Two threads
            // may each create one at the same time, which gives the same result.
            return TextExtensions.stubConnection.Replace((String)value, TextExtensions.VisitorRegistry.m_MessageRegistry ?? (
                TextExtensions.VisitorRegistry.m_MessageRegistry = new MatchEvaluator(TextExtensions.VisitorRegistry._PropertyRegistry.VisitClass)));
        }

        /// <summary>
        /// A generator method to split a string into multiple parts of the same length
        ///  (with the exception of the last one).
        /// </summary>
        /// <param name="info">The string to split.</param>
        /// <param name="offset_second">The length of each part when split.</param>
        /// <returns>An <see cref="IEnumerable">IEnumerable&lt;String&gt;</see>.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IEnumerable<String> ValidateList(this Object info, int offset_second) {
            // State -2 marks the object as not yet enumerated, so the first GetEnumerator on the
            // same thread can reuse it. The argument checks are deferred until the first MoveNext.
            Info inner = new Info(-2);
            inner.textArgument = (String) info;
            inner.partLengthArgument = offset_second;
            return inner;
        }
        
        /// <summary>
        /// Splits the string into parts whose UTF-8 byte counts fit the given limits.
        /// </summary>
        /// <param name="key">The string to split.</param>
        /// <param name="tokenPtr">The number of the first part.</param>
        /// <param name="third">The text written before the first part.</param>
        /// <param name="connection2">Not used.</param>
        /// <param name="v3_size">The bytes reserved in each part.</param>
        /// <param name="last4_X">The maximum bytes to use for the first part.</param>
        /// <exception cref="ArgumentNullException">if key was null.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IEnumerable<String> ChangeList(this Object key, int tokenPtr, Object third, Object connection2, int v3_size, int last4_X) {
            // This method builds the whole list at once, unlike ValidateList, so a null key throws
            // at the call itself.
            List<String> local = new List<String>();
            if (key == null) {
                throw new ArgumentNullException((string)CustomerCustomer.DeleteGenericInitializer(38110));
            }

            // The byte counts of the prefix and of the part number are subtracted from the first
            // part's budget. For example, tokenPtr 9 takes 1 byte while tokenPtr + 1 = 10 takes 2.
            Int32 collectorP = Encoding.UTF8.GetByteCount((String)third);
            Int32 padRight = Encoding.UTF8.GetByteCount(tokenPtr.ToString(
                CultureInfo.InvariantCulture));
            Int32 padTop = Encoding.UTF8.GetByteCount((tokenPtr + 1).ToString(
                CultureInfo.InvariantCulture));
            // This shares the per-thread buffer with LoginList, so it must be cleared before use.
            StringBuilder printer = m_ParamConnection.Value;
            printer.Clear();
            Int32 retValue = 0;
            for (Int32 idx = 0; idx < ((String)key).Length; ++idx) {
                // A break is allowed only between two characters that are neither marks nor space
                // separators, so a base character and its combining mark are never split apart.
                Boolean anyNewline = retValue > 0 && 
                    InvokeList(((String)key)[idx - 1]) && 
                    InvokeList(((String)key)[idx]);
                Int32 nextLimit = 0;
                // This looks ahead to the next break point. nextLimit holds the UTF-8 bytes up to
                // it, and stays 0 when there is no later break.
                for (Int32 next = idx + 1; next < ((String)key).Length; ++next) {
                    if (InvokeList(((String)key)[next]) && 
                        InvokeList(((String)key)[next - 1])) {
                        nextLimit = Encoding.UTF8.GetByteCount(
                            ((String)key).Substring(idx, next - idx));
                        break;
                    }
                }
                // This is the byte budget for later parts. For example, with padTop 2 and v3_size
                // 10: 255 - 2 - 4 - 10 - 1 - 1 = 237.
                Int32 maximumBytes = 255 - padTop - 4 - v3_size - 1 - 1;
                // The first part uses the smaller of last4_X and a budget built from padRight and
                // the prefix bytes instead of padTop and 4.
                if (!local.Any()) {
                    Int32 bytesUsed = 255 - padRight - collectorP - v3_size - 1 - 1;
                    maximumBytes = Math.Min(last4_X, bytesUsed);
                }
                // At a break point, the part is closed early if the text up to the next break
                // would not fit. Otherwise a part closes before a character that would overfill it.
                if ((anyNewline && (retValue + nextLimit >= 
                    maximumBytes)) || (!anyNewline && 
                    retValue + Encoding.UTF8.GetByteCount(new[] { ((String)key)[idx] }) > maximumBytes)) {
                    local.Add(printer.ToString());
                    retValue = 0;
                    printer.Clear();
                }
                // The byte count is per char, so each half of a surrogate pair is counted on its
                // own.
                retValue += Encoding.UTF8.GetByteCount(
                    new[] { ((String)key)[idx] });
                printer.Append(((String)key)[idx]);
                // The last part is added when the final character is reached. An empty key
                // therefore gives an empty list.
                if (idx + 1 == ((String)key).Length) {
                    local.Add(printer.ToString());
                    retValue = 0;
                    printer.Clear();
                }
            }
            return local;
        }

        /// <summary>
        /// Splits the string into multiple parts.
        /// </summary>
        /// <param name="first">The object to split.</param>
        /// <param name="sizes">The size of each part, with the last one being variable.</param>
        /// <returns>The parts of the string.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static String[] StartList(this Object first, params int[] sizes) {
            // This returns null when there are more sizes than characters. A null first throws
            // NullReferenceException here.
            if (sizes.Length > ((String)first).Length) {
                return null;
            }

            int numAvailableSizes = sizes.Length;
            // An extra slot is added for the remainder unless the count of sizes equals the
            // length. In that case the last size is ignored and the final slot takes the rest.
            if (numAvailableSizes < ((String)first).Length) {
                numAvailableSizes++;
            }

            String[] result = new String[numAvailableSizes];

            int currentPositon = 0;

            for (int sizeIndex = 0; sizeIndex < numAvailableSizes; sizeIndex++) {
                if (sizeIndex + 1 == numAvailableSizes) {
                    // The last slot takes everything left, whatever its size. For example,
                    // "abcdef" with sizes 2,1 gives "ab", "c", "def".
                    result[sizeIndex] = ((String)first).Substring(currentPositon);
                    continue;
                }
                // Substring throws ArgumentOutOfRangeException if the sizes run past the end of
                // the string.
                result[sizeIndex] = ((String)first).Substring(currentPositon, sizes[sizeIndex]);
                currentPositon += sizes[sizeIndex];
            }

            return result;
        }

        /// <summary>
        /// Counts the positions at which both strings hold the same character.
        /// </summary>
        /// <param name="last">The first string.</param>
        /// <param name="caller">The second string.</param>
        /// <returns>The number of characters that are equal in both strings. </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int QueryList(Object last, Object caller) {
            GlobalServiceFactory service_factory = new GlobalServiceFactory();
            service_factory._ConsumerRegistry = (String)last;
            service_factory.classRegistry = (String)caller;
            // Only the overlap is compared. For example, "abcd" and "abx" give 2, and a null
            // argument throws.
            return Enumerable.Range(0, Math.Min(service_factory._ConsumerRegistry.Length, service_factory.classRegistry.Length)).
                Count<int>(service_factory.ChangeClass);
        }
        
        /// <summary>
        /// Counts the number of given character in the string.
        /// </summary>
        /// <param name="task">The string in which to seek.</param>
        /// <param name="lengthpred">The start position at which the seek begins (inclusive).</param>
        /// <param name="column_c">The end position at which the seek ends (inclusive).</param>
        /// <param name="spec2">The character to find.</param>
        /// <returns>Number of occurences of a sequence over a range.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ConcatList(this Object task, int lengthpred, int column_c, char spec2) {
            Int32 end = 0;
            while (true) { 
                Int32 start = 0;
                start = lengthpred;
                // Both bounds are inclusive. For example, a range of 0 to 2 checks 3 characters.
                // An end beyond the array throws IndexOutOfRangeException.
                while (start <= column_c) {
                    // task must be a char array, not a string, or the cast throws
                    // InvalidCastException.
                    if (((char[])task)[start] != spec2) {
                        ++start;
                        continue;
                    }
                    ++end;
                    ++start;
                }
                break;
            }
            return end;
        }

        /// <summary>
        /// Static constructor for <see cref="TextExtensions"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static TextExtensions() {
            // The pattern must be built before the fields are used. Both are readonly and are set
            // only here.
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            stubConnection = new Regex((string)CustomerCustomer.DeleteGenericInitializer(161816), RegexOptions.Compiled);
            // Each thread gets its own 256-character builder, created on first access through
            // ValidateClass.
            m_ParamConnection = new ThreadLocal<StringBuilder>(TextExtensions.VisitorRegistry._PropertyRegistry.ValidateClass);
        }

        /// <summary>
        /// Determines whether the character is neither a mark nor a space separator.
        /// </summary>
        /// <param name="instance">The character.</param>
        /// <returns><c>true</c> if the character is neither a mark nor a space separator; otherwise, <c>false</c>.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool InvokeList(char instance) {
            UnicodeCategory unic_category_list = CharUnicodeInfo.GetUnicodeCategory(  
                                     #pragma warning disable 1462
                                     instance
                                     #pragma warning restore 1462
                                 );
            // The three mark categories are consecutive in UnicodeCategory, which is what makes
            // this range test valid.
            if (unic_category_list >= UnicodeCategory.NonSpacingMark &&
                unic_category_list <= UnicodeCategory.EnclosingMark) {
                return false;
            }
            return unic_category_list != UnicodeCategory.SpaceSeparator;
        }
    }
}
