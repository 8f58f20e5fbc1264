/*
 * Holds the settings for one web report: the chosen person or family, the report kind, several
 * flags, a stored string and the main window's pixel size. ReportTitle, GetReportHeading and
 * GetReportTitleHtmlTag turn ReportType and the selection into display text, and GetName applies
 * the privacy settings to every name they show. ResetField clears the selection and reads the
 * language flag and window size again, so calling it after a person or family is chosen wipes that
 * choice. The static helpers near the end each wrap one cast or call on resources, settings, tree
 * data or the main window, mostly returning object.
 */
using System.Windows;
using System.Windows.Threading;

using Telvozo.MyFamilyTree;

using Telvozo.MyFamilyTreeLocalization;
using Telvozo.MyFamilyTreeLocalization.Properties;
using Telvozo.Listeners;
using Telvozo.Stubs;

using Microsoft.Win32;

using MyFamilyTree.Workers;
using MyFamilyTree.Licensing;

using Settings = Telvozo.MyFamilyTree.Properties.Settings;

namespace Telvozo.Services
{
    partial class WebReportSettings
    {
        /// <summary>
        /// Flag read by ConcatHelper and written by InvokeHelper; ResetField sets it to false, and
        /// RevertHelper returns false while it is set.
        /// </summary>
        private bool m_IT;

        /// <summary>
        /// Backing field for IsPrinting; ResetField does not touch it, so it keeps its value across
        /// resets.
        /// </summary>
        private bool m_Updater;

        private bool m_Wrapper;

        /// <summary>
        /// String set through CountHelper and read through DisableHelper; ResetField leaves it
        /// unchanged.
        /// </summary>
        private string m_PIC;

        /// <summary>
        /// Set by ResetField from DefiniteArticleText.IsGerman(), so it reflects the language at
        /// the last reset.
        /// </summary>
        private bool m_PW;

        /// <summary>
        /// Main window width in pixels, captured in ResetField; it stays 0, or keeps its previous
        /// value, when the main window is not a DPIWindow.
        /// </summary>
        private double m_AWM;

        /// <summary>
        /// Main window height in pixels, captured alongside the width with the same fallback.
        /// </summary>
        private double m_AWMW;

        internal Person SelectedPerson { get; set; }

        internal Family SelectedFamily { get; set; }

        internal string ReportTitle
        {
            get 
            {
                // All three timeline kinds share one resource title; every other kind builds a
                // localization key from a prefix, the enum value formatted with a format string,
                // and a suffix, then looks it up with fallback.
                switch (ReportType)
                {
                    case WebReportType.FamilyTimeline:
                    case WebReportType.TreeTimeline:
                    case WebReportType.PersonTimeline:
                        {
                            return Resources.Reports_Timeline;
                        }
                    default:
                        {
                            return LocalizationManager.GetStringWithFallBack((string)WriteDistributedCandidate(30178) + ReportType.ToString((string)WriteDistributedCandidate(42798)) + (string)WriteDistributedCandidate(174682));
                        }
                }
            }
        }

        /// <summary>
        /// Person-based kinds return the selected person's primary name, or an empty string when
        /// none is selected; family kinds combine the spouses; anything else uses the tree title.
        /// </summary>
        internal string GetReportHeading()
        {
            switch (ReportType)
            {
                case WebReportType.Ahnentafel:
                case WebReportType.Relatives:
                case WebReportType.Story:
                case WebReportType.Person:
                case WebReportType.PersonTimeline:
                case WebReportType.Kinship:
                case WebReportType.Witnesses:
                case WebReportType.DNA:
                    {
                        return GetName(this.SelectedPerson);
                    }
                case WebReportType.Family:
                case WebReportType.FamilyTimeline:
                    {
                        Person familyHusband = SelectedFamily != null ? SelectedFamily.Husband : null;
                        string husband = GetName(familyHusband);
                        Person familyWife = SelectedFamily != null ? SelectedFamily.Wife : null;
                        string wife = GetName(familyWife);
                        SpouseLink spouseRelationship = SelectedFamily != null ? SelectedFamily.SpouseRelationship : null;
                        // With no spouse link, a family with only a husband yields his name alone,
                        // and one with only a wife yields hers. With a link, or with neither
                        // spouse, both go through the format string. For example, a null
                        // SelectedFamily gives two empty names joined by the "and" resource.
                        if (spouseRelationship == null)
                        {
                            if (familyHusband != null)
                            {
                                return husband;
                            }
                            if (familyWife != null)
                            {
                                return wife;
                            }
                        }
                        return string.Format((string)WriteDistributedCandidate(174708), husband, wife, Resources.Definitive_And);
                    }
                default:
                    {
                        // A null, empty or whitespace-only tree title falls back to the generic
                        // Family resource.
                        string title = FamilyTreeData.Instance.Family.FamilyProperties.Title;
                        if (string.IsNullOrWhiteSpace(title))
                        {
                            return Resources.Family;
                        }
                        return title;
                    }
            }
        }

        /// <summary>
        /// Same branching as GetReportHeading, but names are shortened to surnames. Changes to one
        /// switch usually need the same change in the other.
        /// </summary>
        internal string GetReportTitleHtmlTag()
        {
            switch (this.ReportType)
            {
                case WebReportType.Ahnentafel:
                case WebReportType.Relatives:
                case WebReportType.Story:
                case WebReportType.Person:
                case WebReportType.PersonTimeline:
                case WebReportType.Kinship:
                case WebReportType.Witnesses:
                case WebReportType.DNA:
                    {
                        // Passing true makes GetName use NameTypeOption.Surname instead of the
                        // primary name.
                        return GetName(this.SelectedPerson, true);
                    }
                case WebReportType.Family:
                case WebReportType.FamilyTimeline:
                    {
                        Person familyHusband = SelectedFamily != null ? SelectedFamily.Husband : null;
                        string husband = GetName(familyHusband, true);
                        Person familyWife = SelectedFamily != null ? SelectedFamily.Wife : null;
                        string wife = GetName(familyWife, true);
                        SpouseLink spouseRelationship = SelectedFamily != null ? SelectedFamily.SpouseRelationship : null;
                        if (spouseRelationship == null)
                        {
                            if (familyHusband != null)
                            {
                                return husband;
                            }
                            if (familyWife != null)
                            {
                                return wife;
                            }
                        }
                        // Uses the same format string and "and" resource as the heading, so only
                        // the name form differs between the two outputs.
                        return string.Format((string)WriteDistributedCandidate(174708), husband, wife, Resources.Definitive_And);
                    }
                default:
                    {
                        string title = FamilyTreeData.Instance.Family.FamilyProperties.Title;
                        if (string.IsNullOrWhiteSpace(title))
                        {
                            return Resources.Family;
                        }
                        return title;
                    }
            }
        }

        internal WebReportType ReportType { get; set; }

        internal bool ConcatHelper()
        {
            return this.m_IT;
        }

        internal void InvokeHelper(bool value)
        {
            this.m_IT = value;
        }

        /// <summary>
        /// Plain property over m_Updater, kept separate from the helper-method pairs below.
        /// </summary>
        internal bool IsPrinting
        {
            get
            {
                return m_Updater;
            }

            set
            {
                m_Updater = value;
            }
        }

        internal bool MapHelper()
        {
            return m_Wrapper;
        }

        internal void ForgotHelper(bool value)
        {
            m_Wrapper = value;
        }

        internal string DisableHelper()
        {
            return this.m_PIC;
        }

        internal void CountHelper(string value)
        {
            this.m_PIC = value;
        }

        /// <summary>
        /// Returns the inverse of the flag set by InvokeHelper: false while it is set, true
        /// otherwise.
        /// </summary>
        internal bool RevertHelper()
        {
            if (ConcatHelper())
            {
                return false;
            }
            MapHelper();
            return true;
        }

        internal bool SetupReg()
        {
            return m_PW;
        }

        internal void SetReg(bool value)
        {
            m_PW = value;
        }

        public double GetWidth()
        {
            return m_AWM;
        }

        /// <summary>
        /// Private setters: these values are only set from the main window during ResetField.
        /// </summary>
        private void SetWidth(double value)
        {
            m_AWM = value;
        }

        public double GetHeight()
        {
            return m_AWMW;
        }

        private void SetHeight(double value)
        {
            m_AWMW = value;
        }

        /// <summary>
        /// Settable only inside the assembly; ResetField does not clear it.
        /// </summary>
        public CalendarDescriptor CalendarDescriptor { get; internal set; }

        /// <summary>
        /// Returns an empty string for null. Any non-null argument is cast to Person on every path,
        /// so another type throws InvalidCastException. shortName selects the surname form.
        /// </summary>
        private static string GetName(object person, bool shortName = false)
        {
            if (person == null)
            {
                return string.Empty;
            }
            NameTypeOption nameType = (shortName == true ? NameTypeOption.Surname : NameTypeOption.PrimaryName);
            // Visibility is checked first, so both hide settings only affect people that
            // PrivacyVisibility reports as not visible.
            if (PrivacyVisibility.IsPersonVisible(person))
            {
                return NameFormatter.FormattedName(((Person)person).PrimaryName, nameType, false, false, string.Empty);
            }
            Person namedPerson = (Person)person;
            // A hidden private person is replaced entirely by the PrivateRecord placeholder. A
            // hidden person who is not private is still formatted, with living-person hiding
            // passed on only when they are living and the setting is on.
            if (namedPerson.IsPrivate && Settings.Default.Reports_HidePrivateInformation)
            {
                return Resources.PrivateRecord;
            }
            bool hideLiving = namedPerson.IsLiving && Settings.Default.Reports_HideLivingPeople;
            return NameFormatter.FormattedName(namedPerson.PrimaryName, nameType, hideLiving, false, string.Empty);
        }

        /// <summary>
        /// Clears the selection and InvokeHelper's flag, then refreshes the language flag and
        /// window size. m_PIC, m_Wrapper, IsPrinting, ReportType and CalendarDescriptor are left as
        /// they were.
        /// </summary>
        internal void ResetField()
        {
            SelectedPerson = null;
            SelectedFamily = null;
            InvokeHelper(false);
            SetReg(DefiniteArticleText.IsGerman());
            // The 'as' cast yields null for a main window that is not a DPIWindow, in which case
            // the stored size is left unchanged.
            DPIWindow mainWindow = Application.Current.MainWindow as DPIWindow;
            if (mainWindow != null)
            {
                SetWidth(mainWindow.CurrentWidthInPixels);
                SetHeight(mainWindow.CurrentHeightInPixels);
            }
        }
        
        /// <summary>
        /// Runs AddDistributedRef and then InsertDistributedRef with the new instance. The
        /// constructor does not call ResetField, so the selection is null, the flags are false and
        /// the sizes are 0 until ResetField runs.
        /// </summary>
        public WebReportSettings()
        {
            AddDistributedRef();
            InsertDistributedRef(this);
        }

        internal static void InsertDistributedRef(object instance)
        {
        }

        internal static bool RemoveDistributedCandidate()
        {
            return true;
        }

        internal static bool VerifyDistributedCandidate()
        {
            return false;
        }

        internal static object LoginDistributedCandidate()
        {
            return Resources.Reports_Timeline;
        }

        /// <summary>
        /// Resolves a numeric id through CustomerCustomer.DeleteGenericInitializer; ReportTitle and
        /// both heading methods cast the result to string, so a non-string result throws there.
        /// </summary>
        internal static object WriteDistributedCandidate(int id)
        {
            return CustomerCustomer.DeleteGenericInitializer(id);
        }

        /// <summary>
        /// string.Concat treats null strings as empty, so a null part drops out of the result
        /// rather than failing.
        /// </summary>
        internal static object CheckDistributedCandidate(object first, object second, object third)
        {
            return string.Concat((string)first, (string)second, (string)third);
        }

        internal static object RateDistributedCandidate(object key)
        {
            return LocalizationManager.GetStringWithFallBack((string)key);
        }

        internal static object InstantiateDistributedCandidate()
        {
            return Resources.Definitive_And;
        }

        /// <summary>
        /// Same three-argument formatting as the family branch of the headings: format, husband,
        /// wife, then the "and" text.
        /// </summary>
        internal static object ForgotDistributedCandidate(object format, object first, object second, object third)
        {
            return string.Format((string)format, first, second, third);
        }

        /// <summary>
        /// This helper and the next three form the default-branch path one step each:
        /// FamilyTreeData.Instance, then Family, then FamilyProperties, then Title, each taking the
        /// previous result.
        /// </summary>
        internal static object CalculateDistributedCandidate()
        {
            return FamilyTreeData.Instance;
        }

        internal static object InvokeDistributedCandidate(object listener)
        {
            return ((FamilyTreeData)listener).Family;
        }

        internal static object CountDistributedCandidate(object collection)
        {
            return ((DataCollection)collection).FamilyProperties;
        }

        internal static object RegisterDistributedCandidate(object properties)
        {
            return ((FamilyProperties)properties).Title;
        }

        /// <summary>
        /// Same blank-title test as the default branch, which picks the Family resource when it
        /// returns true.
        /// </summary>
        internal static bool RevertDistributedCandidate(object text)
        {
            return string.IsNullOrWhiteSpace((string)text);
        }

        internal static object AssetDistributedRef()
        {
            return Resources.Family;
        }

        /// <summary>
        /// This helper and the privacy and settings helpers after it each expose one step of
        /// GetName's privacy decision as a separate call.
        /// </summary>
        internal static bool PrepareDistributedRef(object person)
        {
            return PrivacyVisibility.IsPersonVisible(person);
        }
        internal static object ChangeDistributedRef(object person)
        {
            return ((Person)person).PrimaryName;
        }
        internal static bool DefineDistributedRef(object person)
        {
            return ((Person)person).IsPrivate;
        }

        /// <summary>
        /// Returns the application settings object that PatchDistributedRef and PostDistributedRef
        /// expect as their argument.
        /// </summary>
        internal static object DeleteDistributedRef()
        {
            return Settings.Default;
        }
        internal static bool PatchDistributedRef(object settings)
        {
            return ((Settings)settings).Reports_HidePrivateInformation;
        }
        internal static object StopDistributedRef()
        {
            return Resources.PrivateRecord;
        }
        internal static bool ConcatDistributedRef(object person)
        {
            return ((Person)person).IsLiving;
        }

        internal static bool PostDistributedRef(object settings)
        {
            return ((Settings)settings).Reports_HideLivingPeople;
        }
        /// <summary>
        /// Same language check that ResetField stores through SetReg.
        /// </summary>
        internal static bool CompareDistributedRef()
        {
            return DefiniteArticleText.IsGerman();
        }
        
        /// <summary>
        /// This helper and the next three mirror ResetField's window lookup. The casts here are
        /// direct, so a main window that is not a DPIWindow throws InvalidCastException instead of
        /// being skipped.
        /// </summary>
        internal static object CallDistributedRef()
        {
            return System.Windows.Application.Current;
        }
        internal static object CreateDistributedRef(object application)
        {
            return ((Application)application).MainWindow;
        }
        internal static double InterruptDistributedRef(object window)
        {
            return ((DPIWindow)window).CurrentWidthInPixels;
        }

        internal static double PublishDistributedRef(object window)
        {
            return ((DPIWindow)window).CurrentHeightInPixels;
        }
        /// <summary>
        /// Called first by the constructor, before any field is set.
        /// </summary>
        internal static void AddDistributedRef()
        {
            ContextPublisherStub.VerifyFailureUtils();
        }
    }
}
