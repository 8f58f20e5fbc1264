/*
 * Connects the main window's menus, keys and closing to the file workflow and to the shared
 * ViewNavigator singleton, and keeps the shown screen in step with it. The view handlers do not
 * swap screens themselves. They set ViewNavigator.CurrentView, after first setting a details card
 * or chart mode where needed, and OnViewChanged reacts to the resulting PropertyChanged. It builds
 * a new screen through CreateScreen, or a deferred modal dialog for Password and Protection. Each
 * navigator property change also refreshes menu enablement and the details panel through
 * UpdateMenus, and closing goes through FileWorkflow unless a warning-free close is flagged.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using ChartViews;
using DetailsNavigation;
using EditorInputBindings;
using FileCommands;
using Genealogy.Shell;
using Navigation;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The main window: the File menu runs the file workflow, the Person, View, Reports, Tools and
	/// Help menus move <see cref="ViewNavigator"/> to their screens, key presses go to the
	/// shortcut keys and the shown screen follows <see cref="ViewNavigator"/>, which the file
	/// workflow moves (its Password and Protection views open as a dialog).
	/// </summary>
	public partial class MainWindow : Window
	{
		public MainWindow()
		{
			InitializeComponent();
			// XAML bindings in this window resolve against the shared navigator singleton.
			DataContext = ViewNavigator.Instance;
			// The details panel is built once here and never replaced. UpdateMenus only toggles
			// its Visibility, so the same instance stays in place across view changes.
			DetailsHost.Content = new PersonDetailsView();

			NewMenuItem.Click += (sender, e) => FileWorkflow.ConfirmDiscardChanges();
			OpenMenuItem.Click += (sender, e) => FileWorkflow.Open();
			SaveMenuItem.Click += (sender, e) => FileWorkflow.SaveCurrentFile();
			SaveAsMenuItem.Click += (sender, e) => FileWorkflow.SaveFamily();
			SaveACopyMenuItem.Click += (sender, e) => FileWorkflow.ShowSaveCopyDialog();
			SaveEncryptedCopyMenuItem.Click += (sender, e) => FileWorkflow.ShowEncryptedCopyDialog();
			BackupMenuItem.Click += (sender, e) => FileWorkflow.ShowBackupDialog();
			ProtectMenuItem.Click += (sender, e) => FileWorkflow.Protect();
			ImportMenuItem.Click += (sender, e) => FileWorkflow.ConfirmSaveBeforeClose();
			ExportMenuItem.Click += (sender, e) => FileWorkflow.ShowExportGedcomDialog();
			ExportTreeMenuItem.Click += (sender, e) => FileWorkflow.ShowExportGedcomDialogForTree();
			PrintMenuItem.Click += (sender, e) => AppEventManager.Instance.Print();
			CloseMenuItem.Click += (sender, e) => FileWorkflow.CloseToWelcome();
			MergeMenuItem.Click += (sender, e) => ShowView(ViewNavigator.ViewName.Merge);
			ReportsMenu.Click += (sender, e) => ShowView(ViewNavigator.ViewName.Reports);
			// Close raises Closing, so Exit reaches the same save prompt in OnClosing as any other
			// way of closing the window.
			ExitMenuItem.Click += (sender, e) => Close();
			// These five items only change the card in PersonDetailsState. ShowDetails moves to
			// the chart only when the current view has no details frame to show that card in.
			DetailsMenuItem.Click += (sender, e) => ShowDetails(PersonDetailsState.DetailsView.DetailsNormal);
			NamesMenuItem.Click += (sender, e) => ShowDetails(PersonDetailsState.DetailsView.DetailsNames);
			FactsMenuItem.Click += (sender, e) => ShowDetails(PersonDetailsState.DetailsView.DetailsEditFacts);
			GeneticsMenuItem.Click += (sender, e) => ShowDetails(PersonDetailsState.DetailsView.DetailsEditGenetics);
			RelationshipsMenuItem.Click += (sender, e) => ShowDetails(PersonDetailsState.DetailsView.DetailsEditRelationships);
			PhotosAndStoriesMenuItem.Click += (sender, e) => ShowView(ViewNavigator.ViewName.PersonPhotosAndStoryView);
			FamilyChartMenuItem.Click += (sender, e) => ShowChart(ChartViewModel.ChartMode.FamilyChart);
			AncestorsChartMenuItem.Click += (sender, e) => ShowChart(ChartViewModel.ChartMode.AncestorsChart);
			FanChartMenuItem.Click += (sender, e) => ShowChart(ChartViewModel.ChartMode.FanChart);
			FamilyDataMenuItem.Click += (sender, e) => ShowView(ViewNavigator.ViewName.FamilyData);
			SourcesMenuItem.Click += (sender, e) => ShowView(ViewNavigator.ViewName.Sources);
			CitationsMenuItem.Click += (sender, e) => ShowView(ViewNavigator.ViewName.Citations);
			MultimediaMenuItem.Click += (sender, e) => ShowView(ViewNavigator.ViewName.Multimedia);
			PlacesMenuItem.Click += (sender, e) => ShowView(ViewNavigator.ViewName.Places);
			TasksMenuItem.Click += (sender, e) => ShowView(ViewNavigator.ViewName.Tasks);
			AuthorsMenuItem.Click += (sender, e) => ShowView(ViewNavigator.ViewName.Authors);
			TimelineMenuItem.Click += (sender, e) => ShowView(ViewNavigator.ViewName.Timeline);
			StoriesMenuItem.Click += (sender, e) => ShowView(ViewNavigator.ViewName.StoryView);
			PropertiesMenuItem.Click += (sender, e) => ShowView(ViewNavigator.ViewName.FileProperties);
			DateCalculatorMenuItem.Click += (sender, e) => ShowView(ViewNavigator.ViewName.DateCalculator);
			PhoneticsCalculatorMenuItem.Click += (sender, e) => ShowView(ViewNavigator.ViewName.SoundexCalculator);
			RelationshipCalculatorMenuItem.Click += (sender, e) => ShowView(ViewNavigator.ViewName.RelationshipCalculator);
			SpellCheckMenuItem.Click += (sender, e) => ShowView(ViewNavigator.ViewName.SpellCheck);
			// The hub's opened notification and AppEventManager's spell-check request both lead to
			// the SpellCheck screen, the same as the menu item.
			ApplicationHub.Instance.AddOpened((sender, e) => ShowView(ViewNavigator.ViewName.SpellCheck));
			AppEventManager.Instance.SpellCheckRequested += (sender, e) => ShowView(ViewNavigator.ViewName.SpellCheck);
			OptionsMenuItem.Click += (sender, e) => ShowView(ViewNavigator.ViewName.Options);
			AboutMenuItem.Click += (sender, e) => ShowView(ViewNavigator.ViewName.About);
			CheckForUpdatesMenuItem.Click += (sender, e) => UpdateManager.CheckForUpdates();
			StatisticsMenuItem.Click += (sender, e) => ShowView(ViewNavigator.ViewName.Statistics);
			OnThisDayMenuItem.Click += (sender, e) => ShowView(ViewNavigator.ViewName.OnThisDay);
			FindReplaceMenuItem.Click += (sender, e) => ShowView(ViewNavigator.ViewName.FindReplace);
			// The view model exists only for this call, and the using block disposes it when
			// ResolveMissingFiles returns or throws.
			ResolveAllFilesMenuItem.Click += (sender, e) => { using (MultimediaViewModel media = new MultimediaViewModel()) media.ResolveMissingFiles(); };

			// PreviewKeyDown tunnels from the window downward, so shortcuts are seen before the
			// focused control handles the key.
			PreviewKeyDown += OnPreviewKeyDown;
			Closing += OnClosing;
			ViewNavigator.Instance.PropertyChanged += OnViewChanged;
			// No PropertyChanged has fired yet, so the menus and details panel are synced once
			// here to the navigator's starting state.
			UpdateMenus();
		}

		/// <summary>
		/// The shown screen follows the current view; the Password and Protection views open as a
		/// dialog once the workflow has moved there. The menus other than File and Help follow
		/// <see cref="ViewNavigator.CanEnableMainMenu"/>.
		/// </summary>
		private void OnViewChanged(object sender, PropertyChangedEventArgs e)
		{
			// This runs before the property-name check, so a change to any navigator property,
			// such as CanEnableMainMenu, refreshes the menus and details panel.
			UpdateMenus();
			ViewNavigator.ViewName view = ViewNavigator.Instance.CurrentView;
			// Only a CurrentView change swaps the screen; other property changes stop here.
			if (e.PropertyName != nameof(ViewNavigator.CurrentView))
			{
				return;
			}
			// For Password and Protection the ViewHost content is left as it was, so the dialog
			// appears over the previous screen.
			if (view != ViewNavigator.ViewName.Password && view != ViewNavigator.ViewName.Protection)
			{
				// Each change builds a fresh screen, so returning to a view does not reuse its
				// earlier instance.
				ViewHost.Content = CreateScreen(view);
				return;
			}
			// The dialog is queued rather than shown inside this handler, so the PropertyChanged
			// notification finishes before ShowDialog's nested loop starts. If the navigator has
			// moved on when the queued action runs, for example from Password straight to Chart,
			// the stale dialog is skipped.
			Dispatcher.BeginInvoke(new Action(() =>
			{
				if (ViewNavigator.Instance.CurrentView == view)
				{
					ShowToolDialog(new PasswordDialog(view));
				}
			}));
		}

		/// <summary>
		/// The screen of a view; a view with no screen of its own shows its name.
		/// </summary>
		private static object CreateScreen(ViewNavigator.ViewName view)
		{
			// Each case builds a new instance. Password and Protection never reach this switch
			// because OnViewChanged handles them first.
			switch (view)
			{
				case ViewNavigator.ViewName.Chart:
					return new ChartScreen();

				case ViewNavigator.ViewName.Welcome:
					return new Recents.WelcomeScreen();

				case ViewNavigator.ViewName.NewFamily:
					return new NewFamilyScreen();

				case ViewNavigator.ViewName.LoadingScreen:
					return new LoadingScreen();

				case ViewNavigator.ViewName.About:
					return new AboutScreen();

				case ViewNavigator.ViewName.Options:
					return new Properties.OptionsScreen();

				case ViewNavigator.ViewName.FileProperties:
					return new FilePropertiesScreen();

				case ViewNavigator.ViewName.Statistics:
					return new FamilyTreeStatistics2.StatisticsScreen();

				case ViewNavigator.ViewName.OnThisDay:
					return new OnThisDayScreen();

				case ViewNavigator.ViewName.FindReplace:
					return new FindReplace.FindReplaceScreen();

				case ViewNavigator.ViewName.FamilyData:
					return new FamilyDataScreen();

				case ViewNavigator.ViewName.Relationships:
					return new RelationshipsScreen();

				case ViewNavigator.ViewName.Facts:
					return new FactsScreen();

				case ViewNavigator.ViewName.Timeline:
					return new TimelineScreen();

				case ViewNavigator.ViewName.Tasks:
					return new TasksScreen();

				case ViewNavigator.ViewName.Authors:
					return new AuthorsScreen();

				case ViewNavigator.ViewName.PersonPhotosAndStoryView:
					return new PersonPhotosAndStoryView();

				case ViewNavigator.ViewName.StoryView:
					return new StoryScreen();

				case ViewNavigator.ViewName.Sources:
					return new SourcesScreen();

				case ViewNavigator.ViewName.Citations:
					return new CitationsScreen();

				case ViewNavigator.ViewName.Places:
					return new PlacesScreen();

				case ViewNavigator.ViewName.Multimedia:
					return new MultimediaPage();

				case ViewNavigator.ViewName.Merge:
					return new MergeScreen();

				case ViewNavigator.ViewName.Reports:
					return new ReportsScreen();

				case ViewNavigator.ViewName.DateCalculator:
					return new DateCalculatorScreen();

				case ViewNavigator.ViewName.RelationshipCalculator:
					return new RelationshipCalculatorScreen();

				case ViewNavigator.ViewName.SoundexCalculator:
					return new PhoneticCalculatorScreen();

				case ViewNavigator.ViewName.SpellCheck:
					return new SpellCheckScreen();

				default:
					// The enum value itself becomes ViewHost's content, and WPF renders a plain
					// object like this with its ToString text.
					return view;
			}
		}

		private void UpdateMenus()
		{
			// File and Help are not touched here, so they stay usable whatever CanEnableMainMenu
			// says.
			bool enabled = ViewNavigator.Instance.CanEnableMainMenu;
			PersonMenu.IsEnabled = ViewMenu.IsEnabled = ReportsMenu.IsEnabled = ToolsMenu.IsEnabled = enabled;
			// Merge is enabled separately, with the same flag as the four menus.
			MergeMenuItem.IsEnabled = enabled;
			DetailsHost.Visibility = ViewNavigator.Instance.IsPersonDetailsFrameEnabled ? Visibility.Visible : Visibility.Collapsed;
		}

		private static void ShowView(ViewNavigator.ViewName view)
		{
			// Setting the property is the whole navigation. The navigator's PropertyChanged drives
			// OnViewChanged, which puts the matching screen in place.
			ViewNavigator.Instance.CurrentView = view;
		}

		/// <summary>
		/// A card of the person details, beside the chart when the shown view has no details.
		/// </summary>
		private static void ShowDetails(PersonDetailsState.DetailsView view)
		{
			// The card is set before any navigation, so the details panel already holds the chosen
			// card when the chart appears.
			PersonDetailsState.Instance.CurrentView = view;
			if (!ViewNavigator.Instance.IsPersonDetailsFrameEnabled)
			{
				ShowView(ViewNavigator.ViewName.Chart);
			}
		}

		private static void ShowChart(ChartViewModel.ChartMode mode)
		{
			ChartViewModel.Instance.CurrentView = mode;
			// When the chart is already current, only the mode changes and the shown ChartScreen
			// stays in place instead of being rebuilt.
			if (ViewNavigator.Instance.CurrentView != ViewNavigator.ViewName.Chart)
			{
				ShowView(ViewNavigator.ViewName.Chart);
			}
		}

		private void ShowToolDialog(DPIWindow dialog)
		{
			// As the owner, this window keeps the dialog above it. ShowDialog blocks here until
			// the dialog closes, and only then is it disposed.
			dialog.Owner = this;
			dialog.ShowDialog();
			dialog.Dispose();
		}

		private void OnPreviewKeyDown(object sender, KeyEventArgs e)
		{
			// All shortcut handling is delegated; this window keeps no key table of its own.
			InputBindingRegistrar.HandlePreviewKeyDown(e);
		}

		/// <summary>
		/// Closing asks to save first, unless a save made for closing has just finished.
		/// </summary>
		private void OnClosing(object sender, CancelEventArgs e)
		{
			// A warning-free close skips the save prompt and also skips the SetClosing call below.
			if (App.CloseNoWarn)
			{
				return;
			}
			// A false result cancels the whole close and returns before SetClosing, so the app is
			// not marked as closing.
			if (!FileWorkflow.TryCloseFile())
			{
				e.Cancel = true;
				return;
			}
			// This is reached only after TryCloseFile succeeds, so the closing flag is set once
			// nothing in this handler will cancel the close.
			App.SetClosing(true);
		}
	}
}
