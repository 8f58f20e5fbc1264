namespace StringExtensions
{
    /// <summary>
    /// The framework's exception message for a string comparison the helpers do not handle (the
    /// framework keeps its own SR internal).
    /// </summary>
    internal static class SR
    {
        internal const string NotSupported_StringComparison = "The string comparison type passed in is currently not supported.";
    }
}
