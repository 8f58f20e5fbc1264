/*
 * Converts between day numbers and dates in a calendar whose months 1–3 have 30 days, month 4 has
 * 4 days, month 5 has 7 days only in leap years, and months 6–14 have 30 days. It also supplies
 * the name tables used to display those dates. Each year's start comes from a Julian helper
 * converter (years before 1700) or a Gregorian one, and the second half of the year is counted
 * back from the next year's start. Whether a year is leap therefore depends only on the gap
 * between consecutive year starts. The static constructor builds the shared definition and name
 * tables once, and EnableGenericPublisher can later replace the table that every instance reads.
 */
namespace MyFamilyTree.Exceptions
{
    using MyFamilyTree.Messages;
    using System.Globalization;
    using Telvozo.Authentication;
    using Telvozo.Stubs;
    using Telvozo.MyFamilyTree;
    using System.Runtime.CompilerServices;
    using MyFamilyTree.Properties;
    using Telvozo.MyFamilyTreeLocalization;
    using MyFamilyTree.Classes;
    using MyFamilyTree.Workers;
    using System;

    /// <summary>
    /// Defines the <see cref="IcelandicCalendarConverter" />
    /// </summary>
    internal class IcelandicCalendarConverter : CalendarConverterBase
    {
        /// <summary>
        /// Defines the m_InterpreterCode
        /// </summary>
        private static readonly CalendarDefinition m_InterpreterCode;

        /// <summary>
        /// Defines the m_InfoCode
        /// </summary>
        private static readonly CalendarNameTables m_InfoCode;

        /// <summary>
        /// Defines the _IdentifierCode
        /// </summary>
        private static CalendarNameTables _IdentifierCode;

        /// <summary>
        /// Defines the m_ServerCode
        /// </summary>
        private static CalendarConverterBase m_ServerCode;

        /// <summary>
        /// Defines the _DatabaseCode
        /// </summary>
        private static CalendarConverterBase _DatabaseCode;

        /// <summary>
        /// Initializes static members of the <see cref="IcelandicCalendarConverter"/> class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static IcelandicCalendarConverter()
        {
            // The same ContextPublisherStub call that each instance constructor makes runs first,
            // before the definition or any table is built.
            IcelandicCalendarConverter.CloneSupportedParameter();

            // The definition set below agrees with GetDaysInMonth: 13 months in an ordinary year
            // (month 5 has 0 days) and 14 in a leap year, with 7 days per week to match the
            // 7-entry day name arrays.
            CalendarDefinition interpreter = new CalendarDefinition();
            // The abbreviation text comes from the string table through ChangeSupportedParameter;
            // the integer is only the lookup key.
            IcelandicCalendarConverter.EnableSupportedParameter(interpreter, IcelandicCalendarConverter.ChangeSupportedParameter(28452));
            IcelandicCalendarConverter.RestartSupportedParameter(interpreter, 109);
            IcelandicCalendarConverter.AwakeSupportedParameter(interpreter, 1);
            IcelandicCalendarConverter.MoveSupportedParameter(interpreter, 1);
            IcelandicCalendarConverter.ListSupportedParameter(interpreter, 7);
            // Ordinary years count 13 months because month 5 is absent; the leap count and the
            // named-month count are both 14, the highest month number the name arrays index.
            IcelandicCalendarConverter.DestroySupportedParameter(interpreter, 13);
            IcelandicCalendarConverter.PopSupportedParameter(interpreter, 14);
            IcelandicCalendarConverter.ExcludeSupportedParameter(interpreter, 14);
            m_InterpreterCode = interpreter;

            // m_InfoCode keeps this table as it is built here. EnableGenericPublisher reads from
            // it again each time it runs, so it must not be replaced or altered later.
            CalendarNameTables publisher = new CalendarNameTables();
            // Seven day names, one per day of the week, matching the 7 days set on the definition;
            // the abbreviated day names follow in the same order.
            IcelandicCalendarConverter.AddSupportedParameter(publisher, new string[]
            {
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(28460),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(28484),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(28506),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(28532),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(28560),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(28586),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(28610)
            });
            IcelandicCalendarConverter.InterruptSupportedParameter(publisher, new string[]
            {
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(28636),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(28648),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(28660),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(28672),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(28684),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(28696),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(28708)
            });
            // The month names have 15 entries, with index 0 as a placeholder, so
            // ListGenericPublisher can index by month number 1–14 directly. The abbreviated list
            // that follows uses exactly the same keys.
            IcelandicCalendarConverter.CallSupportedParameter(publisher, new string[]
            {
                string.Empty,
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(28720),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(28734),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(28752),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(28776),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(28798),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(28820),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(28840),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(28864),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(28892),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(28916),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(28928),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(28948),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(28962),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(28972)
            });
            IcelandicCalendarConverter.CompareSupportedParameter(publisher, new string[]
            {
                string.Empty,
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(28720),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(28734),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(28752),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(28776),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(28798),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(28820),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(28840),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(28864),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(28892),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(28916),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(28928),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(28948),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(28962),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(28972)
            });
            // A further month-indexed table with the same 15-entry layout, stored through
            // SetupBridge. ListGenericPublisher reads it back through OrderBridge, and entries 4
            // and 5 reuse the keys of the month-name lists.
            IcelandicCalendarConverter.CustomizeSupportedParameter(publisher, new string[]
            {
                string.Empty,
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(28996),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(29004),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(29012),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(28776),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(28798),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(29020),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(29028),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(29036),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(29044),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(29052),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(29060),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(29068),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(29076),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(29084)
            });
            // Another 15-entry month-indexed table, stored through ComputeParam and read back by
            // ListGenericPublisher through CountParam. Its last three entries share keys with the
            // previous table.
            IcelandicCalendarConverter.ViewSupportedParameter(publisher, new string[]
            {
                string.Empty,
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(29092),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(29098),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(29104),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(28776),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(28798),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(29110),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(29116),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(29122),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(29128),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(29134),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(29140),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(29068),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(29076),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(29084)
            });
            // Two era names taken raw from the string table. EnableGenericPublisher uses the same
            // two keys but passes them through localization.
            IcelandicCalendarConverter.CalcSupportedParameter(publisher, new string[]
            {
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(28436),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(28444)
            });
            IcelandicCalendarConverter.OrderSupportedParameter(publisher, new string[]
            {
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(24258),
                (string)IcelandicCalendarConverter.ChangeSupportedParameter(24268)
            });
            // Both fields start out pointing at the same table. Readers use _IdentifierCode, which
            // EnableGenericPublisher may swap, while m_InfoCode stays the source for that swap.
            m_InfoCode = publisher;
            _IdentifierCode = m_InfoCode;
            // m_ServerCode and _DatabaseCode are the two helper calendars used by CloneBridge and
            // GetDateOfDayNumber.
            m_ServerCode = new JulianCalendarConverter();
            _DatabaseCode = new GregorianCalendarConverter();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IcelandicCalendarConverter"/> class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IcelandicCalendarConverter()
        {
            // Each instance makes the same ContextPublisherStub call as the static constructor.
            // All state lives in static fields, so the constructor sets nothing else.
            IcelandicCalendarConverter.CloneSupportedParameter();
        }

        /// <summary>
        /// The GetCalendarDefinition
        /// </summary>
        /// <returns>The <see cref="CalendarDefinition"/></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        override internal CalendarDefinition GetCalendarDefinition()
        {
            // Every instance returns the one static definition built in the static constructor.
            return m_InterpreterCode;
        }

        /// <summary>
        /// The FillGenericPublisher
        /// </summary>
        /// <returns>The <see cref="CalendarNameTables"/></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        override internal CalendarNameTables FillGenericPublisher()
        {
            // Returns whichever table EnableGenericPublisher installed last, or the
            // static-constructor table if it has never run.
            return _IdentifierCode;
        }

        /// <summary>
        /// The RemoveGenericPublisher
        /// </summary>
        /// <returns>The <see cref="CalendarNameTables"/></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        override internal CalendarNameTables RemoveGenericPublisher()
        {
            // Returns the same shared table as FillGenericPublisher.
            return _IdentifierCode;
        }

        /// <summary>
        /// The IsLeapYear
        /// </summary>
        /// <param name="def">The def<see cref="double"/></param>
        /// <returns>The <see cref="bool"/></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        override internal bool IsLeapYear(double def)
        {
            // A year is ordinary only when the next year starts exactly 364 days later: 12 × 30 +
            // 4. Any other gap counts as leap. For example, starts of 1000 and 1364 give false,
            // while 1000 and 1371 give true.
            return !(this.CloneBridge(def + 1.0) - this.CloneBridge(def) == 364.0);
        }

        /// <summary>
        /// The GetMonthsInYear
        /// </summary>
        /// <param name="spec_count">The spec_count<see cref="int"/></param>
        /// <returns>The <see cref="int"/></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        override internal int GetMonthsInYear(int spec_count)
        {
            // Leap status is found through IsLeapYear on this instance. A non-leap year takes
            // PublishBroadcaster's count and a leap year takes SearchBroadcaster's.
            if (!IcelandicCalendarConverter.InvokeSupportedAttribute(this, spec_count))
            {
                return this.PublishBroadcaster();
            }

            return this.SearchBroadcaster();
        }

        /// <summary>
        /// The GetDaysInMonth
        /// </summary>
        /// <param name="task_max">The task_max<see cref="int"/></param>
        /// <param name="pol_end">The pol_end<see cref="int"/></param>
        /// <param name="isconsumer">The isconsumer<see cref="bool"/></param>
        /// <returns>The <see cref="int"/></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        override internal int GetDaysInMonth(int task_max, int pol_end, bool isconsumer)
        {
            // Month 4 is the short month that GetDayNumber places at days 90–93 after the year
            // start.
            if (pol_end == 4)
            {
                return 4;
            }

            // Every month other than 4 and 5 gets 30 days, including out-of-range numbers such as
            // 0 or 15.
            if (pol_end != 5)
            {
                return 30;
            }

            // Month 5 exists only in leap years, where its 7 days make the year 371 days long. In
            // other years it has 0 days.
            if (IcelandicCalendarConverter.InvokeSupportedAttribute(this, task_max))
            {
                return 7;
            }

            return 0;
        }

        /// <summary>
        /// The GetDayNumber
        /// </summary>
        /// <param name="info">The info<see cref="Date"/></param>
        /// <returns>The <see cref="double"/></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        override internal double GetDayNumber(Telvozo.MyFamilyTree.Date info)
        {
            // secondHalfStart is the next year's start minus 180. With the further minus 90 below,
            // month 6 day 1 falls 270 days before the next year's start, and month 14 day 30 falls
            // on the day just before it.
            double secondHalfStart = this.DisableBridge(info.Year);
            double yearStart = this.CloneBridge(info.Year);
            double offset = 0.0;

            // Month 1 day 1 maps to yearStart itself. For example, with yearStart 1000, month 3
            // day 30 gives 1000 + 60 − 1 + 30 = 1089.
            if (info.Month >= 1.0 && info.Month <= 3.0)
            {
                offset = yearStart + (info.Month - 1.0) * 30.0 - 1.0;
            }
            else if (info.Month >= 6.0 && info.Month <= 14.0)
            {
                // Example: next year starts at 1364, so secondHalfStart is 1184, and month 6 day 1
                // gives 1184 − 90 + 0 − 1 + 1 = 1094, which is yearStart + 94. If the next year
                // starts at 1371 instead, this gives 1101, leaving room for month 5's 7 days.
                offset = secondHalfStart - 90.0 + (info.Month - 6.0) * 30.0 - 1.0;
            }
            else if (info.Month == 4.0)
            {
                // Month 4 day 1 lands at yearStart + 90 (1090 in the example), the day after month
                // 3 ends.
                offset = yearStart + 90.0 - 1.0;
            }
            else if (info.Month == 5.0)
            {
                // Month 5 day 1 lands at yearStart + 94, the same day on which month 6 begins in
                // an ordinary year.
                offset = yearStart + 94.0 - 1.0;
            }

            // A month matching none of the branches, such as 0, 15 or 3.5, leaves offset at 0, so
            // the result is just the day value.
            return offset + info.Day;
        }

        /// <summary>
        /// The GetDateOfDayNumber
        /// </summary>
        /// <param name="first">The first<see cref="double"/></param>
        /// <returns>The <see cref="Date"/></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        override internal Telvozo.MyFamilyTree.Date GetDateOfDayNumber(double first)
        {
            // The year number is estimated first, then checked against this calendar's real year
            // start, and finally the day is split into month and day.
            double year;
            // Day numbers below 620548 get their year from the Julian helper, and later ones from
            // the Gregorian helper. The helper's year number is then used as this calendar's year
            // number.
            if (first < 620548.0)
            {
                year = IcelandicCalendarConverter.CountSupportedAttribute(IcelandicCalendarConverter.m_ServerCode, first);
            }
            else
            {
                year = IcelandicCalendarConverter.CountSupportedAttribute(IcelandicCalendarConverter._DatabaseCode, first);
            }

            // Each year here starts in the helper calendar's fourth month, so days earlier in the
            // helper's year belong to the previous year. Only one step back is taken.
            if (!(first >= this.CloneBridge(year)))
            {
                year = year - 1.0;
            }

            double yearStart = this.CloneBridge(year);
            // This is the same month 6 day 1 that GetDayNumber produces: 1094 in the example with
            // year starts 1000 and 1364.
            double secondHalfStart = this.DisableBridge(year) - 90.0;
            double shortMonthStart = yearStart + 90.0;
            double month = 0.0;
            double day = 0.0;

            // Example: year starts 1000 and 1364, first = 1150, secondHalfStart = 1094. Then
            // floor(56 / 30) = 1 gives month 1 + 1 + 5 = 7, and 56 mod 30 + 1 = 27 gives day 27.
            // GetDayNumber maps month 7 day 27 back to 1150.
            if (first >= secondHalfStart)
            {
                month = IcelandicCalendarConverter.RegisterSupportedAttribute((first - secondHalfStart) / 30.0) + 1.0 + 5.0;
                day = IcelandicCalendarConverter.RevertSupportedAttribute(first - secondHalfStart, 30.0) + 1.0;
            }
            else if (first < shortMonthStart)
            {
                // Example: first = 1061 with yearStart 1000 gives floor(61 / 30) + 1 = month 3 and
                // 61 mod 30 + 1 = day 2, matching 1000 + 60 − 1 + 2 = 1061.
                month = IcelandicCalendarConverter.RegisterSupportedAttribute((first - yearStart) / 30.0) + 1.0;
                day = IcelandicCalendarConverter.RevertSupportedAttribute(first - yearStart, 30.0) + 1.0;
            }
            else if (first < shortMonthStart + 4.0)
            {
                // Days 1090–1093 in the example become month 4, days 1–4.
                month = 4.0;
                day = first - shortMonthStart + 1.0;
            }
            else if (first < shortMonthStart + 4.0 + 7.0)
            {
                // Only reachable in a leap year. In an ordinary year secondHalfStart equals
                // yearStart + 94, so the first branch has already taken these days. In a leap
                // year, days 1094–1100 become month 5, days 1–7.
                month = 5.0;
                day = first - shortMonthStart - 4.0 + 1.0;
            }

            // If no branch matched, month and day are still 0 in the returned date.
            return new Telvozo.MyFamilyTree.Date(year, month, day, default(int?), default(bool?), default(bool?));
        }

        /// <summary>
        /// The CloneBridge
        /// </summary>
        /// <param name="asset">The asset<see cref="double"/></param>
        /// <returns>The <see cref="double"/></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private double CloneBridge(double asset)
        {
            // Years before 1700 use the Julian helper's day number for day 9 of month 4, and later
            // years use the Gregorian helper's for day 19 of month 4. RunBroadcaster's result,
            // with 4, is taken as the year's first day number. IsLeapYear, GetDayNumber,
            // GetDateOfDayNumber and DisableBridge all rest on it.
            if (asset < 1700.0)
            {
                double julian = IcelandicCalendarConverter.AssetSupportedParameter(IcelandicCalendarConverter.m_ServerCode, new Telvozo.MyFamilyTree.Date(asset, 4.0, 9.0, default(int?), default(bool?), default(bool?)));
                return this.RunBroadcaster(4, julian);
            }

            double gregorian = IcelandicCalendarConverter.AssetSupportedParameter(IcelandicCalendarConverter._DatabaseCode, new Telvozo.MyFamilyTree.Date(asset, 4.0, 19.0, default(int?), default(bool?), default(bool?)));
            return this.RunBroadcaster(4, gregorian);
        }

        /// <summary>
        /// The DisableBridge
        /// </summary>
        /// <param name="config">The config<see cref="double"/></param>
        /// <returns>The <see cref="double"/></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private double DisableBridge(double config)
        {
            // This is the next year's start minus 180. GetDayNumber and
            // GetDateOfDayNumber both subtract another 90 from it to find month 6.
            return this.CloneBridge(config + 1.0) - 180.0;
        }

        /// <summary>
        /// The ListGenericPublisher
        /// </summary>
        /// <param name="init">The init<see cref="Date"/></param>
        /// <param name="selection">The selection<see cref="string"/></param>
        /// <param name="proc">The proc<see cref="Telvozo.Authentication.CalendarDateFormatter.ListOrderDispatcher"/></param>
        /// <returns>The <see cref="string"/></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        override internal string ListGenericPublisher(Telvozo.MyFamilyTree.Date init, string selection, Telvozo.Authentication.CalendarDateFormatter.ListOrderDispatcher proc)
        {
            // The date is converted to a UIDate through UpdateGenericPublisher, and that UIDate's
            // Month indexes whichever table is selected below.
            UIDate uiDate = IcelandicCalendarConverter.PrepareSupportedParameter(this, init);

            // selection is compared by value against four keys from the string table, and the
            // first match wins. All four tables come from the current shared table through
            // FillGenericPublisher.
            if (IcelandicCalendarConverter.DefineSupportedParameter(selection, IcelandicCalendarConverter.ChangeSupportedParameter(25446)))
            {
                // Month is cast to int, which truncates any fraction. Month 0 lands on the
                // placeholder entry at index 0.
                return (string)((object[])IcelandicCalendarConverter.PatchSupportedParameter(IcelandicCalendarConverter.DeleteSupportedParameter(this)))[(int)uiDate.Month];
            }

            if (IcelandicCalendarConverter.DefineSupportedParameter(selection, IcelandicCalendarConverter.ChangeSupportedParameter(25452)))
            {
                return (string)((object[])IcelandicCalendarConverter.StopSupportedParameter(IcelandicCalendarConverter.DeleteSupportedParameter(this)))[(int)uiDate.Month];
            }

            if (IcelandicCalendarConverter.DefineSupportedParameter(selection, IcelandicCalendarConverter.ChangeSupportedParameter(25460)))
            {
                return (string)((object[])IcelandicCalendarConverter.ConcatSupportedParameter(IcelandicCalendarConverter.DeleteSupportedParameter(this)))[(int)uiDate.Month];
            }

            if (IcelandicCalendarConverter.DefineSupportedParameter(selection, IcelandicCalendarConverter.ChangeSupportedParameter(25470)))
            {
                return (string)((object[])IcelandicCalendarConverter.PostSupportedParameter(IcelandicCalendarConverter.DeleteSupportedParameter(this)))[(int)uiDate.Month];
            }

            // A selection matching none of the four keys gives an empty string.
            return string.Empty;
        }

        /// <summary>
        /// The EnableGenericPublisher
        /// </summary>
        /// <param name="init">The init<see cref="CultureInfo"/></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        override internal void EnableGenericPublisher(CultureInfo init)
        {
            // A fresh table is filled, so the table in m_InfoCode stays untouched for later calls.
            var bool_Constant = new Telvozo.Authentication.CalendarNameTables();
            // Each getter on m_InfoCode is paired with its matching setter: abbreviated month
            // names, month names, abbreviated and full day names, and the two tables set through
            // SetupBridge and ComputeParam.
            IcelandicCalendarConverter.CompareSupportedParameter(bool_Constant, IcelandicCalendarConverter.ConcatSupportedParameter(IcelandicCalendarConverter.m_InfoCode));
            IcelandicCalendarConverter.CallSupportedParameter(bool_Constant, IcelandicCalendarConverter.PostSupportedParameter(IcelandicCalendarConverter.m_InfoCode));
            IcelandicCalendarConverter.InterruptSupportedParameter(bool_Constant, IcelandicCalendarConverter.CreateSupportedParameter(IcelandicCalendarConverter.m_InfoCode));
            IcelandicCalendarConverter.AddSupportedParameter(bool_Constant, IcelandicCalendarConverter.PublishSupportedParameter(IcelandicCalendarConverter.m_InfoCode));
            IcelandicCalendarConverter.CustomizeSupportedParameter(bool_Constant, IcelandicCalendarConverter.StopSupportedParameter(IcelandicCalendarConverter.m_InfoCode));
            IcelandicCalendarConverter.ViewSupportedParameter(bool_Constant, IcelandicCalendarConverter.PatchSupportedParameter(IcelandicCalendarConverter.m_InfoCode));
            // Unlike the other tables, the era names are rebuilt here from their keys through
            // LocalizationManager.GetStringWithFallBack instead of being taken from m_InfoCode.
            IcelandicCalendarConverter.CalcSupportedParameter(bool_Constant, new string[]{((string)IcelandicCalendarConverter.InsertSupportedParameter(IcelandicCalendarConverter.ChangeSupportedParameter(28436))), ((string)IcelandicCalendarConverter.InsertSupportedParameter(IcelandicCalendarConverter.ChangeSupportedParameter(28444)))});
            IcelandicCalendarConverter.OrderSupportedParameter(bool_Constant, new string[]{((string)IcelandicCalendarConverter.InsertSupportedParameter(IcelandicCalendarConverter.ChangeSupportedParameter(24258))), ((string)IcelandicCalendarConverter.InsertSupportedParameter(IcelandicCalendarConverter.ChangeSupportedParameter(24268)))});
            // The field is static, so after this single reference assignment, FillGenericPublisher
            // and RemoveGenericPublisher on every instance return the new table.
            IcelandicCalendarConverter._IdentifierCode = bool_Constant;
        }

        /// <summary>
        /// The CompareGenericPublisher
        /// </summary>
        /// <param name="first">The first<see cref="double"/></param>
        /// <param name="token">The token<see cref="double"/></param>
        /// <returns>The <see cref="double"/></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        override internal double CompareGenericPublisher(double first, double token)
        {
            // The day number is first turned into a date of this calendar so that its month can be
            // checked.
            var cyfrovoj_info = IcelandicCalendarConverter.CancelSupportedParameter(this, first);
            // Only a date in month 5 whose target year token is not leap is handled here; every
            // other case goes to the base implementation.
            if (cyfrovoj_info.Month != 5.0 || IcelandicCalendarConverter.InvokeSupportedAttribute(this, token))
            {
                return base.CompareGenericPublisher(first, token);
            }

            // Month 5 has 0 days in a non-leap year, so the result is the day number of month 6
            // day 1 in year token. In the example with year starts 1000 and 1364, that is 1094.
            return IcelandicCalendarConverter.AssetSupportedParameter(this, new Telvozo.MyFamilyTree.Date(token, 6.0, 1.0, default(int?), default(bool?), default(bool?)));
        }

        /// <summary>
        /// The InvokeSupportedAttribute
        /// </summary>
        /// <param name="a">The a<see cref="object"/></param>
        /// <param name="asset">The asset<see cref="double"/></param>
        /// <returns>The <see cref="bool"/></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool InvokeSupportedAttribute(object a, double asset)
        {
            // The cast and virtual call make the converter's own IsLeapYear override run. An
            // argument that is not a CalendarConverterBase throws InvalidCastException.
            return ((CalendarConverterBase)a).IsLeapYear(asset);
        }

        /// <summary>
        /// The CountSupportedAttribute
        /// </summary>
        /// <param name="a">The a<see cref="object"/></param>
        /// <param name="item">The item<see cref="double"/></param>
        /// <returns>The <see cref="double"/></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double CountSupportedAttribute(object a, double item)
        {
            // In this file it is used only with the Julian and Gregorian helpers, to estimate a
            // year from a day number.
            return ((CalendarConverterBase)a).GetYearOfDayNumber(item);
        }

        /// <summary>
        /// The RegisterSupportedAttribute
        /// </summary>
        /// <param name="a">The a<see cref="double"/></param>
        /// <returns>The <see cref="double"/></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double RegisterSupportedAttribute(double a)
        {
            // Math.Floor rounds toward negative infinity, so 1.9 gives 1 and −0.5 gives −1. Month
            // numbers here are derived from it.
            return Math.Floor(a);
        }

        /// <summary>
        /// The RevertSupportedAttribute
        /// </summary>
        /// <param name="ident">The ident<see cref="double"/></param>
        /// <param name="connection">The connection<see cref="double"/></param>
        /// <returns>The <see cref="double"/></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double RevertSupportedAttribute(double ident, double connection)
        {
            // GetDateOfDayNumber uses the result of CalendarMath.Modulo with 30 to find the day
            // within a 30-day month.
            return CalendarMath.Modulo(ident, connection);
        }

        /// <summary>
        /// The AssetSupportedParameter
        /// </summary>
        /// <param name="a">The a<see cref="object"/></param>
        /// <param name="first">The first<see cref="Date"/></param>
        /// <returns>The <see cref="double"/></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double AssetSupportedParameter(object a, Telvozo.MyFamilyTree.Date first)
        {
            // Called with the helper converters in CloneBridge and with this converter in
            // CompareGenericPublisher, so the virtual GetDayNumber of each one runs.
            return ((CalendarConverterBase)a).GetDayNumber(first);
        }

        /// <summary>
        /// The PrepareSupportedParameter
        /// </summary>
        /// <param name="a">The a<see cref="object"/></param>
        /// <param name="reference">The reference<see cref="Date"/></param>
        /// <returns>The <see cref="UIDate"/></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static UIDate PrepareSupportedParameter(object a, Telvozo.MyFamilyTree.Date reference)
        {
            // UpdateGenericPublisher turns a date into the UIDate whose Month ListGenericPublisher
            // uses as an index.
            return ((CalendarConverterBase)a).UpdateGenericPublisher(reference);
        }

        /// <summary>
        /// The ChangeSupportedParameter
        /// </summary>
        /// <param name="info_Y">The info_Y<see cref="int"/></param>
        /// <returns>The <see cref="object"/></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChangeSupportedParameter(int info_Y)
        {
            // Looks up a value by integer key. Every caller in this file either casts the result
            // to string or compares it as one.
            return CustomerCustomer.DeleteGenericInitializer(info_Y);
        }

        /// <summary>
        /// The DefineSupportedParameter
        /// </summary>
        /// <param name="a">The a<see cref="object"/></param>
        /// <param name="b">The b<see cref="object"/></param>
        /// <returns>The <see cref="bool"/></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DefineSupportedParameter(object a, object b)
        {
            // Both sides are cast to string, so == compares contents ordinally and two nulls
            // compare equal. A non-string argument throws InvalidCastException.
            return (string)a == (string)b;
        }

        /// <summary>
        /// The DeleteSupportedParameter
        /// </summary>
        /// <param name="a">The a<see cref="object"/></param>
        /// <returns>The <see cref="object"/></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DeleteSupportedParameter(object a)
        {
            // Goes through the virtual FillGenericPublisher, so it returns the shared table
            // currently in _IdentifierCode.
            return ((CalendarConverterBase)a).FillGenericPublisher();
        }

        /// <summary>
        /// The PatchSupportedParameter
        /// </summary>
        /// <param name="a">The a<see cref="object"/></param>
        /// <returns>The <see cref="object"/></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PatchSupportedParameter(object a)
        {
            // Reads the table stored through ComputeParam, which ListGenericPublisher indexes by
            // month.
            return ((CalendarNameTables)a).CountParam();
        }

        /// <summary>
        /// The StopSupportedParameter
        /// </summary>
        /// <param name="a">The a<see cref="object"/></param>
        /// <returns>The <see cref="object"/></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object StopSupportedParameter(object a)
        {
            // Reads the table stored through SetupBridge, which ListGenericPublisher also indexes
            // by month.
            return ((CalendarNameTables)a).OrderBridge();
        }

        /// <summary>
        /// The ConcatSupportedParameter
        /// </summary>
        /// <param name="a">The a<see cref="object"/></param>
        /// <returns>The <see cref="object"/></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatSupportedParameter(object a)
        {
            // Abbreviated month names; the static constructor fills them with the same keys as the
            // full month names.
            return ((CalendarNameTables)a).GetAbbreviatedMonthNames();
        }

        /// <summary>
        /// The PostSupportedParameter
        /// </summary>
        /// <param name="a">The a<see cref="object"/></param>
        /// <returns>The <see cref="object"/></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PostSupportedParameter(object a)
        {
            // Full month names, with the placeholder at index 0 and month numbers 1–14 after it.
            return ((CalendarNameTables)a).GetMonthNames();
        }

        /// <summary>
        /// The CompareSupportedParameter
        /// </summary>
        /// <param name="a">The a<see cref="object"/></param>
        /// <param name="b">The b<see cref="object"/></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CompareSupportedParameter(object a, object b)
        {
            ((CalendarNameTables)a).SetAbbreviatedMonthNames((string[])b);
        }

        /// <summary>
        /// The CallSupportedParameter
        /// </summary>
        /// <param name="a">The a<see cref="object"/></param>
        /// <param name="b">The b<see cref="object"/></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallSupportedParameter(object a, object b)
        {
            ((CalendarNameTables)a).SetMonthNames((string[])b);
        }

        /// <summary>
        /// The CreateSupportedParameter
        /// </summary>
        /// <param name="a">The a<see cref="object"/></param>
        /// <returns>The <see cref="object"/></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateSupportedParameter(object a)
        {
            // Abbreviated day names, copied over by EnableGenericPublisher.
            return ((CalendarNameTables)a).GetAbbreviatedDayNames();
        }

        /// <summary>
        /// The InterruptSupportedParameter
        /// </summary>
        /// <param name="a">The a<see cref="object"/></param>
        /// <param name="b">The b<see cref="object"/></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InterruptSupportedParameter(object a, object b)
        {
            ((CalendarNameTables)a).SetAbbreviatedDayNames((string[])b);
        }

        /// <summary>
        /// The PublishSupportedParameter
        /// </summary>
        /// <param name="a">The a<see cref="object"/></param>
        /// <returns>The <see cref="object"/></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PublishSupportedParameter(object a)
        {
            // Full day names, one per day of the 7-day week.
            return ((CalendarNameTables)a).GetDayNames();
        }

        /// <summary>
        /// The AddSupportedParameter
        /// </summary>
        /// <param name="a">The a<see cref="object"/></param>
        /// <param name="b">The b<see cref="object"/></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddSupportedParameter(object a, object b)
        {
            ((CalendarNameTables)a).SetDayNames((string[])b);
        }

        /// <summary>
        /// The InsertSupportedParameter
        /// </summary>
        /// <param name="a">The a<see cref="object"/></param>
        /// <returns>The <see cref="object"/></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InsertSupportedParameter(object a)
        {
            // Used only for the era names in EnableGenericPublisher. It resolves the raw
            // string-table text through LocalizationManager.
            return LocalizationManager.GetStringWithFallBack((string)a);
        }

        /// <summary>
        /// The CalcSupportedParameter
        /// </summary>
        /// <param name="a">The a<see cref="object"/></param>
        /// <param name="b">The b<see cref="object"/></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CalcSupportedParameter(object a, object b)
        {
            ((CalendarNameTables)a).SetEraNames((string[])b);
        }

        /// <summary>
        /// The OrderSupportedParameter
        /// </summary>
        /// <param name="a">The a<see cref="object"/></param>
        /// <param name="b">The b<see cref="object"/></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void OrderSupportedParameter(object a, object b)
        {
            ((CalendarNameTables)a).SetAbbreviatedEraNames((string[])b);
        }

        /// <summary>
        /// The CancelSupportedParameter
        /// </summary>
        /// <param name="a">The a<see cref="object"/></param>
        /// <param name="ident">The ident<see cref="double"/></param>
        /// <returns>The <see cref="Date"/></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Telvozo.MyFamilyTree.Date CancelSupportedParameter(object a, double ident)
        {
            // Lets CompareGenericPublisher decode a day number through this converter's own
            // GetDateOfDayNumber.
            return ((CalendarConverterBase)a).GetDateOfDayNumber(ident);
        }

        /// <summary>
        /// The CloneSupportedParameter
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloneSupportedParameter()
        {
            // Called first in both the static constructor and the instance constructor.
            ContextPublisherStub.VerifyFailureUtils();
        }

        /// <summary>
        /// The EnableSupportedParameter
        /// </summary>
        /// <param name="a">The a<see cref="object"/></param>
        /// <param name="b">The b<see cref="object"/></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void EnableSupportedParameter(object a, object b)
        {
            ((CalendarDefinition)a).Abbreviation = (string)b;
        }

        /// <summary>
        /// The RestartSupportedParameter
        /// </summary>
        /// <param name="a">The a<see cref="object"/></param>
        /// <param name="max_ident">The max_ident<see cref="int"/></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RestartSupportedParameter(object a, int max_ident)
        {
            ((CalendarDefinition)a).SetEpoch(max_ident);
        }

        /// <summary>
        /// The AwakeSupportedParameter
        /// </summary>
        /// <param name="a">The a<see cref="object"/></param>
        /// <param name="previousinfo">The previousinfo<see cref="int"/></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AwakeSupportedParameter(object a, int previousinfo)
        {
            ((CalendarDefinition)a).SetFirstMonthOfYear(previousinfo);
        }

        /// <summary>
        /// The MoveSupportedParameter
        /// </summary>
        /// <param name="a">The a<see cref="object"/></param>
        /// <param name="itemID">The itemID<see cref="int"/></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MoveSupportedParameter(object a, int itemID)
        {
            ((CalendarDefinition)a).SetFirstDayOfWeek(itemID);
        }

        /// <summary>
        /// The ListSupportedParameter
        /// </summary>
        /// <param name="a">The a<see cref="object"/></param>
        /// <param name="speclength">The speclength<see cref="int"/></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ListSupportedParameter(object a, int speclength)
        {
            ((CalendarDefinition)a).SetDaysInWeek(speclength);
        }

        /// <summary>
        /// The DestroySupportedParameter
        /// </summary>
        /// <param name="a">The a<see cref="object"/></param>
        /// <param name="info_Ptr">The info_Ptr<see cref="int"/></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DestroySupportedParameter(object a, int info_Ptr)
        {
            ((CalendarDefinition)a).SetMonthsInYear(info_Ptr);
        }

        /// <summary>
        /// The PopSupportedParameter
        /// </summary>
        /// <param name="a">The a<see cref="object"/></param>
        /// <param name="count">The count<see cref="int"/></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PopSupportedParameter(object a, int count)
        {
            ((CalendarDefinition)a).SetMonthsInLeapYear(count);
        }

        /// <summary>
        /// The ExcludeSupportedParameter
        /// </summary>
        /// <param name="a">The a<see cref="object"/></param>
        /// <param name="previousinfo">The previousinfo<see cref="int"/></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ExcludeSupportedParameter(object a, int previousinfo)
        {
            ((CalendarDefinition)a).SetNamedMonthsInYear(previousinfo);
        }

        /// <summary>
        /// The CustomizeSupportedParameter
        /// </summary>
        /// <param name="a">The a<see cref="object"/></param>
        /// <param name="b">The b<see cref="object"/></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CustomizeSupportedParameter(object a, object b)
        {
            ((CalendarNameTables)a).SetupBridge((string[])b);
        }

        /// <summary>
        /// The ViewSupportedParameter
        /// </summary>
        /// <param name="a">The a<see cref="object"/></param>
        /// <param name="b">The b<see cref="object"/></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ViewSupportedParameter(object a, object b)
        {
            ((CalendarNameTables)a).ComputeParam((string[])b);
        }
    }
}
