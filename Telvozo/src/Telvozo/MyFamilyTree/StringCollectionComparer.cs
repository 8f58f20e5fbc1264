using System;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Compares two lists of strings, such as the ids of linked multimedia, ordinally and in any
    /// order.
    /// </summary>
    public class StringCollectionComparer : CollectionComparer<string>
    {
        public StringCollectionComparer()
        {
            Comparer = StringComparer.Ordinal;
        }
    }
}
