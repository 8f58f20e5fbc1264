/*
 * Provides a table-driven lunisolar calendar. Per-year values come from a ushort table decoded
 * from an embedded resource, four values per year, and are exposed through the getters this class
 * overrides on Calendar.CalendarConverter. The static constructor calls the bootstrapper, then
 * builds the shared settings, one names object, two extra name arrays, two maps keyed by the same
 * two boundaries, and the year table. Each instance sets its year range to −9999..9999 in its
 * constructor, and GetYearDatum finds a year's row by counting up from the bottom of that range.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Telvozo.MyFamilyTree.Properties;

namespace Calendars.Lunisolar
{
    internal class LunisolarYearTable : Calendar.CalendarConverter
    {
        private static readonly object settings;

        private static readonly object names;

        private static readonly object shortNames;

        private static readonly object longNames;

        /// <summary>
        /// Returned by reference from GetStartMap, so a change made through any caller is seen by
        /// every instance.
        /// </summary>
        private static readonly Dictionary<double, int> startMap;

        /// <summary>
        /// Keyed by the same two boundaries as startMap, with the ordinals 0 and 1.
        /// </summary>
        private static readonly Dictionary<double, int> indexMap;

        /// <summary>
        /// The decoded year table, four ushort entries per year starting from GetMinYear(); it is
        /// stored as object and cast on each lookup.
        /// </summary>
        private static readonly object yearTable;

        /// <summary>
        /// The row origin for yearTable, set in the constructor.
        /// </summary>
        private readonly int minYear;

        private readonly int maxYear;

        internal override fw.CalendarSettings __n1fdec0a3db0b5b441e990566()
        {
            return (fw.CalendarSettings)LunisolarYearTable.settings;
        }

        /// <summary>
        /// GetMonthNames and GetEraNames return the same names object.
        /// </summary>
        internal override CalendarText.CalendarNames GetMonthNames()
        {
            return (CalendarText.CalendarNames)LunisolarYearTable.names;
        }

        internal override CalendarText.CalendarNames GetEraNames()
        {
            return (CalendarText.CalendarNames)LunisolarYearTable.names;
        }

        internal override Dictionary<double, int> GetStartMap()
        {
            return LunisolarYearTable.startMap;
        }

        internal override Dictionary<double, int> GetIndexMap()
        {
            return LunisolarYearTable.indexMap;
        }

        /// <summary>
        /// This list has eleven entries, with string.Empty at index 0.
        /// </summary>
        internal override string[] GetShortNames()
        {
            return (string[])LunisolarYearTable.shortNames;
        }

        /// <summary>
        /// This list has thirteen entries, with string.Empty at index 0.
        /// </summary>
        internal override string[] __n47ea183a3282dffef35e924d()
        {
            return (string[])LunisolarYearTable.longNames;
        }

        internal override string GetCalendarName()
        {
            return (string)LunisolarYearTable.LookupText(81514);
        }

        internal override int GetMinYear()
        {
            return this.minYear;
        }

        internal override int __n010abaa052ccf2f8029ab651()
        {
            return this.maxYear;
        }

        /// <summary>
        /// The row is a − GetMinYear(), and the result is entry row × 4 + b. Example: year 2000
        /// gives row 11999 and index 47996 + b, while year −10000 gives row −1, which falls back to
        /// row 0. For the index to stay within the row, b must be 0..3; an index past the array end
        /// throws IndexOutOfRangeException.
        /// </summary>
        internal override int GetYearDatum(int a, int b)
        {
            int num = a - LunisolarYearTable.GetMinYearOf(this);
            // With the default range, offsets 0 through 19999 pass this check. Anything else reads
            // the first year's row instead of throwing.
            if (num < 0 || num > this.__n010abaa052ccf2f8029ab651() - LunisolarYearTable.GetMinYearOf(this) + 1)
            {
                num = 0;
            }
            int num2 = num * 4;
            return ((ushort[])LunisolarYearTable.yearTable)[num2 + b];
        }

        public LunisolarYearTable()
        {
            LunisolarYearTable.EnsureInitialized();
            // These bounds feed GetYearDatum's row arithmetic and range check through GetMinYear
            // and the max-year getter.
            this.minYear = -9999;
            this.maxYear = 9999;
        }

        static LunisolarYearTable()
        {
            LunisolarYearTable.EnsureInitialized();
            fw.CalendarSettings awx = new fw.CalendarSettings();
            LunisolarYearTable.SetAbbreviation(awx, LunisolarYearTable.LookupText(81526));
            LunisolarYearTable.SetCycle(awx, 1);
            awx.afma(1);
            LunisolarYearTable.SetDayCount(awx, 7);
            LunisolarYearTable.SetMonthLength(awx, 12);
            // The number passed here is 13, while the other calendars pass 12.
            LunisolarYearTable.SetYearMonths(awx, 13);
            LunisolarYearTable.SetEraCount(awx, 12);
            LunisolarYearTable.settings = awx;
            CalendarText.CalendarNames aww = new CalendarText.CalendarNames();
            LunisolarYearTable.SetDayNames(aww, new string[]
			{
				(string)LunisolarYearTable.LookupText(81536),
				(string)LunisolarYearTable.LookupText(81546),
				(string)LunisolarYearTable.LookupText(81556),
				(string)LunisolarYearTable.LookupText(81566),
				(string)LunisolarYearTable.LookupText(81576),
				(string)LunisolarYearTable.LookupText(81586),
				(string)LunisolarYearTable.LookupText(81596)
			});
            LunisolarYearTable.SetShortNames(aww, new string[]
			{
				(string)LunisolarYearTable.LookupText(81606),
				(string)LunisolarYearTable.LookupText(81612),
				(string)LunisolarYearTable.LookupText(81618),
				(string)LunisolarYearTable.LookupText(81624),
				(string)LunisolarYearTable.LookupText(81630),
				(string)LunisolarYearTable.LookupText(81636),
				(string)LunisolarYearTable.LookupText(81642)
			});
            // Both month lists are 1-based, with index 0 empty, and both receive identical
            // thirteen-entry arrays.
            LunisolarYearTable.SetMonthNamesFull(aww, new string[]
			{
				string.Empty,
				(string)LunisolarYearTable.LookupText(81648),
				(string)LunisolarYearTable.LookupText(81656),
				(string)LunisolarYearTable.LookupText(81664),
				(string)LunisolarYearTable.LookupText(81672),
				(string)LunisolarYearTable.LookupText(81680),
				(string)LunisolarYearTable.LookupText(81688),
				(string)LunisolarYearTable.LookupText(81696),
				(string)LunisolarYearTable.LookupText(81704),
				(string)LunisolarYearTable.LookupText(81712),
				(string)LunisolarYearTable.LookupText(81720),
				(string)LunisolarYearTable.LookupText(81730),
				(string)LunisolarYearTable.LookupText(81740)
			});
            LunisolarYearTable.SetMonthNamesShort(aww, new string[]
			{
				string.Empty,
				(string)LunisolarYearTable.LookupText(81648),
				(string)LunisolarYearTable.LookupText(81656),
				(string)LunisolarYearTable.LookupText(81664),
				(string)LunisolarYearTable.LookupText(81672),
				(string)LunisolarYearTable.LookupText(81680),
				(string)LunisolarYearTable.LookupText(81688),
				(string)LunisolarYearTable.LookupText(81696),
				(string)LunisolarYearTable.LookupText(81704),
				(string)LunisolarYearTable.LookupText(81712),
				(string)LunisolarYearTable.LookupText(81720),
				(string)LunisolarYearTable.LookupText(81730),
				(string)LunisolarYearTable.LookupText(81740)
			});
            // SetEraNames forwards this two-entry list to SetDayNamesShort.
            LunisolarYearTable.SetEraNames(aww, new string[]
			{
				(string)LunisolarYearTable.LookupText(80044),
				(string)LunisolarYearTable.LookupText(80054)
			});
            LunisolarYearTable.names = aww;
            LunisolarYearTable.shortNames = new string[]
			{
				string.Empty,
				(string)LunisolarYearTable.LookupText(81750),
				(string)LunisolarYearTable.LookupText(81756),
				(string)LunisolarYearTable.LookupText(81762),
				(string)LunisolarYearTable.LookupText(81768),
				(string)LunisolarYearTable.LookupText(81774),
				(string)LunisolarYearTable.LookupText(81780),
				(string)LunisolarYearTable.LookupText(81786),
				(string)LunisolarYearTable.LookupText(81792),
				(string)LunisolarYearTable.LookupText(81798),
				(string)LunisolarYearTable.LookupText(81804)
			};
            LunisolarYearTable.longNames = new string[]
			{
				string.Empty,
				(string)LunisolarYearTable.LookupText(81810),
				(string)LunisolarYearTable.LookupText(81818),
				(string)LunisolarYearTable.LookupText(81826),
				(string)LunisolarYearTable.LookupText(81834),
				(string)LunisolarYearTable.LookupText(81842),
				(string)LunisolarYearTable.LookupText(81850),
				(string)LunisolarYearTable.LookupText(81858),
				(string)LunisolarYearTable.LookupText(81866),
				(string)LunisolarYearTable.LookupText(81874),
				(string)LunisolarYearTable.LookupText(81882),
				(string)LunisolarYearTable.LookupText(81888),
				(string)LunisolarYearTable.LookupText(81894)
			};
            // double.MinValue is the lowest possible key and −852065 the second; both map to 2333.
            LunisolarYearTable.startMap = new Dictionary<double, int>
			{
				{
					double.MinValue,
					2333
				},
				{
					-852065.0,
					2333
				}
			};
            Dictionary<double, int> dictionary = new Dictionary<double, int>();
            dictionary.Add(double.MinValue, 0);
            dictionary.Add(-852065.0, 1);
            LunisolarYearTable.indexMap = dictionary;
            // Converts the resource's bytes to ushorts with ConvertBytesToUshorts. GetYearDatum's
            // row × 4 indexing depends on each year taking exactly four entries.
            LunisolarYearTable.yearTable = Calendar.CalendarConverter.ConvertBytesToUshorts(Resources.KoreanLunisolarYearInfo);
        }

        internal static object LookupText(int a)
        {
            return Localization3.StringTable.cwao(a);
        }

        /// <summary>
        /// The call goes through the virtual GetMinYear, so it returns whatever the instance's
        /// override supplies.
        /// </summary>
        internal static int GetMinYearOf(object a)
        {
            return ((Calendar.CalendarConverter)a).GetMinYear();
        }

        internal static void EnsureInitialized()
        {
            Startup.Bootstrapper.cwdq();
        }

        /// <summary>
        /// Each helper below casts its object arguments and forwards to one member; a wrong
        /// argument type throws InvalidCastException at the cast.
        /// </summary>
        internal static void SetAbbreviation(object a, object b)
        {
            ((fw.CalendarSettings)a).Abbreviation = (string)b;
        }

        internal static void SetCycle(object a, int b)
        {
            ((fw.CalendarSettings)a).afly(b);
        }

        internal static void SetDayCount(object a, int b)
        {
            ((fw.CalendarSettings)a).afmc(b);
        }

        internal static void SetMonthLength(object a, int b)
        {
            ((fw.CalendarSettings)a).afme(b);
        }

        internal static void SetYearMonths(object a, int b)
        {
            ((fw.CalendarSettings)a).afmg(b);
        }

        internal static void SetEraCount(object a, int b)
        {
            ((fw.CalendarSettings)a).afmi(b);
        }

        internal static void SetDayNames(object a, object b)
        {
            ((CalendarText.CalendarNames)a).SetMonthNames((string[])b);
        }

        internal static void SetShortNames(object a, object b)
        {
            ((CalendarText.CalendarNames)a).SetMonthNamesGenitive((string[])b);
        }

        internal static void SetMonthNamesFull(object a, object b)
        {
            ((CalendarText.CalendarNames)a).SetShortMonthNamesList((string[])b);
        }

        internal static void SetMonthNamesShort(object a, object b)
        {
            ((CalendarText.CalendarNames)a).SetLongMonthNamesList((string[])b);
        }

        internal static void SetEraNames(object a, object b)
        {
            ((CalendarText.CalendarNames)a).SetDayNamesShort((string[])b);
        }
    }
}
