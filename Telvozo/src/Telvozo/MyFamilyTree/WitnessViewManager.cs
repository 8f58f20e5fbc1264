/*
 * Keeps one shared WitnessViewManager that records whether the witness area is in its WitnessView
 * or WitnessAdd state. It raises a change notification only when that state changes.
 */
using Localization3;

namespace Telvozo.MyFamilyTree
{
    class WitnessViewManager: ObjectBase
    {
        /// <summary>
        /// Typed as object and cast in the getter, the instance is created on the first read of
        /// Instance.
        /// </summary>
        private static object _instance = null;
        
        public static WitnessViewManager Instance

        {
            get 

            {

                return (WitnessViewManager)
                
                (
                    _instance ?? 
                    
                    (_instance = new WitnessViewManager()));
            }

            
        }

        private WitnessView _witnessView;
        public WitnessView CurrentView

        {

            get

            {

                return _witnessView;
            }

            set
            {
                // Setting the current value again returns early, so no notification is raised.
                if 

                (

                    value == _witnessView
                )

                {
                    return;
                }

                _witnessView = value;
                // The notified property name comes from string-table entry 22720.
                OnPropertyChanged 

                (

                    (string)StringTable.Get

                    (22720)
                )
                ;
            }
        }



        public enum WitnessView

            : int

        {
            /// <summary>
            /// Because this member is 0, a new manager already reports WitnessView before any
            /// assignment.
            /// </summary>
            WitnessView = 0,
            WitnessAdd = 1
        }
    }
}
