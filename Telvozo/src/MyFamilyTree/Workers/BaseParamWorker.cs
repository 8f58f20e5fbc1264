namespace MyFamilyTree.Workers
{
    class BaseParamWorker : Telvozo.MyFamilyTree.ObjectBase
    {
        #region BaseInvocationClass

        /// <summary>
        /// Which protection page is shown; the default value is ProtectionAdd.
        /// </summary>
        public enum BaseInvocationClass
        {
            ProtectionAdd,
            ProtectionRemove
        }

        #endregion

        #region Single instance

        static object configProxy;

        public static BaseParamWorker Instance
        {
            // Lazily created shared instance, with no lock.
            get { return (BaseParamWorker)(BaseParamWorker.configProxy ?? (BaseParamWorker.configProxy = new BaseParamWorker())); }
        }

        #endregion

        BaseInvocationClass baseProxy;
        public BaseInvocationClass CurrentView
        {
            get { return this.baseProxy; }
            set
            {
                // A notice is raised only when the value actually changes.
                if (value != this.baseProxy)
                {
                    this.baseProxy = value;
                    // The notice name comes from DeleteGenericInitializer with the number also
                    // used by BackupNavigation.
                    BaseParamWorker.CompareDistributedCollection(this, BaseParamWorker.PostDistributedCollection(29590));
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

        internal static object PostDistributedCollection(int id)
        {
            return MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(id);
        }

        internal static void CompareDistributedCollection(object target, object propertyName)
        {
            ((Telvozo.MyFamilyTree.PropertyChangedBase)target).OnPropertyChanged((string)propertyName);
        }

        #endregion
    }
}
