/*
 * Holds the settings for one web report (its type, the chosen person or family, content switches,
 * display scale and calendar) and turns them into the strings shown for that report. The report
 * type drives most of the logic: ReportTitle, BuildSubtitle, BuildReportLabel and HasReportSubject
 * all switch on it, grouping the person-centred types, the two family types and a tree-wide
 * default. Every person name passes through GetName, which applies the privacy filter before
 * formatting. The DPI scale values have private setters and are filled only by ResetSelection, so
 * call it before reading them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using Telvozo.MyFamilyTreeLocalization;
using Telvozo.MyFamilyTree;
using FamilyTree.Relations;
using FamilyTree.Persistence;
using Conversion;
using PersonVisibility;
using Dpi;
using App.Theming;
using Localization3;
using Properties = Telvozo.MyFamilyTreeLocalization.Properties;

namespace Model
{
    internal class WebReportViewModel
    {
        private Person selectedPerson;
        private Family selectedFamily;
        private WebReportType reportType;
        private bool includeNotes;
        private bool includeSources;
        private bool includeChildren;
        private string reportSubtitle;
        private bool isCompact;
        private double dpiScaleX;
        private double dpiScaleY;
        private CalendarDescriptor calendarDescriptor;
        /// <summary>
        /// ResetSelection sets these two identifiers to empty strings rather than null.
        /// </summary>
        private string taskSourceId;
        private string taskRepositoryId;

        public Person SelectedPerson
        {
            get { return selectedPerson; }
            set { selectedPerson = value; }
        }

        public Family SelectedFamily
        {
            get { return selectedFamily; }
            set { selectedFamily = value; }
        }

        /// <summary>
        /// Returns a new list that starts with the selected person, or an empty list when none is
        /// selected. It is not de-duplicated as a whole: someone found through two relation kinds
        /// appears twice.
        /// </summary>
        public List<Person> GetRelatedPeople()
        {
            List<Person> pe = new List<Person>();
            if (SelectedPerson != null)
            {
                pe.Add(SelectedPerson);
                // The four relation kinds are appended in this fixed order, so callers see the
                // person's own entry first, followed by the blocks of kinds 0, 13, 7 and 18.
                pe.AddRange(RelationExtensions.GetPeopleByRelationKind0(SelectedPerson));
                pe.AddRange(RelationExtensions.GetPeopleByRelationKind13(SelectedPerson));
                pe.AddRange(RelationExtensions.GetPeopleByRelationKind7(SelectedPerson));
                pe.AddRange(RelationExtensions.GetPeopleByRelationKind18(SelectedPerson));
                // Follows kind 15 twice from the selected person. For example, if A links by kind
                // 15 to B and C, and both B and C link to D, then D is reached twice but kept once
                // by Distinct.
                List<Person> groupChild = RelationExtensions.GetPeopleByRelationKind15(SelectedPerson).SelectMany(child => RelationExtensions.GetPeopleByRelationKind15(child), (child, grandchild) => grandchild).Distinct().ToList();
                // Follows kind 15 once more from the two-hop set. This is lazy, but it is consumed
                // immediately by AddRange below. People reached in a single hop of kind 15 are
                // never added.
                IEnumerable<Person> groupGrandChild = groupChild.SelectMany(grandchild => RelationExtensions.GetPeopleByRelationKind15(grandchild), (grandchild, greatGrandchild) => greatGrandchild).Distinct();
                pe.AddRange(groupChild);
                pe.AddRange(groupGrandChild);
            }
            return pe;
        }

        internal string ReportTitle
        {
            get
            {
                // The three timeline types share one title. Every other type builds a resource key
                // from its enum name, so Ahnentafel looks up "Report_Ahnentafel_Title". Renaming
                // an enum member therefore changes the key that is looked up.
                switch (ReportType)
                {
                    case WebReportType.PersonTimeline:
                        return Properties.Resources.Reports_Timeline;

                    case WebReportType.FamilyTimeline:
                        return Properties.Resources.Reports_Timeline;

                    case WebReportType.TreeTimeline:
                        return Properties.Resources.Reports_Timeline;

                    default:
                        return LocalizationManager.GetStringWithFallBack("Report_" + ReportType.ToString() + "_Title");
                }
            }
        }

        /// <summary>
        /// Uses full names (Enumerate). BuildReportLabel repeats the same branching with short
        /// family names.
        /// </summary>
        internal string BuildSubtitle()
        {
            switch (ReportType)
            {
                case WebReportType.Ahnentafel:
                case WebReportType.Relatives:
                case WebReportType.Story:
                case WebReportType.Person:
                case WebReportType.PersonTimeline:
                case WebReportType.Kinship:
                case WebReportType.Associations:
                case WebReportType.Progeny:
                case WebReportType.DNA:
                    return GetName(SelectedPerson, false);

                case WebReportType.Family:
                case WebReportType.FamilyTimeline:
                    {
                        string husbandName = GetName(SelectedFamily?.Husband, false);
                        string wifeName = GetName(SelectedFamily?.Wife, false);
                        // With no spouse relationship, a single known partner is shown alone, with
                        // the husband checked first.
                        if (SelectedFamily?.SpouseRelationship == null)
                        {
                            if (SelectedFamily?.Husband != null)
                                return husbandName;
                            if (SelectedFamily?.Wife != null)
                                return wifeName;
                        }
                        // Reached when a relationship exists or when both partners are missing. In
                        // the second case GetName returns empty strings for both, so only the
                        // format text and the connecting word remain.
                        return string.Format(CultureInfo.CurrentCulture, StringTable.GetString(286086), husbandName, wifeName, Properties.Resources.Sentence_And);
                    }

                default:
                    // Tree-wide reports use the tree's title, and a blank or whitespace-only title
                    // falls back to the generic family label.
                    if (string.IsNullOrWhiteSpace((FamilyTreeContext.Instance.Family.FamilyProperties.Title)))
                        return Properties.Resources.Family;
                    return FamilyTreeContext.Instance.Family.FamilyProperties.Title;
            }
        }

        /// <summary>
        /// Mirrors the type groups in BuildSubtitle. A person report needs a selected person, a
        /// family report needs at least one partner, and every other type reports on the whole
        /// tree, so it always has a subject.
        /// </summary>
        internal bool HasReportSubject()
        {
            switch (ReportType)
            {
                case WebReportType.Ahnentafel:
                case WebReportType.Relatives:
                case WebReportType.Story:
                case WebReportType.Person:
                case WebReportType.PersonTimeline:
                case WebReportType.Kinship:
                case WebReportType.Associations:
                case WebReportType.Progeny:
                case WebReportType.DNA:
                    return SelectedPerson != null;

                case WebReportType.Family:
                case WebReportType.FamilyTimeline:
                    if (SelectedFamily?.Husband != null)
                        return true;
                    return SelectedFamily?.Wife != null;

                default:
                    return true;
            }
        }

        /// <summary>
        /// Same structure and fallbacks as BuildSubtitle, but every name is formatted with the
        /// short option, which yields the family name.
        /// </summary>
        internal string BuildReportLabel()
        {
            switch (ReportType)
            {
                case WebReportType.Ahnentafel:
                    return GetName(SelectedPerson, true);

                case WebReportType.Relatives:
                    return GetName(SelectedPerson, true);

                case WebReportType.Story:
                    return GetName(SelectedPerson, true);

                case WebReportType.Person:
                    return GetName(SelectedPerson, true);

                case WebReportType.PersonTimeline:
                    return GetName(SelectedPerson, true);

                case WebReportType.Progeny:
                    return GetName(SelectedPerson, true);

                case WebReportType.Kinship:
                    return GetName(SelectedPerson, true);

                case WebReportType.Associations:
                    return GetName(SelectedPerson, true);

                case WebReportType.DNA:
                    return GetName(SelectedPerson, true);

                case WebReportType.Family:
                case WebReportType.FamilyTimeline:
                    {
                        string husbandName = GetName(SelectedFamily?.Husband, true);
                        string wifeName = GetName(SelectedFamily?.Wife, true);
                        if (SelectedFamily?.SpouseRelationship == null)
                        {
                            if (SelectedFamily?.Husband != null)
                                return husbandName;
                            if (SelectedFamily?.Wife != null)
                                return wifeName;
                        }
                        return string.Format(CultureInfo.CurrentCulture, StringTable.GetString(286086), husbandName, wifeName, Properties.Resources.Sentence_And);
                    }

                default:
                    if (string.IsNullOrWhiteSpace((FamilyTreeContext.Instance.Family.FamilyProperties.Title)))
                        return Properties.Resources.Family;
                    return FamilyTreeContext.Instance.Family.FamilyProperties.Title;
            }
        }

        internal WebReportType ReportType
        {
            get { return reportType; }
            set { reportType = value; }
        }

        public bool IncludeNotes
        {
            get { return includeNotes; }
            set { includeNotes = value; }
        }

        public bool IncludeSources
        {
            get { return includeSources; }
            set { includeSources = value; }
        }

        public bool IncludeChildren
        {
            get { return includeChildren; }
            set { includeChildren = value; }
        }

        internal string ReportSubtitle
        {
            get { return reportSubtitle; }
            set { reportSubtitle = value; }
        }

        internal bool CanExportNotes()
        {
            if (IncludeNotes)
                return false;
            else
                return true;
        }

        public bool IsCompact
        {
            get { return isCompact; }
            set { isCompact = value; }
        }

        public double DpiScaleX
        {
            get { return dpiScaleX; }
            private set { dpiScaleX = value; }
        }

        public double DpiScaleY
        {
            get { return dpiScaleY; }
            private set { dpiScaleY = value; }
        }

        public CalendarDescriptor CalendarDescriptor
        {
            get { return calendarDescriptor; }
            internal set { calendarDescriptor = value; }
        }

        public string TaskSourceId
        {
            get { return taskSourceId; }
            set { taskSourceId = value; }
        }

        public string TaskRepositoryId
        {
            get { return taskRepositoryId; }
            set { taskRepositoryId = value; }
        }

        /// <summary>
        /// Returns an empty string for null, so callers can pass a missing partner without checking
        /// first. The parameter is typed as object but is cast to Person on each path.
        /// </summary>
        private static string GetName(object person, bool shortName = false)
        {
            if (person != null)
            {
                // The short form selects the family name only, and the long form selects the
                // Enumerate option.
                NameTypeOption options;
                if (shortName)
                    options = NameTypeOption.FamilyName;
                else
                    options = NameTypeOption.Enumerate;

                // This check runs first, so a name the filter shows is formatted directly and skips
                // the private and living checks below.
                if (PrivacyFilter.IsNameVisible(person))
                    return NameFormatter.FormattedName(((Person)person).PrimaryName, options, false, false, "");

                // A private record is replaced by the placeholder only when the report setting
                // hides private entries. Otherwise it falls through to the living check.
                if (((Person)person).IsPrivate || ((Person)person).PrimaryName.Privacy.IsPrivate)
                {
                    if (PrivacyFilter.GetHidePrivateInReports())
                        return Properties.Resources.PrivateRecord;
                }

                // For living people hidden in reports, the formatter is called with its third flag
                // set to true, and the remaining arguments stay the same as in the normal call.
                if (((Person)person).IsLiving && PrivacyFilter.GetHideLivingInReports())
                    return NameFormatter.FormattedName(((Person)person).PrimaryName, options, true, false, "");

                return NameFormatter.FormattedName(((Person)person).PrimaryName, options, false, false, "");
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Clears the selection and the notes switch, and recomputes compact mode and both scale
        /// factors. IncludeSources, IncludeChildren, ReportType and ReportSubtitle keep their
        /// values.
        /// </summary>
        internal void ResetSelection()
        {
            SelectedPerson = null;
            SelectedFamily = null;
            IncludeNotes = false;
            TaskSourceId = string.Empty;
            TaskRepositoryId = string.Empty;
            // Compact mode follows the current culture: it is on for English and off for any other
            // culture.
            IsCompact = RelationshipPhrases.IsEnglishCulture();
            // This needs Application.Current.MainWindow to exist, because VisualTreeHelper.GetDpi
            // reads the DPI of that window, and WPF requires the call on the UI thread.
            DpiScale systemDpi = DpiHelpers.DpiScaleProvider.GetSystemDpi();
            DpiScale windowDpi = VisualTreeHelper.GetDpi(Application.Current.MainWindow);
            // The X factor comes from the system DPI. The Y factor takes the main window's
            // horizontal scale times the theme zoom, so a window at 1.5 with a zoom of 1.2 gives
            // 1.8.
            DpiScaleX = systemDpi.DpiScaleX;
            DpiScaleY = windowDpi.DpiScaleX * global::App.Theming.ThemeManager.ComputeZoomScale();
        }
    }
}
