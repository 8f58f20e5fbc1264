using System.Windows;

namespace MessageBox
{
	/// <summary>
	/// The program's message box: the WPF message box, shown over the active window of the
	/// program when there is one.
	/// </summary>
	public static class WPFMessageBox
	{
		public static MessageBoxResult Show(string messageBoxText)
		{
			return Show(messageBoxText, string.Empty, MessageBoxButton.OK, MessageBoxImage.None);
		}

		public static MessageBoxResult Show(string messageBoxText, string caption)
		{
			return Show(messageBoxText, caption, MessageBoxButton.OK, MessageBoxImage.None);
		}

		public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
		{
			return Show(messageBoxText, caption, button, MessageBoxImage.None);
		}

		public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
		{
			Window owner = GetOwner();
			if (owner == null)
			{
				return System.Windows.MessageBox.Show(messageBoxText, caption, button, icon);
			}
			return System.Windows.MessageBox.Show(owner, messageBoxText, caption, button, icon);
		}

		private static Window GetOwner()
		{
			if (Application.Current == null)
			{
				return null;
			}
			foreach (Window window in Application.Current.Windows)
			{
				if (window.IsActive)
				{
					return window;
				}
			}
			return Application.Current.MainWindow;
		}
	}
}
