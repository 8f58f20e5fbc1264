/*
 * Records which password screen, create, input or change, is current; one instance is created on
 * first access and shared, and CurrentView notifies listeners only when set to a different view.
 */
namespace Telvozo.MyFamilyTree
{
    internal class PasswordViewManager : ObjectBase
    {
        #region Singleton

        private static object instance = null;

        public static PasswordViewManager Instance { get { return (PasswordViewManager)(instance ?? (instance = new PasswordViewManager())); } }

        #endregion

        #region Password views

        public enum PasswordView
        {
            PasswordCreate,
            PasswordInput,
            PasswordChange
        }

        #endregion

        #region Current view

        /// <summary>
        /// Defaults to PasswordCreate, the enum's zero value.
        /// </summary>
        private PasswordView currentView;
        public PasswordView CurrentView
        {
            get { return currentView; }
            set { if (value != currentView) { currentView = value; OnPropertyChanged(); } }
        }

        #endregion
    }
}
