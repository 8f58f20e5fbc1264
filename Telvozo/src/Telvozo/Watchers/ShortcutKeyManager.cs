/*
 * Turns key-down events, passed in as an object that must be a KeyEventArgs, into application
 * actions. Ctrl zoom and Ctrl+D are checked first, and all other keys are then ignored unless the
 * main menu is enabled. Ctrl+Shift+S, the remaining Ctrl letters and the function keys follow in
 * that order, and each shortcut that fires sets Handled to stop further processing.
 */
using System.Windows.Input;
using Telvozo.Listeners;
using Telvozo.MyFamilyTree.Properties;
using Telvozo.Stubs;
using MyFamilyTree.Filter;
using MyFamilyTree.Messages;
using MyFamilyTree.Serialization;
using MyFamilyTree.Configurations;

namespace Telvozo.Watchers //KeyWatcher.cs
{
	internal sealed partial class ShortcutKeyManager
	{

		static internal void HandleKeyDown(object task)
		{
			KeyEventArgs args = (KeyEventArgs)task;
			Key key;

			// These run before the main-menu check, so zoom and Ctrl+D work even while the menu is
			// disabled.
			if (args.KeyboardDevice.Modifiers == ModifierKeys.Control) {
				key = args.Key;
				if (key == Key.D0 || key == Key.NumPad0) {
					args.Handled = true;
					Settings.Default.DisplayZoom = 0;
					return;
				}
				if (key == Key.D) {
					args.Handled = true;
					AppThemeManager.EnableParser();
					return;
				}
				// Zoom is kept within 0 to 10. At 10, Ctrl+Plus is still consumed but the value
				// stays 10.
				if (key == Key.OemPlus || key == Key.Add) {
					args.Handled = true;
					if (Settings.Default.DisplayZoom < 10) {
						Settings.Default.DisplayZoom = Settings.Default.DisplayZoom + 1;
					}
					return;
				}
				if (key == Key.OemMinus || key == Key.Subtract) {
					args.Handled = true;
					if (Settings.Default.DisplayZoom > 0) {
						Settings.Default.DisplayZoom = Settings.Default.DisplayZoom - 1;
					}
					return;
				}
			}

			if (!ApplicationNavigation.Instance.CanEnableMainMenu) {
				return;
			}

			// Matched through the physical left Shift and left Ctrl keys rather than the modifier
			// flags, and either Alt key being down stops the match.
			if (Keyboard.IsKeyDown(Key.LeftShift) && Keyboard.IsKeyDown(Key.LeftCtrl)
				&& !Keyboard.IsKeyDown(Key.RightAlt) && !Keyboard.IsKeyDown(Key.LeftAlt)
				&& args.Key == Key.S) {
				args.Handled = true;
				// For a protected file the shortcut is still consumed but does nothing. Ctrl+E and
				// Ctrl+S below follow the same rule.
				if (!FamilyTreeData.Instance.FileLoader.IsProtected) {
					FileCommandWorkflow.ConcatStruct();
				}
				return;
			}

			if (args.KeyboardDevice.Modifiers == ModifierKeys.Control) {
				key = args.Key;
				switch (key) {
					case Key.E:
						args.Handled = true;
						if (!FamilyTreeData.Instance.FileLoader.IsProtected) {
							FileCommandWorkflow.LoginStruct();
						}
						break;
					case Key.F:
						args.Handled = true;
						ApplicationNavigation.Instance.CurrentView = ApplicationNavigation.AppView.FindReplace;
						break;
					case Key.I:
						args.Handled = true;
						FileCommandWorkflow.SelectStruct();
						break;
					case Key.P:
						args.Handled = true;
						AppEventHub.Instance.CallError();
						break;
					case Key.O:
						args.Handled = true;
						FileCommandWorkflow.ComputeStruct();
						break;
					case Key.S:
						args.Handled = true;
						if (!FamilyTreeData.Instance.FileLoader.IsProtected) {
							FileCommandWorkflow.QueryStruct();
						}
						break;
					case Key.N:
						args.Handled = true;
						FileCommandWorkflow.NewFamily();
						break;
				}
				// Any other Ctrl letter returns here unhandled, so it never reaches the
				// function-key switch.
				return;
			}

			key = args.Key;
			switch (key) {
				// F5 is consumed only in the two media views and is left unhandled elsewhere.
				case Key.F5:
					if (ApplicationNavigation.Instance.CurrentView == ApplicationNavigation.AppView.Multimedia
						|| ApplicationNavigation.Instance.CurrentView == ApplicationNavigation.AppView.PersonPhotosAndStoryView) {
						args.Handled = true;
						AppEventHub.Instance.InsertError();
					}
					break;
				case Key.F7:
					args.Handled = true;
					AppEventHub.Instance.PushError();
					break;
				case Key.F11:
					if (ApplicationNavigation.Instance.CurrentView == ApplicationNavigation.AppView.Chart) {
						args.Handled = true;
						ChartDisplaySettings.Instance.ToggleFullScreen();
					}
					break;
			}
		}

		public ShortcutKeyManager()
		{
			ContextPublisherStub.VerifyFailureUtils();
			NewSupportedTests(this);
		}

		internal static void NewSupportedTests(object instance)
		{
		}
	}
}
