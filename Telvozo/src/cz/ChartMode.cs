namespace cz
{
    /// <summary>
    /// How a spouse line is drawn at the chart's date: current, former or future, or a child line.
    /// The drawing classes name the two non-current states differently; each alias below stands
    /// for the value whose pen it selects (Former, True and Next draw with one pen; Future, False,
    /// Previous and Deceased with the other).
    /// </summary>
    internal enum ChartMode
    {
        Current,
        Former,
        Future,
        Child,
        True = Former,
        Next = Former,
        False = Future,
        Previous = Future,
        Deceased = Future
    }
}
