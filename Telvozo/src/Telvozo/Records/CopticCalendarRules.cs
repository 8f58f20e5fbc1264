/*
 * Supplies the rules of a thirteen-month calendar to the converter base class: month lengths, leap
 * years, and conversion between dates and a running day number. The static constructor builds the
 * definition and two name tables once, and every instance returns those same shared objects.
 * GetDateOfDayNumber finds the month and day by calling GetDayNumber.
 */
namespace Telvozo.Records
{
    using Telvozo.Authentication;
	using Telvozo.MyFamilyTree;
	using Telvozo.Stubs;
    using global::MyFamilyTree.Messages;
    using global::MyFamilyTree.Workers;

    class CopticCalendarRules : CalendarConverterBase
    {
        static readonly CalendarDefinition calendarInfo;
		static readonly CalendarNameTables nameSet;
        static readonly CalendarNameTables alternateNameSet;

        static CopticCalendarRules()
        {
            ContextPublisherStub.VerifyFailureUtils();

            CalendarDefinition info = new CalendarDefinition();
            info.Abbreviation = Text(44854);
            info.SetEpoch(103605);
            info.SetFirstMonthOfYear(1);
            info.SetFirstDayOfWeek(6);
            info.SetDaysInWeek(7);
            // Common and leap years both have 13 months, so a leap year changes only the length of
            // month 13.
            info.SetMonthsInYear(13);
            info.SetMonthsInLeapYear(13);
            info.SetNamedMonthsInYear(13);
            calendarInfo = info;

            CalendarNameTables names = new CalendarNameTables();
            // The seven names match SetDaysInWeek(7), and the same ids also fill the abbreviated
            // list.
            names.SetDayNames(new string[] { Text(44862), Text(44880), Text(44896), Text(44912), Text(44930), Text(44942), Text(44956) });
            names.SetAbbreviatedDayNames(new string[] { Text(44862), Text(44880), Text(44896), Text(44912), Text(44930), Text(44942), Text(44956) });
            // Index 0 is left empty so that month numbers 1 to 13 index the array directly, which
            // gives 14 entries.
            names.SetMonthNames(new string[] { string.Empty, Text(44976), Text(44990), Text(45004), Text(45018), Text(45032), Text(45044), Text(45056), Text(45078), Text(45098), Text(45114), Text(45128), Text(45140), Text(45156) });
            names.SetAbbreviatedMonthNames(new string[] { string.Empty, Text(44976), Text(44990), Text(45004), Text(45018), Text(45032), Text(45044), Text(45056), Text(45078), Text(45098), Text(45114), Text(45128), Text(45140), Text(45156) });
            names.SetEraNames(new string[] { Text(24258), Text(24268) });
            nameSet = names;

            // This second table has its own text ids but the same layout and era names.
            // RemoveGenericPublisher returns it, and FillGenericPublisher returns the first table.
            names = new CalendarNameTables();
            names.SetDayNames(new string[] { Text(45186), Text(45206), Text(45222), Text(45242), Text(45260), Text(45274), Text(45288) });
            // This list has seven entries, like the first set's matching list.
            names.SetAbbreviatedDayNames(new string[] { Text(45186), Text(45206), Text(45222), Text(45242), Text(45260), Text(45274), Text(45288) });
            names.SetMonthNames(new string[] { string.Empty, Text(45310), Text(45326), Text(45340), Text(45356), Text(45370), Text(45382), Text(45398), Text(45420), Text(45440), Text(45458), Text(45472), Text(45484), Text(45500) });
            names.SetAbbreviatedMonthNames(new string[] { string.Empty, Text(45310), Text(45326), Text(45340), Text(45356), Text(45370), Text(45382), Text(45398), Text(45420), Text(45440), Text(45458), Text(45472), Text(45484), Text(45500) });
            names.SetEraNames(new string[] { Text(24258), Text(24268) });
            alternateNameSet = names;
        }

        public CopticCalendarRules()
        {
            ContextPublisherStub.VerifyFailureUtils();
        }
        
        internal override CalendarDefinition GetCalendarDefinition()
        {
            return calendarInfo;
        }

        internal override CalendarNameTables FillGenericPublisher()
        {
            return nameSet;
        }
        internal override CalendarNameTables RemoveGenericPublisher()
        {
            return alternateNameSet;
        }

        /// <summary>
        /// A year is a leap year only when Modulo(year, 4) returns 3. Year 3 then gets
        /// the sixth epagomenal day, and GetDayNumber starts counting that day from year
        /// 4 on.
        /// </summary>
        internal override bool IsLeapYear(double year)
        {
            return CalendarMath.Modulo(year, 4d) == 3d;
        }

        internal override int GetMonthsInYear(int year)
        {
            return PublishBroadcaster();
        }

        /// <summary>
        /// Months 1 to 12 have 30 days, and month 13 has 5, or 6 in a leap year. Any other month
        /// number, such as 0 or 14, also gets 30.
        /// </summary>
        internal override int GetDaysInMonth(int year, int month, bool option)
        {
            if (month == 13)
            {
                if (!IsLeapYear(year))
                {
                    return 5;
                }

                return 6;
            }

            return 30;
        }

        /// <summary>
        /// The day number of 1/1/1 equals RestartBroadcaster(). Example: year 4, month 1, day 1
        /// gives epoch - 1 + 1095 + 1 + 0 + 1 = epoch + 1096, which is the three years 1 to 3 plus
        /// year 3's leap day. This method and GetDateOfDayNumber must stay exact inverses.
        /// </summary>
        internal override double GetDayNumber(Date date)
        {
            // Example: year 1, month 13, day 5 gives epoch - 1 + 0 + 0 + 360 + 5 = epoch + 364,
            // the last day of a common year.
            return RestartBroadcaster() - 1
                + 365d * (date.Year - 1d)
                + System.Math.Floor(date.Year / 4d)
                + 30d * (date.Month - 1d)
                + date.Day
                ;
        }

        internal override Date GetDateOfDayNumber(double dayNumber)
        {
            // The +1463 places each year boundary correctly. Epoch + 1095, year 3's leap day,
            // gives 5843 / 1461, just under 4, which is year 3. Epoch + 1096 gives 5847 / 1461,
            // just over 4, which is year 4.
            double year = System.Math.Floor((4d * (dayNumber - RestartBroadcaster()) + 1463d) / 1461d);
            // The month is the number of whole 30-day blocks since the first of the year, plus
            // one. Days 360 to 365 fall in block 12, which is month 13. Example: epoch + 364 gives
            // year 1, month 13 and day 5.
            double month = 1d + System.Math.Floor((dayNumber - GetDayNumber(new Date(year, 1d, 1d, null, null, null))) / 30d);
            double day = dayNumber + 1d - GetDayNumber(new Date(year, month, 1d, null, null, null));

            return new Date(year, month, day, null, null, null);
        }

        /// <summary>
        /// The cast throws if the lookup returns anything other than a string or null.
        /// </summary>
        static string Text(int id)
        {
            return (string)CustomerCustomer.DeleteGenericInitializer(id);
        }
    }
}
