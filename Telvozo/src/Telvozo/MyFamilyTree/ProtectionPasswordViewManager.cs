/*
 * Tracks whether the screen for adding or removing protection is current, in a single instance
 * made on first access and reused; the CurrentView setter raises a change notification only when
 * the value differs.
 */
namespace Telvozo.MyFamilyTree
{
    internal class ProtectionPasswordViewManager : ObjectBase
    {
        #region Singleton

        private static object instance = null;

        public static ProtectionPasswordViewManager Instance { get { return (ProtectionPasswordViewManager)(instance ?? (instance = new ProtectionPasswordViewManager())); } }

        #endregion

        #region Protection password views

        public enum ProtectionPasswordView
        {
            ProtectionAdd,
            ProtectionRemove
        }

        #endregion

        #region Current view

        /// <summary>
        /// Starts as ProtectionAdd, the zero value.
        /// </summary>
        private ProtectionPasswordView currentView;
        public ProtectionPasswordView CurrentView
        {
            get { return currentView; }
            set { if (value != currentView) { currentView = value; OnPropertyChanged(); } }
        }

        #endregion
    }
}
