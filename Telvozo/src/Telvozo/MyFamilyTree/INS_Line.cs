using System.Collections.Generic;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// One line of a table handed to DataNamesMapper: its attributes are the record's named
    /// fields.
    /// </summary>
    internal class INS_Line : DataRecord
    {
        public List<DataField> Attributes
        {
            get { return GetFields(); }
        }
    }
}
