using System.Windows.Media;
using Telvozo.MyFamilyTree.Properties;

namespace fi
{
    /// <summary>
    /// Carries the application font across a theme change: ThemeManager calls Prepare and then
    /// Commit once the theme dictionaries have been reloaded, so that the font and text size are
    /// applied again over the new resources.
    /// </summary>
    internal static class FontAssets
    {
        private static FontFamily pendingFont;

        /// <summary>
        /// Takes the font the settings hold now.
        /// </summary>
        internal static void Prepare()
        {
            pendingFont = Settings.Default.ApplicationFont;
        }

        /// <summary>
        /// Assigns the taken font and the text size again, so their bindings refresh.
        /// </summary>
        internal static void Commit()
        {
            Settings.Default.ApplicationFont = pendingFont;
            Settings.Default.Themes_TextSize = Settings.Default.Themes_TextSize;
        }
    }
}
