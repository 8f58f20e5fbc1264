/*
 * Converts between Hebrew calendar dates and day numbers, and supplies month names for display.
 * The start of a year comes from GetMolad, then GetElapsedDays, then GetYearLengthCorrection, and
 * GetYearStartDay adds these together. Year length is the gap between two year starts, and it sets
 * month lengths in GetDaysInHebrewMonth, which both ToJulianDay and FromJulianDay sum over. The
 * year begins at month 7, runs to the year's last month, then continues with months 1 to 6. Name
 * tables are static and built once; CurrentNames is shared by every instance and is replaced by
 * OnCultureChanged, which FormatMonth calls before looking up names for months other than 7.
 */
using System;
using System.Globalization;
using System.Linq;
using Telvozo.MyFamilyTree;
using CalendarConversion2;
using CalendarText;
using DateDisplay;
using fw;
using Localization3;
using Numerics;
using Startup;

namespace Calendars.Hebrew
{
    internal class HebrewCalendarEngine : CalendarConverter
    {
        /// <summary>
        /// Configured once in the static constructor and returned unchanged by
        /// __n1fdec0a3db0b5b441e990566.
        /// </summary>
        private static readonly CalendarSettings Settings;

        private static readonly CalendarNames DefaultNames;

        /// <summary>
        /// Returned by GetEraNames; FormatMonth reads it whenever the leap mode is not 1.
        /// </summary>
        private static readonly CalendarNames AlternateNames;

        /// <summary>
        /// Mutable and shared by all instances; OnCultureChanged replaces it, so names read after a
        /// culture switch reflect the latest culture.
        /// </summary>
        private static CalendarNames CurrentNames;

        public HebrewCalendarEngine()
        {
        }

        static HebrewCalendarEngine()
        {
            // Runs before any StringTable lookups below.
            Bootstrapper.cwdq();
            CalendarSettings settings = new CalendarSettings();
            settings.Abbreviation = StringTable.cwao(177024);
            settings.aflw(-1373427);
            settings.afly(7);
            settings.afma(0);
            settings.afmc(7);
            settings.afme(12);
            settings.afmg(13);
            settings.afmi(13);
            Settings = settings;

            CalendarNames names = new CalendarNames();
            names.SetMonthNames(new string[]
            {
                StringTable.cwao(177032), StringTable.cwao(177054), StringTable.cwao(177072), StringTable.cwao(177094),
                StringTable.cwao(177116), StringTable.cwao(177138), StringTable.cwao(177158)
            });
            names.SetMonthNamesGenitive(new string[]
            {
                StringTable.cwao(177176), StringTable.cwao(177192), StringTable.cwao(177208), StringTable.cwao(177224),
                StringTable.cwao(177240), StringTable.cwao(177256), StringTable.cwao(177272)
            });
            // Index 0 is empty so that month numbers 1 to 13 index these arrays directly.
            names.SetShortMonthNamesList(new string[]
            {
                string.Empty, StringTable.cwao(177282), StringTable.cwao(177294), StringTable.cwao(177308),
                StringTable.cwao(177320), StringTable.cwao(177330), StringTable.cwao(177340), StringTable.cwao(177356),
                StringTable.cwao(177384), StringTable.cwao(177396), StringTable.cwao(177408), StringTable.cwao(177422),
                StringTable.cwao(177434), StringTable.cwao(177442)
            });
            names.SetLongMonthNamesList(new string[]
            {
                string.Empty, StringTable.cwao(177282), StringTable.cwao(177454), StringTable.cwao(177308),
                StringTable.cwao(177320), StringTable.cwao(177330), StringTable.cwao(177340), StringTable.cwao(177356),
                StringTable.cwao(177384), StringTable.cwao(177396), StringTable.cwao(177466), StringTable.cwao(177422),
                StringTable.cwao(177434), StringTable.cwao(177442)
            });
            names.SetDayNamesShort(new string[] { StringTable.cwao(177478), StringTable.cwao(177490) });
            DefaultNames = names;

            CalendarNames alternate = new CalendarNames();
            alternate.SetMonthNames(new string[]
            {
                StringTable.cwao(177498), StringTable.cwao(177522), StringTable.cwao(177544), StringTable.cwao(177570),
                StringTable.cwao(177594), StringTable.cwao(177622), StringTable.cwao(177646)
            });
            alternate.SetMonthNamesGenitive(new string[]
            {
                StringTable.cwao(177498), StringTable.cwao(177522), StringTable.cwao(177544), StringTable.cwao(177570),
                StringTable.cwao(177594), StringTable.cwao(177622), StringTable.cwao(177646)
            });
            alternate.SetShortMonthNamesList(new string[]
            {
                string.Empty, StringTable.cwao(177672), StringTable.cwao(177688), StringTable.cwao(177712),
                StringTable.cwao(177728), StringTable.cwao(177742), StringTable.cwao(177756), StringTable.cwao(177772),
                StringTable.cwao(177800), StringTable.cwao(177814), StringTable.cwao(177828), StringTable.cwao(177842),
                StringTable.cwao(177858), StringTable.cwao(177866)
            });
            alternate.SetLongMonthNamesList(new string[]
            {
                string.Empty, StringTable.cwao(177672), StringTable.cwao(177688), StringTable.cwao(177712),
                StringTable.cwao(177728), StringTable.cwao(177742), StringTable.cwao(177756), StringTable.cwao(177772),
                StringTable.cwao(177800), StringTable.cwao(177814), StringTable.cwao(177828), StringTable.cwao(177842),
                StringTable.cwao(177858), StringTable.cwao(177866)
            });
            // FormatEra indexes these two entries by era.
            alternate.SetDayNamesShort(new string[] { StringTable.cwao(177478), StringTable.cwao(177490) });
            AlternateNames = alternate;

            // The default set is active until OnCultureChanged swaps in another.
            CurrentNames = DefaultNames;
        }

        internal override CalendarSettings __n1fdec0a3db0b5b441e990566()
        {
            return HebrewCalendarEngine.Settings;
        }

        internal override CalendarNames GetMonthNames()
        {
            return HebrewCalendarEngine.CurrentNames;
        }

        internal override CalendarNames GetEraNames()
        {
            return HebrewCalendarEngine.AlternateNames;
        }

        private bool IsCompleteYear(int a)
        {
            int num = this.GetYearLength(a);
            // Compares against one regular-year length and one leap-year length, so a single test
            // covers both kinds of year.
            return num == 355 || num == 385;
        }

        private bool IsDeficientYear(int a)
        {
            int num = this.GetYearLength(a);
            return num == 353 || num == 383;
        }

        internal int GetMonthsInYear(int a)
        {
            if (!this.IsLeapYear(a))
            {
                return 12;
            }
            return 13;
        }

        /// <summary>
        /// Here a is a month number and b a year. For months before 7 the year is bumped by one
        /// before the floor term is taken. The floor term is floor((235*year - 234) / 19). It is
        /// added to a - 7, and that sum is scaled by a fixed day count, then offset from
        /// GetMinimumYear.
        /// </summary>
        private double GetMolad(double a, double b)
        {
            double num = b;
            if (a < 7.0)
            {
                num += 1.0;
            }
            double num2 = MathHelper.FloorValue(0.05263157894736842 * (235.0 * num - 234.0));
            double num3 = a - 7.0 + num2;
            return this.GetMinimumYear() - 0.033796296296296297 + num3 * 29.53059413580247;
        }

        private int GetElapsedDays(int a)
        {
            // Evaluated at month 7, the month that starts the year, and rounded to whole days by
            // adding 0.5 before the floor.
            double num = MathHelper.FloorValue(this.GetMolad(7.0, (double)a) - this.GetMinimumYear() + 0.5);
            // Pushes the start forward one day on some residues. Traced: num 0 gives 3 mod 7 = 3,
            // so it stays; num 2 gives 9 mod 7 = 2, so it becomes 3.
            if (MathHelper.Modulo(3.0 * (num + 1.0), 7.0) < 3.0)
            {
                num += 1.0;
            }
            return (int)num;
        }

        /// <summary>
        /// Looks at the elapsed days of the years either side. It adds 2 days when the following
        /// year would be 356 days long, or 1 day when this year would be 382 days after the
        /// previous one; otherwise it adds nothing.
        /// </summary>
        private double GetYearLengthCorrection(int a)
        {
            int num = this.GetElapsedDays(a - 1);
            int num2 = this.GetElapsedDays(a);
            int num3 = this.GetElapsedDays(a + 1);
            if (num3 - num2 == 356)
            {
                return 2.0;
            }
            if (num2 - num == 382)
            {
                return 1.0;
            }
            return 0.0;
        }

        /// <summary>
        /// Months 2, 4, 6, 10 and 13 always have 29 days. Month 12 is short outside leap years,
        /// month 8 is short unless the year is complete, and month 9 is short only in deficient
        /// years; every other case has 30 days.
        /// </summary>
        private int GetDaysInHebrewMonth(int a, int b)
        {
            if (b == 2 || b == 4 || b == 6 || b == 10 || b == 13)
            {
                return 29;
            }
            if (b == 12 && !this.IsLeapYear(a))
            {
                return 29;
            }
            if (b == 8 && !this.IsCompleteYear(a))
            {
                return 29;
            }
            if (b == 9 && this.IsDeficientYear(a))
            {
                return 29;
            }
            return 30;
        }

        private int GetYearLength(int a)
        {
            // Every year-length classification rests on this difference, so any change to
            // GetYearStartDay shifts all month lengths.
            return (int)(this.GetYearStartDay(a + 1) - this.GetYearStartDay(a));
        }

        internal override bool IsLeapYear(int a)
        {
            // Example: a = 3 gives 22 mod 19 = 3, which is below 7, so the year is leap; a = 1
            // gives 8, so it is not.
            return MathHelper.Modulo((double)(7 * a + 1), 19.0) < 7.0;
        }

        internal override int CountMonthsInYear(int a)
        {
            if (!this.IsLeapYear(a))
            {
                return this.GetEraCount();
            }
            return this.GetDaysPerWeek();
        }

        /// <summary>
        /// Measures a month as the day gap from its first day to the first day of the next month.
        /// After month 6 comes month 7 of the following year. A month number past the year's count
        /// wraps to 1 in the same year.
        /// </summary>
        internal override int GetDaysInMonth2(int a, int b, bool c)
        {
            int num = a;
            int num2 = b;
            int num3 = num2 + 1;
            int num4 = num;
            if (num2 == 6)
            {
                num4++;
            }
            if (num3 > this.CountMonthsInYear(num))
            {
                num3 = 1;
            }
            return (int)this.GetDayDifference(new CalendarDate(num, num2, 1, null, null, null), new CalendarDate(num4, num3, 1, null, null, null));
        }

        /// <summary>
        /// Returns a fixed day count for months 1 to 13 regardless of year, and 0 for any other
        /// value.
        /// </summary>
        internal override int GetLeapMonthOffset(int a)
        {
            int result = 0;
            if (a == 1)
            {
                result = 30;
            }
            else if (a == 2)
            {
                result = 30;
            }
            else if (a == 3)
            {
                result = 30;
            }
            else if (a == 4)
            {
                result = 29;
            }
            else if (a == 5)
            {
                result = 30;
            }
            else if (a == 6)
            {
                result = 30;
            }
            else if (a == 7)
            {
                result = 29;
            }
            else if (a == 8)
            {
                result = 30;
            }
            else if (a == 9)
            {
                result = 29;
            }
            else if (a == 10)
            {
                result = 30;
            }
            else if (a == 11)
            {
                result = 29;
            }
            else if (a == 12)
            {
                result = 30;
            }
            else if (a == 13)
            {
                result = 29;
            }
            return result;
        }

        internal override double GetYearStartDay(int a)
        {
            return this.GetMinimumYear() + (double)this.GetElapsedDays(a) + this.GetYearLengthCorrection(a);
        }

        internal override double ToJulianDay(CalendarDate a)
        {
            int year = a.Year;
            int month = a.Month;
            double result = 0.0;
            if (month >= 7)
            {
                // Months 7 onward sit at the start of the year, so only months 7 up to the target
                // month are summed. Example: month 8 adds the length of month 7 alone.
                result += MathHelper.SumWhile(7.0, (double m) => m < (double)month, (double m) => (double)this.GetDaysInHebrewMonth(year, (int)m));
            }
            else
            {
                // Months 1 to 6 fall after the year's tail, so the sum covers months 7 through the
                // last month (12 or 13) and then months 1 up to the target month.
                result += MathHelper.SumWhile(7.0, (double m) => m <= (double)this.GetMonthsInYear(year), (double m) => (double)this.GetDaysInHebrewMonth(year, (int)m));
                result += MathHelper.SumWhile(1.0, (double m) => m < (double)month, (double m) => (double)this.GetDaysInHebrewMonth(year, (int)m));
            }
            // Day is 1-based, hence the minus one: day 1 of month 7 lands exactly on the year
            // start.
            return this.GetYearStartDay(year) + (double)a.Day - 1.0 + result;
        }

        internal override CalendarDate FromJulianDay(double a)
        {
            // Scales the day offset by a factor just under 1/365 to estimate the year. The lower
            // of this estimate and the previous year then seeds the search below.
            int approximateYear = (int)(MathHelper.FloorValue(0.0027378746075333634 * (a - this.GetMinimumYear())) + 1.0);
            int year = (int)MathHelper.Max((double)(approximateYear - 1), (double y) => this.GetYearStartDay((int)y) <= a);
            // A day before month 1 of its year must lie in the months 7 onward that open the year,
            // so the month search starts at 7; otherwise it starts at 1.
            int firstMonth = (a < this.ToJulianDay(new CalendarDate(year, 1, 1, null, null, null))) ? 7 : 1;
            // Selects a month by testing whether the day falls on or before that month's last day.
            int month = (int)MathHelper.Min((double)firstMonth, (double m) => a <= this.ToJulianDay(new CalendarDate(year, (int)m, this.GetDaysInHebrewMonth(year, (int)m), null, null, null)));
            // Day is the offset from that month's first day plus one.
            int day = (int)(a - this.ToJulianDay(new CalendarDate(year, month, 1, null, null, null)) + 1.0);
            return new CalendarDate(year, month, day, null, null, null);
        }

        internal override CalendarDate CreateDate(int a, int b)
        {
            return new CalendarDate(a, (int)MathHelper.ReverseModulo((double)(b + this.GetYearsInCycle() - 1), (double)(this.IsLeapYear(a) ? this.GetDaysPerWeek() : this.GetEraCount())), 1, null, null, null);
        }

        internal override int __n104fe48ab9c29f409fadabff(CalendarDate a)
        {
            return (int)MathHelper.ReverseModulo((double)(a.Month + this.GetYearsInCycle() - 1), (double)((a.Month < this.GetYearsInCycle() && this.IsLeapYear(a.Year)) ? this.GetDaysPerWeek() : this.GetEraCount()));
        }

        internal override CalendarDate __n130dec46f4e5b33100952153(int? a, int b, int? c, int d, bool e, bool f)
        {
            // Null year or day becomes 0.
            CalendarDate calendarDate = new CalendarDate(a ?? 0, b, c ?? 0, d, e, f);
            if (d == 0)
            {
                // When d is 0, the year is negated and shifted by one, so 5 becomes -4; ToUIDate
                // applies the reverse step, turning -4 back into 5.
                calendarDate.Year *= -1;
                calendarDate.Year++;
            }
            // A non-positive b falls back to month 7; otherwise the month is rotated by
            // GetYearsInCycle and wrapped by GetDaysPerWeek.
            calendarDate.Month = ((b <= 0) ? 7 : ((int)MathHelper.ReverseModulo((double)(calendarDate.Month + this.GetYearsInCycle() - 1), (double)this.GetDaysPerWeek())));
            switch (b)
            {
                case 6:
                    // For b = 6, a non-leap year yields month 0.
                    calendarDate.Month = (this.IsLeapYear(calendarDate.Year) ? 12 : 0);
                    break;
                case 7:
                    calendarDate.Month = (this.IsLeapYear(calendarDate.Year) ? 13 : 12);
                    break;
            }
            return calendarDate;
        }

        internal override UIDate ToUIDate(CalendarDate a)
        {
            int year = a.Year;
            if (year <= 0)
            {
                year--;
                year *= -1;
            }
            // Rotation used for all months other than 12 and 13, which are handled separately
            // below.
            int month = (int)MathHelper.ReverseModulo((double)(a.Month + this.GetYearsInCycle()), (double)this.GetDaysPerWeek());
            if (a.Month == 12)
            {
                // Month 12 maps to 6 in a leap year and to 7 otherwise; month 13 maps to 7 in a
                // leap year and to 0 otherwise.
                month = (this.IsLeapYear(a.Year) ? 6 : 7);
            }
            else if (a.Month == 13)
            {
                month = (this.IsLeapYear(a.Year) ? 7 : 0);
            }
            return new UIDate(year, month, a.Day, a.Era, a.IsLeapMonth, a.IsLeapDay);
        }

        /// <summary>
        /// Returns early for null or for a culture with the same name, so FormatMonth can call this
        /// on every use without rebuilding the names each time.
        /// </summary>
        internal override void OnCultureChanged(CultureInfo a)
        {
            if (a == null)
            {
                return;
            }
            CultureInfo current = this.GetCulture();
            if (a.Name == ((current != null) ? current.Name : null))
            {
                return;
            }
            this.SetCulture(a);

            // A culture with no HebrewCalendar among its optional calendars gets a fresh name set
            // holding the default lists.
            if (a.OptionalCalendars.FirstOrDefault(c => c is HebrewCalendar) == null)
            {
                CalendarNames fallback = new CalendarNames();
                fallback.SetLongMonthNamesList(HebrewCalendarEngine.DefaultNames.GetLongMonthNames());
                fallback.SetShortMonthNamesList(HebrewCalendarEngine.DefaultNames.GetShortMonthNames());
                fallback.SetMonthNamesGenitive(HebrewCalendarEngine.DefaultNames.GetMonthNamesGenitive());
                fallback.SetMonthNames(HebrewCalendarEngine.DefaultNames.GetMonthNames());
                fallback.SetDayNamesShort(HebrewCalendarEngine.DefaultNames.GetDayNamesShort());
                HebrewCalendarEngine.CurrentNames = fallback;
                return;
            }
            CalendarNames names = new CalendarNames();
            // Arrays are left empty here and filled by the CopyTo calls below. Slot 0 stays null
            // because copying starts at index 1.
            names.SetLongMonthNamesList(new string[this.GetLeapMonthIndex() + 1]);
            names.SetShortMonthNamesList(new string[this.GetLeapMonthIndex() + 1]);
            names.SetMonthNamesGenitive(new string[this.GetMonthLength()]);
            names.SetMonthNames(new string[this.GetMonthLength()]);
            names.SetDayNamesShort(HebrewCalendarEngine.DefaultNames.GetDayNamesShort());
            HebrewCalendarEngine.CurrentNames = names;

            CultureInfo cultureInfo = new CultureInfo(a.Name);
            // Assigning HebrewCalendar makes the DateTimeFormat name lists below come from that
            // calendar; blank entries are dropped before copying.
            cultureInfo.DateTimeFormat.Calendar = new HebrewCalendar();
            cultureInfo.DateTimeFormat.AbbreviatedMonthNames.Where(m => !string.IsNullOrWhiteSpace(m)).ToList().CopyTo(0, HebrewCalendarEngine.CurrentNames.GetLongMonthNames(), 1, this.GetLeapMonthIndex());
            cultureInfo.DateTimeFormat.MonthNames.Where(m => !string.IsNullOrWhiteSpace(m)).ToList().CopyTo(0, HebrewCalendarEngine.CurrentNames.GetShortMonthNames(), 1, this.GetLeapMonthIndex());
            HebrewCalendarEngine.CurrentNames.SetMonthNamesGenitive(cultureInfo.DateTimeFormat.AbbreviatedDayNames.Where(d => !string.IsNullOrWhiteSpace(d)).ToArray());
            HebrewCalendarEngine.CurrentNames.SetMonthNames(cultureInfo.DateTimeFormat.DayNames.Where(d => !string.IsNullOrWhiteSpace(d)).ToArray());
        }

        internal override string FormatEra(CalendarDate a, DateFormatting2.LeapMode b)
        {
            UIDate uidate = this.ToUIDate(a);
            // An era outside the range returns an empty string rather than indexing the two-entry
            // list.
            if (!this.IsEraInRange(uidate.Era))
            {
                return string.Empty;
            }
            return this.GetMonthNames().GetDayNamesShort()[uidate.Era];
        }

        internal override string FormatMonth(CalendarDate a, string b, DateFormatting2.LeapMode c)
        {
            UIDate uidate = this.ToUIDate(a);
            if (!this.IsMonthInRange(uidate.Month))
            {
                return string.Empty;
            }
            // Month 7 never reaches the name tables: it gets a fixed string chosen by leap mode
            // and by whether the year is leap.
            if (uidate.Month == 7)
            {
                if (c == (DateFormatting2.LeapMode)1)
                {
                    return this.IsLeapYear(a.Year) ? StringTable.cwao(176978) : StringTable.cwao(176968);
                }
                return this.IsLeapYear(a.Year) ? StringTable.cwao(177006) : StringTable.cwao(176994);
            }
            // Refreshes CurrentNames for the thread's culture before the lookup below.
            this.OnCultureChanged(CultureInfo.CurrentCulture);
            CalendarNames names = (c == (DateFormatting2.LeapMode)1) ? this.GetMonthNames() : this.GetEraNames();
            // Only these three format strings select the long list; any other format uses the
            // short list.
            if (b == StringTable.cwao(37218) || b == StringTable.cwao(80024) || b == StringTable.cwao(57304))
            {
                return names.GetLongMonthNames()[uidate.Month];
            }
            return names.GetShortMonthNames()[uidate.Month];
        }

        internal override double GetMonthWithLeapHalf(CalendarDate a)
        {
            // Month 13 sorts halfway between 6 and 7; all other months are rotated and wrapped by
            // 12.
            if (a.Month == 13)
            {
                return 6.5;
            }
            return MathHelper.ReverseModulo((double)(a.Month + this.GetYearsInCycle() - 1), 12.0);
        }

        internal override double ToJulianDayInMonth(double a, int b)
        {
            CalendarDate date = this.FromJulianDay(a);
            int lastMonth = this.GetMonthsInYear(b);
            // A date in its year's last month maps to the last month of year b, which can be 12 or
            // 13, with the same day; every other date is handled by the base class.
            if (date.Month == this.GetMonthsInYear(date.Year))
            {
                return this.ToJulianDay(new CalendarDate(b, lastMonth, date.Day, null, null, null));
            }
            return base.ToJulianDayInMonth(a, b);
        }
    }
}
