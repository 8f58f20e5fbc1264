/*
 * Holds one shared choice between the add and remove protection views, and tells bindings when it
 * changes. Setting CurrentView to a different value stores it and raises a property-changed notice
 * through the static helpers below, while assigning the current value again raises nothing.
 */
namespace MyFamilyTree.Workers
{
    class ProtectionPageSettings : Telvozo.MyFamilyTree.ObjectBase
    {
        #region ProtectionPageKind

        public enum ProtectionPageKind
        {
            ProtectionAdd,
            ProtectionRemove
        }

        #endregion

        #region Single instance

        /// <summary>
        /// Holds the single instance, typed as object, and stays null until Instance is first read.
        /// </summary>
        static object configProxy;

        public static ProtectionPageSettings Instance
        {
            // The ?? assignment creates the object on the first read and returns that stored
            // object on every later read.
            get { return (ProtectionPageSettings)(ProtectionPageSettings.configProxy ?? (ProtectionPageSettings.configProxy = new ProtectionPageSettings())); }
        }

        #endregion

        /// <summary>
        /// Starts as ProtectionAdd, the enum's zero value, because nothing assigns it before the
        /// first set.
        /// </summary>
        ProtectionPageKind baseProxy;
        public ProtectionPageKind CurrentView
        {
            get { return this.baseProxy; }
            set
            {
                if (value != this.baseProxy)
                {
                    this.baseProxy = value;
                    // The notice name comes from DeleteGenericInitializer with the number also
                    // used by BackupNavigation.
                    ProtectionPageSettings.CompareDistributedCollection(this, ProtectionPageSettings.PostDistributedCollection(29590));
                }
            }
        }

        #region Distributed registration

        internal static void ConcatDistributedCollection()
        {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }

        internal static bool PatchDistributedCollection()
        {
            return true;
        }

        internal static bool StopDistributedCollection()
        {
            return false;
        }

        /// <summary>
        /// Its result must be a string or null, because CompareDistributedCollection casts it to
        /// string.
        /// </summary>
        internal static object PostDistributedCollection(int id)
        {
            return MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(id);
        }

        /// <summary>
        /// Target must derive from PropertyChangedBase and propertyName must be a string, or a cast
        /// throws InvalidCastException.
        /// </summary>
        internal static void CompareDistributedCollection(object target, object propertyName)
        {
            ((Telvozo.MyFamilyTree.PropertyChangedBase)target).OnPropertyChanged((string)propertyName);
        }

        #endregion
    }
}
