/*
 * Two lunisolar calendar calculators, one Korean and one Japanese, supply their shared base class
 * with fixed calendar data: calendar shape, localized day, month and era names, stem and branch
 * name arrays, era tables, and per-year info rows. Each static constructor builds all of its
 * type's tables once, and every instance method then hands back those same static objects, so a
 * caller that changes a returned array or dictionary changes it for all instances. Year info comes
 * from an embedded byte resource read as 16-bit values, four per year, starting at year 1501. Era
 * names are picked by the Era of the UI date that the base class computes from a Date.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Korean variant: two era names, one era boundary, and no overrides for day-of-month or
    /// month-of-year text, which it leaves to the base class.
    /// </summary>
    internal class KoreanLunisolarCalendarCalculator : LunisolarCalendarCalculator
    {
        #region static members

        /// <summary>
        /// Calendar shape returned by GetData: weeks of 7 days starting at day 1, 12 months a year,
        /// or 13 in a leap year.
        /// </summary>
        static readonly CalendarData __koreanCalendarDataInstance;

        /// <summary>
        /// One instance serves both GetLocalizationData and GetAlternateLocalizationData.
        /// </summary>
        static readonly CalendarLocalizationData __koreanLocalizationDataInstance;

        /// <summary>
        /// Returned as the celestial stems; 11 entries with an empty slot at index 0, so indices 1
        /// to 10 reach the ten names directly.
        /// </summary>
        static readonly string[] __flipMonthNames;

        /// <summary>
        /// Returned as the earthly branches; 13 entries with an empty slot at index 0, so indices 1
        /// to 12 reach the twelve names directly.
        /// </summary>
        static readonly string[] __francedDays;

        /// <summary>
        /// Returned by GetEraNumbers; each value is an index into EraNames, which has two entries
        /// here.
        /// </summary>
        static readonly Dictionary<double, int> __koreanBaseYearLookupTable;

        /// <summary>
        /// Returned by GetEraYearOffsets; it shares its keys with the era-number table, so one key
        /// yields both an era number and an offset.
        /// </summary>
        static readonly Dictionary<double, int> __lastTrueDateLookupTable;

        /// <summary>
        /// Flat table of four shorts per year, read by GetYearInfo at row (year - 1501).
        /// </summary>
        static readonly short[] __yearInfoTable;

        /// <summary>
        /// Instance fields with fixed initializers, so every instance sees 1501 to 2400 whatever
        /// the constructor does.
        /// </summary>
        readonly int __yearInfoBase = 1501;

        readonly int __maximumSupportedUIYear = 2400;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static short[] __createYearInfoTable()
        {
            // Raw bytes are copied as-is, so each short is read in the machine's byte order, and
            // the resource length must be even: an odd length would ask BlockCopy for one byte
            // more than the short array holds and it would throw.
            byte[] yearInfoData = Properties.Resources.LY1501_2400_KOR;
            short[] returnValue = new short[yearInfoData.Length / 2];
            Buffer.BlockCopy(yearInfoData, 0, returnValue, 0, yearInfoData.Length);
            return returnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static string GetString(int id)
        {
            // Looks up the text stored under a numeric id and casts it to string; ids shared
            // between arrays give the same text.
            return (string)btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(id);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static KoreanLunisolarCalendarCalculator()
        {
            // Runs before any field in this constructor is assigned and before the first GetString
            // call.
            cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.apsb();
            __koreanCalendarDataInstance = new CalendarData()
            {
                Abbreviation = GetString(18296),
                FirstDayOfWeek = 1,
                FirstMonthOfYear = 1,
                DaysInCalendarWeek = 7,
                MonthsInCalendarLeapYear = 13,
                MonthsInCalendarYear = 12,
                NamedMonthsInYear = 12,
            };
            CalendarLocalizationData dataInstance = new CalendarLocalizationData();
            dataInstance.DayOfWeekNames = new string[]
            {
                GetString(18306),
                GetString(18316),
                GetString(18326),
                GetString(18336),
                GetString(18346),
                GetString(18356),
                GetString(18366)
            };
            dataInstance.ShortDayOfWeekNames = new string[]
            {
                GetString(18376),
                GetString(18382),
                GetString(18388),
                GetString(18394),
                GetString(18400),
                GetString(18406),
                GetString(18412)
            };
            // Index 0 is empty so that months 1 to 12 index the array directly; the full and
            // abbreviated month arrays use the same ids and so hold the same texts.
            dataInstance.MMMMMonthNames = new string[]
            {
                string.Empty,
                GetString(18418),
                GetString(18426),
                GetString(18434),
                GetString(18442),
                GetString(18450),
                GetString(18458),
                GetString(18466),
                GetString(18474),
                GetString(18482),
                GetString(18490),
                GetString(18500),
                GetString(18510)
            };
            dataInstance.MMMMonthNames = new string[]
            {
                string.Empty,
                GetString(18418),
                GetString(18426),
                GetString(18434),
                GetString(18442),
                GetString(18450),
                GetString(18458),
                GetString(18466),
                GetString(18474),
                GetString(18482),
                GetString(18490),
                GetString(18500),
                GetString(18510)
            };
            // Two era names, matching the era numbers 0 and 1 in the era-number table below.
            dataInstance.EraNames = new string[]
            {
                GetString(17494),
                GetString(17504)
            };
            __koreanLocalizationDataInstance = dataInstance;
            __flipMonthNames = new string[]
            {
                string.Empty,
                GetString(18520),
                GetString(18526),
                GetString(18532),
                GetString(18538),
                GetString(18544),
                GetString(18550),
                GetString(18556),
                GetString(18562),
                GetString(18568),
                GetString(18574)
            };
            __francedDays = new string[]
            {
                string.Empty,
                GetString(18580),
                GetString(18588),
                GetString(18596),
                GetString(18604),
                GetString(18612),
                GetString(18620),
                GetString(18628),
                GetString(18636),
                GetString(18644),
                GetString(18652),
                GetString(18658),
                GetString(18664)
            };
            // double.MinValue sorts below every other key, so the table has an entry preceding its
            // single boundary key; both entries carry the same offset of 2333, so only the era
            // number changes across the boundary.
            __lastTrueDateLookupTable = new Dictionary<double, int>
            {
                { double.MinValue, 2333 },
                { -852065.0, 2333 },
            };
            __koreanBaseYearLookupTable = new Dictionary<double, int>
            {
                { double.MinValue, 0 },
                { -852065.0, 1 },
            };
            // Built last; it depends on no other static field, so its position only affects when
            // the resource is read.
            __yearInfoTable = __createYearInfoTable();
        }

        #endregion

        #region core implementation

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override CalendarData GetData() { return __koreanCalendarDataInstance; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override CalendarLocalizationData GetLocalizationData()
        {
            // The returned object is shared, not copied.
            return __koreanLocalizationDataInstance;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override CalendarLocalizationData GetAlternateLocalizationData()
        {
            // The same instance as GetLocalizationData, so the alternate names equal the primary
            // ones.
            return __koreanLocalizationDataInstance;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override Dictionary<double, int> GetEraYearOffsets() { return __lastTrueDateLookupTable; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override Dictionary<double, int> GetEraNumbers() { return __koreanBaseYearLookupTable; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override string[] GetCelestialStems() { return __flipMonthNames; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override string[] GetEarthlyBranches() { return __francedDays; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override string GetLeapMonthPattern()
        {
            // The pattern text comes from the string lookup on each call; nothing is cached.
            return GetString(18284);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override int GetMinYear()
        {
            return __yearInfoBase;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override int GetMaxYear()
        {
            return __maximumSupportedUIYear;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override int GetYearInfo(int uiYear, int offset)
        {
            uiYear = uiYear - GetMinYear();
            // Years before 1501 fall back to row 0 instead of producing a negative index.
            if (uiYear < 0)
            {
                uiYear = 0;
            }
            else if (uiYear > GetMaxYear() - GetMinYear() + 1)
            {
                uiYear = 0;
            }
            // Example: uiYear 1600 gives row 99 and, with offset 2, index 99 * 4 + 2 = 398.
            return __yearInfoTable[uiYear * 4 + offset];
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override string GetEraNameFromDate(Date date, DateFormatter.TextOption tintType)
        {
            // The base class turns the date into a UI date whose Era indexes EraNames; with two
            // names here, an Era other than 0 or 1 throws IndexOutOfRangeException.
            UIDate ui = GetUIDateFromDate(date);
            return GetLocalizationData().EraNames[ui.Era];
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override string GetYearString(Date date, int tint, string tstrFormat)
        {
            // Always empty, whatever the date, number or format passed in.
            return string.Empty;
        }

        #endregion
    }

    /// <summary>
    /// Japanese variant: six era names with five boundaries, its own day-of-month names, four
    /// month-name sets chosen by a language string, and a special leap-month text for era year 1.
    /// </summary>
    internal class JapaneseLunisolarCalendarCalculator : LunisolarCalendarCalculator
    {

        #region static members

        static readonly CalendarData __japaneseCalendarDataInstance;

        static readonly CalendarLocalizationData __japaneseLocalizationDataInstance;

        static readonly string[] __flipMonthNames;

        static readonly string[] __francedDays;

        /// <summary>
        /// 31 entries with an empty slot at index 0, read by GetDayOfMonthString with the day
        /// number as the index.
        /// </summary>
        static readonly string[] __ddays;

        static readonly Dictionary<double, int> __lastTrueDateLookupTable;

        /// <summary>
        /// Values 0 to 5 line up with the six entries of EraNames.
        /// </summary>
        static readonly Dictionary<double, int> __japaneseBaseYearLookupTable;

        static readonly short[] __yearInfoTable;

        /// <summary>
        /// Same fixed range as the Korean variant, 1501 to 2400, but rows come from a different
        /// resource.
        /// </summary>
        readonly int __yearInfoBase = 1501;

        readonly int __maximumSupportedUIYear = 2400;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static short[] __createYearInfoTable()
        {
            // Same conversion as the Korean table: the byte length must be even, and shorts take
            // the machine byte order.
            byte[] yearInfoData = Properties.Resources.LY1501_2400_JPN;
            short[] returnValue = new short[yearInfoData.Length / 2];
            Buffer.BlockCopy(yearInfoData, 0, returnValue, 0, yearInfoData.Length);
            return returnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static string GetString(int id)
        {
            return (string)btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(id);
        }

        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        static JapaneseLunisolarCalendarCalculator()
        {
            // Called before any static field of this type is assigned.
            cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.apsb();
            __japaneseCalendarDataInstance = new CalendarData()
            {
                Abbreviation = GetString(18734),
                FirstDayOfWeek = 1,
                FirstMonthOfYear = 1,
                DaysInCalendarWeek = 7,
                MonthsInCalendarLeapYear = 13,
                MonthsInCalendarYear = 12,
                NamedMonthsInYear = 12,
            };
            CalendarLocalizationData dataInstance = new CalendarLocalizationData();
            dataInstance.DayOfWeekNames = new string[]
            {
                GetString(18744),
                GetString(18754),
                GetString(18764),
                GetString(18774),
                GetString(18784),
                GetString(18794),
                GetString(18804)
            };
            dataInstance.ShortDayOfWeekNames = new string[]
            {
                GetString(18814),
                GetString(18820),
                GetString(18826),
                GetString(18832),
                GetString(18838),
                GetString(18844),
                GetString(18850)
            };
            dataInstance.MMMMMonthNames = new string[]
            {
                string.Empty,
                GetString(18856),
                GetString(18864),
                GetString(18872),
                GetString(18880),
                GetString(18888),
                GetString(18896),
                GetString(18904),
                GetString(18912),
                GetString(18920),
                GetString(18928),
                GetString(18936),
                GetString(18946)
            };
            dataInstance.MMMMonthNames = new string[]
            {
                string.Empty,
                GetString(18856),
                GetString(18864),
                GetString(18872),
                GetString(18880),
                GetString(18888),
                GetString(18896),
                GetString(18904),
                GetString(18912),
                GetString(18920),
                GetString(18928),
                GetString(18936),
                GetString(18946)
            };
            dataInstance.MMMonthNames = new string[]
            {
                string.Empty,
                GetString(18856),
                GetString(18864),
                GetString(18872),
                GetString(18880),
                GetString(18888),
                GetString(18896),
                GetString(18904),
                GetString(18912),
                GetString(18920),
                GetString(18928),
                GetString(18936),
                GetString(18946)
            };
            // A fourth month-name set with its own ids, selected by GetMonthOfYearString alongside
            // the other three.
            dataInstance.MMonthNames = new string[]
            {
                string.Empty,
                GetString(18956),
                GetString(18962),
                GetString(18968),
                GetString(18974),
                GetString(18980),
                GetString(18986),
                GetString(18992),
                GetString(18998),
                GetString(19004),
                GetString(19010),
                GetString(19016),
                GetString(19024)
            };
            // Six era names, indexed by era numbers 0 to 5.
            dataInstance.EraNames = new string[]
            {
                GetString(19032),
                GetString(19044),
                GetString(19052),
                GetString(19060),
                GetString(19068),
                GetString(19076)
            };
            __japaneseLocalizationDataInstance = dataInstance;
            __flipMonthNames = new string[]
            {
                string.Empty,
                GetString(19084),
                GetString(19090),
                GetString(19096),
                GetString(19102),
                GetString(19108),
                GetString(19114),
                GetString(19120),
                GetString(19126),
                GetString(19132),
                GetString(19138)
            };
            __francedDays = new string[]
            {
                string.Empty,
                GetString(19144),
                GetString(19150),
                GetString(19156),
                GetString(19162),
                GetString(19168),
                GetString(19174),
                GetString(19180),
                GetString(19186),
                GetString(19192),
                GetString(19198),
                GetString(19204),
                GetString(19210)
            };
            // Entries 11 and 12 reuse ids 19016 and 19024 from the last two MMonthNames entries,
            // so those days and months share text.
            __ddays = new string[]
            {
                string.Empty,
                GetString(19216),
                GetString(19224),
                GetString(19232),
                GetString(19240),
                GetString(19248),
                GetString(19256),
                GetString(19264),
                GetString(19272),
                GetString(19280),
                GetString(19288),
                GetString(19016),
                GetString(19024),
                GetString(19296),
                GetString(19304),
                GetString(19312),
                GetString(19320),
                GetString(19328),
                GetString(19336),
                GetString(19344),
                GetString(19352),
                GetString(19360),
                GetString(19368),
                GetString(19376),
                GetString(19384),
                GetString(19392),
                GetString(19400),
                GetString(19408),
                GetString(19416),
                GetString(19424),
                GetString(19432)
            };
            // Shares its five boundary keys with the era-number table; each boundary raises the
            // era number by one and gives a new negative offset, while double.MinValue sorts below
            // every key and carries the first offset, -1868.
            __lastTrueDateLookupTable = new Dictionary<double, int>
            {
                { double.MinValue, -1868 },
                { 682274.0, -1867 },
                { 698189.0, -1911 },
                { 703450.0, -1925 },
                { 726110.0, -1988 },
                { 737180.0, -2018 },
            };
            __japaneseBaseYearLookupTable = new Dictionary<double, int>
            {
                { double.MinValue, 0 },
                { 682274.0, 1 },
                { 698189.0, 2 },
                { 703450.0, 3 },
                { 726110.0, 4 },
                { 737180.0, 5 },
            };
            // Built after every name table; it uses none of them.
            __yearInfoTable = __createYearInfoTable();
        }

        #region core implementation

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override CalendarData GetData()
        {
            return __japaneseCalendarDataInstance;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override CalendarLocalizationData GetLocalizationData()
        {
            return __japaneseLocalizationDataInstance;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override CalendarLocalizationData GetAlternateLocalizationData()
        {
            return __japaneseLocalizationDataInstance;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override Dictionary<double, int> GetEraYearOffsets()
        {
            return __lastTrueDateLookupTable;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override Dictionary<double, int> GetEraNumbers()
        {
            return __japaneseBaseYearLookupTable;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override string[] GetCelestialStems()
        {
            return __flipMonthNames;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override string[] GetEarthlyBranches()
        {
            return __francedDays;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override string GetLeapMonthPattern()
        {
            return GetString(18670);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override int GetMinYear()
        {
            return __yearInfoBase;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override int GetMaxYear()
        {
            return __maximumSupportedUIYear;
        }

        /// <summary>
        /// Same row lookup as the Korean version: row (uiYear - 1501) of four shorts, with years
        /// outside 1501 to 2401 falling back to row 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override int GetYearInfo(int uiYear, int offset)
        {
            uiYear = uiYear - GetMinYear();
            if (uiYear < 0)
            {
                uiYear = 0;
            }
            else if (uiYear > GetMaxYear() - GetMinYear() + 1)
            {
                uiYear = 0;
            }
            // Example: uiYear 1501 with offset 0 reads index 0, the first short of the table.
            return __yearInfoTable[uiYear * 4 + offset];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override string GetEraNameFromDate(Date date, DateFormatter.TextOption tintType)
        {
            // ui.Era must lie within 0 to 5, the six EraNames entries, or the index throws.
            UIDate ui = GetUIDateFromDate(date);
            return GetLocalizationData().EraNames[ui.Era];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override string GetDayOfMonthString(Date date, string language)
        {
            return __ddays[(int)date.Day];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override string GetMonthOfYearString(Date date, string language, DateFormatter.TextOption tightType)
        {
            // The UI month, not date's own month field, picks the name, so months 1 to 12 map
            // straight to array slots.
            UIDate ui = GetUIDateFromDate(date);
            // Each test is an ordinal, case-sensitive string comparison; the first match picks one
            // of the four month-name arrays, and a language matching none yields an empty string.
            if (language == GetString(18682))
            {
                return GetLocalizationData().MMonthNames[(int)ui.Month];
            }
            if (language == GetString(18688))
            {
                return GetLocalizationData().MMMonthNames[(int)ui.Month];
            }
            if (language == GetString(18696))
            {
                return GetLocalizationData().MMMMonthNames[(int)ui.Month];
            }
            if (language == GetString(18706))
            {
                return GetLocalizationData().MMMMMonthNames[(int)ui.Month];
            }
            return string.Empty;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override string GetYearString(Date date, int tint, string tstrFormat)
        {
            // Always empty, whatever the date, number or format passed in.
            return string.Empty;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override string LeapMonthTranslated(int emYear, int emMonth)
        {
            // Only era year 1 with a positive month gets the fixed formatted text, for example
            // emYear 1 and emMonth 3; emYear 2, or emMonth 0, falls through to the base class.
            if (emYear == 1 && emMonth > 0)
            {
                // The format string from id 18718 receives the text from id 18728 as its single
                // argument; the month number itself is not passed in.
                return string.Format(GetString(18718), GetString(18728));
            }
            return base.LeapMonthTranslated(emYear, emMonth);
        }

        #endregion
    }
}
