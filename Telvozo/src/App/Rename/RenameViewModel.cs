namespace App.Rename
{
	/// <summary>
	/// Wrapper class for dialog view switching
	/// </summary>
	internal class RenameViewModel : Telvozo.MyFamilyTree.PropertyChangedBase
	{
		/// <summary>
		/// Held as object and cast on each read. Created lazily on first access with no locking, so
		/// it is meant to be used from a single thread.
		/// </summary>
		private static object instance;

		public static RenameViewModel Instance
		{
			get
			{  
				if (instance == null) 
				{
					instance = new RenameViewModel();
				}

				return (RenameViewModel)instance;
			}
		}

		/// <summary>
		/// UI type to use
		/// </summary>
		public enum RenameView
		{
			RenameView,
			RenameEdit
		}


		private RenameView currentView;
		public RenameView CurrentView
		{
			get { return currentView; }
			set
			{
				// Raises the change notice only on a real change, so setting the same view again
				// does nothing.
				if (value != currentView)
				{
					currentView = value;
					OnPropertyChanged(Localization3.StringTable.cwao(49982));
				}
			}
		}
	}
}
