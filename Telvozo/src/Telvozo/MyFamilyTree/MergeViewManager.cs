/*
 * Keeps the current step of the merge flow in one shared, lazily created instance, notifying
 * listeners only when CurrentView really changes.
 */
namespace Telvozo.MyFamilyTree
{
    internal class MergeViewManager : ObjectBase
    {
        #region Singleton

        private static object instance = null;

        public static MergeViewManager Instance { get { return (MergeViewManager)(instance ?? (instance = new MergeViewManager())); } }

        #endregion

        #region Merge views

        public enum MergeView
        {
            /// <summary>
            /// The numeric values don't follow declaration order; since MergeComplete is 0,
            /// currentView starts as MergeComplete rather than MergeSelectFile.
            /// </summary>
            MergeSelectFile = 3,
            MergeActions = 1,
            MergeComplete = 0
        }

        #endregion

        #region Current view

        private MergeView currentView;
        public MergeView CurrentView
        {
            get { return currentView; }
            set { if (value != currentView) { currentView = value; OnPropertyChanged(); } }
        }

        #endregion
    }
}
