/*
 * Holds a calendar's name tables as eight string arrays: day names, abbreviated day names, era
 * names, abbreviated era names, two further arrays reached through CountParam/ComputeParam and
 * OrderBridge/SetupBridge, abbreviated month names, and month names. The readers are public and
 * the writers internal, so only code in this assembly can replace a table. Construction follows
 * the same two steps as CalendarDefinition: AssetSupportedImporter runs
 * ContextPublisherStub.VerifyFailureUtils, and then PrepareSupportedImporter receives the
 * instance.
 */
using System.Runtime.CompilerServices;

namespace Telvozo.Authentication
{
    internal partial class CalendarNameTables
    {
        /// <summary>
        /// Every table is null until its setter runs, because no constructor step fills any of
        /// them, so readers must expect null.
        /// </summary>
        private string[] m_DayNames;
        private string[] m_AbbreviatedDayNames;
        private string[] m_EraNames;
        private string[] m_AbbreviatedEraNames;
        private string[] m_ProductPublisher;
        private string[] m_ManagerPublisher;
        private string[] m_AbbreviatedMonthNames;
        private string[] m_MonthNames;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string[] GetDayNames()
        {
            // Returns the stored array itself, not a copy, so a caller that writes into it changes
            // the table that every later reader sees.
            return m_DayNames;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void SetDayNames(string[] value)
        {
            // Keeps the caller's reference as given: null or an array of any length is accepted,
            // and later edits by the caller show through.
            m_DayNames = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string[] GetAbbreviatedDayNames()
        {
            return m_AbbreviatedDayNames;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void SetAbbreviatedDayNames(string[] value)
        {
            m_AbbreviatedDayNames = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string[] GetEraNames()
        {
            return m_EraNames;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void SetEraNames(string[] value)
        {
            m_EraNames = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string[] GetAbbreviatedEraNames()
        {
            return m_AbbreviatedEraNames;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void SetAbbreviatedEraNames(string[] value)
        {
            m_AbbreviatedEraNames = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string[] CountParam()
        {
            // Returns the array written by ComputeParam by reference, in the same way as the other
            // readers.
            return m_ProductPublisher;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ComputeParam(string[] i)
        {
            m_ProductPublisher = i;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string[] OrderBridge()
        {
            return m_ManagerPublisher;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void SetupBridge(string[] instance)
        {
            // SetupBridge is the only writer of the array that OrderBridge returns.
            m_ManagerPublisher = instance;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string[] GetAbbreviatedMonthNames()
        {
            return m_AbbreviatedMonthNames;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void SetAbbreviatedMonthNames(string[] value)
        {
            m_AbbreviatedMonthNames = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string[] GetMonthNames()
        {
            return m_MonthNames;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void SetMonthNames(string[] value)
        {
            m_MonthNames = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CalendarNameTables()
        {
            AssetSupportedImporter();
            // This runs only after the check above returns. PrepareSupportedImporter has an empty
            // body, so every table stays null.
            PrepareSupportedImporter(this);
        }

        internal static void PrepareSupportedImporter(object instance)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RegisterSupportedRepository()
        {
            // This pair returns fixed values, true here and false below, and neither depends on
            // any table.
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RevertSupportedRepository()
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AssetSupportedImporter()
        {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }
    }
}
