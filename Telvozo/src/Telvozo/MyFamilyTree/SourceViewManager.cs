/*
 * Provides one shared, lazily built instance that records which of the five source views is
 * showing. CurrentView raises a "CurrentView" change notification only when a different view is
 * assigned.
 */
namespace Telvozo.MyFamilyTree
{
	internal class SourceViewManager : ObjectBase
	{
		#region Variable

		private static SourceViewManager instance;

		#endregion

		#region Property

		public static SourceViewManager Instance
		{
			get{ return instance ?? ( instance = new SourceViewManager () ); }
		}

		public enum SourceView
		{
			SourceEdit,
			SourceReplace,
			SourceEditRepository,
			SourceReplaceRepository,
			Edit
		}

		private SourceView currentView;

		public SourceView CurrentView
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
