using System;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The list the find and replace dialog gathers its hits in.
    /// </summary>
    [Serializable]
    public class CustomObservableCollection<T> : ObservableCollectionBase<T> where T : class
    {
    }
}
