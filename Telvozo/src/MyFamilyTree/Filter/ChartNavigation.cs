/*
 * Holds one shared, lazily created instance that records which chart view is showing. It raises a
 * property-change notification through the inherited ObjectBase method, but only when the view
 * actually changes.
 */
namespace MyFamilyTree.Filter
{
    internal class ChartNavigation : global::Telvozo.MyFamilyTree.ObjectBase
    {
        /// <summary>
        /// Typed as object, so the Instance getter casts it back. It stays null until the first
        /// read of Instance creates the object, and that object is reused afterwards.
        /// </summary>
        private static object m_Instance;
        /// <summary>
        /// Starts as FamilyChart, because that is the enum's zero value.
        /// </summary>
        private ChartNavigation.ChartView m_CurrentView;
        public static ChartNavigation Instance
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
               return (ChartNavigation)(ChartNavigation.m_Instance ?? (ChartNavigation.m_Instance = new ChartNavigation()));
            }
        
        }

        public enum ChartView
        {
            FamilyChart,
            AncestorsChart
        }

        public ChartNavigation.ChartView CurrentView
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
               return this.m_CurrentView;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                // Assigning the current value returns early, so listeners are not told about
                // changes that change nothing.
                if (value == this.m_CurrentView)
                    return;
                this.m_CurrentView = value;
                this.OnPropertyChanged((string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(29590));
            }
        }

    }

}
