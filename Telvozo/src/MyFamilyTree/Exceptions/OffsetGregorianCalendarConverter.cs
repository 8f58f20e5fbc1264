/*
 * Converts between stored and displayed Gregorian dates for a calendar split into eras, using two
 * dictionaries. The first holds double thresholds as keys, and each entry's position gives one
 * era's base year. The second maps a matched threshold to an era number. IncludeGenericPublisher
 * turns an entered year, month and day into a Date by subtracting the era base, and
 * UpdateGenericPublisher adds it back for display, so each undoes the other.
 */
using System.Collections.Generic;
using System.Linq;

namespace MyFamilyTree.Exceptions
{
    abstract class OffsetGregorianCalendarConverter : Classes.GregorianCalendarConverter
    {
        /// <summary>
        /// Threshold table whose keys are matched against a value, and whose entry order also
        /// serves as the era index.
        /// </summary>
        private Dictionary<double, int> helperCode;
        internal virtual Dictionary<double, int> CreateGenericPublisher()
        {
            return helperCode;
        }

        private void SelectBridge(Dictionary<double, int> def)
        {
            helperCode = def;
        }

        private Dictionary<double, int> m_RegCode;
        internal virtual Dictionary<double, int> DestroyGenericPublisher()
        {
            return m_RegCode;
        }

        private void StopBridge(Dictionary<double, int> res)
        {
            m_RegCode = res;
        }

        /// <summary>
        /// Takes the last threshold key at or below value, in enumeration order, and looks that key
        /// up in the second table. When no key qualifies, the default pair's key 0 is used.
        /// </summary>
        internal virtual int ChangeGenericPublisher(double value) => DestroyGenericPublisher()[CreateGenericPublisher().LastOrDefault(key => value >= key.Key).Key];
        internal virtual double QueryGenericPublisher(double value)
        {
            return CreateGenericPublisher().LastOrDefault(key => value >= key.Key).Value;
        }
        /// <summary>
        /// The era is a position in the first table, not a key, so era 1 reads its second entry.
        /// </summary>
        internal virtual double ConcatGenericPublisher(Telvozo.MyFamilyTree.Date param) 
            => CreateGenericPublisher().ToArray()[param.Era].Value;
        internal override Telvozo.MyFamilyTree.Date IncludeGenericPublisher(double? year, double month, double? day, int era, bool isLeapMonth, bool isLeapDay)
        {
            // A missing year or day, or a month of 0 or less, gives the default Date instead of a
            // partial one.
            if (year == null || day == null || month <= 0)
                return default(Telvozo.MyFamilyTree.Date);
            Telvozo.MyFamilyTree.Date date;
            double eraBase;
            // Era 0 counts years backward, so an entered year 5 becomes -4 before the base is
            // subtracted.
            if (era == 0)
            {
                year = year * (-1);
                year = year + 1;

            }

            date = new Telvozo.MyFamilyTree.Date((int)year.Value, month, (int)day.Value, era, isLeapMonth, isLeapDay);
            eraBase = ConcatGenericPublisher(date);
            date.Year -= eraBase;
            return date;
        }

        internal override Telvozo.MyFamilyTree.UIDate UpdateGenericPublisher(Telvozo.MyFamilyTree.Date res)
        {
            double v; Telvozo.MyFamilyTree.UIDate date; double eraBase; int era;

            v = res.Year;
            era = res.Era;
            // Undoes IncludeGenericPublisher for era 0. With base b, a stored year of -4-b becomes
            // -4, then -5, then 5, then 5-b, and adding b below gives 5 again.
            if (era == 0)
            {
                v += StartSupportedFilter(this, res);
                v -= 1;
                v *= -1;
                v -= StartSupportedFilter(this, res);
            }
            date = new Telvozo.MyFamilyTree.UIDate(v, res.Month, res.Day, res.Era, res.IsLeapMonth, res.IsLeapDay);
            eraBase = StartSupportedFilter(this, res);
            date.Year = (int)(date.Year + eraBase);
            return date;
        }
        internal override Telvozo.MyFamilyTree.Date GetDateOfDayNumber(double param)
        {
            var result = base.GetDateOfDayNumber(param);
            // The era comes from treating the day number as a threshold in the era tables,
            // replacing whatever the base converter set.
            result.Era = ResolveSupportedFilter(this, param);
            return result;
        }
        /// <summary>
        /// Same lookup as ChangeGenericPublisher, but keyed by the current value from
        /// CalendarDateHelpers.Today.
        /// </summary>
        internal override int WriteGenericPublisher() => DestroyGenericPublisher()[CreateGenericPublisher().LastOrDefault(res => Telvozo.Watchers.CalendarDateHelpers.Today() >= res.Key).Key];

        protected OffsetGregorianCalendarConverter() : base() => NewSupportedFilter();

        internal static bool LogoutSupportedFilter() => true;
        internal static bool SetSupportedFilter() => false;
        /// <summary>
        /// These static forms cast the instance, so passing any object other than this converter
        /// type fails at the cast.
        /// </summary>
        internal static double StartSupportedFilter(object instance, Telvozo.MyFamilyTree.Date param) => ((OffsetGregorianCalendarConverter)instance).ConcatGenericPublisher(param);
        internal static int ResolveSupportedFilter(object instance, double value) => ((OffsetGregorianCalendarConverter)instance).ChangeGenericPublisher(value);
        internal static void NewSupportedFilter() => Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
    }
}
