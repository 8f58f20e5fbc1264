/*
 * Holds one shared, lazily created object that records which backup page is current and notifies
 * listeners when that page changes.
 */
using Telvozo.MyFamilyTree;

namespace App.Backup
{
    class BackupSettings : PropertyChangedBase
    {
        private static BackupSettings _Instance;

        public static BackupSettings Instance
        {
            get
            {
                // Creates the object on the first read and returns that same object on every later
                // read.
                return _Instance ?? (_Instance = new BackupSettings());
            }
        }

        private BackupSettings()
        {
            // BackupLocation is already the field's default value, so this assignment matches it
            // and raises no notification.
            CurrentView = BackupPage.BackupLocation;
        }

        public enum BackupPage
        {
            BackupLocation,
            BackupOptions
        }
        private BackupPage _CurrentView;
        public BackupPage CurrentView
        {
            get { return _CurrentView; }
            set
            {
                if (value != _CurrentView)
                {
                    _CurrentView = value;
                    OnPropertyChanged("");
                }
            }
        }
    }
}
