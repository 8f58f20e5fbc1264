/*
 * Supplies a lunisolar calendar converter with its fixed data: localized month, era, day and other
 * name lists, era settings, two double-keyed maps, and a per-year table read from an embedded
 * binary resource. The static constructor builds every shared table once, and the getters hand
 * these same instances to the base CalendarConverter. GetYearDatum reads one of four packed values
 * stored for each year. The Format methods turn a CalendarDate into text by converting it with the
 * base ToUIDate, checking range, and indexing a name list.
 */
using System;
using System.Collections.Generic;
using Telvozo.MyFamilyTree;
using CalendarText;
using Localization3;

namespace Calendars.Chinese
{
    internal class ChineseLunisolarCalendar2 : global::Calendar.CalendarConverter
    {
        private static readonly fw.CalendarSettings settings;
        private static readonly CalendarNames calendarNames;
        private static readonly string[] shortNames;
        private static readonly string[] secondaryNames;
        private static readonly string[] dayNames;

        /// <summary>
        /// Both maps share the same two keys, double.MinValue and 698026, and are handed out
        /// unchanged by their getters.
        /// </summary>
        private static readonly Dictionary<double, int> startMap;
        private static readonly Dictionary<double, int> indexMap;

        /// <summary>
        /// Holds four shorts per year, counted from minYear; it is filled from the resource at the
        /// end of the static constructor.
        /// </summary>
        private static readonly short[] yearData;

        /// <summary>
        /// Fixed per instance at -9999 and 9999; GetYearDatum uses minYear as its base offset, so
        /// changing either shifts or bounds every table lookup.
        /// </summary>
        private readonly int minYear;
        private readonly int maxYear;

        static ChineseLunisolarCalendar2()
        {
            // Runs before any StringTable lookup in this initializer; the instance constructor
            // calls it again.
            Startup.Bootstrapper.Initialize();

            // The six era values are set positionally, first to sixth.
            fw.CalendarSettings calendarSettings = new fw.CalendarSettings { Abbreviation = StringTable.GetString(82676) };
            calendarSettings.SetEraValue1(1);
            calendarSettings.SetEraValue2(1);
            calendarSettings.SetEraValue3(7);
            calendarSettings.SetEraValue4(12);
            calendarSettings.SetEraValue5(13);
            calendarSettings.SetEraValue6(12);
            settings = calendarSettings;

            CalendarNames names = new CalendarNames();
            // Seven month names with no empty slot at index 0, unlike the 13-entry lists that
            // follow.
            names.SetMonthNames(new string[]
            {
                StringTable.GetString(82686), StringTable.GetString(82696), StringTable.GetString(82706), StringTable.GetString(82716),
                StringTable.GetString(82726), StringTable.GetString(82736), StringTable.GetString(82746)
            });
            names.SetMonthNamesGenitive(new string[]
            {
                StringTable.GetString(82756), StringTable.GetString(82764), StringTable.GetString(82772), StringTable.GetString(82780),
                StringTable.GetString(82788), StringTable.GetString(82796), StringTable.GetString(82804)
            });
            // Index 0 is empty so months 1 to 12 index directly; the short and long lists use
            // identical string IDs, so both give the same text.
            names.SetShortMonthNamesList(new string[]
            {
                string.Empty, StringTable.GetString(82040), StringTable.GetString(82048), StringTable.GetString(82056),
                StringTable.GetString(82064), StringTable.GetString(82072), StringTable.GetString(82080), StringTable.GetString(82088),
                StringTable.GetString(82096), StringTable.GetString(82104), StringTable.GetString(82112), StringTable.GetString(82812),
                StringTable.GetString(82820)
            });
            names.SetLongMonthNamesList(new string[]
            {
                string.Empty, StringTable.GetString(82040), StringTable.GetString(82048), StringTable.GetString(82056),
                StringTable.GetString(82064), StringTable.GetString(82072), StringTable.GetString(82080), StringTable.GetString(82088),
                StringTable.GetString(82096), StringTable.GetString(82104), StringTable.GetString(82112), StringTable.GetString(82812),
                StringTable.GetString(82820)
            });
            // The era-name list right after reuses exactly these IDs, so FormatMonth's era and
            // leap branches return the same text.
            names.SetLeapMonthNamesList(new string[]
            {
                string.Empty, StringTable.GetString(82140), StringTable.GetString(82146), StringTable.GetString(82152),
                StringTable.GetString(82158), StringTable.GetString(82164), StringTable.GetString(82170), StringTable.GetString(82176),
                StringTable.GetString(82182), StringTable.GetString(82188), StringTable.GetString(82194), StringTable.GetString(82828),
                StringTable.GetString(82834)
            });
            names.SetEraNamesList(new string[]
            {
                string.Empty, StringTable.GetString(82140), StringTable.GetString(82146), StringTable.GetString(82152),
                StringTable.GetString(82158), StringTable.GetString(82164), StringTable.GetString(82170), StringTable.GetString(82176),
                StringTable.GetString(82182), StringTable.GetString(82188), StringTable.GetString(82194), StringTable.GetString(82828),
                StringTable.GetString(82834)
            });
            // Only two entries; FormatEra indexes this list by era number.
            names.SetDayNamesShort(new string[] { StringTable.GetString(82840), StringTable.GetString(82850) });
            calendarNames = names;

            // Ten names at indices 1 to 10, behind an empty index 0.
            shortNames = new string[]
            {
                string.Empty, StringTable.GetString(82308), StringTable.GetString(82314), StringTable.GetString(82320),
                StringTable.GetString(82326), StringTable.GetString(82332), StringTable.GetString(82338), StringTable.GetString(82344),
                StringTable.GetString(82350), StringTable.GetString(82356), StringTable.GetString(82362)
            };

            // Twelve names at indices 1 to 12, behind an empty index 0.
            secondaryNames = new string[]
            {
                string.Empty, StringTable.GetString(82368), StringTable.GetString(82374), StringTable.GetString(82380),
                StringTable.GetString(82386), StringTable.GetString(82392), StringTable.GetString(82398), StringTable.GetString(82404),
                StringTable.GetString(82410), StringTable.GetString(82416), StringTable.GetString(82422), StringTable.GetString(82428),
                StringTable.GetString(82434)
            };

            // 31 entries: empty at index 0, then names for days 1 to 30, read directly by
            // FormatDay.
            dayNames = new string[]
            {
                string.Empty, StringTable.GetString(82440), StringTable.GetString(82448), StringTable.GetString(82456),
                StringTable.GetString(82464), StringTable.GetString(82472), StringTable.GetString(82480), StringTable.GetString(82488),
                StringTable.GetString(82496), StringTable.GetString(82504), StringTable.GetString(82512), StringTable.GetString(82200),
                StringTable.GetString(82208), StringTable.GetString(82520), StringTable.GetString(82528), StringTable.GetString(82536),
                StringTable.GetString(82544), StringTable.GetString(82552), StringTable.GetString(82560), StringTable.GetString(82568),
                StringTable.GetString(82576), StringTable.GetString(82584), StringTable.GetString(82592), StringTable.GetString(82600),
                StringTable.GetString(82608), StringTable.GetString(82616), StringTable.GetString(82624), StringTable.GetString(82632),
                StringTable.GetString(82640), StringTable.GetString(82648), StringTable.GetString(82656)
            };

            // Both keys share the start value -1911; only indexMap tells double.MinValue and
            // 698026 apart, as 0 and 1.
            startMap = new Dictionary<double, int> { { double.MinValue, -1911 }, { 698026d, -1911 } };
            indexMap = new Dictionary<double, int> { { double.MinValue, 0 }, { 698026d, 1 } };

            // An exception here, such as from a missing or odd-length resource, surfaces as
            // TypeInitializationException on first use of the class.
            yearData = GetPackedYearData();
        }

        public ChineseLunisolarCalendar2()
        {
            Startup.Bootstrapper.Initialize();
            minYear = -9999;
            maxYear = 9999;
        }

        private static short[] GetPackedYearData()
        {
            byte[] buffer = (byte[])Telvozo.MyFamilyTree.Properties.Resources.ChineseLunisolarYearInfo;

            // Copies the raw bytes in machine byte order, two per short; an odd byte count exceeds
            // the destination's byte size and BlockCopy throws ArgumentException.
            short[] rawKeyframeValues = new short[buffer.Length / 2];
            Buffer.BlockCopy(buffer, 0, rawKeyframeValues, 0, buffer.Length);

            return rawKeyframeValues;
        }

        internal override fw.CalendarSettings GetSettings()
        {
            return settings;
        }

        internal override CalendarNames GetMonthNames()
        {
            return calendarNames;
        }

        /// <summary>
        /// Returns the same instance as GetMonthNames; one CalendarNames object carries both the
        /// month and the era lists.
        /// </summary>
        internal override CalendarNames GetEraNames()
        {
            return calendarNames;
        }

        /// <summary>
        /// Returns the shared static dictionary itself, not a copy.
        /// </summary>
        internal override Dictionary<double, int> GetStartMap()
        {
            return startMap;
        }

        internal override Dictionary<double, int> GetIndexMap()
        {
            return indexMap;
        }

        internal override string[] GetShortNames()
        {
            return shortNames;
        }

        internal override string[] GetSecondaryNames()
        {
            return secondaryNames;
        }

        internal override string GetCalendarName()
        {
            // Looked up on each call rather than cached in a field.
            return StringTable.GetString(82664);
        }

        internal override int GetMinYear()
        {
            return minYear;
        }

        internal override int GetMaxYear()
        {
            return maxYear;
        }

        internal override int GetYearDatum(int year, int type)
        {
            // The index is the offset from minYear: year 2000 gives 2000 - (-9999) = 11999, so the
            // read is element 47996 + type. An index below 0 or above maxYear - minYear + 1 falls
            // back to record 0, the data for minYear.
            int index = year - GetMinYear();
            if (index < 0 || index > GetMaxYear() - GetMinYear() + 1)
            {
                index = 0;
            }
            // Each year owns four consecutive shorts, and type picks one of them.
            return yearData[index * 4 + type];
        }

        internal override string FormatEra(CalendarDate date, DateDisplay.DateFormatting2.LeapMode leapMode)
        {
            // ToUIDate and IsEraInRange come from the base class; an era outside the range yields
            // an empty string instead of an index into the list.
            UIDate uiDate = ToUIDate(date);
            if (!IsEraInRange(uiDate.Era))
            {
                return string.Empty;
            }
            // The era number indexes the two-entry short day-name list.
            return GetMonthNames().GetDayNamesShort()[uiDate.Era];
        }

        internal override string FormatDay(CalendarDate date, string format)
        {
            // Day 0 hits the empty slot and a Day of 31 or more returns empty text; the format
            // argument is not used.
            if (date.Day < dayNames.Length)
            {
                return dayNames[date.Day];
            }
            return string.Empty;
        }

        internal override string FormatMonth(CalendarDate date, string formatType, DateDisplay.DateFormatting2.LeapMode leapMode)
        {
            // The month comes from the converted UIDate, whereas FormatDay reads the raw date.
            UIDate uiDate = ToUIDate(date);
            if (!IsMonthInRange(uiDate.Month))
            {
                return string.Empty;
            }

            string monthName;

            // formatType is compared by ordinal string equality against four localized keys;
            // leapMode is not consulted, and an unmatched type yields empty text.
            if (formatType == StringTable.GetString(37218))
            {
                // Era-name list, whose entries share the leap-month list's IDs.
                monthName = GetMonthNames().GetEraNames()[uiDate.Month];
            }
            else if (formatType == StringTable.GetString(80024))
            {
                monthName = GetMonthNames().GetLeapMonthNames()[uiDate.Month];
            }
            else if (formatType == StringTable.GetString(57304))
            {
                monthName = GetMonthNames().GetLongMonthNames()[uiDate.Month];
            }
            else if (formatType == StringTable.GetString(80032))
            {
                monthName = GetMonthNames().GetShortMonthNames()[uiDate.Month];
            }
            else
            {
                monthName = string.Empty;
            }

            return monthName;
        }
    }
}
