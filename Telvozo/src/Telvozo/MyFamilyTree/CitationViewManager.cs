/*
 * Keeps one shared, lazily created instance that records which citation view is current. Assigning
 * CurrentView raises a "CurrentView" change notification only when the value differs, so assigning
 * the same view again notifies no one.
 */
namespace Telvozo.MyFamilyTree
{
	internal class CitationViewManager : ObjectBase
	{
		#region Variable

		private static CitationViewManager instance;

		#endregion

		#region Property

		public static CitationViewManager Instance
		{
			get{ return instance ?? ( instance = new CitationViewManager () ); }
		}

		public enum CitationView
		{
			CitationEdit,
			CitationLink,
			CitationReplace
		}

		private CitationView currentView;

		public CitationView CurrentView
		{
			get { return currentView; }
			set
			{
				if (value == currentView)
					return;
				currentView = value;

				OnPropertyChanged("CurrentView");
			}
		}

		#endregion

	}
}
