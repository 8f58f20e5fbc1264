namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Which way a highlighted connector points: up, down, or at the current person (a run of spouses with mixed directions).
    /// </summary>
    public enum ArrowState
    {
        Current,
        Up,
        Down
    }
}
