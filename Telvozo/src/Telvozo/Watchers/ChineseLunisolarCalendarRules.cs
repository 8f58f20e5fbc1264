/*
 * Builds the fixed data for a lunisolar calendar once and serves it to a shared rules base class.
 * The static constructor fills every static field in a set order: a calendar definition, a set of
 * name tables, three string arrays, two small dictionaries and a table of 16-bit values read from
 * an embedded byte resource. The overriding methods then either return those shared objects as
 * they are or index into them, so callers on every instance get the same array and table objects.
 * ListGenericPublisher converts a date through the base converter and picks a month-name array by
 * matching a format string, while LoginGenericPublisher reads one cell of the resource table by
 * row and column.
 */
using System;
using System.Collections.Generic;
using MyFamilyTree.Workers;

namespace Telvozo.Watchers
{
    class ChineseLunisolarCalendarRules : Telvozo.Dispatcher.LunisolarCalendarRules
    {

        /// <summary>
        /// Holds the CalendarDefinition built in the static constructor; it is typed object, so
        /// GetCalendarDefinition casts it back on each call.
        /// </summary>
        private static readonly object m_AdapterCode;
        /// <summary>
        /// Holds the single CalendarNameTables instance that FillGenericPublisher and
        /// RemoveGenericPublisher both return and that ListGenericPublisher reads month names from.
        /// </summary>
        private static readonly object filterCode;
        /// <summary>
        /// Eleven strings with an empty entry at index 0, so the meaningful entries sit at indexes
        /// 1 to 10; returned whole by ViewGenericPublisher.
        /// </summary>
        private static readonly object _ItemCode;
        /// <summary>
        /// Thirteen strings with an empty entry at index 0, so the meaningful entries sit at
        /// indexes 1 to 12; returned whole by AssetGenericPublisher.
        /// </summary>
        private static readonly object m_ParameterCode;
        /// <summary>
        /// Thirty-one strings with an empty entry at index 0, indexed directly by a date's day
        /// number in TestGenericPublisher.
        /// </summary>
        private static readonly object _StrategyCode;
        /// <summary>
        /// Both dictionaries use the same two keys, double.MinValue and -963099; this one maps both
        /// keys to 2637, while authenticationCode maps them to 0 and 1.
        /// </summary>
        private static readonly Dictionary<double, int> m_ImporterCode;
        private static readonly Dictionary<double, int> authenticationCode;
        /// <summary>
        /// Holds the short[] produced by PushBridge, laid out as rows of four values each, which
        /// LoginGenericPublisher indexes.
        /// </summary>
        private static readonly object m_IssuerCode;
        /// <summary>
        /// These two instance fields fix the accepted row range for LoginGenericPublisher through
        /// StopGenericPublisher (0) and ResetGenericPublisher (9999); readonly, so they keep these
        /// values for the object's lifetime.
        /// </summary>
        private readonly int _GetterCode = 0;
        private readonly int _FactoryCode = 9999;


        /// <summary>
        /// Turns the embedded byte resource into 16-bit values; it runs once, as the last step of
        /// the static constructor.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static short[] PushBridge()
        {

            byte[] temp = (byte[])Telvozo.MyFamilyTree.Properties.Resources.chineseLunisolarCalendar();
            // Two bytes make one short, so for example an 8-byte resource gives a 4-element table.
            short[] table = new short[temp.Length / 2];
            // Buffer.BlockCopy counts in bytes, not elements, which is why temp.Length is passed;
            // each byte pair is placed into a short in the platform's native byte order.
            Buffer.BlockCopy(temp, 0, table, 0, temp.Length);

            return table;

        }

        /// <summary>
        /// Returns the shared definition object rather than a new one, so any change a caller makes
        /// to it is seen by every instance.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override global::MyFamilyTree.Messages.CalendarDefinition GetCalendarDefinition()
        {

            return (global::MyFamilyTree.Messages.CalendarDefinition)m_AdapterCode;

        }
        /// <summary>
        /// Returns the same shared name tables object as RemoveGenericPublisher.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override Telvozo.Authentication.CalendarNameTables FillGenericPublisher()
        {

            return (Telvozo.Authentication.CalendarNameTables)filterCode;

        }
        /// <summary>
        /// Returns exactly the same object as FillGenericPublisher; the two methods differ only in
        /// name.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override Telvozo.Authentication.CalendarNameTables RemoveGenericPublisher()
        {

            return (Telvozo.Authentication.CalendarNameTables)filterCode;

        }
        /// <summary>
        /// Returns the shared dictionary whose keys double.MinValue and -963099 both map to 2637.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override Dictionary<double, int> CreateGenericPublisher()
        {

            return m_ImporterCode;

        }
        /// <summary>
        /// Returns the shared dictionary whose keys double.MinValue and -963099 map to 0 and 1
        /// respectively.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override Dictionary<double, int> DestroyGenericPublisher()
        {

            return authenticationCode;

        }
        /// <summary>
        /// Hands out the shared eleven-entry array itself, so writes into it by a caller would
        /// affect all later reads.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override string[] ViewGenericPublisher()
        {

            return (string[])_ItemCode;

        }
        /// <summary>
        /// Hands out the shared thirteen-entry array itself; index 0 is empty and indexes 1 to 12
        /// carry the entries.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override string[] AssetGenericPublisher()
        {

            return (string[])m_ParameterCode;

        }
        /// <summary>
        /// Fetches its string through the key 26204 on every call; nothing is cached in this class.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override string SelectGenericPublisher()
        {

            return (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(26204);

        }
        /// <summary>
        /// Lower bound of the row range used by LoginGenericPublisher, read from the readonly field
        /// set to 0.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override int StopGenericPublisher()
        {

            return _GetterCode;

        }
        /// <summary>
        /// Upper row bound used by LoginGenericPublisher, read from the readonly field set to 9999.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override int ResetGenericPublisher()
        {

            return _FactoryCode;

        }
        /// <summary>
        /// Reads one value from the resource table: next_last picks the row, after subtracting the
        /// lower bound, and startcfg picks the column within that row's four values.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override int LoginGenericPublisher(int next_last, int startcfg)
        {

            // With the lower bound at 0 the row equals next_last; for example next_last 5 gives
            // row 5.
            int next = (next_last - StopGenericPublisher());
            // Evaluates to 9999 - 0 + 1 = 10000, and the check below keeps it as an inclusive
            // limit, so row 10000 is still accepted.
            int last = (ResetGenericPublisher() - StopGenericPublisher() + 1);

            // Any row outside 0 to 10000, such as next_last -3 or 20000, falls back to row 0
            // instead of failing.
            if (next < 0 || next > last)
            {

                next = 0;

            }

            // Each row spans four shorts, so row 5 starts at index 20.
            int temp = (next * 4);

            // startcfg is not range-checked here; row 5 with startcfg 2 reads index 22, and values
            // outside 0 to 3 land in a neighbouring row or raise IndexOutOfRangeException at
            // either end of the array.
            return ((short[])m_IssuerCode)[temp + startcfg];

        }

        /// <summary>
        /// Returns the day-indexed string: days 1 to 30 give an entry, day 0 gives the empty
        /// string, and larger days raise IndexOutOfRangeException; ivk does not affect the result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override string TestGenericPublisher(MyFamilyTree.Date param, string ivk)
        {

            return (string)((object[])_StrategyCode)[(int)param.Day];

        }
        /// <summary>
        /// Always yields the empty string, whatever date, size or filter is passed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override string VisitGenericPublisher(MyFamilyTree.Date ident, int size_vis, string filter)
        {

            return string.Empty;

        }
        /// <summary>
        /// Formats the month of a date as one of four month-name styles chosen by vis, returning
        /// the empty string when vis matches none of them.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override string ListGenericPublisher(MyFamilyTree.Date spec, string vis, Telvozo.Authentication.CalendarDateFormatter.ListOrderDispatcher dir)
        {

            // The date is first converted by the base class converter, and its Month is what
            // indexes the chosen array, so the input date's own month field is not used directly.
            Telvozo.MyFamilyTree.UIDate date_italian = ((global::MyFamilyTree.Messages.CalendarConverterBase)this).UpdateGenericPublisher(spec);
            Telvozo.Authentication.CalendarNameTables names = FillGenericPublisher();

            // C# string == compares by value, ordinal and case-sensitive, so vis must match a
            // looked-up key exactly; the branches are tried in order and the first match wins.
            if ((string)vis == (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25446))
            {

                // Month arrays hold an empty entry at index 0 and names at 1 to 12; a converted
                // month outside 0 to 12 raises IndexOutOfRangeException.
                return (string)((object[])names.CountParam())[(int)date_italian.Month];

            }
            else if ((string)vis == (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25452))
            {

                return (string)((object[])names.OrderBridge())[(int)date_italian.Month];

            }
            else if ((string)vis == (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25460))
            {

                // The abbreviated and full month arrays are built from the same lookup keys in the
                // static constructor, so this branch and the next return identical text.
                return (string)((object[])names.GetAbbreviatedMonthNames())[(int)date_italian.Month];

            }
            else if ((string)vis == (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25470))
            {

                return (string)((object[])names.GetMonthNames())[(int)date_italian.Month];

            }
            else
            {

                // Reached for any unrecognised vis, including null.
                return string.Empty;

            }

        }



        /// <summary>
        /// Runs once, before the first use of the class, and fills every static field; if any step
        /// throws, the runtime wraps the error in TypeInitializationException and the type stays
        /// unusable for the rest of the process.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static ChineseLunisolarCalendarRules()
        {

            // Called before any table is built, so anything it throws prevents every field below
            // from being set.
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();

            // One shared instance describes this calendar; GetCalendarDefinition hands out this
            // same object on every call.
            global::MyFamilyTree.Messages.CalendarDefinition e = new global::MyFamilyTree.Messages.CalendarDefinition();
            // Months are numbered from 1, with 12 months in an ordinary year, 13 in a leap year,
            // and 12 of them carrying names.
            e.Abbreviation = (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(26990);
            e.SetFirstMonthOfYear(1);
            e.SetFirstDayOfWeek(1);
            e.SetDaysInWeek(7);
            e.SetMonthsInYear(12);
            e.SetMonthsInLeapYear(13);
            e.SetNamedMonthsInYear(12);

            m_AdapterCode = e;

            Telvozo.Authentication.CalendarNameTables c = new Telvozo.Authentication.CalendarNameTables();
            // Seven day names, matching the seven days per week set above.
            c.SetDayNames(new string[]
            { 
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(26226),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(26236),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(26246),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(26256),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(26266),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(26276),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(26286) 
            });
            // Seven abbreviated day names, one for each day of the week.
            c.SetAbbreviatedDayNames(new string[]
            {
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(26296),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(26304),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(26312),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(26320),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(26328),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(26336),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(26344) 
            });
            // Thirteen entries: an empty slot at index 0 so that month numbers 1 to 12 index their
            // names directly.
            c.SetMonthNames(new string[]
            {
                string.Empty,
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25620),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25628),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25636),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25644),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25652),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25660),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25668),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25676),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25684),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25692),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(26352),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(26360)
            });
            // Uses the same thirteen lookup keys as the full month names, so both arrays hold the
            // same strings.
            c.SetAbbreviatedMonthNames(new string[]
            {
                string.Empty,
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25620),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25628),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25636),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25644),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25652),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25660),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25668),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25676),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25684),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25692),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(26352),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(26360)
            });
            // This thirteen-entry array and the one passed to ComputeParam use identical keys, so
            // they hold the same strings, again with index 0 empty.
            c.SetupBridge(new string[]
            { 
                string.Empty,
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25720),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25726),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25732),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25738),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25744),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25750),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25756),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25762),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25768),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25774),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(26368),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(26374)
            });
            c.ComputeParam(new string[]
            { 
                string.Empty,
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25720),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25726),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25732),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25738),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25744),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25750),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25756),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25762),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25768),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25774),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(26368),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(26374)
            });
            // Exactly two era names are stored.
            c.SetEraNames(new string[]{ (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(24258), (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(24268) });

            // Published only after all name arrays are set, so the object is complete before any
            // accessor can return it.
            filterCode = c;

            // Eleven entries, returned by ViewGenericPublisher; the thirteen-entry m_ParameterCode
            // below is returned by AssetGenericPublisher.
            _ItemCode = new string[]{ string.Empty, (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25848), (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25854), (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25860), (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25866), (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25872), (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25878), (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25884), (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25890), (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25896), (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25902) };
            m_ParameterCode = new string[]{ string.Empty, (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25908), (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25914), (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25920), (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25926), (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25932), (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25938), (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25944), (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25950), (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25956), (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25962), (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25968), (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25974) }; 
            // Thirty-one entries so that day numbers 1 to 30 index their strings directly; the two
            // keys in the middle break the otherwise ascending key order but still sit at
            // positions 11 and 12.
            _StrategyCode = new string[]
            {
                string.Empty,
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25980),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25988),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25996),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(26004),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(26012),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(26020),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(26028),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(26036),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(26044),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(26052),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25780),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(25788),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(26060),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(26068),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(26076),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(26084),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(26092),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(26100),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(26108),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(26116),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(26124),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(26132),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(26140),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(26148),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(26156),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(26164),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(26172),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(26180),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(26188),
                (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(26196) 
            };
            // Keys are compared as exact double values, so only lookups with exactly
            // double.MinValue or -963099 find an entry.
            m_ImporterCode = new Dictionary<double, int>()
            { 
                {double.MinValue, 2637},
                {-963099, 2637} 
            };
            // Pairs with m_ImporterCode key by key: double.MinValue maps to 0 here and 2637 there,
            // -963099 to 1 here and 2637 there.
            authenticationCode = new Dictionary<double, int>()
            { 
                {double.MinValue, 0},
                {-963099, 1} 
            };
            // Loaded last, so a missing or unreadable resource fails type initialization only
            // after all other tables have been built.
            m_IssuerCode = ChineseLunisolarCalendarRules.PushBridge();

        }

    }
}
