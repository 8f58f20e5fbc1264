using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Shell;
using Telvozo.MyFamilyTreeLocalization;
using Telvozo.MyFamilyTreeLocalization.Properties;

namespace Telvozo.MyFamilyTree
{
	// Helper class to manage the TaskBar jump list of the application.
	internal static class TaskBarManager
	{
		// Object representing the jump list of the application.
		private static JumpList _jumpList;

		// Object representing the taskBarItemInfo of the application.
		private static TaskbarItemInfo TaskbarItemInfo
		{
			get
			{
				try
				{
					if (Application.Current.MainWindow != null)
					{
						// Creates and attaches a TaskbarItemInfo on first use so later setters
						// reach the real taskbar button.
						return Application.Current.MainWindow.TaskbarItemInfo ??
						       (Application.Current.MainWindow.TaskbarItemInfo = new TaskbarItemInfo());
					}
				}
				catch
				{
				}
				// With no main window or on failure, a detached instance is returned, so settings
				// made through it have no visible effect.
				return new TaskbarItemInfo();
			}
		}


		#region Events.
		public static EventHandler<EventArgs> TaskClicked { get; set; }

		public static EventHandler<EventArgs> RecentFileClicked { get; set; }

		public static EventHandler<EventArgs> RecentFilePinning { get; set; }
		#endregion

		// Builds the jump list of the application and hooks up the necessary events.
		public static void BuildJumpList()
		{
			SetupJumpList();
			LocalizationManager.LanguageChanged += OnLanguageChanged;
		}

		// Initializes the jump list of the application and creates tasks
		private static void SetupJumpList()
		{
			_jumpList = new JumpList();
			_jumpList.JumpItemsRemovedByUser += OnJumpItemsRemovedByUser;

			JumpList.SetJumpList(Application.Current, _jumpList);

			// The task arguments are the start's options for new, open and import, and the last
			// number selects an icon from the entry assembly's resources.
			AddTask(_jumpList, string.Empty, Resources.JumpList_StartANewFamilyTree, string.Empty, " /" + CommandLine.New.ShortName, 1);
			AddTask(_jumpList, string.Empty, Resources.JumpList_Open, string.Empty, " /" + CommandLine.Open.ShortName, 2);
			AddTask(_jumpList, string.Empty, Resources.JumpList_ImportGedcom, string.Empty, " /" + CommandLine.Import.ShortName, 7);

			UpdateRecentFiles();
			AppendCustomJumpTasks();
		}

		// Internally called by the LocalizationManager when the language changes.
		// It's needed to reload the JumpList with new Resources.
		private static void OnLanguageChanged(object sender, EventArgs e)
		{
			// Unhooks the old list before SetupJumpList replaces it, so the discarded instance
			// keeps no handler pointing back here.
			_jumpList.JumpItemsRemovedByUser -= OnJumpItemsRemovedByUser;
			SetupJumpList();
		}

		// Handles the event if the user removes an item from the jump list.
		private static void OnJumpItemsRemovedByUser(object sender, JumpItemsRemovedEventArgs e)
		{
			// Only tasks are matched; the recent-file tasks carry the full path in Description, so
			// that path is what gets removed from the recent files list.
			foreach (var task in e.RemovedItems.OfType<JumpTask>())
			{
				RecentFilesManager.Instance.RemoveRecentFile(task.Description);
			}
		}

		// Helper method to add tasks to the jump list comfortably.
		private static void AddTask(JumpList jumpList, string customCategory, string title, string description, string arguments, int iconResourceIndex)
		{
			var task = new JumpTask();

			task.Title = title;
			if (!String.IsNullOrEmpty(description))
				task.Description = description;
			if (!String.IsNullOrEmpty(customCategory))
				task.CustomCategory = customCategory;
			task.Arguments = arguments;
			task.IconResourcePath = Assembly.GetEntryAssembly().Location;
			task.IconResourceIndex = iconResourceIndex;
			jumpList.JumpItems.Add(task);
		}

		// Updates the items in the "Recent" category of jump list according to the RecentFilesManager.
		public static void UpdateRecentFiles()
		{
			AppendCustomJumpTasks();

			// Remove the existing recent file tasks to avoid double entries
			foreach (var task in _jumpList.JumpItems.Where(t => t.CustomCategory == Resources.JumpList_RecentFiles).ToList())
				_jumpList.JumpItems.Remove(task);

			foreach (var recentFile in RecentFilesManager.Instance.RecentFiles)
			{
				int iconIndex = FileExtensions.FileExtensionFilter.MatchesExtension(recentFile, string.Concat(Constants.ExtensionDelimiter, Constants.FileExtensionGedcom)) ? 6 : 3;
				// The path is quoted so that paths with spaces reach the command line as one
				// argument.
				AddTask(_jumpList, Resources.JumpList_RecentFiles, Path.GetFileName(recentFile), recentFile, String.Format(CultureInfo.InvariantCulture, " /{0} \"{1}\"", CommandLine.Open.ShortName, recentFile), iconIndex);
			}
			// Apply is needed again because the removals and additions above only change the
			// in-memory list.
			AppendCustomJumpTasks();
		}

		// Helper method to update the taskbar manually after adding or removing a task.
		private static void AppendCustomJumpTasks()
		{
			try
			{
				var application = Application.Current;
				if (application == null)
					return;
				// Apply runs through the dispatcher so it also works when this is called off the
				// UI thread; any failure is swallowed and the taskbar keeps its previous list.
				application.Dispatcher.Invoke(new Action(() => _jumpList.Apply()), new object[0]);
			}
			catch
			{
			}
		}

		// Sets the description of the application.
		public static void SetDescription(string description)
		{
			TaskbarItemInfo.Description = description;
		}

		// Sets the progress value of the application.
		public static void SetProgressValue(double d)
		{
			// The state is switched to Normal first so that a value set after an error or
			// indeterminate state is actually shown.
			TaskbarItemInfo.ProgressState = TaskbarItemProgressState.Normal;
			TaskbarItemInfo.ProgressValue = d;
		}

		// Makes the application's icon appears in the indeterminate state in the taskbar.
		public static void SetIndeterminateState()
		{
			TaskbarItemInfo.ProgressState = TaskbarItemProgressState.Indeterminate;
		}

		// Makes the application's icon appears in the error state in the taskbar.
		public static void SetErrorState()
		{
			TaskbarItemInfo.ProgressState = TaskbarItemProgressState.Error;
		}

		// Sets the overlay icon of the application to an empty icon.
		public static void SetEmptyOverlayIcon()
		{
			TaskbarItemInfo.Overlay = PhotoThumbnailHelper.LoadPhotoThumbnail("pack://application:,,,/MyFamilyTree;component/Images/Empty.ico", 0, true);
		}

		// Resets the overlay icon of the application.
		public static void ResetOverlayIcon()
		{
			TaskbarItemInfo.Overlay = null;
		}

		// Resets the taskbar progress.
		public static void ResetTaskbarProgress()
		{
			TaskbarItemInfo.ProgressState = TaskbarItemProgressState.None;
		}
	}
}
