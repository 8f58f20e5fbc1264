/*
 * Tracks whether the family chart or the ancestors chart is shown, through one shared instance
 * created on first access; changing CurrentView notifies listeners, and assigning the same view
 * again does not.
 */
namespace Telvozo.MyFamilyTree
{
    internal class ChartViewManager : ObjectBase
    {
        #region Singleton

        private static object instance = null;

        public static ChartViewManager Instance { get { return (ChartViewManager)(instance ?? (instance = new ChartViewManager())); } }

        #endregion

        #region Chart views

        public enum ChartView
        {
            FamilyChart,
            AncestorsChart
        }

        #endregion

        #region Current view

        /// <summary>
        /// Defaults to FamilyChart, the zero value.
        /// </summary>
        private ChartView currentView;
        public ChartView CurrentView
        {
            get { return currentView; }
            set { if (value != currentView) { currentView = value; OnPropertyChanged(); } }
        }

        #endregion
    }
}
