/*
 * Reads the name list that DataNamesAttribute declares on a property.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvozo.MyFamilyTree
{
    public static class AttributeHelper
    {
        public static List<string> GetDataNames(Type type, string propertyName)
        {
            // A null type, a missing property or no matching attribute all fall through to an
            // empty list.
            object att = type?.GetProperty(propertyName)?.GetCustomAttributes(false)?.Where(t => t.GetType().Name == "DataNamesAttribute")
                ?.FirstOrDefault();
            return att != null ? ((DataNamesAttribute) att).ValueNames : new List<string>();
        }
    }
}
