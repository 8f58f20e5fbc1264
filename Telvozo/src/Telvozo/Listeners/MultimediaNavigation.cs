/*
 * Keeps one shared instance, created on first access, that records whether the multimedia screen
 * shows its list or its add view.
 */
namespace Telvozo.Listeners
{
	using Telvozo.MyFamilyTree;

	class MultimediaNavigation : ObjectBase
	{
		public enum MultimediaView
		{
			MultimediaView,
			MultimediaAdd
		}

		private static MultimediaNavigation instance;
		/// <summary>
		/// Starts as MultimediaView, the enum's zero value, until set.
		/// </summary>
		private MultimediaView m_CurrentView;

		public static MultimediaNavigation Instance
		{
			get { return instance ?? (instance = new MultimediaNavigation()); }
		}

		public MultimediaView CurrentView
		{
			get { return m_CurrentView; }
			set
			{
				// Assigning the current view again raises no property-change notification.
				if (value != m_CurrentView)
				{
					m_CurrentView = value;
					OnPropertyChanged(nameof(CurrentView));
				}
			}
		}
	}
}
