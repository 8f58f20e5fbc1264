/*
 * Holds one shared WitnessView choice (WitnessView or WitnessAdd) and sends a property-changed
 * notification only when that choice really changes.
 */
using Telvozo.MyFamilyTree;
using MyFamilyTree.Workers;

namespace MyFamilyTree.Licensing
{
    class WitnessViewSettings : ObjectBase
    {
        static object m_Instance;
        public static WitnessViewSettings Instance
        {
            get
            {
                // The object is created on the first read of Instance and stored in m_Instance,
                // and every later read returns that same object.
                return (WitnessViewSettings)(m_Instance ?? (m_Instance = new WitnessViewSettings()));
            }
        }

        private WitnessView _CurrentView;
        public WitnessView CurrentView
        {
            get { return _CurrentView; }
            set { if (value != _CurrentView) 
                {
                    _CurrentView = value;
                    // Setting the value it already holds sends nothing. A real change notifies
                    // under the property name looked up by key 29590.
                    PostSupportedDic(this, ConcatSupportedDic(29590));
                }
            }
        }

        internal static object ConcatSupportedDic(int key)
        {
            return CustomerCustomer.DeleteGenericInitializer(key);
        }

        internal static void PostSupportedDic(object target, object propertyName)
        {
            ((PropertyChangedBase)target).OnPropertyChanged((string)propertyName);
        }

        public enum WitnessView
        {
            WitnessView,
            WitnessAdd
        }
    }
}
