namespace hi
{
    /// <summary>
    /// The source a table row is mapped from. Only SQLite rows are read differently (see
    /// RowMapper.SetPropertyValue); every other source maps values as they stand.
    /// </summary>
    internal enum MappingMode
    {
        Unset,
        SQLite,
        Default = Unset
    }
}
