using System.Runtime.CompilerServices;

namespace Reports
{
    internal partial class ReportBuilder
    {
        /// <summary>
        /// Call-site slots for the dynamic member reads in the DelegateCache; each is created on
        /// first use and then reused.
        /// </summary>
        private static class DynamicCallSites
        {
            public static CallSite<System.Func<CallSite, object, object>> DynamicCallSite03;
            public static CallSite<System.Func<CallSite, object, object>> DynamicCallSite04;
            public static CallSite<System.Func<CallSite, object, object>> DynamicCallSite05;
            public static CallSite<System.Func<CallSite, object, object>> DynamicCallSite06;
            public static CallSite<System.Func<CallSite, object, object>> DynamicCallSite07;
            public static CallSite<System.Func<CallSite, object, object>> DynamicCallSite08;
            public static CallSite<System.Func<CallSite, object, object>> DynamicCallSite09;
            public static CallSite<System.Func<CallSite, object, object>> DynamicCallSite10;
            public static CallSite<System.Func<CallSite, object, object>> DynamicCallSite11;
            public static CallSite<System.Func<CallSite, object, object>> DynamicCallSite12;
            public static CallSite<System.Func<CallSite, object, object>> DynamicCallSite13;
            public static CallSite<System.Func<CallSite, object, object>> DynamicCallSite14;
            public static CallSite<System.Func<CallSite, object, object>> DynamicCallSite15;
            public static CallSite<System.Func<CallSite, object, object>> DynamicCallSite16;
        }

        private sealed partial class DelegateCache
        {
            /// <summary>
            /// The one shared instance, made by the static constructor; its methods serve the
            /// report queries as delegates.
            /// </summary>
            internal static readonly DelegateCache SortKeySelectors;
        }

        internal static System.Object GetReportText(System.Int32 a) { return Localization3.StringTable.GetString(a); }
        internal static void AddChildElement(System.Object a, System.Object b) { ((System.Xml.Linq.XContainer)a).Add(b); }
        internal static System.Object GetSettings() { return Telvozo.MyFamilyTree.Properties.Settings.Default; }
        internal static System.Object GetDataInstance() { return global::FamilyTree.Persistence.FamilyTreeContext.Instance; }
        internal static System.Object GetCurrentCulture() { return System.Globalization.CultureInfo.CurrentCulture; }
        internal static System.Object GetInvariantCulture() { return System.Globalization.CultureInfo.InvariantCulture; }
        internal static System.Object GetSelectedPerson(System.Object a) { return ((Model.WebReportViewModel)a).SelectedPerson; }
        internal static System.Object GetSelectedFamily(System.Object a) { return ((Model.WebReportViewModel)a).SelectedFamily; }
        internal static Telvozo.MyFamilyTree.WebReportType GetReportType(System.Object a) { return ((Model.WebReportViewModel)a).ReportType; }
        internal static System.Object GetCalendarDescriptorOf(System.Object a) { return ((Model.WebReportViewModel)a).CalendarDescriptor; }
        internal static void SetCalendarDescriptor(System.Object a, System.Object b) { ((Model.WebReportViewModel)a).CalendarDescriptor = (Telvozo.MyFamilyTree.CalendarDescriptor)b; }
        internal static System.Object GetCalendarDescriptor(System.Object a) { return ((Telvozo.MyFamilyTree.Properties.Settings)a).Reports_CalendarDescriptor; }
        internal static System.Object FormatMessage3(System.Object a, System.Object b, System.Object c) { return string.Format((System.IFormatProvider)a, (string)b, c); }
        internal static System.Object FormatMessage4(System.Object a, System.Object b, System.Object c, System.Object d) { return string.Format((System.IFormatProvider)a, (string)b, c, d); }
        internal static System.Object FormatMessage5(System.Object a, System.Object b, System.Object c, System.Object d, System.Object e) { return string.Format((System.IFormatProvider)a, (string)b, c, d, e); }
        internal static System.Boolean IsBlank(System.Object a) { return string.IsNullOrWhiteSpace((string)a); }
        internal static System.Object CombinePath(System.Object a, System.Object b) { return System.IO.Path.Combine((string)a, (string)b); }
        internal static System.Object GetFactDate(System.Object a) { return ((Telvozo.MyFamilyTree.Fact)a).FactDate; }
        internal static System.Object GetCustomDateSummary(System.Object a) { return ((Telvozo.MyFamilyTree.CustomDate)a).TextSummary; }
        internal static System.Object GetFactLocalizedTag(System.Object a) { return ((Telvozo.MyFamilyTree.Fact)a).LocalizedTag; }
        internal static System.Object GetObjectId(System.Object a) { return ((Telvozo.MyFamilyTree.ObjectBase)a).Id; }
        internal static System.Object GetBirthDate(System.Object a) { return ((Telvozo.MyFamilyTree.Person)a).BirthDate; }
        internal static System.Object GetDeathDate(System.Object a) { return ((Telvozo.MyFamilyTree.Person)a).DeathDate; }
        internal static System.Object ToXName(System.Object a) { return (System.Xml.Linq.XName)(string)a; }
        internal static System.Object GetDefaultValue() { return BuildEmptyElement(); }
        internal static System.Boolean MoveEnumerator(System.Object a) { return ((System.Collections.IEnumerator)a).MoveNext(); }
        internal static void DisposeEnumerator(System.Object a) { ((System.IDisposable)a).Dispose(); }
        internal static System.Boolean IsNotEmpty(System.Object a) { return a != null; }
        internal static System.Object GetFullPath(System.Object a) { return ((Telvozo.MyFamilyTree.PackagedFile)a).FullyQualifiedPath; }
        internal static System.Object GetNoDataTitle() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_NoData; }
        internal static System.Object GetNoResultsTitle() { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_NoResultsFound; }
    }
}
