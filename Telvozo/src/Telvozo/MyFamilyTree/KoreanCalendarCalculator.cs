/*
 * Describes a Gregorian-based calendar tagged "KR" for OffsetGregorianCalendarCalculator: a
 * seven-day week, twelve months in every year, and one set of Korean names. Two tables keyed by
 * day number give a year offset and an era index. The overrides pass these static objects to the
 * base class, so each call returns the same shared instance.
 */
using System.Collections.Generic;
using System.Linq;

namespace Telvozo.MyFamilyTree {
    /// <summary>
    /// Korean Calendar Calculator
    /// </summary>
    class KoreanCalendarCalculator : OffsetGregorianCalendarCalculator {
        private static readonly CalendarData CalendarData =
          new CalendarData() {
              Abbreviation = "KR",
              Epoch = 1,
              FirstMonthOfYear = 1,
              FirstDayOfWeek = 1,
              DaysInCalendarWeek = 7,
              MonthsInCalendarYear = 12,
              MonthsInCalendarLeapYear = 12,
              NamedMonthsInYear = 12
          };

        /// <summary>
        /// The same object is returned as both primary and alternate localization. Index 0 of each
        /// month array is empty, so months 1 to 12 index directly.
        /// </summary>
        private static readonly CalendarLocalizationData
            ko = new CalendarLocalizationData() {
                EraNames = new[] { "", "단기" },
                DayOfWeekNames = new[] { "일요일", "월요일", "화요일", "수요일", "목요일", "금요일", "토요일" },
                ShortDayOfWeekNames = new[] { "일", "월", "화", "수", "목", "금", "토" },
                MMMMonthNames = new[] { "", "일", "이", "삼", "사", "오", "육", "칠", "팔", "구", "시", "시일", "시이" },
                MMMMMonthNames = new[] { "", "일", "이", "삼", "사", "오", "육", "칠", "팔", "구", "시", "시일", "시이" }
            };
        internal override CalendarData GetData() => CalendarData;

        #region Localization
        internal override CalendarLocalizationData GetLocalizationData() => ko;

        internal override CalendarLocalizationData GetAlternateLocalizationData() => ko;
        #endregion

        #region Conversion from Gregorian
        /// <summary>
        /// Both rows carry offset 2333, so the offset is the same on either side of day -852110.
        /// Only the era index changes there, from 0 to 1. Both tables must keep the same keys.
        /// </summary>
        private static readonly Dictionary<double, int>
            EraYearOffsets = new Dictionary<double, int> {
                { double.MinValue, 2333 },
                { -852110d, 2333 }
            },
            EraIndices = new Dictionary<double, int> {
                { double.MinValue, 0 },
                { -852110d, 1 }
            };

        internal override Dictionary<double, int> GetEraYearOffsets() => EraYearOffsets;

        internal override
            Dictionary<double, int> GetEraNumbers() => EraIndices;
        #endregion
    }
}
