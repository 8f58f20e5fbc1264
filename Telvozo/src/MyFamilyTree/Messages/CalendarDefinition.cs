/*
 * Stores one calendar's layout as plain values: an abbreviation, an epoch, the first month of the
 * year, the first day of the week, the week length, month counts for ordinary and leap years, and
 * a count of named months. Each value sits behind a get/set pair that stores and returns it
 * unchanged, with no range or consistency checks. Construction runs DeleteSupportedImporter, which
 * calls ContextPublisherStub.VerifyFailureUtils, and then passes the new object to
 * PatchSupportedImporter.
 */
using System.Runtime.CompilerServices;
namespace MyFamilyTree.Messages
{
    internal partial class CalendarDefinition
    {
        private string abbreviation;
        private int epoch;
        private int firstMonthOfYear;
        private int firstDayOfWeek;
        private int daysInWeek;
        private int monthsInYear;
        /// <summary>
        /// This is kept apart from monthsInYear, and nothing ties the two together, so a leap-year
        /// count lower than the ordinary count is stored as given.
        /// </summary>
        private int monthsInLeapYear;
        private int namedMonthsInYear;

        public string Abbreviation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return abbreviation; }
            // NoInlining on each accessor keeps every read and write as a real call, rather than a
            // direct field access at the call site.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { abbreviation = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetEpoch() { return epoch; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetEpoch(int value) { epoch = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetFirstMonthOfYear() { return firstMonthOfYear; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetFirstMonthOfYear(int value) { firstMonthOfYear = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetFirstDayOfWeek() { return firstDayOfWeek; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetFirstDayOfWeek(int value) { firstDayOfWeek = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetDaysInWeek() { return daysInWeek; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetDaysInWeek(int value) { daysInWeek = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetMonthsInYear() { return monthsInYear; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetMonthsInYear(int value) { monthsInYear = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetMonthsInLeapYear() { return monthsInLeapYear; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetMonthsInLeapYear(int value) { monthsInLeapYear = value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetNamedMonthsInYear() { return namedMonthsInYear; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetNamedMonthsInYear(int value) { namedMonthsInYear = value; }

        /// <summary>
        /// The order is the same as in CalendarNameTables: the shared check runs first, then the partial
        /// setup gets this instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CalendarDefinition()
        {
            DeleteSupportedImporter();
            // Any exception from the check above propagates out of the constructor, so this call
            // runs only when that check returns normally.
            PatchSupportedImporter(this);
        }

        /// <summary>
        /// Takes the instance as object and has an empty body, so after construction every field
        /// still holds its default: null for the abbreviation and zero for each number.
        /// </summary>
        internal static void PatchSupportedImporter(object instance)
        {
        }

        /// <summary>
        /// Both of these return a constant and read no state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ChangeSupportedImporter() { return true; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DefineSupportedImporter() { return false; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DeleteSupportedImporter() { Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils(); }
    }
}
