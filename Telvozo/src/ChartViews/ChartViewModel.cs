/*
 * Keeps the chart display mode in one lazily created instance, loading it from saved settings on
 * construction and saving each assignment back.
 */
using System.Windows;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTree.Properties;
using Microsoft.Win32;

namespace ChartViews
{
    class ChartViewModel : PropertyChangedBase
    {
        #region Singleton
        static object _singleton;
        public static ChartViewModel Instance { get { return (ChartViewModel)(_singleton ?? (_singleton = new ChartViewModel())); } }
        #endregion

        #region Properties
        public enum ChartMode { FamilyChart, AncestorsChart, FanChart };

        ChartMode _view;
        public ChartMode CurrentView
        {
            get
            {
                return _view;
            }
            set
            {
                // Saved before the equality check, so assigning the current mode still persists
                // it.
                Settings.Default.Chart_Mode = value;
                if (value == _view) return;
                _view = value;
                // While the constructor runs, _singleton is not yet assigned, so restoring the
                // saved mode raises no notification.
                if (_singleton != null) OnPropertyChanged("CurrentView");
            }
        }
        #endregion

        #region Constructors
        private ChartViewModel()
        {
            CurrentView = Settings.Default.Chart_Mode;
        }
        #endregion
    }
}
