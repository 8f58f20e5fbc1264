/*
 * Classifies file paths by their extension. Each check takes the extension with Path.GetExtension
 * and rejects a null, empty or whitespace result. It then uppercases the extension with the
 * invariant culture and looks it up in one of four string lists. The static constructor first
 * makes a setup call, then fills the lists once from integer ids resolved through
 * DefineDistributedModel, and the shown code only reads them afterwards. Three checks report
 * membership and one reports non-membership, so a path with no extension fails all four. Two small
 * wrappers compare an extension without regard to case and replace an extension through
 * Path.ChangeExtension.
 */
using System.Collections.Generic;
using System.IO;
using Telvozo.Stubs;
using MyFamilyTree.Workers;
using System.Runtime.CompilerServices;

namespace MyFamilyTree.Classes
{
    /// <summary>
    /// Because the class has an explicit static constructor, the first call to any member runs that
    /// constructor first. Even MatchesExtension, which reads no list, waits for every list to be
    /// built, and it becomes unusable if building them throws.
    /// </summary>
    internal static class FileExtensionChecks
    {
        /// <summary>
        /// Lookup set for IsPrimaryExtension. List.Contains compares strings ordinally and
        /// case-sensitively, so an entry can only match if it equals the uppercased extension
        /// exactly, leading period included.
        /// </summary>
        private static readonly List<string> m_ServiceConnection;
        /// <summary>
        /// Lookup set for IsSecondaryExtension, matched the same way: an exact, case-sensitive
        /// comparison against the uppercased extension with its period.
        /// </summary>
        private static readonly List<string> errorConnection;
        /// <summary>
        /// Lookup set for IsTertiaryExtension.
        /// </summary>
        private static readonly List<string> m_PrototypeConnection;
        /// <summary>
        /// Lookup set for IsNotExcludedExtension, where a hit turns into a false result.
        /// </summary>
        private static readonly List<string> _PredicateConnection;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MatchesExtension(object first, object cont)
        {
            // The extension keeps its period, so cont must include it too: ("a.txt", ".TXT") gives
            // true, but ("a.txt", "TXT") gives false. A null path gives a null extension, which
            // equals only a null cont.
            return RegisterDistributedComposer(CountDistributedComposer(first), cont, System.StringComparison.OrdinalIgnoreCase);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string ChangeFileExtensionAsString(object setup, object map)
        {
            // Path.ChangeExtension accepts the new extension with or without a period:
            // ("tree.old", "bak") and ("tree.old", ".bak") both give "tree.bak". A null map
            // removes the extension and its period, giving "tree".
            return (string)RevertDistributedComposer(setup, map);
        }

        /// <summary>
        /// Returns true only when the path has a non-blank extension whose uppercased form is in
        /// errorConnection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsSecondaryExtension(object res)
        {
            // The extension runs from the last period in the final path segment: "a.b.Xyz" gives
            // ".Xyz". Both "name" and "name." give "", and a null path gives null.
            string ext = (string)CountDistributedComposer(res);
            // Null, empty and whitespace extensions stop here. This also keeps the uppercasing
            // step below from being handed a null.
            if (AssetDistributedModel(ext))
            {
                return false;
            }

            // The uppercasing is culture-independent, so ".xyz" always becomes ".XYZ" whatever
            // culture the thread uses. That keeps lookups stable across machines.
            ext = (string)PrepareDistributedModel(ext);
            // This is a linear scan of the list, so the cost grows with the number of entries.
            return errorConnection.Contains(ext);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsTertiaryExtension(object def)
        {
            // Same pipeline as IsSecondaryExtension, but the lookup goes to m_PrototypeConnection.
            string ext = (string)CountDistributedComposer(def);
            if (AssetDistributedModel(ext))
            {
                return false;
            }

            ext = (string)PrepareDistributedModel(ext);
            // An extension that matches here also matches in IsSecondaryExtension, because of the
            // list overlap noted in the constructor.
            return m_PrototypeConnection.Contains(ext);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsPrimaryExtension(object ident)
        {
            // Same pipeline again, with the lookup against m_ServiceConnection.
            string ext = (string)CountDistributedComposer(ident);
            if (AssetDistributedModel(ext))
            {
                return false;
            }

            ext = (string)PrepareDistributedModel(ext);
            return m_ServiceConnection.Contains(ext);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsNotExcludedExtension(object fileName)
        {
            // Same extraction and normalisation as the other checks; only the sense of the final
            // lookup is flipped.
            string ext = (string)CountDistributedComposer(fileName);
            if (AssetDistributedModel(ext))
            {
                // A missing or blank extension returns false here as well. A file with no
                // extension is therefore treated like an excluded one, not as "not excluded", even
                // though the final check is a negation.
                return false;
            }

            ext = (string)PrepareDistributedModel(ext);
            // For example, "x.Abc" returns true unless ".ABC" appears in _PredicateConnection.
            return !_PredicateConnection.Contains(ext);
        }

        /// <summary>
        /// Runs once per application domain, before the first member access. If any step throws,
        /// the runtime wraps the exception in TypeInitializationException and raises it again on
        /// every later use of the class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static FileExtensionChecks()
        {
            // This setup call comes before any DefineDistributedModel lookup. Moving it below the
            // list initialisers would change the order in which the two run.
            ChangeDistributedModel();
            // Eight entries, each produced by resolving one id. The result is cast to string, so a
            // non-string result throws InvalidCastException and aborts type initialisation.
            m_ServiceConnection = new List<string>(new string[] {
                        (string)DefineDistributedModel(161916),
                        (string)DefineDistributedModel(161928),
                        (string)DefineDistributedModel(161942),
                        (string)DefineDistributedModel(161954),
                        (string)DefineDistributedModel(161966),
                        (string)DefineDistributedModel(161980),
                        (string)DefineDistributedModel(161992),
                        (string)DefineDistributedModel(162004),
            });
            // Entries are resolved in listing order. The list keeps duplicates if two ids resolve
            // to equal strings, which does not change what Contains reports.
            errorConnection = new List<string>(new string[] {
                        (string)DefineDistributedModel(162016),
                        (string)DefineDistributedModel(162028),
                        (string)DefineDistributedModel(162040),
                        (string)DefineDistributedModel(162054),
                        (string)DefineDistributedModel(162068),
                        (string)DefineDistributedModel(162080),
                        (string)DefineDistributedModel(162092),
                        (string)DefineDistributedModel(162106),
                        (string)DefineDistributedModel(162118),
                        (string)DefineDistributedModel(162132),
                        (string)DefineDistributedModel(162146),
                        (string)DefineDistributedModel(162158),
                        (string)DefineDistributedModel(162168),
                        (string)DefineDistributedModel(162180),
                        (string)DefineDistributedModel(162198),
                        (string)DefineDistributedModel(162210),
                        (string)DefineDistributedModel(162222),
                        (string)DefineDistributedModel(162236),
                        (string)DefineDistributedModel(162248),
                        (string)DefineDistributedModel(162260),
                        (string)DefineDistributedModel(162272),
                        (string)DefineDistributedModel(162286),
                        (string)DefineDistributedModel(162298),
                        (string)DefineDistributedModel(162310),
                        (string)DefineDistributedModel(162322),
                        (string)DefineDistributedModel(162334),
                        (string)DefineDistributedModel(162348),
                        (string)DefineDistributedModel(162360),
                        (string)DefineDistributedModel(162372),
                        (string)DefineDistributedModel(162386),
                        (string)DefineDistributedModel(162398),
                        (string)DefineDistributedModel(162410),
                        (string)DefineDistributedModel(162422),
                        (string)DefineDistributedModel(162434),
                        (string)DefineDistributedModel(162444),
                        (string)DefineDistributedModel(162456),
            });
            // Every id in this list also appears in errorConnection's list. So any extension
            // IsTertiaryExtension accepts is also accepted by IsSecondaryExtension. Keep that overlap
            // in mind when editing either list.
            m_PrototypeConnection = new List<string>(new string[] {
                        (string)DefineDistributedModel(162068),
                        (string)DefineDistributedModel(162080),
                        (string)DefineDistributedModel(162092),
                        (string)DefineDistributedModel(162106),
                        (string)DefineDistributedModel(162118),
                        (string)DefineDistributedModel(162132),
                        (string)DefineDistributedModel(162146),
                        (string)DefineDistributedModel(162158),
                        (string)DefineDistributedModel(162168),
                        (string)DefineDistributedModel(162236),
                        (string)DefineDistributedModel(162260),
                        (string)DefineDistributedModel(162272),
                        (string)DefineDistributedModel(162298),
                        (string)DefineDistributedModel(162310),
                        (string)DefineDistributedModel(162348),
                        (string)DefineDistributedModel(162398),
                        (string)DefineDistributedModel(162410),
                        (string)DefineDistributedModel(162422),
                        (string)DefineDistributedModel(162444),
            });
            // This list is checked with a negation in IsNotExcludedExtension, so it works as an exclusion
            // list. An entry added here makes matching files return false there.
            _PredicateConnection = new List<string>(new string[] {
                        (string)DefineDistributedModel(162468),
                        (string)DefineDistributedModel(162480),
                        (string)DefineDistributedModel(162492),
                        (string)DefineDistributedModel(162504),
                        (string)DefineDistributedModel(162532),
                        (string)DefineDistributedModel(162546),
                        (string)DefineDistributedModel(162558),
                        (string)DefineDistributedModel(162570),
                        (string)DefineDistributedModel(162582),
                        (string)DefineDistributedModel(162594),
                        (string)DefineDistributedModel(162606),
                        (string)DefineDistributedModel(162618),
                        (string)DefineDistributedModel(162630),
                        (string)DefineDistributedModel(162642),
                        (string)DefineDistributedModel(162654),
                        (string)DefineDistributedModel(162666),
                        (string)DefineDistributedModel(162678),
                        (string)DefineDistributedModel(162692),
                        (string)DefineDistributedModel(162704),
                        (string)DefineDistributedModel(162716),
                        (string)DefineDistributedModel(162728),
                        (string)DefineDistributedModel(162746),
                        (string)DefineDistributedModel(162758),
                        (string)DefineDistributedModel(162770),
                        (string)DefineDistributedModel(162782),
                        (string)DefineDistributedModel(162794),
                        (string)DefineDistributedModel(162806),
                        (string)DefineDistributedModel(162818),
                        (string)DefineDistributedModel(162830),
                        (string)DefineDistributedModel(162842),
                        (string)DefineDistributedModel(162854),
                        (string)DefineDistributedModel(162864),
                        (string)DefineDistributedModel(162876),
                        (string)DefineDistributedModel(162888),
                        (string)DefineDistributedModel(162898),
                        (string)DefineDistributedModel(162910),
                        (string)DefineDistributedModel(162922),
                        (string)DefineDistributedModel(162934),
                        (string)DefineDistributedModel(162946),
                        (string)DefineDistributedModel(162958),
                        (string)DefineDistributedModel(162970),
                        (string)DefineDistributedModel(162982),
                        (string)DefineDistributedModel(162994),
                        (string)DefineDistributedModel(163006),
                        (string)DefineDistributedModel(163018),
                        (string)DefineDistributedModel(163030),
                        (string)DefineDistributedModel(163042),
                        (string)DefineDistributedModel(163054),
                        (string)DefineDistributedModel(163066),
                        (string)DefineDistributedModel(163078),
                        (string)DefineDistributedModel(163090),
                        (string)DefineDistributedModel(163102),
                        (string)DefineDistributedModel(163114),
                        (string)DefineDistributedModel(163126),
                        (string)DefineDistributedModel(163138),
                        (string)DefineDistributedModel(163152),
                        (string)DefineDistributedModel(163166),
                        (string)DefineDistributedModel(163180),
                        (string)DefineDistributedModel(163200),
                        (string)DefineDistributedModel(163220),
                        (string)DefineDistributedModel(163240),
                        (string)DefineDistributedModel(163252),
                        (string)DefineDistributedModel(163264),
                        (string)DefineDistributedModel(163276),
                        (string)DefineDistributedModel(163288),
                        (string)DefineDistributedModel(163300),
                        (string)DefineDistributedModel(163312),
                        (string)DefineDistributedModel(163324),
                        (string)DefineDistributedModel(163334),
                        (string)DefineDistributedModel(163348),
                        (string)DefineDistributedModel(163360),
                        (string)DefineDistributedModel(163372),
                        (string)DefineDistributedModel(163384),
                        (string)DefineDistributedModel(163402),
                        (string)DefineDistributedModel(163414),
                        (string)DefineDistributedModel(163432),
                        (string)DefineDistributedModel(163446),
                        (string)DefineDistributedModel(163460),
                        (string)DefineDistributedModel(163472),
                        (string)DefineDistributedModel(163484),
                        (string)DefineDistributedModel(163496),
                        (string)DefineDistributedModel(163508),
                        (string)DefineDistributedModel(163520),
                        (string)DefineDistributedModel(163532),
                        (string)DefineDistributedModel(163544),
                        (string)DefineDistributedModel(163556),
                        (string)DefineDistributedModel(163568),
                        (string)DefineDistributedModel(163580),
                        (string)DefineDistributedModel(163590),
                        (string)DefineDistributedModel(163602),
                        (string)DefineDistributedModel(163614),
                        (string)DefineDistributedModel(163626),
                        (string)DefineDistributedModel(163648),
                        (string)DefineDistributedModel(163660),
                        (string)DefineDistributedModel(163672),
                        (string)DefineDistributedModel(163682),
                        (string)DefineDistributedModel(163694),
                        (string)DefineDistributedModel(163706),
                        (string)DefineDistributedModel(163718),
                        (string)DefineDistributedModel(163732),
                        (string)DefineDistributedModel(163744),
            });
        }

        /// <summary>
        /// Thin wrapper around Path.GetExtension. It returns object, so each caller casts the
        /// result back to string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CountDistributedComposer(object path)
        {
            // A null path returns null instead of throwing; the callers' blank check then turns
            // that into false.
            return System.IO.Path.GetExtension((string)path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RegisterDistributedComposer(object value, object other, System.StringComparison comparison)
        {
            // Two nulls compare equal and a single null compares unequal. With OrdinalIgnoreCase,
            // ".ged" and ".GED" compare equal.
            return string.Equals((string)value, (string)other, comparison);
        }

        /// <summary>
        /// Takes no input and returns the constant true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CalculateDistributedComposer()
        {
            return true;
        }

        /// <summary>
        /// Takes no input and returns the constant false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool InvokeDistributedComposer()
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RevertDistributedComposer(object path, object extension)
        {
            // If path is null, Path.ChangeExtension returns null. If path has no extension, the
            // new one is appended: ("a", "b") gives "a.b".
            return System.IO.Path.ChangeExtension((string)path, (string)extension);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AssetDistributedModel(object value)
        {
            // The argument must be a string or null; any other type throws InvalidCastException at
            // the cast.
            return string.IsNullOrWhiteSpace((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PrepareDistributedModel(object value)
        {
            // Throws NullReferenceException on null. Every caller in this class runs
            // AssetDistributedModel first, so null never reaches it from here.
            return ((string)value).ToUpperInvariant();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ChangeDistributedModel()
        {
            // The only caller in the shown code is the static constructor. Any exception from this
            // call therefore surfaces as a TypeInitializationException on FileExtensionChecks.
            ContextPublisherStub.VerifyFailureUtils();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DefineDistributedModel(int info_Y)
        {
            // Resolves one integer id to the object used as a list entry. The static constructor
            // requires the result to be a string, since it casts every result.
            return CustomerCustomer.DeleteGenericInitializer(info_Y);
        }
    }
}
