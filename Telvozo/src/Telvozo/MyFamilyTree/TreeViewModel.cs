namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// One separate tree of the family (people joined by no relationship to the others' trees):
    /// its number, a person standing for it, and how many people it holds.
    /// </summary>
    public class TreeViewModel
    {
        public int Tree { get; set; }

        public Person Person { get; set; }

        public int Count { get; set; }
    }
}
