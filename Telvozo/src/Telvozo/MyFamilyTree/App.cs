using System;
using System.IO;
using System.Windows;
using System.Windows.Threading;
using Caching2;
using EditorInputBindings;
using FileCommands;
using Navigation;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The program's application: loads the settings, keeps one process per open tree, shows the
	/// main window and sets the start-up pieces going in turn.
	/// </summary>
	public class App : Application
	{
		/// <summary>
		/// True while the main window closes without asking to save (set once a save made before
		/// closing has finished).
		/// </summary>
		internal static bool CloseNoWarn { get; set; }

		[STAThread]
		public static void Main()
		{
			MyFamilyTreeApp app = new MyFamilyTreeApp();
			app.Run();
		}

		internal static void SetClosing(bool closing)
		{
			CloseNoWarn = closing;
		}

		/// <summary>
		/// True once the program is closing; notifications to the views are then skipped.
		/// </summary>
		internal static bool cqjr()
		{
			return CloseNoWarn;
		}

		/// <summary>
		/// Reads a stored story as text; stories are written as UTF-8.
		/// </summary>
		internal static string FromStream(Stream stream)
		{
			using (StreamReader reader = new StreamReader(stream, System.Text.Encoding.UTF8, true))
			{
				return reader.ReadToEnd();
			}
		}

		internal static Telvozo.MyFamilyTree.Properties.Settings CurrentSettings
		{
			get { return Telvozo.MyFamilyTree.Properties.Settings.Default; }
		}

		protected override void OnStartup(StartupEventArgs e)
		{
			base.OnStartup(e);
			// Every error that reaches the dispatcher ends on the error screen.
			DispatcherUnhandledException += OnDispatcherUnhandledException;

			ParallelOptionsHelper.Initialize();
			global::MyFamilyTree.Workers.ParallelLoopOptions.Initialize();
			SettingsManager.LoadSettings();

			// A tree that another process holds open is handed to that process, which comes to
			// the front; this one ends. The file workflow registers an opened tree with the same
			// guard (LockHandler.SingleInstanceLock).
			string fileName = CommandLine.GetFileName(e.Args);
			if (fileName != null && LockHandler.LongJohnSilver(fileName))
			{
				Shutdown();
				return;
			}

			ThemeManager.Initialize();
			InputBindingRegistrar.RegisterEditorBindings();
			MainWindow = new MainWindow();
			MainWindow.Show();
			// The hooks need the window's handle, so they follow Show.
			ThemeManager.HookWindowMessages();
			TaskBarManager.BuildJumpList();
			// The permissions dialog is owned by the main window; the update check follows the
			// user's choice in it.
			SettingsManager.ShowPermissionsDialog();
			UpdateManager.CheckForUpdates();

			if (fileName != null)
			{
				FileWorkflow.CloseFile(fileName, false);
			}
			else
			{
				ViewNavigator.Instance.CurrentView = ViewNavigator.ViewName.Welcome;
				// The jump list's tasks: start a new tree, open one or import a GEDCOM file.
				if (CommandLine.HasOption(e.Args, CommandLine.New))
					FileManager.NewFile();
				else if (CommandLine.HasOption(e.Args, CommandLine.Open))
					FileManager.OpenFile();
				else if (CommandLine.HasOption(e.Args, CommandLine.Import))
					FileManager.ImportFile();
			}
		}

		protected override void OnExit(ExitEventArgs e)
		{
			SettingsManager.SaveSettings();
			LockHandler.SchmidtClose();
			FileCache.CloseCachedFile();
			base.OnExit(e);
		}

		private static void OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
		{
			e.Handled = true;
			FileWorkflow.ShowErrorOnUiThread(e.Exception);
		}
	}
}
