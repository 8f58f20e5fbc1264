namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// One entry of the fact types a fact can be added as: its category, the text the list shows,
    /// and the code by which the list may leave it out.
    /// </summary>
    public class FactItem
    {
        public FactType Type { get; set; }

        public string DisplayString { get; set; }

        /// <summary>The code matched against the list's excluded codes.</summary>
        public string ExcludeCode { get; set; }

        /// <summary>Whether the item may be left out by its code.</summary>
        public bool CanExclude { get; set; }

        /// <summary>A fact of a couple rather than of one person.</summary>
        public bool IsFamily => Type == FactType.Family || Type == FactType.FamilyLDS;
    }
}
