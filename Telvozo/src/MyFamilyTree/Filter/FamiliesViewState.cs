/*
 * Keeps one shared record of the active families view, created on first use, and notifies through
 * the base class only when that view changes.
 */
using Telvozo.MyFamilyTree;

namespace MyFamilyTree.Filter
{
    class FamiliesViewState : ObjectBase
    {
        private static FamiliesViewState _FilterPrototypeFilter;
        /// <summary>
        /// Starts as FamiliesNone, the enum's zero value, until CurrentView is first set.
        /// </summary>
        private FamiliesViewKind _CurrentView;
        public static FamiliesViewState Instance
        {
            // Builds the shared object on first read, then returns that same object.
            get { return _FilterPrototypeFilter ?? (_FilterPrototypeFilter = new FamiliesViewState()); }
        }
        public FamiliesViewKind CurrentView
        {
            get
            {
                return _CurrentView;
            }
            set
            {
                // Assigning the current value does nothing, so no change notice is sent.
                if (value != _CurrentView)
                {
                    _CurrentView = value;
                    OnPropertyChanged("CurrentView");
                }
            }
        }
        public enum FamiliesViewKind
        {
            FamiliesNone,
            FamiliesEditPerson,
            FamiliesEditFact,
            FamiliesAddFact,
            FamiliesConnectPerson
        }
    }
}
