/*
 * Converts between Hijri dates and day numbers in three regimes. From year 1423 (day 730924) on,
 * month starts come from an astronomical crescent test for one fixed observer. Years 1318–1422 go
 * through .NET's UmAlQuraCalendar and the Gregorian converter. Everything else, including an
 * invalid month or day in that range, falls back to the base lunar Hijri converter. The
 * astronomical path estimates a mid-month day from the mean synodic month, then FindMonthStart
 * finds the month's first day with IsFirstDayOfMonth. The calendar objects and the observer are
 * static and are built once in the static constructor.
 */
using Telvozo.MyFamilyTree;
using Telvozo.Stubs;
using Telvozo.Watchers;
using MyFamilyTree.Classes;
using MyFamilyTree.Configurations;
using MyFamilyTree.Messages;
using MyFamilyTree.Workers;
using System;
using System.Globalization;
using System.Linq;

namespace MyFamilyTree.Serialization
  {
  /// <summary>
  /// Islamic calendar
  /// </summary>
  internal class UmmAlQuraCalendarConverter : LunarHijriCalendarConverter
    {
    static readonly CalendarDefinition calendarInfo;
    static UmAlQuraCalendar umAlQuraCalendar;
    static GregorianCalendar gregorianCalendar;
    static readonly GeoLocation observer;
    static GregorianCalendarConverter gregorianParam;
    internal override CalendarDefinition GetCalendarDefinition()
      {
      return calendarInfo;
      }

    internal override double GetDayNumber(Date task)
      {
      int days;
      if (task.Year >= 1423)
        {
        // Adding month − 0.5 to the elapsed months aims at mid-month. For example, 1424/1 gives
        // 17076.5 × 29.530588861 ≈ 504279.1, floored to 504279 past the reference.
        double newMoon = RestartBroadcaster() + Math.Floor(((task.Year - 1) * 12 + task.Month - 0.5) * 29.530588861);
        return FindMonthStart(newMoon) + task.Day - 1;
        }
      else if (task.Year >= 1318 && task.Year < 1423)
        {
        // Islamic calendar
        if (task.Month >= 1)
          {
          // These checks guard the DateTime constructor below, which throws on a month or day out
          // of range; any failed check falls through to the base converter.
          if (task.Month <= umAlQuraCalendar.GetMonthsInYear((int)task.Year))
            {
            days = umAlQuraCalendar.GetDaysInMonth((int)task.Year, (int)task.Month);
            if (task.Day >= 1)
              {
              if (task.Day <= days)
                {
                DateTime date = new DateTime((int)task.Year, (int)task.Month, (int)task.Day, umAlQuraCalendar);
                // The Hijri DateTime is read back in Gregorian terms so the Gregorian converter
                // can number it.
                int N_Day = gregorianCalendar.GetDayOfMonth(date);
                int N_Month = gregorianCalendar.GetMonth(date);
                int N_Year = gregorianCalendar.GetYear(date);
                return gregorianParam.GetDayNumber(new Date(N_Year, N_Month, N_Day, null, null, null));
                }
              }
            }
          }
        }
      // Western calendar
      return base.GetDayNumber(task);
      }

    internal override Date GetDateOfDayNumber(double key)
      {
      // Day numbers from here on are found astronomically and must match the Year >= 1423 branch
      // of GetDayNumber, or dates will not round-trip.
      if (key >= 730924)
        {
        double monthStart = FindMonthStart(key);
        // ll counts whole mean months from the reference. Rounding absorbs the gap between the
        // true and mean new moon.
        double ll = CalendarMath.Round((monthStart - RestartBroadcaster()) / 29.530588861);
        // The factor is 1/12. For example, ll = 17000 gives year floor(1416.67) + 1 = 1417 and
        // month 8 + 1 = 9.
        double year_ = Math.Floor(0.08333333333333333 * ll) + 1;
        double month_ = CalendarMath.Modulo(ll, 12) + 1;
        double days_ = key - monthStart + 1;
        return new Date(year_, month_, days_, null, null, null);
        }
      else if (key >= 693715)
        {
        Date western = gregorianParam.GetDateOfDayNumber(key);
        // Without a calendar argument, DateTime takes these fields as Gregorian.
        DateTime date = new DateTime((int)western.Year, (int)western.Month, (int)western.Day);
        int dd = umAlQuraCalendar.GetDayOfMonth(date);
        int mm = umAlQuraCalendar.GetMonth(date);
        return new Date(umAlQuraCalendar.GetYear(date), mm, dd, null, null, null);
        }
      return base.GetDateOfDayNumber(key);
      }

    private double FindMonthStart(double setup)
      {
      double newMoon = CalendarAstronomy.DayOfMoment(CalendarAstronomy.MoonPhaseBefore(0, setup));
      double start;
      // A day within three days after the new moon that is not yet a first day still belongs to
      // the previous month, so the search starts 30 days earlier.
      if (setup - newMoon <= 3 && !IsFirstDayOfMonth(setup))
        start = newMoon - 30;
      else
        start = newMoon;
      return CalendarMath.Min(start, d => IsFirstDayOfMonth(d));
      }

    private bool IsFirstDayOfMonth(double key)
      {
      // The test is made at sunset of the evening before. The moon must be 0–90° past conjunction
      // and must set after the sun.
      double d = CalendarAstronomy.MoonPhaseAngleAt(CalendarAstronomy.UniversalFromStandardTime(CalendarAstronomy.SunsetAt(key - 1, observer), observer));
      if (d > 0 && d < 90)
        return GetSettingLag(key - 1, observer) > 0;
      return false;
      }

    double GetSettingLag(double v, GeoLocation cont)
      {
      double fd, fd1;
      fd = CalendarAstronomy.SunsetAt(v, cont);
      if (double.IsNaN(fd))
        return double.NaN;
      else
        {
        fd1 = CalendarAstronomy.MoonsetAt(v, cont);
        // A moon that never sets counts as a positive lag of 1. A missing sunset yields NaN, which
        // fails the > 0 test.
        if (double.IsNaN(fd1))
          return 1;
        }
      return fd1 - fd;
      }

    public UmmAlQuraCalendarConverter()
      {
      ContextPublisherStub.VerifyFailureUtils();
      }

    // specify calendar classes
    static UmmAlQuraCalendarConverter()
      {
      ContextPublisherStub.VerifyFailureUtils();
      CalendarDefinition defaultTranslateErrorMessage = new CalendarDefinition();
      defaultTranslateErrorMessage.Abbreviation = (string)CustomerCustomer.DeleteGenericInitializer(27690);
      defaultTranslateErrorMessage.SetEpoch(227015);
      defaultTranslateErrorMessage.SetFirstMonthOfYear(1);
      defaultTranslateErrorMessage.SetFirstDayOfWeek(0);
      defaultTranslateErrorMessage.SetDaysInWeek(7);
      defaultTranslateErrorMessage.SetMonthsInYear(12);
      defaultTranslateErrorMessage.SetMonthsInLeapYear(12);
      defaultTranslateErrorMessage.SetNamedMonthsInYear(12);
      calendarInfo = defaultTranslateErrorMessage;


      umAlQuraCalendar = new UmAlQuraCalendar();
      gregorianCalendar = new GregorianCalendar();
      gregorianParam = new GregorianCalendarConverter();
      // The observer's position is given in degrees, minutes and seconds, with elevation 298.
      GeoLocation location = new GeoLocation { Latitude = CalendarAstronomy.AngleFromDegrees(21d, 25d, 24d), Longitude = CalendarAstronomy.AngleFromDegrees(39d, 49d, 24d) };
      location.SetElevation(298d);
      location.SetTimeZone(0.125);
      observer = location;
      }
    }
  }
