/*
 * Holds which report view is shown, through one lazily created shared instance. Assigning a
 * different value to CurrentView raises a change notification, while assigning the current value
 * does nothing.
 */
namespace Telvozo.MyFamilyTree
{
    internal class ReportsViewManager : ObjectBase
    {
        private static volatile ReportsViewManager Instance_;
        public static ReportsViewManager Instance => Instance_ ?? (Instance_ = new ReportsViewManager());

        public enum ReportView
        {
            ReportLoading,
            ReportPreviewing
        }

        private ReportView ReportView_;

        public ReportView CurrentView
        {
            get => ReportView_;
            set 
            { 
                if (value != ReportView_)
                {
                    ReportView_ = value;
                    OnPropertyChanged(nameof(CurrentView));
                }
            }
        }
    }
}
