/*
 * Turns a month token into a month number from 1 to 13, or 0 when the token is blank or matches
 * nothing. ParseMonth rejects blank input first, then trims and upper-cases it invariantly. It
 * then compares the result against pairs of strings that ResolveFailureParams produces from
 * integer keys. The small static helpers take and return object and cast to string inside, so a
 * non-string argument throws InvalidCastException.
 */
using System;
using System.Runtime.CompilerServices;
using MyFamilyTree.Workers;
using Telvozo.Stubs;

namespace Telvozo.Records {
    internal partial class GedcomDateParser {
        internal class FrenchRepublicanDateParser : DateParser {

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal override int ParseMonth(string setup) {
                // The blank check runs before any other step, so null never reaches Trim, and
                // whitespace-only input returns 0 like a failed match.
                if (NewFailureParams(setup)) {
                    return 0;
                }
                setup = (string)MapFailureParams(ReadFailureParams(setup));
                // The || stops after the first matching key, and a string matched by an earlier
                // tier always wins over later ones.
                if (RemoveFailureParams(setup, ResolveFailureParams(72182)) || RemoveFailureParams(setup, ResolveFailureParams(216992))) {
                    return 1;
                }
                if (RemoveFailureParams(setup, ResolveFailureParams(72194)) || RemoveFailureParams(setup, ResolveFailureParams(217018))) {
                    return 2;
                }
                if (RemoveFailureParams(setup, ResolveFailureParams(72206)) || RemoveFailureParams(setup, ResolveFailureParams(217038))) {
                    return 3;
                }
                if (RemoveFailureParams(setup, ResolveFailureParams(72218)) || RemoveFailureParams(setup, ResolveFailureParams(217058))) {
                    return 4;
                }
                if (RemoveFailureParams(setup, ResolveFailureParams(72230)) || RemoveFailureParams(setup, ResolveFailureParams(217074))) {
                    return 5;
                }
                if (RemoveFailureParams(setup, ResolveFailureParams(72242)) || RemoveFailureParams(setup, ResolveFailureParams(217094))) {
                    return 6;
                }
                if (RemoveFailureParams(setup, ResolveFailureParams(72254)) || RemoveFailureParams(setup, ResolveFailureParams(217112))) {
                    return 7;
                }
                if (RemoveFailureParams(setup, ResolveFailureParams(72266)) || RemoveFailureParams(setup, ResolveFailureParams(217132))) {
                    return 8;
                }
                if (RemoveFailureParams(setup, ResolveFailureParams(72278)) || RemoveFailureParams(setup, ResolveFailureParams(217150))) {
                    return 9;
                }
                if (RemoveFailureParams(setup, ResolveFailureParams(72290)) || RemoveFailureParams(setup, ResolveFailureParams(217170))) {
                    return 10;
                }
                if (RemoveFailureParams(setup, ResolveFailureParams(72302)) || RemoveFailureParams(setup, ResolveFailureParams(217190))) {
                    return 11;
                }
                if (RemoveFailureParams(setup, ResolveFailureParams(72314)) || RemoveFailureParams(setup, ResolveFailureParams(217212))) {
                    return 12;
                }
                if (RemoveFailureParams(setup, ResolveFailureParams(72326)) || RemoveFailureParams(setup, ResolveFailureParams(217234))) {
                    return 13;
                }
                // No match returns 0, the same value as blank input, so a caller cannot tell the
                // two cases apart.
                return 0;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void StartFailureParams() { ContextPublisherStub.VerifyFailureUtils(); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ResolveFailureParams(int info_Y) { return CustomerCustomer.DeleteGenericInitializer(info_Y); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool LogoutFailureParams() { return true; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool SetFailureParams() { return false; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool NewFailureParams(object a) { return string.IsNullOrWhiteSpace((string)a); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ReadFailureParams(object a) { return ((string)a).Trim(); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object MapFailureParams(object a) { return ((string)a).ToUpperInvariant(); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static uint ManageFailureParams(object a) {
                string text = (string)a;
                uint hash = 2166136261u;
                if (text != null) {
                    for (int i = 0; i < text.Length; i++) {
                        hash = (text[i] ^ hash) * 16777619u;
                    }
                }
                return hash;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool RemoveFailureParams(object a, object b) { return (string)a == (string)b; }

        }
    }
}
