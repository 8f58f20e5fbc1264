/*
 * Describes a Gregorian-based calendar tagged "TH" for OffsetGregorianCalendarCalculator, using
 * the same week and month layout as the other offset calendars. Names are supplied by the field
 * ko. One day-number boundary is set in two tables: one gives the year offset and the other the
 * era index. The overrides pass these shared static objects to the base class.
 */
using System.Collections.Generic;
using System.Linq;

namespace Telvozo.MyFamilyTree {
    /// <summary>
    /// ThaiBuddhist Calendar Calculator
    /// </summary>
    class ThaiBuddhistCalendarCalculator : OffsetGregorianCalendarCalculator {
        private static readonly CalendarData CalendarData =
          new CalendarData() {
              Abbreviation = "TH",
              Epoch = 1,
              FirstMonthOfYear = 1,
              FirstDayOfWeek = 1,
              DaysInCalendarWeek = 7,
              MonthsInCalendarYear = 12,
              MonthsInCalendarLeapYear = 12,
              NamedMonthsInYear = 12
          };

        /// <summary>
        /// The same object is returned as both primary and alternate localization. Month arrays
        /// start with an empty entry so months 1 to 12 index directly. EraNames has entries for
        /// indices 0 and 1, which are the only values EraIndices holds.
        /// </summary>
        private static readonly CalendarLocalizationData
            ko = new CalendarLocalizationData() {
                EraNames = new[] { "", "불기" },
                DayOfWeekNames = new[] { "วันอาทิตย์ (일요일서머사마이 เสาร์)", "วันจันทร์ (월요일서머사마이 อาทิตย์)", "วันอังคาร (화요일서머사마이 จันทร์)", "วันพุธ (수요일서머사마이 อังคาร)", "วันพฤหัสบดี (목요일서머사마이 พุธ)", "วันศุกร์ (금요일서머사마이 พฤหัสบดี)", "วันเสาร์ (토요일서머사마이 ศุกร์)" },
                ShortDayOfWeekNames = new[] { "อา", "จันทร์", "อังคาร", "พุธ", "พฤหัสบดี", "ศุกร์", "เสาร์" },
                MMMMonthNames = new[] { "", "ม.ค. (자누와리)", "ก.พ. (패프루와리)", "มี.ค (마치)", "เม.ย. (에이프립)", "พ.ค. (메이)", "มิ.ย. (주니)", "ก.ค. (주라이)", "ส.ค. (어거스트)", "ก.ย. (셉름버)", "ต.ค. (악토버)", "พ.ย. (douい넘버)", "ธ.ค. (디셈버)" },
                MMMMMonthNames = new[] { "", "มกราคม (자누와리)", "กุมภาพันธ์ (패프루와리)", "มีนาคม (마치)", "เมษายน (에이프 릴)", "พ.ค. (메이)", "มิ.ย. (주니)", "ก.ค. (주라이)", "ส.ค. (어거스트)", "ก.ย. (셉름버)", "ต.ค. (악토버)", "พ.ย. (douい넘버)", "ธ.ค. (디셈버)" }
            };
        internal override CalendarData GetData() => CalendarData;

        #region Localization
        internal override CalendarLocalizationData GetLocalizationData() => ko;

        internal override CalendarLocalizationData GetAlternateLocalizationData() => ko;
        #endregion

        #region Conversion from Gregorian
        /// <summary>
        /// Both rows use offset 543, so only the era index changes at day -198326: days at or after
        /// that key map to index 1. double.MinValue is the lowest possible key and sits below every
        /// day number. A new boundary needs a row in both tables and a matching EraNames entry.
        /// </summary>
        private static readonly Dictionary<double, int>
            EraYearOffsets = new Dictionary<double, int> {
                { double.MinValue, 543 },
                { -198326d, 543 },
            },
            EraIndices = new Dictionary<double, int> {
                { double.MinValue, 0 },
                { -198326d, 1 },
            };

        internal override Dictionary<double, int> GetEraYearOffsets() => EraYearOffsets;

        internal override
            Dictionary<double, int> GetEraNumbers() => EraIndices;
        #endregion
    }
}
