/*
 * Builds one shared calendar description and one shared set of name tables in the static
 * constructor. The override methods then hand out those same objects, so every instance reads
 * identical data. Each value is set through a small static helper that casts an untyped target to
 * its real type and calls one setter. Every display string comes from a numeric lookup through
 * PostSupportedFilter. Two offset dictionaries are also built once and returned unchanged.
 */
using System.Collections.Generic;
using Telvozo.Authentication;
using Telvozo.Stubs;
using MyFamilyTree.Exceptions;
using MyFamilyTree.Messages;
using MyFamilyTree.Workers;

namespace MyFamilyTree.Configurations {
  internal class ThaiBuddhistCalendarConverter : OffsetGregorianCalendarConverter {
    /// <summary>
    /// Assigned only in the static constructor and stored as object, so every read needs a cast to
    /// CalendarDefinition.
    /// </summary>
    private static readonly object _ValueCode;
    private static readonly object dicCode;
    /// <summary>
    /// Both dictionaries share the same two keys, double.MinValue and -198326. This one maps both
    /// keys to 543, while customerCode maps them to 0 and 1.
    /// </summary>
    private static readonly Dictionary<double, int> _ListenerCode;
    private static readonly Dictionary<double, int> customerCode;

    /// <summary>
    /// Returns the same shared instance on every call, so any change made through it is seen by all
    /// converters.
    /// </summary>
    internal override CalendarDefinition GetCalendarDefinition() {
      return (CalendarDefinition)_ValueCode;
    }
    /// <summary>
    /// The cast of the stored object throws if dicCode does not hold a CalendarNameTables.
    /// </summary>
    internal override CalendarNameTables FillGenericPublisher() {
      return (CalendarNameTables)dicCode;
    }
    /// <summary>
    /// Returns the same object as FillGenericPublisher, so changes through either one affect both.
    /// </summary>
    internal override CalendarNameTables RemoveGenericPublisher() {
      return (CalendarNameTables)dicCode;
    }
    internal override Dictionary<double, int> CreateGenericPublisher() {
      return _ListenerCode;
    }
    internal override Dictionary<double, int> DestroyGenericPublisher() {
      return customerCode;
    }
    /// <summary>
    /// ConcatSupportedFilter also runs in the static constructor, so it runs once when the type is
    /// first used and again for each new instance.
    /// </summary>
    public ThaiBuddhistCalendarConverter() {
      ConcatSupportedFilter();
    }
    /// <summary>
    /// Runs once, before the type is first used. If any lookup or cast here throws, the runtime
    /// raises TypeInitializationException and the type stays unusable.
    /// </summary>
    static ThaiBuddhistCalendarConverter() {
      CalendarNameTables publisher = default;
      // PatchSupportedFilter always returns true, so this branch always runs and publisher is
      // non-null before the name setters that follow it.
      if (PatchSupportedFilter()) {
        ConcatSupportedFilter();
        var message = new CalendarDefinition();
        CompareSupportedFilter(message, PostSupportedFilter(27134));
        // Epoch, first month and first day of week are all set to 1. The week has 7 days, and
        // ordinary and leap years both have 12 months, all of them named.
        CallSupportedFilter(message, 1);
        CreateSupportedFilter(message, 1);
        InterruptSupportedFilter(message, 1);
        PublishSupportedFilter(message, 7);
        AddSupportedFilter(message, 12);
        InsertSupportedFilter(message, 12);
        CalcSupportedFilter(message, 12);
        _ValueCode = message;
        publisher = new CalendarNameTables();
        // Holds seven day names, matching the 7 days per week set above.
        OrderSupportedFilter(publisher, new string[]{(string)PostSupportedFilter(27144), (string)PostSupportedFilter(27162), (string)PostSupportedFilter(27178), (string)PostSupportedFilter(27194), (string)PostSupportedFilter(27204), (string)PostSupportedFilter(27224), (string)PostSupportedFilter(27238)});
      }
      CancelSupportedFilter(publisher, new string[]{(string)PostSupportedFilter(27252), (string)PostSupportedFilter(27262), (string)PostSupportedFilter(27270), (string)PostSupportedFilter(27278), (string)PostSupportedFilter(27286), (string)PostSupportedFilter(27296), (string)PostSupportedFilter(27304)});
      // Both month arrays hold 13 entries with an empty first slot, so month numbers 1 to 12 index
      // their names directly.
      CloneSupportedFilter(publisher, new string[]{string.Empty, (string)PostSupportedFilter(27312), (string)PostSupportedFilter(27328), (string)PostSupportedFilter(27352), (string)PostSupportedFilter(27368), (string)PostSupportedFilter(27384), (string)PostSupportedFilter(27402), (string)PostSupportedFilter(27422), (string)PostSupportedFilter(27440), (string)PostSupportedFilter(27458), (string)PostSupportedFilter(27476), (string)PostSupportedFilter(27492), (string)PostSupportedFilter(27514)});
      EnableSupportedFilter(publisher, new string[]{string.Empty, (string)PostSupportedFilter(27532), (string)PostSupportedFilter(27544), (string)PostSupportedFilter(27556), (string)PostSupportedFilter(27570), (string)PostSupportedFilter(27584), (string)PostSupportedFilter(27596), (string)PostSupportedFilter(27610), (string)PostSupportedFilter(27622), (string)PostSupportedFilter(27634), (string)PostSupportedFilter(27646), (string)PostSupportedFilter(27658), (string)PostSupportedFilter(27670)});
      // Sets two era names.
      RestartSupportedFilter(publisher, new string[]{(string)PostSupportedFilter(23424), (string)PostSupportedFilter(23436)});
      dicCode = publisher;
      _ListenerCode = new Dictionary<double, int>(){{ double.MinValue, 543 }, { -198326d, 543 }};
      customerCode = new Dictionary<double, int>(){{ double.MinValue, 0 }, { -198326d, 1 }};
    }
    internal static void ConcatSupportedFilter() {
      ContextPublisherStub.VerifyFailureUtils();
    }
    internal static bool PatchSupportedFilter() {
      return true;
    }
    internal static bool StopSupportedFilter() {
      return false;
    }
    /// <summary>
    /// Callers cast the result to string. A returned object that is not a string makes that cast
    /// throw InvalidCastException.
    /// </summary>
    internal static object PostSupportedFilter(int info_Y) {
      return CustomerCustomer.DeleteGenericInitializer(info_Y);
    }
    /// <summary>
    /// Each setter helper takes its target as object and casts it first, so passing the wrong type
    /// throws InvalidCastException before any setter runs.
    /// </summary>
    internal static void CompareSupportedFilter(object target, object value) {
      ((CalendarDefinition)target).Abbreviation = (string)value;
    }
    internal static void CallSupportedFilter(object target, int max_ident) {
      ((CalendarDefinition)target).SetEpoch(max_ident);
    }
    internal static void CreateSupportedFilter(object target, int previousinfo) {
      ((CalendarDefinition)target).SetFirstMonthOfYear(previousinfo);
    }
    internal static void InterruptSupportedFilter(object target, int itemID) {
      ((CalendarDefinition)target).SetFirstDayOfWeek(itemID);
    }
    internal static void PublishSupportedFilter(object target, int speclength) {
      ((CalendarDefinition)target).SetDaysInWeek(speclength);
    }
    internal static void AddSupportedFilter(object target, int info_Ptr) {
      ((CalendarDefinition)target).SetMonthsInYear(info_Ptr);
    }
    internal static void InsertSupportedFilter(object target, int counter) {
      ((CalendarDefinition)target).SetMonthsInLeapYear(counter);
    }
    internal static void CalcSupportedFilter(object target, int previousinfo) {
      ((CalendarDefinition)target).SetNamedMonthsInYear(previousinfo);
    }
    /// <summary>
    /// The name helpers also cast value to string[], so they expect a whole array, not a single
    /// string.
    /// </summary>
    internal static void OrderSupportedFilter(object target, object value) {
      ((CalendarNameTables)target).SetDayNames((string[])value);
    }
    internal static void CancelSupportedFilter(object target, object value) {
      ((CalendarNameTables)target).SetAbbreviatedDayNames((string[])value);
    }
    internal static void CloneSupportedFilter(object target, object value) {
      ((CalendarNameTables)target).SetMonthNames((string[])value);
    }
    internal static void EnableSupportedFilter(object target, object value) {
      ((CalendarNameTables)target).SetAbbreviatedMonthNames((string[])value);
    }
    internal static void RestartSupportedFilter(object target, object value) {
      ((CalendarNameTables)target).SetEraNames((string[])value);
    }
  }
}
