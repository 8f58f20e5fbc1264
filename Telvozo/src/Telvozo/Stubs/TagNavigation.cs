/*
 * Holds one shared TagView choice (TagView or TagAdd) and sends a property-changed notification
 * only when the choice actually changes.
 */
using MyFamilyTree.Identifiers;
using Telvozo.MyFamilyTree;
using MyFamilyTree.Workers;

namespace Telvozo.Stubs
{
    class TagNavigation : ObjectBase
    {
        static object _Instance;
        public static TagNavigation Instance
        {
            get
            {
                // The first read of Instance creates the object and keeps it in _Instance, and
                // every later read gets that same object back.
                return (TagNavigation)(_Instance ?? (_Instance = new TagNavigation()));
            }
        }

        private TagView m_CurrentView;
        public TagView CurrentView
        {
            get { return m_CurrentView; }
            set { if (value != m_CurrentView) 
                {
                    m_CurrentView = value; 
                    // Assigning the current value again sends nothing. Only a real change
                    // notifies, under the property name looked up by key 29590.
                    ReflectSupportedDic(this, ValidateSupportedDic(29590));
                }
            }
        }

        internal static object ValidateSupportedDic(int key)
        {
            return global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(key);
        }

        internal static void ReflectSupportedDic(object target, object propertyName)
        {
            ((PropertyChangedBase)target).OnPropertyChanged((string)propertyName);
        }

        public enum TagView
        {
            TagView,
            TagAdd
        }
    }
}
