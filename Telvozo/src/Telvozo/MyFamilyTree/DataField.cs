namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// One named value of a DataRecord. A null value counts as missing when mapped.
    /// </summary>
    internal class DataField
    {
        public string Name { get; set; }

        public object Value { get; set; }
    }
}
