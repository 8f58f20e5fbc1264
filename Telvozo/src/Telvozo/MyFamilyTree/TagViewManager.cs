/*
 * Keeps a single, lazily created, shared record of which tag view is showing, and raises a change
 * notification when it switches.
 */
namespace Telvozo.MyFamilyTree
{
	using System.Windows;

	class TagViewManager : ObjectBase
	{
		private static TagViewManager instance;

		private TagView currentView;

		public enum TagView
		{
			TagView,
			TagAdd
		}

		public static TagViewManager Instance => instance ?? (instance = new TagViewManager());

		public TagView CurrentView
		{
			get => this.currentView;
			set
			{
				// Equal values return early, so listeners are notified only of real changes.
				if (value == this.currentView)
				{
					return;
				}

				this.currentView = value;
				this.OnPropertyChanged(nameof(this.CurrentView));
			}
		}
	}
}
