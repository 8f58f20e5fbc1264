/*
 * Keeps one lazily created shared object that tracks which password screen is current. It raises a
 * property-change notification, via the inherited ObjectBase method, only when that screen
 * changes.
 */
using System.Xml.Serialization;

namespace Telvozo.Shared
{
    class PasswordNavigation : Telvozo.MyFamilyTree.ObjectBase
    {
        /// <summary>
        /// Held as object and cast back in Instance. It is created on the first read of Instance
        /// and reused after that.
        /// </summary>
        private static object _Instance;
        /// <summary>
        /// Defaults to PasswordCreate, because that is the zero value.
        /// </summary>
        private PasswordNavigation.PasswordView currentView;
        public static PasswordNavigation Instance
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
               return (PasswordNavigation)(PasswordNavigation._Instance ?? (PasswordNavigation._Instance = new PasswordNavigation()));
            }
        
        }

        public enum PasswordView
        {
            PasswordCreate,
            PasswordInput,
            PasswordChange
        }

        public PasswordNavigation.PasswordView CurrentView
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
               return this.currentView;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                if (value == this.currentView)
                    return;
                this.currentView = value;
                // Uses the same lookup key, 29590, as the chart and merge navigation setters to
                // obtain the property name that is notified.
                this.OnPropertyChanged((string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(29590));
            }
        }
    }
}
