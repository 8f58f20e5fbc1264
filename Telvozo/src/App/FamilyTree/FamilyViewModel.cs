namespace App.FamilyTree
{
    class FamilyViewModel : Telvozo.MyFamilyTree.PropertyChangedBase
    {
        public enum FamilyView
        {
            FamiliesNone,
            FamiliesEditPerson,
            FamiliesEditFact,
            FamiliesAddFact,
            FamiliesConnectPerson
        }

        /// <summary>
        /// Holds the single FamilyViewModel, created on the first read of Instance and typed as
        /// object, so the getter casts it back.
        /// </summary>
        static object instance;

        FamilyViewModel.FamilyView currentView;

        /// <summary>
        /// Private, so instances come only from Instance; each one starts at FamiliesNone.
        /// </summary>
        FamilyViewModel()
            : base()
        {
            currentView = FamilyView.FamiliesNone;
        }

        public static FamilyViewModel Instance
        {
            get
            {
                if (FamilyViewModel.instance == null)
                {
                    FamilyViewModel.instance = new FamilyViewModel();
                }
                return (FamilyViewModel)FamilyViewModel.instance;
            }
        }

        public FamilyViewModel.FamilyView CurrentView
        {
            get
            {
                return currentView;
            }
            set
            {
                // Setting the current value again raises nothing; for example, assigning
                // FamiliesEditFact twice notifies once.
                if (value == currentView)
                {
                    return;
                }
                currentView = value;
                // The string must match the property name for listeners to react.
                this.OnPropertyChanged("CurrentView");
            }
        }
    }
}
