using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using FamilyTree.Persistence;
using FlowDocumentHelpers;
using Genealogy.Shell;
using LiteDB;
using Storage;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The current person's story in the rich text editor, read through
	/// <see cref="RichTextStorage.ReadStory"/>, a reader or an editor as
	/// <see cref="StoryViewManager"/> says. The edited story is written back
	/// (<see cref="RichTextStorage.WriteStoryFile"/>) when the view is left or saved (the hub's
	/// Started), when the current person changes and when the editor turns reader; a person's
	/// first story gets its file in the tree's file storage then.
	/// </summary>
	public partial class PersonStoryPanel : UserControl
	{
		private Story story;
		private bool changed;

		public PersonStoryPanel()
		{
			InitializeComponent();
			Editor.RichTextBox.TextChanged += (sender, e) => changed = true;
			Loaded += OnLoaded;
			Unloaded += OnUnloaded;
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			ApplicationHub.Instance.AddStarted(OnStarted);
			((INotifyPropertyChanged)FamilyTreeContext.Instance.People).PropertyChanged += OnPeopleChanged;
			StoryViewManager.Instance.PropertyChanged += OnStoryViewChanged;
			// The story opens for reading.
			StoryViewManager.Instance.CurrentView = StoryViewManager.StoryView.StoryReader;
			ShowView();
			Load();
		}

		private void OnUnloaded(object sender, RoutedEventArgs e)
		{
			ApplicationHub.Instance.RemoveStarted(OnStarted);
			((INotifyPropertyChanged)FamilyTreeContext.Instance.People).PropertyChanged -= OnPeopleChanged;
			StoryViewManager.Instance.PropertyChanged -= OnStoryViewChanged;
			StoryViewManager.Instance.CurrentView = StoryViewManager.StoryView.None;
		}

		private void OnStarted(object sender, EventArgs e)
		{
			Commit();
		}

		private void OnPeopleChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(ObservableCollectionBase<Person>.Current))
			{
				Commit();
				Load();
			}
		}

		private void OnStoryViewChanged(object sender, PropertyChangedEventArgs e)
		{
			Commit();
			ShowView();
		}

		private void OnViewerClick(object sender, RoutedEventArgs e)
		{
			StoryViewManager.Instance.CurrentView = StoryViewManager.StoryView.StoryReader;
		}

		private void OnEditorClick(object sender, RoutedEventArgs e)
		{
			StoryViewManager.Instance.CurrentView = StoryViewManager.StoryView.StoryEditor;
		}

		private void ShowView()
		{
			bool editing = StoryViewManager.Instance.CurrentView == StoryViewManager.StoryView.StoryEditor;
			Editor.IsReadOnly = !editing;
			EditorButton.IsChecked = editing;
			ViewerButton.IsChecked = !editing;
		}

		private void Load()
		{
			story = FamilyTreeContext.Instance.People.Current?.Story;
			byte[] rtf = story == null ? null : RichTextStorage.ReadStory(story).rtfBytes;
			Editor.ResetDocument();
			using (MemoryStream stream = new MemoryStream(rtf ?? new byte[0]))
			{
				Editor.RichTextBox.Document.LoadStreamIntoDocument(stream, "Rtf");
			}
			Editor.RefreshAll();
			changed = false;
		}

		private void Commit()
		{
			if (story == null || !changed)
			{
				return;
			}
			changed = false;
			byte[] rtf;
			using (MemoryStream stream = new MemoryStream())
			{
				Editor.RichTextBox.Document.SaveDocumentToStream(stream, "Rtf");
				rtf = stream.ToArray();
			}
			if (!string.IsNullOrEmpty(story.FileId))
			{
				RichTextStorage.WriteStoryFile(story, rtf);
				return;
			}
			LiteDatabase database = FamilyTreeContext.Instance.GetDatabase();
			if (database == null)
			{
				return;
			}
			story.FileId = GuidEncoder.Encode(Guid.NewGuid());
			story.StoryFormat = DataFormats.Rtf;
			using (MemoryStream stream = new MemoryStream(rtf))
			{
				FileConversions.UploadStream(FileConversions.GetFileStorage(database), story.FileId, story.FileId, stream);
			}
			story.StoryHash = FileHashing.PathResolver.ComputeFileHash(new MemoryStream(rtf));
		}
	}
}
