/*
 * Turns a calendar-specific month token into a month number, with one parser for Julian dates
 * (months 1 to 12) and one for Hebrew dates (months 1 to 13). Each ParseMonth follows the same
 * path: reject blank input, trim and uppercase it, hash it with 32-bit FNV-1a, pick a switch case
 * by that hash, then confirm with an exact compare against a string fetched by resource id. Every
 * failure yields 0, so 0 is the single "no month" result. The two classes hold no fields, and each
 * calls only its own static helpers.
 */
using System.Runtime.CompilerServices;

namespace Telvozo.Records
{
    internal partial class GedcomDateParser
    {
        /// <summary>
        /// Julian month parser. Its 24 hash cases map onto 12 months: month 9 has three accepted
        /// tokens, month 5 has one, and each other month has two.
        /// </summary>
        internal class JulianDateParser : DateParser
        {
            /// <summary>
            /// Returns 1 to 12 for a recognised token and 0 for blank, unrecognised or
            /// hash-colliding input. Callers therefore cannot tell those failure cases apart.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal override int ParseMonth(string ident)
            {
                // This check must come before normalization, because Trim on a null string would
                // throw. Null, empty and whitespace-only tokens all stop here with 0.
                if (DisableFailureParams(ident))
                {
                    return 0;
                }

                // Trimming comes before uppercasing, and both the hash and the later compare use
                // this normalized value. Input that differs only in surrounding whitespace or
                // letter case therefore reaches the same case label.
                ident = (string)FlushFailureParams(CollectFailureParams(ident));

                // The switch selects a case by hash rather than by string. For example, "A" hashes
                // to 3289118412, which matches no label, so the method returns 0.
                switch (SortFailureParams(ident))
                {
                    // A matching hash alone is not proof, because different strings can share an
                    // FNV-1a hash. Each case therefore confirms with an exact compare, and a
                    // failed compare returns 0 without trying any other case.
                    case 100191296u:
                        return VisitFailureParams(ident, TestFailureParams(215670)) ? 9 : 0;
                    case 458854630u:
                        return VisitFailureParams(ident, TestFailureParams(72368)) ? 5 : 0;
                    case 576297963u:
                        return VisitFailureParams(ident, TestFailureParams(72358)) ? 3 : 0;
                    case 611404412u:
                        return VisitFailureParams(ident, TestFailureParams(72388)) ? 7 : 0;
                    case 644959650u:
                        return VisitFailureParams(ident, TestFailureParams(72378)) ? 6 : 0;
                    case 648211054u:
                        return VisitFailureParams(ident, TestFailureParams(72338)) ? 1 : 0;
                    case 1192164083u:
                        return VisitFailureParams(ident, TestFailureParams(72438)) ? 12 : 0;
                    case 1205678018u:
                        return VisitFailureParams(ident, TestFailureParams(72348)) ? 2 : 0;
                    case 1291946287u:
                        return VisitFailureParams(ident, TestFailureParams(72408)) ? 9 : 0;
                    case 1330134855u:
                        return VisitFailureParams(ident, TestFailureParams(215704)) ? 10 : 0;
                    case 1671875762u:
                        return VisitFailureParams(ident, TestFailureParams(51974)) ? 4 : 0;
                    case 1801298597u:
                        return VisitFailureParams(ident, TestFailureParams(130424)) ? 6 : 0;
                    case 1836076798u:
                        return VisitFailureParams(ident, TestFailureParams(215742)) ? 12 : 0;
                    case 2157882260u:
                        return VisitFailureParams(ident, TestFailureParams(72398)) ? 8 : 0;
                    case 2203564095u:
                        return VisitFailureParams(ident, TestFailureParams(130364)) ? 7 : 0;
                    case 2232428695u:
                        return VisitFailureParams(ident, TestFailureParams(215640)) ? 4 : 0;
                    case 2594384147u:
                        return VisitFailureParams(ident, TestFailureParams(115792)) ? 2 : 0;
                    case 2850964612u:
                        return VisitFailureParams(ident, TestFailureParams(72428)) ? 11 : 0;
                    case 2856220304u:
                        return VisitFailureParams(ident, TestFailureParams(99278)) ? 3 : 0;
                    case 2938968252u:
                        return VisitFailureParams(ident, TestFailureParams(215654)) ? 8 : 0;
                    case 3013250143u:
                        return VisitFailureParams(ident, TestFailureParams(215722)) ? 11 : 0;
                    case 3026939041u:
                        return VisitFailureParams(ident, TestFailureParams(215692)) ? 9 : 0;
                    case 3331647421u:
                        return VisitFailureParams(ident, TestFailureParams(133124)) ? 1 : 0;
                    case 4062278505u:
                        return VisitFailureParams(ident, TestFailureParams(72418)) ? 10 : 0;
                }
                // Reached when the hash matches no label.
                return 0;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void ConnectFailureParams()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }

            /// <summary>
            /// Fetches the expected token for one case by resource id through an external lookup.
            /// It runs only after a hash hit, so each parse makes at most one lookup.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object TestFailureParams(int resourceId)
            {
                return global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(resourceId);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool IncludeFailureParams()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool QueryFailureParams()
            {
                return false;
            }

            /// <summary>
            /// True for null, empty and whitespace-only strings. A non-string argument throws
            /// InvalidCastException at the cast.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool DisableFailureParams(object value)
            {
                return string.IsNullOrWhiteSpace((string)value);
            }

            /// <summary>
            /// Removes leading and trailing whitespace only, so inner spaces remain part of the
            /// token and its hash.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object CollectFailureParams(object value)
            {
                return ((string)value).Trim();
            }

            /// <summary>
            /// The invariant culture keeps the uppercase result, and with it the hash, the same
            /// whatever the current thread culture is.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object FlushFailureParams(object value)
            {
                return ((string)value).ToUpperInvariant();
            }

            /// <summary>
            /// 32-bit FNV-1a hash. It starts from the offset basis, and for each char XORs it in
            /// and then multiplies by the FNV prime. The product wraps modulo 2^32 under C#'s
            /// default unchecked arithmetic.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static uint SortFailureParams(object value)
            {
                string text = (string)value;
                uint hash = 0;
                // A null string hashes to 0 and an empty string to the offset basis 2166136261.
                // ParseMonth never passes null, because it rejects blanks first.
                if (text != null)
                {
                    hash = 2166136261u;
                    foreach (char ch in text)
                    {
                        // Each char is a full 16-bit UTF-16 code unit, so non-ASCII letters change
                        // the high bits of the XOR as well.
                        hash = (ch ^ hash) * 16777619u;
                    }
                }
                return hash;
            }

            /// <summary>
            /// Ordinal, case-sensitive equality through the string == operator. Case-insensitive
            /// matching depends on the FlushFailureParams step applied earlier.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool VisitFailureParams(object value, object other)
            {
                return (string)value == (string)other;
            }
        }

        /// <summary>
        /// Hebrew month parser. Its 26 hash cases map onto 13 months, with exactly two accepted
        /// tokens for each month.
        /// </summary>
        internal class HebrewDateParser : DateParser
        {
            /// <summary>
            /// Runs the same blank check, trim, uppercase, hash and confirm pipeline as the Julian
            /// parser. It returns 1 to 13 on success and 0 otherwise.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal override int ParseMonth(string def)
            {
                // Returns 0 for null or whitespace before RunFailureParams can call Trim on a null
                // string.
                if (PushFailureParams(def))
                {
                    return 0;
                }

                // Trims first, then uppercases with the invariant culture. PrintFailureParams
                // hashes exactly this normalized value.
                def = (string)FillFailureParams(RunFailureParams(def));

                // Case selection by FNV-1a hash. The hash only narrows the input to one candidate
                // token, and the compare inside the case decides.
                switch (PrintFailureParams(def))
                {
                    // A hash hit with a different string returns 0 straight away, the same result
                    // as an unknown token.
                    case 263433963u:
                        return SelectFailureParams(def, ComputeFailureParams(216376)) ? 6 : 0;
                    case 419951384u:
                        return SelectFailureParams(def, ComputeFailureParams(72488)) ? 5 : 0;
                    case 555849622u:
                        return SelectFailureParams(def, ComputeFailureParams(72538)) ? 10 : 0;
                    case 906317976u:
                        return SelectFailureParams(def, ComputeFailureParams(216360)) ? 5 : 0;
                    case 953496686u:
                        return SelectFailureParams(def, ComputeFailureParams(216468)) ? 12 : 0;
                    case 961977064u:
                        return SelectFailureParams(def, ComputeFailureParams(72448)) ? 1 : 0;
                    case 1189326091u:
                        return SelectFailureParams(def, ComputeFailureParams(216452)) ? 11 : 0;
                    case 1334819852u:
                        return SelectFailureParams(def, ComputeFailureParams(216294)) ? 1 : 0;
                    case 1348390922u:
                        return SelectFailureParams(def, ComputeFailureParams(216412)) ? 8 : 0;
                    case 1440184909u:
                        return SelectFailureParams(def, ComputeFailureParams(216346)) ? 4 : 0;
                    case 1453853638u:
                        return SelectFailureParams(def, ComputeFailureParams(216438)) ? 10 : 0;
                    case 1697841696u:
                        return SelectFailureParams(def, ComputeFailureParams(216426)) ? 9 : 0;
                    case 1802845310u:
                        return SelectFailureParams(def, ComputeFailureParams(72498)) ? 6 : 0;
                    case 1819622929u:
                        return SelectFailureParams(def, ComputeFailureParams(72508)) ? 7 : 0;
                    case 1913316077u:
                        return SelectFailureParams(def, ComputeFailureParams(216330)) ? 3 : 0;
                    case 2434909409u:
                        return SelectFailureParams(def, ComputeFailureParams(72458)) ? 2 : 0;
                    case 2443770424u:
                        return SelectFailureParams(def, ComputeFailureParams(72518)) ? 8 : 0;
                    case 2531569533u:
                        return SelectFailureParams(def, ComputeFailureParams(216476)) ? 13 : 0;
                    case 2709572211u:
                        return SelectFailureParams(def, ComputeFailureParams(72558)) ? 12 : 0;
                    case 3091573120u:
                        return SelectFailureParams(def, ComputeFailureParams(216388)) ? 7 : 0;
                    case 3185874805u:
                        return SelectFailureParams(def, ComputeFailureParams(72468)) ? 3 : 0;
                    case 3438469327u:
                        return SelectFailureParams(def, ComputeFailureParams(72528)) ? 9 : 0;
                    case 3776459827u:
                        return SelectFailureParams(def, ComputeFailureParams(216310)) ? 2 : 0;
                    case 3812583096u:
                        return SelectFailureParams(def, ComputeFailureParams(72568)) ? 13 : 0;
                    case 3947995888u:
                        return SelectFailureParams(def, ComputeFailureParams(72548)) ? 11 : 0;
                    case 4217570625u:
                        return SelectFailureParams(def, ComputeFailureParams(72478)) ? 4 : 0;
                }
                // Reached when the hash matches no label.
                return 0;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void SetupFailureParams()
            {
                Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
            }

            /// <summary>
            /// Resource lookup for one Hebrew case's expected token. It is called at most once per
            /// parse, after a hash hit.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ComputeFailureParams(int resourceId)
            {
                return global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(resourceId);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool GetFailureParams()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool SearchFailureParams()
            {
                return false;
            }

            /// <summary>
            /// True for null, empty or whitespace-only input, and throws on non-string arguments.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool PushFailureParams(object value)
            {
                return string.IsNullOrWhiteSpace((string)value);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object RunFailureParams(object value)
            {
                return ((string)value).Trim();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object FillFailureParams(object value)
            {
                return ((string)value).ToUpperInvariant();
            }

            /// <summary>
            /// The same FNV-1a algorithm as the Julian hash. The case labels above depend on these
            /// exact constants and on the char order, so changing either would send valid tokens to
            /// 0.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static uint PrintFailureParams(object value)
            {
                string text = (string)value;
                uint hash = 0;
                if (text != null)
                {
                    // Offset basis. An empty string returns this value unchanged.
                    hash = 2166136261u;
                    foreach (char ch in text)
                    {
                        hash = (ch ^ hash) * 16777619u;
                    }
                }
                return hash;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool SelectFailureParams(object value, object other)
            {
                return (string)value == (string)other;
            }
        }
    }
}
