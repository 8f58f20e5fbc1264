namespace FamilyTreeImport4
{
    internal partial class Accessors2
    {
        /// <summary>
        /// Holds the 1-based position of the family being imported, so the child links of that
        /// family can be picked out of all links.
        /// </summary>
        private class ImportContext
        {
            public int TargetMarriage;

            public bool MatchesMarriage(EventRecord link)
            {
                return link.Marriage == TargetMarriage;
            }
        }
    }
}
