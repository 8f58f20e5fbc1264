using System.Runtime.CompilerServices;

namespace Telvozo.Authentication
{
    internal partial class CalendarNameTables
    {
        /// <summary>
        /// Each of the eight arrays starts as null and stays null until its own setter runs, so
        /// every getter can return null.
        /// </summary>
        private string[] m_ConfigPublisher;
        private string[] m_BasePublisher;
        private string[] refPublisher;
        private string[] _FacadePublisher;
        private string[] m_ProductPublisher;
        private string[] m_ManagerPublisher;
        private string[] m_WatcherPublisher;
        private string[] _ValPublisher;

        /// <summary>
        /// NoInlining keeps each accessor a real call, so call stacks and anything that swaps or
        /// counts these methods see it as its own frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string[] ChangeParam()
        {
            return m_ConfigPublisher;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void StartParam(string[] key)
        {
            // The setter stores the caller's array reference and does not copy it, so later edits
            // to that array show through the getter.
            m_ConfigPublisher = key;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string[] ConcatParam()
        {
            return m_BasePublisher;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void InvokeParam(string[] spec)
        {
            m_BasePublisher = spec;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string[] EnableParam()
        {
            return refPublisher;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void RateParam(string[] item)
        {
            refPublisher = item;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string[] ForgotParam()
        {
            return _FacadePublisher;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void CloneParam(string[] i)
        {
            _FacadePublisher = i;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string[] CountParam()
        {
            return m_ProductPublisher;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ComputeParam(string[] i)
        {
            m_ProductPublisher = i;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string[] OrderBridge()
        {
            return m_ManagerPublisher;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void SetupBridge(string[] instance)
        {
            m_ManagerPublisher = instance;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string[] InitBridge()
        {
            return m_WatcherPublisher;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void AwakeBridge(string[] config)
        {
            m_WatcherPublisher = config;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string[] ReflectBridge()
        {
            return _ValPublisher;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void PostBridge(string[] last)
        {
            _ValPublisher = last;
        }

        /// <summary>
        /// The shared check runs before the partial setup step, so the setup never runs if the
        /// check throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CalendarNameTables()
        {
            AssetSupportedImporter();
            // The instance is passed in before the constructor returns, so that step must not
            // expect any field to be set yet.
            PrepareSupportedImporter(this);
        }

        internal static void PrepareSupportedImporter(object instance)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RegisterSupportedRepository()
        {
            // This always returns true and takes no input.
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RevertSupportedRepository()
        {
            // This always returns false and takes no input.
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AssetSupportedImporter()
        {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }
    }
}
