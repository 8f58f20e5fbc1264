using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace MyFamilyTree.Configurations
{
  /// <summary>
  /// This class extends the registry to store recently opened trees.
  /// </summary>
  internal sealed partial class RecentTreesRegistry
  {
    /// <summary>
    /// The instance is created lazily without a lock, so the first access is expected from a single
    /// thread.
    /// </summary>
    private static RecentTreesRegistry instance;
    private readonly string m_FilePath;

    private ObservableCollection<string> m_RecentFiles = null;

    /// <summary>
    /// Gets the instance of Singleton class.
    /// </summary>
    public static RecentTreesRegistry Instance
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        if (instance == null)
        {
          instance = new RecentTreesRegistry();
        }

        return instance;
      }
    }

    /// <summary>
    /// Gets or sets the list of recently opened trees.
    /// </summary>
    public ObservableCollection<string> RecentFiles
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        return this.m_RecentFiles;
      }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      private set
      {
        this.m_RecentFiles = value;
      }
    }

    /// <summary>
    /// Returns whether recently opened trees exists or not.
    /// </summary>
    /// <returns>true, if there are no recently opened trees; otherwise false.</returns>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public bool IsEmpty()
    {
      return this.RecentFiles.Count == 0;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private RecentTreesRegistry()
    {
      Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
      InterruptFailureCode(this);
      this.m_FilePath = (string)Telvozo.MyFamilyTree.FoldersManager.GetCopyTarget(
        MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(197362));
      // The empty list is set before loading so that RecentFiles is never null, even when no saved
      // file exists or loading fails.
      this.RecentFiles = new ObservableCollection<string>();
      this.LoadRecentFiles();
    }

    internal static void InterruptFailureCode(object instance)
    {
    }

    /// <summary>
    /// Adds the specified path to recently opened trees.
    /// </summary>
    /// <param name="i">The path to the tree.</param>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void AddRecentFile(string i)
    {
      // Missing files are dropped first so that the cap below counts only paths that still exist.
      this.ValidateRecentFiles();
      // Removing before inserting keeps each path at most once and moves a reopened tree to the
      // top.
      this.RecentFiles.Remove(i);
      // The removal above still runs for a null or empty path, but nothing is added or saved.
      if (string.IsNullOrEmpty(i))
      {
        return;
      }

      // Only paths that pass one of these two checks are recorded; any other path returns without
      // saving.
      if (!MyFamilyTree.Classes.FileExtensionChecks.MatchesExtension(i, MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(38542)) &&
        !MyFamilyTree.Classes.FileExtensionChecks.MatchesExtension(i, MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(29352)))
      {
        return;
      }

      this.RecentFiles.Insert(0, i);
      int maximum = Telvozo.MyFamilyTree.Properties.Settings.Default.RecentFilesNumber;
      // A single RemoveAt is enough here because the list held at most the maximum before this one
      // insert; with a maximum of 5 and six entries, index 5, the oldest, is dropped.
      if (this.RecentFiles.Count > maximum)
      {
        this.RecentFiles.RemoveAt(maximum);
      }

      this.SaveRecentFiles();
    }

    /// <summary>
    /// Clears the list of recently opened trees.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void ClearHistory()
    {
      this.RecentFiles.Clear();
      this.SaveRecentFiles();
    }

    /// <summary>
    /// Informs the user that the tree, that was set in the parameter, cannot be opened
    /// and removes it from recently opened trees.
    /// </summary>
    /// <param name="item">The path to the tree.</param>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void TellRemoving(string item)
    {
      MessageBox.WPFMessageBox.Show(
        string.Format(
          (IFormatProvider)Telvozo.MyFamilyTreeLocalization.LocalizationManager.CurrentUICulture,
          Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_TheFileHasBeenDeletedOrMoved,
          new object[] { Path.GetFileName(item) }),
        Telvozo.MyFamilyTreeLocalization.Properties.Resources.Dialogs_ProblemOpeningFile,
        System.Windows.MessageBoxButton.OK,
        System.Windows.MessageBoxImage.None);
      this.ListExporter(item);
    }

    /// <summary>
    /// Removes the specified path to recently opened trees.
    /// </summary>
    /// <param name="task">The path to the tree.</param>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void RemoveRecentFile(string task)
    {
      // Unlike ListExporter, this change is not saved, so it lasts only until the next save.
      this.RecentFiles.Remove(task);
    }

    /// <summary>
    /// Tests an each path to recently opened tree, removes non-existing paths
    /// and the specified path and saves the list.
    /// </summary>
    /// <param name="init">The path to the tree.</param>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void ListExporter(string init)
    {
      this.ValidateRecentFiles();
      this.RecentFiles.Remove(init);
      this.SaveRecentFiles();
    }

    /// <summary>
    /// Loads recently opened trees.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void LoadRecentFiles()
    {
      // With no saved file the list stays empty.
      if (!File.Exists(this.m_FilePath))
      {
        return;
      }

      // Loading and saving take the same named guard, so a read never sees a half-written file.
      using (new Telvozo.MyFamilyTree.MutexLock(
        (string)MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(197396),
        -1))
      {
        // A file that cannot be read or parsed is ignored and the list stays empty.
        try
        {
          using (TextReader reader = new StreamReader(this.m_FilePath, Encoding.UTF8))
          {
            this.RecentFiles = Telvozo.Services.XmlSerialization.DeserializeXml<ObservableCollection<string>>(reader);
          }
        }
        catch
        {
        }
      }

      // Loaded entries are filtered and trimmed outside the guard; a while loop is needed because
      // the saved file may hold more entries than the current maximum allows.
      this.ValidateRecentFiles();
      int maximum = Telvozo.MyFamilyTree.Properties.Settings.Default.RecentFilesNumber;
      while (this.RecentFiles.Count > maximum)
      {
        this.RecentFiles.RemoveAt(maximum);
      }
    }

    /// <summary>
    /// Tests an each path to recently opened trees and removes non-existing paths.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void ValidateRecentFiles()
    {
      // ToList materializes the query before removal, so the collection is not changed while it is
      // being enumerated.
      IEnumerable<string> missing = this.RecentFiles.Where(path => !File.Exists(path));
      Telvozo.Mocks.CollectionHelpers.RemoveItems<string>(this.RecentFiles, missing.ToList());
    }

    /// <summary>
    /// Saves recently opened trees.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void SaveRecentFiles()
    {
      using (new Telvozo.MyFamilyTree.MutexLock(
        (string)MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(197396),
        -1))
      {
        // Write failures are swallowed, so a failed save leaves the in-memory list as the only
        // copy.
        Telvozo.Services.FileSystemHelper.DeleteFile(this.m_FilePath);
        try
        {
          XmlSerializer serializer = new XmlSerializer(typeof(ObservableCollection<string>));
          // The false argument overwrites the file instead of appending to it.
          using (StreamWriter writer = new StreamWriter(this.m_FilePath, false, Encoding.UTF8))
          {
            serializer.Serialize(writer, this.RecentFiles);
          }
        }
        catch
        {
        }
      }

      Telvozo.Listeners.TaskBarManager.RefreshRecentFiles();
    }
  }
}
