/*
 * Tracks which of three password screens is current, starting at PasswordCreate, in one shared
 * instance made on first access to Instance.
 */
using Telvozo.MyFamilyTree;

namespace App.Passwords
{
    class PasswordViewModel : PropertyChangedBase
    {
        private static object _theInstance;
        private PasswordView _CurrentView;

        private PasswordViewModel()
        {
            _CurrentView = PasswordView.PasswordCreate;
        }

        public static PasswordViewModel Instance
        {
            get
            {
                return _theInstance == null ? (PasswordViewModel)(_theInstance = new PasswordViewModel()) : (PasswordViewModel)_theInstance;
            }
        }


        public PasswordView CurrentView
        {
            get
            {
                return _CurrentView;
            }
            set
            {
                // Assigning the value already held does nothing, so listeners hear about a change
                // only when the screen actually switches; setting PasswordInput twice raises one
                // notification.
                if (value != _CurrentView)
                {
                    _CurrentView = value;
                    OnPropertyChanged(nameof(CurrentView));
                }
            }
        }

        public enum PasswordView
        {
            PasswordCreate,
            PasswordInput,
            PasswordChange
        }
    }
}
