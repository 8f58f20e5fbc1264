using Telvozo.MyFamilyTree;

namespace MyFamilyTree.Filter
{
    class FilterPrototypeFilter : ObjectBase
    {
        private static FilterPrototypeFilter _FilterPrototypeFilter;
        private AttributeFlags _CurrentView;
        public static FilterPrototypeFilter Instance
        {
            // Lazily creates the single shared instance on first read; the null check is not
            // locked, so concurrent first reads from different threads could each create one.
            get { return _FilterPrototypeFilter ?? (_FilterPrototypeFilter = new FilterPrototypeFilter()); }
        }
        public AttributeFlags CurrentView
        {
            get
            {
                return _CurrentView;
            }
            set
            {
                // Assigning the current mode again raises no change notification.
                if (value != _CurrentView)
                {
                    _CurrentView = value;
                    OnPropertyChanged("CurrentView");
                }
            }
        }
        public enum AttributeFlags
        {
            FamiliesNone,
            FamiliesEditPerson,
            FamiliesEditFact,
            FamiliesAddFact,
            FamiliesConnectPerson
        }
    }
}
