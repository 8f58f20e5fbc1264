/*
 * Keeps one shared instance, created on first access, that tracks whether renaming is in its view
 * or edit state and notifies listeners of changes.
 */
namespace MyFamilyTree.Configurations
{
	using Telvozo.MyFamilyTree;

	class RenameViewState : ObjectBase
	{
		public enum RenameView
		{
			RenameView,
			RenameEdit
		}

		private static RenameViewState instance;
		private RenameView m_CurrentView;

		public static RenameViewState Instance
		{
			get { return instance ?? (instance = new RenameViewState()); }
		}

		public RenameView CurrentView
		{
			get { return m_CurrentView; }
			set
			{
				// Setting the same view again returns without raising a notification.
				if (value != m_CurrentView)
				{
					m_CurrentView = value;
					OnPropertyChanged(nameof(CurrentView));
				}
			}
		}
	}
}
