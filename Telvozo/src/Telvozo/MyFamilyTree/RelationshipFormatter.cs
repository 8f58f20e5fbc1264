/*
 * Turns relationship-calculator results into text in the current UI language. A static table of
 * resource strings is indexed by direction, degree, removed and gender. It is filled once in the
 * static constructor and rebuilt on every LocalizationManager.LanguageChanged event.
 * FormatRelationship picks one of four CRResult values and sends its C and R to FormatForCulture.
 * That method compares the exact culture name and passes them to one of seven group formatters,
 * which either read a table entry directly or fill a "N" template entry with computed numbers.
 * GetConnector repeats the same choice of result to pick the connecting word.
 */
using System;
using System.Linq;
using Telvozo.MyFamilyTreeLocalization;
using Telvozo.MyFamilyTreeLocalization.Properties;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Formats a relationship calculator result into a string in the current user language
    /// </summary>
    internal class RelationshipFormatter
    {
        /// <summary>
        /// Each array maps a table index to the key fragment at that position, so its order must
        /// match the matching table dimension: degree 0..4, removed 0..6, gender 0..2 and direction
        /// 0..1. The last slot of the degree and removed arrays is the "N" template slot.
        /// </summary>
        private static readonly string[] DegreeKeys = { "0", "1", "2", "3", "N" };
        private static readonly string[] RemovedKeys = { "0", "1", "2", "3", "4", "5", "N" };
        private static readonly string[] GenderKeys = { "F", "M", "X" };
        private static readonly string[] DirectionKeys = { "A", "D" };

        /// <summary>
        /// Indexed as [direction, degree, removed, gender]. The field is replaced as a whole on
        /// reload and never changed in place.
        /// </summary>
        private static string[,,,] relationshipNames;

        /// <summary>
        /// Set again on every load, so it follows the current language together with the table.
        /// </summary>
        internal static string NotRelatedText { get; private set; }

        static RelationshipFormatter()
        {
            relationshipNames = new string[2, 5, 7, 3];
            LoadRelationshipNames();
            // Subscribing here means every later language change rebuilds the table and
            // NotRelatedText without any call from the formatters.
            LocalizationManager.LanguageChanged += OnLanguageChanged;
        }

        private static void OnLanguageChanged(object sender, EventArgs e)
        {
            LoadRelationshipNames();
        }

        private static void LoadRelationshipNames()
        {
            // The table is built in a local and stored only at the end, so a reader of
            // relationshipNames sees either the old table or the finished new one, never a partly
            // filled one.
            string[,,,] names = new string[2, 5, 7, 3];
            for (int direction = 0; direction < 2; direction++)
            {
                for (int degree = 0; degree < 5; degree++)
                {
                    for (int removed = 0; removed < 7; removed++)
                    {
                        for (int gender = 0; gender < 3; gender++)
                        {
                            // Two kinds of cell are never looked up and hold empty strings: degree
                            // 0 with removed 0, and any degree above 0 with removed 5.
                            bool hasName = !(degree == 0 && removed == 0) && !(degree > 0 && removed == 5);
                            // The key is "Relationships_" plus the degree, removed, gender and
                            // direction fragments. For example, direction 1, degree 2, removed 0
                            // and gender 1 give "Relationships_20MD".
                            names[direction, degree, removed, gender] = hasName
                                ? Resources.ResourceManager.GetString("Relationships_" + DegreeKeys[degree] + RemovedKeys[removed] + GenderKeys[gender] + DirectionKeys[direction], Resources.Culture)
                                : string.Empty;
                        }
                    }
                }
            }
            relationshipNames = names;
            NotRelatedText = Resources.RelationshipCalculator_NotRelated;
        }

        internal static string FormatSelf(object person, object other)
        {
            if (person == null || other == null)
            {
                return string.Empty;
            }
            // On object operands != compares references, so only the very same instance counts as
            // self.
            if (person != other)
            {
                return string.Empty;
            }
            // Both arguments are cast to Person, so a non-Person argument throws
            // InvalidCastException. The text depends on the person's gender and is lower-cased
            // with the current UI culture.
            return DefiniteArticleHelper.Self(((Person)person).Biology.Gender, Resources.Relationships_Self).ToLower(LocalizationManager.CurrentUICulture);
        }

        internal static string FormatSpouse(object person, object other)
        {
            if (person == null || other == null)
            {
                return string.Empty;
            }
            // Current spouses are checked before previous ones, so someone in both lists gets the
            // plain spouse text.
            if (((Person)person).CurrentSpouses.Contains((Person)other))
            {
                return Resources.SpousePartner.ToLower(LocalizationManager.CurrentUICulture);
            }
            if (((Person)person).PreviousSpouses.Contains((Person)other))
            {
                // The previous-spouse text is a format string from GetText, with Former as {0} and
                // SpousePartner as {1}, lower-cased as a whole.
                return string.Format(GetText(22946), Resources.Former, Resources.SpousePartner).ToLower(LocalizationManager.CurrentUICulture);
            }
            return string.Empty;
        }

        internal static string FormatRelationship(CRResult first, CRResult second, CRResult third, CRResult fourth, object person, object other)
        {
            if (person == null || other == null)
            {
                return string.Empty;
            }
            CRResult result = default(CRResult);
            // The alternative results are used only when the current UI culture name contains the
            // string from GetText(31232). Otherwise the first result is used even when it is not
            // related.
            bool useAlternatives = LocalizationManager.CurrentUICulture.Name.Contains(GetText(31232));
            bool withPrefix = false;
            bool withSuffix = false;

            // A half-sibling shortcut applies when first has C 1 and R 0 and other is in person's
            // HalfSiblings. It bypasses the table and picks the word from person's gender, not
            // other's: male, female, or the neutral form for anything else.
            if (first.C == 1 && first.R == 0 && ((Person)person).HalfSiblings.Contains((Person)other))
            {
                Gender gender = ((Person)person).Biology.Gender;
                if (gender == Gender.Male)
                {
                    return Resources.Relationships_HalfBrother;
                }
                if (gender != Gender.Female)
                {
                    return Resources.Relationships_HalfSibling;
                }
                return Resources.Relationships_HalfSister;
            }

            // The order matters. The second result is taken only if the third is not related, and
            // it gets the suffix. The third gets the prefix. The fourth gets both.
            if (first.IsRelated || !useAlternatives)
            {
                result = first;
            }
            else if (second.IsRelated && !third.IsRelated)
            {
                result = second;
                withSuffix = true;
            }
            else if (third.IsRelated)
            {
                result = third;
                withPrefix = true;
            }
            else if (fourth.IsRelated)
            {
                result = fourth;
                withPrefix = true;
                withSuffix = true;
            }

            // If nothing was chosen, result is still default(CRResult). A spouse then yields an
            // empty string, which leaves the wording to FormatSpouse, and anyone else gets the
            // not-related text.
            if (!result.IsRelated)
            {
                if (((Person)person).Spouses.Contains((Person)other))
                {
                    return string.Empty;
                }
                return Resources.RelationshipCalculator_NotRelated;
            }

            // C is passed as degree and R as removed. Shortened() selects the descending table
            // direction. Of the two genders passed, the group formatters index the table by
            // person's gender.
            string text = FormatForCulture(result.C, result.R, ((Person)other).Biology.Gender, ((Person)person).Biology.Gender, result.Shortened());
            // When Relationships_Concat equals the GetText(141392) string, the prefix and suffix
            // are dropped even if they were flagged above.
            if (Resources.Relationships_Concat == GetText(141392))
            {
                return text;
            }
            string suffix = withSuffix ? GetText(141404) : string.Empty;
            string prefix = withPrefix ? GetText(141432) : string.Empty;
            return string.Concat(prefix, text, suffix);
        }

        internal static string GetConnector(CRResult first, CRResult second, CRResult third, CRResult fourth, object person, object other)
        {
            if (person == null || other == null)
            {
                return string.Empty;
            }
            // Same choice of result as in FormatRelationship, without the prefix and suffix flags.
            CRResult result = default(CRResult);
            bool useAlternatives = LocalizationManager.CurrentUICulture.Name.Contains(GetText(31232));

            if (first.C == 1 && first.R == 0 && ((Person)person).HalfSiblings.Contains((Person)other))
            {
                return Resources.Definitive_Of;
            }

            if (first.IsRelated || !useAlternatives)
            {
                result = first;
            }
            else if (second.IsRelated && !third.IsRelated)
            {
                result = second;
            }
            else if (third.IsRelated)
            {
                result = third;
            }
            else if (fourth.IsRelated)
            {
                result = fourth;
            }

            string cultureName = LocalizationManager.CurrentUICulture.Name;
            // Only for the culture named by GetText(31496) can the answer be Definitive_To, and
            // only when the chosen result is not shortened. Every other case, including the
            // half-sibling shortcut, returns Definitive_Of.
            if (cultureName != GetText(31496))
            {
                return Resources.Definitive_Of;
            }
            if (result.Shortened())
            {
                return Resources.Definitive_Of;
            }
            return Resources.Definitive_To;
        }

        private static string FormatForCulture(int degree, int removed, Gender otherGender, Gender personGender, bool descending)
        {
            string cultureName = LocalizationManager.CurrentUICulture.Name;
            // Culture names are compared exactly, not by prefix, so a culture not listed here
            // falls to the generic format at the end.
            if (cultureName == GetText(141446) || cultureName == GetText(31262) || cultureName == GetText(141474) || cultureName == GetText(141516)
                || cultureName == GetText(141530) || cultureName == GetText(141488) || cultureName == GetText(141502) || cultureName == GetText(141460))
            {
                return FormatGroupB(degree, removed, otherGender, personGender, descending);
            }
            if (cultureName == GetText(141586) || cultureName == GetText(141572) || cultureName == GetText(141558))
            {
                return FormatGroupA(degree, removed, otherGender, personGender, descending);
            }
            if (cultureName == GetText(141544))
            {
                return FormatGroupC(degree, removed, otherGender, personGender, descending);
            }
            if (cultureName == GetText(31496))
            {
                return FormatGroupD(degree, removed, otherGender, personGender, descending);
            }
            if (cultureName == GetText(141628) || cultureName == GetText(141600) || cultureName == GetText(141614))
            {
                return FormatGroupE(degree, removed, otherGender, personGender, descending);
            }
            if (cultureName == GetText(31290))
            {
                return FormatGroupF(degree, removed, otherGender, personGender, descending);
            }
            if (cultureName == GetText(31276))
            {
                return FormatGroupG(degree, removed, otherGender, personGender, descending);
            }
            // The fallback fills a GetText format with the raw degree, the raw removed count and
            // one of two GetText strings chosen by direction.
            return string.Format(GetText(141642), degree, removed, descending ? GetText(38922) : GetText(66438));
        }

        private static int GetDirectionIndex(bool descending)
        {
            if (!descending)
            {
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// Female 0, male 1, and any other gender 2. These match the "F", "M", "X" order in
        /// GenderKeys.
        /// </summary>
        private static int GetGenderIndex(Gender gender)
        {
            if (gender == Gender.Male)
            {
                return 1;
            }
            if (gender == Gender.Female)
            {
                return 0;
            }
            return 2;
        }

        /// <summary>
        /// Shared pattern for all the group formatters: small degree and removed values read a
        /// table cell directly, and larger ones fill the slot-6 or degree-4 template. Group A
        /// shifts the removed count before formatting: degree 0 uses removed - 2, so removed 5
        /// gives 3, and degree 1 uses removed - 1.
        /// </summary>
        private static string FormatGroupA(int degree, int removed, Gender otherGender, Gender personGender, bool descending)
        {
            int gender = GetGenderIndex(personGender);
            int direction = GetDirectionIndex(descending);
            if (degree < 2 && removed < 4)
            {
                return relationshipNames[direction, degree, removed, gender];
            }
            if (degree == 2 && removed == 0)
            {
                return relationshipNames[direction, degree, removed, gender];
            }
            if (degree == 0 && removed >= 4)
            {
                return string.Format(LocalizationManager.CurrentUICulture, relationshipNames[direction, degree, 6, gender], removed - 2);
            }
            if (degree == 1 && removed >= 4)
            {
                return string.Format(LocalizationManager.CurrentUICulture, relationshipNames[direction, degree, 6, gender], removed - 1);
            }
            if (removed == 0)
            {
                // Higher degrees pass degree minus 1 through IntExtensions.ToOrdinal with
                // Gender.Unknown, so the number is not inflected by gender. For example, degree 3
                // passes 2.
                return string.Format(LocalizationManager.CurrentUICulture, relationshipNames[direction, 4, removed, gender], IntExtensions.ToOrdinal(degree - 1, Gender.Unknown));
            }
            // The general case passes the ordinal of degree - 1 and the ordinal text of removed.
            // For example, degree 3 with removed 2 passes ToOrdinal(2) and ToOrdinalText(2).
            // Degree 2 with removed 1 or more also reaches this line.
            return string.Format(LocalizationManager.CurrentUICulture, relationshipNames[direction, 4, 6, gender], IntExtensions.ToOrdinal(degree - 1, Gender.Unknown), IntExtensions.ToOrdinalText(removed));
        }

        /// <summary>
        /// Same branches and offsets as group A, but the higher-degree numbers are passed as plain
        /// integers. For example, degree 4 with removed 0 passes 3, and degree 3 with removed 2
        /// passes 2 and 2.
        /// </summary>
        private static string FormatGroupB(int degree, int removed, Gender otherGender, Gender personGender, bool descending)
        {
            int gender = GetGenderIndex(personGender);
            int direction = GetDirectionIndex(descending);
            if (degree < 2 && removed < 4)
            {
                return relationshipNames[direction, degree, removed, gender];
            }
            if (degree == 2 && removed == 0)
            {
                return relationshipNames[direction, degree, removed, gender];
            }
            if (degree == 0 && removed >= 4)
            {
                return string.Format(LocalizationManager.CurrentUICulture, relationshipNames[direction, degree, 6, gender], removed - 2);
            }
            if (degree == 1 && removed >= 4)
            {
                return string.Format(LocalizationManager.CurrentUICulture, relationshipNames[direction, degree, 6, gender], removed - 1);
            }
            if (removed == 0)
            {
                return string.Format(LocalizationManager.CurrentUICulture, relationshipNames[direction, 4, removed, gender], degree - 1);
            }
            return string.Format(LocalizationManager.CurrentUICulture, relationshipNames[direction, 4, 6, gender], degree - 1, removed);
        }

        /// <summary>
        /// Degrees 2 and 3 have their own direct cells for removed 0. With removed 1 or more they
        /// use their own slot-6 template with the ordinal of removed. Degree 4 and above use the
        /// "N" row with degree - 2, so degree 5 gives 3.
        /// </summary>
        private static string FormatGroupC(int degree, int removed, Gender otherGender, Gender personGender, bool descending)
        {
            int gender = GetGenderIndex(personGender);
            int direction = GetDirectionIndex(descending);
            if (degree < 2 && removed < 4)
            {
                return relationshipNames[direction, degree, removed, gender];
            }
            if (degree >= 2 && degree < 4 && removed == 0)
            {
                return relationshipNames[direction, degree, removed, gender];
            }
            if (degree == 0 && removed >= 4)
            {
                return string.Format(LocalizationManager.CurrentUICulture, relationshipNames[direction, degree, 6, gender], removed - 2);
            }
            if (degree == 1 && removed >= 4)
            {
                return string.Format(LocalizationManager.CurrentUICulture, relationshipNames[direction, degree, 6, gender], removed - 1);
            }
            // Degrees 0 and 1 with removed 4 or more have already returned, so in practice this
            // branch handles degrees 2 and 3.
            if (degree < 4 && removed >= 1)
            {
                return string.Format(LocalizationManager.CurrentUICulture, relationshipNames[direction, degree, 6, gender], IntExtensions.ToOrdinal(removed, Gender.Unknown));
            }
            if (removed == 0)
            {
                return string.Format(LocalizationManager.CurrentUICulture, relationshipNames[direction, 4, removed, gender], degree - 2);
            }
            return string.Format(LocalizationManager.CurrentUICulture, relationshipNames[direction, 4, 6, gender], degree - 2, IntExtensions.ToOrdinal(removed, Gender.Unknown));
        }

        /// <summary>
        /// The offsets differ from group A. For degree 0, removed 4 passes 1 (removed - 3). For
        /// degree 1, removed 4 passes 2 (removed - 2). Degrees 2 and up with removed 0 or 1 each
        /// have their own "N"-row template filled with degree - 1.
        /// </summary>
        private static string FormatGroupD(int degree, int removed, Gender otherGender, Gender personGender, bool descending)
        {
            int gender = GetGenderIndex(personGender);
            int direction = GetDirectionIndex(descending);
            if (degree < 2 && removed < 4)
            {
                return relationshipNames[direction, degree, removed, gender];
            }
            if (degree == 2 && removed == 0)
            {
                return relationshipNames[direction, degree, removed, gender];
            }
            if (degree == 0 && removed >= 4)
            {
                return string.Format(LocalizationManager.CurrentUICulture, relationshipNames[direction, degree, 6, gender], removed - 3);
            }
            if (degree == 1 && removed >= 4)
            {
                return string.Format(LocalizationManager.CurrentUICulture, relationshipNames[direction, degree, 6, gender], removed - 2);
            }
            if (removed == 0 || removed == 1)
            {
                return string.Format(LocalizationManager.CurrentUICulture, relationshipNames[direction, 4, removed, gender], degree - 1);
            }
            return string.Format(LocalizationManager.CurrentUICulture, relationshipNames[direction, 4, 6, gender], degree - 1, removed);
        }

        /// <summary>
        /// Degree 0 with removed 4 or more uses removed - 2. Degree 1 has no separate template for
        /// large removed values, so degree 1 with removed 4 reaches the general line and passes 1
        /// and 3.
        /// </summary>
        private static string FormatGroupE(int degree, int removed, Gender otherGender, Gender personGender, bool descending)
        {
            int gender = GetGenderIndex(personGender);
            int direction = GetDirectionIndex(descending);
            if (degree < 2 && removed < 4)
            {
                return relationshipNames[direction, degree, removed, gender];
            }
            if (degree == 2 && removed == 0)
            {
                return relationshipNames[direction, degree, removed, gender];
            }
            if (degree == 0 && removed >= 4)
            {
                return string.Format(LocalizationManager.CurrentUICulture, relationshipNames[direction, degree, 6, gender], removed - 2);
            }
            if (removed == 0)
            {
                return string.Format(LocalizationManager.CurrentUICulture, relationshipNames[direction, 4, removed, gender], degree - 1);
            }
            if (removed == 1)
            {
                // With removed 1 the degree is passed unchanged, unlike degree - 1 for removed 0.
                // So degree 3 passes 2 when removed is 0 and 3 when removed is 1.
                return string.Format(LocalizationManager.CurrentUICulture, relationshipNames[direction, 4, removed, gender], degree);
            }
            return string.Format(LocalizationManager.CurrentUICulture, relationshipNames[direction, 4, 6, gender], degree, removed - 1);
        }

        /// <summary>
        /// Degree 0 with removed 4 is a direct cell in this group, and only removed 5 and above use
        /// the template with removed - 2, so removed 6 gives 4. Otherwise the branches match group
        /// E.
        /// </summary>
        private static string FormatGroupF(int degree, int removed, Gender otherGender, Gender personGender, bool descending)
        {
            int gender = GetGenderIndex(personGender);
            int direction = GetDirectionIndex(descending);
            if (degree < 2 && removed < 4)
            {
                return relationshipNames[direction, degree, removed, gender];
            }
            if (degree == 0 && removed == 4)
            {
                return relationshipNames[direction, degree, removed, gender];
            }
            if (degree == 2 && removed == 0)
            {
                return relationshipNames[direction, degree, removed, gender];
            }
            if (degree == 0 && removed >= 5)
            {
                return string.Format(LocalizationManager.CurrentUICulture, relationshipNames[direction, degree, 6, gender], removed - 2);
            }
            if (removed == 0)
            {
                return string.Format(LocalizationManager.CurrentUICulture, relationshipNames[direction, 4, removed, gender], degree - 1);
            }
            if (removed == 1)
            {
                return string.Format(LocalizationManager.CurrentUICulture, relationshipNames[direction, 4, removed, gender], degree);
            }
            return string.Format(LocalizationManager.CurrentUICulture, relationshipNames[direction, 4, 6, gender], degree, removed - 1);
        }

        /// <summary>
        /// This group reads direct cells for every degree up to 3 with removed up to 4, and also
        /// for degree 0 with removed 5.
        /// </summary>
        private static string FormatGroupG(int degree, int removed, Gender otherGender, Gender personGender, bool descending)
        {
            int gender = GetGenderIndex(personGender);
            int direction = GetDirectionIndex(descending);
            if (degree < 4 && removed < 5)
            {
                return relationshipNames[direction, degree, removed, gender];
            }
            if (degree == 0 && removed == 5)
            {
                return relationshipNames[direction, degree, removed, gender];
            }
            if (degree == 0 && removed >= 6)
            {
                return string.Format(LocalizationManager.CurrentUICulture, relationshipNames[direction, degree, 6, gender], removed - 1);
            }
            // Degrees 1 to 3 with removed 5 or more use their slot-6 template with the raw removed
            // count. Their own removed-5 cells were loaded as empty strings.
            if (degree < 4 && removed >= 5)
            {
                return string.Format(LocalizationManager.CurrentUICulture, relationshipNames[direction, degree, 6, gender], removed);
            }
            if (degree >= 4 && removed < 5)
            {
                return string.Format(LocalizationManager.CurrentUICulture, relationshipNames[direction, 4, removed, gender], degree - 1);
            }
            // Degree 4 and above with removed 5 or more pass degree - 1 and the raw removed count,
            // so degree 4 with removed 6 gives 3 and 6.
            return string.Format(LocalizationManager.CurrentUICulture, relationshipNames[direction, 4, 6, gender], degree - 1, removed);
        }

        /// <summary>
        /// Every culture name, format string and affix compared or formatted in this class comes
        /// through this method by numeric id. The result is cast to string, so a value of another
        /// type would throw InvalidCastException.
        /// </summary>
        private static string GetText(int id)
        {
            return (string)btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(id);
        }
    }
}
