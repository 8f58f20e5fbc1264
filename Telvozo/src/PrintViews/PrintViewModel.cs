/*
 * Keeps one shared choice of print screen (preview, progress or pending), starting at preview, and
 * raises a change notice when that choice changes.
 */
using System.Windows;

using Telvozo.MyFamilyTree;

namespace PrintViews
{
	internal class PrintViewModel : PropertyChangedBase
	{
		PrintViewModel()
		{
		}

		private static PrintViewModel instance;
		public static PrintViewModel Instance
		{
			get
			{
				return instance ?? (instance = new PrintViewModel());
			}
		}

		private PrintViewModel.PrintView currentView = PrintViewModel.PrintView.PrintPreview;
		public PrintViewModel.PrintView CurrentView
		{
			get
			{
				return this.currentView;
			}
			set
			{
				// Setting the view already shown raises no notice.
				if (value != this.currentView)
				{
					this.currentView = value;
					this.OnPropertyChanged("CurrentView");
				}
			}
		}

		public enum PrintView
		{
			PrintPreview,
			PrintProgress,
			PrintPending,
		}
	}
}
