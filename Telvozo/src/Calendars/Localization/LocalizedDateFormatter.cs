/*
 * Uses the same 365-day calendar arithmetic as the other converter: month 13 has 5 days, the other
 * months 30, and there are no leap years. It adds month-name formatting and a day number taken
 * modulo ten. A static constructor builds a single CalendarSettings and a single CalendarNames,
 * stored in static fields that every instance shares, and both name accessors return that one
 * names object. FormatMonth chooses a name list by comparing the format string with looked-up
 * table strings, then indexes that list by month number. GetRemainderDay goes through the virtual
 * FromJulianDay, so it depends on the same day-number arithmetic.
 */
using Numerics;
using CalendarText;
using fw;
using DateDisplay;
using Localization3;
using System.Runtime.CompilerServices;
using Telvozo.MyFamilyTree;
using CalendarConversion2;

#nullable disable
namespace Calendars.Localization
{
  internal class LocalizedDateFormatter : CalendarConverter
  {
    private static readonly CalendarSettings settings;
    /// <summary>
    /// Returned by both GetMonthNames and GetEraNames, so the two accessors give the same object.
    /// </summary>
    private static readonly CalendarNames names;

    [SpecialName]
    internal override CalendarSettings __n1fdec0a3db0b5b441e990566() => settings;

    [SpecialName]
    internal override CalendarNames GetMonthNames() => names;

    [SpecialName]
    internal override CalendarNames GetEraNames() => names;

    internal override bool IsLeapYear(int a) => false;

    internal override int CountMonthsInYear(int a) => this.GetEraCount();

    internal override int GetDaysInMonth2(int a, int b, bool c)
    {
      if (b == 13)
        return 5;
      return 30;
    }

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
    /// Must stay in step with FromJulianDay below: base + 365 for each earlier year + 30 for each
    /// earlier month + day − 1.
    /// </summary>
    internal override double ToJulianDay(CalendarDate a) => (double) this.GetMinimumYear() + 365.0 * (double) (a.Year - 1) + 30.0 * (double) (a.Month - 1) + (double) a.Day - 1.0;

    /// <summary>
    /// Tracing base + 400: num1 is 400, year is floor(400/365)+1 = 2, month is floor(35 × 1/30)+1 =
    /// 2, and day is 400 − 365 − 30 + 1 = 6. ToJulianDay(2, 2, 6) gives back base + 400.
    /// </summary>
    internal override CalendarDate FromJulianDay(double a)
    {
      double num1 = a - (double) this.GetMinimumYear();
      int year = (int) (Floor(num1 / 365.0) + 1.0);
      int month = (int) (Floor(0.03333333333333333 * MathHelper.Modulo(num1, 365.0)) + 1.0);
      int day = (int) (num1 - (double) (365 * (year - 1)) - (double) (30 * (month - 1)) + 1.0);
      return new CalendarDate(year, month, day);
    }

    /// <summary>
    /// Only the second argument counts: 13 gives 5 and any other value gives 10.
    /// </summary>
    internal override int GetYearLength(int a, int b)
    {
      if (b == 13)
        return 5;
      return 10;
    }

    /// <summary>
    /// Returns empty when IsMonthInRange rejects the month or when b matches none of the four
    /// looked-up format strings. Each match picks a different list from the shared names object and
    /// indexes it with the month directly, which is why the 14-entry lists keep an empty slot 0.
    /// </summary>
    internal override string FormatMonth(CalendarDate a, string b, DateFormatting2.LeapMode c)
    {
      UIDate uiDate = ToUIDate(this, a);
      if (!this.IsMonthInRange(uiDate.Month))
        return string.Empty;
      if (AreEqual((object) b, LookupString14(37218)))
        return (string) ((object[]) GetMonthNames(GetNames(this)))[uiDate.Month];
      if (AreEqual((object) b, LookupString14(80024)))
        return (string) ((object[]) GetDayNames(GetNames(this)))[uiDate.Month];
      // Plain == on strings compares values, the same test AreEqual makes, and LookupString14
      // itself calls StringTable.cwao.
      if (b == StringTable.cwao(57304))
        return (string) ((object[]) GetEraNames(GetNames(this)))[uiDate.Month];
      if (AreEqual((object) b, LookupString14(80032)))
        return ((CalendarNames) GetNames(this)).GetShortMonthNames()[uiDate.Month];
      return string.Empty;
    }

    /// <summary>
    /// Converts the day number to a date, then takes the day modulo 10: day 27 gives 7, day 30
    /// gives 0, and day 5 of month 13 gives 5.
    /// </summary>
    internal override int GetRemainderDay(double a)
    {
      CalendarDate calendarDate = ToCalendarDate(this, a);
      return (int) Modulo((double) calendarDate.Day, 10.0);
    }

    /// <summary>
    /// Runs the same Startup.Bootstrapper.cwdq call as the static constructor.
    /// </summary>
    public LocalizedDateFormatter() => InitializeCore();

    /// <summary>
    /// Runs once, before the type's first use. It calls InitializeCore first, then builds settings
    /// and names on local objects and assigns each static field only after its object is complete,
    /// so the accessors never return a half-filled object.
    /// </summary>
    static LocalizedDateFormatter()
    {
      InitializeCore();
      CalendarSettings calendarSettings = new CalendarSettings();
      SetAbbreviation((object) calendarSettings, LookupString14(174068));
      SetOffset((object) calendarSettings, -272787);
      SetFirstDay((object) calendarSettings, 1);
      SetLeapCount((object) calendarSettings, 1);
      SetDayCount((object) calendarSettings, 7);
      SetMonthCount((object) calendarSettings, 13);
      // Calls afmg directly rather than through a wrapper, passing the same 13 as the next setter.
      calendarSettings.afmg(13);
      SetFlags((object) calendarSettings, 13);
      settings = calendarSettings;
      CalendarNames calendarNames = new CalendarNames();
      // Ten entries with no empty slot, unlike the 14-entry lists that are indexed by month.
      SetDayNamesList((object) calendarNames, (object) new string[10]
      {
        (string) LookupString14(85546),
        (string) LookupString14(43604),
        (string) LookupString14(44226),
        (string) LookupString14(44232),
        (string) LookupString14(44238),
        (string) LookupString14(80070),
        (string) LookupString14(80076),
        (string) LookupString14(80082),
        (string) LookupString14(85570),
        (string) LookupString14(85576)
      });
      // Slot 0 is empty so months 1–13 index the list directly. Mixing StringTable.cwao and
      // LookupString14 makes no difference, since the latter calls the former.
      SetMonthNamesList((object) calendarNames, (object) new string[14]
      {
        string.Empty,
        (string) LookupString14(174076),
        (string) LookupString14(174090),
        (string) LookupString14(174108),
        StringTable.cwao(174122),
        (string) LookupString14(174138),
        (string) LookupString14(174150),
        StringTable.cwao(174166),
        StringTable.cwao(174188),
        (string) LookupString14(174210),
        (string) LookupString14(174228),
        (string) LookupString14(174242),
        (string) LookupString14(174258),
        (string) LookupString14(174274)
      });
      // Uses the same table ids as the list above, so the two setters receive equal strings.
      SetEraNamesList((object) calendarNames, (object) new string[14]
      {
        string.Empty,
        (string) LookupString14(174076),
        (string) LookupString14(174090),
        (string) LookupString14(174108),
        (string) LookupString14(174122),
        (string) LookupString14(174138),
        (string) LookupString14(174150),
        StringTable.cwao(174166),
        (string) LookupString14(174188),
        (string) LookupString14(174210),
        (string) LookupString14(174228),
        (string) LookupString14(174242),
        (string) LookupString14(174258),
        (string) LookupString14(174274)
      });
      // Same 14-entry layout, and the next list repeats these ids.
      SetShortNamesList((object) calendarNames, (object) new string[14]
      {
        string.Empty,
        (string) LookupString14(55496),
        (string) LookupString14(97006),
        (string) LookupString14(174296),
        (string) LookupString14(174306),
        StringTable.cwao(79008),
        (string) LookupString14(174314),
        (string) LookupString14(174322),
        (string) LookupString14(174332),
        (string) LookupString14(174344),
        (string) LookupString14(54240),
        (string) LookupString14(174352),
        (string) LookupString14(174360),
        (string) LookupString14(174274)
      });
      SetWeekdayNames((object) calendarNames, (object) new string[14]
      {
        string.Empty,
        (string) LookupString14(55496),
        (string) LookupString14(97006),
        (string) LookupString14(174296),
        (string) LookupString14(174306),
        StringTable.cwao(79008),
        (string) LookupString14(174314),
        StringTable.cwao(174322),
        (string) LookupString14(174332),
        (string) LookupString14(174344),
        (string) LookupString14(54240),
        (string) LookupString14(174352),
        (string) LookupString14(174360),
        StringTable.cwao(174274)
      });
      // Two entries, passed to SetDayNamesShort through the SetAltNames wrapper.
      SetAltNames((object) calendarNames, (object) new string[2]
      {
        StringTable.cwao(80044),
        (string) LookupString14(80054)
      });
      names = calendarNames;
    }

    internal static double Floor(double a) => MathHelper.FloorValue(a);

    internal static UIDate ToUIDate(object a, CalendarDate b) => ((CalendarConverter) a).ToUIDate(b);

    internal static object LookupString14(int a) => StringTable.cwao(a);

    /// <summary>
    /// Casts both arguments to string and compares with ==, an ordinal value comparison in which
    /// two nulls count as equal.
    /// </summary>
    internal static bool AreEqual(object a, object b) => (string) a == (string) b;

    /// <summary>
    /// Goes through the virtual GetMonthNames, so in this class it yields the shared names object.
    /// </summary>
    internal static object GetNames(object a) => (object) ((CalendarConverter) a).GetMonthNames();

    internal static object GetMonthNames(object a) => (object) ((CalendarNames) a).GetEraNames();

    internal static object GetDayNames(object a) => (object) ((CalendarNames) a).GetLeapMonthNames();

    internal static object GetEraNames(object a) => (object) ((CalendarNames) a).GetLongMonthNames();

    /// <summary>
    /// A virtual call, so the FromJulianDay of this class is the one used.
    /// </summary>
    internal static CalendarDate ToCalendarDate(object a, double b) => ((CalendarConverter) a).FromJulianDay(b);

    internal static double Modulo(double a, double b) => MathHelper.Modulo(a, b);

    internal static void InitializeCore() => Startup.Bootstrapper.cwdq();

    /// <summary>
    /// Each setter casts its object argument and forwards it to a single member. Check the
    /// forwarded member before changing a call, because a wrapper's name can differ from what it
    /// sets.
    /// </summary>
    internal static void SetAbbreviation(object a, object b) => ((CalendarSettings) a).Abbreviation = (string) b;

    internal static void SetOffset(object a, int b) => ((CalendarSettings) a).aflw(b);

    internal static void SetFirstDay(object a, int b) => ((CalendarSettings) a).afly(b);

    internal static void SetLeapCount(object a, int b) => ((CalendarSettings) a).afma(b);

    internal static void SetDayCount(object a, int b) => ((CalendarSettings) a).afmc(b);

    internal static void SetMonthCount(object a, int b) => ((CalendarSettings) a).afme(b);

    internal static void SetFlags(object a, int b) => ((CalendarSettings) a).afmi(b);

    internal static void SetDayNamesList(object a, object b) => ((CalendarNames) a).SetMonthNames((string[]) b);

    internal static void SetMonthNamesList(object a, object b) => ((CalendarNames) a).SetShortMonthNamesList((string[]) b);

    internal static void SetEraNamesList(object a, object b) => ((CalendarNames) a).SetLongMonthNamesList((string[]) b);

    internal static void SetShortNamesList(object a, object b) => ((CalendarNames) a).SetLeapMonthNamesList((string[]) b);

    internal static void SetWeekdayNames(object a, object b) => ((CalendarNames) a).SetEraNamesList((string[]) b);

    internal static void SetAltNames(object a, object b) => ((CalendarNames) a).SetDayNamesShort((string[]) b);
  }
}
