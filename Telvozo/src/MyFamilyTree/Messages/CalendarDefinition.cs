using System.Runtime.CompilerServices;
namespace MyFamilyTree.Messages
{
    internal partial class CalendarDefinition
    {
        /// <summary>
        /// The abbreviation starts as null and each of the seven integers starts at zero until its
        /// setter runs.
        /// </summary>
        private string m_TokenPublisher;
        private int statusPublisher;
        private int workerPublisher;
        private int mappingPublisher;
        private int _SerializerPublisher;
        private int specificationPublisher;
        private int _InstancePublisher;
        private int m_ModelPublisher;

        /// <summary>
        /// This is the one member here written as a property; the integer values use separate get
        /// and set methods.
        /// </summary>
        public string Abbreviation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_TokenPublisher; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_TokenPublisher = value; }
        }

        /// <summary>
        /// The setters store any integer, including negatives, so callers cannot assume a range.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int ConnectBridge() { return statusPublisher; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RestartBridge(int max_ident) { statusPublisher = max_ident; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int PrintBridge() { return workerPublisher; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void NewBridge(int previousinfo) { workerPublisher = previousinfo; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int PrepareBridge() { return mappingPublisher; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DefineBridge(int itemID) { mappingPublisher = itemID; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int PublishBridge() { return _SerializerPublisher; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ExcludeBridge(int speclength) { _SerializerPublisher = speclength; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int SortBridge() { return specificationPublisher; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ManageBridge(int info_Ptr) { specificationPublisher = info_Ptr; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int CustomizeBridge() { return _InstancePublisher; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void VerifyBridge(int counter) { _InstancePublisher = counter; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int FillBridge() { return m_ModelPublisher; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveBridge(int previousinfo) { m_ModelPublisher = previousinfo; }

        /// <summary>
        /// The order is the same as in MockPublisher: the shared check runs first, then the partial
        /// setup gets this instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CalendarDefinition()
        {
            DeleteSupportedImporter();
            // The setup runs inside the constructor, so any field it assigns can be overwritten by
            // a setter called later.
            PatchSupportedImporter(this);
        }

        internal static void PatchSupportedImporter(object instance)
        {
        }

        /// <summary>
        /// These two always return true and false whatever the object's state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ChangeSupportedImporter() { return true; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DefineSupportedImporter() { return false; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DeleteSupportedImporter() { Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils(); }
    }
}
