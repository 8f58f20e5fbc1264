/*
 * Converts between Julian day numbers and a calendar of fourteen numbered months. Each year begins
 * on a day that Neujahr2 computes from an April date, using the Julian calendar before 1700 and
 * the Gregorian calendar from then on. Months 1 to 3 run 30 days each from that start, month 4 has
 * 4 days, month 5 has 7 days in a leap year and none otherwise, and months 6 to 14 fill the 270
 * days that end where the next year starts. A year is a leap year when its start and the next are
 * not 364 days apart. The settings, converters and name tables are static and shared by every
 * instance.
 */
#region Using Directives

using System.Globalization;

using Telvozo.MyFamilyTree;
using CalendarConversion2;
using CalendarText;
using DateDisplay;
using fw;
using Localization3;
using Numerics;

#endregion

namespace CalendarConversion
{
    class JulianDayConverter : CalendarConverter
    {
        static readonly CalendarSettings calendarSettings = NewSettings();

        /// <summary>
        /// The Icelandic calendar's settings, as its calculator twin holds them: epoch day 109,
        /// weeks of 7 days from Monday, 13 months and 14 in a year with the leap week.
        /// </summary>
        static CalendarSettings NewSettings() {
            CalendarSettings settings = new CalendarSettings { Abbreviation = "Ice" };
            settings.aflw(109);
            settings.afly(1);
            settings.afma((int)System.DayOfWeek.Monday);
            settings.afmc(7);
            settings.afme(13);
            settings.afmg(14);
            settings.afmi(14);
            return settings;
        }

        static readonly CalendarNames baseNames;

        /// <summary>
        /// Replaced as a whole by each OnCultureChanged call and null before the first one, so
        /// GetMonthNames and FormatMonth depend on OnCultureChanged having run.
        /// </summary>
        static CalendarNames monthNames;

        /// <summary>
        /// Gives the start date for years before 1700 and the first year guess for days below
        /// 620548 in FromJulianDay.
        /// </summary>
        static readonly CalendarConverter julianCalendar = new Calendars3.JulianCalendar2();

        static readonly CalendarConverter gregorianCalendar = new CalendarAdapters.CalendarConverter();

        internal override CalendarSettings GetCalendarSettings() {
            return calendarSettings;
        }

        internal override CalendarNames GetMonthNames() {
            return monthNames;
        }

        internal override CalendarNames GetEraNames() {
            return monthNames;
        }

        internal override bool IsLeapYear(int year) {
            // Any span other than 364 days between this year's start and the next counts as leap,
            // and that is what gives month 5 its 7 days in GetDaysInMonth2.
            return (int)(this.Neujahr2(year + 1) - this.Neujahr2(year)) != 364;
        }

        internal override int CountMonthsInYear(int year) {
            if(this.IsLeapYear(year))
            {
                return GetDaysPerWeek();
            }
            return GetEraCount();
        }

        /// <summary>
        /// These lengths match the layout in ToJulianDay: 4 for month 4, 7 or 0 for month 5
        /// depending on IsLeapYear, and 30 for every other month number.
        /// </summary>
        internal override int GetDaysInMonth2(int year, int month, bool flag) {
            if(month == 4)
            {
                return 4;
            }
            if(month == 5)
            {
                if(!this.IsLeapYear(year))
                {
                    return 0;
                }
                return 7;
            }
            return 30;
        }

        /// <summary>
        /// Unlike GetDaysInMonth2, this gives month 5 its 7 days whatever the year.
        /// </summary>
        internal override int GetLeapMonthOffset(int month) {
            if(month == 4)
            {
                return 4;
            }
            if(month == 5)
            {
                return 7;
            }
            return 30;
        }

        /// <summary>
        /// Months 1 to 5 count forward from this year's start, while months 6 to 14 count from
        /// yearMiddle - 90, which is next year's start minus 270.
        /// </summary>
        internal override double ToJulianDay(CalendarDate date) {
            double yearMiddle = this.Neujahr3(date.Year);
            double yearStart = this.Neujahr2(date.Year);
            double num = 0.0;
            int month = date.Month;
            if(month >= 1 && month <= 3)
            {
                // Subtracting 1 before Day is added puts day 1 on the month's first day: month 2
                // day 1 gives yearStart + 30.
                num = yearStart + (month - 1) * 30.0 - 1.0;
            }
            else if(month >= 6 && month <= 14)
            {
                // Example: month 6 day 1 gives yearMiddle - 90, and month 14 day 30 gives
                // yearMiddle + 179, one day before Neujahr2(year + 1).
                num = yearMiddle - 90.0 + (month - 6) * 30.0 - 1.0;
            }
            else if(month == 4)
            {
                num = yearStart + 90.0 - 1.0;
            }
            else if(month == 5)
            {
                // Month 5 starts after the 4 days of month 4, at yearStart + 94.
                num = yearStart + 94.0 - 1.0;
            }
            return num + date.Day;
        }

        internal override CalendarDate FromJulianDay(double day) {
            int year;
            // The Julian or Gregorian year is only a first guess, because this calendar's year
            // starts in April rather than on that calendar's new year.
            if(day < 620548.0)
            {
                year = julianCalendar.GetYearOfDay(day);
            }
            else
            {
                year = gregorianCalendar.GetYearOfDay(day);
            }
            // A day between the guessing calendar's new year and this year's start belongs to the
            // previous year, so the guess steps back once.
            if(!(day >= this.Neujahr2(year)))
            {
                year--;
            }
            double yearStart = this.Neujahr2(year);
            // Here yearMiddle is the first day of month 6, which is 90 days earlier than the
            // yearMiddle in ToJulianDay; intercalaryStart is the first day of month 4.
            double yearMiddle = this.Neujahr3(year) - 90.0;
            double intercalaryStart = yearStart + 90.0;
            double month = 0.0;
            double dayOfMonth = 0.0;
            if(day >= yearMiddle)
            {
                // Example: day = yearMiddle + 45 gives floor(1.5) + 1 + 5 = month 7 and 45 mod 30
                // + 1 = day 16, the same date that ToJulianDay maps back to this day.
                month = MathHelper.FloorValue((day - yearMiddle) / 30.0) + 1.0 + 5.0;
                dayOfMonth = MathHelper.Modulo(day - yearMiddle, 30.0) + 1.0;
            }
            else if(day < intercalaryStart)
            {
                month = MathHelper.FloorValue((day - yearStart) / 30.0) + 1.0;
                dayOfMonth = MathHelper.Modulo(day - yearStart, 30.0) + 1.0;
            }
            else if(day < intercalaryStart + 4.0)
            {
                month = 4.0;
                dayOfMonth = day - intercalaryStart + 1.0;
            }
            else if(day < intercalaryStart + 4.0 + 7.0)
            {
                month = 5.0;
                dayOfMonth = day - intercalaryStart - 4.0 + 1.0;
            }
            // Casting to int drops any fraction left over from a fractional input day.
            return new CalendarDate(year, (int)month, (int)dayOfMonth);
        }

        /// <summary>
        /// IsLeapYear, Neujahr3, ToJulianDay and FromJulianDay all build on this start, so changing
        /// the rule here moves every date.
        /// </summary>
        double Neujahr2(int year) {
            if(year >= 1700)
            {
                return GetSaturdayNear(4, gregorianCalendar.ToJulianDay(new CalendarDate(year, 4, 19)));
            }
            return GetSaturdayNear(4, julianCalendar.ToJulianDay(new CalendarDate(year, 4, 9)));
        }

        double Neujahr3(int year) {
            // This is 180 days before next year's start; both conversions subtract 90 more to
            // reach month 6, which leaves 270 days for months 6 to 14.
            return this.Neujahr2(year + 1) - 180.0;
        }

        /// <summary>
        /// The month range is checked on the UI form of the date, and the format string picks one
        /// of four name tables by comparison with localized strings; an unmatched format or an
        /// out-of-range month yields an empty string.
        /// </summary>
        internal override string FormatMonth(CalendarDate date, string format, DateFormatting2.LeapMode mode) {
            UIDate uIDate = this.ToUIDate(date);
            string text;
            if(!IsMonthInRange(uIDate.Month))
            {
                return string.Empty;
            }
            if(format == GetLocalizedString(37218))
            {
                text = this.GetMonthNames().GetEraNames()[uIDate.Month];
                return text;
            }
            if(format == GetLocalizedString(80024))
            {
                text = this.GetMonthNames().GetLeapMonthNames()[uIDate.Month];
                return text;
            }
            if(format == GetLocalizedString(57304))
            {
                text = this.GetMonthNames().GetLongMonthNames()[uIDate.Month];
                return text;
            }
            if(format == GetLocalizedString(80032))
            {
                text = this.GetMonthNames().GetShortMonthNames()[uIDate.Month];
                return text;
            }
            return string.Empty;
        }

        /// <summary>
        /// Builds a fresh names object and swaps it into the shared static field, so every instance
        /// sees the new names; two short and two narrow day names come from the localization lookup
        /// with fallback.
        /// </summary>
        internal override void OnCultureChanged(CultureInfo culture) {
            CalendarNames names = new CalendarNames();
            names.SetLongMonthNamesList(baseNames.GetLongMonthNames());
            names.SetShortMonthNamesList(baseNames.GetShortMonthNames());
            names.SetMonthNamesGenitive(baseNames.GetMonthNamesGenitive());
            names.SetMonthNames(baseNames.GetMonthNames());
            names.SetDayNamesShort(new string[]
            {
                Telvozo.MyFamilyTreeLocalization.LocalizationManager.GetStringWithFallBack(GetLocalizedString(84914)), 
                Telvozo.MyFamilyTreeLocalization.LocalizationManager.GetStringWithFallBack(GetLocalizedString(84922))
            });
            names.SetDayNamesNarrow(new string[]
            {
                Telvozo.MyFamilyTreeLocalization.LocalizationManager.GetStringWithFallBack(GetLocalizedString(80044)), 
                Telvozo.MyFamilyTreeLocalization.LocalizationManager.GetStringWithFallBack(GetLocalizedString(80054))
            });
            monthNames = names;
        }

        /// <summary>
        /// Month 5 has no days outside leap years, so a day that FromJulianDay places there maps to
        /// day 1 of month 6 in the given year instead; all other days go to the base class.
        /// </summary>
        internal override double ToJulianDayInMonth(double day, int year) {
            CalendarDate calendarDate = this.FromJulianDay(day);
            if(calendarDate.Month == 5 && !this.IsLeapYear(year))
            {
                return this.ToJulianDay(new CalendarDate(year, 6, 1));
            }
            return base.ToJulianDayInMonth(day, year);
        }

        static string GetLocalizedString(int id) {
            return (string)StringTable.GetString(id);
        }
    }
}
