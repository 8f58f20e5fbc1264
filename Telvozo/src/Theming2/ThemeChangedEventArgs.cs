/*
 * Event data that carries the AppTheme given to its constructor, read back through Theme.
 */
using System;
using Telvozo.MyFamilyTree;

namespace Theming2
{
    internal class ThemeChangedEventArgs : EventArgs
    {
        private readonly AppTheme _ATheme;

        public ThemeChangedEventArgs(AppTheme value)
        {
            _ATheme = value;
        }

        public AppTheme Theme => _ATheme;
    }
}
