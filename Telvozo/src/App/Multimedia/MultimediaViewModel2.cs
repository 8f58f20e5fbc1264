/*
 * Keeps one lazily created shared instance that tracks which of two multimedia dialog views is
 * current; assigning a different CurrentView stores it and raises a property-change notification.
 */
using Telvozo.MyFamilyTree;

namespace App.Multimedia
{
	/// <summary>
	/// Switching for Multimedia dialog views
	/// </summary>
	internal class MultimediaViewModel2 : PropertyChangedBase
	{
		private static object instance;

		private MultimediaViewModel2()
		{
			currentView = MultimediaView.MultimediaView;
		}

		public static MultimediaViewModel2 Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new MultimediaViewModel2();
				}

				return (MultimediaViewModel2)instance;
			}
		}

		/// <summary>
		/// UI type to use
		/// </summary>
		public enum MultimediaView
		{
			MultimediaView,
			MultimediaAdd
		}

		private MultimediaView currentView;
		public MultimediaView CurrentView
		{
			get { return currentView; }
			set
			{
				// Assigning the value already held is ignored, so no change notification fires.
				if (value != currentView)
				{
					currentView = value;

					OnPropertyChanged(Localization3.StringTable.cwao(49982));
				}
			}
		}
	}
}
