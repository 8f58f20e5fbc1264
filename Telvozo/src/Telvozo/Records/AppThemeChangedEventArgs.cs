/*
 * Carries an AppThemes value as event data: the constructor runs a fixed check, then stores the
 * theme, which GetTheme returns unchanged.
 */
using Telvozo.MyFamilyTree;
using System;

namespace Telvozo.Records
{
    partial class AppThemeChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Set only in the constructor and read-only afterwards.
        /// </summary>
        private readonly AppThemes _ContainerAdapter;

        public AppThemeChangedEventArgs(AppThemes def)
        {
            // NewDistributedInitializer returns false, so ReadDistributedInitializer runs on every
            // construction, before the theme is stored.
            if (!NewDistributedInitializer())
            {
                ReadDistributedInitializer();
            }

            MapDistributedInitializer(this);

            _ContainerAdapter = def;
        }

        internal static void MapDistributedInitializer(object instance)
        {
        }

        public AppThemes GetTheme()
        {
            return _ContainerAdapter;
        }

        internal static void ReadDistributedInitializer()
        {
            Stubs.ContextPublisherStub.VerifyFailureUtils();
        }

        internal static bool ResolveDistributedInitializer()
        {
            return true;
        }

        internal static bool NewDistributedInitializer()
        {
            return false;
        }
    }
}
