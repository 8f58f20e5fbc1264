using System.Collections.Generic;
using System.Linq;

namespace Telvozo.MyFamilyTree {
    /// <summary>
    /// Japanese Calendar Calculator
    /// </summary>
    class JapaneseCalendarCalculator : OffsetGregorianCalendarCalculator {
        /// <summary>
        /// Same shape as the Gregorian calendar: twelve months in every year, beginning with month
        /// 1.
        /// </summary>
        private static readonly CalendarData CalendarData =
          new CalendarData() {
              Abbreviation = "JA",
              Epoch = 1,
              FirstMonthOfYear = 1,
              FirstDayOfWeek = 1,
              DaysInCalendarWeek = 7,
              MonthsInCalendarYear = 12,
              MonthsInCalendarLeapYear = 12,
              NamedMonthsInYear = 12
          };

        /// <summary>
        /// Era names line up with EraIndices: index 0 is the empty name used before the first
        /// boundary, then one name per era in order.
        /// </summary>
        private static readonly CalendarLocalizationData
            ko = new CalendarLocalizationData() {
                EraNames = new[] { "", "메이지", "다이쇼", "쇼와", "헤이세", "레이와" },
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
        /// Each key is the day number where an era begins, paired with the year offset for that
        /// era. The keys ascend, and double.MinValue catches days before the first era, whose
        /// years count back from 1868. Adding an era means a new row here and in EraIndices, plus
        /// a name in EraNames.
        /// </summary>
        private static readonly Dictionary<double, int> EraYearOffsets = new Dictionary<double, int> {
            { double.MinValue, -1868 },
            { 682274d, -1867 }, // Meiji
            { 698189d, -1911 }, // Taisho
            { 703450d, -1925 }, // Showa
            { 726110d, -1988 }, // Heisei
            { 737180d, -2018 }, // Reiwa
        },
                EraIndices = new Dictionary<double, int> {
                    { double.MinValue, 0 },
                    { 682274d, 1 },
                    { 698189d, 2 },
                    { 703450d, 3 },
                    { 726110d, 4 },
                    { 737180d, 5 },
                };

        internal override
            Dictionary<double, int> GetEraYearOffsets() => EraYearOffsets;

        internal override
            Dictionary<double, int> GetEraNumbers() => EraIndices;
        #endregion

        #region Overrides from OffsetGregorianCalendarCalculator
        /// <summary>
        /// Year 1 of any era, index 1 and above, is written with a fixed text instead of the normal
        /// formatting; days before the first era keep the base behaviour.
        /// </summary>
        internal override string GetYearString(Date date, int monthIndex, string DDDD) {
            var uiDate = GetUIDateFromDate(date);
            if (uiDate.Year == 1 && 0 < uiDate.Era)
                return string.Format("{0} (xx)", "1");
            else return base.GetYearString(date, monthIndex, DDDD);
        }

        /// <summary>
        /// The era index is used directly as an index into EraNames, so every index in EraIndices
        /// needs a matching name.
        /// </summary>
        internal override string GetEraNameFromDate(Date date, DateFormatter.TextOption b) {
            var uiDate = GetUIDateFromDate(date);
            return GetLocalizationData().EraNames[uiDate.Era];
        }
        #endregion
    }
}
