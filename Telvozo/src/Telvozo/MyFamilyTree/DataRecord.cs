using System.Collections.Generic;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// A record read from a file as named fields; PropertyMapHelper.MapRecord fills an entity's
    /// tagged properties from the fields whose names match.
    /// </summary>
    internal class DataRecord
    {
        private readonly List<DataField> fields = new List<DataField>();

        internal List<DataField> GetFields()
        {
            return fields;
        }
    }
}
