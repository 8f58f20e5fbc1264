/*
 * An observable list of NameCount items that also carries an optional, externally set Average.
 */
using System.Collections.ObjectModel;

namespace Telvozo.MyFamilyTree
{
    public class NameCountCollection : ObservableCollection<NameCount>
    {
        public double? Average { get; set; }

        public NameCountCollection()
            : base()
        {
        }
    }
}
