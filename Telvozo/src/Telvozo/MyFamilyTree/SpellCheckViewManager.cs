
namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The view model for the spelling checker user controls.
	/// </summary>
	/// <remarks>
	/// The ViewModel is a singleton.
	/// The View is switched by (un)setting the CurrentView property.
	/// </remarks>
	internal class SpellCheckViewManager : ObjectBase
	{
		#region default singleton instance

		/// <summary>
		/// Returns the only instance of the SpellCheckViewManager class.
		/// </summary>
		public static SpellCheckViewManager Instance
		{
			get
			{
				// Created on first use without locking, so this assumes access from the UI thread
				// only.
				if (_instance == null)
					_instance = new SpellCheckViewManager();
				return (SpellCheckViewManager)_instance;
			}
		}
		private static object _instance;

		private SpellCheckViewManager()
		{			
		}

		#endregion

		/// <summary>
		/// Specifies which view should be visible at the moment.
		/// </summary>
		public enum SpellCheckView
		{
			SpellCheckOptions,
			SpellCheckCorrections,
			SpellCheckEditDictionary,
			SpellCheckComplete,
			SpellCheckProgress
		}
		/// <summary>
		/// Specifies which view should be visible at the moment.
		/// </summary>
		public SpellCheckView CurrentView
		{
			get
			{
				return _view;
			}
			set
			{
				// Assigning the view already shown raises no CurrentView notice, so screens bound
				// to it are not reloaded.
				if (value != _view)
				{
					_view = value;
					OnPropertyChanged("CurrentView");
				}
			}
		}
	    /// <summary>
	    /// Defaults to SpellCheckOptions, the first enum member, so a new instance starts on the
	    /// options view without raising a change notice.
	    /// </summary>
	    private SpellCheckView _view;
	}
}
