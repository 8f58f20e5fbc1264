using System;
using System.Linq;
using System.Windows;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Web report options
    /// </summary>
    class WebReportOptions
    {
        /// <summary>
        /// Selected person
        /// </summary>
        internal Person SelectedPerson
        {
            get;
            set;
        }

        /// <summary>
        /// Selected family
        /// </summary>
        internal Family SelectedFamily
        {
            get;
            set;
        }

        /// <summary>
        /// Title
        /// </summary>
        internal string ReportTitle
        {
            get
            {
                switch (ReportType)
                {
                    // All three timeline types share one title instead of a per-type resource.
                    case MyFamilyTree.WebReportType.TreeTimeline:
                    case MyFamilyTree.WebReportType.PersonTimeline:
                    case MyFamilyTree.WebReportType.FamilyTimeline:
                        return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Timeline;
                    default:
                        // The resource key is "Reports_Title_" plus the enum member name, so
                        // renaming a report type member changes which string is looked up.
                        return Telvozo.MyFamilyTreeLocalization.LocalizationManager.GetStringWithFallBack("Reports_Title_" + ReportType.ToString("G"));
                }
            }
        }

        /// <summary>
        /// Heading of the report, built from the selected person or family
        /// </summary>
        internal string ReportHeading
        {
            get
            {
                switch (ReportType)
                {
                    case MyFamilyTree.WebReportType.Relatives:
                    case MyFamilyTree.WebReportType.Ahnentafel:
                    case MyFamilyTree.WebReportType.Kinship:
                    case MyFamilyTree.WebReportType.Person:
                    case MyFamilyTree.WebReportType.Story:
                    case MyFamilyTree.WebReportType.PersonTimeline:
                    case MyFamilyTree.WebReportType.Witnesses:
                    case MyFamilyTree.WebReportType.DNA:
                        return GetName(this.SelectedPerson, false);
                    case MyFamilyTree.WebReportType.Family:
                    case MyFamilyTree.WebReportType.FamilyTimeline:
                        Family f = SelectedFamily;
                        var hn = f == null ? null : f.Husband;
                        var wn = f == null ? null : f.Wife;
                        string hs = GetName(hn, false);
                        string ws = GetName(wn, false);

                        // A spouse relationship means both names are shown joined by "and", even
                        // when one of them is empty. Without one, only the name of the spouse who
                        // is present is used.
                        if (f != null && f.SpouseRelationship != null) { return String.Format("{0}, {2} {1}", hs, ws, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Definitive_And); }
                        if (hn != null) { return hs; }
                        if (wn != null) { return ws; }
                        // Neither spouse is set, so both names are empty and the result is only
                        // the separator and the word for "and".
                        return String.Format("{0}, {2} {1}", hs, ws, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Definitive_And);
                    default:
                        // Report types with no single person or family use the family file title.
                        // If that title is blank or whitespace, a generic word is used.
                        if (String.IsNullOrWhiteSpace(Data.Instance.Family.FamilyProperties.Title))
                        {
                            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Family;
                        }
                        return Data.Instance.Family.FamilyProperties.Title;
                }
            }
        }

        /// <summary>
        /// Heading of the report with short names, built from the selected person or family
        /// </summary>
        internal string ReportTitleHtmlTag
        {
            get
            {
                // The same cases as the heading, but names are built with the short name option.
                switch (ReportType)
                {
                    case MyFamilyTree.WebReportType.Family:
                    case MyFamilyTree.WebReportType.FamilyTimeline:
                        Family f = SelectedFamily;
                        var hn = f == null ? null : f.Husband;
                        var wn = f == null ? null : f.Wife;
                        string hs = GetName(hn, true);
                        string ws = GetName(wn, true);

                        if (f != null && f.SpouseRelationship != null) { return String.Format("{0}, {2} {1}", hs, ws, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Definitive_And); }
                        if (hn != null) { return hs; }
                        if (wn != null) { return ws; }
                        return String.Format("{0}, {2} {1}", hs, ws, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Definitive_And);
                    case MyFamilyTree.WebReportType.Relatives:
                    case MyFamilyTree.WebReportType.Ahnentafel:
                    case MyFamilyTree.WebReportType.Kinship:
                    case MyFamilyTree.WebReportType.Person:
                    case MyFamilyTree.WebReportType.Story:
                    case MyFamilyTree.WebReportType.PersonTimeline:
                    case MyFamilyTree.WebReportType.Witnesses:
                    case MyFamilyTree.WebReportType.DNA:
                        return GetName(SelectedPerson, true);
                    default:
                        if (String.IsNullOrWhiteSpace(Data.Instance.Family.FamilyProperties.Title))
                        {
                            return Telvozo.MyFamilyTreeLocalization.Properties.Resources.Family;
                        }
                        return Data.Instance.Family.FamilyProperties.Title;
                }
            }
        }

        /// <summary>
        /// Type of report
        /// </summary>
        internal WebReportType ReportType
        {
            get;
            set;
        }

        bool disableEmbed;

        internal bool DisableEmbed
        {
            get { return this.disableEmbed; }
            set { this.disableEmbed = value; }
        }

        internal bool IsPrinting
        {
            get;
            set;
        }

        bool backNav;

        internal bool BackNavigation
        {
            get { return this.backNav; }
            set { this.backNav = value; }
        }

        /// <summary>
        /// Style sheet
        /// </summary>
        string css;

        /// <summary>
        /// Style sheet
        /// </summary>
        internal string StyleSheet
        {
            get { return this.css; }
            set { this.css = value; }
        }

        internal bool CanEmbed
        {
            get
            {
                // Embedding is allowed unless the user disabled it. No other condition is checked.
                if (this.DisableEmbed) { return false; }
                return true;
            }
        }

        bool showMaps;

        internal bool ShowMaps
        {
            get { return this.showMaps; }
            set { this.showMaps = value; }
        }

        double width;

        public double Width
        {
            get { return this.width; }
            private set { this.width = value; }
        }

        double height;

        public double Height
        {
            get { return this.height; }
            private set { this.height = value; }
        }

        CalendarDescriptor calendarDescriptor;

        public CalendarDescriptor CalendarDescriptor
        {
            get { return this.calendarDescriptor; }
            internal set { this.calendarDescriptor = value; }
        }

        /// <summary>
        /// Folder beside the report that receives its icons and copied pictures; empty for a
        /// text-only report
        /// </summary>
        internal string SafeFolder
        {
            get;
            set;
        }

        /// <summary>
        /// The report is written without icons or pictures
        /// </summary>
        internal bool IsTextOnly
        {
            get;
            set;
        }

        /// <summary>
        /// The page carries its script (menu and zoom)
        /// </summary>
        internal bool HasJavaScript
        {
            get;
            set;
        }

        /// <summary>
        /// Zoom of the sizes in the script, 1 for none
        /// </summary>
        internal double SizeZoom
        {
            get;
            set;
        } = 1;

        /// <summary>
        /// Zoom of the font sizes in the script, 1 for none
        /// </summary>
        internal double FontSizeZoom
        {
            get;
            set;
        } = 1;

        /// <summary>
        /// The source and repository whose tasks the to-do list shows; blank for any
        /// </summary>
        internal string TaskSourceId
        {
            get;
            set;
        }

        internal string TaskRepositoryId
        {
            get;
            set;
        }

        /// <summary>
        /// Texts put before and after the relationship word of a person link; no link is written
        /// while either is empty
        /// </summary>
        internal string PersonLinkPrefix
        {
            get;
            set;
        }

        internal string PersonLinkSuffix
        {
            get;
            set;
        }

        internal (object Prefix, object Suffix) GetPersonLinks()
        {
            return (PersonLinkPrefix, PersonLinkSuffix);
        }

        /// <summary>
        /// Where the calendar's icons (Images/Icons/) lie: the folder above the program's folder
        /// (with a closing separator) and the program folder's name (with a closing slash), both
        /// empty for a text-only report, which has no icon folder
        /// </summary>
        internal (string Root, string Folder) GetImageLocation()
        {
            if (String.IsNullOrEmpty(SafeFolder))
            {
                return (String.Empty, String.Empty);
            }
            var program = new System.IO.DirectoryInfo(FoldersManager.ApplicationDirectory);
            return (program.Parent.FullName + System.IO.Path.DirectorySeparatorChar, program.Name + "/");
        }

        /// <summary>
        /// Whether a line names the person before the event (name: event) rather than after it
        /// (event of name): the second form is built for English only
        /// </summary>
        internal bool aioi()
        {
            return !DefiniteArticleHelper.IsInEnglish();
        }

        /// <summary>
        /// Returns the name of the person or an empty string, using formatting options in the user settings
        /// </summary>
        static string GetName(object person, bool shortName = false)
        {
            // A null person gives an empty string, so a family heading with one missing spouse
            // still formats.
            if (person == null) { return String.Empty; }
            // Short names are used for the HTML title tag. The longer form is used for the visible
            // heading.
            var nameType = shortName ? NameTypeOption.ShortName : NameTypeOption.LongestNameForInitials;
            // The order of these checks decides which rule wins. A person matched here keeps the
            // full name even if private. A private record is replaced by a placeholder before the
            // living check is reached.
            if (PrivacyHelper.IsPersonVisible(person))
            {
                return NameFormatter.FormattedName(((Person)person).PrimaryName, nameType, false, false, "");
            }
            // Private people are shown by a placeholder text, not by name, only when the setting
            // to hide private information is on.
            if (((Person)person).IsPrivate && Properties.Settings.Default.Reports_HidePrivateInformation) { return Telvozo.MyFamilyTreeLocalization.Properties.Resources.PrivateRecord; }
            if (((Person)person).IsLiving && Properties.Settings.Default.Reports_HideLivingPeople)
            {
                // The third argument is true only here, so a living person is formatted
                // differently when the user chooses to hide living people.
                return NameFormatter.FormattedName(((Person)person).PrimaryName, nameType, true, false, "");
            }
            return NameFormatter.FormattedName(((Person)person).PrimaryName, nameType, false, false, "");
        }

        /// <summary>
        /// Clears the selection and restores defaults. The report type, style sheet, calendar and
        /// printing flags are left unchanged.
        /// </summary>
        internal void ResetField()
        {
            this.SelectedPerson = null;
            this.SelectedFamily = null;
            this.DisableEmbed = false;
            // Maps are shown by default only when the interface language is English.
            this.ShowMaps = DefiniteArticleHelper.IsInEnglish();
            // The size is copied only when the main window is a DPIAwareWindow. Otherwise the
            // previous width and height stay unchanged.
            var dpiAwareWindow = Application.Current.MainWindow as DPIWindow;
            if (dpiAwareWindow != null)
            {
                Width = dpiAwareWindow.CurrentWidthInPixels;
                Height = dpiAwareWindow.CurrentHeightInPixels;
            }
        }
    }
}
