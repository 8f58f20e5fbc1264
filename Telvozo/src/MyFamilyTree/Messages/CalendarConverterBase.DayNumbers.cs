using System;
using Telvozo.MyFamilyTree;

namespace MyFamilyTree.Messages
{
    internal abstract partial class CalendarConverterBase
    {
        /// <summary>Day number of a date; each calendar supplies it.</summary>
        internal abstract double GetDayNumber(Date date);

        /// <summary>Date of a day number; each calendar supplies it.</summary>
        internal abstract Date GetDateOfDayNumber(double dayNumber);

        /// <summary>True for a leap year; no year is one unless the calendar says so.</summary>
        internal virtual bool IsLeapYear(double year)
        {
            return false;
        }

        /// <summary>Year of a day number.</summary>
        internal virtual double GetYearOfDayNumber(double dayNumber)
        {
            return GetDateOfDayNumber(dayNumber).Year;
        }

        /// <summary>Day number of the last day of a year: the day before the next year begins.</summary>
        internal virtual double GetLastDayOfYear(double year)
        {
            return GetFirstDayOfYear(year + 1) - 1;
        }

        /// <summary>Day numbers of the first and last day of a year.</summary>
        internal virtual Tuple<double, double> GetYearBounds(double year)
        {
            return new Tuple<double, double>(GetFirstDayOfYear(year), GetLastDayOfYear(year));
        }
    }
}
