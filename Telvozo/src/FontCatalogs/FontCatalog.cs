/*
 * Builds and serves the application's font lists for pickers and theming. LoadSystemFonts filters
 * the installed families down to those whose every typeface yields a glyph typeface, then appends
 * the three extra fonts when no font already carries the same name. BuildSourceFonts sorts that
 * list by display name. BuildUniqueFonts drops symbol fonts, puts FirstFont at the head and
 * rebuilds each remaining entry through CreateNamedFont. GetFontName, IsDefault and AddIfMissing
 * use the same first-name-or-Source key, and a family whose Source matches one sentinel string
 * counts as the default.
 */
using App.Theming;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization.Properties;
using Core.Linq;
using Localization3;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Markup;
using System.Windows.Media;

namespace FontCatalogs
{
    internal class FontCatalog
    {
        /// <summary>
        /// Language key used to read and overwrite a family's localized name in FamilyNames, in
        /// BuildUniqueFonts and in every Create* method.
        /// </summary>
        private static readonly XmlLanguage familyNameLanguage;
        /// <summary>
        /// The only mutable field, so SelectedFont is the one setting callers can change at run
        /// time; the other fonts and lists are readonly.
        /// </summary>
        private static FontFamily selectedFont;
        private static readonly FontFamily extraFontOne;
        private static readonly FontFamily extraFontTwo;
        private static readonly FontFamily extraFontThree;
        private static readonly FontFamily reserveFont;
        private static readonly FontFamily defaultFont;
        private static readonly FontFamily openDyslexicFont;
        private static readonly FontFamily openDyslexicAltaFont;
        private static readonly FontFamily adysFont;
        private static readonly FontFamily firstFont;
        /// <summary>
        /// Filtered system fonts plus the extras, in enumeration order; BuildSourceFonts and
        /// BuildUniqueFonts both read from it.
        /// </summary>
        private static readonly ReadOnlyCollection<FontFamily> allFonts;
        private static readonly ReadOnlyCollection<FontFamily> sourceFonts;
        private static readonly ReadOnlyCollection<FontFamily> uniqueFonts;
        private static readonly FontFamily legacyFont;

        internal static FontFamily SelectedFont
        {
            get
            {
                return selectedFont;
            }
            set
            {
                selectedFont = value;
            }
        }
        internal static FontFamily ExtraFontOne
        {
            get
            {
                return extraFontOne;
            }
        }
        internal static FontFamily ExtraFontTwo
        {
            get
            {
                return extraFontTwo;
            }
        }
        internal static FontFamily ExtraFontThree
        {
            get
            {
                return extraFontThree;
            }
        }
        internal static FontFamily ReserveFont
        {
            get
            {
                return reserveFont;
            }
        }
        internal static FontFamily DefaultFont
        {
            get
            {
                return defaultFont;
            }
        }
        internal static FontFamily OpenDyslexicFont
        {
            get
            {
                return openDyslexicFont;
            }
        }
        internal static FontFamily OpenDyslexicAltaFont
        {
            get
            {
                return openDyslexicAltaFont;
            }
        }
        internal static FontFamily AdysFont
        {
            get
            {
                return adysFont;
            }
        }
        internal static FontFamily FirstFont
        {
            get
            {
                return firstFont;
            }
        }
        internal static ReadOnlyCollection<FontFamily> SourceFonts
        {
            get
            {
                return sourceFonts;
            }
        }
        internal static ReadOnlyCollection<FontFamily> UniqueFonts
        {
            get
            {
                return uniqueFonts;
            }
        }
        internal static FontFamily LegacyFont
        {
            get
            {
                return legacyFont;
            }
        }

        private static ReadOnlyCollection<FontFamily> LoadSystemFonts ( )
        {
            List<FontFamily> fonts = new List<FontFamily>();
            try
            {
                foreach (FontFamily family in Fonts.SystemFontFamilies)
                {
                    try
                    {
                        // Reads FamilyNames only to make a family that cannot be loaded throw
                        // here, so the empty catch skips just that family and the loop goes on.
                        _ = family.FamilyNames;
                        if (!family.Source.StartsWith(StringTable.cwao(267178), StringComparison.Ordinal))
                        {
                            // A family is kept only if all of its typefaces resolve to a glyph
                            // typeface, so one unusable face excludes the whole family.
                            if (family.GetTypefaces().All(( Typeface t ) => t.TryGetGlyphTypeface(out _)))
                            {
                                fonts.Add(family);
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch
            {
            }

            // The extras are appended after the system fonts, each only if no font with the same
            // name is already present, so a matching installed copy wins.
            AddIfMissing(fonts, ExtraFontOne);
            AddIfMissing(fonts, ExtraFontTwo);
            AddIfMissing(fonts, ExtraFontThree);

            return fonts.AsReadOnly();
        }
        private static ReadOnlyCollection<FontFamily> BuildSourceFonts ( )
        {
            // Sorts by the same display name that GetFontName shows, so the order matches the
            // visible labels.
            return SequenceExtensions.OrderByName(allFonts, ( FontFamily f ) => GetFontName(f, true)).ToList().AsReadOnly();
        }
        private static ReadOnlyCollection<FontFamily> BuildUniqueFonts ( )
        {
            // Symbol fonts, and any family whose typefaces throw during the check, are excluded
            // before sorting.
            List<FontFamily> sorted = SequenceExtensions.OrderByName(allFonts.Where(( FontFamily f ) => !HasSymbolGlyphs(f)), ( FontFamily f ) => GetFontName(f, true)).ToList();
            List<FontFamily> result = new List<FontFamily>() { FirstFont };

            foreach (FontFamily family in sorted)
            {
                string name;
                // Falls back to Source when the family has no name for familyNameLanguage.
                if (!family.FamilyNames.TryGetValue(familyNameLanguage, out name))
                    name = family.Source;
                // Names equal to one table string or starting with another are replaced by the
                // shared DefaultFont instead of a rebuilt family.
                if (name.Equals(StringTable.cwao(267194), StringComparison.Ordinal) || name.StartsWith(StringTable.cwao(267214), StringComparison.Ordinal))
                {
                    result.Add(DefaultFont);
                    continue;
                }
                // Every other entry is a fresh family from CreateNamedFont with fromPack set, not
                // the system instance that was read.
                result.Add(CreateNamedFont(name, true));
            }

            return result.AsReadOnly();
        }


        /// <summary>
        /// useFamilyName is not read. The sentinel Source yields the localized Resources.Default
        /// text; otherwise the first FamilyNames value is used, then Source, then an empty string,
        /// so a null font gives an empty string.
        /// </summary>
        internal static string GetFontName ( object font, bool useFamilyName = true)
        {
            FontFamily family = (FontFamily)font;
            string source = family?.Source;
            if (source == StringTable.cwao(267238))
            {
                return Resources.Default;
            }
            // FirstOrDefault on an empty FamilyNames gives a pair whose Value is null, which drops
            // through to Source.
            return family?.FamilyNames?.FirstOrDefault().Value ?? family?.Source ?? string.Empty;
        }
        internal static bool HasSymbolGlyphs ( object font )
        {
            try
            {
                return ((FontFamily)font).GetTypefaces().Any(( Typeface t ) => t.TryGetGlyphTypeface(out GlyphTypeface glyphs) && glyphs.Symbol);
            }
            catch
            {
                // A font whose typefaces cannot be inspected is treated as a symbol font, which
                // keeps it out of UniqueFonts.
                return true;
            }
        }
        internal static bool IsDefault ( object fontFamily )
        {
            // A null argument gives a null source instead of throwing on the cast.
            string source = fontFamily == null ? null : ((FontFamily)fontFamily).Source;
            return source == StringTable.cwao(267238);
        }
        internal static FontFamily GetAppFont ( )
        {
            // Any AppFont value other than the three listed falls to DefaultFont.
            switch (global::App.Theming.ThemeManager.CurrentFont)
            {
                case AppFont.Adys:
                    return AdysFont;
                case AppFont.OpenDyslexic:
                    return OpenDyslexicFont;
                case AppFont.OpenDyslexicAlta:
                    return OpenDyslexicAltaFont;
                default:
                    return DefaultFont;
            }
        }


        private static void AddIfMissing ( List<FontFamily> fonts, object font )
        {
            FontFamily family = (FontFamily)font;
            // Same name key as GetFontName, without the sentinel case; a null font gets the empty
            // string.
            string name = family?.FamilyNames?.FirstOrDefault().Value ?? family?.Source ?? string.Empty;
            // The comparison is ordinal, so names differing only in case count as different and
            // both are kept.
            if (fonts.All(( FontFamily f ) => (f?.FamilyNames?.FirstOrDefault().Value ?? f?.Source ?? string.Empty) != name))
            {
                fonts.Add(family);
            }
        }
        private static FontFamily CreatePackFont ( object name, bool alternate = false )
        {
            FontFamily family;
            if (alternate)
                family = new FontFamily(new Uri(StringTable.cwao(11172)), string.Format(CultureInfo.InvariantCulture, StringTable.cwao(267372), StringTable.cwao(267478), name, StringTable.cwao(267338)));
            else
                family = new FontFamily(new Uri(StringTable.cwao(11172)), string.Format(CultureInfo.InvariantCulture, StringTable.cwao(267280), name, StringTable.cwao(267338)));
            // The localized name is only overwritten when an entry for familyNameLanguage already
            // exists; otherwise FamilyNames stays as constructed. The cast throws if name is not a
            // string.
            if (family.FamilyNames.TryGetValue(familyNameLanguage, out _))
            {
                family.FamilyNames[familyNameLanguage] = (string)name;
            }
            return family;
        }
        private static FontFamily CreateNamedFont ( object name, bool fromPack = false )
        {
            FontFamily family;
            if (fromPack)
                family = new FontFamily(new Uri(StringTable.cwao(11172)), string.Format(CultureInfo.InvariantCulture, StringTable.cwao(267514), StringTable.cwao(267478), name, StringTable.cwao(267338)));
            else
                family = new FontFamily(string.Format(CultureInfo.InvariantCulture, StringTable.cwao(13670), name, StringTable.cwao(267338)));
            // Same rule as in CreatePackFont: an existing entry for familyNameLanguage is replaced
            // with the given name, and a missing one is not added.
            if (family.FamilyNames.TryGetValue(familyNameLanguage, out _))
            {
                family.FamilyNames[familyNameLanguage] = (string)name;
            }
            return family;
        }
        private static FontFamily CreateFallbackFont ( bool fromPack = false )
        {
            FontFamily family;
            if (fromPack)
                family = new FontFamily(new Uri(StringTable.cwao(11172)), string.Format(CultureInfo.InvariantCulture, StringTable.cwao(267280), StringTable.cwao(267478), StringTable.cwao(267338)));
            else
                family = new FontFamily(StringTable.cwao(267338));
            // When the entry exists, it is set to the same string that BuildUniqueFonts maps back
            // to DefaultFont.
            if (family.FamilyNames.TryGetValue(familyNameLanguage, out _))
            {
                family.FamilyNames[familyNameLanguage] = StringTable.cwao(267194);
            }
            return family;
        }
        private static FontFamily CreateBlankFamily ( )
        {
            // Source and localized name are both the sentinel string, so IsDefault and GetFontName
            // treat this family as the default.
            FontFamily family = new FontFamily(StringTable.cwao(267238));
            if (family.FamilyNames.TryGetValue(familyNameLanguage, out _))
            {
                family.FamilyNames[familyNameLanguage] = StringTable.cwao(267238);
            }
            return family;
        }
    }
}
