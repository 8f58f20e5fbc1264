/*
 * Converts between day numbers and dates in a fixed calendar of 365 days a year, with no leap
 * years: month 13 has 5 days and every other month has 30. It also writes years as digit text. The
 * settings and name tables are static fields, returned as they are by the overridden accessors and
 * shared by every instance. ToJulianDay and FromJulianDay are inverses around the same
 * GetMinimumYear offset. FormatYear hands years above ten million to the base class, and the
 * static helpers at the end are casting wrappers over settings, names, math and string calls.
 */
using Numerics;
using CalendarText;
using fw;
using DateDisplay;
using Localization3;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Telvozo.MyFamilyTree;
using CalendarConversion2;

#nullable disable
namespace Calendars.Formatting2
{
  internal class DateFormatter : CalendarConverter
  {
    private static readonly CalendarSettings settings;
    private static readonly CalendarNames monthNames;
    private static readonly CalendarNames eraNames;
    /// <summary>
    /// Passed to CallFormat, which casts it to int[], so it must hold an int array.
    /// </summary>
    private static readonly object yearDigitTable;
    /// <summary>
    /// Maps each whole-number key that FormatYear derives from a scaled entry to the character
    /// written for it.
    /// </summary>
    private static readonly Dictionary<int, char> digitCharacters;

    [SpecialName]
    internal override CalendarSettings __n1fdec0a3db0b5b441e990566() => settings;

    [SpecialName]
    internal override CalendarNames GetMonthNames() => monthNames;

    [SpecialName]
    internal override CalendarNames GetEraNames() => eraNames;

    internal override bool IsLeapYear(int a) => false;

    internal override int CountMonthsInYear(int a) => this.GetEraCount();

    /// <summary>
    /// Only b matters: 13 gives 5 days and any other value gives 30, so twelve months plus month 13
    /// make the 365 days assumed by ToJulianDay.
    /// </summary>
    internal override int GetDaysInMonth2(int a, int b, bool c)
    {
      if (b == 13)
        return 5;
      return 30;
    }

    /// <summary>
    /// Same 5-or-30 rule as GetDaysInMonth2, keyed here on its only argument.
    /// </summary>
    internal override int GetLeapMonthOffset(int a)
    {
      int num;
      if (a != 13)
        num = 30;
      else
        num = 5;
      return num;
    }

    /// <summary>
    /// Year 2, month 13, day 3 gives base + 365 + 360 + 2 = base + 727.
    /// </summary>
    internal override double ToJulianDay(CalendarDate a) => (double) this.GetMinimumYear() + 365.0 * (double) (a.Year - 1) + 30.0 * (double) (a.Month - 1) + (double) a.Day - 1.0;

    /// <summary>
    /// Tracing base + 727: num1 is 727, year is floor(727/365)+1 = 2, month is floor(362 × 1/30)+1
    /// = 13, and day is 727 − 365 − 360 + 1 = 3. A fractional input is truncated by the int cast on
    /// day.
    /// </summary>
    internal override CalendarDate FromJulianDay(double a)
    {
      double num1 = a - (double) this.GetMinimumYear();
      int year = (int) (Floor(num1 / 365.0) + 1.0);
      int month = (int) (Floor(0.03333333333333333 * MathHelper.Modulo(num1, 365.0)) + 1.0);
      int day = (int) (num1 - (double) (365 * (year - 1)) - (double) (30 * (month - 1)) + 1.0);
      return new CalendarDate(year, month, day);
    }

    internal override string FormatYear(
      CalendarDate a,
      string b,
      DateFormatting2.LeapMode c)
    {
      UIDate uiDate = ToUIDate(this, a);
      if (uiDate.Year > 10000000)
        return base.FormatYear(a, b, c);
      // The year is scaled by 1e-7, and the result is read as an array of at least eight doubles.
      // Entries that are zero or negative are skipped.
      double[] digits = (double[]) CallFormat((double) uiDate.Year / 1E+07, yearDigitTable, false);
      string str = string.Empty;
      // Entries 0–3 are multiplied by 1000, 100, 10 and 1 and truncated to a key. Each mapped
      // character is followed by the string from table entry 173292.
      for (int index = 0; index < 4; ++index)
      {
        if (digits[index] > 0.0)
        {
          str += digitCharacters[(int) (digits[index] * MathHelper.PowerValue(10.0, (double) (3 - index)))].ToString();
          str = (string) Concat((object) str, LookupString13(173292));
        }
      }
      // Entries 4–7 use the same 1000-to-1 scaling but add only the character. A key missing from
      // digitCharacters makes the dictionary indexer throw.
      for (int index = 4; index < 8; ++index)
      {
        if (digits[index] > 0.0)
          str = (string) Concat((object) str, (object) digitCharacters[(int) (digits[index] * MathHelper.PowerValue(10.0, (double) (7 - index)))].ToString());
      }
      return str;
    }

    /// <summary>
    /// Runs the same Startup.Bootstrapper.cwdq call that InitializeCore makes.
    /// </summary>
    public DateFormatter() => Startup.Bootstrapper.cwdq();

    internal static double Floor(double a) => MathHelper.FloorValue(a);

    internal static UIDate ToUIDate(object a, CalendarDate b) => ((CalendarConverter) a).ToUIDate(b);

    internal static object CallFormat(double a, object b, bool c) => MathHelper.SolveTriangularSystem(a, (int[]) b, c);

    internal static object LookupString13(int a) => StringTable.cwao(a);

    /// <summary>
    /// Both arguments are cast to string, and string.Concat treats a null as empty.
    /// </summary>
    internal static object Concat(object a, object b) => (object) string.Concat((string) a, (string) b);

    internal static void InitializeCore() => Startup.Bootstrapper.cwdq();

    /// <summary>
    /// Each setter below casts its object argument and forwards it to one member. That member, not
    /// the wrapper's name, decides what is set.
    /// </summary>
    internal static void SetAbbreviation(object a, object b) => ((CalendarSettings) a).Abbreviation = (string) b;

    internal static void SetWidth(object a, int b) => ((CalendarSettings) a).aflw(b);

    internal static void SetOffset(object a, int b) => ((CalendarSettings) a).afly(b);

    internal static void SetLength(object a, int b) => ((CalendarSettings) a).afmc(b);

    internal static void SetCount(object a, int b) => ((CalendarSettings) a).afmg(b);

    internal static void SetFlags(object a, int b) => ((CalendarSettings) a).afmi(b);

    internal static void SetDayNames(object a, object b) => ((CalendarNames) a).SetMonthNames((string[]) b);

    internal static void SetMonthNames(object a, object b) => ((CalendarNames) a).SetMonthNamesGenitive((string[]) b);

    internal static void SetEraNames(object a, object b) => ((CalendarNames) a).SetShortMonthNamesList((string[]) b);

    internal static void SetAltNames(object a, object b) => ((CalendarNames) a).SetLongMonthNamesList((string[]) b);

    internal static void SetShortNames(object a, object b) => ((CalendarNames) a).SetDayNamesShort((string[]) b);

    /// <summary>
    /// Fills the array from the data attached to the field handle.
    /// </summary>
    internal static void InitializeArrayFrom(object a, RuntimeFieldHandle b) => RuntimeHelpers.InitializeArray((Array) a, b);
  }
}
