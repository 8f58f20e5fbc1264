/*
 * Holds a single StoryNavigation, created on the first read of Instance, which records whether the
 * story editor or the story reader is shown. Setting CurrentView to a new value stores it and
 * raises a property-changed notification on that same object. The property name comes from
 * InterruptDistributedResolver, keyed by a numeric id, and is passed through
 * PublishDistributedResolver.
 */
namespace Telvozo.Listeners {
    class StoryNavigation : Telvozo.MyFamilyTree.ObjectBase {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool CallDistributedResolver() {
            return true;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool CreateDistributedResolver() {
            return false;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object InterruptDistributedResolver(int stringId) {
            // Returns whatever CustomerCustomer.DeleteGenericInitializer gives for the id,
            // unchanged. PublishDistributedResolver later casts it to string.
            return global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(stringId);
        }
        /// <summary>
        /// Throws InvalidCastException if target is not a PropertyChangedBase, or if propertyName
        /// is a non-null object that is not a string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void PublishDistributedResolver(object target, object propertyName) {
            ((Telvozo.MyFamilyTree.PropertyChangedBase)target).OnPropertyChanged((string)propertyName);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddDistributedResolver() {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }
        public enum StoryView { StoryEditor, StoryReader };
        static private StoryNavigation m_Instance;
        /// <summary>
        /// Starts as StoryEditor, the enum's first member, with value 0.
        /// </summary>
        private StoryView m_CurrentView;

        public static StoryNavigation Instance {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                // The first read creates the instance, and every later read returns that same
                // object.
                if (m_Instance == null)
                    m_Instance = new StoryNavigation();
                return m_Instance;
            }
        }

        public StoryView CurrentView {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return m_CurrentView;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                var stringId = 29590;
                // Setting the current value again raises nothing, so setting StoryReader twice
                // gives one notification.
                if (value != m_CurrentView) {
                    // The field is assigned before the notification, so handlers that read
                    // CurrentView see the new value.
                    m_CurrentView = value;
                    PublishDistributedResolver(this, InterruptDistributedResolver(stringId));
                }
            }
        }
    }
}
