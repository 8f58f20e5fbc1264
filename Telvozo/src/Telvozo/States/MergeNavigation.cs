/*
 * Holds a single lazily created shared object that records the current step of the merge screens.
 * It raises a property-change notification through ObjectBase, but only when the step changes.
 */
using System.Xml.Serialization;

namespace Telvozo.States
{
    class MergeNavigation : Telvozo.MyFamilyTree.ObjectBase
    {
        /// <summary>
        /// Stored as object and cast back in Instance, which creates it on the first read.
        /// </summary>
        private static object m_Instance;
        private MergeNavigation.MergeView m_CurrentView;
        public static MergeNavigation Instance
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
               return (MergeNavigation)(MergeNavigation.m_Instance ?? (MergeNavigation.m_Instance = new MergeNavigation()));
            }
        
        }

        /// <summary>
        /// The values are explicit and no member uses 2. The field starts at MergeComplete because
        /// that is the zero value.
        /// </summary>
        public enum MergeView
        {
            MergeComplete = 0,
            MergeActions = 1,
            MergeSelectFile = 3
        }

        public MergeNavigation.MergeView CurrentView
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
               return this.m_CurrentView;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                // Equal assignments return early, so no redundant notification is raised.
                if (value == this.m_CurrentView)
                    return;
                this.m_CurrentView = value;
                this.OnPropertyChanged((string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(29590));
            }
        }
    }
}
