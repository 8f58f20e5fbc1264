namespace Telvozo.MyFamilyTree
{
  /// <summary>
  /// Manages instances of views from parent elements of the view, so that it's accessible to the entire application
  /// </summary>
  class RenameViewManager : ObjectBase
  {
    /// <summary>
    /// Created on first access and kept for the lifetime of the application, so every caller shares
    /// one current view.
    /// </summary>
    private static object currentmanager;
    private RenameView currentview;
    /// <summary>
    /// Gets the instance of the <see cref="RenameViewManager"/> class.
    /// </summary>
    public static RenameViewManager Instance => (RenameViewManager)(currentmanager ?? (currentmanager = new RenameViewManager()));
    /// <summary>
    /// Gets or sets the value indicating the current view.
    /// </summary>
    public RenameView CurrentView
    {
      get { return currentview; }
      // Notifies only on a real change, so bound views are not refreshed by setting the same value
      // again.
      set { if (value != currentview) { currentview = value; OnPropertyChanged(nameof(CurrentView)); } }
    }

    public enum RenameView { RenameView, RenameEdit }
  }
}
