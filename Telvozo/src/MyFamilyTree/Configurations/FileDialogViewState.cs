/*
 * Holds the single shared file-dialog view setting and raises a property-change notification only
 * when that setting actually changes. The property name for the notification is fetched by numeric
 * id through ReadSupportedService and raised through MapSupportedService.
 */
using System.Runtime.CompilerServices;
using MyFamilyTree.Workers;

namespace MyFamilyTree.Configurations
{
    internal class FileDialogViewState : Telvozo.MyFamilyTree.ObjectBase
    {
        private static object _ConsumerStub;
        private FileDialogViewKind _ClassStub;
        /// <summary>
        /// Created on first access and cached in an object-typed static field, so every later read
        /// returns the same instance.
        /// </summary>
        public static FileDialogViewState Instance => (FileDialogViewState)(_ConsumerStub ?? (_ConsumerStub=new FileDialogViewState()));

        /// <summary>
        /// Starts at 0, which is neither named kind, so the first assignment of either kind always
        /// notifies.
        /// </summary>
        public FileDialogViewKind CurrentView {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _ClassStub; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                // Equal values return early, so repeated assignments raise no notification.
                if(value==_ClassStub) {
                    return;
                }
                _ClassStub=value;
                MapSupportedService(this, ReadSupportedService(29590));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NewSupportedService() {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StartSupportedService() {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ResolveSupportedService() {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReadSupportedService(int info_Y) {
            return CustomerCustomer.DeleteGenericInitializer(info_Y);
        }

        /// <summary>
        /// The casts require target to derive from PropertyChangedBase and propertyName to be a
        /// string; otherwise InvalidCastException is thrown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MapSupportedService(object target, object propertyName) {
            ((Telvozo.MyFamilyTree.PropertyChangedBase)target).OnPropertyChanged((string)propertyName);
        }

        public enum FileDialogViewKind
        {
            FileDialogShow=1,
            None = 2
        }
    }
}
