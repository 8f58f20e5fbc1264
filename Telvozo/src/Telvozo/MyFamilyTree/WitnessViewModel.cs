namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// A witness of a fact as the witness lists show it, known by the witness's id; lists of
    /// them drop repeats by that id.
    /// </summary>
    public class WitnessViewModel : IdBase
    {
    }
}
