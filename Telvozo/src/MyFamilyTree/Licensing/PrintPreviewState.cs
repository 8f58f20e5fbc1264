/*
 * Holds one shared, lazily created instance that tracks which print preview page is showing, and
 * raises a change notification whenever that page changes so bound views can follow it.
 */
using Telvozo.MyFamilyTree;
using MyFamilyTree.Workers;

namespace MyFamilyTree.Licensing
{
	internal class PrintPreviewState : ObjectBase
	{

		private static PrintPreviewState _Instance;
		public static PrintPreviewState Instance {
			get
			{
				if (_Instance == null) {
					_Instance = new PrintPreviewState();
				}
				return _Instance;
			}
		}

		private PrintPreviewPage _CurrentView;
		public PrintPreviewPage CurrentView
		{
			get
			{
				return _CurrentView;
			}
			set
			{
				// Assigning the same page again raises no notification.
				if (value != _CurrentView) {
					_CurrentView = value;
					OnPropertyChanged((string)CustomerCustomer.DeleteGenericInitializer(29590));
				}
			}
		}

		public enum PrintPreviewPage
		{
			PrintPreview = 0,
			PrintProgress = 1,
			PrintPending = 2,
		}

	}
}
