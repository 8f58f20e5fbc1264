using System.Collections.ObjectModel;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Implemented by records that link multimedia files by their ids.
    /// </summary>
    public interface IMultimedia
    {
        ObservableCollection<string> Multimedia { get; }
    }
}
