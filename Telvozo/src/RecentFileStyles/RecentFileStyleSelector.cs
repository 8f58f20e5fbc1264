/*
 * Chooses a style for each list item. EnumValuePair items get ThemeItemStyle. Strings get one of
 * the two recent-file styles, depending on whether they match the "RecentFamilyxsFile" extension.
 * Anything else gets NormalItemStyle. The four styles are plain settable properties, so a style
 * left unset makes SelectStyle return null for its case.
 */
using System.Windows;
using System.Windows.Controls;
using Telvozo.MyFamilyTree;
using FileExtensions;

namespace RecentFileStyles
{
    internal sealed class RecentFileStyleSelector : StyleSelector
    {
        private Style _RecentFamilyxsFileItem;
        public Style RecentFamilyxsFileItem
        {
            get
            {
                return _RecentFamilyxsFileItem;
            }
            set
            {
                _RecentFamilyxsFileItem = value;
            }
        }

        private Style _RecentFamilyxFileItem;
        public Style RecentFamilyxFileItem
        {
            get
            {
                return _RecentFamilyxFileItem;
            }
            set
            {
                _RecentFamilyxFileItem = value;
            }
        }

        private Style _NormalItemStyle;
        public Style NormalItemStyle
        {
            get
            {
                return _NormalItemStyle;
            }
            set
            {
                _NormalItemStyle = value;
            }
        }

        private Style _ThemeItemStyle;
        public Style ThemeItemStyle
        {
            get
            {
                return _ThemeItemStyle;
            }
            set
            {
                _ThemeItemStyle = value;
            }
        }
        public override Style SelectStyle(object item, DependencyObject container)
        {
            // The EnumValuePair test comes first, so such items never reach the string checks
            // below.
            if (item is EnumValuePair)
                return ThemeItemStyle;
            else
            {
                string Command = item as string;
                if (Command != null)
                {
                    // Any string that fails this match, including an empty one, falls to
                    // RecentFamilyxFileItem, so only matching strings get the other recent-file
                    // style.
                    if (FileExtensionFilter.MatchesExtension(Command, "RecentFamilyxsFile"))
                        return RecentFamilyxsFileItem;
                    else
                        return RecentFamilyxFileItem;
                }
            }

            // Reached only by null items and by objects that are neither EnumValuePair nor string.
            return NormalItemStyle;
        }
    }
}
