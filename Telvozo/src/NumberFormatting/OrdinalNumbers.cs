/*
 * Produces number words that depend on the current culture: the multiple-births term for a count,
 * and ordinal forms of numbers. The two-letter language code picks the path. One language gets a
 * suffix chosen by sex, another gets suffixes from GetOrdinalSuffix, and other languages get the
 * plain number.
 */
using System.Globalization;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization.Properties;
using Localization3;

namespace NumberFormatting
{
    internal static class OrdinalNumbers
    {
        internal static string ToMultipleBirthsText(this int count)
        {
            // Single births, zero and negative counts have no term.
            if (count <= 1)
            {
                return string.Empty;
            }
            switch (count)
            {
                case 2:
                    return Resources.Twin;
                case 3:
                    return Resources.Triplet;
                case 4:
                    return Resources.Quadruplet;
                case 5:
                    return Resources.Quintuplet;
                case 6:
                    return Resources.Sextuplet;
                case 7:
                    return Resources.Septuplet;
                case 8:
                    return Resources.Octuplet;
                case 9:
                    return Resources.Nonuplet;
                case 10:
                    return Resources.Decuplet;
                default:
                    // Counts above ten fill the general template; for example, 12 is formatted
                    // into Resources.MultipleBirths.
                    return string.Format(CultureInfo.CurrentCulture, Resources.MultipleBirths, count);
            }
        }

        internal static string ToOrdinal(this int number, Sex sex = Sex.Unknown)
        {
            // Zero and negative numbers never get a suffix.
            if (number <= 0)
            {
                return number.ToString(CultureInfo.CurrentCulture);
            }
            string language = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
            if (language == StringTable.GetString(278164))
            {
                return string.Concat(number.ToString(CultureInfo.CurrentCulture), GetGenderedSuffix(number));
            }
            if (language == StringTable.GetString(148954))
            {
                return string.Concat(number.ToString(CultureInfo.CurrentCulture), GetOrdinalSuffix(number));
            }
            return number.ToString(CultureInfo.CurrentCulture);

            string GetGenderedSuffix(int value)
            {
                // Only the number 1 varies by sex: female takes one suffix, male and unknown take
                // the other, and every other number shares a single suffix.
                if (value != 1)
                {
                    return StringTable.GetString(168024);
                }
                return sex == Sex.Female ? StringTable.GetString(278208) : StringTable.GetString(278216);
            }
        }

        internal static string ToOrdinalSuffix(this int number)
        {
            if (CultureInfo.CurrentCulture.TwoLetterISOLanguageName != StringTable.GetString(148954))
            {
                return string.Concat(number.ToString(CultureInfo.CurrentCulture), StringTable.GetString(278172));
            }
            // In this language, 1 and 2 return whole table strings with no digits, while other
            // numbers get the digits plus a shared suffix.
            if (number == 1)
            {
                return StringTable.GetString(278178);
            }
            if (number == 2)
            {
                return StringTable.GetString(278192);
            }
            return string.Concat(number.ToString(CultureInfo.CurrentCulture), StringTable.GetString(278172));
        }

        internal static string GetOrdinalSuffix(int number)
        {
            // Last two digits of 11 to 13 take the default suffix even though their last digit is
            // 1 to 3. For example, 112 gives the default, 22 the second-case suffix and 101 the
            // first. Negative input also falls to the default, since % keeps the sign.
            int lastTwoDigits = number % 100;
            if (lastTwoDigits >= 11 && lastTwoDigits <= 13)
            {
                return StringTable.GetString(29050);
            }
            switch (number % 10)
            {
                case 1:
                    return StringTable.GetString(278224);
                case 2:
                    return StringTable.GetString(278232);
                case 3:
                    return StringTable.GetString(278240);
                default:
                    return StringTable.GetString(29050);
            }
        }
    }
}
