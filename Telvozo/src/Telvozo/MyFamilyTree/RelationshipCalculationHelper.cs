/*
 * Turns family-tree links between people into localized relationship terms. Static traversals walk
 * natural parents, natural children and, depending on the mode, spouses, recording each person's
 * Id with the generation at which it was first reached. GetCRResult compares two such maps to get
 * a common-generation count C and a generation gap R. The string methods then pick one of up to
 * four results and format it through a culture-selected formatter. Every formatter reads the
 * static four-dimensional table, which the static constructor fills from localized resources and
 * which is refilled whenever the language changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Telvozo.MyFamilyTreeLocalization;
using Telvozo.MyFamilyTreeLocalization.Properties;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// All state is static and shared by every caller: one lookup table that is filled before first
    /// use and refilled on each language change.
    /// </summary>
    internal class RelationshipCalculationHelper
    {
        /// <summary>
        /// Indexed as [shortened, c, r, gender]. The first index comes from ShortenedToInteger (0
        /// or 1). The second is c, where 4 also serves every larger c. The third is r, where 6
        /// holds a format pattern used for larger r. The last index comes from GenderEnumToInteger
        /// (Female 0, Male 1, anything else 2).
        /// </summary>
        static string[, , ,] relationship_exact_lut;

        /// <summary>
        /// The type initializer runs before any member is used, so every formatter finds the table
        /// allocated and filled.
        /// </summary>
        static RelationshipCalculationHelper()
        {

            // The dimensions must match every index the formatters compute. Each one clamps c to 4
            // and r to 6 before indexing, so no larger size is needed.
            relationship_exact_lut = new string[2, 5, 7, 3];

            // The handler is static, so it stays attached for the life of the process, and the
            // table is refilled on every language change.
            LocalizationManager.LanguageChanged += LanguageChanged;
            Rebuild_Relationship_LUTs();

        }

        /// <summary>
        /// Overwrites every cell with the value each resource property returns at the moment of the
        /// call. Calling it again therefore swaps the whole table to the current language rather
        /// than adding to it.
        /// </summary>
        static void Rebuild_Relationship_LUTs()
        {

            #region ; LUT [0] relationship_exact_lut ;

            #region ; [0][0][0-6][0-2] ;

            // c = 0 and r = 0 is the one pair with no distance at all, so these cells are left
            // empty. A formatter given C = 0 and R = 0 returns an empty string.
            relationship_exact_lut[0, 0, 0, 0] = string.Empty;
            relationship_exact_lut[0, 0, 0, 1] = string.Empty;
            relationship_exact_lut[0, 0, 0, 2] = string.Empty;

            relationship_exact_lut[0, 0, 1, 0] = Properties.Resources.Relationships_01FA;
            relationship_exact_lut[0, 0, 1, 1] = Properties.Resources.Relationships_01MA;
            relationship_exact_lut[0, 0, 1, 2] = Properties.Resources.Relationships_01XA;

            relationship_exact_lut[0, 0, 2, 0] = Properties.Resources.Relationships_02FA;
            relationship_exact_lut[0, 0, 2, 1] = Properties.Resources.Relationships_02MA;
            relationship_exact_lut[0, 0, 2, 2] = Properties.Resources.Relationships_02XA;

            relationship_exact_lut[0, 0, 3, 0] = Properties.Resources.Relationships_03FA;
            relationship_exact_lut[0, 0, 3, 1] = Properties.Resources.Relationships_03MA;
            relationship_exact_lut[0, 0, 3, 2] = Properties.Resources.Relationships_03XA;

            relationship_exact_lut[0, 0, 4, 0] = Properties.Resources.Relationships_04FA;
            relationship_exact_lut[0, 0, 4, 1] = Properties.Resources.Relationships_04MA;
            relationship_exact_lut[0, 0, 4, 2] = Properties.Resources.Relationships_04XA;

            relationship_exact_lut[0, 0, 5, 0] = Properties.Resources.Relationships_05FA;
            relationship_exact_lut[0, 0, 5, 1] = Properties.Resources.Relationships_05MA;
            relationship_exact_lut[0, 0, 5, 2] = Properties.Resources.Relationships_05XA;

            // Index 6 in the r position holds a format pattern rather than a finished term.
            // Formatters use it once r passes the cells that can be read directly, filling in a
            // count derived from r.
            relationship_exact_lut[0, 0, 6, 0] = Properties.Resources.Relationships_0NFA;
            relationship_exact_lut[0, 0, 6, 1] = Properties.Resources.Relationships_0NMA;
            relationship_exact_lut[0, 0, 6, 2] = Properties.Resources.Relationships_0NXA;

            #endregion

            #region ; [0][1][0-6][0-2] ;

            relationship_exact_lut[0, 1, 0, 0] = Properties.Resources.Relationships_10FA;
            relationship_exact_lut[0, 1, 0, 1] = Properties.Resources.Relationships_10MA;
            relationship_exact_lut[0, 1, 0, 2] = Properties.Resources.Relationships_10XA;

            relationship_exact_lut[0, 1, 1, 0] = Properties.Resources.Relationships_11FA;
            relationship_exact_lut[0, 1, 1, 1] = Properties.Resources.Relationships_11MA;
            relationship_exact_lut[0, 1, 1, 2] = Properties.Resources.Relationships_11XA;

            relationship_exact_lut[0, 1, 2, 0] = Properties.Resources.Relationships_12FA;
            relationship_exact_lut[0, 1, 2, 1] = Properties.Resources.Relationships_12MA;
            relationship_exact_lut[0, 1, 2, 2] = Properties.Resources.Relationships_12XA;

            relationship_exact_lut[0, 1, 3, 0] = Properties.Resources.Relationships_13FA;
            relationship_exact_lut[0, 1, 3, 1] = Properties.Resources.Relationships_13MA;
            relationship_exact_lut[0, 1, 3, 2] = Properties.Resources.Relationships_13XA;

            relationship_exact_lut[0, 1, 4, 0] = Properties.Resources.Relationships_14FA;
            relationship_exact_lut[0, 1, 4, 1] = Properties.Resources.Relationships_14MA;
            relationship_exact_lut[0, 1, 4, 2] = Properties.Resources.Relationships_14XA;

            // In rows c = 1 to 4, the r = 5 cells are empty. No formatter in this class indexes
            // them: direct reads of r = 5 happen only in row c = 0.
            relationship_exact_lut[0, 1, 5, 0] = string.Empty;
            relationship_exact_lut[0, 1, 5, 1] = string.Empty;
            relationship_exact_lut[0, 1, 5, 2] = string.Empty;

            relationship_exact_lut[0, 1, 6, 0] = Properties.Resources.Relationships_1NFA;
            relationship_exact_lut[0, 1, 6, 1] = Properties.Resources.Relationships_1NMA;
            relationship_exact_lut[0, 1, 6, 2] = Properties.Resources.Relationships_1NXA;

            #endregion

            #region ; [0][2][0-6][0-2] ;

            relationship_exact_lut[0, 2, 0, 0] = Properties.Resources.Relationships_20FA;
            relationship_exact_lut[0, 2, 0, 1] = Properties.Resources.Relationships_20MA;
            relationship_exact_lut[0, 2, 0, 2] = Properties.Resources.Relationships_20XA;

            relationship_exact_lut[0, 2, 1, 0] = Properties.Resources.Relationships_21FA;
            relationship_exact_lut[0, 2, 1, 1] = Properties.Resources.Relationships_21MA;
            relationship_exact_lut[0, 2, 1, 2] = Properties.Resources.Relationships_21XA;

            relationship_exact_lut[0, 2, 2, 0] = Properties.Resources.Relationships_22FA;
            relationship_exact_lut[0, 2, 2, 1] = Properties.Resources.Relationships_22MA;
            relationship_exact_lut[0, 2, 2, 2] = Properties.Resources.Relationships_22XA;

            relationship_exact_lut[0, 2, 3, 0] = Properties.Resources.Relationships_23FA;
            relationship_exact_lut[0, 2, 3, 1] = Properties.Resources.Relationships_23MA;
            relationship_exact_lut[0, 2, 3, 2] = Properties.Resources.Relationships_23XA;

            relationship_exact_lut[0, 2, 4, 0] = Properties.Resources.Relationships_24FA;
            relationship_exact_lut[0, 2, 4, 1] = Properties.Resources.Relationships_24MA;
            relationship_exact_lut[0, 2, 4, 2] = Properties.Resources.Relationships_24XA;

            relationship_exact_lut[0, 2, 5, 0] = string.Empty;
            relationship_exact_lut[0, 2, 5, 1] = string.Empty;
            relationship_exact_lut[0, 2, 5, 2] = string.Empty;

            relationship_exact_lut[0, 2, 6, 0] = Properties.Resources.Relationships_2NFA;
            relationship_exact_lut[0, 2, 6, 1] = Properties.Resources.Relationships_2NMA;
            relationship_exact_lut[0, 2, 6, 2] = Properties.Resources.Relationships_2NXA;

            #endregion

            #region ; [0][3][0-6][0-2] ;

            relationship_exact_lut[0, 3, 0, 0] = Properties.Resources.Relationships_30FA;
            relationship_exact_lut[0, 3, 0, 1] = Properties.Resources.Relationships_30MA;
            relationship_exact_lut[0, 3, 0, 2] = Properties.Resources.Relationships_30XA;

            relationship_exact_lut[0, 3, 1, 0] = Properties.Resources.Relationships_31FA;
            relationship_exact_lut[0, 3, 1, 1] = Properties.Resources.Relationships_31MA;
            relationship_exact_lut[0, 3, 1, 2] = Properties.Resources.Relationships_31XA;

            relationship_exact_lut[0, 3, 2, 0] = Properties.Resources.Relationships_32FA;
            relationship_exact_lut[0, 3, 2, 1] = Properties.Resources.Relationships_32MA;
            relationship_exact_lut[0, 3, 2, 2] = Properties.Resources.Relationships_32XA;

            relationship_exact_lut[0, 3, 3, 0] = Properties.Resources.Relationships_33FA;
            relationship_exact_lut[0, 3, 3, 1] = Properties.Resources.Relationships_33MA;
            relationship_exact_lut[0, 3, 3, 2] = Properties.Resources.Relationships_33XA;

            relationship_exact_lut[0, 3, 4, 0] = Properties.Resources.Relationships_34FA;
            relationship_exact_lut[0, 3, 4, 1] = Properties.Resources.Relationships_34MA;
            relationship_exact_lut[0, 3, 4, 2] = Properties.Resources.Relationships_34XA;

            relationship_exact_lut[0, 3, 5, 0] = string.Empty;
            relationship_exact_lut[0, 3, 5, 1] = string.Empty;
            relationship_exact_lut[0, 3, 5, 2] = string.Empty;

            relationship_exact_lut[0, 3, 6, 0] = Properties.Resources.Relationships_3NFA;
            relationship_exact_lut[0, 3, 6, 1] = Properties.Resources.Relationships_3NMA;
            relationship_exact_lut[0, 3, 6, 2] = Properties.Resources.Relationships_3NXA;

            #endregion

            #region ; [0][4][0-6][0-2] ;

            // Row 4 covers every c of 4 or more, and most larger c values reach it through the r =
            // 0 or r = 6 patterns. The formatters pass a count or ordinal derived from c, and
            // sometimes r, as arguments.
            relationship_exact_lut[0, 4, 0, 0] = Properties.Resources.Relationships_N0FA;
            relationship_exact_lut[0, 4, 0, 1] = Properties.Resources.Relationships_N0MA;
            relationship_exact_lut[0, 4, 0, 2] = Properties.Resources.Relationships_N0XA;

            relationship_exact_lut[0, 4, 1, 0] = Properties.Resources.Relationships_N1FA;
            relationship_exact_lut[0, 4, 1, 1] = Properties.Resources.Relationships_N1MA;
            relationship_exact_lut[0, 4, 1, 2] = Properties.Resources.Relationships_N1XA;

            relationship_exact_lut[0, 4, 2, 0] = Properties.Resources.Relationships_N2FA;
            relationship_exact_lut[0, 4, 2, 1] = Properties.Resources.Relationships_N2MA;
            relationship_exact_lut[0, 4, 2, 2] = Properties.Resources.Relationships_N2XA;

            relationship_exact_lut[0, 4, 3, 0] = Properties.Resources.Relationships_N3FA;
            relationship_exact_lut[0, 4, 3, 1] = Properties.Resources.Relationships_N3MA;
            relationship_exact_lut[0, 4, 3, 2] = Properties.Resources.Relationships_N3XA;

            relationship_exact_lut[0, 4, 4, 0] = Properties.Resources.Relationships_N4FA;
            relationship_exact_lut[0, 4, 4, 1] = Properties.Resources.Relationships_N4MA;
            relationship_exact_lut[0, 4, 4, 2] = Properties.Resources.Relationships_N4XA;

            relationship_exact_lut[0, 4, 5, 0] = string.Empty;
            relationship_exact_lut[0, 4, 5, 1] = string.Empty;
            relationship_exact_lut[0, 4, 5, 2] = string.Empty;

            relationship_exact_lut[0, 4, 6, 0] = Properties.Resources.Relationships_NNFA;
            relationship_exact_lut[0, 4, 6, 1] = Properties.Resources.Relationships_NNMA;
            relationship_exact_lut[0, 4, 6, 2] = Properties.Resources.Relationships_NNXA;

            #endregion

            #endregion

            #region ; LUT [1] relationship_exact_lut ;

            #region ; [1][0][0-6][0-2] ;

            // The second half of the table is chosen when CRResult.Shortened() is true, through
            // ShortenedToInteger. Its layout of empty and pattern cells matches the first half
            // exactly.
            relationship_exact_lut[1, 0, 0, 0] = string.Empty;
            relationship_exact_lut[1, 0, 0, 1] = string.Empty;
            relationship_exact_lut[1, 0, 0, 2] = string.Empty;

            relationship_exact_lut[1, 0, 1, 0] = Properties.Resources.Relationships_01FD;
            relationship_exact_lut[1, 0, 1, 1] = Properties.Resources.Relationships_01MD;
            relationship_exact_lut[1, 0, 1, 2] = Properties.Resources.Relationships_01XD;

            relationship_exact_lut[1, 0, 2, 0] = Properties.Resources.Relationships_02FD;
            relationship_exact_lut[1, 0, 2, 1] = Properties.Resources.Relationships_02MD;
            relationship_exact_lut[1, 0, 2, 2] = Properties.Resources.Relationships_02XD;

            relationship_exact_lut[1, 0, 3, 0] = Properties.Resources.Relationships_03FD;
            relationship_exact_lut[1, 0, 3, 1] = Properties.Resources.Relationships_03MD;
            relationship_exact_lut[1, 0, 3, 2] = Properties.Resources.Relationships_03XD;

            relationship_exact_lut[1, 0, 4, 0] = Properties.Resources.Relationships_04FD;
            relationship_exact_lut[1, 0, 4, 1] = Properties.Resources.Relationships_04MD;
            relationship_exact_lut[1, 0, 4, 2] = Properties.Resources.Relationships_04XD;

            relationship_exact_lut[1, 0, 5, 0] = Properties.Resources.Relationships_05FD;
            relationship_exact_lut[1, 0, 5, 1] = Properties.Resources.Relationships_05MD;
            relationship_exact_lut[1, 0, 5, 2] = Properties.Resources.Relationships_05XD;

            relationship_exact_lut[1, 0, 6, 0] = Properties.Resources.Relationships_0NFD;
            relationship_exact_lut[1, 0, 6, 1] = Properties.Resources.Relationships_0NMD;
            relationship_exact_lut[1, 0, 6, 2] = Properties.Resources.Relationships_0NXD;

            #endregion
            #region ; [1][1][0-6][0-2] ;

            relationship_exact_lut[1, 1, 0, 0] = Properties.Resources.Relationships_10FD;
            relationship_exact_lut[1, 1, 0, 1] = Properties.Resources.Relationships_10MD;
            relationship_exact_lut[1, 1, 0, 2] = Properties.Resources.Relationships_10XD;

            relationship_exact_lut[1, 1, 1, 0] = Properties.Resources.Relationships_11FD;
            relationship_exact_lut[1, 1, 1, 1] = Properties.Resources.Relationships_11MD;
            relationship_exact_lut[1, 1, 1, 2] = Properties.Resources.Relationships_11XD;

            relationship_exact_lut[1, 1, 2, 0] = Properties.Resources.Relationships_12FD;
            relationship_exact_lut[1, 1, 2, 1] = Properties.Resources.Relationships_12MD;
            relationship_exact_lut[1, 1, 2, 2] = Properties.Resources.Relationships_12XD;

            relationship_exact_lut[1, 1, 3, 0] = Properties.Resources.Relationships_13FD;
            relationship_exact_lut[1, 1, 3, 1] = Properties.Resources.Relationships_13MD;
            relationship_exact_lut[1, 1, 3, 2] = Properties.Resources.Relationships_13XD;

            relationship_exact_lut[1, 1, 4, 0] = Properties.Resources.Relationships_14FD;
            relationship_exact_lut[1, 1, 4, 1] = Properties.Resources.Relationships_14MD;
            relationship_exact_lut[1, 1, 4, 2] = Properties.Resources.Relationships_14XD;

            relationship_exact_lut[1, 1, 5, 0] = string.Empty;
            relationship_exact_lut[1, 1, 5, 1] = string.Empty;
            relationship_exact_lut[1, 1, 5, 2] = string.Empty;

            relationship_exact_lut[1, 1, 6, 0] = Properties.Resources.Relationships_1NFD;
            relationship_exact_lut[1, 1, 6, 1] = Properties.Resources.Relationships_1NMD;
            relationship_exact_lut[1, 1, 6, 2] = Properties.Resources.Relationships_1NXD;

            #endregion
            #region ; [1][2][0-6][0-2] ;

            relationship_exact_lut[1, 2, 0, 0] = Properties.Resources.Relationships_20FD;
            relationship_exact_lut[1, 2, 0, 1] = Properties.Resources.Relationships_20MD;
            relationship_exact_lut[1, 2, 0, 2] = Properties.Resources.Relationships_20XD;

            relationship_exact_lut[1, 2, 1, 0] = Properties.Resources.Relationships_21FD;
            relationship_exact_lut[1, 2, 1, 1] = Properties.Resources.Relationships_21MD;
            relationship_exact_lut[1, 2, 1, 2] = Properties.Resources.Relationships_21XD;

            relationship_exact_lut[1, 2, 2, 0] = Properties.Resources.Relationships_22FD;
            relationship_exact_lut[1, 2, 2, 1] = Properties.Resources.Relationships_22MD;
            relationship_exact_lut[1, 2, 2, 2] = Properties.Resources.Relationships_22XD;

            relationship_exact_lut[1, 2, 3, 0] = Properties.Resources.Relationships_23FD;
            relationship_exact_lut[1, 2, 3, 1] = Properties.Resources.Relationships_23MD;
            relationship_exact_lut[1, 2, 3, 2] = Properties.Resources.Relationships_23XD;

            relationship_exact_lut[1, 2, 4, 0] = Properties.Resources.Relationships_24FD;
            relationship_exact_lut[1, 2, 4, 1] = Properties.Resources.Relationships_24MD;
            relationship_exact_lut[1, 2, 4, 2] = Properties.Resources.Relationships_24XD;

            relationship_exact_lut[1, 2, 5, 0] = string.Empty;
            relationship_exact_lut[1, 2, 5, 1] = string.Empty;
            relationship_exact_lut[1, 2, 5, 2] = string.Empty;

            relationship_exact_lut[1, 2, 6, 0] = Properties.Resources.Relationships_2NFD;
            relationship_exact_lut[1, 2, 6, 1] = Properties.Resources.Relationships_2NMD;
            relationship_exact_lut[1, 2, 6, 2] = Properties.Resources.Relationships_2NXD;

            #endregion
            #region ; [1][3][0-6][0-2] ;

            relationship_exact_lut[1, 3, 0, 0] = Properties.Resources.Relationships_30FD;
            relationship_exact_lut[1, 3, 0, 1] = Properties.Resources.Relationships_30MD;
            relationship_exact_lut[1, 3, 0, 2] = Properties.Resources.Relationships_30XD;

            relationship_exact_lut[1, 3, 1, 0] = Properties.Resources.Relationships_31FD;
            relationship_exact_lut[1, 3, 1, 1] = Properties.Resources.Relationships_31MD;
            relationship_exact_lut[1, 3, 1, 2] = Properties.Resources.Relationships_31XD;

            relationship_exact_lut[1, 3, 2, 0] = Properties.Resources.Relationships_32FD;
            relationship_exact_lut[1, 3, 2, 1] = Properties.Resources.Relationships_32MD;
            relationship_exact_lut[1, 3, 2, 2] = Properties.Resources.Relationships_32XD;

            relationship_exact_lut[1, 3, 3, 0] = Properties.Resources.Relationships_33FD;
            relationship_exact_lut[1, 3, 3, 1] = Properties.Resources.Relationships_33MD;
            relationship_exact_lut[1, 3, 3, 2] = Properties.Resources.Relationships_33XD;

            relationship_exact_lut[1, 3, 4, 0] = Properties.Resources.Relationships_34FD;
            relationship_exact_lut[1, 3, 4, 1] = Properties.Resources.Relationships_34MD;
            relationship_exact_lut[1, 3, 4, 2] = Properties.Resources.Relationships_34XD;

            relationship_exact_lut[1, 3, 5, 0] = string.Empty;
            relationship_exact_lut[1, 3, 5, 1] = string.Empty;
            relationship_exact_lut[1, 3, 5, 2] = string.Empty;

            relationship_exact_lut[1, 3, 6, 0] = Properties.Resources.Relationships_3NFD;
            relationship_exact_lut[1, 3, 6, 1] = Properties.Resources.Relationships_3NMD;
            relationship_exact_lut[1, 3, 6, 2] = Properties.Resources.Relationships_3NXD;

            #endregion
            #region ; [1][4][0-6][0-2] ;

            relationship_exact_lut[1, 4, 0, 0] = Properties.Resources.Relationships_N0FD;
            relationship_exact_lut[1, 4, 0, 1] = Properties.Resources.Relationships_N0MD;
            relationship_exact_lut[1, 4, 0, 2] = Properties.Resources.Relationships_N0XD;

            relationship_exact_lut[1, 4, 1, 0] = Properties.Resources.Relationships_N1FD;
            relationship_exact_lut[1, 4, 1, 1] = Properties.Resources.Relationships_N1MD;
            relationship_exact_lut[1, 4, 1, 2] = Properties.Resources.Relationships_N1XD;

            relationship_exact_lut[1, 4, 2, 0] = Properties.Resources.Relationships_N2FD;
            relationship_exact_lut[1, 4, 2, 1] = Properties.Resources.Relationships_N2MD;
            relationship_exact_lut[1, 4, 2, 2] = Properties.Resources.Relationships_N2XD;

            relationship_exact_lut[1, 4, 3, 0] = Properties.Resources.Relationships_N3FD;
            relationship_exact_lut[1, 4, 3, 1] = Properties.Resources.Relationships_N3MD;
            relationship_exact_lut[1, 4, 3, 2] = Properties.Resources.Relationships_N3XD;

            relationship_exact_lut[1, 4, 4, 0] = Properties.Resources.Relationships_N4FD;
            relationship_exact_lut[1, 4, 4, 1] = Properties.Resources.Relationships_N4MD;
            relationship_exact_lut[1, 4, 4, 2] = Properties.Resources.Relationships_N4XD;

            relationship_exact_lut[1, 4, 5, 0] = string.Empty;
            relationship_exact_lut[1, 4, 5, 1] = string.Empty;
            relationship_exact_lut[1, 4, 5, 2] = string.Empty;

            relationship_exact_lut[1, 4, 6, 0] = Properties.Resources.Relationships_NNFD;
            relationship_exact_lut[1, 4, 6, 1] = Properties.Resources.Relationships_NNMD;
            relationship_exact_lut[1, 4, 6, 2] = Properties.Resources.Relationships_NNXD;

            #endregion

            #endregion

        }

        /// <summary>
        /// Subscribed in the static constructor. Refilling from here means strings produced after a
        /// language change use the new resources, without restarting.
        /// </summary>
        private static void LanguageChanged(object sender, EventArgs args)
        {
            Rebuild_Relationship_LUTs();
        }

        /// <summary>
        /// Returns a map from Id to display name for the person and all natural ancestors. A null
        /// person yields an empty map.
        /// </summary>
        internal static Dictionary<string, string> GetAncestorsForTree(object _person)
        {
            Dictionary<string, string> results = new Dictionary<string, string>();

            RefreshParents(_person, results);

            return results;
        }

        /// <summary>
        /// Depth-first walk up NaturalParents. The shared dictionary acts as the visited set, so a
        /// person reachable by several routes is added and expanded only once, and a loop in the
        /// data cannot recurse forever. The casts throw InvalidCastException if the argument is not
        /// a Person.
        /// </summary>
        private static void RefreshParents(object _person, IDictionary<string, string> d)
        {
            if (_person is null) { return; }

            // Adds the starting person, which every later call finds already present, so only the
            // root ever passes this test.
            if (!d.ContainsKey(((ObjectBase)_person).Id)) d.Add(((ObjectBase)_person).Id, ((Person)_person).PrimaryName.FullNamesFullSurname);

            foreach (Person parent in ((Person)_person).NaturalParents)
            {

                // A parent is added before the recursive call, so a later route to the same parent
                // stops here instead of walking that branch again.
                if (!d.ContainsKey(parent.Id))
                {
                    d.Add(parent.Id, parent.PrimaryName.FullNamesFullSurname);

                    RefreshParents(parent, d);
                }

            }
        }

        /// <summary>
        /// Same shape as GetAncestorsForTree, but collects the person and all natural descendants.
        /// </summary>
        internal static Dictionary<string, string> GetDescendantsForTree(object _person)
        {
            Dictionary<string, string> results = new Dictionary<string, string>();

            RefreshChildren(_person, results);

            return results;
        }

        /// <summary>
        /// Depth-first walk down NaturalChildren, using the dictionary as the visited set exactly
        /// as RefreshParents does.
        /// </summary>
        private static void RefreshChildren(object _person, IDictionary<string, string> d)
        {
            if (_person is null) { return; }

            if (!d.ContainsKey(((ObjectBase)_person).Id)) d.Add(((ObjectBase)_person).Id, ((Person)_person).PrimaryName.FullNamesFullSurname);

            foreach (Person child in ((Person)_person).NaturalChildren)
            {

                if (!d.ContainsKey(child.Id))
                {
                    d.Add(child.Id, child.PrimaryName.FullNamesFullSurname);

                    RefreshChildren(child, d);
                }

            }
        }

        /// <summary>
        /// Returns how many generations of natural ancestors are recorded above the person. For
        /// example, a person whose parents have parents gives 2, and a person with no parents gives
        /// 0. A null person also gives 0.
        /// </summary>
        internal static int GetRelationshipHop(object _person)
        {
            Dictionary<string, int> results;

            if (_person is not null)
            {
                results = new Dictionary<string, int>();

                RefreshHops(_person, results, 0);

                // The root is always inserted at 0, so Max never runs over an empty map.
                return results.Max(p => p.Value);
            }

            return 0;
        }

        /// <summary>
        /// Each ancestor keeps the depth of the first path the depth-first walk finds to it. If the
        /// same ancestor is reachable at two different depths, the later path does not change the
        /// stored value.
        /// </summary>
        private static void RefreshHops(object _person, Dictionary<string, int> d, int i)
        {
            if (_person is null) { return; }

            if (!d.ContainsKey(((ObjectBase)_person).Id)) d.Add(((ObjectBase)_person).Id, i);

            foreach (Person parent in ((Person)_person).NaturalParents)
            {

                if (!d.ContainsKey(parent.Id))
                {
                    d.Add(parent.Id, i + 1);

                    RefreshHops(parent, d, i + 1);
                }

            }
        }

        /// <summary>
        /// Descendant counterpart of GetRelationshipHop. It returns the deepest generation of
        /// natural children reached, for example 2 when grandchildren exist and 0 for a person
        /// without children.
        /// </summary>
        internal static int GetRelationshipDeltaHop(object _person)
        {
            Dictionary<string, int> results;
            int hops = 0;

            if (_person is not null)
            {
                results = new Dictionary<string, int>();

                RefreshDeltaHops(_person, results, 0);

                return results.Max(p => p.Value);
            }

            return hops;
        }

        /// <summary>
        /// Depth-first walk down NaturalChildren, recording the child's depth at first visit. A
        /// child reached again by another route keeps its first depth.
        /// </summary>
        private static void RefreshDeltaHops(object _person, Dictionary<string, int> d, int i)
        {
            if (_person is null) { return; }

            if (!d.ContainsKey(((ObjectBase)_person).Id)) d.Add(((ObjectBase)_person).Id, i);

            foreach (Person child in ((Person)_person).NaturalChildren)
            {

                if (!d.ContainsKey(child.Id))
                {
                    d.Add(child.Id, i + 1);

                    RefreshDeltaHops(child, d, i + 1);
                }

            }
        }

        /// <summary>
        /// Builds an Id-to-generation map for each person with the walk chosen by mode. It then
        /// takes the generation at which each side first meets the other's map. C is the smaller of
        /// the two counts, R their difference, and IsFirstFurther tells whether the first person is
        /// further from the meeting point. Both arguments must be Person instances, or the casts
        /// throw.
        /// </summary>
        internal static CRResult GetCRResult(object _person_a, object _person_b, RelationshipCalculationMode mode)
        {
            Person _p1, _p2;
            Dictionary<string, int> ancestors_a, ancestors_b;
            int a_count, b_count, common, delta;
            bool a_is_further, is_related;

            CRResult cr_result;

            _p1 = (Person)_person_a;
            _p2 = (Person)_person_b;

            ancestors_a = new Dictionary<string, int>();
            ancestors_b = new Dictionary<string, int>();

            // Each mode differs only in which links the walk follows. The parent/child depth rule
            // is the same in all of them: parents add one generation, and spouses keep the current
            // generation.
            switch (mode)
            {
                // Default and Spouse leave both maps empty. Both counts are then 0, and the result
                // is never marked related.
                default:

                    break;
                case RelationshipCalculationMode.Spouse:

                    break;
                // Parents and spouses are followed only where they connect back to someone already
                // in the map; see RefreshRelCalcChildPrimary.
                case RelationshipCalculationMode.Lineage:

                    RefreshRelCalcChildPrimary(_p1, ancestors_a, 0);
                    RefreshRelCalcChildPrimary(_p2, ancestors_b, 0);

                    break;
                // Only natural parents are followed, so spouses never enter the maps.
                case RelationshipCalculationMode.Consanguinity:

                    RefreshRelCalcNaturalParents(_p1, ancestors_a, 0);
                    RefreshRelCalcNaturalParents(_p2, ancestors_b, 0);

                    break;
                // Every spouse of every visited person is added at the same generation, including
                // the starting person's own spouses.
                case RelationshipCalculationMode.FullLineage:

                    RefreshRelCalcParent(_p1, ancestors_a, 0);
                    RefreshRelCalcParent(_p2, ancestors_b, 0);

                    break;
                // Spouses are added for ancestors only, never for the starting person.
                case RelationshipCalculationMode.LineageAndSpouses:

                    RefreshRelCalcChildPrimaryAndSpouses(_p1, ancestors_a, 0, true);
                    RefreshRelCalcChildPrimaryAndSpouses(_p2, ancestors_b, 0, true);

                    break;
            }

            // Trace of a child A and a parent P in Consanguinity mode. A's map is {A:0, P:1}, and
            // P's map is {P:0}. From A's side, the first shared Id is P at 1, so a_count is 1.
            // From P's side, P itself is shared at 0, so b_count is 0.
            a_count = GetClosestCommonGeneration(ancestors_a, ancestors_b);
            b_count = GetClosestCommonGeneration(ancestors_b, ancestors_a);

            // Continuing the trace, a_is_further is true, common is 0 and delta is 1, giving C = 0
            // and R = 1. Siblings with the same two parents give counts 1 and 1, hence C = 1 and R
            // = 0.
            a_is_further = a_count > b_count;
            common = Math.Min(a_count, b_count);
            delta = Math.Abs(a_count - b_count);

            // With unequal counts, the pair counts as related only when the further person's map
            // contains the other person's Id, meaning one is a recorded ancestor of the other. A
            // niece and an aunt, with counts 2 and 1, fail this test and the equal-count test
            // below, so they come out not related here.
            is_related = a_is_further ? ancestors_a.Any(t => t.Key == _p2.Id) : ancestors_b.Any(t => t.Key == _p1.Id);
            // Equal generations (siblings, cousins) are treated as related without any further
            // test. Both counts 0 means nothing is shared, or only the person or a spouse at the
            // root: no relationship to measure, so the pair is not related.
            is_related = (is_related || a_count == b_count) && (a_count != 0 || b_count != 0);

            // Each field is set explicitly below, so every part of the result comes from this
            // computation.
            cr_result = default;

            cr_result.C = (common);
            cr_result.R = (delta);
            cr_result.IsFirstFurther = (a_is_further);
            cr_result.IsRelated = (is_related);

            return cr_result;
        }

        /// <summary>
        /// Plain depth-first walk up NaturalParents. Each ancestor keeps the depth at which it is
        /// first reached.
        /// </summary>
        private static void RefreshRelCalcNaturalParents(object _person, Dictionary<string, int> d, int i)
        {
            if (_person is null) { return; }

            if (!d.ContainsKey(((ObjectBase)_person).Id)) d.Add(((ObjectBase)_person).Id, i);

            foreach (Person parent in ((Person)_person).NaturalParents)
            {

                if (!d.ContainsKey(parent.Id))
                {
                    d.Add(parent.Id, i + 1);

                    RefreshRelCalcNaturalParents(parent, d, i + 1);
                }

            }
        }

        /// <summary>
        /// Lineage walk. The cast runs before the null test; casting null gives null, so a null
        /// argument still returns at once.
        /// </summary>
        private static void RefreshRelCalcChildPrimary(object _person, Dictionary<string, int> d, int i)
        {
            Person person = (Person)_person;

            if (person is null) { return; }

            if (!d.ContainsKey(person.Id)) d.Add(person.Id, i);

            foreach (Person parent in person.NaturalParents)
            {
                // Below the root, a parent is followed only if at least one of its NaturalChildren
                // is already in the map. At the root (i == 0), every parent is followed.
                if (i != 0)
                    if (!parent.NaturalChildren.Any(child => d.ContainsKey(child.Id))) continue;

                if (!d.ContainsKey(parent.Id))
                {
                    d.Add(parent.Id, i + 1);

                    RefreshRelCalcChildPrimary(parent, d, i + 1);
                }
            }

            // At the root, every spouse is followed. Deeper, a spouse is followed only when
            // GetSpousesCommon for that spouse and this person yields at least one person already
            // in the map.
            foreach (Person spouse in person.Spouses.Where(n => { if (i != 0) return n.GetSpousesCommon(person).Any(common => d.ContainsKey(common.Id)); else return true; }))
            {

                if (!d.ContainsKey(spouse.Id))
                {
                    // The spouse is entered at the same generation as the person, so the spouse's
                    // own parents come in one generation higher, just like the person's parents.
                    d.Add(spouse.Id, i);

                    RefreshRelCalcChildPrimary(spouse, d, i);
                }

            }
        }

        /// <summary>
        /// Like RefreshRelCalcNaturalParents, but once above the root, each ancestor's spouses are
        /// also added at that ancestor's generation and walked in turn. The is_root flag is passed
        /// as true only by the caller; every recursive call passes false.
        /// </summary>
        private static void RefreshRelCalcChildPrimaryAndSpouses(object _person, Dictionary<string, int> d, int i, bool is_root = true)
        {
            if (_person is null) { return; }

            if (!d.ContainsKey(((ObjectBase)_person).Id)) d.Add(((ObjectBase)_person).Id, i);

            foreach (Person parent in ((Person)_person).NaturalParents)
            {

                if (!d.ContainsKey(parent.Id))
                {
                    d.Add(parent.Id, i + 1);

                    RefreshRelCalcChildPrimaryAndSpouses(parent, d, i + 1, false);
                }

            }

            // Skipping the root's spouses keeps a person's own spouse out of the map. Spouses of
            // the parents still enter at generation 1.
            if (!is_root)
            {
                foreach (Person spouse in ((Person)_person).Spouses)
                {

                    if (!d.ContainsKey(spouse.Id))
                    {
                        d.Add(spouse.Id, i);

                        RefreshRelCalcChildPrimaryAndSpouses(spouse, d, i, false);
                    }

                }
            }
        }

        /// <summary>
        /// Widest walk: natural parents one generation up, and every spouse of every visited person
        /// at the same generation, with the starting person's spouses included.
        /// </summary>
        private static void RefreshRelCalcParent(object _person, Dictionary<string, int> d, int i)
        {
            if (_person is null) { return; }

            if (!d.ContainsKey(((ObjectBase)_person).Id)) d.Add(((ObjectBase)_person).Id, i);

            foreach (Person parent in ((Person)_person).NaturalParents)
            {

                if (!d.ContainsKey(parent.Id))
                {
                    d.Add(parent.Id, i + 1);

                    RefreshRelCalcParent(parent, d, i + 1);
                }

            }

            // A starting person's spouse lands at generation 0. If the two people being compared
            // are spouses, both maps share generation-0 entries, so both counts are 0 and the pair
            // is not related.
            foreach (Person spouse in ((Person)_person).Spouses)
            {

                if (!d.ContainsKey(spouse.Id))
                {
                    d.Add(spouse.Id, i);

                    RefreshRelCalcParent(spouse, d, i);
                }

            }
        }

        /// <summary>
        /// Returns the generation, taken from map a, of the lowest-generation entry in a whose Id
        /// also appears in b. If nothing is shared, FirstOrDefault yields 0, the same value a
        /// shared root would give.
        /// </summary>
        private static int GetClosestCommonGeneration(Dictionary<string, int> a, Dictionary<string, int> b)
        {
            var ancestorsOrderedA = a.OrderBy(i => i.Value);
            var ancestorsOrderedB = b.OrderBy(i => i.Value);

            // OrderBy is a stable sort, so ties keep dictionary order. Entries that tie share the
            // same value, so the returned number is the same whichever of them matches first.
            return ancestorsOrderedA.Where(g1 => ancestorsOrderedB.Any(g2 => g2.Key == g1.Key)).Select(g1 => g1.Value).FirstOrDefault();
        }

        /// <summary>
        /// Returns text only when both arguments are the same object reference. In that case, the
        /// self term is built from that person's gender and lowercased with the current UI culture.
        /// Any other pair, or a null argument, gives an empty string.
        /// </summary>
        internal static string GetRelationshipString(object _person_a, object _person_b)
        {
            if (_person_a is null || _person_b is null) return string.Empty;

            if (_person_a == _person_b) return DefiniteArticleHelper.Self(((Person)_person_a).Biology.Gender, Resources.Relationships_Self).ToLower(LocalizationManager.CurrentUICulture);

            return string.Empty;
        }

        /// <summary>
        /// Checks CurrentSpouses first and PreviousSpouses second, so a person listed in both is
        /// reported as a current spouse. Non-spouses and null arguments give an empty string.
        /// </summary>
        internal static string GetSpouseRelationshipString(object _person_a, object _person_b)
        {
            if (_person_a is not null && _person_b is not null)
            {
                if (((Person)_person_a).CurrentSpouses.Contains((Person)_person_b)) return Properties.Resources.SpousePartner.ToLower(LocalizationManager.CurrentUICulture);
                // The Former text is joined directly in front of the spouse text, and the whole
                // string is lowercased, so any spacing has to come from the resources themselves.
                if (((Person)_person_a).PreviousSpouses.Contains((Person)_person_b)) return (Properties.Resources.Former + Properties.Resources.SpousePartner).ToLower(LocalizationManager.CurrentUICulture);
            }

            return string.Empty;
        }

        /// <summary>
        /// Takes four precomputed results and picks the first usable one to format. In
        /// English-named cultures, b, c and d are tried as fallbacks when a is not related. The
        /// fallback used is marked with a trailing "+", a leading "*", or both.
        /// </summary>
        internal static string GetCommonRelationshipString(CRResult a, CRResult b, CRResult c, CRResult d, object a_obj, object b_obj)
        {
            if (a_obj is null || b_obj is null) return string.Empty;

            CRResult cr_result = default;
            // This is a substring test on the culture name, so any name containing "en" counts as
            // English.
            bool is_english = LocalizationManager.CurrentUICulture.Name.Contains("en");
            bool prefixed = false;
            bool suffixed = false;

            // C = 1 and R = 0 is the sibling case traced in GetCRResult. If b_obj is a half
            // sibling of a_obj, the half-sibling term is returned directly, chosen by a_obj's
            // gender.
            if (a.C == 1 && a.R == 0 && ((Person)a_obj).HalfSiblings.Contains((Person)b_obj))
            {
                Gender gender = ((Person)a_obj).Biology.Gender;

                if (gender == Gender.Male) return Resources.Relationships_HalfBrother;

                // Any gender other than Male or Female, including unknown values, gets the neutral
                // half-sibling term.
                if (gender != Gender.Female) return Resources.Relationships_HalfSibling;

                return Resources.Relationships_HalfSister;
            }

            // When the culture is not English, a is used even if it is not related, so the
            // not-related text below appears without trying any fallback.
            if (a.IsRelated || !is_english)
            {
                cr_result = a;
            }
            else if (b.IsRelated && b.IsFirstFurther)
            {
                // b is used only if it also has IsFirstFurther set. A b that is related but has
                // the first person nearer is skipped in favour of c or d.
                cr_result = b;
                suffixed = true;
            }
            else if (c.IsRelated)
            {
                cr_result = c;
                prefixed = true;
            }
            else if (d.IsRelated)
            {
                cr_result = d;
                prefixed = true;
                suffixed = true;
            }

            // If nothing was chosen, cr_result still holds the value from its declaration, and it
            // is tested here like any chosen result.
            if (!cr_result.IsRelated)
            {
                // Spouses that are not blood-related get an empty string rather than the
                // not-related text.
                if (((Person)a_obj).Spouses.Contains((Person)b_obj)) return string.Empty;

                return Resources.RelationshipCalculator_NotRelated;
            }

            // The order of arguments matters. b_obj's gender goes in as g and a_obj's gender as h,
            // and the formatters index the table by h, so the term's gender form follows a_obj.
            string val = RelCalcResult2String(cr_result.C, cr_result.R, ((Person)b_obj).Biology.Gender, ((Person)a_obj).Biology.Gender, cr_result.Shortened());

            // If the concatenation resource is empty, the fallback markers are dropped and only
            // the bare term is returned.
            if (Resources.Relationships_Concat == string.Empty) return val;

            string suffix = suffixed ? "+" : string.Empty;
            string prefix = prefixed ? "*" : string.Empty;

            return prefix + val + suffix;
        }

        /// <summary>
        /// Uses the same selection order as GetCommonRelationshipString, but returns only a
        /// connecting word instead of a term. The half-sibling case returns Definitive_Of directly.
        /// </summary>
        internal static string GetSpouseParentSiblingRelationshipString(CRResult aSrc, CRResult bSrc, CRResult cSrc, CRResult dSrc, object _person_a, object _person_b)
        {
            if (_person_a is null || _person_b is null) return string.Empty;

            CRResult cr_result = default;
            bool is_english = LocalizationManager.CurrentUICulture.Name.Contains("en");

            if (aSrc.C == 1 && aSrc.R == 0 && ((Person)_person_a).HalfSiblings.Contains((Person)_person_b)) return Resources.Definitive_Of;

            if (aSrc.IsRelated || !is_english)
            {
                cr_result = aSrc;
            }
            else if (bSrc.IsRelated && bSrc.IsFirstFurther)
            {
                cr_result = bSrc;
            }
            else if (cSrc.IsRelated)
            {
                cr_result = cSrc;
            }
            else if (dSrc.IsRelated)
            {
                cr_result = dSrc;
            }

            // Only a culture named exactly "es" can get Definitive_To: it gets Definitive_To when
            // the chosen result is not Shortened. Every other culture gets Definitive_Of.
            if (LocalizationManager.CurrentUICulture.Name == "es")
            {
                if (cr_result.Shortened()) return Resources.Definitive_Of;

                return Resources.Definitive_To;
            }

            return Resources.Definitive_Of;
        }

        /// <summary>
        /// Compares the current UI culture name with a series of resource values, in this order,
        /// and dispatches to the first formatter that matches. A culture that matches none of them
        /// falls through to the generic pattern at the end.
        /// </summary>
        private static string RelCalcResult2String(int c, int r, Gender g, Gender h, bool b)
        {
            string _val = LocalizationManager.CurrentUICulture.Name;

            if (_val == Resources.RelationshipRelationshipCalculator_Mode_Parentage)
                return RelCalcParentage(c, r, g, h, b);
            if (_val == Resources.Definitive_Cousin_Descend)
                return RelCalcN2S(c, r, g, h, b);
            if (_val == Resources.RelationshipCalculator_Ascend_Cousin)
                return RelCalcCousinDescend(c, r, g, h, b);
            if (_val == Resources.Definitive_Ascend_Cousin)
                return RelCalcCousinDescend(c, r, g, h, b);
            if (_val == Resources.RelationshipCalculator_Ascend_Cousin_2)
                return RelCalcSS(c, r, g, h, b);
            if (_val == Resources.Relationships_Title)
                return RelCalcParentageN2(c, r, g, h, b);
            if (_val == Resources.RelationshipRelationshipCalculator_Mode_Parentage_6)
                return RelCalcParentage(c, r, g, h, b);
            if (_val == Resources.RelationshipRelationshipCalculator_Mode_Parentage_2)
                return RelCalcParentage(c, r, g, h, b);
            if (_val == Resources.RelationshipRelationshipCalculator_Mode_Descendency_4)
                return RelCalcCousinDescend(c, r, g, h, b);
            if (_val == Resources.RelationshipCalculator_Descend_Ascend)
                return RelCalcParentageN2(c, r, g, h, b);
            if (_val == Resources.Definitive_Descend_Ascend_Cousin)
                return RelCalcCousinDescend(c, r, g, h, b);
            if (_val == Resources.RelationshipCalculator_Ascend_Cousin_3)
                return RelCalcAscendCousin(c, r, g, h, b);
            if (_val == Resources.RelationshipCalculator_Parentage_6)
                return RelCalcCousinDescend(c, r, g, h, b);
            if (_val == Resources.RelationshipRelationshipCalculator_Mode_Descendency)
                return RelCalcCousinDescend(c, r, g, h, b);
            if (_val == Resources.RelationshipRelationshipCalculator_Mode_Descendency_2)
                return RelCalcCousinDescend(c, r, g, h, b);
            if (_val == Resources.RelationshipRelationshipCalculator_Mode_Parentage_3)
                return RelCalcCousinDescend(c, r, g, h, b);
            if (_val == Resources.RelationshipRelationshipCalculator_Mode_Descendency_3)
                return RelCalcParentageN2(c, r, g, h, b);
            // The only culture name written literally in this chain is "es", and it is checked
            // after every resource comparison.
            if (_val == "es")
                return RelCalcDN2(c, r, g, h, b);

            // Fallback for unmatched cultures: the title pattern is filled with the raw c and r,
            // plus a third argument chosen by b.
            return string.Format(Resources.Relationships_Title, c, r, b ? Resources.Definitive_Ascend_Short : Resources.Definitive_Ascend);
        }

        /// <summary>
        /// Every formatter follows the same scheme. Small c and r read a finished term directly,
        /// while larger values read a pattern cell at r index 6 and/or c index 4 and fill in
        /// counts. They differ only in the thresholds and in the numbers passed in.
        /// </summary>
        private static string RelCalcParentage(int c, int r, Gender g, Gender h, bool b)
        {
            int _g = 0, _h = 0;

            // The gender index comes from h, and the table half from b.
            _h = RelationshipCalculationHelper.GenderEnumToInteger(h);

            _g = RelationshipCalculationHelper.ShortenedToInteger(b);

            // For c of 0 or 1 with r up to 3, the term is read directly. For example, C = 0 and R
            // = 1 (the parent case traced above) reads cell [_g, 0, 1, _h].
            if (c < 2 && r < 4) return relationship_exact_lut[_g, c, r, _h];

            if (c == 2 && r == 0) return relationship_exact_lut[_g, c, r, _h];

            // A direct line beyond the fixed cells fills in r - 2. For example, C = 0 and R = 5
            // reads [_g, 0, 6, _h] with 3.
            if (c == 0 && r >= 4) return string.Format(LocalizationManager.CurrentUICulture, relationship_exact_lut[_g, c, 6, _h], r - 2);

            if (c == 1 && r >= 4) return string.Format(LocalizationManager.CurrentUICulture, relationship_exact_lut[_g, c, 6, _h], r - 1);

            // From here on, c is at least 2, and only c = 3 or more reaches this line with r = 0.
            // The ordinal of c - 1 is inserted, so C = 3 and R = 0 uses the ordinal of 2.
            if (r == 0) return string.Format(LocalizationManager.CurrentUICulture, relationship_exact_lut[_g, 4, r, _h], IntExtensions.ToOrdinal(c - 1, Gender.Unknown));

            // Remaining cases, including C = 2 with R of 1 or more, read [_g, 4, 6, _h] with the
            // ordinal of c - 1 and the ordinal text of r. For example, C = 2 and R = 1 gives the
            // ordinal of 1 and the text for 1.
            return string.Format(LocalizationManager.CurrentUICulture, relationship_exact_lut[_g, 4, 6, _h], IntExtensions.ToOrdinal(c - 1, Gender.Unknown), IntExtensions.ToOrdinalText(r));
        }

        /// <summary>
        /// Same thresholds as RelCalcParentage, but the row-4 patterns receive plain integers (c -
        /// 1, and r) instead of ordinals.
        /// </summary>
        private static string RelCalcCousinDescend(int c, int r, Gender g, Gender h, bool b)
        {
            int _g = 0, _h = 0;

            _h = RelationshipCalculationHelper.GenderEnumToInteger(h);

            _g = RelationshipCalculationHelper.ShortenedToInteger(b);

            if (c < 2 && r < 4) return relationship_exact_lut[_g, c, r, _h];

            if (c == 2 && r == 0) return relationship_exact_lut[_g, c, r, _h];

            if (c == 0 && r >= 4) return string.Format(LocalizationManager.CurrentUICulture, relationship_exact_lut[_g, c, 6, _h], r - 2);

            if (c == 1 && r >= 4) return string.Format(LocalizationManager.CurrentUICulture, relationship_exact_lut[_g, c, 6, _h], r - 1);

            // For example, C = 3 and R = 0 reads [_g, 4, 0, _h] with 2.
            if (r == 0) return string.Format(LocalizationManager.CurrentUICulture, relationship_exact_lut[_g, 4, r, _h], c - 1);

            return string.Format(LocalizationManager.CurrentUICulture, relationship_exact_lut[_g, 4, 6, _h], c - 1, r);
        }

        /// <summary>
        /// Direct terms cover more ground here: r = 0 up to c = 3. Larger c subtracts 2 instead of
        /// 1, and r is passed as an ordinal.
        /// </summary>
        private static string RelCalcAscendCousin(int c, int r, Gender g, Gender h, bool b)
        {
            int _g = 0, _h = 0;

            _h = RelationshipCalculationHelper.GenderEnumToInteger(h);

            _g = RelationshipCalculationHelper.ShortenedToInteger(b);

            if (c < 2 && r < 4) return relationship_exact_lut[_g, c, r, _h];

            // The c < 4 limit keeps the direct index inside the table. C = 2 or 3 with R = 0 reads
            // [_g, c, 0, _h].
            if (r == 0 && c < 4) return relationship_exact_lut[_g, c, r, _h];

            if (c == 0 && r >= 4) return string.Format(LocalizationManager.CurrentUICulture, relationship_exact_lut[_g, c, 6, _h], r - 2);

            if (c == 1 && r >= 4) return string.Format(LocalizationManager.CurrentUICulture, relationship_exact_lut[_g, c, 6, _h], r - 1);

            // C = 2 or 3 with R of 1 or more reads that row's index-6 pattern with the ordinal of
            // r. For example, C = 2 and R = 1 gives [_g, 2, 6, _h] with the ordinal of 1.
            if (c < 4 && r >= 1) return string.Format(LocalizationManager.CurrentUICulture, relationship_exact_lut[_g, c, 6, _h], IntExtensions.ToOrdinal(r, Gender.Unknown));

            // Only c of 4 or more gets here. C = 4 and R = 0 fills [_g, 4, 0, _h] with 2.
            if (r == 0) return string.Format(LocalizationManager.CurrentUICulture, relationship_exact_lut[_g, 4, r, _h], c - 2);

            return string.Format(LocalizationManager.CurrentUICulture, relationship_exact_lut[_g, 4, 6, _h], c - 2, IntExtensions.ToOrdinal(r, Gender.Unknown));
        }

        /// <summary>
        /// Used for the "es" culture. Direct-line patterns subtract one more than RelCalcParentage
        /// does. Both r = 0 and r = 1 have their own row-4 cell.
        /// </summary>
        private static string RelCalcDN2(int c, int r, Gender g, Gender h, bool b)
        {
            int _g = 0, _h = 0;

            _h = RelationshipCalculationHelper.GenderEnumToInteger(h);

            _g = RelationshipCalculationHelper.ShortenedToInteger(b);

            if (c < 2 && r < 4) return relationship_exact_lut[_g, c, r, _h];

            if (c == 2 && r == 0) return relationship_exact_lut[_g, c, r, _h];

            // For example, C = 0 and R = 4 reads [_g, 0, 6, _h] with 1, and C = 1 and R = 4 reads
            // [_g, 1, 6, _h] with 2.
            if (c == 0 && r >= 4) return string.Format(LocalizationManager.CurrentUICulture, relationship_exact_lut[_g, c, 6, _h], r - 3);

            if (c == 1 && r >= 4) return string.Format(LocalizationManager.CurrentUICulture, relationship_exact_lut[_g, c, 6, _h], r - 2);

            // C = 2 and R = 0 was handled above, so C = 2 and R = 1 reads [_g, 4, 1, _h] with 1.
            if (r == 0 || r == 1) return string.Format(LocalizationManager.CurrentUICulture, relationship_exact_lut[_g, 4, r, _h], c - 1);

            return string.Format(LocalizationManager.CurrentUICulture, relationship_exact_lut[_g, 4, 6, _h], c - 1, r);
        }

        /// <summary>
        /// Row-4 patterns use c itself once r is 1 or more, and pass r - 1 as the second number.
        /// Note that C = 1 with R of 4 or more lands in the final pattern, because no c == 1 case
        /// exists here.
        /// </summary>
        private static string RelCalcParentageN2(int c, int r, Gender g, Gender h, bool b)
        {
            int _g = 0, _h = 0;

            _h = RelationshipCalculationHelper.GenderEnumToInteger(h);

            _g = RelationshipCalculationHelper.ShortenedToInteger(b);

            if (c < 2 && r < 4) return relationship_exact_lut[_g, c, r, _h];

            if (c == 2 && r == 0) return relationship_exact_lut[_g, c, r, _h];

            if (c == 0 && r >= 4) return string.Format(LocalizationManager.CurrentUICulture, relationship_exact_lut[_g, c, 6, _h], r - 2);

            // For example, C = 3 and R = 0 reads [_g, 4, 0, _h] with 2.
            if (r == 0) return string.Format(LocalizationManager.CurrentUICulture, relationship_exact_lut[_g, 4, r, _h], c - 1);

            // For example, C = 2 and R = 1 reads [_g, 4, 1, _h] with 2, not c - 1.
            if (r == 1) return string.Format(LocalizationManager.CurrentUICulture, relationship_exact_lut[_g, 4, r, _h], c);

            return string.Format(LocalizationManager.CurrentUICulture, relationship_exact_lut[_g, 4, 6, _h], c, r - 1);
        }

        /// <summary>
        /// Like RelCalcParentageN2, but the direct-line cell at r = 4 is read as a finished term.
        /// The pattern therefore starts at r = 5.
        /// </summary>
        private static string RelCalcN2S(int c, int r, Gender g, Gender h, bool b)
        {
            int _g = 0, _h = 0;

            _h = RelationshipCalculationHelper.GenderEnumToInteger(h);

            _g = RelationshipCalculationHelper.ShortenedToInteger(b);

            if (c < 2 && r < 4) return relationship_exact_lut[_g, c, r, _h];

            // For C = 0, the direct read reaches r = 4 here, one step further than the check above
            // allows.
            if (c == 0 && r == 4) return relationship_exact_lut[_g, c, r, _h];

            if (c == 2 && r == 0) return relationship_exact_lut[_g, c, r, _h];

            // For example, C = 0 and R = 5 reads [_g, 0, 6, _h] with 3.
            if (c == 0 && r >= 5) return string.Format(LocalizationManager.CurrentUICulture, relationship_exact_lut[_g, c, 6, _h], r - 2);

            if (r == 0) return string.Format(LocalizationManager.CurrentUICulture, relationship_exact_lut[_g, 4, r, _h], c - 1);

            if (r == 1) return string.Format(LocalizationManager.CurrentUICulture, relationship_exact_lut[_g, 4, r, _h], c);

            return string.Format(LocalizationManager.CurrentUICulture, relationship_exact_lut[_g, 4, 6, _h], c, r - 1);
        }

        /// <summary>
        /// The widest direct range: c up to 3 and r up to 4, plus r = 5 for c = 0. This is the only
        /// formatter that reads the finished cells at r index 4 in rows 1 to 4.
        /// </summary>
        private static string RelCalcSS(int c, int r, Gender g, Gender h, bool b)
        {
            int _g = 0, _h = 0;

            _h = RelationshipCalculationHelper.GenderEnumToInteger(h);

            _g = RelationshipCalculationHelper.ShortenedToInteger(b);

            // This bound keeps reads away from the empty r = 5 cells in rows 1 to 4, since every c
            // < 4 read here has r ≤ 4.
            if (c < 4 && r < 5) return relationship_exact_lut[_g, c, r, _h];

            if (c == 0 && r == 5) return relationship_exact_lut[_g, c, r, _h];

            // Only r of 6 or more reaches this line for c = 0. For example, R = 6 fills [_g, 0, 6,
            // _h] with 5.
            if (c == 0) return string.Format(LocalizationManager.CurrentUICulture, relationship_exact_lut[_g, c, 6, _h], r - 1);

            // C = 1 to 3 with R of 5 or more passes r unchanged. For example, C = 2 and R = 5
            // fills [_g, 2, 6, _h] with 5.
            if (c < 4) return string.Format(LocalizationManager.CurrentUICulture, relationship_exact_lut[_g, c, 6, _h], r);

            // C of 4 or more with R up to 4 reads that r cell in row 4, filled with c - 1.
            if (r < 5) return string.Format(LocalizationManager.CurrentUICulture, relationship_exact_lut[_g, 4, r, _h], c - 1);

            return string.Format(LocalizationManager.CurrentUICulture, relationship_exact_lut[_g, 4, 6, _h], c - 1, r);
        }

        /// <summary>
        /// Selects the first table index: 1 for shortened forms, 0 otherwise.
        /// </summary>
        private static int ShortenedToInteger(bool shortened) => shortened ? 1 : 0;

        /// <summary>
        /// Maps gender to the last table index. Female and Male get their own columns, and any
        /// other value falls into column 2.
        /// </summary>
        private static int GenderEnumToInteger(Gender gender) => gender switch
        {
            _ when gender == Gender.Male => 1,
            _ when gender == Gender.Female => 0,
            _ => 2
        };
    }
}
