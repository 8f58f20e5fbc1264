/*
 * Filters report type entries for a search: entries of any other type are rejected, empty search
 * text keeps every report type, and otherwise either localized name must match.
 */
using Telvozo.MyFamilyTree;
using Telvozo.Stubs;
using MyFamilyTree.Workers;

namespace MyFamilyTree.Serialization
{
    internal sealed class ReportTypeFilter : Telvozo.MyFamilyTree.Filter
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ReportTypeFilter()
        {
            ContextPublisherStub.VerifyFailureUtils();
        }

        /// <summary>
        /// Decides whether a report type matches the current search text.
        /// </summary>
        /// <param name="param"> The report type to check.</param>
        /// <returns>true|false</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool FilterCallback(object param)
        {
            var reportType = param as ReportsViewModel.ReportTypeViewModel;
            // The type check runs before the IsEmpty check, so foreign items stay hidden even with
            // no search text.
            if (reportType == null) return false;

            if (IsEmpty) return true;

            // Also matching the localized group name lets a search for a group keep every report
            // type in that group.
            return Matches((string)EnumLocalizationExtensions.LocalizedValue(reportType.ReportType)) ||
                   Matches((string)EnumLocalizationExtensions.LocalizedValue(reportType.ReportGroup));
        }
    }
}
