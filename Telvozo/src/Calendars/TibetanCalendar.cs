/*
 * Converts between day numbers and a lunisolar calendar that has leap months and leap days.
 * ToJulianDay maps a date to a day number through linear terms plus two table-interpolated
 * corrections, and FromJulianDay inverts it by searching year, month and day with the same
 * function. Month ordinals within a year come from stepping through day numbers 28 days at a time
 * and counting changes of month. Settings, names and the reference calendar are static and shared
 * by every instance, while each instance builds its own correction tables.
 */
namespace Calendars
{
  using System;
  using System.Collections.Generic;
  using System.Globalization;
  using Ephemeris;
  using Numerics;
  using CalendarText;
  using Localization3;
  using Telvozo.MyFamilyTree;

  internal class TibetanCalendar : CalendarConversion2.CalendarConverter
  {
    /// <summary>
    /// Supplies the year end and year range that EnumerateNewYears uses to place this calendar's
    /// year starts within another calendar's year.
    /// </summary>
    private static readonly CalendarConversion2.CalendarConverter referenceCalendar;
    private static readonly fw.CalendarSettings settings;
    private static readonly CalendarNames names;
    /// <summary>
    /// Holds the values for integer arguments 0 to 3, and moonTable those for 0 to 7; SunEquation
    /// and MoonEquation fold larger arguments back onto these entries.
    /// </summary>
    private readonly double[] sunTable;
    private readonly double[] moonTable;

    internal override fw.CalendarSettings __n1fdec0a3db0b5b441e990566()
    {
      return settings;
    }

    internal override CalendarNames GetMonthNames()
    {
      return names;
    }

    internal override CalendarNames GetEraNames()
    {
      return names;
    }

    internal override bool SupportsLeapDays()
    {
      return true;
    }

    internal override bool IsSolar()
    {
      return true;
    }

    /// <summary>
    /// A leap day keeps its base text, wrapped in a separate format string, so it can be told apart
    /// from the other day with the same number.
    /// </summary>
    internal override string FormatDay(CalendarDate a, string b)
    {
      string d = base.FormatDay(a, b);
      if (a.IsLeapDay)
      {
        return string.Format(CultureInfo.CurrentCulture, StringTable.cwao(80214), d);
      }
      return d;
    }

    internal override string FormatMonth(CalendarDate a, string b, DateDisplay.DateFormatting2.LeapMode c)
    {
      string d = base.FormatMonth(a, b, c);
      if (a.IsLeapMonth)
      {
        return string.Format(CultureInfo.CurrentCulture, StringTable.cwao(80236), d);
      }
      return d;
    }

    /// <summary>
    /// A year counts as leap only when CountMonthsInYear reports 13 months, which is one more than
    /// the twelve names.
    /// </summary>
    internal override bool IsLeapYear(int a)
    {
      return CountMonthsInYear(a) == 13;
    }

    /// <summary>
    /// Folds the argument by symmetry and then interpolates between integer entries. For example,
    /// 7.5 becomes -SunEquation(1.5), which mixes the entries for 1 and 2 with weights taken from
    /// Modulo of 1.5 and -1.5. An argument of exactly 6 folds to 0.
    /// </summary>
    private double SunEquation(double anomaly)
    {
      if (anomaly > 6d)
      {
        return -SunEquation(anomaly - 6d);
      }
      if (anomaly > 3d)
      {
        return SunEquation(6d - anomaly);
      }
      if (MathHelper.IsInteger(anomaly))
      {
        return sunTable[(int)anomaly];
      }
      return MathHelper.Modulo(anomaly, 1d) * SunEquation(MathHelper.CeilingValue(anomaly)) + MathHelper.Modulo(-anomaly, 1d) * SunEquation(MathHelper.FloorValue(anomaly));
    }

    /// <summary>
    /// Does the same as SunEquation over a period of 28: above 14 the sign flips, above 7 the
    /// argument mirrors, and integers index moonTable.
    /// </summary>
    private double MoonEquation(double anomaly)
    {
      if (anomaly > 14d)
      {
        return -MoonEquation(anomaly - 14d);
      }
      if (anomaly > 7d)
      {
        return MoonEquation(14d - anomaly);
      }
      if (MathHelper.IsInteger(anomaly))
      {
        return moonTable[(int)anomaly];
      }
      return MathHelper.Modulo(anomaly, 1d) * MoonEquation(MathHelper.CeilingValue(anomaly)) + MathHelper.Modulo(-anomaly, 1d) * MoonEquation(MathHelper.FloorValue(anomaly));
    }

    /// <summary>
    /// Year 1, month 1, without a leap month gives i = floor(1.0308 + 0.9846) = 2, so l = 60 + Day.
    /// The leap-month flag subtracts 1 inside the floor, which can give the previous month index.
    /// The leap-day flag makes c one greater than for the same date without it. d and e are
    /// fractions in [0,1), so the correction tables are only reached with arguments below 12 and
    /// 28.
    /// </summary>
    internal override double ToJulianDay(CalendarDate a)
    {
      double i = MathHelper.FloorValue(12.36923076923077 * (a.Year - 1) + 1.0307692307692307 * a.Month + (a.IsLeapMonth ? -1.0 : 0.0) + 0.9846153846153847);
      double l = 30.0 * i + a.Day;
      double c = l * 0.9843528995756718 - 30.0 + (a.IsLeapDay ? 0.0 : -1.0) + 0.6627475247524752;
      double d = MathHelper.Modulo(l * 0.00269485903814262 + 0.4388474295190713, 1.0);
      double e = MathHelper.Modulo(l * 0.035723733938019656 + 0.18763227513227512, 1.0);
      double f = -SunEquation(12.0 * d);
      double g = MoonEquation(28.0 * e);
      return MathHelper.FloorValue(GetMinimumYear() + c + f + g);
    }

    /// <summary>
    /// Searches the year, then the month, then the day, each time for a start that does not come
    /// after a. It begins from estimates and hands each test to MathHelper.Max. The day search
    /// starts two days before the offset from the month start.
    /// </summary>
    internal override CalendarDate FromJulianDay(double a)
    {
      double yearLength = 365.27064519638776;
      double yearEstimate = MathHelper.CeilingValue((a - GetMinimumYear()) / yearLength);
      int searchYear = (int)MathHelper.Max(yearEstimate, y => a >= ToJulianDay(new CalendarDate((int)y, 1, 1, default(int?), default(bool?), default(bool?))));
      int searchMonth = (int)MathHelper.Max(1d, m => a >= ToJulianDay(new CalendarDate(searchYear, (int)m, 1, default(int?), default(bool?), default(bool?))));
      double dayEstimate = MathHelper.Max(a - ToJulianDay(new CalendarDate(searchYear, searchMonth, 1, default(int?), default(bool?), default(bool?))) - 2d, dd => a >= ToJulianDay(new CalendarDate(searchYear, searchMonth, (int)dd, default(int?), default(bool?), default(bool?))));
      // A day offset beyond 30 is read as a spill into a leap month, which then adjusts both month
      // and year below.
      bool leapMonth = dayEstimate > 30d;
      int day = (int)MathHelper.ReverseModulo(dayEstimate, 30d);
      int month;
      if (day > dayEstimate)
      {
        month = (int)MathHelper.ReverseModulo(searchMonth - 1, 12.0);
      }
      else if (leapMonth)
      {
        month = (int)MathHelper.ReverseModulo(searchMonth + 1, 12.0);
      }
      else
      {
        month = (int)MathHelper.ReverseModulo(searchMonth, 12.0);
      }
      // Applied a second time so the month stays in the 1 to 12 range after the adjustments above.
      month = (int)MathHelper.ReverseModulo(month, 12.0);
      int year;
      if (day > dayEstimate && searchMonth == 1)
      {
        year = searchYear - 1;
      }
      else if (leapMonth && searchMonth == 12)
      {
        year = searchYear + 1;
      }
      else
      {
        year = searchYear;
      }
      // The day is marked leap only when a matches exactly the day number the same date gives with
      // the leap-day flag set.
      bool leapDay = a == ToJulianDay(new CalendarDate(year, month, day, default(int?), new bool?(leapMonth), new bool?(true)));
      return new CalendarDate(year, month, day, default(int?), new bool?(leapMonth), new bool?(leapDay));
    }

    internal override double GetYearStartDay(int a)
    {
      return Losar(a);
    }

    /// <summary>
    /// Returns the date of the b-th distinct month of year a. The first step always counts, so b =
    /// 1 gives the year start, and b of 0 or less also gives it. A leap month and the regular month
    /// with the same number count separately.
    /// </summary>
    internal override CalendarDate CreateDate(int a, int b)
    {
      int count = 0;
      double day = GetYearStartDay(a);
      CalendarDate date = FromJulianDay(day);
      bool leapMonth = false;
      int month = 0;
      while (count < b)
      {
        date = FromJulianDay(day);
        day += 28d;
        if (date.Month != month || date.IsLeapMonth != leapMonth)
        {
          month = date.Month;
          leapMonth = date.IsLeapMonth;
          count++;
        }
      }
      return date;
    }

    /// <summary>
    /// Counts the distinct months from the year start up to the date's day number. The final check
    /// counts the date's own month when the last 28-day step went past its first day without
    /// landing inside it.
    /// </summary>
    internal override int __n104fe48ab9c29f409fadabff(CalendarDate a)
    {
      int count = 0;
      double day = GetYearStartDay(a.Year);
      double target = ToJulianDay(a);
      bool leapMonth = false;
      int month = 0;
      while (day <= target)
      {
        CalendarDate current = FromJulianDay(day);
        day += 28d;
        if (current.Month != month || current.IsLeapMonth != leapMonth)
        {
          month = current.Month;
          leapMonth = current.IsLeapMonth;
          count++;
        }
      }
      CalendarDate last = FromJulianDay(target);
      if (last.Month != month || last.IsLeapMonth != leapMonth)
        count++;
      return count;
    }

    /// <summary>
    /// A leap month sorts half a unit before the regular month with the same number.
    /// </summary>
    internal override double GetMonthWithLeapHalf(CalendarDate a)
    {
      if (a.IsLeapMonth)
      {
        return a.Month - 0.5;
      }
      return a.Month;
    }

    /// <summary>
    /// A leap day sorts half a unit after the regular day with the same number.
    /// </summary>
    internal override double GetDayWithLeapHalf(CalendarDate a)
    {
      if (a.IsLeapDay)
      {
        return a.Day + 0.5;
      }
      return a.Day;
    }

    /// <summary>
    /// Moves a day number's month and day into year b. The leap month is kept only if b also has
    /// one. When the day does not exist there, the result is the day before.
    /// </summary>
    internal override double ToJulianDayInMonth(double a, int b)
    {
      CalendarDate c = FromJulianDay(a);
      bool d = IsLeapMonth(b, c.Month) && c.IsLeapMonth;
      bool k = IsDayPresent(b, c.Month, c.Day, d);
      double e = ToJulianDay(new CalendarDate(b, c.Month, c.Day, default(int?), new bool?(d), default(bool?)));
      if (!k)
      {
        return e - 1d;
      }
      return e;
    }

    /// <summary>
    /// When the year has a leap first month, its start is taken from that leap form of month 1.
    /// </summary>
    double Losar(int tYear)
    {
      bool leapMonth = IsLeapMonth(tYear, 1);
      return ToJulianDay(new CalendarDate(tYear, 1, 1, default(int?), new bool?(leapMonth), default(bool?)));
    }

    /// <summary>
    /// Yields zero, one or two year starts. The candidates are the start of the year containing the
    /// reference year's end and the start of the year before it, each yielded only if it falls
    /// inside the reference year's range.
    /// </summary>
    internal IEnumerable<double> EnumerateNewYears(int a)
    {
      double yearEnd = referenceCalendar.GetYearEndDay(a);
      int tibetanYear = FromJulianDay(yearEnd).Year;
      double previous = Losar(tibetanYear - 1);
      double current = Losar(tibetanYear);
      Tuple<double, double> range = referenceCalendar.GetYearRange(a);
      if (previous >= range.Item1 && previous <= range.Item2)
      {
        yield return previous;
      }
      if (current >= range.Item1 && current <= range.Item2)
      {
        yield return current;
      }
    }

    /// <summary>
    /// Converts day 2 of the leap form back into a date. If the month number survives the round
    /// trip, the year has that leap month.
    /// </summary>
    private bool IsLeapMonth(int tYear, int tMonth)
    {
      return tMonth == FromJulianDay(ToJulianDay(new CalendarDate(tYear, tMonth, 2, default(int?), new bool?(true), default(bool?)))).Month;
    }

    /// <summary>
    /// A day exists when converting it to a day number and back returns the same day, so skipped
    /// days fail this test.
    /// </summary>
    bool IsDayPresent(int year, int month, int day, bool leapMonth)
    {
      return day == FromJulianDay(ToJulianDay(new CalendarDate(year, month, day, default(int?), new bool?(leapMonth), default(bool?)))).Day;
    }

    /// <summary>
    /// Every table entry except the first comes from EvaluatePolynomial3 with the integer in the
    /// middle argument.
    /// </summary>
    public TibetanCalendar()
    {
      sunTable = new double[]
      {
        0d,
        Astronomy.EvaluatePolynomial3(0d, 6d, 0d),
        Astronomy.EvaluatePolynomial3(0d, 10d, 0d),
        Astronomy.EvaluatePolynomial3(0d, 11d, 0d)
      };
      moonTable = new double[]
      {
        0d,
        Astronomy.EvaluatePolynomial3(0d, 5d, 0d),
        Astronomy.EvaluatePolynomial3(0d, 10d, 0d),
        Astronomy.EvaluatePolynomial3(0d, 15d, 0d),
        Astronomy.EvaluatePolynomial3(0d, 19d, 0d),
        Astronomy.EvaluatePolynomial3(0d, 22d, 0d),
        Astronomy.EvaluatePolynomial3(0d, 24d, 0d),
        Astronomy.EvaluatePolynomial3(0d, 25d, 0d)
      };
    }

    /// <summary>
    /// Runs once, before any instance is used, and fills the static fields read by the accessors
    /// above.
    /// </summary>
    static TibetanCalendar()
    {
      referenceCalendar = new CalendarAdapters.CalendarConverter();
      fw.CalendarSettings c = new fw.CalendarSettings();
      c.Abbreviation = StringTable.cwao(80256);
      c.aflw(-46410);
      c.afly(1);
      c.afma(0);
      c.afmc(7);
      c.afme(12);
      c.afmg(12);
      c.afmi(12);
      settings = c;
      CalendarNames a = new CalendarNames();
      a.SetMonthNames(new string[]
      {
        StringTable.cwao(80266),
        StringTable.cwao(80292),
        StringTable.cwao(80318),
        StringTable.cwao(80348),
        StringTable.cwao(80376),
        StringTable.cwao(80404),
        StringTable.cwao(80434)
      });
      a.SetMonthNamesGenitive(new string[]
      {
        StringTable.cwao(80266),
        StringTable.cwao(80292),
        StringTable.cwao(80318),
        StringTable.cwao(80348),
        StringTable.cwao(80376),
        StringTable.cwao(80404),
        StringTable.cwao(80434)
      });
      // An empty first entry lets months 1 to 12 index the list directly; the long list uses the
      // same strings.
      a.SetShortMonthNamesList(new string[]
      {
        string.Empty,
        StringTable.cwao(80462),
        StringTable.cwao(80472),
        StringTable.cwao(80488),
        StringTable.cwao(80502),
        StringTable.cwao(80516),
        StringTable.cwao(80536),
        StringTable.cwao(80558),
        StringTable.cwao(80574),
        StringTable.cwao(80594),
        StringTable.cwao(80616),
        StringTable.cwao(80626),
        StringTable.cwao(80640)
      });
      a.SetLongMonthNamesList(new string[]
      {
        string.Empty,
        StringTable.cwao(80462),
        StringTable.cwao(80472),
        StringTable.cwao(80488),
        StringTable.cwao(80502),
        StringTable.cwao(80516),
        StringTable.cwao(80536),
        StringTable.cwao(80558),
        StringTable.cwao(80574),
        StringTable.cwao(80594),
        StringTable.cwao(80616),
        StringTable.cwao(80626),
        StringTable.cwao(80640)
      });
      a.SetDayNamesShort(new string[]
      {
        StringTable.cwao(80044), StringTable.cwao(80054)
      });
      names = a;
    }
  }
}
