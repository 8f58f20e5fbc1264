/*
 * Holds which of two backup screens, location or options, is current, as one shared, lazily
 * created instance whose setter notifies listeners only on an actual change.
 */
namespace Telvozo.MyFamilyTree
{
    internal class BackupViewManager : ObjectBase
    {
        #region Singleton

        private static object instance = null;

        public static BackupViewManager Instance { get { return (BackupViewManager)(instance ?? (instance = new BackupViewManager())); } }

        #endregion

        #region Backup views

        public enum BackupView
        {
            BackupLocation,
            BackupOptions
        }

        #endregion

        #region Current view

        /// <summary>
        /// Starts as BackupLocation, the enum's zero value.
        /// </summary>
        private BackupView currentView;
        public BackupView CurrentView
        {
            get { return currentView; }
            set { if (value != currentView) { currentView = value; OnPropertyChanged(); } }
        }

        #endregion
    }
}
