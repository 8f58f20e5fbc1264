/*
 * Holds which of four place-editor screens is current, shared through one lazily created instance;
 * setting the view raises a property-change notification only when the value differs.
 */
using Telvozo.MyFamilyTree;
using Localization3;

namespace Telvozo.FamilyTree.PlaceEditor
{
  internal class PlaceEditorViewModel : PropertyChangedBase
  {
    private static PlaceEditorViewModel instance;
    private PlaceEditorView currentView;

    private PlaceEditorViewModel()
    {
      // Each new instance starts on the edit screen.
      currentView = PlaceEditorView.PlaceEditorEdit;
    }

    public static PlaceEditorViewModel Instance
    {
      get
      {
        if (instance == null)
          instance = new PlaceEditorViewModel();
        return instance;
      }
    }

    public PlaceEditorView CurrentView
    {
      get => currentView;
      set
      {
        // Returning early on an unchanged value keeps listeners from refreshing when nothing
        // changed.
        if (value == currentView)
          return;
        currentView = value;
        OnPropertyChanged(StringTable.cwao(49982));
      }
    }

    public enum PlaceEditorView
    {
      PlaceEditorEdit = 0,
      PlaceEditorSearching = 1,
      PlaceEditorResults = 2,
      PlaceEditorError = 3
    }
  }
}
