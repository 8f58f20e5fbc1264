/*
 * Formats integers as ordinals for the current UI culture. FormatOrdinal appends a suffix chosen
 * by language and number, and it uses the gender only for the number 1. FormatOrdinalText gives
 * whole words for 1 and 2 in one language and appends a plain suffix otherwise. All texts,
 * including the language codes they are compared with, are resource strings fetched by id.
 */
namespace Telvozo.Watchers
{
    using Telvozo.MyFamilyTree;

    using System.Globalization;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    internal static class OrdinalFormatter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string FormatOrdinal(this int imax, Gender reg = Gender.Unknown)
        {
            var attr = new WordForm { gender = reg };
            // Zero and negative numbers skip both branches and come back without a suffix, as do
            // numbers in a language that matches neither code.
            if (imax > 0)
            {
                var curr = Culture.TwoLetterISOLanguageName;
                if (curr == GetString(161712))
                    return imax.ToString(Culture) + GenderSuffix(imax, ref attr);
                if (curr == GetString(38102))
                    return imax.ToString(Culture) + EnglishOrdinalSuffix(imax);
            }

            return imax.ToString(Culture);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string FormatOrdinalText(this int setup_end)
        {
            var curr = Culture.TwoLetterISOLanguageName;
            // Only 1 and 2 get whole-word forms in this language. Every other number here, and
            // every number in other languages, is written as digits followed by one shared suffix.
            if (curr == GetString(38102))
            {
                if (setup_end == 1)
                    return GetString(161726);
                if (setup_end == 2)
                    return GetString(161740);
            }

            return setup_end.ToString(Culture) + GetString(161720);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GenderSuffix(int number, ref WordForm form)
        {
            // Every number other than 1 shares one suffix. For 1, only Female picks a separate
            // form; Unknown and any other gender share the remaining one.
            if (number != 1)
                return GetString(36590);

            if (form.gender == Gender.Female)
                return GetString(161756);
            return GetString(161764);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string EnglishOrdinalSuffix(int assethigh)
        {
            // For example, 112 leaves 12 and takes the 161772 suffix. 101 leaves 1, passes this
            // test and gets the 161780 suffix from the switch.
            int rest = assethigh % 100;
            if (rest >= 11 && rest <= 13)
                return GetString(161772);

            // For a negative argument the remainder is negative, so it always reaches the default.
            // FormatOrdinal only passes positive numbers.
            switch (assethigh % 10)
            {
                case 1:
                    return GetString(161780);
                case 2:
                    return GetString(161788);
                case 3:
                    return GetString(161796);
                default:
                    return GetString(161772);
            }
        }

        private static CultureInfo Culture
        {
            // The culture is read on each call, so a change of UI culture applies to the next
            // formatted number.
            get { return (CultureInfo)Telvozo.MyFamilyTreeLocalization.LocalizationManager.CurrentUICulture; }
        }

        private static string GetString(int id)
        {
            return (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(id);
        }

        [StructLayout(LayoutKind.Auto)]
        private struct WordForm
        {
            public Gender gender;
        }
    }
}
