/*
 * Turns an integer into an ordinal string for the current UI culture, chosen by its two-letter
 * language code. Portuguese adds a "º" or "ª" suffix, English adds "st", "nd", "rd" or "th", and
 * every other language gets the plain formatted number. ToOrdinalText spells out 1 and 2 in
 * Portuguese and otherwise falls back to ToOrdinal.
 */
using Telvozo.MyFamilyTreeLocalization;
using System.Runtime.CompilerServices;

namespace Telvozo.MyFamilyTree
{
    internal static class IntExtensions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string ToOrdinal(this int number, Gender gender = Gender.Unknown)
        {
            // Zero and negative numbers get culture-formatted digits with no suffix, so the suffix
            // helpers only receive positive values from this path.
            if (number <= 0)
            {
                return number.ToString(LocalizationManager.CurrentUICulture);
            }

            string language = LocalizationManager.CurrentUICulture.TwoLetterISOLanguageName;

            if (language == "pt")
            {
                return number.ToString(LocalizationManager.CurrentUICulture) + GetGenderedSuffix(number, gender);
            }

            if (language == "en")
            {
                return number.ToString(LocalizationManager.CurrentUICulture) + GetEnglishSuffix(number);
            }

            return number.ToString(LocalizationManager.CurrentUICulture);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string ToOrdinalText(this int number)
        {
            string language = LocalizationManager.CurrentUICulture.TwoLetterISOLanguageName;

            if (language == "pt")
            {
                if (number == 1)
                {
                    return "primeiro(a)";
                }

                if (number == 2)
                {
                    return "segundo(a)";
                }
            }

            // No gender is passed here, so Gender.Unknown applies and Portuguese numbers from 3 up
            // come back as, for example, "3º".
            return number.ToOrdinal();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetGenderedSuffix(int number, Gender gender)
        {
            // Only the number 1 combined with Gender.Female yields "ª"; for example, 2 with Female
            // still gets "º".
            if (number != 1)
            {
                return "º";
            }

            return gender == Gender.Female ? "ª" : "º";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetEnglishSuffix(int number)
        {
            // The 11–13 check must run before the last-digit switch: 112 ends in 2 but becomes
            // "112th", while 122 becomes "122nd".
            int lastTwoDigits = number % 100;

            if (lastTwoDigits >= 11 && lastTwoDigits <= 13)
            {
                return "th";
            }

            switch (number % 10)
            {
                case 1:
                    return "st";

                case 2:
                    return "nd";

                case 3:
                    return "rd";

                default:
                    return "th";
            }
        }
    }
}
