namespace Telvozo.MyFamilyTreeLocalization {
    using System;
    using System.Globalization;
    using System.Resources;
    using System.Windows;
    using Telvozo.MyFamilyTreeLocalization.Properties;

    /// <summary>
    ///   Holds the language of the user interface: the culture the resources are read in, its
    ///   reading direction, and the event raised when it changes.
    /// </summary>
    public static class LocalizationManager {

        private static readonly CultureInfo _defaultCulture = CultureInfo.CreateSpecificCulture("en-US");

        /// <summary>
        ///   Raised after the user interface language has changed.
        /// </summary>
        public static event EventHandler LanguageChanged;

        /// <summary>
        ///   The resources of the user interface texts.
        /// </summary>
        public static ResourceManager ResourceManager {
            get {
                return Resources.ResourceManager;
            }
        }

        /// <summary>
        ///   The culture of the user interface texts. Until one is set, the thread's UI culture.
        ///   Setting it makes the typed resources read in that culture and raises LanguageChanged.
        /// </summary>
        public static CultureInfo CurrentUICulture {
            get {
                if (Resources.Culture == null) {
                    Resources.Culture = CultureInfo.CurrentUICulture;
                }
                return Resources.Culture;
            }
            set {
                CultureInfo culture = value ?? _defaultCulture;
                if (Equals(culture, Resources.Culture)) {
                    return;
                }
                Resources.Culture = culture;
                LanguageChanged?.Invoke(null, EventArgs.Empty);
            }
        }

        /// <summary>
        ///   Right to left when the user interface language is written right to left.
        /// </summary>
        public static FlowDirection CurrentUIFlowDirection {
            get {
                return CurrentUICulture.TextInfo.IsRightToLeft ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
            }
        }

        /// <summary>
        ///   The text of a resource key in the user interface language; when that language lacks
        ///   it, the English text; when no language has it, the key itself.
        /// </summary>
        public static string GetStringWithFallBack(string key) {
            if (string.IsNullOrEmpty(key)) {
                return key;
            }
            string text = ResourceManager.GetString(key, CurrentUICulture);
            if (string.IsNullOrWhiteSpace(text)) {
                text = ResourceManager.GetString(key, _defaultCulture);
            }
            return text ?? key;
        }
    }
}
