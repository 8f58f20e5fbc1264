namespace Telvozo.Authentication
{
    class IdentifierProxy : MyFamilyTree.ObjectBase
    {
        #region ConfigInitializerAuth

        /// <summary>
        /// Which backup page is shown; the default value is BackupLocation, since it is the first
        /// member.
        /// </summary>
        public enum ConfigInitializerAuth
        {
            BackupLocation,
            BackupOptions
        }

        #endregion

        #region Single instance

        static object m_ServerProxy;

        public static IdentifierProxy Instance
        {
            // Lazily created shared instance, with no lock.
            get { return (IdentifierProxy)(IdentifierProxy.m_ServerProxy ?? (IdentifierProxy.m_ServerProxy = new IdentifierProxy())); }
        }

        #endregion

        ConfigInitializerAuth _DatabaseProxy;
        public ConfigInitializerAuth CurrentView
        {
            get { return this._DatabaseProxy; }
            set
            {
                // Setting the same view again raises no change notice, so bindings refresh only on
                // a real change.
                if (value == this._DatabaseProxy)
                    return;
                this._DatabaseProxy = value;
                // The property name for the notice comes from DeleteGenericInitializer with the
                // same number used by BaseParamWorker.
                IdentifierProxy.ReadDistributedAnnotation(this, IdentifierProxy.NewDistributedAnnotation(29590));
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

        internal static object NewDistributedAnnotation(int id)
        {
            return global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(id);
        }

        internal static void ReadDistributedAnnotation(object target, object propertyName)
        {
            ((MyFamilyTree.PropertyChangedBase)target).OnPropertyChanged((string)propertyName);
        }

        #endregion
    }
}
