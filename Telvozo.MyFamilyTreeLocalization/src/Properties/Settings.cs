namespace Telvozo.MyFamilyTreeLocalization.Properties {
    using System.Configuration;

    /// <summary>
    ///   The user settings that belong to the localization: the pattern dates are shown in.
    /// </summary>
    public sealed partial class Settings : ApplicationSettingsBase {

        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        /// <summary>
        ///   The short date pattern; "NATIVE" stands for the short date pattern of the current
        ///   culture.
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue("NATIVE")]
        public string ShortDateTimeFormat {
            get {
                return (string)this["ShortDateTimeFormat"];
            }
            set {
                this["ShortDateTimeFormat"] = value;
            }
        }
    }
}
