/*
 * Keeps the shared choice between the backup location and backup options views. A change to
 * CurrentView raises a property-changed notice, and reassigning the same view returns early
 * without one.
 */
namespace Telvozo.Authentication
{
    class BackupNavigation : MyFamilyTree.ObjectBase
    {
        #region BackupView

        public enum BackupView
        {
            BackupLocation,
            BackupOptions
        }

        #endregion

        #region Single instance

        /// <summary>
        /// Null until the first read of Instance, which then fills it and returns it from then on.
        /// </summary>
        static object instance;

        public static BackupNavigation Instance
        {
            get { return (BackupNavigation)(BackupNavigation.instance ?? (BackupNavigation.instance = new BackupNavigation())); }
        }

        #endregion

        /// <summary>
        /// Defaults to BackupLocation, the enum's zero value, until a setter runs.
        /// </summary>
        BackupView currentView;
        public BackupView CurrentView
        {
            get { return this.currentView; }
            set
            {
                // Returning here keeps repeated assignments of the same view from raising notices.
                if (value == this.currentView)
                    return;
                this.currentView = value;
                // The property name for the notice comes from DeleteGenericInitializer with the
                // same number used by ProtectionPageSettings.
                BackupNavigation.ReadDistributedAnnotation(this, BackupNavigation.NewDistributedAnnotation(29590));
            }
        }

        #region Distributed registration

        internal static void ResolveDistributedAnnotation()
        {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }

        internal static bool SetDistributedAnnotation()
        {
            return true;
        }

        internal static bool StartDistributedAnnotation()
        {
            return false;
        }

        /// <summary>
        /// Passes the number to DeleteGenericInitializer; the caller relies on the result being a
        /// string.
        /// </summary>
        internal static object NewDistributedAnnotation(int id)
        {
            return global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(id);
        }

        /// <summary>
        /// Throws InvalidCastException if target is not a PropertyChangedBase or propertyName is
        /// not a string.
        /// </summary>
        internal static void ReadDistributedAnnotation(object target, object propertyName)
        {
            ((MyFamilyTree.PropertyChangedBase)target).OnPropertyChanged((string)propertyName);
        }

        #endregion
    }
}
