namespace Telvozo.Stubs
{
    /// <summary>
    /// The bits of the SM_DIGITIZER system metric that say whether multi-touch input can be used.
    /// </summary>
    [System.Flags]
    internal enum DigitizerStatusFlags
    {
        // NID_MULTI_INPUT (0x40) or NID_READY (0x80).
        MultiTouchSupportMask = 0x40 | 0x80
    }
}
