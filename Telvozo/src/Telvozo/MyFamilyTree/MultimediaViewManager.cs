namespace Telvozo.MyFamilyTree
{
  /// <summary>
  /// Manages instances of views from parent elements of the view, so that it's accessible to the entire application
  /// </summary>
  class MultimediaViewManager : ObjectBase
  {
    /// <summary>
    /// Created on first access and shared by the whole application, so any caller can switch the
    /// multimedia sub-view.
    /// </summary>
    private static object currentmanager;
    private MultimediaView currentview;
    /// <summary>
    /// Gets the instance of the <see cref="MultimediaViewManager"/> class.
    /// </summary>
    public static MultimediaViewManager Instance => (MultimediaViewManager)(currentmanager ?? (currentmanager = new MultimediaViewManager()));
    /// <summary>
    /// Gets or sets the value indicating the current view.
    /// </summary>
    public MultimediaView CurrentView
    {
      get { return currentview; }
      // Raises change notification only when the view actually changes, so repeated sets do not
      // refresh bound views.
      set { if (value != currentview) { currentview = value; OnPropertyChanged(nameof(CurrentView)); } }
    }
    public enum MultimediaView { MultimediaView, MultimediaAdd }
  }
}
