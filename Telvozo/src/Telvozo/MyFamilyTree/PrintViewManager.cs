/*
 * Keeps one shared, lazily created manager holding the current print view and announcing changes
 * to it.
 */
namespace Telvozo.MyFamilyTree {
	internal class PrintViewManager : ObjectBase {
		public enum PrintView { PrintPreview, PrintProgress, PrintPending };

		private static object s_Instance;

		/// <summary>
		/// The first read creates the instance, and later reads return that same one.
		/// </summary>
		public static PrintViewManager Instance {
			get { return (PrintViewManager)(PrintViewManager.s_Instance ?? (PrintViewManager.s_Instance = new PrintViewManager())); }
		}

		private PrintView _currentView;
		public PrintView CurrentView {
			get { return _currentView; }
			set {
				// Assigning the current value again sends no change notification.
				if (value != _currentView) {
					_currentView = value;

					OnPropertyChanged(nameof(CurrentView));
				}
			}
		}
	}
}
