namespace Telvozo.MyFamilyTree
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Class to wrap families view
    /// </summary>
    /// <remarks>
    /// http://stackoverflow.com/questions/1948652/wpf-silverlight-mvvm-view-switching-looking-for-design-suggestion
    /// </remarks>
    internal class FamiliesViewManager : ObjectBase
    {
        /// <summary>
        /// Unique identifier for Content Views
        /// </summary>
        public enum FamiliesView
        {
            /// <summary>
            /// None
            /// </summary>
            FamiliesNone = 0,
            /// <summary>
            /// Edit person
            /// </summary>
            FamiliesEditPerson = 1,
            /// <summary>
            /// Edit fact
            /// </summary>
            FamiliesEditFact = 2,
            /// <summary>
            /// Add fact
            /// </summary>
            FamiliesAddFact = 3,
            /// <summary>
            /// Connect person
            /// </summary>
            FamiliesConnectPerson = 4,
        };
        /// <summary>
        /// singleton variable
        /// </summary>
        private static FamiliesViewManager instance;
        /// <summary>
        /// current view variable
        /// </summary>
        private FamiliesViewManager.FamiliesView currentView;


        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>
        /// The instance.
        /// </value>
        public static FamiliesViewManager Instance
        {
            // The lazy creation is not locked, so it assumes access only from a single thread such
            // as the UI thread.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return instance ?? (instance = new FamiliesViewManager()); }
        }
        /// <summary>
        /// Gets or sets the current view.
        /// </summary>
        /// <value>
        /// The current view.
        /// </value>
        public FamiliesViewManager.FamiliesView CurrentView
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return currentView; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Setting the same view again raises no change notification.
                if (value == currentView)
                {
                    return;
                }

                currentView = value;
                // The property name passed to the notification is looked up by id, so it must
                // match this property's name for bindings to update.
                OnPropertyChanged((String)LookupString(22720));
            }
        }


        /// <summary>
        /// Shares the numeric id lookup used for resource strings elsewhere.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static object LookupString(int id)
        {
            return btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(id);
        }
    }
}
