/*
 * Keeps one lazily built object that tracks whether the add or the remove protection page is
 * shown, and raises a change notification whenever that choice actually changes.
 */
using Telvozo.MyFamilyTree;

namespace App.Protection
{
    class ProtectionSettings : PropertyChangedBase
    {
        private static ProtectionSettings _Instance;

        public static ProtectionSettings Instance
        {
            get
            {
                return _Instance ?? (_Instance = new ProtectionSettings());
            }
        }

        private ProtectionSettings()
        {
            // ProtectionAdd is already the enum default held in the field, so the setter sees no
            // change and raises nothing.
            CurrentView = ProtectionPage.ProtectionAdd;
        }

        public enum ProtectionPage
        {
            ProtectionAdd,
            ProtectionRemove
        }
        private ProtectionPage _CurrentView;
        public ProtectionPage CurrentView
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
