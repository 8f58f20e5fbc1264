/*
 * Exposes a lazily created singleton and a static test for multi-touch hardware. IsMultiTouchReady
 * reads the digitizer value of GetSystemMetrics through Status, casts it to DigitizerStatusFlags
 * and reports whether any bit in MultiTouchSupportMask is set; it needs no instance. Creating the
 * instance calls ContextPublisherStub.VerifyFailureUtils and then UpdateDistributedField, which
 * does nothing.
 */
namespace Telvozo.Shared
{
    internal partial class MultiTouchHelper
    {
        #region Singleton

        private static volatile MultiTouchHelper _ConfigTokenizer;

        public static MultiTouchHelper Instance
        {
            get
            {
                // volatile makes the stored reference visible to other threads once it is
                // assigned.
                if (_ConfigTokenizer == null)
                {
                    _ConfigTokenizer = new MultiTouchHelper();
                }

                return _ConfigTokenizer;
            }
        }

        internal static Telvozo.Stubs.DigitizerStatusFlags Status
        {
            get
            {
                global::MyFamilyTree.Messages.SystemMetric metric = global::MyFamilyTree.Messages.SystemMetric.Digitizer;
                // Each read queries the system again; the value is not cached.
                return (Telvozo.Stubs.DigitizerStatusFlags) Telvozo.States.StubCodeState.GetSystemMetrics(metric);
            }
        }
        public static bool IsMultiTouchReady
        {
            get
            {
                return (InitDistributedField() & Telvozo.Stubs.DigitizerStatusFlags.MultiTouchSupportMask) != 0;
            }
        }
        private MultiTouchHelper() 
        {
            FindDistributedField();
            UpdateDistributedField(this);
        }

        internal static void UpdateDistributedField(object instance)
        {
        }

        #endregion

        internal static bool CustomizeDistributedField() {
            return true;
        }
        internal static bool ViewDistributedField() {
            return false;
        }
        internal static Telvozo.Stubs.DigitizerStatusFlags InitDistributedField() {
            return Status;
        }
        internal static void FindDistributedField() {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }
    }
}
