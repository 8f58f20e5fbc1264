namespace MyFamilyTree.Messages
{
    /// <summary>
    /// The system metrics the program reads: Digitizer is SM_DIGITIZER; a default-initialised
    /// value equals None.
    /// </summary>
    internal enum SystemMetric
    {
        None,
        Digitizer = 94,
    }
}
