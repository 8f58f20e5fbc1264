/*
 * Tracks whether the report page is loading or previewing through one lazily created shared
 * instance, raising OnPropertyChanged for CurrentView when it changes.
 */
using Telvozo.MyFamilyTree;

namespace MyFamilyTree.Serialization
{
    class ReportViewSettings : ObjectBase
    {
        #region Models

        public enum ReportPageKind
        {            
            ReportLoading,
            ReportPreviewing
        }

        #endregion Models

        /// <summary>
        /// Created on the first Instance read and returned afterwards; stored as object, so each
        /// read casts it back.
        /// </summary>
        private static object instance;
        public static ReportViewSettings Instance
        {
            get
            {
                return (ReportViewSettings)(instance ?? (instance = new ReportViewSettings()));
            }
        }

        /// <summary>
        /// Defaults to ReportLoading, the enum's zero value.
        /// </summary>
        private ReportPageKind currentView;
        public ReportPageKind CurrentView
        {
            get
            {
                return currentView;
            }
            set
            {
                // Equal assignments are ignored so no change event fires.
                if (value != currentView)
                {
                    currentView = value;
                    OnPropertyChanged("CurrentView");
                }
            }
        }

    }

}
