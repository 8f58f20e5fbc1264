namespace dm
{
    /// <summary>
    /// What a fan-chart node shows. The fan chart counts persons, children, descendants and
    /// nodes left at the default value.
    /// </summary>
    internal enum FanNodeType
    {
        Person = 1,
        Child,
        Descendant
    }
}
