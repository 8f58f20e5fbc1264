/*
 * Holds one shared FileDialogViewManager that tracks which FileDialogView state is current. It
 * raises a change notification through ObjectBase's OnPropertyChanged only when that state
 * actually changes.
 */
using Localization3;

namespace Telvozo.MyFamilyTree

{
    class FileDialogViewManager: ObjectBase
    {
        /// <summary>
        /// Typed as object and cast in the getter, the instance is created on the first read of
        /// Instance and reused after that.
        /// </summary>
        private static object _instance = null;
        public static FileDialogViewManager Instance

        {
            get 
            {

                return (FileDialogViewManager)

                (
                    _instance ?? 

                    (_instance =

                    new FileDialogViewManager()));

            }
            
        }



        /// <summary>
        /// Until first assigned, this holds the enum's default of 0, which is neither of the named
        /// FileDialogView members.
        /// </summary>
        private FileDialogView _currentView;
        public FileDialogView CurrentView

        {
            get
            {

                return _currentView;
            }

            
            set 
            {
                // Assigning the value already held returns early, so listeners get no notification
                // for a no-op set.
                if 

                (

                    value == _currentView
                )

                {
                    return;
                }

                _currentView = value;
                // The property name passed with the notification is read from string-table entry
                // 22720.
                OnPropertyChanged 

                (
                    (string)StringTable.Get

                    (22720)
                )
                ;
            }
        }



        public enum FileDialogView

            : int

        {

            FileDialogShow = 1,
            FileDialogCloseAnimation = 2
        }

    }
}
