/*
 * Turns WPF key-down events into application actions, checked in a fixed order. The Ctrl zoom and
 * theme keys run first and work even when the main menu is disabled. Everything after them depends
 * on CanEnableMainMenu: Ctrl+Shift+S, then the other Ctrl shortcuts, then the function keys. Each
 * matching branch returns at once, so at most one action runs per key press.
 */
using System.Windows;
using System.Windows.Input;

namespace Telvozo.MyFamilyTree
{
	internal sealed class ShortcutKeyManager
	{
		internal static void HandleKeyDown(object args)
		{
			// The cast throws InvalidCastException if args is not a KeyEventArgs.
			KeyEventArgs e = (KeyEventArgs)args;
			Key key;

			// Modifiers must be exactly Control, so Ctrl+Shift+0 does not match here.
			if (e.KeyboardDevice.Modifiers == ModifierKeys.Control)
			{
				key = e.Key;
				switch (key)
				{
					case Key.D0:
					case Key.NumPad0:
						e.Handled = true;
						Properties.Settings.Default.DisplayZoom = 0;
						return;
					case Key.D:
						e.Handled = true;
						ThemeManager.ToggleTheme();
						return;
					case Key.Add:
					case Key.OemPlus:
						e.Handled = true;
						// Keeps the zoom between 0 and 10; at 10, Ctrl+Plus is still marked
						// handled but changes nothing.
						if (Properties.Settings.Default.DisplayZoom < 10)
						{
							Properties.Settings.Default.DisplayZoom++;
						}
						return;
					case Key.Subtract:
					case Key.OemMinus:
						e.Handled = true;
						if (Properties.Settings.Default.DisplayZoom > 0)
						{
							Properties.Settings.Default.DisplayZoom--;
						}
						return;
				}
			}

			if (!ApplicationViewManager.Instance.CanEnableMainMenu)
			{
				return;
			}

			// Reads the physical keys rather than Modifiers, so only the left Shift and left Ctrl
			// count, and a held Alt on either side blocks Save As.
			if (Keyboard.IsKeyDown(Key.LeftShift)
				&& Keyboard.IsKeyDown(Key.LeftCtrl)
				&& !Keyboard.IsKeyDown(Key.RightAlt)
				&& !Keyboard.IsKeyDown(Key.LeftAlt)
				&& e.Key == Key.S)
			{
				e.Handled = true;
				// For a protected file the key is still marked handled, but nothing is saved.
				if (!Data.Instance.FileLoader.IsProtected)
				{
					FileManager.SaveFileAs();
				}
				return;
			}

			if (e.KeyboardDevice.Modifiers == ModifierKeys.Control)
			{
				key = e.Key;
				switch (key)
				{
					case Key.E:
						e.Handled = true;
						if (!Data.Instance.FileLoader.IsProtected)
						{
							FileManager.ExportFile();
						}
						return;
					case Key.F:
						e.Handled = true;
						ApplicationViewManager.Instance.CurrentView = ApplicationViewManager.ApplicationView.FindReplace;
						return;
					case Key.I:
						e.Handled = true;
						FileManager.ImportFile();
						return;
					case Key.N:
						e.Handled = true;
						FileManager.NewFile();
						return;
					case Key.O:
						e.Handled = true;
						FileManager.OpenFile();
						return;
					case Key.P:
						e.Handled = true;
						AppEventManager.Instance.Print();
						return;
					case Key.S:
						e.Handled = true;
						if (!Data.Instance.FileLoader.IsProtected)
						{
							FileManager.SaveFile();
						}
						return;
					// Any other Ctrl combination ends here, so Ctrl+F7 never reaches the
					// function-key switch.
					default:
						return;
				}
			}

			key = e.Key;
			switch (key)
			{
				case Key.F5:
					// Outside these two views F5 stays unhandled, so other handlers still receive
					// it.
					if (ApplicationViewManager.Instance.CurrentView == ApplicationViewManager.ApplicationView.Multimedia
						|| ApplicationViewManager.Instance.CurrentView == ApplicationViewManager.ApplicationView.PersonPhotosAndStoryView)
					{
						e.Handled = true;
						AppEventManager.Instance.StartSlideshow();
					}
					return;
				case Key.F7:
					e.Handled = true;
					AppEventManager.Instance.CheckSpelling();
					return;
				case Key.F11:
					if (ApplicationViewManager.Instance.CurrentView == ApplicationViewManager.ApplicationView.Chart)
					{
						e.Handled = true;
						ChartSettings.Instance.ToggleFullScreen();
					}
					return;
			}
		}

		public ShortcutKeyManager()
		{
		}
	}
}
