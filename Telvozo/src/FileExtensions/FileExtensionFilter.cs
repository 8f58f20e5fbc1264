using System;
using System.Collections.Generic;
using System.IO;

namespace FileExtensions
{
    internal abstract class FileExtensionFilter {
        private static readonly HashSet<string> PrimaryExtensions;
        private static readonly HashSet<string> SecondaryExtensions;
        private static readonly HashSet<string> TertiaryExtensions;
        private static readonly HashSet<string> ExcludedExtensions;

        static FileExtensionFilter()
        {
            // This runs before any of the sets below is built, because every entry is fetched
            // through Localization3.StringTable.cwao. The static constructor runs once, on first
            // use of the class, so the sets are read-only after that.
            InitializeLookups();

            PrimaryExtensions = new HashSet<string>(new string[]
            {
                Localization3.StringTable.cwao(272194), Localization3.StringTable.cwao(272206), Localization3.StringTable.cwao(278648),
                Localization3.StringTable.cwao(272220), Localization3.StringTable.cwao(272234), Localization3.StringTable.cwao(272246),
                Localization3.StringTable.cwao(272736), Localization3.StringTable.cwao(272686), Localization3.StringTable.cwao(272698),
                Localization3.StringTable.cwao(272712), Localization3.StringTable.cwao(278660), Localization3.StringTable.cwao(272724),
                Localization3.StringTable.cwao(273210), Localization3.StringTable.cwao(273222), Localization3.StringTable.cwao(272650),
                Localization3.StringTable.cwao(272662), Localization3.StringTable.cwao(272674), Localization3.StringTable.cwao(273168),
                Localization3.StringTable.cwao(273182), Localization3.StringTable.cwao(273196), Localization3.StringTable.cwao(272748),
                Localization3.StringTable.cwao(272760), Localization3.StringTable.cwao(272772), Localization3.StringTable.cwao(272784),
                Localization3.StringTable.cwao(272796), Localization3.StringTable.cwao(272808), Localization3.StringTable.cwao(272820),
                Localization3.StringTable.cwao(272832), Localization3.StringTable.cwao(272844), Localization3.StringTable.cwao(272856),
                Localization3.StringTable.cwao(272868), Localization3.StringTable.cwao(272880), Localization3.StringTable.cwao(272892),
                Localization3.StringTable.cwao(278672), Localization3.StringTable.cwao(272904), Localization3.StringTable.cwao(272916),
                Localization3.StringTable.cwao(272928), Localization3.StringTable.cwao(272940), Localization3.StringTable.cwao(272952),
                Localization3.StringTable.cwao(272964), Localization3.StringTable.cwao(272976), Localization3.StringTable.cwao(272988),
                Localization3.StringTable.cwao(273000), Localization3.StringTable.cwao(273012), Localization3.StringTable.cwao(273024),
                Localization3.StringTable.cwao(273036), Localization3.StringTable.cwao(273048), Localization3.StringTable.cwao(273060),
                Localization3.StringTable.cwao(273072), Localization3.StringTable.cwao(273084), Localization3.StringTable.cwao(273096),
                Localization3.StringTable.cwao(273108), Localization3.StringTable.cwao(273120), Localization3.StringTable.cwao(273132),
                Localization3.StringTable.cwao(273144), Localization3.StringTable.cwao(273156)
            });

            SecondaryExtensions = new HashSet<string>(new string[]
            {
                Localization3.StringTable.cwao(278684), Localization3.StringTable.cwao(278696), Localization3.StringTable.cwao(278708),
                Localization3.StringTable.cwao(278722), Localization3.StringTable.cwao(278736), Localization3.StringTable.cwao(278748),
                Localization3.StringTable.cwao(278760), Localization3.StringTable.cwao(278774), Localization3.StringTable.cwao(278786),
                Localization3.StringTable.cwao(278800), Localization3.StringTable.cwao(278814), Localization3.StringTable.cwao(278826),
                Localization3.StringTable.cwao(278836), Localization3.StringTable.cwao(278848), Localization3.StringTable.cwao(278866),
                Localization3.StringTable.cwao(278878), Localization3.StringTable.cwao(278890), Localization3.StringTable.cwao(278904),
                Localization3.StringTable.cwao(278916), Localization3.StringTable.cwao(278928), Localization3.StringTable.cwao(278940),
                Localization3.StringTable.cwao(278954), Localization3.StringTable.cwao(278966), Localization3.StringTable.cwao(278978),
                Localization3.StringTable.cwao(278990), Localization3.StringTable.cwao(279002), Localization3.StringTable.cwao(279016),
                Localization3.StringTable.cwao(279028), Localization3.StringTable.cwao(279040), Localization3.StringTable.cwao(279054),
                Localization3.StringTable.cwao(279066), Localization3.StringTable.cwao(279078), Localization3.StringTable.cwao(279090),
                Localization3.StringTable.cwao(279102), Localization3.StringTable.cwao(279112), Localization3.StringTable.cwao(279124)
            });

            // Every entry here is also listed in SecondaryExtensions, so a path that passes
            // IsTertiaryExtension always passes IsSecondaryExtension too. Keep the two lists in
            // step when editing either.
            TertiaryExtensions = new HashSet<string>(new string[]
            {
                Localization3.StringTable.cwao(278736), Localization3.StringTable.cwao(278748), Localization3.StringTable.cwao(278760),
                Localization3.StringTable.cwao(278774), Localization3.StringTable.cwao(278786), Localization3.StringTable.cwao(278800),
                Localization3.StringTable.cwao(278814), Localization3.StringTable.cwao(278826), Localization3.StringTable.cwao(278836),
                Localization3.StringTable.cwao(278904), Localization3.StringTable.cwao(278928), Localization3.StringTable.cwao(278940),
                Localization3.StringTable.cwao(278966), Localization3.StringTable.cwao(278978), Localization3.StringTable.cwao(279016),
                Localization3.StringTable.cwao(279066), Localization3.StringTable.cwao(279078), Localization3.StringTable.cwao(279090),
                Localization3.StringTable.cwao(279112)
            });

            // The lookup is inverted through IsNotExcludedExtension. Adding an entry here narrows
            // what that check accepts.
            ExcludedExtensions = new HashSet<string>(new string[]
            {
                Localization3.StringTable.cwao(279136), Localization3.StringTable.cwao(279148), Localization3.StringTable.cwao(279160),
                Localization3.StringTable.cwao(279172), Localization3.StringTable.cwao(279204), Localization3.StringTable.cwao(279232),
                Localization3.StringTable.cwao(279256), Localization3.StringTable.cwao(279270), Localization3.StringTable.cwao(279296),
                Localization3.StringTable.cwao(279308), Localization3.StringTable.cwao(279322), Localization3.StringTable.cwao(279334),
                Localization3.StringTable.cwao(279346), Localization3.StringTable.cwao(279358), Localization3.StringTable.cwao(279374),
                Localization3.StringTable.cwao(279386), Localization3.StringTable.cwao(279398), Localization3.StringTable.cwao(279410),
                Localization3.StringTable.cwao(279422), Localization3.StringTable.cwao(279434), Localization3.StringTable.cwao(279446),
                Localization3.StringTable.cwao(279458), Localization3.StringTable.cwao(279470), Localization3.StringTable.cwao(279484),
                Localization3.StringTable.cwao(279504), Localization3.StringTable.cwao(279516), Localization3.StringTable.cwao(279528),
                Localization3.StringTable.cwao(279540), Localization3.StringTable.cwao(279558), Localization3.StringTable.cwao(279570),
                Localization3.StringTable.cwao(279582), Localization3.StringTable.cwao(279594), Localization3.StringTable.cwao(279606),
                Localization3.StringTable.cwao(279618), Localization3.StringTable.cwao(279630), Localization3.StringTable.cwao(279642),
                Localization3.StringTable.cwao(279654), Localization3.StringTable.cwao(279666), Localization3.StringTable.cwao(279678),
                Localization3.StringTable.cwao(279692), Localization3.StringTable.cwao(279702), Localization3.StringTable.cwao(279714),
                Localization3.StringTable.cwao(279726), Localization3.StringTable.cwao(279738), Localization3.StringTable.cwao(279750),
                Localization3.StringTable.cwao(279762), Localization3.StringTable.cwao(279774), Localization3.StringTable.cwao(279786),
                Localization3.StringTable.cwao(279798), Localization3.StringTable.cwao(279810), Localization3.StringTable.cwao(279822),
                Localization3.StringTable.cwao(279834), Localization3.StringTable.cwao(279846), Localization3.StringTable.cwao(279858),
                Localization3.StringTable.cwao(279870), Localization3.StringTable.cwao(279882), Localization3.StringTable.cwao(279894),
                Localization3.StringTable.cwao(279906), Localization3.StringTable.cwao(279918), Localization3.StringTable.cwao(279930),
                Localization3.StringTable.cwao(279942), Localization3.StringTable.cwao(279954), Localization3.StringTable.cwao(279966),
                Localization3.StringTable.cwao(279978), Localization3.StringTable.cwao(279992), Localization3.StringTable.cwao(280006),
                Localization3.StringTable.cwao(280026), Localization3.StringTable.cwao(280040), Localization3.StringTable.cwao(280060),
                Localization3.StringTable.cwao(280080), Localization3.StringTable.cwao(280092), Localization3.StringTable.cwao(280106),
                Localization3.StringTable.cwao(280132), Localization3.StringTable.cwao(280144), Localization3.StringTable.cwao(280156),
                Localization3.StringTable.cwao(280168), Localization3.StringTable.cwao(280180), Localization3.StringTable.cwao(280192),
                Localization3.StringTable.cwao(280204), Localization3.StringTable.cwao(280216), Localization3.StringTable.cwao(280226),
                Localization3.StringTable.cwao(280240), Localization3.StringTable.cwao(280252), Localization3.StringTable.cwao(280264),
                Localization3.StringTable.cwao(280296), Localization3.StringTable.cwao(280308), Localization3.StringTable.cwao(280326),
                Localization3.StringTable.cwao(280338), Localization3.StringTable.cwao(280356), Localization3.StringTable.cwao(280370),
                Localization3.StringTable.cwao(280384), Localization3.StringTable.cwao(280398), Localization3.StringTable.cwao(280414),
                Localization3.StringTable.cwao(280428), Localization3.StringTable.cwao(280440), Localization3.StringTable.cwao(280450),
                Localization3.StringTable.cwao(280462), Localization3.StringTable.cwao(280474), Localization3.StringTable.cwao(280486),
                Localization3.StringTable.cwao(280498), Localization3.StringTable.cwao(280512), Localization3.StringTable.cwao(280524),
                Localization3.StringTable.cwao(280536), Localization3.StringTable.cwao(280548), Localization3.StringTable.cwao(280560),
                Localization3.StringTable.cwao(280600), Localization3.StringTable.cwao(280612), Localization3.StringTable.cwao(280624),
                Localization3.StringTable.cwao(280636), Localization3.StringTable.cwao(280652), Localization3.StringTable.cwao(280664),
                Localization3.StringTable.cwao(280676), Localization3.StringTable.cwao(280688), Localization3.StringTable.cwao(280698),
                Localization3.StringTable.cwao(280710), Localization3.StringTable.cwao(280722), Localization3.StringTable.cwao(280734),
                Localization3.StringTable.cwao(280746), Localization3.StringTable.cwao(280760), Localization3.StringTable.cwao(280782),
                Localization3.StringTable.cwao(280794), Localization3.StringTable.cwao(280806), Localization3.StringTable.cwao(280824),
                Localization3.StringTable.cwao(280844), Localization3.StringTable.cwao(280854), Localization3.StringTable.cwao(280866),
                Localization3.StringTable.cwao(280878), Localization3.StringTable.cwao(280890), Localization3.StringTable.cwao(280902),
                Localization3.StringTable.cwao(280916), Localization3.StringTable.cwao(280928), Localization3.StringTable.cwao(280940)
            });
        }

        internal static bool MatchesExtension(object path, object extension)
        {
            // Path.GetExtension returns the dot as well, for example ".txt" for "a.txt". The
            // extension argument must include the dot to compare equal. A path with no extension
            // yields an empty string, and a null path yields null.
            return ExtensionEquals(Path.GetExtension((string)path), extension);
        }

        /// <summary>
        /// The result of ChangeFileExtension is a string from Path.ChangeExtension, so this cast
        /// only restores the static type.
        /// </summary>
        internal static string ChangeFileExtensionAsString(object path, object extension)
        {
            return (string)ChangeFileExtension(path, extension);
        }

        internal static bool IsSecondaryExtension(object path)
        {
            return ContainsExtension(path, SecondaryExtensions);
        }

        internal static bool IsTertiaryExtension(object path)
        {
            return ContainsExtension(path, TertiaryExtensions);
        }

        internal static bool IsPrimaryExtension(object path)
        {
            return ContainsExtension(path, PrimaryExtensions);
        }

        /// <summary>
        /// This is true only for a path that has an extension and whose extension is absent from
        /// ExcludedExtensions. See ContainsExtension for the null and no-extension cases.
        /// </summary>
        internal static bool IsNotExcludedExtension(object path)
        {
            return ContainsExtension(path, ExcludedExtensions, true);
        }

        /// <summary>
        /// Every failure path returns false, including the inverted call. A path that is null,
        /// blank or has no extension is therefore never reported as "not excluded". That differs
        /// from a plain negation of membership.
        /// </summary>
        private static bool ContainsExtension(object path, HashSet<string> extensions, bool invert = false)
        {
            try
            {
                // Path.HasExtension is false for a name ending in a bare dot, such as "file.", and
                // for names with no dot after the last separator. Such paths fall through to false
                // without reaching the set lookup.
                if (!string.IsNullOrWhiteSpace((string)path) && Path.HasExtension((string)path))
                {
                    string extension = Path.GetExtension((string)path).ToUpperInvariant();
                    // The extension keeps its leading dot and is upper-cased with the invariant
                    // culture, so the sets must hold dotted, upper-case entries to match. The sets
                    // themselves use the default ordinal comparer, so no other case folding
                    // happens. With invert set, an extension that is present but not listed
                    // returns true.
                    return !invert ? extensions.Contains(extension) : !extensions.Contains(extension);
                }
            }
            catch (ArgumentException)
            {
                return false;
            }
            return false;
        }

        /// <summary>
        /// Unlike the set lookups, this comparison is delegated to
        /// FileIo.FileHelpers.EqualsIgnoreCase rather than upper-cased here.
        /// </summary>
        internal static bool ExtensionEquals(object first, object second)
        {
            return FileIo.FileHelpers.EqualsIgnoreCase(first, second);
        }

        /// <summary>
        /// instance is never assigned within this class, so its value depends on code outside it.
        /// </summary>
        internal static bool HasNoInstance()
        {
            return instance == null;
        }

        /// <summary>
        /// This cast throws InvalidCastException if instance holds an object of another type; a
        /// null instance is returned as null.
        /// </summary>
        internal static FileExtensionFilter GetInstance()
        {
            return (FileExtensionFilter)instance;
        }

        /// <summary>
        /// Path.ChangeExtension replaces everything from the last dot onward. For example,
        /// "tree.old" with ".bak" gives "tree.bak", and "tree" with "bak" gives "tree.bak". A null
        /// extension strips the extension, and a null path returns null.
        /// </summary>
        internal static object ChangeFileExtension(object path, object extension)
        {
            return Path.ChangeExtension((string)path, (string)extension);
        }

        internal static void InitializeLookups()
        {
            Startup.Bootstrapper.cwdq();
        }

        /// <summary>
        /// This goes through the same string table as the extension sets.
        /// </summary>
        internal static object LookupString(int id)
        {
            return Localization3.StringTable.cwao(id);
        }

        internal static object instance;
    }
}
