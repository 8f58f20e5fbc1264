/*
 * Supplies a Taiwan-calendar description to the OffsetGregorianCalendarConverter base: a fixed
 * CalendarDefinition, two year lookup tables, and month, day and era name tables. The static
 * constructor builds all of these once, and the overrides just return the static fields.
 * EnableGenericPublisher replaces the shared name tables in _ComparatorCode. It reads them from a
 * culture that offers TaiwanCalendar, or rebuilds them from the default arrays when the culture
 * does not. Because _ComparatorCode is static, a switch made through any instance is seen by every
 * instance and by both name-table getters.
 */
using Telvozo.Authentication;
using Telvozo.Stubs;
using MyFamilyTree.Exceptions;
using MyFamilyTree.Messages;
using MyFamilyTree.Workers;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;

namespace MyFamilyTree.Factories
{
    internal class TaiwanCalendarConverter : OffsetGregorianCalendarConverter
  {
    /// <summary>
    /// CalendarDefinition built by the static constructor; it is assigned only there, and
    /// GetCalendarDefinition returns it.
    /// </summary>
    private static readonly object m_RulesCode;
    /// <summary>
    /// Default name tables built by the static constructor. Era names are copied from here in both
    /// branches of EnableGenericPublisher, so a culture never changes them.
    /// </summary>
    private static readonly object _SetterCode;
    /// <summary>
    /// Current name tables. This starts as the very same instance as _SetterCode, and
    /// EnableGenericPublisher gives it a new instance on each rebuild.
    /// </summary>
    private static object _ComparatorCode;
    /// <summary>
    /// This dictionary and m_AttributeCode share the same two keys, double.MinValue and 697978;
    /// this one maps both keys to -1911.
    /// </summary>
    private static readonly Dictionary<double, int> printerCode;
    /// <summary>
    /// Same keys as printerCode, mapped to 0 and 1 respectively.
    /// </summary>
    private static readonly Dictionary<double, int> m_AttributeCode;

    [MethodImpl(MethodImplOptions.NoInlining)] [SpecialName]
    internal override CalendarDefinition GetCalendarDefinition()
    {
      return (CalendarDefinition) TaiwanCalendarConverter.m_RulesCode;
    }

    /// <summary>
    /// FillGenericPublisher and RemoveGenericPublisher both return whatever _ComparatorCode holds
    /// at call time, so their results follow the latest EnableGenericPublisher call.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] [SpecialName]
    internal override CalendarNameTables FillGenericPublisher()
    {
      return (CalendarNameTables) _ComparatorCode;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] [SpecialName]
    internal override CalendarNameTables RemoveGenericPublisher()
    {
      return (CalendarNameTables) _ComparatorCode;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] [SpecialName]
    internal override Dictionary<double, int> CreateGenericPublisher()
    {
      return printerCode;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] [SpecialName]
    internal override Dictionary<double, int> DestroyGenericPublisher()
    {
      return m_AttributeCode;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override void EnableGenericPublisher(CultureInfo i)
    {
      // A null culture leaves the current tables untouched.
      if (i == null)
        return;
      object requestedName = ListSupportedFilter(i);
      CultureInfo currentCulture = CustomizeBroadcaster();
      object currentName;
      if (currentCulture == null)
      {
        currentName = null;
      }
      else
      {
        currentName = ListSupportedFilter(currentCulture);
      }

      // Ordinal comparison of culture names; if the requested culture matches the one from
      // CustomizeBroadcaster, the existing tables are kept. When CustomizeBroadcaster yields null,
      // the comparison is false because CultureInfo.Name is never null, so the rebuild goes ahead.
      if (DestroySupportedFilter(requestedName, currentName))
        return;

      VerifyBroadcaster(i);
      // Setting DateTimeFormat.Calendar to a calendar outside the culture's OptionalCalendars
      // throws ArgumentOutOfRangeException, so this check must pass before the assignment further
      // down is reached.
      if (((IEnumerable<System.Globalization.Calendar>) PopSupportedFilter(i)).FirstOrDefault(calendar => calendar is TaiwanCalendar) == null)
      {
        // Fallback: fresh tables filled with the arrays that the default tables' getters return,
        // so names match the static defaults.
        CalendarNameTables defaults = new CalendarNameTables();
        ExcludeSupportedFilter(defaults, IncludeSupportedFilter(_SetterCode));
        CustomizeSupportedFilter(defaults, TestSupportedFilter(_SetterCode));
        ViewSupportedFilter(defaults, FlushSupportedFilter(_SetterCode));
        InitSupportedFilter(defaults, SortSupportedFilter(_SetterCode));
        UpdateSupportedFilter(defaults, FindSupportedFilter(_SetterCode));
        _ComparatorCode = defaults;
        return;
      }

      CalendarNameTables publisher = new CalendarNameTables();
      // Month arrays get one extra slot so that month n sits at index n, as in the defaults. For
      // example, if ManageBroadcaster() returns 12, the array has 13 entries, names go into 1..12,
      // and slot 0 stays null rather than empty.
      ExcludeSupportedFilter(publisher, new string[ManageBroadcaster() + 1]);
      CustomizeSupportedFilter(publisher, new string[ManageBroadcaster() + 1]);
      ViewSupportedFilter(publisher, new string[DefineBroadcaster()]);
      InitSupportedFilter(publisher, new string[DefineBroadcaster()]);
      // Era names are not read from the culture; they are taken from the default tables.
      UpdateSupportedFilter(publisher, FindSupportedFilter(_SetterCode));
      _ComparatorCode = publisher;

      // A CultureInfo created by its constructor is writable, so its calendar can be changed even
      // when i is read-only, and i itself is left unchanged.
      CultureInfo culture = new CultureInfo((string) ListSupportedFilter(i));
      // Assigning the calendar makes this DateTimeFormatInfo report that calendar's names, which
      // is why the name reads below come after it.
      ReflectSupportedFilter(ValidateSupportedFilter(culture), new TaiwanCalendar());
      // DateTimeFormatInfo month arrays have 13 entries, the last empty for twelve-month
      // calendars. Dropping blank entries leaves the real names, and ManageBroadcaster() of them
      // are copied starting at index 1. If fewer remain, List.CopyTo throws ArgumentException, and
      // _ComparatorCode is left holding the partly filled tables assigned above.
      QuerySupportedFilter(((IEnumerable<string>) ResetSupportedFilter(ValidateSupportedFilter(culture))).Where(name => !string.IsNullOrWhiteSpace(name)).ToList(), 0, IncludeSupportedFilter(_ComparatorCode), 1, ManageBroadcaster());
      QuerySupportedFilter(((IEnumerable<string>) ConnectSupportedFilter(ValidateSupportedFilter(culture))).Where(name => !string.IsNullOrWhiteSpace(name)).ToList(), 0, TestSupportedFilter(_ComparatorCode), 1, ManageBroadcaster());
      // Day-name arrays are replaced whole with the filtered culture arrays, so day names start at
      // index 0, unlike month names.
      ViewSupportedFilter(_ComparatorCode, ((IEnumerable<string>) DisableSupportedFilter(ValidateSupportedFilter(culture))).Where(name => !string.IsNullOrWhiteSpace(name)).ToArray());
      InitSupportedFilter(_ComparatorCode, ((IEnumerable<string>) CollectSupportedFilter(ValidateSupportedFilter(culture))).Where(name => !string.IsNullOrWhiteSpace(name)).ToArray());
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public TaiwanCalendarConverter()
    {
      // The static constructor has always finished before this runs, so the static tables already
      // exist.
      VisitSupportedFilter();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    static TaiwanCalendarConverter()
    {
      // Runs before any static field is built.
      VisitSupportedFilter();

      // Definition values: epoch 1, first month 1, first day of week 1, seven days per week, and
      // twelve months in ordinary and leap years, all twelve named.
      CalendarDefinition era = new CalendarDefinition();
      SearchSupportedFilter(era, GetSupportedFilter(27682));
      SetupSupportedFilter(era, 1);
      ComputeSupportedFilter(era, 1);
      PushSupportedFilter(era, 1);
      RunSupportedFilter(era, 7);
      FillSupportedFilter(era, 12);
      PrintSupportedFilter(era, 12);
      SelectSupportedFilter(era, 12);
      m_RulesCode = era;

      CalendarNameTables names = new CalendarNameTables();
      // Seven full and seven abbreviated day names, each fetched as text by integer key through
      // GetSupportedFilter.
      InitSupportedFilter(names, new string[] { (string) GetSupportedFilter(26226), (string) GetSupportedFilter(26236), (string) GetSupportedFilter(26246), (string) GetSupportedFilter(26256), (string) GetSupportedFilter(26266), (string) GetSupportedFilter(26276), (string) GetSupportedFilter(26286) });
      ViewSupportedFilter(names, new string[] { (string) GetSupportedFilter(26296), (string) GetSupportedFilter(26304), (string) GetSupportedFilter(26312), (string) GetSupportedFilter(26320), (string) GetSupportedFilter(26328), (string) GetSupportedFilter(26336), (string) GetSupportedFilter(26344) });
      // Both month arrays have 13 entries with an empty slot 0, so month n is at index n. They use
      // the same keys, so they hold equal strings in separate arrays.
      CustomizeSupportedFilter(names, new string[] { string.Empty, (string) GetSupportedFilter(27032), (string) GetSupportedFilter(27040), (string) GetSupportedFilter(27048), (string) GetSupportedFilter(27056), (string) GetSupportedFilter(27064), (string) GetSupportedFilter(27072), (string) GetSupportedFilter(27080), (string) GetSupportedFilter(27088), (string) GetSupportedFilter(27096), (string) GetSupportedFilter(27104), (string) GetSupportedFilter(27114), (string) GetSupportedFilter(27124) });
      ExcludeSupportedFilter(names, new string[] { string.Empty, (string) GetSupportedFilter(27032), (string) GetSupportedFilter(27040), (string) GetSupportedFilter(27048), (string) GetSupportedFilter(27056), (string) GetSupportedFilter(27064), (string) GetSupportedFilter(27072), (string) GetSupportedFilter(27080), (string) GetSupportedFilter(27088), (string) GetSupportedFilter(27096), (string) GetSupportedFilter(27104), (string) GetSupportedFilter(27114), (string) GetSupportedFilter(27124) });
      // Two era names.
      UpdateSupportedFilter(names, new string[] { (string) GetSupportedFilter(26380), (string) GetSupportedFilter(26390) });
      _SetterCode = names;
      // Until EnableGenericPublisher rebuilds them, the current tables are the defaults
      // themselves, not a copy.
      _ComparatorCode = _SetterCode;

      printerCode = new Dictionary<double, int>() { { double.MinValue, -1911 }, { 697978d, -1911 } };
      m_AttributeCode = new Dictionary<double, int>() { { double.MinValue, 0 }, { 697978d, 1 } };
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object ListSupportedFilter(object a)
    {
      // Throws InvalidCastException if the argument is not a CultureInfo; the other casting
      // helpers below behave the same way for their types.
      return (object) ((CultureInfo) a).Name;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool DestroySupportedFilter(object a, object b)
    {
      // String == compares ordinally and case-sensitively; null equals only null.
      return (string) a == (string) b;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object PopSupportedFilter(object a)
    {
      return (object) ((CultureInfo) a).OptionalCalendars;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void ExcludeSupportedFilter(object a, object b)
    {
      ((CalendarNameTables) a).SetAbbreviatedMonthNames((string[]) b);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void CustomizeSupportedFilter(object a, object b)
    {
      ((CalendarNameTables) a).SetMonthNames((string[]) b);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void ViewSupportedFilter(object a, object b)
    {
      ((CalendarNameTables) a).SetAbbreviatedDayNames((string[]) b);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void InitSupportedFilter(object a, object b)
    {
      ((CalendarNameTables) a).SetDayNames((string[]) b);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object FindSupportedFilter(object a)
    {
      return (object) ((CalendarNameTables) a).GetEraNames();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void UpdateSupportedFilter(object a, object b)
    {
      ((CalendarNameTables) a).SetEraNames((string[]) b);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object ValidateSupportedFilter(object a)
    {
      // A writable culture's DateTimeFormat is itself writable, which ReflectSupportedFilter
      // needs.
      return (object) ((CultureInfo) a).DateTimeFormat;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void ReflectSupportedFilter(object a, object b)
    {
      ((DateTimeFormatInfo) a).Calendar = (System.Globalization.Calendar) b;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object ResetSupportedFilter(object a)
    {
      return (object) ((DateTimeFormatInfo) a).AbbreviatedMonthNames;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object IncludeSupportedFilter(object a)
    {
      return (object) ((CalendarNameTables) a).GetAbbreviatedMonthNames();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void QuerySupportedFilter(object a, int b, object c, int d, int e)
    {
      ((List<string>) a).CopyTo(b, (string[]) c, d, e);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object ConnectSupportedFilter(object a)
    {
      return (object) ((DateTimeFormatInfo) a).MonthNames;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object TestSupportedFilter(object a)
    {
      return (object) ((CalendarNameTables) a).GetMonthNames();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object DisableSupportedFilter(object a)
    {
      return (object) ((DateTimeFormatInfo) a).AbbreviatedDayNames;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object CollectSupportedFilter(object a)
    {
      return (object) ((DateTimeFormatInfo) a).DayNames;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object FlushSupportedFilter(object a)
    {
      return (object) ((CalendarNameTables) a).GetAbbreviatedDayNames();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object SortSupportedFilter(object a)
    {
      return (object) ((CalendarNameTables) a).GetDayNames();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool AwakeSupportedFilter()
    {
      return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool MoveSupportedFilter()
    {
      return false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void VisitSupportedFilter()
    {
      // Called first by both constructors.
      ContextPublisherStub.VerifyFailureUtils();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetSupportedFilter(int info_Y)
    {
      // Returns the object stored under the integer key by
      // CustomerCustomer.DeleteGenericInitializer. Callers here cast it to string, so a non-string
      // value throws InvalidCastException.
      return CustomerCustomer.DeleteGenericInitializer(info_Y);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SearchSupportedFilter(object a, object b)
    {
      ((CalendarDefinition) a).Abbreviation = (string) b;
    }

    /// <summary>
    /// These setters pass values straight to CalendarDefinition; no range checks happen at this
    /// level.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetupSupportedFilter(object a, int max_ident)
    {
      ((CalendarDefinition) a).SetEpoch(max_ident);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void ComputeSupportedFilter(object a, int previousinfo)
    {
      ((CalendarDefinition) a).SetFirstMonthOfYear(previousinfo);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void PushSupportedFilter(object a, int itemID)
    {
      ((CalendarDefinition) a).SetFirstDayOfWeek(itemID);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void RunSupportedFilter(object a, int speclength)
    {
      ((CalendarDefinition) a).SetDaysInWeek(speclength);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void FillSupportedFilter(object a, int info_Ptr)
    {
      ((CalendarDefinition) a).SetMonthsInYear(info_Ptr);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void PrintSupportedFilter(object a, int counter)
    {
      ((CalendarDefinition) a).SetMonthsInLeapYear(counter);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SelectSupportedFilter(object a, int previousinfo)
    {
      ((CalendarDefinition) a).SetNamedMonthsInYear(previousinfo);
    }
  }
}
