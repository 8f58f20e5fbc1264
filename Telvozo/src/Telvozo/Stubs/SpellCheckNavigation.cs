/*
 * Keeps one shared object recording which spell-check view is current. It raises a
 * property-changed notification, with the name looked up by a fixed id, whenever that view
 * changes.
 */
using Telvozo.MyFamilyTree;
using System.Runtime.CompilerServices;

namespace Telvozo.Stubs {
    internal class SpellCheckNavigation : ObjectBase {
        private static object instance;
        private SpellCheckView currentView;
        
        /// <summary>
        /// Created on first read and reused afterwards; the field is typed object, so the getter
        /// casts it back.
        /// </summary>
        public static SpellCheckNavigation Instance { [MethodImpl(MethodImplOptions.NoInlining)] get =>
            (SpellCheckNavigation)(instance ?? (instance = new SpellCheckNavigation())); }
        
        public SpellCheckView CurrentView {
            [MethodImpl(MethodImplOptions.NoInlining)] get => currentView;
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                // Assigning the view that is already current does nothing, so listeners hear only
                // real changes.
                if (value != currentView) {
                    currentView = value;
                    // The notified name is fetched from DeleteGenericInitializer on every change.
                    DefineDistributedAdvisor(this, ChangeDistributedAdvisor(29590));
                }
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PrepareDistributedAdvisor() => 
            ContextPublisherStub.VerifyFailureUtils();
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RevertDistributedMapper() => 
            true;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AssetDistributedAdvisor() => 
            false;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ChangeDistributedAdvisor(int id) => 
            global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(id);
        
        /// <summary>
        /// target must be a PropertyChangedBase and propertyName a string, or the casts throw.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DefineDistributedAdvisor(object target, object propertyName) => 
            ((PropertyChangedBase)target).OnPropertyChanged((string)propertyName);
        
        public enum SpellCheckView {
            SpellCheckOptions,
            SpellCheckCorrections,
            SpellCheckEditDictionary,
            SpellCheckComplete,
            SpellCheckProgress
        }
    }
}
