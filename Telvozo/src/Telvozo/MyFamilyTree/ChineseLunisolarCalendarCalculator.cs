/*
 * Supplies the Chinese lunisolar calendar's fixed data to the shared LunisolarCalendarCalculator
 * logic through a set of overridden getters. A static constructor builds everything once per
 * process: the CalendarData settings, one localization object holding day and month names, two
 * name arrays exposed as stems and branches, a day-name array, two era dictionaries keyed by
 * double, and a table of 16-bit values read from an embedded resource. The getters cast these
 * shared static objects back to their real types and return the same instances on every call.
 * GetYearInfo reads the resource table as four values per year, and the string formatters index
 * the name arrays by month or day number.
 */
using System;
using System.Collections.Generic;


namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Its only per-instance state is the two year bounds; every instance reads the same static
    /// tables.
    /// </summary>
    internal class ChineseLunisolarCalendarCalculator : LunisolarCalendarCalculator
    {

        // Fields

        private static readonly object iData;
        /// <summary>
        /// Like the other object-typed fields, this is assigned once in the static constructor and
        /// cast back to its concrete type by the getter that exposes it.
        /// </summary>
        private static readonly object iLocalizationData;
        /// <summary>
        /// Ten short names behind an empty slot 0, returned by GetCelestialStems.
        /// </summary>
        private static readonly object iDayOfWeekMonth;
        /// <summary>
        /// Twelve middle names behind an empty slot 0, returned by GetEarthlyBranches.
        /// </summary>
        private static readonly object iYearDay;
        /// <summary>
        /// Thirty day names behind an empty slot 0, so a day number indexes its name directly.
        /// </summary>
        private static readonly object iMonthDay;
        /// <summary>
        /// Returned by GetEraYearOffsets; both entries hold 2637, and double.MinValue serves as the
        /// lowest possible key.
        /// </summary>
        private static readonly Dictionary<double, int> iEraYearOffset;
        /// <summary>
        /// Returned by GetEraNumbers; its two entries hold 0 and 1.
        /// </summary>
        private static readonly Dictionary<double, int> iEraMonthOffset;
        /// <summary>
        /// Flat short array filled by LoadCalendarTable, four entries per year, read only through
        /// GetYearInfo.
        /// </summary>
        private static readonly object iData2;

        // The year table starts at year 0 and holds one row past year 9999.
        private readonly int iMinYear = 0;
        private readonly int iMaxYear = 9999;


        // Constructor
        
        static ChineseLunisolarCalendarCalculator()
        {
            // Calendar data
            iData = new CalendarData
                {
                    Abbreviation = Dictionary.Calendar_Chinese,
                    FirstMonthOfYear = 1,
                    FirstDayOfWeek = 1,
                    DaysInCalendarWeek = 7,
                    MonthsInCalendarYear = 12,
                    MonthsInCalendarLeapYear = 13,
                    NamedMonthsInYear = 12
                };
            
            // Localization
            var localizationData = new CalendarLocalizationData();
            // Seven entries, index 0 for Sunday through 6 for Saturday.
            localizationData.DayOfWeekNames = new string[]
                {
                    Dictionary.Calendar_Chinese_Sunday,    //Sun
                    Dictionary.Calendar_Chinese_Monday,    //Mon
                    Dictionary.Calendar_Chinese_Tuesday,   //Tue
                    Dictionary.Calendar_Chinese_Wednesday, //Wed
                    Dictionary.Calendar_Chinese_Thursday,  //Thu
                    Dictionary.Calendar_Chinese_Friday,    //Fri
                    Dictionary.Calendar_Chinese_Saturday   //Sat
                };
            // Abbreviated forms in the same Sunday-first order, so one index serves both arrays.
            localizationData.ShortDayOfWeekNames = new string[]
                {
                    Dictionary.Calendar_Chinese_Short_Sunday,    //Sun
                    Dictionary.Calendar_Chinese_Short_Monday,    //Mon
                    Dictionary.Calendar_Chinese_Short_Tuesday,   //Tue
                    Dictionary.Calendar_Chinese_Short_Wednesday, //Wed
                    Dictionary.Calendar_Chinese_Short_Thursday,  //Thu
                    Dictionary.Calendar_Chinese_Short_Friday,    //Fri
                    Dictionary.Calendar_Chinese_Short_Saturday   //Sat
                };
            // Slot 0 is empty so month numbers 1 to 12 index their names directly; every
            // month-name array here uses the same padding.
            localizationData.MMMonthNames = new string[]
                {
                    string.Empty,
                    Dictionary.Calendar_Chinese_Short_01,
                    Dictionary.Calendar_Chinese_Short_02,
                    Dictionary.Calendar_Chinese_Short_03,
                    Dictionary.Calendar_Chinese_Short_04,
                    Dictionary.Calendar_Chinese_Short_05,
                    Dictionary.Calendar_Chinese_Short_06,
                    Dictionary.Calendar_Chinese_Short_07,
                    Dictionary.Calendar_Chinese_Short_08,
                    Dictionary.Calendar_Chinese_Short_09,
                    Dictionary.Calendar_Chinese_Short_10,
                    Dictionary.Calendar_Chinese_Short_11,
                    Dictionary.Calendar_Chinese_Short_12,
                }; 
            // Assigns the same array reference, so the "s" and "m" formats in GetMonthOfYearString
            // return identical text and a change to one shows in both.
            localizationData.MMonthNames = localizationData.MMMonthNames;
            // Middle-length names, read by the "M" format.
            localizationData.MMMMonthNames = new string[]
                {
                    string.Empty,
                    Dictionary.Calendar_Chinese_Middle_01,
                    Dictionary.Calendar_Chinese_Middle_02,
                    Dictionary.Calendar_Chinese_Middle_03,
                    Dictionary.Calendar_Chinese_Middle_04,
                    Dictionary.Calendar_Chinese_Middle_05,
                    Dictionary.Calendar_Chinese_Middle_06,
                    Dictionary.Calendar_Chinese_Middle_07,
                    Dictionary.Calendar_Chinese_Middle_08,
                    Dictionary.Calendar_Chinese_Middle_09,
                    Dictionary.Calendar_Chinese_Middle_10,
                    Dictionary.Calendar_Chinese_Middle_11,
                    Dictionary.Calendar_Chinese_Middle_12,
                }; 
            // Holds the same entries as MMMMMonthNames but is a separate instance, read by the "Z"
            // format.
            localizationData.MMMMMonthNames = new string[]
                {
                    string.Empty,
                    Dictionary.Calendar_Chinese_Middle_01,
                    Dictionary.Calendar_Chinese_Middle_02,
                    Dictionary.Calendar_Chinese_Middle_03,
                    Dictionary.Calendar_Chinese_Middle_04,
                    Dictionary.Calendar_Chinese_Middle_05,
                    Dictionary.Calendar_Chinese_Middle_06,
                    Dictionary.Calendar_Chinese_Middle_07,
                    Dictionary.Calendar_Chinese_Middle_08,
                    Dictionary.Calendar_Chinese_Middle_09,
                    Dictionary.Calendar_Chinese_Middle_10,
                    Dictionary.Calendar_Chinese_Middle_11,
                    Dictionary.Calendar_Chinese_Middle_12,
                };
            // Two era names; this class does not read them itself.
            localizationData.EraNames = new string[]
                {
                    Dictionary.Calendar_EraNames_Chi_Cu,
                    Dictionary.Calendar_EraNames_Chi_Cu_cinese
                };
            // Stored only after every array is filled; the same object is later returned for both
            // primary and alternate localization.
            iLocalizationData = localizationData;
            
            // Day of week of month
            iDayOfWeekMonth = new string[]
                {
                    string.Empty,
                    Dictionary.Calendar_Chinese_Short_01,
                    Dictionary.Calendar_Chinese_Short_02,
                    Dictionary.Calendar_Chinese_Short_03,
                    Dictionary.Calendar_Chinese_Short_04,
                    Dictionary.Calendar_Chinese_Short_05,
                    Dictionary.Calendar_Chinese_Short_06,
                    Dictionary.Calendar_Chinese_Short_07,
                    Dictionary.Calendar_Chinese_Short_08,
                    Dictionary.Calendar_Chinese_Short_09,
                    Dictionary.Calendar_Chinese_Short_10
                };
            // Thirteen entries, so valid indexes run 0 to 12 with 0 yielding an empty string.
            iYearDay = new string[]
                {
                    string.Empty,
                    Dictionary.Calendar_Chinese_Middle_01,
                    Dictionary.Calendar_Chinese_Middle_02,
                    Dictionary.Calendar_Chinese_Middle_03,
                    Dictionary.Calendar_Chinese_Middle_04,
                    Dictionary.Calendar_Chinese_Middle_05,
                    Dictionary.Calendar_Chinese_Middle_06,
                    Dictionary.Calendar_Chinese_Middle_07,
                    Dictionary.Calendar_Chinese_Middle_08,
                    Dictionary.Calendar_Chinese_Middle_09,
                    Dictionary.Calendar_Chinese_Middle_10,
                    Dictionary.Calendar_Chinese_Middle_11,
                    Dictionary.Calendar_Chinese_Middle_12
                };
            // Thirty-one entries: slot 0 empty, then one name for each day 1 to 30.
            iMonthDay = new string[]
                {
                    string.Empty,
                    Dictionary.Calendar_Chinese_01_01, //primo
                    Dictionary.Calendar_Chinese_01_02, //secondo
                    Dictionary.Calendar_Chinese_01_03, //terzo
                    Dictionary.Calendar_Chinese_01_04, //quarto
                    Dictionary.Calendar_Chinese_01_05, //quinto
                    Dictionary.Calendar_Chinese_01_06, //sesto
                    Dictionary.Calendar_Chinese_01_07, //settimo
                    Dictionary.Calendar_Chinese_01_08, //ottavo
                    Dictionary.Calendar_Chinese_01_09, //nono
                    Dictionary.Calendar_Chinese_01_10, //decimo
                    Dictionary.Calendar_Chinese_01_11, //undecimo
                    Dictionary.Calendar_Chinese_01_12, //dodicesimo
                    Dictionary.Calendar_Chinese_01_13, //tredicesimo
                    Dictionary.Calendar_Chinese_01_14, //quattordicesimo
                    Dictionary.Calendar_Chinese_01_15, //quindicesimo
                    Dictionary.Calendar_Chinese_01_16, //sedicesimo
                    Dictionary.Calendar_Chinese_01_17, //diciassettesimo
                    Dictionary.Calendar_Chinese_01_18, //diciottesimo
                    Dictionary.Calendar_Chinese_01_19, //diciannovesimo
                    Dictionary.Calendar_Chinese_01_20, //ventesimo
                    Dictionary.Calendar_Chinese_01_21, //ventunesimo
                    Dictionary.Calendar_Chinese_01_22, //ventiduesimo
                    Dictionary.Calendar_Chinese_01_23, //ventitreesimo
                    Dictionary.Calendar_Chinese_01_24, //ventiquattresimo
                    Dictionary.Calendar_Chinese_01_25, //venticinquesimo
                    Dictionary.Calendar_Chinese_01_26, //ventiseiesimo
                    Dictionary.Calendar_Chinese_01_27, //ventisettesimo
                    Dictionary.Calendar_Chinese_01_28, //ventottesimo
                    Dictionary.Calendar_Chinese_01_29, //ventinovesimo
                    Dictionary.Calendar_Chinese_01_30 //trentesimo
                };

            // Era year offset
            iEraYearOffset = new Dictionary<double, int>
                { 
                    { double.MinValue, 2637 },
                    { -963099d, 2637 } 
                };
            
            // Era month offset
            iEraMonthOffset = new Dictionary<double, int>
                { 
                    { double.MinValue, 0 },
                    { -963099d, 1 } 
                };
            
            // Data Array
            iData2 = LoadCalendarTable();
        }


        // Properties (getters)

        internal override CalendarData GetData()
        {
            // The cast holds because the static constructor stores a CalendarData in this field.
            return (CalendarData)iData;
        }
        
        internal override CalendarLocalizationData GetLocalizationData()
        {
            return (CalendarLocalizationData)iLocalizationData;
        }
        
        internal override CalendarLocalizationData GetAlternateLocalizationData()
        {
            // Returns the very same object as GetLocalizationData, so this calendar has no
            // distinct alternate names.
            return (CalendarLocalizationData)iLocalizationData;
        }
        
        internal override Dictionary<double, int> GetEraYearOffsets()
        {
            return iEraYearOffset;
        }

        internal override Dictionary<double, int> GetEraNumbers()
        {
            // Returns the dictionary built in the static constructor under the era month offset
            // heading, with values 0 and 1.
            return iEraMonthOffset;
        }
        
        internal override string[] GetCelestialStems()
        {
            // Returns the shared array itself, so a caller writing into it changes it for every
            // instance.
            return (string[])iDayOfWeekMonth;
        }
        
        internal override string[] GetEarthlyBranches()
        {
            // Also the shared static array rather than a copy.
            return (string[])iYearDay;
        }
        
        internal override string GetLeapMonthPattern()
        {
            // Returns the same resource string used as the calendar's Abbreviation.
            return Dictionary.Calendar_Chinese;
        }
        
        internal override int GetMinYear()
        {
            return iMinYear;
        }
        
        internal override int GetMaxYear()
        {
            return iMaxYear;
        }
        
        /// <summary>
        /// Reads one short from the resource table, laid out as four consecutive entries per year
        /// from year 0; a picks the year and b the entry. Example: a = 2024, b = 2 gives row start
        /// 8096 and index 8098.
        /// </summary>
        internal override int GetYearInfo(int a, int b)
        {
            // The table starts at year 0, so the offset equals the year itself.
            int num2 = a - GetMinYear();
            // Years below 0 or above 10000 fall back to row 0 instead of throwing, so a = 12000
            // with b = 1 reads index 1.
            if ((num2 < 0) || (num2 > GetMaxYear() - GetMinYear() + 1))
            {
                num2 = 0;
            }
            // Each year occupies four shorts, so the row start is the year offset times 4.
            num2 = num2 * 4;
            // b is added as is; values 0 to 3 stay within the selected year's row.
            int index2 = num2 + b;
            // The cast relies on iData2 holding the short[] built by LoadCalendarTable.
            return ((short[])iData2)[index2];
        }
        
        internal override string GetDayOfMonthString(Date date, string customFormat)
        {
            // customFormat is ignored; date.Day indexes the 31-slot array directly, so days 1 to
            // 30 get a name and 0 gives the empty string.
            return ((string[])iMonthDay)[(int)date.Day];
        }

        internal override string GetYearString(Date date, int activeYear, string customFormat)
        {
            // Returns an empty string for every date and format, so this calendar contributes no
            // year text.
            return string.Empty;
        }
        
        internal override string GetMonthOfYearString(Date date, string customFormat, DateFormatter.TextOption customFormatTextOption)
        {
            // The month used for lookup comes from the converted UIDate, not from date itself.
            UIDate monthdate = this.GetUIDateFromDate(date);
            // Codes are compared with ordinal, case-sensitive equality, so "m" and "M" select
            // different arrays and a null format falls through to the empty string.
            if (customFormat == "s")
            {
                return this.GetLocalizationData().MMonthNames[(int)monthdate.Month];
            }
            if (customFormat == "m")
            {
                return this.GetLocalizationData().MMMonthNames[(int)monthdate.Month];
            }
            if (customFormat == "M")
            {
                return this.GetLocalizationData().MMMMonthNames[(int)monthdate.Month];
            }
            if (customFormat == "Z")
            {
                return this.GetLocalizationData().MMMMMonthNames[(int)monthdate.Month];
            }
            // Any other format code yields an empty string rather than an error.
            return string.Empty;
        }
        

        /// <summary>
        /// Reinterprets the embedded resource as 16-bit values; Buffer.BlockCopy copies raw bytes,
        /// so each pair is read in the platform's native byte order.
        /// </summary>
        private static short[] LoadCalendarTable()
        {
            byte[] bytes = Properties.Resources.chineseLunisolarCalendar();
            // Two bytes make one short, so the element count is half the byte count.
            short[] table = new short[bytes.Length / 2];
            // The count argument is in bytes, not elements, so the whole resource is copied.
            Buffer.BlockCopy(bytes, 0, table, 0, bytes.Length);
            return table;
        }
    }
}
