namespace Gating
{
    /// <summary>
    /// A relationship path between two people, as the relationship text reads it: Secondary is how
    /// far the path goes sideways (0 on the direct line, 1 through siblings, 2 through first
    /// cousins...), Primary how many generations it goes up or down, and IsActive which way it is
    /// read. The default path leads nowhere.
    /// </summary>
    internal struct GuardState
    {
        public GuardState(int primary, int secondary, bool isActive)
        {
            Primary = primary;
            Secondary = secondary;
            IsActive = isActive;
        }

        public int Primary { get; }

        public int Secondary { get; }

        public bool IsActive { get; }

        /// <summary>
        /// Whether the path leads from the first person to someone else.
        /// </summary>
        public bool CanProceed()
        {
            return Primary != 0 || Secondary != 0;
        }
    }
}
