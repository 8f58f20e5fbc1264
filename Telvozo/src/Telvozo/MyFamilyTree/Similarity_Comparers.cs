/*
 * Two equality tests for judging whether records are alike: dates are compared by their first
 * displayed date, and names are compared part by part through StringExtensions.StringCompare.
 */
namespace Telvozo.MyFamilyTree
{
    class DateSimilarityComparer
    {
        public bool Compare(CustomDate a, CustomDate b)
        {
            var a_date = a.DisplayDate;
            var b_date = b.DisplayDate;
            var a_val = a_date.FirstDate;
            var b_val = b_date.FirstDate;

            // Requiring a non-null value means two dates that both lack a first date never count
            // as similar, even though they are equal.
            return a_val == b_val && a_val != null;
        }
    }

    class NameSimilarityComparer
    {
        public bool Compare(Name a, Name b, bool ignoreCase = false)
        {
            // All six name parts must match, and each one uses the same ignoreCase setting; a
            // single differing part, such as the nickname, makes the names differ.
            if (StringExtensions.StringCompare(a.Names, b.Names, ignoreCase) &&
                StringExtensions.StringCompare(a.Nickname, b.Nickname, ignoreCase) &&
                StringExtensions.StringCompare(a.Surname, b.Surname, ignoreCase) &&
                StringExtensions.StringCompare(a.Prefix, b.Prefix, ignoreCase) &&
                StringExtensions.StringCompare(a.Suffix, b.Suffix, ignoreCase) &&
                StringExtensions.StringCompare(a.SurnamePrefix, b.SurnamePrefix, ignoreCase))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
