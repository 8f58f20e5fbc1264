/*
 * Defines a calendar of thirteen months: twelve 30-day months and a 5-day thirteenth, with no leap
 * years, so every year has 365 days. The static constructor builds one CalendarDefinition and one
 * CalendarNameTables and stores them in static fields, and every instance returns those same
 * objects. Dates turn into day numbers with a linear formula, and GetDateOfDayNumber inverts it
 * with floor and modulo. ListGenericPublisher picks one of four month-name tables by comparing a
 * format key, then indexes that table by month. The small static helpers below wrap single casts
 * and calls that the overrides and the static constructor go through.
 */
using System.Runtime.CompilerServices;
using Telvozo.MyFamilyTree;
using System;
using Telvozo.Stubs;
using MyFamilyTree.Messages;
using MyFamilyTree.Workers;

namespace Telvozo.Authentication
{
  /// <summary>
  /// Instances keep no state of their own, so any two instances give identical results.
  /// </summary>
  class EgyptianCalendarRules : CalendarConverterBase
  {
    /// <summary>
    /// Written once, at the end of the static constructor, and returned by GetCalendarDefinition.
    /// </summary>
    private static readonly object reponseParam;
    /// <summary>
    /// Both FillGenericPublisher and RemoveGenericPublisher return this same object, so a Set call
    /// on what either returns changes the tables for every instance.
    /// </summary>
    private static readonly object m_ParserParam;

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override CalendarDefinition GetCalendarDefinition()
    {
      return (CalendarDefinition) reponseParam;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override CalendarNameTables FillGenericPublisher()
    {
      return (CalendarNameTables) m_ParserParam;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override CalendarNameTables RemoveGenericPublisher()
    {
      return (CalendarNameTables) m_ParserParam;
    }

    /// <summary>
    /// Every year is a common year, and the argument is ignored.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override bool IsLeapYear(double last)
    {
      return false;
    }

    /// <summary>
    /// The year argument is ignored, and the count comes entirely from PublishBroadcaster.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override int GetMonthsInYear(int value_start)
    {
      return PublishBroadcaster();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override int GetDaysInMonth(int lastlength, int secondPtr, bool allowcontrol)
    {
      // The year and the third argument are ignored. Twelve months of 30 days plus a 5-day month
      // 13 give 360 + 5 = 365, the fixed year length that GetDayNumber and GetDateOfDayNumber
      // assume.
      if (secondPtr == 13)
        return 5;
      return 30;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override double GetDayNumber(Date spec)
    {
      // Counting each earlier month as 30 days is exact because the only shorter month is the last
      // one. For example, year 2, month 2, day 6 gives the offset plus 365 + 30 + 5, which is the
      // offset plus 400.
      return RestartBroadcaster() + 365.0 * (spec.Year - 1.0) + 30.0 * (spec.Month - 1.0) + spec.Day - 1.0;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override Date GetDateOfDayNumber(double res)
    {
      // Day numbers are offset by RestartBroadcaster(), so it must return the same value here as
      // in GetDayNumber or dates will not round-trip.
      double num1 = res - RestartBroadcaster();
      // Math.Floor (via ViewSupportedSystem) gives the count of whole years before the day, and
      // adding 1 makes the year 1-based.
      double num2 = ViewSupportedSystem(num1 / 365.0) + 1.0;
      // The remainder within the year, divided by 30 and floored, gives the month. For example,
      // 400 leaves a remainder of 35, giving month 2 and day 400 - 365 - 30 + 1 = 6. The year's
      // last day, 364, gives month floor(364/30) + 1 = 13 and day 364 - 360 + 1 = 5.
      double num3 = ViewSupportedSystem((1.0 / 30.0) * InitSupportedSystem(num1, 365.0)) + 1.0;
      double num4 = num1 - 365.0 * (num2 - 1.0) - 30.0 * (num3 - 1.0) + 1.0;
      return new Date(num2, num3, num4, default(int?), default(bool?), default(bool?));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override int AddGenericCode(double task, int version_ord)
    {
      // Month 13 yields 5 and every other month yields 10. The first argument is ignored.
      if (version_ord == 13)
        return 5;
      return 10;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override string ListGenericPublisher(Date res, string ord, CalendarDateFormatter.ListOrderDispatcher util)
    {
      // The month used as the index comes from the UIDate produced by the base class's
      // UpdateGenericPublisher, not from res directly.
      UIDate date = FindSupportedSystem(this, res);
      // The keys are tried in order and the first match chooses the table. When nothing matches,
      // including a null ord, the result is an empty string. Each table holds an empty string at
      // index 0, so months 1 to 13 index directly, and any month above 13 throws
      // IndexOutOfRangeException.
      if (ValidateSupportedSystem(ord, UpdateSupportedSystem(25446)))
        return (string) ((object[]) ResetSupportedSystem(ReflectSupportedSystem(this)))[(int) date.Month];
      if (ValidateSupportedSystem(ord, UpdateSupportedSystem(25452)))
        return (string) ((object[]) IncludeSupportedSystem(ReflectSupportedSystem(this)))[(int) date.Month];
      if (ValidateSupportedSystem(ord, UpdateSupportedSystem(25460)))
        return (string) ((object[]) QuerySupportedSystem(ReflectSupportedSystem(this)))[(int) date.Month];
      if (ValidateSupportedSystem(ord, UpdateSupportedSystem(25470)))
        return (string) ((object[]) ConnectSupportedSystem(ReflectSupportedSystem(this)))[(int) date.Month];
      return string.Empty;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override double PrintGenericCode(double init)
    {
      // The day number is turned back into a date, and the result is that date's day modulo 10.
      // For example, day 23 gives 3, day 30 gives 0, and day 5 of month 13 gives 5.
      return InitSupportedSystem(ident: TestSupportedSystem(this, init).Day, connection: 10.0);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public EgyptianCalendarRules()
    {
      // DisableSupportedSystem runs before any other work, both here and in the static
      // constructor.
      DisableSupportedSystem();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    static EgyptianCalendarRules()
    {
      // Both static fields are assigned only after their objects are fully configured. The
      // definition gets an abbreviation, an epoch of -272787, first month 1, first weekday 1, a
      // 7-day week, and 13 months in both common and leap years, all 13 of them named.
      DisableSupportedSystem();
      CalendarDefinition calendarDefinition = new CalendarDefinition();
      CollectSupportedSystem(a: calendarDefinition, b: UpdateSupportedSystem(info_Y: 43974));
      FlushSupportedSystem(a: calendarDefinition, max_ident: -272787);
      SortSupportedSystem(a: calendarDefinition, previousinfo: 1);
      VisitSupportedSystem(a: calendarDefinition, itemID: 1);
      GetSupportedSystem(a: calendarDefinition, speclength: 7);
      SearchSupportedSystem(a: calendarDefinition, info_Ptr: 13);
      SetupSupportedSystem(a: calendarDefinition, var1counter: 13);
      ComputeSupportedSystem(a: calendarDefinition, previousinfo: 13);
      reponseParam = calendarDefinition;

      CalendarNameTables stubPublisher = new CalendarNameTables();
      // Ten day-name entries, fetched by numeric id.
      PushSupportedSystem(a: stubPublisher, b: new string[]
      {
        (string) UpdateSupportedSystem(info_Y: 29068),
        (string) UpdateSupportedSystem(info_Y: 29092),
        (string) UpdateSupportedSystem(info_Y: 29098),
        (string) UpdateSupportedSystem(info_Y: 29104),
        (string) UpdateSupportedSystem(info_Y: 29110),
        (string) UpdateSupportedSystem(info_Y: 29116),
        (string) UpdateSupportedSystem(info_Y: 29122),
        (string) UpdateSupportedSystem(info_Y: 29128),
        (string) UpdateSupportedSystem(info_Y: 29134),
        (string) UpdateSupportedSystem(info_Y: 29140)
      });
      // Each month table has 14 entries so that the month number is the index. This table and the
      // next one are built from the identical list of ids.
      RunSupportedSystem(a: stubPublisher, b: new string[]
      {
        string.Empty,
        (string) UpdateSupportedSystem(info_Y: 43982),
        (string) UpdateSupportedSystem(info_Y: 43996),
        (string) UpdateSupportedSystem(info_Y: 44014),
        (string) UpdateSupportedSystem(info_Y: 44028),
        (string) UpdateSupportedSystem(info_Y: 44044),
        (string) UpdateSupportedSystem(info_Y: 44056),
        (string) UpdateSupportedSystem(info_Y: 44072),
        (string) UpdateSupportedSystem(info_Y: 44094),
        (string) UpdateSupportedSystem(info_Y: 44116),
        (string) UpdateSupportedSystem(info_Y: 44134),
        (string) UpdateSupportedSystem(info_Y: 44148),
        (string) UpdateSupportedSystem(info_Y: 44164),
        (string) UpdateSupportedSystem(info_Y: 44180)
      });
      FillSupportedSystem(a: stubPublisher, b: new string[]
      {
        string.Empty,
        (string) UpdateSupportedSystem(info_Y: 43982),
        (string) UpdateSupportedSystem(info_Y: 43996),
        (string) UpdateSupportedSystem(info_Y: 44014),
        (string) UpdateSupportedSystem(info_Y: 44028),
        (string) UpdateSupportedSystem(info_Y: 44044),
        (string) UpdateSupportedSystem(info_Y: 44056),
        (string) UpdateSupportedSystem(info_Y: 44072),
        (string) UpdateSupportedSystem(info_Y: 44094),
        (string) UpdateSupportedSystem(info_Y: 44116),
        (string) UpdateSupportedSystem(info_Y: 44134),
        (string) UpdateSupportedSystem(info_Y: 44148),
        (string) UpdateSupportedSystem(info_Y: 44164),
        (string) UpdateSupportedSystem(info_Y: 44180)
      });
      // These two tables use the same 14-entry layout with an empty index 0, and they are built
      // from an identical list of ids.
      PrintSupportedSystem(a: stubPublisher, b: new string[]
      {
        string.Empty,
        (string) UpdateSupportedSystem(info_Y: 44202),
        (string) UpdateSupportedSystem(info_Y: 44208),
        (string) UpdateSupportedSystem(info_Y: 44216),
        (string) UpdateSupportedSystem(info_Y: 44226),
        (string) UpdateSupportedSystem(info_Y: 44234),
        (string) UpdateSupportedSystem(info_Y: 44240),
        (string) UpdateSupportedSystem(info_Y: 44248),
        (string) UpdateSupportedSystem(info_Y: 44258),
        (string) UpdateSupportedSystem(info_Y: 44270),
        (string) UpdateSupportedSystem(info_Y: 42818),
        (string) UpdateSupportedSystem(info_Y: 44278),
        (string) UpdateSupportedSystem(info_Y: 44286),
        (string) UpdateSupportedSystem(info_Y: 44180)
      });
      SelectSupportedSystem(a: stubPublisher, b: new string[]
      {
        string.Empty,
        (string) UpdateSupportedSystem(info_Y: 44202),
        (string) UpdateSupportedSystem(info_Y: 44208),
        (string) UpdateSupportedSystem(info_Y: 44216),
        (string) UpdateSupportedSystem(info_Y: 44226),
        (string) UpdateSupportedSystem(info_Y: 44234),
        (string) UpdateSupportedSystem(info_Y: 44240),
        (string) UpdateSupportedSystem(info_Y: 44248),
        (string) UpdateSupportedSystem(info_Y: 44258),
        (string) UpdateSupportedSystem(info_Y: 44270),
        (string) UpdateSupportedSystem(info_Y: 42818),
        (string) UpdateSupportedSystem(info_Y: 44278),
        (string) UpdateSupportedSystem(info_Y: 44286),
        (string) UpdateSupportedSystem(info_Y: 44180)
      });
      // Two era-name entries.
      LogoutSupportedSystem(a: stubPublisher, b: new string[]
      {
        (string) UpdateSupportedSystem(info_Y: 24258),
        (string) UpdateSupportedSystem(info_Y: 24268)
      });
      m_ParserParam = stubPublisher;
    }

    /// <summary>
    /// These two return constants, true and false, and nothing in this class calls them.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool ExcludeSupportedSystem()
    {
      return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool CustomizeSupportedSystem()
    {
      return false;
    }

    /// <summary>
    /// Math.Floor rounds toward negative infinity, so an offset day of -1 yields year 0 instead of
    /// the 1 that truncation would give.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static double ViewSupportedSystem(double a)
    {
      return Math.Floor(a);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static double InitSupportedSystem(double ident, double connection)
    {
      // Delegates to CalendarMath.Modulo, with ident as the dividend and connection as the
      // divisor.
      return CalendarMath.Modulo(ident, connection);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static UIDate FindSupportedSystem(object a, Date reference)
    {
      // The argument must be a CalendarConverterBase, or the cast throws.
      return ((CalendarConverterBase) a).UpdateGenericPublisher(reference);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object UpdateSupportedSystem(int info_Y)
    {
      // Returns whatever CustomerCustomer.DeleteGenericInitializer yields for the id, typed as
      // object. Callers cast it to string, which throws if it is anything else.
      return CustomerCustomer.DeleteGenericInitializer(info_Y);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool ValidateSupportedSystem(object a, object b)
    {
      // Compares by string value, not reference. Two nulls count as equal, and a non-string
      // argument throws InvalidCastException.
      return (string) a == (string) b;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object ReflectSupportedSystem(object a)
    {
      // Calls through the virtual FillGenericPublisher, so an override in a subclass would supply
      // the tables that ListGenericPublisher reads.
      return ((CalendarConverterBase) a).FillGenericPublisher();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object ResetSupportedSystem(object a)
    {
      // This and the next three helpers each return one table getter's result.
      // ListGenericPublisher maps its four format keys onto them.
      return ((CalendarNameTables) a).CountParam();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object IncludeSupportedSystem(object a)
    {
      return ((CalendarNameTables) a).OrderBridge();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object QuerySupportedSystem(object a)
    {
      return ((CalendarNameTables) a).GetAbbreviatedMonthNames();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object ConnectSupportedSystem(object a)
    {
      return ((CalendarNameTables) a).GetMonthNames();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static Date TestSupportedSystem(object a, double ident)
    {
      // Calls through the virtual GetDateOfDayNumber, so an override would change PrintGenericCode
      // as well.
      return ((CalendarConverterBase) a).GetDateOfDayNumber(ident);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void DisableSupportedSystem()
    {
      // Calls ContextPublisherStub.VerifyFailureUtils with no arguments and uses no result.
      ContextPublisherStub.VerifyFailureUtils();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void CollectSupportedSystem(object a, object b)
    {
      ((CalendarDefinition) a).Abbreviation = (string) b;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void FlushSupportedSystem(object a, int max_ident)
    {
      ((CalendarDefinition) a).SetEpoch(max_ident);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SortSupportedSystem(object a, int previousinfo)
    {
      ((CalendarDefinition) a).SetFirstMonthOfYear(previousinfo);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void VisitSupportedSystem(object a, int itemID)
    {
      ((CalendarDefinition) a).SetFirstDayOfWeek(itemID);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void GetSupportedSystem(object a, int speclength)
    {
      ((CalendarDefinition) a).SetDaysInWeek(speclength);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SearchSupportedSystem(object a, int info_Ptr)
    {
      ((CalendarDefinition) a).SetMonthsInYear(info_Ptr);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetupSupportedSystem(object a, int var1counter)
    {
      ((CalendarDefinition) a).SetMonthsInLeapYear(var1counter);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void ComputeSupportedSystem(object a, int previousinfo)
    {
      ((CalendarDefinition) a).SetNamedMonthsInYear(previousinfo);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void PushSupportedSystem(object a, object b)
    {
      ((CalendarNameTables) a).SetDayNames((string[]) b);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void RunSupportedSystem(object a, object b)
    {
      ((CalendarNameTables) a).SetMonthNames((string[]) b);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void FillSupportedSystem(object a, object b)
    {
      ((CalendarNameTables) a).SetAbbreviatedMonthNames((string[]) b);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void PrintSupportedSystem(object a, object b)
    {
      ((CalendarNameTables) a).SetupBridge((string[]) b);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SelectSupportedSystem(object a, object b)
    {
      ((CalendarNameTables) a).ComputeParam((string[]) b);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void LogoutSupportedSystem(object a, object b)
    {
      ((CalendarNameTables) a).SetEraNames((string[]) b);
    }
  }
}
